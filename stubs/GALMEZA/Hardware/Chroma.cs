// Stand-in for the maker's hardware library (GALMEZA.Hardware.Models): a Chroma lighting preset and its effect types.
namespace GALMEZA.Hardware.Models
{
    public enum ChromaFXType
    {
        Static,
        Breathing,
        Wave,
        Spectrum,
        Reactive
    }

    public class ChromaConfigDescriptor
    {
        public string Name { get; set; }

        public ChromaFXType Effect { get; set; }
    }
}
