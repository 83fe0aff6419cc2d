using System.Windows;
using SuperSign_WB.CalibrationView;
using SuperSign_WB.CommonObject;
using SuperSign_WB.ControlPanel;
using SuperSign_WB.Helper;

namespace SuperSign_WB
{
    /// <summary>
    /// The main window: toolbar, calibration tabs, the control panel the menus fill, the log and
    /// the overlay shown behind dialogs.
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// The log page shown at the bottom.
        /// </summary>
        public Log.LogPage Ctrl_Log { get; private set; }

        public MainWindow()
        {
            InitializeComponent();
            Ctrl_Log = new Log.LogPage();
            Frame_Log.Content = Ctrl_Log;

            // The views register themselves in Instance. They come before DriverInterface, which
            // loads the stored devices into them.
            Instance.ModelHelper = new ModelHelper();
            new SensorCalibrationListView();
            new PanelColorValue();
            new TabSensorMenu();
            Instance.TabCalibrationView = new TabCalibrationView();
            Host_TabCalibrationView.Content = Instance.TabCalibrationView;
            ControlPannel.Children.Add(Instance.PanelColorValue);
            Instance.TabCameraMenu.SetCurrentCameraSettingPanel(Instance.PanelCameraSetting);

            Instance.DriverInterface = new DriverInterface();
        }
    }
}
