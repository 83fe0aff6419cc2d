using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using SELSALIO.Driver.IPlugIn;
using SuperSign_WB.CommonObject;

namespace SuperSign_WB.ControlPanel
{
    /// <summary>
    /// A camera panel: it shows the camera's live view in its Image_LiveView while
    /// IsLiveViewShow is set.
    /// </summary>
    public class CameraPanel : UserControl
    {
        public bool IsLiveViewShow;

        /// <summary>
        /// Called from the camera plug-in's thread; the image is shown on the panel's own.
        /// </summary>
        public void UpdateCameraLiveView()
        {
            byte[] image = Instance.VideoWallInfo.ImageData;
            if (image == null) return;
            Dispatcher.BeginInvoke(new Action(() => CameraPanels.Show((Image)FindName("Image_LiveView"), image)));
        }

        /// <summary>
        /// Starts or stops this panel's drawing of the live view. Enabling a panel asks the camera
        /// for its live view; disabling one leaves the camera streaming for the panel shown.
        /// </summary>
        public void LiveViewEnable(bool enable)
        {
            if (enable) CameraPanels.StartLiveView();
            IsLiveViewShow = enable;
        }
    }

    /// <summary>
    /// What the camera panels share: the live view, the camera steps and the hand-on from one
    /// camera setting panel to the next.
    /// </summary>
    public static class CameraPanels
    {
        /// <summary>
        /// Shows a camera image (600 x 400, 3 bytes a pixel) in target.
        /// </summary>
        public static void Show(Image target, byte[] image)
        {
            target.Source = BitmapSource.Create(VideoWallInfo.IMAGE_WIDTH, VideoWallInfo.IMAGE_HEIGHT, 96, 96,
                PixelFormats.Bgr24, null, image, VideoWallInfo.IMAGE_WIDTH * 3);
        }

        /// <summary>
        /// Asks the camera to start its live view.
        /// </summary>
        public static void StartLiveView()
        {
            Instance.DriverInterface.SendEvent(EventTarget.Target_Camera, EventCommandType.CMD_SetValue, CameraControlFeatures.WBS_LIVE_VIEW,
                CommonControlCommand.CONTROL_ON, null);
        }
    
        /// <summary>
        /// Sends one camera step with the wall info off the UI thread, while label shows; gives
        /// the camera's code, and WBS_RETURN_UNKNOWN_ERROR when the camera gave none.
        /// </summary>
        public static async Task<int> Run(string feature, DisplayWallInfo wallInfo, UIElement label)
        {
            label.Visibility = Visibility.Visible;
            object result = await Task.Run(() => Instance.DriverInterface.SendEvent(EventTarget.Target_Camera,
                EventCommandType.CMD_SetValue, feature, null, wallInfo, null, null));
            label.Visibility = Visibility.Hidden;
            return result is int ? (int)result : CameraManagerObject.WBS_RETURN_UNKNOWN_ERROR;
        }

        /// <summary>
        /// The wall the camera works on, as the wall view set it up.
        /// </summary>
        public static DisplayWallInfo WallInfo(int imageIndex)
        {
            DisplayWallInfo wall = Instance.VideoWallInfo._wallInfo;
            return new DisplayWallInfo { row = wall.row, col = wall.col, width = wall.width, height = wall.height, ImageIdx = imageIndex };
        }

        /// <summary>
        /// Shows the next camera setting panel in place of the current one and makes it the one
        /// the camera setting tab opens.
        /// </summary>
        public static void HandOn(UIElement next)
        {
            Instance.TabCameraMenu.SetCurrentCameraSettingPanel(next);
            MainWindow mainWindow = Application.Current.MainWindow as MainWindow;
            mainWindow.ControlPannel.Children.Clear();
            mainWindow.ControlPannel.Children.Add(next);
        }
    }
}
