// Stand-in for InplaceEditBoxLib (InplaceEditBoxLib.Interfaces): an item that can ask its view to start or cancel in-place editing.
using InplaceEditBoxLib.Events;

namespace InplaceEditBoxLib.Interfaces
{
    public interface IEditBox
    {
        event RequestEditEventHandler RequestEdit;
    }
}
