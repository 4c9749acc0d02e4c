/*
 * Void delegate with no parameters, so handlers receive no data about what was saved.
 */
namespace GALMEZA.UI.Wpf.Services;

public delegate void OnSavedEvent();
