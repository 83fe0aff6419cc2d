using SELSALIO.Driver.IPlugIn;
using SuperSign_WB.Helper;

namespace SuperSign_WB.Calibration
{
    /// <summary>
    /// Puts the display in one wall cell into and out of measuring mode while the camera measures.
    /// </summary>
    public class CameraCalibration
    {
        /// <summary>
        /// Shows the measuring pattern on the display in cell (row, col), both 1-based.
        /// </summary>
        public static object EnterMode(int row, int col)
        {
            return CommonObject.Instance.DriverInterface.SendEventToDisplay(EventCommandType.CMD_SetValue, FeatureList.FEATURE_TEST_PATTERN, StringTable.KEY_GAMMA_MAIN, row, col);
        }

        /// <summary>
        /// Turns the measuring pattern off again on the display in cell (row, col).
        /// </summary>
        public static object ExitMode(int row, int col)
        {
            return CommonObject.Instance.DriverInterface.SendEventToDisplay(EventCommandType.CMD_SetValue, FeatureList.FEATURE_TEST_PATTERN, StringTable.KEY_PATTERN_OFF, row, col);
        }
    }
}
