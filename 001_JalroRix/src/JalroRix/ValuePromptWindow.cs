using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace JalroRix;

/// <summary>
/// Asks for one value. ShowDialog returns true on OK, and Value then holds the trimmed text,
/// which may be empty.
/// </summary>
internal sealed class ValuePromptWindow : Window
{
    private readonly TextBox _input = new() { FontSize = 18, MinWidth = 360, Margin = new Thickness(0, 10, 0, 14) };

    internal string Value => _input.Text.Trim();

    internal ValuePromptWindow(string title, string label)
    {
        Title = title;
        SizeToContent = SizeToContent.WidthAndHeight;
        ResizeMode = ResizeMode.NoResize;
        WindowStartupLocation = WindowStartupLocation.CenterOwner;
        ShowInTaskbar = false;
        Background = Brushes.White;
        // IsDefault makes Enter press OK; IsCancel makes Esc close with no result.
        var ok = new Button { Content = "OK", IsDefault = true, Style = (Style)FindResource("PrimaryDialogButton") };
        var cancel = new Button { Content = "Cancel", IsCancel = true, Style = (Style)FindResource("RoundedButton") };
        ok.Click += (_, _) => DialogResult = true;
        var buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
        buttons.Children.Add(ok);
        buttons.Children.Add(cancel);
        var layout = new StackPanel { Margin = new Thickness(20) };
        layout.Children.Add(new TextBlock { Text = label, FontSize = 17, FontWeight = FontWeights.SemiBold });
        layout.Children.Add(_input);
        layout.Children.Add(buttons);
        Content = layout;
        Loaded += (_, _) => _input.Focus();
    }
}
