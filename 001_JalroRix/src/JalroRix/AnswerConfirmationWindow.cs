/*
 * Builds a small modal confirmation, centred on its owner, that asks whether to show the answer
 * and returns the choice through DialogResult. Yes closes with true and is the default button for
 * Enter; No closes with false and is the cancel button for Escape. The two buttons are exposed so
 * a caller can reach them after construction.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using StackPanel = System.Windows.Controls.StackPanel;

namespace JalroRix
{
    internal sealed class AnswerConfirmationWindow : Window
    {
        internal Button YesButton { get; }
        internal Button NoButton { get; }

        internal AnswerConfirmationWindow(Window owner)
        {
            Title = "Show Answer";
            Owner = owner;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            ShowInTaskbar = false;
            ResizeMode = ResizeMode.NoResize;
            Width = 530;
            SizeToContent = SizeToContent.Height;
            Background = Brushes.White;
            Foreground = Brushes.Black;

            Grid root = new()
            {
                Margin = new Thickness(24),
                Background = Brushes.White
            };
            root.RowDefinitions.Add(
                new RowDefinition { Height = GridLength.Auto });
            root.RowDefinitions.Add(
                new RowDefinition { Height = GridLength.Auto });

            root.Children.Add(new TextBlock
            {
                Text = "Are you sure you want to show the answer?",
                FontSize = 19,
                TextWrapping = TextWrapping.Wrap,
                Margin = new Thickness(0, 0, 0, 24)
            });

            YesButton = CreateChoice("Yes", "GreenScoreButton");
            YesButton.IsDefault = true;
            // Assigning DialogResult closes the window, so the dialog must be opened with
            // ShowDialog.
            YesButton.Click += (_, _) => DialogResult = true;

            NoButton = CreateChoice("No", "RedScoreButton");
            NoButton.IsCancel = true;
            NoButton.Click += (_, _) => DialogResult = false;

            // Two fixed 148-pixel columns keep the buttons the same width and right-aligned.
            Grid choices = new() { HorizontalAlignment = HorizontalAlignment.Right };
            choices.ColumnDefinitions.Add(
                new ColumnDefinition { Width = new GridLength(148) });
            choices.ColumnDefinitions.Add(
                new ColumnDefinition { Width = new GridLength(148) });
            choices.Children.Add(YesButton);
            Grid.SetColumn(NoButton, 1);
            choices.Children.Add(NoButton);
            Grid.SetRow(choices, 1);
            root.Children.Add(choices);

            Content = root;
            // Logical focus is set now; the ContentRendered handler then gives Yes keyboard focus
            // once the window is on screen, so the keyboard acts on it straight away.
            FocusManager.SetFocusedElement(this, YesButton);
            ContentRendered += (_, _) => YesButton.Focus();
        }

        /// <summary>
        /// Looks the style up by key through FindResource, which throws if neither the window nor
        /// the application resources define it, so both score button styles must be available.
        /// </summary>
        private Button CreateChoice(string text, string style)
        {
            Button button = new()
            {
                Content = text,
                Style = (Style)FindResource(style),
                FontSize = 19,
                FontWeight = FontWeights.Bold,
                Height = 48,
                Margin = new Thickness(6, 0, 0, 0),
                Padding = new Thickness(12, 6, 12, 6),
                HorizontalContentAlignment = HorizontalAlignment.Center,
                VerticalContentAlignment = VerticalAlignment.Center
            };
            return button;
        }
    }
}
