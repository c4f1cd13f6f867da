/*
 * Shows a file in a WPF Image control in one of three modes: a SharedVideoImage for a named video
 * channel, refreshed on a 33 ms timer; a still picture loaded once; or an animated GIF drawn frame
 * by frame onto a WriteableBitmap. Show calls Clear first, so state from one mode never carries
 * into the next. The single timer's tick either updates the video or advances the GIF. For GIFs,
 * each decoded frame keeps its offset, delay and disposal code, DrawFrame blends it onto a
 * persistent pixel buffer, and Advance applies the finished frame's disposal before drawing the
 * next one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using DalveBex.SlideshowVideo;

namespace JalroRix;

/// <summary>Small UI-only preview player.</summary>
internal sealed class SlidePreviewPlayer : IDisposable
{
    private readonly Image _image;
    private readonly DispatcherTimer _timer = new();
    private readonly List<Frame> _frames = [];
    private WriteableBitmap? _canvas;
    private byte[]? _pixels;
    /// <summary>
    /// Snapshot of the canvas taken just before a disposal-3 frame is drawn, and copied back once
    /// that frame has been shown.
    /// </summary>
    private byte[]? _restorePixels;
    private MemoryStream? _sourceStream;
    /// <summary>
    /// Scratch buffer for converted frame pixels, reused and reallocated only when a larger frame
    /// needs more room.
    /// </summary>
    private byte[]? _framePixels;
    private int _frameIndex;
    private SharedVideoImage? _video;

    internal SlidePreviewPlayer(Image image)
    {
        _image = image;
        // One handler serves both animated modes: a video, when set, takes priority over GIF
        // frames.
        _timer.Tick += (_, _) =>
        {
            if (_video is not null)
            {
                _video.Update();
                return;
            }
            Advance();
        };
    }

    internal bool Show(string path, string? videoChannel = null)
    {
        Clear();
        try
        {
            if (!File.Exists(path)) return false;
            if (!string.IsNullOrWhiteSpace(videoChannel))
            {
                _video = new SharedVideoImage(videoChannel);
                _video.Update();
                _image.Source = _video.Image;
                _timer.Interval = TimeSpan.FromMilliseconds(33);
                _timer.Start();
                return true;
            }
            if (!string.Equals(Path.GetExtension(path), ".gif", StringComparison.OrdinalIgnoreCase))
            {
                BitmapImage image = new();
                image.BeginInit();
                // OnLoad reads the whole image during EndInit, so the file is not held open;
                // Freeze makes the bitmap immutable.
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.UriSource = new Uri(Path.GetFullPath(path));
                image.EndInit();
                image.Freeze();
                _image.Source = image;
                return true;
            }

            // The bytes stay in a field because a decoder created with BitmapCacheOption.None may
            // read from its stream lazily.
            _sourceStream = new MemoryStream(File.ReadAllBytes(path), false);
            BitmapDecoder decoder = BitmapDecoder.Create(_sourceStream, BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.None);
            int width = 1;
            int height = 1;
            foreach (BitmapFrame frame in decoder.Frames)
            {
                int left = Metadata(frame, "/imgdesc/Left", 0);
                int top = Metadata(frame, "/imgdesc/Top", 0);
                // GIF delays are in hundredths of a second and default to 12 (120 ms); a delay of
                // 2 becomes 20 ms, then is raised to the 40 ms floor.
                int delay = Math.Max(40, Metadata(frame, "/grctlext/Delay", 12) * 10);
                _frames.Add(new Frame(frame, left, top, TimeSpan.FromMilliseconds(delay), (byte)Metadata(frame, "/grctlext/Disposal", 0)));
                // The canvas covers the farthest extent of every frame rectangle, starting from
                // 1x1; an overflow throws and is caught below, so Show returns false.
                width = Math.Max(width, checked(left + frame.PixelWidth));
                height = Math.Max(height, checked(top + frame.PixelHeight));
            }
            if (_frames.Count == 0) return false;
            _canvas = new WriteableBitmap(width, height, 96, 96, PixelFormats.Pbgra32, null);
            _pixels = new byte[checked(width * height * 4)];
            _image.Source = _canvas;
            DrawFrame(_frames[0]);
            // A single-frame GIF stays static with no timer.
            if (_frames.Count > 1) { _timer.Interval = _frames[0].Delay; _timer.Start(); }
            return true;
        }
        catch (Exception)
        {
            Clear();
            return false;
        }
    }

    internal void Clear()
    {
        _video?.Dispose();
        _video = null;
        _timer.Stop();
        _frames.Clear();
        _canvas = null;
        _pixels = null;
        _restorePixels = null;
        _framePixels = null;
        _sourceStream?.Dispose();
        _sourceStream = null;
        _frameIndex = 0;
        _image.Source = null;
    }

    private void Advance()
    {
        if (_frames.Count < 2 || _canvas is null || _pixels is null) { _timer.Stop(); return; }
        Frame completed = _frames[_frameIndex];
        // Disposal 2 clears the shown frame's rectangle to transparent, and 3 restores the
        // pre-frame snapshot; any other code leaves the pixels as drawn for the next frame to
        // composite over.
        if (completed.Disposal == 2) ClearRectangle(completed);
        else if (completed.Disposal == 3 && _restorePixels is not null) Array.Copy(_restorePixels, _pixels, _pixels.Length);
        // Wraps back to frame 0 so the animation loops.
        _frameIndex = (_frameIndex + 1) % _frames.Count;
        try { DrawFrame(_frames[_frameIndex]); _timer.Interval = _frames[_frameIndex].Delay; }
        catch (Exception) { Clear(); }
    }

    private void DrawFrame(Frame frame)
    {
        if (_canvas is null || _pixels is null) return;
        if (frame.Disposal == 3) _restorePixels = (byte[])_pixels.Clone();
        int width = _canvas.PixelWidth;
        FormatConvertedBitmap converted = new(frame.Source, PixelFormats.Pbgra32, null, 0);
        int frameWidth = converted.PixelWidth;
        int frameHeight = converted.PixelHeight;
        int frameStride = checked(frameWidth * 4);
        int framePixelCount = checked(frameStride * frameHeight);
        if (_framePixels is null || _framePixels.Length < framePixelCount) _framePixels = new byte[framePixelCount];
        byte[] frameBuffer = _framePixels;
        converted.CopyPixels(frameBuffer, frameStride, 0);
        for (int y = 0; y < frameHeight; y++)
        for (int x = 0; x < frameWidth; x++)
        {
            int dx = frame.Left + x;
            int dy = frame.Top + y;
            // Frame pixels falling outside the canvas are skipped rather than indexed.
            if (dx < 0 || dx >= width || dy < 0 || dy >= _canvas.PixelHeight) continue;
            int source = (y * frameWidth + x) * 4;
            int destination = (dy * width + dx) * 4;
            int alpha = frameBuffer[source + 3];
            // Fully transparent pixels leave earlier frames visible beneath.
            if (alpha == 0) continue;
            if (alpha == 255) Array.Copy(frameBuffer, source, _pixels, destination, 4);
            else
            {
                // Premultiplied source-over blend, rounded: with alpha 128, a source channel of
                // 100 over a destination of 200 gives 100 + (200*127+127)/255 = 200.
                int inverse = 255 - alpha;
                for (int channel = 0; channel < 3; channel++)
                    _pixels[destination + channel] = (byte)Math.Min(255, frameBuffer[source + channel] + (_pixels[destination + channel] * inverse + 127) / 255);
                _pixels[destination + 3] = (byte)Math.Min(255, alpha + (_pixels[destination + 3] * inverse + 127) / 255);
            }
        }
        // The whole canvas is pushed each time, not just the frame rectangle.
        _canvas.WritePixels(new Int32Rect(0, 0, width, _canvas.PixelHeight), _pixels, width * 4, 0);
    }

    private void ClearRectangle(Frame frame)
    {
        if (_canvas is null || _pixels is null) return;
        // Clamping keeps the cleared rows within the canvas when a frame extends past an edge.
        int left = Math.Clamp(frame.Left, 0, _canvas.PixelWidth);
        int right = Math.Clamp(frame.Left + frame.Source.PixelWidth, 0, _canvas.PixelWidth);
        int top = Math.Clamp(frame.Top, 0, _canvas.PixelHeight);
        int bottom = Math.Clamp(frame.Top + frame.Source.PixelHeight, 0, _canvas.PixelHeight);
        for (int y = top; y < bottom; y++) Array.Clear(_pixels, (y * _canvas.PixelWidth + left) * 4, (right - left) * 4);
    }

    private static int Metadata(BitmapFrame frame, string query, int fallback)
    {
        try
        {
            if (frame.Metadata is not BitmapMetadata metadata) return fallback;
            object value = metadata.GetQuery(query);
            // GIF metadata fields come back as byte or ushort; any other type or a missing value
            // yields the fallback.
            return value is byte small ? small : value is ushort wide ? wide : fallback;
        }
        catch (Exception ex) when (ex is NotSupportedException or ArgumentException) { return fallback; }
    }

    public void Dispose() => Clear();

    /// <summary>
    /// A decoded frame with its canvas offset, display time and GIF disposal code.
    /// </summary>
    private sealed record Frame(BitmapFrame Source, int Left, int Top, TimeSpan Delay, byte Disposal);
}
