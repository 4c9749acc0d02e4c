namespace GALMEZA.UI.Wpf.Models
{
    /// <summary>
    /// Conatins Toolbar Band and BandIndex values and name.
    /// </summary>
    public class ToolbarPosition
    {
        public string Name { get; set; }
        public int Band { get; set; }
        public int BandIndex { get; set; }

        /// <summary>
        /// When a value is missing, it falls back to 0, the first band and first slot.
        /// </summary>
        public ToolbarPosition()
        {
            Band = 0;
            BandIndex = 0;
        }
    }
}
