// Stand-in for gong-wpf-dragdrop (GongSolutions.Wpf.DragDrop): drop info and the default handler that moves or copies the dropped items into the target list.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace GongSolutions.Wpf.DragDrop
{
    public interface IDragInfo
    {
        IEnumerable SourceCollection { get; }
    }

    public interface IDropInfo
    {
        object Data { get; }
        IDragInfo DragInfo { get; }
        IEnumerable TargetCollection { get; }
        int InsertIndex { get; }
        DragDropKeyStates KeyStates { get; }
        DragDropEffects Effects { get; set; }
    }

    public class DefaultDropHandler
    {
        /// <summary>
        /// Accepts the drop when the target is a writable list: a copy while Ctrl is held, else a move.
        /// </summary>
        public virtual void DragOver(IDropInfo dropInfo)
        {
            dropInfo.Effects = dropInfo.Data == null || dropInfo.TargetCollection is not IList { IsReadOnly: false }
                ? DragDropEffects.None
                : dropInfo.KeyStates.HasFlag(DragDropKeyStates.ControlKey) ? DragDropEffects.Copy : DragDropEffects.Move;
        }

        /// <summary>
        /// Inserts the dropped items at the insert index; a move first takes them out of the source
        /// list, a copy clones the items that can be cloned.
        /// </summary>
        public virtual void Drop(IDropInfo dropInfo)
        {
            if (dropInfo.Data == null || dropInfo.TargetCollection is not IList target)
                return;
            var items = dropInfo.Data is IEnumerable e and not string ? e.Cast<object>().ToList() : new List<object> { dropInfo.Data };
            var index = dropInfo.InsertIndex;
            var copy = dropInfo.Effects == DragDropEffects.Copy;
            if (!copy && dropInfo.DragInfo?.SourceCollection is IList source)
            {
                foreach (var item in items)
                {
                    var i = source.IndexOf(item);
                    if (i < 0)
                        continue;
                    if (source == target && i < index)
                        index--;
                    source.RemoveAt(i);
                }
            }
            foreach (var item in items)
                target.Insert(index++, copy && item is ICloneable c ? c.Clone() : item);
        }
    }
}
