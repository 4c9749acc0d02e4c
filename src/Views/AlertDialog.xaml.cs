/*
 * Code-behind for the AlertDialog view, which loads its XAML and gives keyboard focus to the OK
 * button.
 */
using System.Windows;
using System.Windows.Controls;

namespace GALMEZA.UI.Wpf.Views
{
    /// <summary>
    /// Interaction logic for AlertDialog.xaml
    /// </summary>
    public partial class AlertDialog : UserControl
    {

        public AlertDialog()
        {
            InitializeComponent();
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // This runs after the base template is applied, so keyboard input starts at OKButton
            // when the dialog appears.
            OKButton.Focus();
        }
    }
}
