using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using DalveBex.SlideshowVideo;

namespace DalveBexAudienceDisplay;

/// <summary>
/// The audience screen, full screen on the bounds given in DALVEBEX_AUDIENCE_X, _Y, _WIDTH and
/// _HEIGHT (screen pixels). It shows a question or the scoreboard, and a slide or text overlay on
/// top of either.
/// </summary>
internal sealed class AudienceWindow : Window
{
    private static readonly string[] Letters = ["A", "B", "C", "D"];
    private readonly ContentControl _view = new();
    private readonly Border _overlay = new() { Visibility = Visibility.Collapsed };
    private readonly DispatcherTimer _scoreboardClock = new();
    private AudienceMessage? _question;
    private AudienceMessage? _scoreboard;
    private TextBlock? _timer;
    private SharedVideoImage? _video;
    private int _page;
    private int _revealed;

    /// <summary>
    /// The program ends when its pipe reader ends: after a shutdown message, or at once when the
    /// pipe cannot be served because another display already serves it.
    /// </summary>
    [STAThread]
    private static void Main()
    {
        var app = new Application();
        var window = new AudienceWindow();
        var server = new AudiencePipeServer(
            message => window.Dispatcher.InvokeAsync(() => window.Present(message)),
            line => Trace.WriteLine($"The audience display skipped a line that is not JSON: {line}"));
        Task.Run(() => server.RunAsync()).ContinueWith(_ => app.Dispatcher.InvokeAsync(app.Shutdown));
        app.Run(window);
    }

    private AudienceWindow()
    {
        Title = "DalveBex Audience Display";
        WindowStyle = WindowStyle.None;
        ResizeMode = ResizeMode.NoResize;
        Topmost = true;
        Background = Brushes.Black;
        Foreground = Brushes.White;
        FontFamily = new FontFamily("Segoe UI");
        var root = new Grid();
        root.Children.Add(_view);
        root.Children.Add(_overlay);
        Content = root;
        _scoreboardClock.Tick += (_, _) => AdvanceScoreboard();
        CompositionTarget.Rendering += (_, _) => _video?.Update();
        SourceInitialized += (_, _) => PlaceOnScreen();
    }

    private void Present(AudienceMessage message)
    {
        switch (message.Command)
        {
            // A question or answer carries its State and no Command; it and the scoreboard take the
            // screen from an overlay.
            case null:
                CloseOverlay();
                ShowQuestion(message);
                break;
            case "blank":
                CloseOverlay();
                _scoreboardClock.Stop();
                _question = _scoreboard = null;
                _timer = null;
                _view.Content = null;
                break;
            case "prewarm":
                // The display is up and its screen black; nothing more is shown.
                break;
            case "timer":
                if (_timer is null) break;
                _timer.Text = message.TimerText;
                _timer.Foreground = ToBrush(message.TimerColor, Brushes.White);
                break;
            case "answer-distribution":
                if (_question is null) break;
                _question.AnswerPercentages = message.AnswerPercentages;
                _question.SubmittedAnswerCount = message.SubmittedAnswerCount;
                _question.WagerPercentages = message.WagerPercentages;
                _question.WagerTeamCount = message.WagerTeamCount;
                _question.FadeQuestionHeader = false;
                ShowQuestion(_question);
                break;
            case "scoreboard":
                CloseOverlay();
                _question = null;
                _timer = null;
                _scoreboard = message;
                _page = _revealed = 0;
                _scoreboardClock.Interval = TimeSpan.FromSeconds(message.FinalReveal ? 2 : 8);
                _scoreboardClock.Start();
                ShowScoreboardPage();
                break;
            case "scoreboard-settings":
                if (_scoreboard is null) break;
                _scoreboard.ScoreboardTeamsPerPage = message.ScoreboardTeamsPerPage;
                ShowScoreboardPage();
                break;
            case "overlay-slide":
                CloseOverlay();
                if (!string.IsNullOrEmpty(message.SlideVideoChannel))
                {
                    _video = new SharedVideoImage(message.SlideVideoChannel);
                    _overlay.Child = new Image { Source = _video.Image };
                }
                else _overlay.Child = Media(message.ImagePath);
                _overlay.Background = Brushes.Black;
                _overlay.Visibility = Visibility.Visible;
                break;
            case "overlay-text":
                CloseOverlay();
                _overlay.Child = new TextBlock
                {
                    Text = message.TextContent,
                    Foreground = ToBrush(message.TextForeground, Brushes.White),
                    FontSize = message.TextFontSize > 0 ? message.TextFontSize : 48,
                    TextWrapping = TextWrapping.Wrap,
                    TextAlignment = TextAlignment.Center,
                    VerticalAlignment = VerticalAlignment.Center,
                    Margin = new Thickness(60)
                };
                _overlay.Background = ToBrush(message.TextBackground, Brushes.Black);
                _overlay.Visibility = Visibility.Visible;
                break;
            case "overlay-close":
                CloseOverlay();
                break;
            case "restore":
                PlaceOnScreen();
                Show();
                Activate();
                break;
            case "shutdown":
                Close();
                break;
        }
    }

    /// <summary>
    /// The bounds are turned from screen pixels into WPF units, and the window is then maximised
    /// so that it covers that screen. Without bounds it covers the primary screen.
    /// </summary>
    private void PlaceOnScreen()
    {
        static int Read(string name) =>
            int.TryParse(Environment.GetEnvironmentVariable("DALVEBEX_AUDIENCE_" + name), out var value) ? value : 0;
        var fromDevice = PresentationSource.FromVisual(this)!.CompositionTarget!.TransformFromDevice;
        var topLeft = fromDevice.Transform(new Point(Read("X"), Read("Y")));
        var size = fromDevice.Transform(new Vector(Read("WIDTH"), Read("HEIGHT")));
        WindowState = WindowState.Normal;
        Left = topLeft.X;
        Top = topLeft.Y;
        if (size.X > 0 && size.Y > 0) { Width = size.X; Height = size.Y; }
        WindowState = WindowState.Maximized;
    }

    /// <summary>
    /// In the answer states the correct letter is marked, the other answers dimmed, and the
    /// answer, fun fact and any answer or wager shares shown.
    /// </summary>
    private void ShowQuestion(AudienceMessage message)
    {
        _scoreboardClock.Stop();
        _scoreboard = null;
        _question = message;
        var answerShown = message.State?.EndsWith("answer", StringComparison.Ordinal) == true;
        var page = new DockPanel { Margin = new Thickness(60, 40, 60, 40) };

        var header = new Grid();
        header.Children.Add(Text(message.RoundInfo, 36));
        header.Children.Add(Text(message.Category, 36, align: TextAlignment.Center));
        _timer = Text(message.TimerText, 44, ToBrush(message.TimerColor, Brushes.White), TextAlignment.Right);
        header.Children.Add(_timer);
        if (message.FadeQuestionHeader)
            header.BeginAnimation(OpacityProperty, new DoubleAnimation(0, 1, TimeSpan.FromSeconds(1)));
        DockPanel.SetDock(header, Dock.Top);
        page.Children.Add(header);

        var footer = new StackPanel();
        if (message.WagerPercentages is [var up, var down, var none, ..])
            footer.Children.Add(Text($"Up {up}%    Down {down}%    No wager {none}%    ({message.WagerTeamCount} teams)", 34));
        if (answerShown && !string.IsNullOrEmpty(message.FunFact))
            footer.Children.Add(Text("Fun fact: " + message.FunFact, 32, Brushes.LightGray));
        DockPanel.SetDock(footer, Dock.Bottom);
        page.Children.Add(footer);

        var body = new Grid();
        body.ColumnDefinitions.Add(new ColumnDefinition());
        var text = new StackPanel { VerticalAlignment = VerticalAlignment.Center };
        text.Children.Add(Text(message.Question, 54, weight: FontWeights.Bold));
        var marked = false;
        for (var i = 0; i < Math.Min(Letters.Length, message.Answers?.Length ?? 0); i++)
        {
            if (string.IsNullOrEmpty(message.Answers![i])) continue;
            var correct = answerShown && string.Equals(message.CorrectLetter, Letters[i], StringComparison.OrdinalIgnoreCase);
            marked |= correct;
            var share = message.AnswerPercentages is { Length: > 0 } shares && i < shares.Length ? $"    {shares[i]}%" : "";
            text.Children.Add(new Border
            {
                Background = correct ? Brushes.ForestGreen : Brushes.Transparent,
                CornerRadius = new CornerRadius(8),
                Margin = new Thickness(0, 18, 0, 0),
                Padding = new Thickness(16, 6, 16, 6),
                Child = Text($"{Letters[i]}.  {message.Answers[i]}{share}", 44,
                    answerShown && !correct ? Brushes.Gray : Brushes.White)
            });
        }
        if (message.AnswerPercentages is not null)
            text.Children.Add(Text($"{message.SubmittedAnswerCount} answers", 28, Brushes.LightGray));
        if (answerShown && !marked && !string.IsNullOrEmpty(message.CorrectAnswer))
            text.Children.Add(Text("Answer: " + message.CorrectAnswer, 48, Brushes.LimeGreen, weight: FontWeights.Bold));
        body.Children.Add(text);
        if (Media(message.ImagePath) is { } media)
        {
            body.ColumnDefinitions.Add(new ColumnDefinition());
            media.Margin = new Thickness(40, 0, 0, 0);
            Grid.SetColumn(media, 1);
            body.Children.Add(media);
        }
        page.Children.Add(body);
        _view.Content = page;
    }

    /// <summary>
    /// Final scores are revealed one team every tick from last place up, on the page of the team
    /// last revealed; other scoreboards turn their pages in a loop.
    /// </summary>
    private void AdvanceScoreboard()
    {
        if (_scoreboard is null) return;
        if (!_scoreboard.FinalReveal) _page++;
        else if (_revealed < (_scoreboard.Teams?.Count ?? 0)) _revealed++;
        else _scoreboardClock.Stop();
        ShowScoreboardPage();
    }

    private void ShowScoreboardPage()
    {
        var message = _scoreboard!;
        var teams = message.Teams ?? [];
        var perPage = Math.Max(1, message.ScoreboardTeamsPerPage);
        var pages = Math.Max(1, (teams.Count + perPage - 1) / perPage);
        var page = message.FinalReveal
            ? Math.Max(0, teams.Count - Math.Max(1, _revealed)) / perPage
            : _page % pages;
        var panel = new StackPanel { Margin = new Thickness(80, 40, 80, 40) };
        var title = !message.FinalReveal ? "Scores" : message.UseFinalPositions ? "Final Positions" : "Final Scores";
        panel.Children.Add(Text(title, 60, align: TextAlignment.Center, weight: FontWeights.Bold));
        panel.Children.Add(Text(message.FinalReveal ? null : message.RoundInfo, 32, Brushes.LightGray, TextAlignment.Center));
        for (var i = page * perPage; i < Math.Min(teams.Count, (page + 1) * perPage); i++)
        {
            // Teams not yet revealed keep their row, so the page does not move as they appear.
            var hidden = message.FinalReveal && i < teams.Count - _revealed;
            var row = new Grid { Margin = new Thickness(0, 14, 0, 0) };
            row.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(140) });
            row.ColumnDefinitions.Add(new ColumnDefinition());
            row.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(200) });
            row.Children.Add(Text($"{teams[i].Rank}.", 46));
            var name = Text(hidden ? null : teams[i].Name, 46);
            Grid.SetColumn(name, 1);
            row.Children.Add(name);
            var score = Text(hidden ? null : teams[i].Score.ToString(), 46, align: TextAlignment.Right, weight: FontWeights.Bold);
            Grid.SetColumn(score, 2);
            row.Children.Add(score);
            panel.Children.Add(row);
        }
        if (!message.FinalReveal && pages > 1)
            panel.Children.Add(Text($"Page {page + 1} of {pages}", 28, Brushes.LightGray, TextAlignment.Center));
        _view.Content = panel;
    }

    private void CloseOverlay()
    {
        _overlay.Visibility = Visibility.Collapsed;
        _overlay.Child = null;
        _video?.Dispose();
        _video = null;
    }

    /// <summary>
    /// A still image, or a playing video for any other file; null when there is no file.
    /// </summary>
    private static FrameworkElement? Media(string? path)
    {
        if (string.IsNullOrEmpty(path) || !File.Exists(path)) return null;
        if (Path.GetExtension(path).ToLowerInvariant() is ".png" or ".jpg" or ".jpeg" or ".bmp" or ".gif")
        {
            // Loaded at once, so the file stays free for the dashboard to replace.
            var image = new BitmapImage();
            image.BeginInit();
            image.CacheOption = BitmapCacheOption.OnLoad;
            image.UriSource = new Uri(Path.GetFullPath(path));
            image.EndInit();
            return new Image { Source = image };
        }
        return new MediaElement { Source = new Uri(Path.GetFullPath(path)), LoadedBehavior = MediaState.Play };
    }

    private static TextBlock Text(string? text, double size, Brush? foreground = null,
        TextAlignment align = TextAlignment.Left, FontWeight? weight = null) => new()
    {
        Text = text ?? string.Empty,
        FontSize = size,
        Foreground = foreground ?? Brushes.White,
        TextAlignment = align,
        FontWeight = weight ?? FontWeights.Normal,
        TextWrapping = TextWrapping.Wrap
    };

    private static Brush ToBrush(string? color, Brush fallback) =>
        string.IsNullOrEmpty(color) ? fallback : (Brush)new BrushConverter().ConvertFromString(color)!;
}
