using System.Collections.Generic;
using System.Threading;
using SELSALIO.Driver.IPlugIn;
using SuperSign_WB.Calibration;

namespace SuperSign_WB.ControlPanel
{
    /// <summary>
    /// A sensor calibration panel: its Progress_Calibration bar follows the steps and its
    /// Txt_Status tells how the run ended.
    /// </summary>
    public class SensorPanel : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Advances the progress bar by one step; called by the calibration steps, also from
        /// other threads.
        /// </summary>
        public void UpdateProgress()
        {
            ProgressSteps.Advance(this, "Progress_Calibration");
        }

        /// <summary>
        /// Resets the progress bar to its start.
        /// </summary>
        public void UpdateProgressMin()
        {
            ProgressSteps.Reset(this, "Progress_Calibration");
        }

        /// <summary>
        /// Starts the chosen sensor and runs the steps off the UI thread with Btn_Start disabled,
        /// then shows in Txt_Status that the run finished, or the step it stopped at.
        /// </summary>
        protected async System.Threading.Tasks.Task Run(string sensorType, System.Func<ISensor, string> steps)
        {
            var start = (System.Windows.UIElement)FindName("Btn_Start");
            var status = (System.Windows.Controls.TextBlock)FindName("Txt_Status");
            start.IsEnabled = false;
            UpdateProgressMin();
            status.Text = string.Empty;
            string failed = await System.Threading.Tasks.Task.Run(() =>
            {
                ISensor sensor = CalibrationRun.StartSensor(sensorType);
                if (sensor == null) return "InitializeSensor";
                string step = steps(sensor);
                sensor.Release();
                return step;
            });
            status.Text = failed == null ? (string)FindResource("CalibrationDone_Message")
                : string.Format((string)FindResource("CalibrationFailed_Message"), failed);
            start.IsEnabled = true;
        }
    }

    /// <summary>
    /// The SensorCalibration steps PanelCalibration and PanelDuplication run on the displays in
    /// Instance.SelectedDeviceList. Each run gives null when every step succeeded, or the name of
    /// the step that failed.
    /// </summary>
    public static class CalibrationRun
    {
        /// <summary>
        /// Lowest target colour temperature; MakeTargetXYCoord's tables go up in steps of 100 K.
        /// </summary>
        public const int MIN_TEMPERATURE = 2800;
        public const int MAX_TEMPERATURE = 16000;
        public const int TEMPERATURE_STEP = 100;

        /// <summary>
        /// Gamma the generated table aims at, and the grey levels measured for it.
        /// </summary>
        public const double GAMMA = 2.2;
        public const int PATTERN_LEVEL = 9;

        /// <summary>
        /// The chosen sensor, started; null when it is not in the sensor list or does not start.
        /// </summary>
        public static ISensor StartSensor(string sensorType)
        {
            IList<ISensor> sensors = Volatile.Read(ref CommonObject.Instance.SensorList);
            if (sensorType == null || !SensorCalibration.InitializeSensor(sensorType, sensors)) return null;
            return SensorCalibration.FindSensor(sensorType, sensors);
        }

        /// <summary>
        /// White balance toward the colour temperature targetIndex stands for; a given targetX
        /// and targetY (a measured white point) replace that target's coordinates.
        /// </summary>
        public static string WhiteBalance(ISensor sensor, int targetIndex, float? targetX, float? targetY)
        {
            string fixedGain;
            float tx, ty, cx, cy;
            int r, g, b;
            double gapX, gapY;

            if (!SensorCalibration.EnterMode()) return "EnterMode";
            if (!SensorCalibration.MakeFixedGain(sensor, targetIndex, out fixedGain, out tx, out ty, out cx, out cy)) return "MakeFixedGain";
            // WBMatrix has no REDGAIN branch: a reading above the target in x and y (a bluer
            // target) keeps blue and solves red and green, as NONEGAIN does.
            if (fixedGain == Helper.StringTable.REDGAIN) fixedGain = Helper.StringTable.NONEGAIN;
            tx = targetX ?? tx;
            ty = targetY ?? ty;
            if (!SensorCalibration.WBMatrix(tx, ty, cx, cy, fixedGain, sensor, out r, out g, out b, out gapX, out gapY)) return "WBMatrix";

            bool reached;
            if (fixedGain == Helper.StringTable.GREENGAIN)
                reached = SensorCalibration.SetTargetBGGain(b, g, sensor, tx, ty, gapX, gapY);
            else if (fixedGain == Helper.StringTable.BLUEGAIN)
                reached = SensorCalibration.SetTargetRBGain(r, b, sensor, tx, ty, gapX, gapY);
            else
                reached = SensorCalibration.SetTargetRGGain(r, g, sensor, tx, ty, gapX, gapY);
            if (!reached) return "SetTarget";

            return SensorCalibration.ExitMode() ? null : "ExitMode";
        }

        /// <summary>
        /// Measures the grey levels, generates the gamma table and sends it.
        /// </summary>
        public static string Gamma(ISensor sensor)
        {
            double[] measured;
            float[] table;

            if (!SensorCalibration.SetPatternLevel(PATTERN_LEVEL)) return "SetPatternLevel";
            if (!SensorCalibration.MeasureMonitor(sensor, PATTERN_LEVEL, out measured)) return "MeasureMonitor";
            try
            {
                SensorCalibration.GenerateGammaTable(measured, GAMMA, PATTERN_LEVEL, out table);
            }
            catch (System.Exception)
            {
                // The native gamma library is missing or failed.
                return "GenerateGammaTable";
            }
            return SensorCalibration.SendNewGammaTable(table) ? null : "SendNewGammaTable";
        }

        /// <summary>
        /// The target index whose coordinates lie nearest to (x, y).
        /// </summary>
        public static int NearestTarget(float x, float y)
        {
            int nearest = 0;
            double best = double.MaxValue;
            for (int index = 0; index <= (MAX_TEMPERATURE - MIN_TEMPERATURE) / TEMPERATURE_STEP; index++)
            {
                float tx, ty;
                SensorCalibration.MakeTargetXYCoord(index, out tx, out ty);
                double distance = (tx - x) * (tx - x) + (ty - y) * (ty - y);
                if (distance < best)
                {
                    best = distance;
                    nearest = index;
                }
            }
            return nearest;
        }
    }
}
