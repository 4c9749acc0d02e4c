/*
 * Names three modifier keys, Shift, Control and Alt, as enum values.
 */
namespace GALMEZA.UI.Wpf.AttachedProperties
{
    public enum HorizontaZoomModifier
    {
        Shift,
        Control,
        Alt
    }
}
