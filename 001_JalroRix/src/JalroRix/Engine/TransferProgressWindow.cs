/*
 * Shows a modal window while an asynchronous operation runs, with its percent, status and a
 * scrolling log of detail lines. Cancel or a close request cancels the token given to the
 * operation. RunAsync starts the operation once the window has rendered. When the operation
 * finishes, the window closes and RunAsync returns the result or rethrows the failure or
 * cancellation.
 */
namespace JalroRix.Engine;

using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

/// <summary>
/// Percent is clamped to 0 to 100 on display. A blank Detail adds no log line.
/// </summary>
internal sealed record TransferProgress(int Percent, string Status, string? Detail = null);

internal sealed class TransferProgressWindow : Window
{
    private readonly TextBlock _status = new() { FontSize = 17, TextWrapping = TextWrapping.Wrap };
    private readonly ProgressBar _progress = new() { Height = 24, Minimum = 0, Maximum = 100, Margin = new Thickness(0,12,0,10) };
    private readonly ListBox _log = new() { Height = 250, FontFamily = new FontFamily("Consolas"), FontSize = 13 };
    private readonly Button _cancel = new() { Content = "Cancel", MinWidth = 110, Margin = new Thickness(4) };
    private readonly CancellationTokenSource _cancelSource = new();
    private TransferProgressWindow(Window owner, string title)
    {
        Title = title; Owner = owner; Width = 720; Height = 440; MinWidth = 560; MinHeight = 360;
        WindowStartupLocation = WindowStartupLocation.CenterOwner; ShowInTaskbar = false; ResizeMode = ResizeMode.CanResize;
        var buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = System.Windows.HorizontalAlignment.Right }; buttons.Children.Add(_cancel);
        var layout = new DockPanel { Margin = new Thickness(18) }; DockPanel.SetDock(_status, Dock.Top); DockPanel.SetDock(_progress, Dock.Top); DockPanel.SetDock(buttons, Dock.Bottom); layout.Children.Add(_status); layout.Children.Add(_progress); layout.Children.Add(buttons); layout.Children.Add(_log); Content = layout;
        _cancel.Click += (_, _) => _cancelSource.Cancel();
        // While the operation runs, the first close request only cancels and is refused. The
        // window closes itself once the operation ends.
        Closing += (_, e) => { if (_cancel.IsEnabled && !_cancelSource.IsCancellationRequested) { _cancelSource.Cancel(); e.Cancel = true; } };
    }
    internal static async Task<T> RunAsync<T>(Window owner, string title, Func<IProgress<TransferProgress>, CancellationToken, Task<T>> operation)
    {
        // Progress reports go to ApplyProgress on the thread that created the window. Asynchronous
        // continuations keep the awaiting caller from running inside the event handler.
        var window = new TransferProgressWindow(owner, title); var completion = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously); var progress = new Progress<TransferProgress>(window.ApplyProgress);
        // The Cancel button is disabled before Close so the Closing handler lets the window close.
        window.ContentRendered += async (_, _) => { try { var result = await operation(progress, window._cancelSource.Token); window._cancel.IsEnabled = false; completion.TrySetResult(result); window.Close(); } catch (OperationCanceledException) { window._cancel.IsEnabled = false; completion.TrySetCanceled(window._cancelSource.Token); window.Close(); } catch (Exception ex) { window._cancel.IsEnabled = false; completion.TrySetException(ex); window.Close(); } };
        // ShowDialog returns only after the window closes, and the completion has been set by
        // then.
        window.ShowDialog();
        return await completion.Task;
    }
    private void ApplyProgress(TransferProgress update)
    {
        _progress.Value = Math.Clamp(update.Percent, 0, 100); _status.Text = update.Status;
        if (string.IsNullOrWhiteSpace(update.Detail)) return;
        _log.Items.Add($"{DateTime.Now:HH:mm:ss}  {update.Detail}");
        // The log keeps the newest 500 lines.
        if (_log.Items.Count > 500) _log.Items.RemoveAt(0);
        _log.ScrollIntoView(_log.Items[^1]);
    }
}
