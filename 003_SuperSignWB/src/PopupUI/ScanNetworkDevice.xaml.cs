using System.Windows;

namespace SuperSign_WB.PopupUI
{
    /// <summary>
    /// Looks for displays in an address range and adds those that answer to the Add Device list.
    /// </summary>
    public partial class ScanNetworkDevice : Window
    {
        /// <summary>
        /// Static, like NetworkDevice's: every scan dialog adds to the Add Device list last handed
        /// in.
        /// </summary>
        static AddDeviceList m_ParentWndHandle;

        public ScanNetworkDevice()
        {
            InitializeComponent();
        }

        public void InitParentWndHandle(AddDeviceList handle)
        {
            m_ParentWndHandle = handle;
        }

        private void Btn_Start_Click(object sender, RoutedEventArgs e)
        {
        }

        private void Btn_Close_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
