/*
 * When the attached flag is set on a DataGrid, commits any pending edit as soon as the grid itself
 * becomes disabled, so a value being typed is not lost when the grid is switched off.
 */
using System.Windows;
using System.Windows.Controls;
namespace GALMEZA.UI.Wpf.AttachedProperties;
public class DataGridAutoCommit
{ 
    public static readonly DependencyProperty 
        IsEnabledProperty = DependencyProperty.RegisterAttached(
            "IsEnabled", typeof(bool), typeof(DataGridAutoCommit),new PropertyMetadata(false, OnIsEnabledChanged)); 
    public static bool GetIsEnabled(DependencyObject obj)
    { 
        return (bool) obj.GetValue(IsEnabledProperty);
    } 
    public static void SetIsEnabled(DependencyObject obj, 
        bool value)
    {
        obj.SetValue(IsEnabledProperty, value);
    }

    private static void OnIsEnabledChanged(DependencyObject d, 
        DependencyPropertyChangedEventArgs e)
    { 
        if (d is not DataGrid target)
        {
            return;
        } 
        // Any change of the flag, including back to false, leaves the handler attached; only the
        // grid's own IsEnabled turning false calls CommitEdit.
        target.IsEnabledChanged -= Dgrid_IsEnabledChanged;
        target.IsEnabledChanged += Dgrid_IsEnabledChanged;
    }

    private static void Dgrid_IsEnabledChanged(object? sender,
        DependencyPropertyChangedEventArgs e)
    {
        if (sender is not DataGrid target)
        {
            return;
        } 
        if((bool) e.NewValue == false)
        {
            target.CommitEdit();
        }  
    }
}
