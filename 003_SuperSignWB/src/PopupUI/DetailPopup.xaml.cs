using SuperSign_WB.Resource.Control;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace SuperSign_WB.PopupUI
{
    /// <summary>
    /// DetailPopup.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class DetailPopup : Window
    {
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
        /// Closing does nothing extra here. Closing through the window frame leaves DialogResult
        /// unset, which counts as not confirmed.
        /// </summary>
        private void DetailPopup_Closing(object sender, CancelEventArgs e)
        {
        }
    }
}
