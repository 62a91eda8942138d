/*
 * Shows the application's about window. The constructor binds an application-information object to
 * the AppInfo element so the markup can display product details. Each hyperlink handler hands one
 * fixed web address to Process.Start so the system can open it. The handlers share no state, and
 * only the constructor sets the bound object.
 */
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics;

namespace ePubPack
{
    public partial class AboutBox : Window
    {
        /// <summary>
        /// Holds the application-info object that AppInfo binds to; it is created once in the
        /// constructor and never replaced.
        /// </summary>
        private Microsoft.VisualBasic.ApplicationServices.ApplicationBase _Assembly;

        public AboutBox()
        {
            InitializeComponent();
            // The binding source is set after InitializeComponent, because AppInfo exists only
            // once the markup has been loaded.
            _Assembly = new Microsoft.VisualBasic.ApplicationServices.ApplicationBase();
            AppInfo.DataContext = _Assembly;
        }

        private void Hyperlink_Click_ePubPackHome(object sender, RoutedEventArgs e)
        {
            System.Diagnostics.Process.Start("http://sourceforge.net/projects/epubpack/");
        }

        private void Hyperlink_Click_ForumPost(object sender, RoutedEventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.mobileread.com/forums/showthread.php?t=84675");
        }

        private void Hyperlink_Click_Zipstorer(object sender, RoutedEventArgs e)
        {
            System.Diagnostics.Process.Start("http://zipstorer.codeplex.com");
        }

        private void Hyperlink_Click_AhaSoft(object sender, RoutedEventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.aha-soft.com");
        }

        private void Hyperlink_Click_Famfamfam(object sender, RoutedEventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.famfamfam.com");
        }

        private void Hyperlink_Click_YusukeKamiyamane(object sender, RoutedEventArgs e)
        {
            System.Diagnostics.Process.Start("http://icons.example");
        }

        private void Hyperlink_Click_Texturise(object sender, RoutedEventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.texturise.com");
        }
    }
}
