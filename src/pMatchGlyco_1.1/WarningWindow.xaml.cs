/*
 * Builds a warning dialog from its XAML markup and closes it when the user clicks the OK button.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;


namespace pMatchGlyco_1._1
{
    /// <summary>
    /// WarningWindow.xaml 的交互逻辑
    /// </summary>
    public partial class WarningWindow : Window
    {
        public WarningWindow()
        {
            InitializeComponent();
        }

        private void ok_button_Click(object sender, RoutedEventArgs e)
        {
            // Closing returns control to any caller waiting in ShowDialog.
            Close();
        }
    }
}
