/*
 * Attached properties that highlight a search term inside a TextBlock's text. Setting SearchText
 * on a TextBlock rebuilds its Inlines: the first case-insensitive match becomes a run painted with
 * HighlightBrush as its foreground and SelectionBrush as its background, between plain runs for
 * the text before and after it. The brushes are read only when SearchText changes, so a later
 * brush change does not restyle the current highlight. Changes to the TextBlock's Text also do not
 * rerun the split.
 */
using Microsoft.Xaml.Behaviors;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace GALMEZA.UI.Wpf.Behaviors
{
    public class HighlightBehavior : Behavior<TextBlock>
    {
        /// <summary>
        /// Foreground of the matched run, white unless set.
        /// </summary>
        public static readonly DependencyProperty HighlightBrushProperty =
            DependencyProperty.RegisterAttached("HighlightBrush", typeof(Brush), typeof(HighlightBehavior),
                new PropertyMetadata(Brushes.White));

        public static Brush? GetHighlightBrush(DependencyObject obj)
        {
            return (Brush?)obj.GetValue(HighlightBrushProperty);
        }

        public static void SetHighlightBrush(DependencyObject obj, Brush? value)
        {
            obj.SetValue(HighlightBrushProperty, value);
        }

        /// <summary>
        /// Background of the matched run; transparent by default, so only the foreground stands
        /// out.
        /// </summary>
        public static readonly DependencyProperty SelectionBrushProperty =
            DependencyProperty.RegisterAttached("SelectionBrush", typeof(Brush), typeof(HighlightBehavior),
                new PropertyMetadata(Brushes.Transparent));

        public static Brush? GetSelectionBrush(DependencyObject obj)
        {
            return (Brush?)obj.GetValue(SelectionBrushProperty);
        }

        public static void SetSelectionBrush(DependencyObject obj, Brush? value)
        {
            obj.SetValue(SelectionBrushProperty, value);
        }

        /// <summary>
        /// The change callback does all the work, and only on TextBlock targets, whether or not the
        /// behavior is attached.
        /// </summary>
        public static readonly DependencyProperty SearchTextProperty
            = DependencyProperty.RegisterAttached("SearchText", typeof(string), typeof(HighlightBehavior),
                new PropertyMetadata(string.Empty, OnSearchTextChanged));

        public static string GetSearchText(DependencyObject obj)
        {
            return (string)obj.GetValue(SearchTextProperty);
        }

        public static void SetSearchText(DependencyObject obj, string value)
        {
            obj.SetValue(SearchTextProperty, value);
        }

        private static void OnSearchTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is not TextBlock tb)
            {
                return;
            }

            var fullText = tb.Text;
            var search = GetSearchText(tb);

            // An empty or absent search term clears the highlight and leaves the label as one plain
            // run. The check compares as IndexOf below does, so a match it lets through is found.
            if (string.IsNullOrEmpty(search) || !fullText.Contains(search, StringComparison.InvariantCultureIgnoreCase))
            {
                tb.Inlines.Clear();
                tb.Inlines.Add(new Run(fullText));
                return;
            }

            // Only the first match is highlighted, and the run keeps the label's own casing. For
            // example, with Text "Hello World" and search "wor", matchIndex is 6, giving the runs
            // "Hello ", "Wor" and "ld". A match at either end leaves an empty run there.
            var matchIndex = fullText.IndexOf(search, StringComparison.InvariantCultureIgnoreCase);
            var preText = fullText.Substring(0, matchIndex);
            var matchTextValue = fullText.Substring(matchIndex, search.Length);
            var postText = fullText.Substring(matchIndex + search.Length);

            Run runPre = new Run(preText);

            Run runLight = new Run(matchTextValue)
            {
                Foreground = GetHighlightBrush(tb),
                Background = GetSelectionBrush(tb)
            };

            Run runPost = new Run(postText);

            // Clearing first replaces any earlier highlight rather than appending to it.
            tb.Inlines.Clear();
            tb.Inlines.Add(runPre);
            tb.Inlines.Add(runLight);
            tb.Inlines.Add(runPost);
        }
    }
}
