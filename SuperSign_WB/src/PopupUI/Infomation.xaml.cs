using System.Windows;

namespace SuperSign_WB.PopupUI
{
    /// <summary>
    /// Help dialog: the product and its version.
    /// </summary>
    public partial class Infomation : Window
    {
        public Infomation()
        {
            InitializeComponent();
            Txt_Version.Text = typeof(Infomation).Assembly.GetName().Version.ToString();
        }

        private void Btn_OK_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        /// <summary>
        /// Hides the overlay its caller shows however the dialog closes.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            DetailPopup.HideOverlay(Owner);
        }
    }
}
