using System;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using SELSALIO.Driver.IPlugIn;
using SuperSign_WB.CommonObject;

namespace SuperSign_WB.ControlPanel
{
    /// <summary>
    /// The camera live view shared by the camera panels.
    /// </summary>
    public static class CameraLiveView
    {
        /// <summary>
        /// Shows the last camera image in target; called from the camera plug-in's thread.
        /// </summary>
        public static void Show(Image target)
        {
            byte[] image = Instance.VideoWallInfo.ImageData;
            if (image == null) return;
            target.Dispatcher.BeginInvoke(new Action(() =>
            {
                target.Source = BitmapSource.Create(VideoWallInfo.IMAGE_WIDTH, VideoWallInfo.IMAGE_HEIGHT, 96, 96,
                    PixelFormats.Bgr24, null, image, VideoWallInfo.IMAGE_WIDTH * 3);
            }));
        }

        /// <summary>
        /// Asks the camera to start or stop its live view; returns the state asked for.
        /// </summary>
        public static bool Enable(bool enable)
        {
            Instance.DriverInterface.SendEvent(EventTarget.Target_Camera, EventCommandType.CMD_SetValue, CameraControlFeatures.WBS_LIVE_VIEW,
                enable ? CommonControlCommand.CONTROL_ON : CommonControlCommand.CONTROL_OFF, null);
            return enable;
        }
    }
}
