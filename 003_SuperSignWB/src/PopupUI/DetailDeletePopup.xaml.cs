using SuperSign_WB.Resource.Control;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace SuperSign_WB.PopupUI
{
    /// <summary>
    /// DetailDeletePopup.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class DetailDeletePopup : Window
    {
        public DetailDeletePopup()
        {
            InitializeComponent();
        }

        /// <summary>
        /// This is the only button. It makes ShowDialog return true, which callers read as
        /// confirmation.
        /// </summary>
        private void BtnOK_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true; this.Close();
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
