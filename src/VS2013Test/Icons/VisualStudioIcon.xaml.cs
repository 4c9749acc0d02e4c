using System.Windows.Controls;

namespace VS2013Test.Icons
{
    /// <summary>
    /// Interaction logic for VisualStudioIcon.xaml
    /// </summary>
    public partial class VisualStudioIcon : UserControl
    {
        public VisualStudioIcon()
        {
            // Builds the controls declared in the XAML; the icon has no other setup.
            InitializeComponent();
        }
    }
}
