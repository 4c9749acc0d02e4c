/*
 * Captures each toolbar's name, band and band index from a toolbar tray and writes them as JSON to
 * a file.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.IO;
using System.Windows.Controls;

namespace GALMEZA.UI.Wpf.Models
{
    /// <summary>
    /// Conatins a collection of Toolbar Band and BandIndex values.
    /// </summary>
    public class ToolbarLayout
    {
        public List<ToolbarPosition> Positions { get; set; }

        public ToolbarLayout(ToolBarTray tray)
        {
            Positions = new List<ToolbarPosition>();

            // One position per toolbar, in the tray's own order.
            foreach (ToolBar item in tray.ToolBars)
                Positions.Add(new ToolbarPosition() { Name = item.Name, Band = item.Band, BandIndex = item.BandIndex });
        }

        //For deserialization
        public ToolbarLayout()
        {
        }

        public void Save(string path)
        {
            var serial = JsonConvert.SerializeObject(this);
            // Overwrites any existing file at the path.
            File.WriteAllText(path, serial);
        }
    }
}
