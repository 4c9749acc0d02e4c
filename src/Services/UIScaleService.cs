/*
 * Holds a bindable zoom factor. ZoomIn and ZoomOut step it and stop at the limits, and ZoomReset
 * returns it to 1.0.
 */
using Prism.Mvvm;

namespace GALMEZA.UI.Wpf.Services
{
    /// <summary>
    /// Zoom factor that moves in 0.25 steps between 0.75 and 2.0; views bind to Scale.
    /// </summary>
    public class UIScaleService : BindableBase
    {
        private const double MinScale = 0.75;
        private const double MaxScale = 2.0;
        private const double DefaultScale = 1.0;
        private const double ScaleDelta = 0.25;
        private double _scale = DefaultScale;

        public double Scale { get => _scale; set => SetProperty(ref _scale, value); }

        public void ZoomIn()
        {
            // From 1.0, four ZoomIn calls give 1.25, 1.5, 1.75 and 2.0. A fifth call returns
            // early.
            if (Scale >= MaxScale)
                return;
            Scale += ScaleDelta;
        }

        public void ZoomOut()
        {
            // From 1.0, one ZoomOut call gives 0.75. After that, further calls return early.
            if (Scale <= MinScale)
                return;
            Scale -= ScaleDelta;
        }

        public void ZoomReset() => Scale = DefaultScale;
    }
}
