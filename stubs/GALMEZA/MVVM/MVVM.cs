// Stand-in for the maker's MVVM library (GALMEZA.MVVM and .Services): the property-change base, a named object wrapper, the property service contract.
namespace GALMEZA.MVVM
{
    /// <summary>
    /// The same property-change base as Prism's.
    /// </summary>
    public abstract class BindableBase : Prism.Mvvm.BindableBase
    {
    }

    /// <summary>
    /// An object shown under a display name.
    /// </summary>
    public class ObjectWrapperModel
    {
        public ObjectWrapperModel(string name, object context)
        {
            Name = name;
            Context = context;
        }

        public string Name { get; }

        public object Context { get; }

        public override string ToString() => Name;
    }
}

namespace GALMEZA.MVVM.Services
{
    /// <summary>
    /// The property service of an app's steps, handed to item import and export.
    /// </summary>
    public interface IPropertyService
    {
    }
}
