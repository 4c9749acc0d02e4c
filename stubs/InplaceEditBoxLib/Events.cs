// Stand-in for InplaceEditBoxLib (InplaceEditBoxLib.Events): the request an item sends to its in-place edit box.
using System;

namespace InplaceEditBoxLib.Events
{
    public enum RequestEditEvent
    {
        StartEditMode,
        CancelEditMode
    }

    public delegate void RequestEditEventHandler(object sender, RequestEdit e);

    public class RequestEdit : EventArgs
    {
        public RequestEdit(RequestEditEvent request)
        {
            Request = request;
        }

        public RequestEditEvent Request { get; }
    }
}
