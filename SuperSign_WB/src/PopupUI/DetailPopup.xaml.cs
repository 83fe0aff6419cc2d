using System.ComponentModel;
using System.Linq;
using System.Windows;

namespace SuperSign_WB.PopupUI
{
    /// <summary>
    /// DetailPopup.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class DetailPopup : Window
    {
        /// <summary>
        /// The window active when the popup is made, on which its caller shows the overlay; the
        /// owner is not always that window.
        /// </summary>
        private readonly Window _openedOver = Application.Current.Windows.OfType<Window>().FirstOrDefault(window => window.IsActive);

        public DetailPopup()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Makes ShowDialog return true, which callers read as confirmation.
        /// </summary>
        private void BtnOK_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true; this.Close();
        }

        /// <summary>
        /// Makes ShowDialog return false.
        /// </summary>
        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false; this.Close();
        }

        /// <summary>
        /// Closing through the window frame leaves DialogResult unset, which counts as not
        /// confirmed; the overlay is hidden however the popup closes.
        /// </summary>
        private void DetailPopup_Closing(object sender, CancelEventArgs e)
        {
            HideOverlay(_openedOver ?? Owner);
        }

        /// <summary>
        /// Hides the overlay (BackPanel, or AddDeviceList's Scan_BackPanel) that a caller shows on
        /// the window under a dialog while the dialog is open.
        /// </summary>
        public static void HideOverlay(Window under)
        {
            UIElement overlay = (under.FindName("BackPanel") ?? under.FindName("Scan_BackPanel")) as UIElement;
            if (overlay != null) overlay.Visibility = Visibility.Hidden;
        }
    }
}
