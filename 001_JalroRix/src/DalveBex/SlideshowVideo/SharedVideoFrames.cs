/*
 * Shares fixed-size 1280×768 BGR32 video frames between processes through a named memory-mapped
 * file guarded by a named mutex. The side that passes no name creates a fresh channel, and the
 * other side opens it by that name. A writer copies a frame and then raises a 64-bit counter at
 * offset 0, and readers copy only when the counter differs from the last value they saw.
 * SharedVideoImage wraps the reading side and pushes each new frame into a WPF bitmap. Neither
 * side waits for the mutex, so a busy gate skips the frame instead of blocking.
 */
using System;
using System.IO.MemoryMappedFiles;
using System.Threading;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace DalveBex.SlideshowVideo
{
    // The header holds the latest frame sequence; one full BGR32 frame follows it.
    internal sealed class SharedVideoFrames : IDisposable
    {
        internal const int Width = 1280;
        internal const int Height = 768;
        /// <summary>
        /// Four bytes per pixel give 1280 × 4 = 5120 bytes per row, so FrameBytes is 5120 × 768 =
        /// 3,932,160.
        /// </summary>
        internal const int Stride = Width * 4;
        internal const int FrameBytes = Stride * Height;
        /// <summary>
        /// Pixels start at offset 64, and the sequence counter occupies the first eight bytes.
        /// </summary>
        private const int Header = 64;
        private readonly MemoryMappedFile _map;
        private readonly MemoryMappedViewAccessor _view;
        private readonly Mutex _gate;
        internal string Name { get; }
        internal SharedVideoFrames(string? name = null)
        {
            Name = name ?? "Local\\DalveBex.SlideVideo." + Guid.NewGuid().ToString("N");
            // Only names of the form "Local\DalveBex.SlideVideo." plus a 32-digit Guid are
            // accepted, and this is checked before any handle is opened.
            if (!Name.StartsWith("Local\\DalveBex.SlideVideo.", StringComparison.Ordinal) ||
                !Guid.TryParseExact(Name["Local\\DalveBex.SlideVideo.".Length..], "N", out _))
                throw new ArgumentException("Invalid video channel.");
            _gate = new Mutex(false, Name + ".gate");
            try
            {
                // A null name creates the mapping, while a supplied name opens one another process
                // must already have created.
                _map = name == null
                    ? MemoryMappedFile.CreateNew(Name, Header + FrameBytes)
                    : MemoryMappedFile.OpenExisting(Name);
                // If the view cannot be made, the map is disposed before rethrowing so its handle
                // is not left open.
                try { _view = _map.CreateViewAccessor(0, Header + FrameBytes); }
                catch { _map.Dispose(); throw; }
            }
            catch { _gate.Dispose(); throw; }
        }
        private bool Enter()
        {
            // A zero timeout returns at once, giving false while the other side holds the gate; an
            // abandoned mutex still passes ownership, so it counts as entered.
            try { return _gate.WaitOne(0); }
            catch (AbandonedMutexException) { return true; }
        }
        internal void Write(byte[] pixels)
        {
            // A wrongly sized buffer or a busy gate drops the frame silently.
            if (pixels.Length != FrameBytes || !Enter()) return;
            try
            {
                _view.WriteArray(Header, pixels, 0, pixels.Length);
                // The counter rises only after the full frame is copied, for example from 0 to 1
                // on the first write.
                _view.Write(0, _view.ReadInt64(0) + 1);
            }
            finally { _gate.ReleaseMutex(); }
        }
        internal bool Read(ref long sequence, byte[] pixels)
        {
            if (pixels.Length != FrameBytes || !Enter()) return false;
            try
            {
                long after = _view.ReadInt64(0);
                // Zero means nothing has been written yet, and an equal value means no new frame,
                // so the buffer is left untouched; with sequence 5 and counter 7, the frame is
                // copied and sequence becomes 7.
                if (after == 0 || after == sequence) return false;
                _view.ReadArray(Header, pixels, 0, pixels.Length);
                sequence = after;
                return true;
            }
            finally { _gate.ReleaseMutex(); }
        }
        public void Dispose()
        {
            _view.Dispose(); _map.Dispose(); _gate.Dispose();
        }
    }
    internal sealed class SharedVideoImage : IDisposable
    {
        private readonly SharedVideoFrames _frames;
        private readonly byte[] _pixels = new byte[SharedVideoFrames.FrameBytes];
        private long _sequence;
        internal long Sequence => _sequence;
        internal WriteableBitmap Image { get; } = new(
            SharedVideoFrames.Width, SharedVideoFrames.Height, 96, 96,
            PixelFormats.Bgr32, null);
        internal SharedVideoImage(string channel) { _frames = new SharedVideoFrames(channel); }
        /// <summary>
        /// WritePixels must run on the thread that owns the bitmap.
        /// </summary>
        internal bool Update()
        {
            if (!_frames.Read(ref _sequence, _pixels)) return false;
            Image.WritePixels(new System.Windows.Int32Rect(0, 0, SharedVideoFrames.Width,
                SharedVideoFrames.Height), _pixels, SharedVideoFrames.Stride, 0);
            return true;
        }
        public void Dispose() { _frames.Dispose(); }
    }
}
