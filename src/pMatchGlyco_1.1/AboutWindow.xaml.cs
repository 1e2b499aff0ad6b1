/*
 * Defines a WPF window whose OK button handler simply closes it.
 */
using System.Windows;

namespace pMatchGlyco_1._1
{
    /// <summary>
    /// Interaction logic for AboutWindow.xaml
    /// </summary>
    public partial class AboutWindow : Window
    {
        public AboutWindow()
        {
            // Builds the controls declared in the window's XAML markup, so it must run before any
            // of them are used.
            InitializeComponent();
        }

        private void ok_button_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
