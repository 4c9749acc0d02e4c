/*
 * Drives Vim-style key sequences on a WPF element through attached properties. Setting a command
 * service creates a new processor for that service, stores it in a private attached property on
 * the element, and hooks PreviewKeyDown; clearing the service removes both. Each key press is
 * turned into a Vim key string (a digit, or a letter cased by Shift) and pushed to the processor.
 * The processor's buffer is copied into StatusText after Escape and after every consumed key.
 */
using System.Windows;
using System.Windows.Input;
using GALMEZA.UI.Wpf.Models.Vim;

namespace GALMEZA.UI.Wpf.Behaviors;

public static class VimBehavior
{
    /// <summary>
    /// Written by the behavior and not read by it, so a binding can display the pending key
    /// sequence.
    /// </summary>
    public static readonly DependencyProperty StatusTextProperty =
        DependencyProperty.RegisterAttached(
            "StatusText",
            typeof(string),
            typeof(VimBehavior),
            new PropertyMetadata(string.Empty));

    public static readonly DependencyProperty CommandServiceProperty =
        DependencyProperty.RegisterAttached(
            "CommandService",
            typeof(IVimCommandService),
            typeof(VimBehavior),
            new PropertyMetadata(default(IVimCommandService), OnCommandServiceChanged));

    /// <summary>
    /// Private, so a processor exists only through a change of the command service.
    /// </summary>
    private static readonly DependencyProperty ProcessorProperty =
        DependencyProperty.RegisterAttached(
            "Processor",
            typeof(VimInputProcessor),
            typeof(VimBehavior));

    public static void SetStatusText(DependencyObject obj, string value)
    {
        obj.SetValue(StatusTextProperty, value);
    }

    public static string GetStatusText(DependencyObject obj)
    {
        return (string)obj.GetValue(StatusTextProperty);
    }

    public static void SetCommandService(DependencyObject obj, IVimCommandService value)
    {
        obj.SetValue(CommandServiceProperty, value);
    }

    public static IVimCommandService GetCommandService(DependencyObject obj)
    {
        return (IVimCommandService)obj.GetValue(CommandServiceProperty);
    }

    private static void SetProcessor(DependencyObject obj, VimInputProcessor value)
    {
        obj.SetValue(ProcessorProperty, value);
    }

    private static VimInputProcessor GetProcessor(DependencyObject obj)
    {
        return (VimInputProcessor)obj.GetValue(ProcessorProperty);
    }

    private static void OnCommandServiceChanged(
        DependencyObject d,
        DependencyPropertyChangedEventArgs e)
    {
        UIElement element = d as UIElement;
        if (element is null)
        {
            return;
        }

        // Unsubscribing before subscribing keeps one handler per element. A replaced service gets
        // a fresh processor, which drops any pending sequence.
        element.PreviewKeyDown -= OnPreviewKeyDown;

        if (e.NewValue is IVimCommandService service)
        {
            SetProcessor(
                element,
                new VimInputProcessor(service));

            element.PreviewKeyDown += OnPreviewKeyDown;
        }
        else
        {
            SetProcessor(element, null);
        }
    }

    private static async void OnPreviewKeyDown(object sender, KeyEventArgs e)
    {
        UIElement element = sender as UIElement;
        if (element is null)
        {
            return;
        }

        VimInputProcessor processor = GetProcessor(element);

        // Escape clears the pending sequence and shows the emptied buffer. ToVimKey then returns
        // null for Escape, so the handler ends there.
        if (e.Key == Key.Escape)
        {
            processor.Clear();
            SetStatusText(element, processor.Buffer);
            e.Handled = true;
        }

        string vimKey = ToVimKey(e);
        if (vimKey is null)
        {
            return;
        }

        // A key the sequence takes is marked handled before the await lets routing go on: the push
        // has already ended and took it, or the command it matched is still running.
        Task<bool> push = processor?.PushAsync(vimKey);
        // Result is read only after IsCompleted is true, so this check never blocks the UI thread.
        e.Handled = push is not null && (!push.IsCompleted || push.Result);

        // Because the handler is async void, the code after the await runs once routing has
        // finished, so the status update can arrive later than the key event.
        bool consumed = push is not null
            && await push;

        // Keys the processor did not consume leave the status text unchanged.
        if (!consumed)
        {
            return;
        }

        SetStatusText(element, processor.Buffer);
    }

    private static string ToVimKey(KeyEventArgs e)
    {
        // Top-row digits map by offset from D0; for example, Key.D7 minus Key.D0 gives "7".
        // Modifiers are ignored for digits.
        if (e.Key >= Key.D0 && e.Key <= Key.D9)
        {
            return ((int)e.Key - (int)Key.D0).ToString();
        }

        if (e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9)
        {
            return ((int)e.Key - (int)Key.NumPad0).ToString();
        }

        if (e.Key >= Key.A && e.Key <= Key.Z)
        {
            // Letters map by offset from A; for example, Key.C minus Key.A = 2 gives 'c', which
            // becomes "C" while Shift is held.
            char c = (char)('a' + (e.Key - Key.A));

            if (((Keyboard.Modifiers & ModifierKeys.Shift) != 0))
            {
                return char.ToUpperInvariant(c).ToString();
            }

            return c.ToString();
        }

        // Any other key returns null and is not pushed to the processor.
        return null;
    }
}
