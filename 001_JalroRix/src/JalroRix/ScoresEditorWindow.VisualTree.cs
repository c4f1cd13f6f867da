using System.Windows;
using System.Windows.Media;

namespace JalroRix;

internal sealed partial class ScoresEditorWindow
{
    /// <summary>The first element of type T below parent, searched depth first.</summary>
    private static T? FindVisualChild<T>(DependencyObject parent) where T : DependencyObject
    {
        for (var index = 0; index < VisualTreeHelper.GetChildrenCount(parent); index++)
        {
            var child = VisualTreeHelper.GetChild(parent, index);
            if (child is T found) return found;
            if (FindVisualChild<T>(child) is { } nested) return nested;
        }
        return null;
    }
}
