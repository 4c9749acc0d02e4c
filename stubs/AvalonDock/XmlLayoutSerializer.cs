// Stand-in for AvalonDock's layout serializer (AvalonDock.Serializer.Xml, AvalonDock.Core): writes a DockingManager's layout to XML and reads it back, asking a callback for each element's content
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using AvalonDock.Core;
using AvalonDock.Layout;

namespace AvalonDock.Core
{
    /// <summary>
    /// Raised for each element read back: Content starts as the open content with the same ContentId;
    /// a cancelled element is dropped from the layout.
    /// </summary>
    public class LayoutSerializationCallbackEventArgs : CancelEventArgs
    {
        public LayoutSerializationCallbackEventArgs(LayoutContent model, object content)
        {
            Model = model;
            Content = content;
        }

        public LayoutContent Model { get; }
        public object Content { get; set; }
    }
}

namespace AvalonDock.Serializer.Xml
{
    public class XmlLayoutSerializer
    {
        private readonly DockingManager _manager;

        public XmlLayoutSerializer(DockingManager manager)
        {
            _manager = manager;
        }

        public event EventHandler<LayoutSerializationCallbackEventArgs> LayoutSerializationCallback;

        public void Serialize(TextWriter writer)
        {
            writer.Write(new XElement("Layout", _manager.Layout.Select(c => new XElement(c.GetType().Name,
                new XAttribute("ContentId", c.ContentId ?? ""), new XAttribute("Title", c.Title ?? "")))));
        }

        public void Deserialize(TextReader reader)
        {
            var open = _manager.Layout.ToList();
            var kept = new List<LayoutContent>();
            foreach (var element in XElement.Load(reader).Elements())
            {
                LayoutContent model = element.Name == nameof(LayoutDocument) ? new LayoutDocument() : new LayoutAnchorable();
                model.ContentId = (string)element.Attribute("ContentId");
                model.Title = (string)element.Attribute("Title");
                var args = new LayoutSerializationCallbackEventArgs(model, open.FirstOrDefault(c => c.ContentId == model.ContentId)?.Content);
                LayoutSerializationCallback?.Invoke(this, args);
                if (args.Cancel)
                    continue;
                model.Content = args.Content;
                kept.Add(model);
            }

            // Open content that no kept element shows stays, as a bound source's items do.
            _manager.Layout.Clear();
            foreach (var content in kept.Concat(open.Where(o => kept.All(k => k.Content != o.Content))))
                _manager.Layout.Add(content);
        }
    }
}
