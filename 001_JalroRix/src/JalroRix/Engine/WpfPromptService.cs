/*
 * Modal prompt helpers owned by a given window: a yes/no confirmation, an information or error
 * message, and a text-input dialog built in code and centered on the owner.
 */
namespace JalroRix.Engine;

using System.Windows;
using System.Windows.Controls;

internal static class WpfPromptService
{
    /// <summary>
    /// Only a Yes answer returns true.
    /// </summary>
    internal static bool Confirm(Window owner, string title, string prompt) => MessageBox.Show(owner, prompt, title, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes;
    internal static void Inform(Window owner, string title, string message, bool error = false) => MessageBox.Show(owner, message, title, MessageBoxButton.OK, error ? MessageBoxImage.Error : MessageBoxImage.Information);
    internal static string? Ask(Window owner, string title, string prompt, string initial = "")
    {
        var input = new TextBox { Text = initial, FontSize = 18, MinWidth = 360, Margin = new Thickness(0,10,0,14) };
        var ok = new Button { Content = "OK", IsDefault = true, MinWidth = 100, Margin = new Thickness(4) };
        // IsCancel lets Escape or Cancel close the dialog with a false result, and IsDefault makes
        // Enter press OK.
        var cancel = new Button { Content = "Cancel", IsCancel = true, MinWidth = 100, Margin = new Thickness(4) };
        var buttonPanel = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = System.Windows.HorizontalAlignment.Right }; buttonPanel.Children.Add(ok); buttonPanel.Children.Add(cancel);
        var layout = new StackPanel { Margin = new Thickness(20) }; layout.Children.Add(new TextBlock { Text = prompt, TextWrapping = TextWrapping.Wrap, FontSize = 17 }); layout.Children.Add(input); layout.Children.Add(buttonPanel);
        var dialog = new Window { Title = title, Owner = owner, Content = layout, SizeToContent = SizeToContent.WidthAndHeight, ResizeMode = ResizeMode.NoResize, WindowStartupLocation = WindowStartupLocation.CenterOwner, ShowInTaskbar = false, Background = System.Windows.Media.Brushes.White };
        // Setting DialogResult also closes the dialog.
        ok.Click += (_, _) => dialog.DialogResult = true;
        // The initial text is selected, so typing replaces it.
        dialog.Loaded += (_, _) => { input.Focus(); input.SelectAll(); };
        // OK returns the trimmed text, which can be empty. Cancel or closing returns null.
        return dialog.ShowDialog() == true ? input.Text.Trim() : null;
    }
}
