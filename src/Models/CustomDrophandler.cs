using GongSolutions.Wpf.DragDrop;

namespace GALMEZA.UI.Wpf.Models
{
    /// <summary>
    /// Drop handler which raises events after the default drag over and drop handling.
    /// </summary>
    public class CustomDrophandler : DefaultDropHandler
    {
        public delegate void EvSig(IDropInfo dropInfo);

        public event EvSig EvDragOver;
        public event EvSig EvDrop;

        public override void DragOver(IDropInfo dropInfo)
        {
            // The default handling runs first, so subscribers see dropInfo as the base handler
            // left it.
            base.DragOver(dropInfo);
            EvDragOver?.Invoke(dropInfo);
        }

        public override void Drop(IDropInfo dropInfo)
        {
            // Subscribers run after the default drop has already inserted or moved the items.
            base.Drop(dropInfo);
            EvDrop?.Invoke(dropInfo);
        }
    }
}
