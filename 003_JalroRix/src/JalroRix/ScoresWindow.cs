/*
 * Shows a ScoresDialog in its own window, with one full-width action button below it whose text
 * follows the dialog's BottomButtonText. A click hands control to the dialog's
 * HandleBottomButtonAsync, and the window closes only when that returns true. Callers can await
 * WaitForCloseAsync, which completes when the window's Closed event fires. The button stays blue
 * with white text in every pointer state because its state brushes are overridden and its brushes
 * are set again after pointer events.
 */
using Microsoft.UI;
using Microsoft.UI.Dispatching;
using Microsoft.UI.Windowing;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;
using System.Threading.Tasks;
using WinRT.Interop;

namespace JalroRix;

internal sealed class ScoresWindow : Window
{
    private static readonly Windows.UI.Color ActionBlue =
        Windows.UI.Color.FromArgb(255, 0x00, 0x78, 0xD4);

    private static readonly Windows.UI.Color ActionWhite =
        Windows.UI.Color.FromArgb(255, 255, 255, 255);

    private readonly Button _actionButton;
    private readonly ScoresDialog _scoresDialog;
    /// <summary>
    /// Completed by the Closed handler; TrySetResult keeps a second Closed from throwing.
    /// </summary>
    private readonly TaskCompletionSource _closed = new();

    internal ScoresWindow(ScoresDialog scoresDialog)
    {
        Title = "Enter Results";
        _scoresDialog = scoresDialog;
        var actionBackground = new SolidColorBrush(ActionBlue);
        var actionForeground = new SolidColorBrush(ActionWhite);
        _actionButton = new Button
        {
            Content = "Close",
            CornerRadius = new CornerRadius(15),
            HorizontalAlignment = HorizontalAlignment.Stretch,
            MinHeight = 38,
            Background = actionBackground,
            Foreground = actionForeground,
            FontWeight = Microsoft.UI.Text.FontWeights.SemiBold
        };
        // Overriding these resource keys on the button stops hover, press and disabled states from
        // swapping in other brushes.
        _actionButton.Resources["ButtonBackgroundPointerOver"] = actionBackground;
        _actionButton.Resources["ButtonForegroundPointerOver"] = actionForeground;
        _actionButton.Resources["ButtonBackgroundPressed"] = actionBackground;
        _actionButton.Resources["ButtonForegroundPressed"] = actionForeground;
        _actionButton.Resources["ButtonBackgroundDisabled"] = actionBackground;
        _actionButton.Resources["ButtonForegroundDisabled"] = actionForeground;
        // The reset is queued rather than run inline, so the brushes are set again after the
        // current pointer event has finished.
        _actionButton.PointerEntered += (_, _) => QueueActionButtonColorReset();
        _actionButton.PointerExited += (_, _) => QueueActionButtonColorReset();
        _actionButton.PointerPressed += (_, _) => QueueActionButtonColorReset();
        _actionButton.PointerReleased += (_, _) => QueueActionButtonColorReset();
        _actionButton.Click += ActionButton_Click;
        // The event only reports later changes, so the current text is read once right after
        // subscribing.
        _scoresDialog.BottomButtonTextChanged += text => _actionButton.Content = text;
        _actionButton.Content = _scoresDialog.BottomButtonText;

        var root = new Grid
        {
            Padding = new Thickness(10),
            RowSpacing = 8
        };
        // The star row gives the dialog all remaining height, and the auto row is sized to the
        // button.
        root.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
        root.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
        root.Children.Add(scoresDialog);
        Grid.SetRow(_actionButton, 1);
        root.Children.Add(_actionButton);
        Content = root;
        Closed += (_, _) => _closed.TrySetResult();
        ConfigureWindow();
    }

    private async void ActionButton_Click(object sender, RoutedEventArgs e)
    {
        // Colours are set before and after the await so the button keeps its look while the dialog
        // works and after it returns; on false the window stays open.
        SetActionButtonColors();
        var shouldClose = await _scoresDialog.HandleBottomButtonAsync();
        SetActionButtonColors();
        if (shouldClose)
        {
            Close();
        }
    }

    private void QueueActionButtonColorReset()
    {
        // If the queue refuses the item, the bool is discarded and no reset happens.
        _ = _actionButton.DispatcherQueue.TryEnqueue(SetActionButtonColors);
    }

    private void SetActionButtonColors()
    {
        _actionButton.Background = new SolidColorBrush(ActionBlue);
        _actionButton.Foreground = new SolidColorBrush(ActionWhite);
    }

    internal Task WaitForCloseAsync() => _closed.Task;

    /// <summary>
    /// Offsets 36 pixels right and down from the owner's top-left, clamped at 0; an owner at (-50,
    /// 100) gives (0, 136). It does nothing if either window has no AppWindow.
    /// </summary>
    internal void PositionNear(Window owner)
    {
        var ownerWindow = GetAppWindow(owner);
        var appWindow = GetAppWindow(this);
        if (ownerWindow is null || appWindow is null) return;
        appWindow.Move(new Windows.Graphics.PointInt32(
            Math.Max(0, ownerWindow.Position.X + 36),
            Math.Max(0, ownerWindow.Position.Y + 36)));
    }

    private void ConfigureWindow()
    {
        var appWindow = GetAppWindow(this);
        if (appWindow is null) return;
        // Sets a starting size of 1070 by 760, and a minimum of 970 by 680 only when the presenter
        // is overlapped.
        appWindow.Resize(new Windows.Graphics.SizeInt32(1070, 760));
        if (appWindow.Presenter is OverlappedPresenter presenter)
        {
            presenter.PreferredMinimumWidth = 970;
            presenter.PreferredMinimumHeight = 680;
        }
    }

    /// <summary>
    /// Maps the XAML window to its AppWindow through the native handle, and returns null when there
    /// is no handle.
    /// </summary>
    private static AppWindow? GetAppWindow(Window window)
    {
        var handle = WindowNative.GetWindowHandle(window);
        if (handle == IntPtr.Zero) return null;
        return AppWindow.GetFromWindowId(Win32Interop.GetWindowIdFromWindow(handle));
    }
}
