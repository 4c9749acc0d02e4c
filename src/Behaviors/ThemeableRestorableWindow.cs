using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls.Primitives;
using GALMEZA.UI.MWindowLib.Controls;
using GALMEZA.UI.Models.ViewRestoring;
using GALMEZA.UI.Wpf.Utilities;

namespace GALMEZA.UI.Wpf.Behaviors;

/// <summary>
///     Represents a themeable and restorable window that extends the MetroWindow
///     and implements the IViewSize interface
/// </summary>
[SuppressMessage("ReSharper", "RedundantOverriddenMember")]
public class ThemeableRestorableWindow : MetroWindow, IViewSize
{
    #region Dependency Properties

    /// <summary>
    ///     Defines a dependency property for determining if a window is restorable.
    /// </summary>
    public static readonly DependencyProperty IsRestorableProperty =
        DependencyProperty.Register(nameof(IsRestorable), typeof(bool), typeof(ThemeableRestorableWindow), new PropertyMetadata(true));

    /// <summary>
    ///     Represents a dependency property for indicating the type of window.
    /// </summary>
    public static readonly DependencyProperty WindowTypeProperty =
        DependencyProperty.Register(nameof(WindowType), typeof(WindowType), typeof(ThemeableRestorableWindow),
            new PropertyMetadata(WindowType.FixedWindow));

    /// <summary>
    ///     Represents a dependency property that indicates whether the window has been loaded.
    /// </summary>
    /// <remarks>
    ///     The IsWindowLoadedProperty is used to determine if a ThemeableRestorableWindow has been loaded. It is a
    ///     dependency property of type bool. Default value is false.
    /// </remarks>
    public static readonly DependencyProperty IsWindowLoadedProperty =
        DependencyProperty.Register(nameof(IsWindowLoaded), typeof(bool), typeof(ThemeableRestorableWindow),
            new PropertyMetadata(false));

    #endregion

    #region IViewSize Members

    /// <summary>
    /// Explicit interface members expose the window's own placement to the restorer without adding
    /// a second set of public properties; reads and writes go straight to the WPF Left, Top, Width,
    /// Height and WindowState.
    /// </summary>
    double IViewSize.Left
    {
        get => Left;
        set => Left = value;
    }

    double IViewSize.Top
    {
        get => Top;
        set => Top = value;
    }

    double IViewSize.Width
    {
        get => Width;
        set => Width = value;
    }

    double IViewSize.Height
    {
        get => Height;
        set => Height = value;
    }

    WindowState IViewSize.WindowState
    {
        get => WindowState;
        set => WindowState = value;
    }

    #endregion

    #region Variables

    /// <summary>
    /// Set only through SetMoveableFromAnywhereThumb; stays null until that is called.
    /// </summary>
    protected IMetroThumb _metroThumb;

    #endregion

    #region Properties

    /// <summary>
    ///     Gets or sets a value indicating whether the window is restorable.
    /// </summary>
    /// <value>
    ///     <c>true</c> if the window is restorable; otherwise, <c>false</c>.
    /// </value>
    public bool IsRestorable
    {
        get => (bool)GetValue(IsRestorableProperty);
        set => SetValue(IsRestorableProperty, value);
    }

    /// <summary>
    ///     Gets or sets the window type.
    /// </summary>
    /// <value>
    ///     The window type.
    /// </value>
    public WindowType WindowType
    {
        get => (WindowType)GetValue(WindowTypeProperty);
        set => SetValue(WindowTypeProperty, value);
    }

    /// <summary>
    ///     Gets a value indicating whether the window is loaded.
    /// </summary>
    /// <value>
    ///     <c>true</c> if the window is loaded; otherwise, <c>false</c>.
    /// </value>
    public bool IsWindowLoaded
    {
        get => (bool)GetValue(IsWindowLoadedProperty);
        set => SetValue(IsWindowLoadedProperty, value);
    }

    #endregion

    #region Methods

    /// <summary>
    ///     Method executed when the window's source is initialized.
    ///     Calls the ViewRestorer.LoadConfigOnAppStartup method to load the window configuration
    ///     based on the window type.
    /// </summary>
    protected override void OnSourceInitialized(EventArgs e)
    {
        // Restoring happens after the base call so the window handle exists when the saved size
        // and state are applied.
        base.OnSourceInitialized(e);
        // The key under which placement is stored depends on the type: a fixed window uses its own
        // ToString, a page window uses its content's ToString.
        switch (WindowType)
        {
            case WindowType.FixedWindow:
                if (IsRestorable)
                {
                    ViewRestorer.LoadConfigOnAppStartup(ToString(), this, WindowType);
                }

                break;
            case WindowType.PageWindow:
                if (IsRestorable)
                {
                    // Content may be null here, in which case a null key is passed on.
                    ViewRestorer.LoadConfigOnAppStartup(Content?.ToString(), this,
                        WindowType);
                }

                break;
        }

        // Set last, so it becomes true only after any restore has run, even when IsRestorable is
        // false or the type matches neither case.
        SetValue(IsWindowLoadedProperty, true);
    }

    /// <summary>
    ///     Handles the OnClosing event of the ThemeableRestorableWindow.
    ///     This method is called when the user attempts to close the window.
    /// </summary>
    /// <param name="e">The <see cref="CancelEventArgs" /> instance containing the event data.</param>
    protected override void OnClosing(CancelEventArgs e)
    {
        // Placement is saved after the base call, so it is saved even when a Closing handler
        // cancels the close.
        base.OnClosing(e);
        switch (WindowType)
        {
            case WindowType.FixedWindow:
                if (IsRestorable)
                {
                    // Must use the same key as the load in OnSourceInitialized, or the saved
                    // placement is never found again.
                    ViewRestorer.SaveConfigOnAppClosed(ToString(), this, WindowType);
                }

                break;
            case WindowType.PageWindow:
                if (IsRestorable)
                {
                    ViewRestorer.SaveConfigOnAppClosed(Content?.ToString(), this,
                        WindowType);
                }

                break;
        }
    }

    /// <summary>
    ///     Sets a movable thumb from anywhere on the window title.
    /// </summary>
    /// <param name="metroThumb">The metro thumb.</param>
    /// <exception cref="System.ArgumentNullException">metroThumb</exception>
    protected void SetMoveableFromAnywhereThumb(IMetroThumb metroThumb)
    {
        // Handlers are added on every call with no removal, so calling this twice on the same
        // thumb makes each handler run twice.
        _metroThumb = metroThumb ?? throw new ArgumentNullException(nameof(metroThumb));

        _metroThumb.PreviewMouseLeftButtonUp += WindowTitleThumbOnPreviewMouseLeftButtonUp;
        _metroThumb.DragDelta += WindowTitleThumbMoveOnDragDelta;
        _metroThumb.MouseDoubleClick += WindowTitleThumbChangeWindowStateOnMouseDoubleClick;
        _metroThumb.MouseRightButtonUp += WindowTitleThumbSystemMenuOnMouseRightButtonUp;
    }

    #endregion
}
