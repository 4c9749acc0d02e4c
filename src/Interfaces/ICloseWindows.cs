using System;

namespace GALMEZA.UI.Wpf.Interfaces
{
    /// <summary>
    /// View model of a window that WindowCloser can close: the window sets Close.
    /// </summary>
    public interface ICloseWindows
    {
        Action Close { get; set; }
        bool CanClose { get; }
    }
}
