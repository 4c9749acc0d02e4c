namespace GALMEZA.UI.Wpf.Converters
{
    /// <summary>
    /// Converts a screen size to a float used as the selection region size.
    /// The formula is:
    /// size = (m_wndWidth/m_viewWidth)*(m_roiWidth + (2u*RoiLineWidth)) - (2u*RoiLineNeededOffset)
    /// Unclear as to why the offset must be used in place of the width.
    /// </summary>
    public class ThumbSizeConverter : AbsoluteSizeConverterBase
    {
        /// <summary>
        /// Adds nothing to the base class; the sizing comes entirely from AbsoluteSizeConverterBase
        /// with arguments 90 and 15.
        /// </summary>
        public ThumbSizeConverter() : base(90, 15) { }
    }
}
