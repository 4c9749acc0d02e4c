namespace GALMEZA.UI.Wpf.Services
{
    /// <summary>
    /// A dialog option shown through the data template keyed by TemplateName.
    /// </summary>
    public interface ICustomDialogOption
    {
        string TemplateName { get; }
    }
}
