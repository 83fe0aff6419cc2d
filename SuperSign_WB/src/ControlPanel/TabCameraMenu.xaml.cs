/*
 * Swaps which panel fills the main window's ControlPannel when one of three camera tab buttons is
 * clicked, taking the shared panels from CommonObject.Instance. Each click disables the clicked
 * button and enables the other two, so the disabled button marks the current tab. It also repaints
 * the three backgrounds and puts the chosen panel in ControlPannel. The camera setting and
 * calibration buttons also switch live view so that only the shown panel's live view is on.
 * SetCurrentCameraSettingPanel must be called before the camera setting button is clicked. The
 * calibration button opens its panel only when PanelDetectingReflectedLight.IsCameraSetting is
 * true, and otherwise shows a popup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using SuperSign_WB.PopupUI;

namespace SuperSign_WB.ControlPanel
{
    /// <summary>
    /// TabCameraMenu.xaml 的交互逻辑
    /// </summary>
    public partial class TabCameraMenu : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// The as cast yields null if the application's main window is not a MainWindow, and every
        /// click handler reads ControlPannel through it.
        /// </summary>
        private MainWindow mainWindow { get; }
        private UIElement CurrentCameraSettingPanel;
        public TabCameraMenu()
        {
            mainWindow = Application.Current.MainWindow as MainWindow;

            InitializeComponent();

            // These are resource references rather than one-time lookups, so the tooltips update
            // whenever the named resources are replaced.
            btnColorvalue.SetResourceReference(Control.ToolTipProperty, "PM_TabCameraAppMenu_btnColorvalue");
            btnCameraSetting.SetResourceReference(Control.ToolTipProperty, "PM_TabCameraAppMenu_btnCameraSetting");
            btnCalibrationMenu.SetResourceReference(Control.ToolTipProperty, "PM_TabCameraAppMenu_btnCalibrationMenu");

            // WPF hides tooltips on disabled controls by default, and the selected button is
            // disabled, so this keeps its tooltip visible. The click handlers do the same for the
            // other two buttons.
            ToolTipService.SetShowOnDisabled(btnColorvalue, true);
        }

        /// <summary>
        /// This only stores the panel. ControlPannel shows it on the next camera setting click, and
        /// only if ControlPannel does not already contain it.
        /// </summary>
        public void SetCurrentCameraSettingPanel(UIElement panel)
        {
            CurrentCameraSettingPanel = panel;
        }

        private void btnColorvalue_Click(object sender, RoutedEventArgs e)
        {
            // The clicked button is disabled so it cannot be clicked again while its panel is
            // shown.
            btnColorvalue.IsEnabled = false;
            btnCameraSetting.IsEnabled = true;
            btnCalibrationMenu.IsEnabled = true;

            // Only this handler and the calibration handler hide this label. The camera setting
            // handler leaves it as it is.
            CommonObject.Instance.PanelCameraSetting.Progress_Label.Visibility = Visibility.Hidden;

            ToolTipService.SetShowOnDisabled(btnColorvalue, true);

            btnCameraSetting.Background = new SolidColorBrush(Color.FromArgb(0xFF, 0x27, 0x2c, 0x31));
            btnCalibrationMenu.Background = new SolidColorBrush(Color.FromArgb(0xFF, 0x27, 0x2c, 0x31));
            // The clicked button gets the lighter brush (0x36,0x3D,0x43) and the other two get the
            // darker one (0x27,0x2C,0x31).
            btnColorvalue.Background = new SolidColorBrush(Color.FromArgb(0xFF, 0x36, 0x3D, 0x43));

            // If the target is already a child, nothing changes, because WPF rejects adding an
            // element that already has a visual parent. Otherwise the old panel is cleared first
            // so that ControlPannel holds one panel at a time.
            if (mainWindow.ControlPannel.Children.Count != 0)
            {
                if (!mainWindow.ControlPannel.Children.Contains(CommonObject.Instance.PanelColorValue))
                {
                    mainWindow.ControlPannel.Children.Clear();
                    mainWindow.ControlPannel.Children.Add(CommonObject.Instance.PanelColorValue);
                }
            }
            else
            {
                mainWindow.ControlPannel.Children.Add(CommonObject.Instance.PanelColorValue);
            }
        }

        private void btnCameraSetting_Click(object sender, RoutedEventArgs e)
        {
            btnCameraSetting.IsEnabled = false;
            btnColorvalue.IsEnabled = true;
            btnCalibrationMenu.IsEnabled = true;

            ToolTipService.SetShowOnDisabled(btnCameraSetting, true);

            btnColorvalue.Background = new SolidColorBrush(Color.FromArgb(0xFF, 0x27, 0x2c, 0x31));
            btnCalibrationMenu.Background = new SolidColorBrush(Color.FromArgb(0xFF, 0x27, 0x2c, 0x31));
            btnCameraSetting.Background = new SolidColorBrush(Color.FromArgb(0xFF, 0x36, 0x3D, 0x43));

            if (mainWindow.ControlPannel.Children.Count != 0)
            {
                if (!mainWindow.ControlPannel.Children.Contains(CurrentCameraSettingPanel))
                {
                    mainWindow.ControlPannel.Children.Clear();
                    mainWindow.ControlPannel.Children.Add(CurrentCameraSettingPanel);
                }
            }
            else
            {
                mainWindow.ControlPannel.Children.Add(CurrentCameraSettingPanel);
            }


            // Live view is enabled only on the camera setting panel and disabled on the other
            // three, so at most one of these panels runs live view.
            CommonObject.Instance.PanelCameraSetting.LiveViewEnable(true);
            CommonObject.Instance.PanelDetectingDisplay.LiveViewEnable(false);
            CommonObject.Instance.PanelDetectingReflectedLight.LiveViewEnable(false);
            CommonObject.Instance.PanelCameraCalibration.LiveViewEnable(false);

        }

        private void btnCalibrationMenu_Click(object sender, RoutedEventArgs e)
        {
            // Without this flag, the buttons, backgrounds and panel stay unchanged, and only the
            // popup is shown.
            if (CommonObject.Instance.PanelDetectingReflectedLight.IsCameraSetting)
            {
                CommonObject.Instance.PanelCameraSetting.Progress_Label.Visibility = System.Windows.Visibility.Hidden;

                btnCalibrationMenu.IsEnabled = false;
                btnColorvalue.IsEnabled = true;
                btnCameraSetting.IsEnabled = true;

                ToolTipService.SetShowOnDisabled(btnCalibrationMenu, true);

                btnColorvalue.Background = new SolidColorBrush(Color.FromArgb(0xFF, 0x27, 0x2c, 0x31));
                btnCameraSetting.Background = new SolidColorBrush(Color.FromArgb(0xFF, 0x27, 0x2c, 0x31));
                btnCalibrationMenu.Background = new SolidColorBrush(Color.FromArgb(0xFF, 0x36, 0x3D, 0x43));

                if (mainWindow.ControlPannel.Children.Count != 0)
                {
                    if (!mainWindow.ControlPannel.Children.Contains(CommonObject.Instance.PanelCameraCalibration))
                    {
                        mainWindow.ControlPannel.Children.Clear();
                        mainWindow.ControlPannel.Children.Add(CommonObject.Instance.PanelCameraCalibration);
                    }
                }
                else
                {
                    mainWindow.ControlPannel.Children.Add(CommonObject.Instance.PanelCameraCalibration);
                }

                CommonObject.Instance.PanelCameraSetting.LiveViewEnable(false);
                CommonObject.Instance.PanelDetectingDisplay.LiveViewEnable(false);
                CommonObject.Instance.PanelDetectingReflectedLight.LiveViewEnable(false);
                // The calibration panel's live view is switched on before InitSelection and
                // UpdateProgressMin are called on it.
                CommonObject.Instance.PanelCameraCalibration.LiveViewEnable(true);
                CommonObject.Instance.PanelCameraCalibration.InitSelection();
                CommonObject.Instance.PanelCameraCalibration.UpdateProgressMin();
            }
            else
            {
                CalibrationMenuNotPopup();
            }
        }

        /// <summary>
        /// Shows a modal message with only an OK button and dims the main window with BackPanel
        /// while the popup is open.
        /// </summary>
        private void CalibrationMenuNotPopup()
        {
            DetailPopup detailAlarm = new DetailPopup();
            detailAlarm.Title.Content = this.FindResource("PM_TabCameraAppMenu_DialogCameraCalibrationMenu_Title") as string;
            detailAlarm.TextBlock.Text = this.FindResource("PM_TabCameraAppMenu_DialogCameraCalibrationMenu_Message") as string;
            detailAlarm.BtnCancel.Visibility = Visibility.Hidden;
            detailAlarm.BtnOK.Content = this.FindResource("PM_TabCameraAppMenu_DialogCameraCalibrationMenu_OK") as string;
            // The Cancel button is hidden, so OK gets a fixed margin of 138 left and 106 top to
            // place it alone.
            detailAlarm.BtnOK.Margin = new Thickness(138, 106, 0, 0);
            detailAlarm.Owner = mainWindow;
            mainWindow.BackPanel.Visibility = Visibility.Visible;
            // ShowDialog returns a nullable bool. Only true hides BackPanel here, and false or
            // null fall to the default case.
            switch (detailAlarm.ShowDialog())
            {
                case true:
                    // The popup also hides BackPanel itself however it closes.
                    mainWindow.BackPanel.Visibility = Visibility.Hidden;
                    break;
                default:
                    break;
            }
        }
    }
}
