using System.Windows;

namespace SuperSign_WB.PopupUI
{
    /// <summary>
    /// Option dialog: the language of the program's texts (English is the one dictionary).
    /// </summary>
    public partial class UpdateLanguage : Window
    {
        public UpdateLanguage()
        {
            InitializeComponent();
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
