using System.Windows.Controls;

namespace GALMEZA.UI.Wpf.Icons
{
    /// <summary>
    /// Interaction logic for ScriptEditorIcon.xaml
    /// </summary>
    public partial class ScriptEditorIcon : UserControl
    {
        /// <summary>
        /// Markup-only icon. InitializeComponent loads its XAML.
        /// </summary>
        public ScriptEditorIcon()
        {
            InitializeComponent();
        }
    }
}
