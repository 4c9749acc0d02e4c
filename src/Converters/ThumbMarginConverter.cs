namespace GALMEZA.UI.Wpf.Converters
{
    /// <summary>
    /// Converts a screen size to a float used as the selection region size.
    /// The formula is, given the outer window size containing the image with border, is:
    /// size = (m_wndWidth/m_viewWidth)*(m_roiWidth + (2u*RoiLineWidth)) - (2u*RoiLineNeededOffset)
    /// Unclear as to why the offset must be used in place of the width.
    /// </summary>
    public class ThumbMarginConverter : AbsoluteSizeConverterBase
    {
        public const int RoiLineWidth = 3;
        public const int RoiLineNeededOffset = -2;

        /// <summary>
        /// Uses the same base arguments as ThumbSizeConverter so the margin tracks the thumbnail
        /// size.
        /// </summary>
        public ThumbMarginConverter() : base(90, 15) { }

        protected override double ScaleAbsoluteSize(double absoluteSize, double scale)
        {
            // The scaled size is halved and negated to make a margin, truncated to an int, then
            // shifted by RoiLineNeededOffset. A scaled size of 30 gives -15 + -2 = -17.
            return (int)(base.ScaleAbsoluteSize(absoluteSize, scale) / -2) + RoiLineNeededOffset;
        }
    }
}
