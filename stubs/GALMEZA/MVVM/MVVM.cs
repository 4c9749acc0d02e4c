// Stand-in for the maker's MVVM library (GALMEZA.MVVM and .Services): the property-change base, a named object wrapper, the property service contract.
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace GALMEZA.MVVM
{
    public abstract class BindableBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(storage, value))
                return false;
            storage = value;
            RaisePropertyChanged(propertyName);
            return true;
        }

        protected void RaisePropertyChanged([CallerMemberName] string propertyName = null) =>
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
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
