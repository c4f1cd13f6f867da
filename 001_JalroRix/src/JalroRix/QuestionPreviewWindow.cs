using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace JalroRix;

/// <summary>
/// Lists the game's questions in play order, each with its answers, notes, media flags and
/// images. Images that are not on disk are left out.
/// </summary>
internal sealed class QuestionPreviewWindow : Window
{
    internal QuestionPreviewWindow(Window owner, IReadOnlyList<QuestionPreviewRow> rows)
    {
        Title = $"Preview Questions ({rows.Count})";
        Owner = owner;
        Width = 1000;
        Height = 760;
        WindowStartupLocation = WindowStartupLocation.CenterOwner;
        ShowInTaskbar = false;
        Background = Brushes.White;
        var list = new StackPanel { Margin = new Thickness(16) };
        for (var index = 0; index < rows.Count; index++)
            list.Children.Add(Entry(index + 1, rows[index]));
        Content = new ScrollViewer { Content = list, VerticalScrollBarVisibility = ScrollBarVisibility.Auto };
    }

    private static Border Entry(int number, QuestionPreviewRow row)
    {
        var text = new StackPanel();
        var flags = string.Join("  ", new[] { (row.IsBonus, "Bonus"), (row.HasImage, "Image"), (row.HasAudio, "Audio"), (row.HasVideo, "Video") }
            .Where(x => x.Item1).Select(x => x.Item2));
        text.Children.Add(new TextBlock { Text = $"{number}. {row.Category}   {flags}", FontWeight = FontWeights.Bold, Foreground = Brushes.DimGray });
        text.Children.Add(new TextBlock { Text = row.Question, FontSize = 17, TextWrapping = TextWrapping.Wrap, Margin = new Thickness(0, 4, 0, 4) });
        text.Children.Add(new TextBlock { Text = $"{row.Answer1}  /  {row.Answer2}  /  {row.Answer3}", TextWrapping = TextWrapping.Wrap });
        text.Children.Add(new TextBlock { Text = "Correct: " + row.CorrectAnswer, FontWeight = FontWeights.SemiBold, Foreground = Brushes.ForestGreen, TextWrapping = TextWrapping.Wrap });
        if (!string.IsNullOrWhiteSpace(row.Notes))
            text.Children.Add(new TextBlock { Text = "Notes: " + row.Notes, FontStyle = FontStyles.Italic, TextWrapping = TextWrapping.Wrap });

        var grid = new Grid();
        grid.ColumnDefinitions.Add(new ColumnDefinition());
        grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
        grid.Children.Add(text);
        var images = new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness(12, 0, 0, 0) };
        foreach (var path in new[] { row.ImagePath, row.DualImagePath })
            if (path.Length > 0 && File.Exists(path))
                images.Children.Add(new Image { Source = Load(path), Height = 150, Margin = new Thickness(4, 0, 0, 0) });
        Grid.SetColumn(images, 1);
        grid.Children.Add(images);
        return new Border
        {
            Child = grid,
            Padding = new Thickness(10),
            Margin = new Thickness(0, 0, 0, 8),
            BorderBrush = Brushes.LightGray,
            BorderThickness = new Thickness(1),
            Background = row.IsBonus ? Brushes.Lavender : Brushes.White
        };
    }

    /// <summary>Read whole into memory, so the file is not kept open while the list is shown.</summary>
    private static BitmapImage Load(string path)
    {
        var image = new BitmapImage();
        image.BeginInit();
        image.CacheOption = BitmapCacheOption.OnLoad;
        image.DecodePixelHeight = 150;
        image.UriSource = new Uri(Path.GetFullPath(path));
        image.EndInit();
        image.Freeze();
        return image;
    }
}
