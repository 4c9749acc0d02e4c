namespace GALMEZA.UI.Wpf.Interfaces
{
    /// <summary>
    /// A list of TColItem whose selection is reported as a TObj (CollectionBinderBase).
    /// </summary>
    public interface IEnumerableSelection<TObj, TColItem>
    {
    }
}
