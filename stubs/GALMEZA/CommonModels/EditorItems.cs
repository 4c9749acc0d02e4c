// Stand-in for the maker's common models (GALMEZA.CommonModels.Editor): the typed cell values of an editor grid.
using GALMEZA.CommonModels.Interfaces;
using GALMEZA.MVVM;

namespace GALMEZA.CommonModels.Editor
{
    public abstract class EditorItem<T> : BindableBase, IEditorItem
    {
        private T _value;

        public T Value
        {
            get => _value;
            set => SetProperty(ref _value, value);
        }
    }

    public class EditorBoolItem : EditorItem<bool> { }

    public class EditorStringItem : EditorItem<string> { }

    public class EditorKeyItem : EditorItem<string> { }

    public class EditorPathItem : EditorItem<string> { }

    public class EditorMessageItem : EditorItem<string> { }

    public class EditorHexItem : EditorItem<string> { }

    public class EditorUnsignedItem : EditorItem<ulong> { }

    public class EditorSignedItem : EditorItem<long> { }

    public class EditorDoubleItem : EditorItem<double> { }
}
