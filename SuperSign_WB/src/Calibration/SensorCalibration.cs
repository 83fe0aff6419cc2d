/*
 * Drives a display through calibration steps with an ISensor: it reads chromaticity and luminance,
 * sets backlight, RGB gains and offsets, test patterns and gamma tables, and solves white-balance
 * gains from measurements. Every command goes to EventTarget.Target_Display through
 * CommonObject.Instance.DriverInterface.SendEvent. Each reply is cast to string and searched for
 * CommonControlCommand.RESULT_OK, CommonControlCommand.RESULT_NG or StringTable.K, depending on
 * the method. Most successful steps advance progress on both
 * CommonObject.Instance.PanelCalibration and PanelDuplication. Outputs chain into inputs:
 * MakeFixedGain feeds WBMatrix, whose gains and gaps feed SetTargetRGGain, SetTargetRBGain or
 * SetTargetBGGain. In the same way, MeasureMonitor's flat array feeds GenerateGammaTable, whose
 * 768-entry table feeds SendNewGammaTable.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;
using SELSALIO.Driver.IPlugIn;
using SuperSign_WB.Helper;
using System.Threading;

namespace SuperSign_WB.Calibration
{
    /// <summary>
    /// Every member is static, and the only state kept in the class is the pair of target tables.
    /// Everything else lives behind CommonObject.Instance and the sensor passed in. Calls block the
    /// calling thread for the length of their Thread.Sleep pauses.
    /// </summary>
    public class SensorCalibration
    {
        /// <summary>
        /// Target x chromaticity values, indexed by targetindex in MakeTargetXYCoord. This table
        /// and targetYCoords are read at the same index, so they must keep the same length and
        /// order.
        /// </summary>
        private static double[] targetXCoords = new double[] { 0.4519, 0.4442, 0.4369, 0.43, 0.4234,
                                            0.4171, 0.411, 0.4053, 0.3999, 0.3946,
                                            0.3897, 0.385, 0.3804, 0.3761, 0.372, 
                                            0.3681, 0.3644, 0.3608, 0.3574, 0.3541,
                                            0.351, 0.348, 0.3451, 0.3424, 0.3397,
                                            0.3372, 0.3348, 0.3324, 0.3302, 0.3281,
                                            0.326, 0.324, 0.3221, 0.3202, 0.3185,
                                            0.3168, 0.3151, 0.3135, 0.312, 0.3105,
                                            0.3091, 0.3077, 0.3064, 0.3051, 0.3038,
                                            0.3026, 0.3015, 0.3003, 0.2992, 0.2982,
                                            0.2972, 0.2962, 0.2952, 0.2943, 0.2933,
                                            0.2925, 0.2916, 0.2908, 0.29, 0.2892,
                                            0.2884, 0.2877, 0.2869, 0.2862, 0.2855,
                                            0.2849, 0.2842, 0.2836, 0.283, 0.2824,
                                            0.2818, 0.2812, 0.2806, 0.2801, 0.2796,
                                            0.279, 0.2785, 0.278, 0.2775, 0.2771,
                                            0.2766, 0.2762, 0.2757, 0.2753, 0.2749,
                                            0.2744, 0.274, 0.2736, 0.2733, 0.2729,
                                            0.2725, 0.2721, 0.2718, 0.2714, 0.2711,
                                            0.2708, 0.2704, 0.2701, 0.2698, 0.2695,
                                            0.2692, 0.2689, 0.2686, 0.2683, 0.268,
                                            0.2677, 0.2675, 0.2672, 0.2669, 0.2667,
                                            0.2664, 0.2662, 0.2659, 0.2657, 0.2655,
                                            0.2652, 0.265, 0.2648, 0.2646, 0.2643,
                                            0.2641, 0.2639, 0.2637, 0.2635, 0.2633,
                                            0.2631, 0.2629, 0.2627, 0.2625, 0.2624,
                                            0.2622, 0.262, 0.2618};
        /// <summary>
        /// Target y chromaticity values, paired by index with targetXCoords. Adding or removing an
        /// entry in one table without the other shifts every later target pair.
        /// </summary>
        private static double[] targetYCoords = new double[] { 0.4086, 0.4064, 0.4041, 0.4016, 0.399,
                                            0.3963, 0.3935, 0.3907, 0.3879, 0.3851,
                                            0.3823, 0.3795, 0.3768, 0.374, 0.3713,
                                            0.3687, 0.3661, 0.3635, 0.3611, 0.3586,
                                            0.3562, 0.3539, 0.3516, 0.3494, 0.3472,
                                            0.3451, 0.343, 0.341, 0.3391, 0.3372,
                                            0.3353, 0.3335, 0.3318, 0.33, 0.3284,
                                            0.3268, 0.3252, 0.3236, 0.3221, 0.3207,
                                            0.3193, 0.3179, 0.3165, 0.3152, 0.3139,
                                            0.3127, 0.3115, 0.3103, 0.3091, 0.308,
                                            0.3069, 0.3058, 0.3048, 0.3037, 0.3028,
                                            0.3018, 0.3008, 0.2999, 0.299, 0.2981,
                                            0.2973, 0.2964, 0.2956, 0.2948, 0.294,
                                            0.2932, 0.2925, 0.2917, 0.291, 0.2903,
                                            0.2896, 0.289, 0.2883, 0.2876, 0.287,
                                            0.2864, 0.2858, 0.2852, 0.2846, 0.284,
                                            0.2835, 0.2829, 0.2824, 0.2819, 0.2814,
                                            0.2809, 0.2804, 0.2799, 0.2794, 0.2789,
                                            0.2785, 0.278, 0.2776, 0.2771, 0.2767,
                                            0.2763, 0.2759, 0.2755, 0.2751, 0.2747,
                                            0.2743, 0.2739, 0.2735, 0.2732, 0.2728,
                                            0.2725, 0.2721, 0.2718, 0.2715, 0.2711,
                                            0.2708, 0.2705, 0.2702, 0.2699, 0.2696,
                                            0.2693, 0.269, 0.2687, 0.2684, 0.2681,
                                            0.2678, 0.2676, 0.2673, 0.267, 0.2668,
                                            0.2665, 0.2662, 0.266, 0.2658, 0.2655,
                                            0.2653, 0.265, 0.2648};

        #region 
        /// <summary>
        /// Native entry point bound by P/Invoke with the default calling convention. A
        /// DllNotFoundException is thrown on the first call if the library cannot be loaded from
        /// this relative path. GenerateGammaTable passes the gamma value, one coordinate pair and
        /// two three-element coordinate arrays here before calling mstGenGamma.
        /// </summary>
        [DllImport(@"Driver\ExternalLibrary\mstAutoGamma.dll")]
        public static extern void mstSetTarget(double GmaValue, double CT_x, double CT_y, double[] WB_x, double[] WB_y);

        /// <summary>
        /// The arrays are blittable, so they are pinned and passed as pointers, and the native side
        /// writes its results straight into GmaOut and the three gain arrays. The caller owns their
        /// allocation: GenerateGammaTable sizes GmaOut at 768 floats and each gain array at three
        /// entries.
        /// </summary>
        [DllImport(@"Driver\ExternalLibrary\mstAutoGamma.dll")]
        public extern static void mstGenGamma(Int32 levelNum, double[] GmaIn, float[] GmaOut, Int32[] rGain, Int32[] gGain, Int32[] bGain);
        #endregion



        #region Remocon/Mode Functions
        /// <summary>
        /// Sends the remote EXIT key. It returns true only for a non-null reply that contains
        /// CommonControlCommand.RESULT_OK, and only then does it advance progress.
        /// </summary>
        public static bool RemoconExit()
        {
            // The reply is cast, not converted, to string. A null reply is handled below, while a
            // non-string object would throw InvalidCastException at this cast. The same cast
            // pattern is used for every SendEvent call in this class.
            string returnString = (string)CommonObject.Instance.DriverInterface.SendEvent(EventTarget.Target_Display, EventCommandType.CMD_SetValue, FeatureList.FEATURE_REMOTE_KEY, DisplayControlCommand.REMOTE_EXIT, null);
            if (returnString != null)
            {
                returnString.ToUpper();
                if (returnString.Contains(CommonControlCommand.RESULT_OK))
                {
                    // Both progress panels are advanced together here and at most successful steps
                    // elsewhere in this class. A failed or null reply returns before this point,
                    // so progress counts only accepted commands.
                    CommonObject.Instance.PanelCalibration.UpdateProgress();
                    CommonObject.Instance.PanelDuplication.UpdateProgress();
                    return true;
                }
                else
                    return false;
            }

            return false;
        }

        /// <summary>
        /// Switches the test pattern to the gamma main pattern. Success is judged by the reply
        /// containing StringTable.K, not CommonControlCommand.RESULT_OK.
        /// </summary>
        public static bool EnterMode()
        {
            // A null reply and a reply without the marker both return false without touching
            // progress, so a caller cannot tell them apart from the result.
            string returnString = (string)CommonObject.Instance.DriverInterface.SendEvent(EventTarget.Target_Display, EventCommandType.CMD_SetValue, FeatureList.FEATURE_TEST_PATTERN, StringTable.KEY_GAMMA_MAIN, null);
            if (returnString != null)
            {
                returnString.ToUpper();
                if (returnString.Contains(StringTable.K))
                {
                    CommonObject.Instance.PanelCalibration.UpdateProgress();
                    CommonObject.Instance.PanelDuplication.UpdateProgress();
                    return true;
                }
                else
                    return false;
            }

            return false;
        }

        /// <summary>
        /// Turns the test pattern off. Success requires CommonControlCommand.RESULT_OK in the reply. MeasureMonitor
        /// turns the pattern off itself and checks StringTable.K instead.
        /// </summary>
        public static bool ExitMode()
        {
            // WBMatrix calls this method on its baseline-measurement and overflow failure paths
            // and ignores the value it returns.
            string returnString = (string)CommonObject.Instance.DriverInterface.SendEvent(EventTarget.Target_Display, EventCommandType.CMD_SetValue, FeatureList.FEATURE_TEST_PATTERN, StringTable.KEY_PATTERN_OFF, null);
            if (returnString != null)
            {
                returnString.ToUpper();
                if (returnString.Contains(CommonControlCommand.RESULT_OK))
                {
                    CommonObject.Instance.PanelCalibration.UpdateProgress();
                    CommonObject.Instance.PanelDuplication.UpdateProgress();
                    return true;
                }
                else
                    return false;
            }

            return false;
        }

        /// <summary>
        /// Turns studio mode on with CommonControlCommand.CONTROL_ON. Like EnterMode, it judges
        /// success by StringTable.K in the reply and advances both progress panels only on success.
        /// </summary>
        public static bool StudioModeOn()
        {
            string returnString = (string)CommonObject.Instance.DriverInterface.SendEvent(EventTarget.Target_Display, EventCommandType.CMD_SetValue, FeatureList.FEATURE_STUDIO_MODE, CommonControlCommand.CONTROL_ON, null);
            if (returnString != null)
            {
                returnString.ToUpper();
                if (returnString.Contains(StringTable.K))
                {
                    CommonObject.Instance.PanelCalibration.UpdateProgress();
                    CommonObject.Instance.PanelDuplication.UpdateProgress();
                    return true;
                }
                else
                    return false;
            }

            return false;
        }

        /// <summary>
        /// Mirror of StudioModeOn using CommonControlCommand.CONTROL_OFF; the same StringTable.K
        /// check decides the result and whether progress advances.
        /// </summary>
        public static bool StudioModeOff()
        {
            string returnString = (string)CommonObject.Instance.DriverInterface.SendEvent(EventTarget.Target_Display, EventCommandType.CMD_SetValue, FeatureList.FEATURE_STUDIO_MODE, CommonControlCommand.CONTROL_OFF, null);
            if (returnString != null)
            {
                returnString.ToUpper();
                if (returnString.Contains(StringTable.K))
                {
                    CommonObject.Instance.PanelCalibration.UpdateProgress();
                    CommonObject.Instance.PanelDuplication.UpdateProgress();
                    return true;
                }
                else
                    return false;
            }

            return false;
        }
        #endregion

        #region WB Functions
        /// <summary>
        /// Looks up target pair number targetindex and narrows both values to float. Each table
        /// holds 133 entries, so valid indices are 0 to 132, and any other index throws
        /// IndexOutOfRangeException. Example: index 0 gives x = 0.4519f, y = 0.4086f, and index 132
        /// gives x = 0.2618f, y = 0.2648f.
        /// </summary>
        public static void MakeTargetXYCoord(int targetindex, out float x, out float y)
        {
            x = (float)SensorCalibration.targetXCoords[targetindex];
            y = (float)SensorCalibration.targetYCoords[targetindex];
        }

        /// <summary>
        /// Converts one reading of tristimulus X, Y, Z into chromaticity x = X/(X+Y+Z) and y =
        /// Y/(X+Y+Z). Example: X = 95, Y = 100, Z = 108 sum to 303, giving x ≈ 0.3135 and y ≈
        /// 0.3300. On a failed measurement both outputs stay 0 and false is returned. With a zero
        /// sum, the float division yields NaN or infinity rather than an exception.
        /// </summary>
        public static bool GetCurrentXYCoord(ISensor sensor, out float x, out float y)
        {
            x = y = 0.0f;
            float X, Y, Z;

            if (sensor.Measure(out X, out Y, out Z) == false)
                return false;

            x = X / (X + Y + Z);
            y = Y / (X + Y + Z);
            return true;
        }

        /// <summary>
        /// Computes the same chromaticity as the two-output overload, plus CT from
        /// XYZtoCCTConvert.XYZtoCorColorTemp applied to the raw X, Y, Z. CT stays 0 when the
        /// measurement fails. The SetTarget gain loops call this overload for the reading that
        /// follows their second gain change in each pass.
        /// </summary>
        public static bool GetCurrentXYCoord(ISensor sensor, out float x, out float y, out int CT)
        {
            x = y = 0.0f;
            CT = 0;
            float X, Y, Z;

            if (sensor.Measure(out X, out Y, out Z) == false)
                return false;

            x = X / (X + Y + Z);
            y = Y / (X + Y + Z);
            CT = XYZtoCCTConvert.XYZtoCorColorTemp(X, Y, Z);
            return true;
        }

        /// <summary>
        /// Reads red, then green, then blue gain. The result is all or nothing: any null or
        /// non-integer reply sets all three outputs to CommonControlCommand.RESULT_NG and returns false, even if
        /// earlier channels were read.
        /// </summary>
        public static bool ReadRGBGain(out string r_Gain, out string g_Gain, out string b_Gain)
        {
            bool retVal;
            int data = 0;
            // Channels are read in the fixed order red, green, blue, each with CMD_GetValue and no
            // value argument. The first failure stops the sequence, so later channels are never
            // queried.
            string returnString = (string)CommonObject.Instance.DriverInterface.SendEvent(EventTarget.Target_Display, EventCommandType.CMD_GetValue, FeatureList.FEATURE_RED_GAIN, null, null);
            if (returnString != null)
            {
                // int.TryParse accepts surrounding whitespace and a leading sign, and the parsed
                // number is written back with Convert.ToString, so a reply of " 128" comes out as
                // "128". A reply such as "128 OK" fails parsing and turns all three outputs into
                // CommonControlCommand.RESULT_NG.
                retVal = int.TryParse(returnString, out data);
                if (retVal == true)
                {
                    r_Gain = Convert.ToString(data);
                }
                else
                {
                    r_Gain = g_Gain = b_Gain = CommonControlCommand.RESULT_NG;
                    return false;
                }
                // Progress advances once per channel read, three times in total on full success.
                // For red it happens inside the null check and for green and blue after it, with
                // the same effect.
                CommonObject.Instance.PanelCalibration.UpdateProgress();
                CommonObject.Instance.PanelDuplication.UpdateProgress();
            }
            else
            {
                r_Gain = g_Gain = b_Gain = CommonControlCommand.RESULT_NG;
                return false;
            }

            returnString = (string)CommonObject.Instance.DriverInterface.SendEvent(EventTarget.Target_Display, EventCommandType.CMD_GetValue, FeatureList.FEATURE_GREEN_GAIN, null, null);
            if (returnString != null)
            {
                retVal = int.TryParse(returnString, out data);
                if (retVal == true)
                {
                    g_Gain = Convert.ToString(data);
                }
                else
                {
                    r_Gain = g_Gain = b_Gain = CommonControlCommand.RESULT_NG;
                    return false;
                }
            }
            else
            {
                r_Gain = g_Gain = b_Gain = CommonControlCommand.RESULT_NG;
                return false;
            }
            CommonObject.Instance.PanelCalibration.UpdateProgress();
            CommonObject.Instance.PanelDuplication.UpdateProgress();

            returnString = (string)CommonObject.Instance.DriverInterface.SendEvent(EventTarget.Target_Display, EventCommandType.CMD_GetValue, FeatureList.FEATURE_BLUE_GAIN, null, null);
            if (returnString != null)
            {
                retVal = int.TryParse(returnString, out data);
                if (retVal == true)
                {
                    b_Gain = Convert.ToString(data);
                }
                else
                {
                    r_Gain = g_Gain = b_Gain = CommonControlCommand.RESULT_NG;
                    return false;
                }
            }
            else
            {
                r_Gain = g_Gain = b_Gain = CommonControlCommand.RESULT_NG;
                return false;
            }
            CommonObject.Instance.PanelCalibration.UpdateProgress();
            CommonObject.Instance.PanelDuplication.UpdateProgress();
            return true;
        }

        public static bool ResetRGBGain(int r, int g, int b)
        {
            // Writes red, green and blue gains in that order as decimal strings, with no range
            // check on r, g or b. A failure on green or blue returns false after the earlier
            // channels were already written, so the display can be left with a mix of new and old
            // gains.
            string returnString = (string)CommonObject.Instance.DriverInterface.SendEvent(EventTarget.Target_Display, EventCommandType.CMD_SetValue, FeatureList.FEATURE_RED_GAIN, Convert.ToString(r), null);
            if (returnString != null)
            {
                returnString.ToUpper();
                // Only a reply containing CommonControlCommand.RESULT_NG or a null reply counts as failure. Any
                // other text is accepted.
                if (returnString.Contains(CommonControlCommand.RESULT_NG))
                    return false;
                CommonObject.Instance.PanelCalibration.UpdateProgress();
                CommonObject.Instance.PanelDuplication.UpdateProgress();
            }
            else
                return false;

            returnString = (string)CommonObject.Instance.DriverInterface.SendEvent(EventTarget.Target_Display, EventCommandType.CMD_SetValue, FeatureList.FEATURE_GREEN_GAIN, Convert.ToString(g), null);
            if (returnString != null)
            {
                returnString.ToUpper();
                if (returnString.Contains(CommonControlCommand.RESULT_NG))
                    return false;
                CommonObject.Instance.PanelCalibration.UpdateProgress();
                CommonObject.Instance.PanelDuplication.UpdateProgress();
            }
            else
                return false;

            returnString = (string)CommonObject.Instance.DriverInterface.SendEvent(EventTarget.Target_Display, EventCommandType.CMD_SetValue, FeatureList.FEATURE_BLUE_GAIN, Convert.ToString(b), null);
            if (returnString != null)
            {
                returnString.ToUpper();
                if (returnString.Contains(CommonControlCommand.RESULT_NG))
                    return false;
                CommonObject.Instance.PanelCalibration.UpdateProgress();
                CommonObject.Instance.PanelDuplication.UpdateProgress();
            }
            else
                return false;

            return true;
        }

        public static bool ResetRGBOffset(int r, int g, int b)
        {
            // Uses the same sequence and acceptance rule as ResetRGBGain, but for the offset
            // features. A failure part-way leaves earlier offsets written and later ones
            // unchanged. Progress advances once per accepted channel.
            string returnString = (string)CommonObject.Instance.DriverInterface.SendEvent(EventTarget.Target_Display, EventCommandType.CMD_SetValue, FeatureList.FEATURE_RED_OFFSET, Convert.ToString(r), null);
            if (returnString != null)
            {
                returnString.ToUpper();
                if (returnString.Contains(CommonControlCommand.RESULT_NG))
                    return false;
                CommonObject.Instance.PanelCalibration.UpdateProgress();
                CommonObject.Instance.PanelDuplication.UpdateProgress();
            }
            else
                return false;

            returnString = (string)CommonObject.Instance.DriverInterface.SendEvent(EventTarget.Target_Display, EventCommandType.CMD_SetValue, FeatureList.FEATURE_GREEN_OFFSET, Convert.ToString(g), null);
            if (returnString != null)
            {
                returnString.ToUpper();
                if (returnString.Contains(CommonControlCommand.RESULT_NG))
                    return false;
                CommonObject.Instance.PanelCalibration.UpdateProgress();
                CommonObject.Instance.PanelDuplication.UpdateProgress();
            }
            else
                return false;

            returnString = (string)CommonObject.Instance.DriverInterface.SendEvent(EventTarget.Target_Display, EventCommandType.CMD_SetValue, FeatureList.FEATURE_BLUE_OFFSET, Convert.ToString(b), null);
            if (returnString != null)
            {
                returnString.ToUpper();
                if (returnString.Contains(CommonControlCommand.RESULT_NG))
                    return false;
                CommonObject.Instance.PanelCalibration.UpdateProgress();
                CommonObject.Instance.PanelDuplication.UpdateProgress();
            }
            else
                return false;

            return true;
        }
        #endregion
        #region LuminanceUniformity 
        /// <summary>
        /// Sets the backlight level. A null reply or one containing CommonControlCommand.RESULT_NG returns false
        /// without updating progress.
        /// </summary>
        public static bool SetBackLight(int backlight)
        {
            // The level is sent as a decimal string without any range check. AdjBacklight calls
            // this at every step and stops on false, returning the value it tried to set.
            string returnString = (string)CommonObject.Instance.DriverInterface.SendEvent(EventTarget.Target_Display, EventCommandType.CMD_SetValue, FeatureList.FEATURE_BACKLIGHT, Convert.ToString(backlight), null);
            if (returnString == null)
                return false;
            returnString.ToUpper();
            if (returnString.Contains(CommonControlCommand.RESULT_NG))
                return false;
            else
            {
                CommonObject.Instance.PanelCalibration.UpdateProgress();
                CommonObject.Instance.PanelDuplication.UpdateProgress();
                return true;
            }
        }

        /// <summary>
        /// Measures Y at backlight KEY_LEVEL100 and at KEY_LEVEL00, then picks the backlight
        /// percentage for _luminance by straight-line interpolation between those two readings. Y
        /// of the sensor reading is treated as luminance throughout.
        /// </summary>
        public static bool GetBackLightForLuminance(ISensor sensor, int _luminance, out int MaxLuminance, out int MinLuminance, out int TargetBacklight)
        {
            float X = 0;
            float Y = 0;
            float Z = 0;
            float X1 = 0;
            float Y1 = 0;
            float Z1 = 0;
            string returnString = (string)CommonObject.Instance.DriverInterface.SendEvent(EventTarget.Target_Display, EventCommandType.CMD_SetValue, FeatureList.FEATURE_BACKLIGHT, StringTable.KEY_LEVEL100, null);
            // The 3-second pause separates each backlight command from its reading; the same pause
            // follows the KEY_LEVEL00 command below.
            Thread.Sleep(3000);
            if (sensor.Measure(out X, out Y, out Z) == false)
            {
                // A failed first reading returns TargetBacklight 100 with both luminances 0. A
                // failed second reading returns TargetBacklight 0 and also resets MaxLuminance to
                // 0, discarding the first result.
                MaxLuminance = 0;
                MinLuminance = 0;
                TargetBacklight = 100;
                return false;
            }
            // Only the reported value is truncated to int; the interpolation below still uses the
            // unrounded Y. So a MaxLuminance of 412 can stand for a reading of 412.8.
            MaxLuminance = (int)Y;
            returnString = (string)CommonObject.Instance.DriverInterface.SendEvent(EventTarget.Target_Display, EventCommandType.CMD_SetValue, FeatureList.FEATURE_BACKLIGHT, StringTable.KEY_LEVEL00, null);
            Thread.Sleep(3000);
            if (sensor.Measure(out X1, out Y1, out Z1) == false)
            {
                MaxLuminance = 0;
                MinLuminance = 0;
                TargetBacklight = 0;
                return false;
            }
            MinLuminance = (int)Y1;
            // Interpolates between the measured extremes. Example: Y = 400 at full, Y1 = 20 at
            // zero and a target of 200 give (200 − 20) × 100 / 380 = 47.37, truncated to 47.
            TargetBacklight = (int)(((_luminance * 1.0) - Y1) * 100.0 / (Y - Y1));
            // Results outside 0..100 are clamped. With the same readings, a target of 450 gives
            // (450 − 20) × 100 / 380 = 113, which becomes 100. A target of 10 gives −2, which
            // becomes 0.
            TargetBacklight = Math.Min(100, TargetBacklight);
            TargetBacklight = Math.Max(0, TargetBacklight);
            // On success the display is left at the KEY_LEVEL00 setting from the second command.
            // This method computes TargetBacklight but sends nothing for it.
            CommonObject.Instance.PanelCalibration.UpdateProgress();
            CommonObject.Instance.PanelDuplication.UpdateProgress();
            return true;
        }

        /// <summary>
        /// Steps the backlight until the measured Y lands within ±10 of _luminance, starting from
        /// the curY the caller measured at TargetBacklight. Each pass picks a step size from the
        /// current error, sends the new value through SetBackLight, waits 3 seconds and measures
        /// again. The loop also ends when the next value would leave 0..100, when SetBackLight
        /// fails, or after the twelfth send.
        /// </summary>
        public static int AdjBacklight(int TargetBacklight, int _luminance, float curX, float curY, float curZ, ISensor sensor)
        {
            // Half-width of the accepted band. With _luminance 200, any curY from 190 to 210
            // inclusive stops the loop without a further send.
            int GapForLum = 10;
            int CountForLum = 0;
            int GapBackLight = 0;
            int GapBackLight_Old = 0;
            // GapBackLight_temp holds the previous pass's backlight value, GapBackLight_Old the
            // previous step size, and GapLum_temp the previous direction (true meaning the step
            // lowered the backlight). Together they detect a move that simply reverses the last
            // one.
            int GapBackLight_temp = TargetBacklight;
            bool GapLum = true;
            bool GapLum_temp = true;
            while (true)
            {
                if (curY > (_luminance + GapForLum))
                {
                    // Larger overshoots take larger cuts. Example: with a target of 200, curY 245
                    // is 45 over, so the backlight drops by 7; curY 225 (25 over) drops it by 3;
                    // curY 215 drops it by 1.
                    if (curY - _luminance > 40)
                        TargetBacklight -= 7;
                    else if (curY - _luminance > 30)
                        TargetBacklight -= 5;
                    else if (curY - _luminance > 20)
                        TargetBacklight -= 3;
                    else
                        TargetBacklight -= 1;
                    GapLum = true;
                }
                else if (curY < (_luminance - GapForLum))
                {
                    // Undershoot steps grow with the shortfall. Example: with a target of 200,
                    // curY 185 is 15 short, so the backlight rises by 2; 25 short gives +4 and 35
                    // short gives +6.
                    if (_luminance - curY < 10)
                        TargetBacklight += 1;
                    else if (_luminance - curY < 20)
                        TargetBacklight += 2;
                    else if (_luminance - curY < 30)
                        TargetBacklight += 4;
                    else
                        TargetBacklight += 6;
                    GapLum = false;
                }
                else
                    break;
                // A value outside 0..100 ends the loop before it is sent, and that out-of-range
                // value is what the method returns. The display keeps the last value that was
                // actually sent.
                if (TargetBacklight > 100 || TargetBacklight < 0)
                    break;
                // This is the size of the step just computed, measured against the previous pass's
                // value. On the first pass GapBackLight_Old is 0 and every step is at least 1, so
                // the reversal check below cannot fire then.
                GapBackLight = Math.Abs(TargetBacklight - GapBackLight_temp);
                // When this step has the same size as the last one but the opposite direction, the
                // value moves 1 back toward where it was. Example: one pass raised 50 to 51, then
                // the next sees curY too high and lowers 51 to 50. That is size 1 again with the
                // direction flipped, and since curY is above target the value goes back to 51,
                // which is sent again.
                if (GapBackLight == GapBackLight_Old && GapLum != GapLum_temp)
                {
                    if (curY > _luminance)
                        TargetBacklight += 1;
                    else
                        TargetBacklight -= 1;
                }
                // SetBackLight returns false on a null or CommonControlCommand.RESULT_NG reply.
                // The value tried is then returned as is and no further measurement is taken.
                if (!SetBackLight(TargetBacklight))
                    return TargetBacklight;

                // The cap counts re-measurements. After eleven of them, the twelfth send is the
                // last, and its result is returned without being measured.
                if (CountForLum >= 11)
                    break;
                else
                {
                    GapBackLight_temp = TargetBacklight;
                    GapBackLight_Old = GapBackLight;
                    GapLum_temp = GapLum;
                    // Uses the same 3-second pause as GetBackLightForLuminance between the send
                    // and the reading. The new curY drives the next pass's choice of step.
                    Thread.Sleep(3000);
                    sensor.Measure(out curX, out curY, out curZ);
                    CountForLum++;
                }
                // Progress advances only on passes that go on to re-measure. A pass that ends by
                // band, range, failure or cap does not advance it.
                CommonObject.Instance.PanelCalibration.UpdateProgress();
                CommonObject.Instance.PanelDuplication.UpdateProgress();
            }

            // The returned value is the last one computed, which is not always the last one sent,
            // as the range check above shows.
            return TargetBacklight;
        }
        #endregion

        #region Sensor
        /// <summary>
        /// Every sensor in the list is released before any is initialized. A call with an unknown
        /// sensorType or an empty list therefore leaves all sensors released and returns false.
        /// Only the first sensor whose GetSensorType equals sensorType is initialized; any later
        /// sensor of the same type stays released.
        /// </summary>
        public static bool InitializeSensor(string sensorType, IList<ISensor> _sensorList)
        {
            foreach (ISensor sensor in _sensorList)
                sensor.Release();

            foreach (ISensor sensor in _sensorList)
            {
                // String == is an ordinal, case-sensitive comparison, so sensorType must match
                // GetSensorType exactly.
                if (sensorType == sensor.GetSensorType())
                {
                    if (!sensor.Initialize())
                        return false;
                    else
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the first sensor whose type string matches exactly, or null. Unlike
        /// InitializeSensor, it neither releases nor initializes anything.
        /// </summary>
        public static ISensor FindSensor(string sensorType, IList<ISensor> _sensorList)
        {
            foreach (ISensor sensor in _sensorList)
            {
                if (sensorType == sensor.GetSensorType())
                    return sensor;
            }

            return null;
        }
        #endregion

        #region Gamma Calibration
        /// <summary>
        /// Accepts only 9, 17 or 33, sending the matching DisplayControlCommand pattern constant;
        /// any other level returns false without sending anything. Success needs StringTable.K in
        /// the reply, and unlike most setters here this method does not advance progress.
        /// </summary>
        public static bool SetPatternLevel(int PatternLevel)
        {
            string returnString;

            if (PatternLevel == 9)  //<-- 8 steps pattern
            {
                returnString = (string)CommonObject.Instance.DriverInterface.SendEvent(EventTarget.Target_Display, EventCommandType.CMD_SetValue, FeatureList.FEATURE_TEST_PATTERN, DisplayControlCommand.PATTERN_LEVEL9, null);
                if (returnString != null)
                {
                    returnString.ToUpper();
                    if (returnString.Contains(StringTable.K) == false)
                        return false;
                }
                else
                    return false;
            }
            else if (PatternLevel == 17)  //<-- 16 steps pattern
            {
                returnString = (string)CommonObject.Instance.DriverInterface.SendEvent(EventTarget.Target_Display, EventCommandType.CMD_SetValue, FeatureList.FEATURE_TEST_PATTERN, DisplayControlCommand.PATTERN_LEVEL17, null);
                if (returnString != null)
                {
                    returnString.ToUpper();
                    if (returnString.Contains(StringTable.K) == false)
                        return false;
                }
                else
                    return false;
            }
            else if (PatternLevel == 33)  //<-- 32 steps pattern
            {
                returnString = (string)CommonObject.Instance.DriverInterface.SendEvent(EventTarget.Target_Display, EventCommandType.CMD_SetValue, FeatureList.FEATURE_TEST_PATTERN, DisplayControlCommand.PATTERN_LEVEL33, null);
                if (returnString != null)
                {
                    returnString.ToUpper();
                    if (returnString.Contains(StringTable.K) == false)
                        return false;
                }
                else
                    return false;
            }
            else
                return false;

            return true;
        }

        /// <summary>
        /// Takes 4 × _patternLevel sensor readings, each after a PATTERN_NEXT command, then turns
        /// the pattern off and flattens the readings into one array. Each reading is filed under
        /// the loop position at which it was taken, so the stored order is the order of the
        /// commands.
        /// </summary>
        public static bool MeasureMonitor(ISensor sensor, int _patternLevel, out double[] measuredInputValue)
        {
            measuredInputValue = null;
            string returnString;
            int loop = 0;
            float measuredX = 0.0f;
            float measuredY = 0.0f;
            float measuredZ = 0.0f;

            // Readings are kept as [pattern, level, channel], with channels 0, 1 and 2 holding the
            // three Measure outputs. The buffer therefore holds 4 × _patternLevel × 3 values.
            double[,,] rgbArrayForMeasureInput = new double[4, _patternLevel, 3];

            // The array is allocated before any reading, so every false return hands back an array
            // of 12 × _patternLevel zeros. Values are copied in only after all readings and the
            // pattern-off command succeed. Example: _patternLevel 17 gives 204 entries.
            measuredInputValue = new double[12 * _patternLevel];

            for (int pattern = 0; pattern < 4; pattern++)
            {
                for (int level = 0; level < _patternLevel; level++)
                {
                    // PATTERN_NEXT is sent before each reading, including the first. A null reply
                    // or one without StringTable.K aborts the whole run.
                    returnString = (string)CommonObject.Instance.DriverInterface.SendEvent(EventTarget.Target_Display, EventCommandType.CMD_SetValue, FeatureList.FEATURE_TEST_PATTERN, DisplayControlCommand.PATTERN_NEXT, null);
                    if (returnString != null)
                    {
                        returnString.ToUpper();
                        if (returnString.Contains(StringTable.K) == false)
                            return false;
                    }
                    else
                        return false;
                    
                    // The reading is taken 100 ms after the pattern command, far shorter than the
                    // 3-second pauses used around backlight changes.
                    Thread.Sleep(100);
                    
                    // The three Measure outputs are stored as channels 0, 1 and 2.
                    if (sensor.Measure(out measuredX, out measuredY, out measuredZ) == false)
                        return false;

                    rgbArrayForMeasureInput[pattern, level, 0] = measuredX;
                    rgbArrayForMeasureInput[pattern, level, 1] = measuredY;
                    rgbArrayForMeasureInput[pattern, level, 2] = measuredZ;
                }
            }

            // The pattern is turned off only after all readings, and the reply is checked against
            // StringTable.K. A failure here also returns false, even though every reading was
            // taken.
            returnString = (string)CommonObject.Instance.DriverInterface.SendEvent(EventTarget.Target_Display, EventCommandType.CMD_SetValue, FeatureList.FEATURE_TEST_PATTERN, StringTable.KEY_PATTERN_OFF, null);
            if (returnString != null)
            {
                returnString.ToUpper();
                if (returnString.Contains(StringTable.K) == false)
                    return false;
            }
            else
                return false;

            // For each pattern block, flattening writes all channel-0 values by level, then all
            // channel-1 values, then all channel-2 values. Example with _patternLevel 9: block z
            // starts at z × 27, so pattern 1, channel 1, level 2 sits at 27 + 9 + 2 = 38.
            for (int z = 0; z < 4; z++)
            {
                for (int m = 0; m < _patternLevel; m++)
                    measuredInputValue[loop++] = rgbArrayForMeasureInput[z, m, 0];

                for (int m = 0; m < _patternLevel; m++)
                    measuredInputValue[loop++] = rgbArrayForMeasureInput[z, m, 1];

                for (int m = 0; m < _patternLevel; m++)
                    measuredInputValue[loop++] = rgbArrayForMeasureInput[z, m, 2];
            }

            return true;
        }

        /// <summary>
        /// Hands the flat measurement array and the gamma value to the native library. It then
        /// rescales the 768-value output so each 256-entry block ends at exactly 255. mstSetTarget
        /// is called before mstGenGamma on every call, with target coordinates fixed in this
        /// method. The method returns true on every path.
        /// </summary>
        public static bool GenerateGammaTable(double[] measuredInputValue, double _gammaValue, int _patternLevel, out float[] calibratedGammaTable)
        {
            // CT_x and CT_y equal the third WB pair. All of these values are constants here, so a
            // different target means editing them.
            double CT_x = 0.269;
            double CT_y = 0.273;

            double[] WB_x = new double[3];
            double[] WB_y = new double[3];

            WB_x[0] = 0.313;
            WB_y[0] = 0.329;

            WB_x[1] = 0.285;
            WB_y[1] = 0.293;

            WB_x[2] = 0.269;
            WB_y[2] = 0.273;

            mstSetTarget(_gammaValue, CT_x, CT_y, WB_x, WB_y);

            Int32[] rGainTable = new Int32[3];
            Int32[] gGainTable = new Int32[3];
            Int32[] bGainTable = new Int32[3];

            // The table is three 256-entry blocks laid end to end. The native call fills it in
            // place, which is why it is allocated before the call.
            calibratedGammaTable = new float[256 * 3];

            mstGenGamma(_patternLevel, measuredInputValue, calibratedGammaTable, rGainTable, gGainTable, bGainTable);

            // Each block is scaled by 255 divided by its own last entry. Example: if entry 511
            // comes back as 240, pmid = 1.0625 and every entry in 256..511 grows by that factor,
            // so entry 511 becomes 255. A last entry of 0 gives an infinite factor rather than an
            // exception.
            float pnear = 255.0f / calibratedGammaTable[255];
            float pmid = 255.0f / calibratedGammaTable[511];
            float pfar = 255.0f / calibratedGammaTable[767];

            // The three range tests cover indices 0..767, each exactly once, matching the array
            // length of 768.
            for (int i = 0; i < calibratedGammaTable.Length; ++i)
            {
                if (i >= 0 && i <= 255)
                    calibratedGammaTable[i] = calibratedGammaTable[i] * pnear;
                if (i > 255 && i <= 511)
                    calibratedGammaTable[i] = calibratedGammaTable[i] * pmid;
                if (i > 511 && i <= 767)
                    calibratedGammaTable[i] = calibratedGammaTable[i] * pfar;
            }            
            CommonObject.Instance.PanelCalibration.UpdateProgress();
            CommonObject.Instance.PanelDuplication.UpdateProgress();
            return true;
        }

        /// <summary>
        /// Sends the table four values per command. Each value is multiplied by 16 and formatted
        /// with StringTable.FORMAT_S, and the values are joined by STRING_SEMICOLON after a
        /// STRING_ADJ_GAM prefix. A 768-entry table takes 192 commands. The length must be a
        /// multiple of 4, or the last pass reads past the end and throws IndexOutOfRangeException.
        /// A reply without StringTable.K stops at once, with earlier chunks already sent.
        /// </summary>
        public static bool SendNewGammaTable(float[] calibratedGammaTable)
        {
            string returnString;
            

            // The index advances inside the body, four times per pass, so the loop header has no
            // increment.
            for (int i = 0; i < calibratedGammaTable.Length; )
            {
                StringBuilder _sb = new StringBuilder();

                #region Input Data
                _sb.Append(StringTable.STRING_ADJ_GAM);

                // Example: a table value of 255 becomes 4080 and 127.5 becomes 2040 before
                // formatting. How many decimals survive depends on StringTable.FORMAT_S.
                _sb.Append((calibratedGammaTable[i++] * 16.0).ToString(StringTable.FORMAT_S));
                _sb.Append(StringTable.STRING_SEMICOLON);

                _sb.Append((calibratedGammaTable[i++] * 16.0).ToString(StringTable.FORMAT_S));
                _sb.Append(StringTable.STRING_SEMICOLON);

                _sb.Append((calibratedGammaTable[i++] * 16.0).ToString(StringTable.FORMAT_S));
                _sb.Append(StringTable.STRING_SEMICOLON);

                _sb.Append((calibratedGammaTable[i++] * 16.0).ToString(StringTable.FORMAT_S));
                #endregion
                // The chunk travels as the fifth SendEvent argument, with GAMMA_SEND as the value
                // under the test-pattern feature.
                returnString = (string)CommonObject.Instance.DriverInterface.SendEvent(EventTarget.Target_Display, EventCommandType.CMD_SetValue, FeatureList.FEATURE_TEST_PATTERN, DisplayControlCommand.GAMMA_SEND, _sb.ToString());
                if (returnString != null)
                {
                    returnString.ToUpper();
                    if (returnString.Contains(StringTable.K) == false)
                        return false;
                }
                else
                    return false;

                // A 50 ms pause follows each accepted chunk, so a 768-entry table spends at least
                // 9.6 seconds in pauses alone.
                Thread.Sleep(50);
            }

            // Reaching this point means every chunk was answered with StringTable.K. This method
            // advances no progress.
            return true;
        }
        #endregion

        #region White Balance2
        /// <summary>
        /// Measures the current chromaticity and picks the FixedGain string that WBMatrix branches
        /// on, from where the reading lies relative to target pair targetindex. If x and y are both
        /// at or above target, the result is StringTable.REDGAIN. If x is at or above and y below,
        /// it is BLUEGAIN. If x is below and y at or above, it is NONEGAIN. If both are below, the
        /// result is split between GREENGAIN and BLUEGAIN. Target and current coordinates are
        /// returned for the later steps.
        /// </summary>
        public static bool MakeFixedGain(ISensor sensor, int targetindex, out string FixedGain, out float targetXCoord, out float targetYCoord, out float currentXCoord, out float currentYCoord)
        {
            // An out-of-range targetindex throws here, before the sensor is read. The target
            // outputs are set even when the measurement then fails.
            MakeTargetXYCoord(targetindex, out targetXCoord, out targetYCoord);
            // With no reading there is nothing to choose from.
            if (!GetCurrentXYCoord(sensor, out currentXCoord, out currentYCoord))
            {
                FixedGain = null;
                return false;
            }

            bool xAboveTarget;

            // A difference of exactly 0 counts as above target, so a reading equal to the target
            // in both coordinates yields REDGAIN.
            if (currentXCoord - targetXCoord >= 0)
                xAboveTarget = true;
            else
                xAboveTarget = false;

            bool yAboveTarget;

            if (currentYCoord - targetYCoord >= 0)
                yAboveTarget = true;
            else
                yAboveTarget = false;

            if (xAboveTarget == true)
            {
                if (yAboveTarget == true)
                {
                    FixedGain = StringTable.REDGAIN;
                    return true;
                }
            }

            if (xAboveTarget == true && yAboveTarget == false)
            {
                FixedGain = StringTable.BLUEGAIN;
                return true;
            }

            if (xAboveTarget == false)
            {
                if (yAboveTarget == true)
                {
                    FixedGain = StringTable.NONEGAIN;
                    return true;
                }
            }

            if (xAboveTarget == false && yAboveTarget == false)
            {
                // With both coordinates below target, the x shortfall weighted by 1.7 is compared
                // with the y shortfall. Example: target (0.283, 0.292) and current (0.280, 0.290)
                // give 0.003 × 1.7 = 0.0051 > 0.002, so GREENGAIN. Current (0.2825, 0.285) gives
                // 0.00085 against 0.007, so BLUEGAIN.
                if ((targetXCoord - currentXCoord) * 1.7 > (targetYCoord - currentYCoord))
                {
                    FixedGain = StringTable.GREENGAIN;
                    return true;
                }
                else
                {
                    FixedGain = StringTable.BLUEGAIN;
                    return true;
                }
            }

            FixedGain = null;
            return false;
        }


        /// <summary>
        /// Builds a linear model from three sensor readings taken at known gain settings, then
        /// solves it for the gains that should hit the target chromaticity. All gains go to 192 for
        /// a baseline reading. Then one channel at a time drops to 172 for two more readings, so
        /// each of those differs from the baseline by 20 steps in a single channel. The inverted
        /// reading matrix, combined with the gain settings, maps XYZ to gains. One channel stays at
        /// 192, and the other two are solved, sent and returned with per-step gaps.
        /// </summary>
        public static bool WBMatrix(float targetXCoord, float targetYCoord, float currentXCoord, float currentYCoord, string FixedGain, ISensor sensor, out int R, out int G, out int B, out double GapX, out double GapY)
        {
            // defaultgain is the baseline and the fixed channel's final value, and min is the
            // lowered setting. Their difference of 20 is the divisor used for GapX and GapY at the
            // end of each branch.
            int defaultgain = 192;
            int min = 172;
            float R_X, R_Y, R_Z, G_X, G_Y, G_Z, B_X, B_Y, B_Z;
            float[,] tempmatrix, xyY, temp1, temp2;
            string returnString;
            if (FixedGain == StringTable.GREENGAIN)
            {
                // These are the gain settings for the three readings: row i is the red, green or
                // blue channel, and column j is the baseline, second or third reading. Here the
                // second reading has green at 172 and the third has blue at 172, while red stays
                // at 192 in all three.
                float[,] CxyY = { { defaultgain, defaultgain, defaultgain }, { defaultgain, min, defaultgain }, { defaultgain, defaultgain, min } };

                // The baseline starts by setting red, green and blue to 192. Any null or
                // CommonControlCommand.RESULT_NG reply in this sequence returns false with the
                // default outputs.
                returnString = (string)CommonObject.Instance.DriverInterface.SendEvent(EventTarget.Target_Display, EventCommandType.CMD_SetValue, FeatureList.FEATURE_RED_GAIN, Convert.ToString(defaultgain), null);
                if (returnString != null)
                {
                    returnString.ToUpper();
                }
                else
                {
                    // Every false return in this method sets R, G and B to 192, GapX to 0.0003 and
                    // GapY to 0.0006.
                    R = G = B = defaultgain;
                    GapX = 0.0003;
                    GapY = 0.0006;
                    return false;
                }
                if (returnString.Contains(CommonControlCommand.RESULT_NG))
                {
                    R = G = B = defaultgain;
                    GapX = 0.0003;
                    GapY = 0.0006;
                    return false;
                }
                returnString = (string)CommonObject.Instance.DriverInterface.SendEvent(EventTarget.Target_Display, EventCommandType.CMD_SetValue, FeatureList.FEATURE_GREEN_GAIN, Convert.ToString(defaultgain), null);
                if (returnString != null)
                {
                    returnString.ToUpper();
                }
                else
                {
                    R = G = B = defaultgain;
                    GapX = 0.0003;
                    GapY = 0.0006;
                    return false;
                }
                if (returnString.Contains(CommonControlCommand.RESULT_NG))
                {
                    R = G = B = defaultgain;
                    GapX = 0.0003;
                    GapY = 0.0006;
                    return false;
                }
                returnString = (string)CommonObject.Instance.DriverInterface.SendEvent(EventTarget.Target_Display, EventCommandType.CMD_SetValue, FeatureList.FEATURE_BLUE_GAIN, Convert.ToString(defaultgain), null);
                if (returnString != null)
                {
                    returnString.ToUpper();
                }
                else
                {
                    R = G = B = defaultgain;
                    GapX = 0.0003;
                    GapY = 0.0006;
                    return false;
                }
                if (returnString.Contains(CommonControlCommand.RESULT_NG))
                {
                    R = G = B = defaultgain;
                    GapX = 0.0003;
                    GapY = 0.0006;
                    return false;
                }
                // The baseline reading must succeed with positive X and Y. On failure, ExitMode
                // also sends the pattern-off command before returning.
                if (sensor.Measure(out R_X, out R_Y, out R_Z) == false || R_X <= 0 || R_Y <= 0)
                {
                    R = G = B = defaultgain;
                    GapX = 0.0003;
                    GapY = 0.0006;
                    ExitMode();
                    return false;
                }
                CommonObject.Instance.PanelCalibration.UpdateProgress();
                CommonObject.Instance.PanelDuplication.UpdateProgress();
                // Second reading: green lowered to 172 with red and blue still at 192; this
                // produces the G_ values.
                returnString = (string)CommonObject.Instance.DriverInterface.SendEvent(EventTarget.Target_Display, EventCommandType.CMD_SetValue, FeatureList.FEATURE_GREEN_GAIN, Convert.ToString(min), null);
                if (returnString != null)
                {
                    returnString.ToUpper();
                }
                else
                {
                    R = G = B = defaultgain;
                    GapX = 0.0003;
                    GapY = 0.0006;
                    return false;
                }
                if (returnString.Contains(CommonControlCommand.RESULT_NG))
                {
                    R = G = B = defaultgain;
                    GapX = 0.0003;
                    GapY = 0.0006;
                    return false;
                }
                sensor.Measure(out G_X, out G_Y, out G_Z);
                CommonObject.Instance.PanelCalibration.UpdateProgress();
                CommonObject.Instance.PanelDuplication.UpdateProgress();
                // Third reading: blue is lowered to 172 and green restored to 192 before
                // measuring, so only blue differs from the baseline in the B_ values.
                returnString = (string)CommonObject.Instance.DriverInterface.SendEvent(EventTarget.Target_Display, EventCommandType.CMD_SetValue, FeatureList.FEATURE_BLUE_GAIN, Convert.ToString(min), null);
                if (returnString != null)
                {
                    returnString.ToUpper();
                }
                else
                {
                    R = G = B = defaultgain;
                    GapX = 0.0003;
                    GapY = 0.0006;
                    return false;
                }
                if (returnString.Contains(CommonControlCommand.RESULT_NG))
                {
                    R = G = B = defaultgain;
                    GapX = 0.0003;
                    GapY = 0.0006;
                    return false;
                }
                returnString = (string)CommonObject.Instance.DriverInterface.SendEvent(EventTarget.Target_Display, EventCommandType.CMD_SetValue, FeatureList.FEATURE_GREEN_GAIN, Convert.ToString(defaultgain), null);
                if (returnString != null)
                {
                    returnString.ToUpper();
                }
                else
                {
                    R = G = B = defaultgain;
                    GapX = 0.0003;
                    GapY = 0.0006;
                    return false;
                }
                if (returnString.Contains(CommonControlCommand.RESULT_NG))
                {
                    R = G = B = defaultgain;
                    GapX = 0.0003;
                    GapY = 0.0006;
                    return false;
                }
                sensor.Measure(out B_X, out B_Y, out B_Z);
                CommonObject.Instance.PanelCalibration.UpdateProgress();
                CommonObject.Instance.PanelDuplication.UpdateProgress();
                // Readings become columns: column 0 is the baseline, column 1 the second reading
                // and column 2 the third, each as X, Y, Z down the rows.
                tempmatrix = new float[3, 3];
                tempmatrix[0, 0] = R_X;
                tempmatrix[0, 1] = G_X;
                tempmatrix[0, 2] = B_X;
                tempmatrix[1, 0] = R_Y;
                tempmatrix[1, 1] = G_Y;
                tempmatrix[1, 2] = B_Y;
                tempmatrix[2, 0] = R_Z;
                tempmatrix[2, 1] = G_Z;
                tempmatrix[2, 2] = B_Z;
                temp1 = tempmatrix;
                // Determinant by the rule of Sarrus. If the three readings are linearly dependent
                // it is 0, every inverse entry becomes non-finite, and the Convert.ToInt32 in the
                // try block throws OverflowException.
                float temp = temp1[0, 0] * temp1[1, 1] * temp1[2, 2] + temp1[0, 1] * temp1[1, 2] * temp1[2, 0] + temp1[0, 2] * temp1[1, 0] * temp1[2, 1] - temp1[0, 0] * temp1[1, 2] * temp1[2, 1] - temp1[0, 1] * temp1[1, 0] * temp1[2, 2] - temp1[0, 2] * temp1[1, 1] * temp1[2, 0];
                tempmatrix = new float[3, 3];
                // Each entry is a cofactor divided by the determinant, which gives the inverse of
                // the reading matrix.
                tempmatrix[0, 0] = (temp1[1, 1] * temp1[2, 2] - temp1[1, 2] * temp1[2, 1]) / temp;
                tempmatrix[0, 1] = (temp1[0, 2] * temp1[2, 1] - temp1[0, 1] * temp1[2, 2]) / temp;
                tempmatrix[0, 2] = (temp1[0, 1] * temp1[1, 2] - temp1[0, 2] * temp1[1, 1]) / temp;
                tempmatrix[1, 0] = (temp1[1, 2] * temp1[2, 0] - temp1[1, 0] * temp1[2, 2]) / temp;
                tempmatrix[1, 1] = (temp1[0, 0] * temp1[2, 2] - temp1[0, 2] * temp1[2, 0]) / temp;
                tempmatrix[1, 2] = (temp1[0, 2] * temp1[1, 0] - temp1[0, 0] * temp1[1, 2]) / temp;
                tempmatrix[2, 0] = (temp1[1, 0] * temp1[2, 1] - temp1[1, 1] * temp1[2, 0]) / temp;
                tempmatrix[2, 1] = (temp1[0, 1] * temp1[2, 0] - temp1[0, 0] * temp1[2, 1]) / temp;
                tempmatrix[2, 2] = (temp1[0, 0] * temp1[1, 1] - temp1[0, 1] * temp1[1, 0]) / temp;
                xyY = tempmatrix;

                tempmatrix = new float[3, 3];
                // temp2 = CxyY × inverse, a matrix that maps a measured X, Y, Z to the gain
                // settings that would produce it under this linear model. Row 0 gives red, row 1
                // green and row 2 blue.
                tempmatrix[0, 0] = CxyY[0, 0] * xyY[0, 0] + CxyY[0, 1] * xyY[1, 0] + CxyY[0, 2] * xyY[2, 0];
                tempmatrix[0, 1] = CxyY[0, 0] * xyY[0, 1] + CxyY[0, 1] * xyY[1, 1] + CxyY[0, 2] * xyY[2, 1];
                tempmatrix[0, 2] = CxyY[0, 0] * xyY[0, 2] + CxyY[0, 1] * xyY[1, 2] + CxyY[0, 2] * xyY[2, 2];
                tempmatrix[1, 0] = CxyY[1, 0] * xyY[0, 0] + CxyY[1, 1] * xyY[1, 0] + CxyY[1, 2] * xyY[2, 0];
                tempmatrix[1, 1] = CxyY[1, 0] * xyY[0, 1] + CxyY[1, 1] * xyY[1, 1] + CxyY[1, 2] * xyY[2, 1];
                tempmatrix[1, 2] = CxyY[1, 0] * xyY[0, 2] + CxyY[1, 1] * xyY[1, 2] + CxyY[1, 2] * xyY[2, 2];
                tempmatrix[2, 0] = CxyY[2, 0] * xyY[0, 0] + CxyY[2, 1] * xyY[1, 0] + CxyY[2, 2] * xyY[2, 0];
                tempmatrix[2, 1] = CxyY[2, 0] * xyY[0, 1] + CxyY[2, 1] * xyY[1, 1] + CxyY[2, 2] * xyY[2, 1];
                tempmatrix[2, 2] = CxyY[2, 0] * xyY[0, 2] + CxyY[2, 1] * xyY[1, 2] + CxyY[2, 2] * xyY[2, 2];
                temp2 = tempmatrix;

                // The target chromaticity becomes X, Y, Z with Y = 1: (x/y, 1, (1 − x − y)/y).
                // temp then scales results so red comes out at exactly 192. Example: if red's row
                // gives 160 for that vector, temp = 1.2, and a green row value of 175 becomes G =
                // 210.
                temp = defaultgain / (temp2[0, 0] * targetXCoord / targetYCoord + temp2[0, 1] + temp2[0, 2] * ((1 - targetXCoord - targetYCoord) / (targetYCoord)));
                try
                {
                    // Convert.ToInt32 rounds to the nearest integer, sending halves to the even
                    // neighbour. It throws OverflowException for NaN, infinity or values beyond
                    // int range, which the catch turns into a false return after ExitMode.
                    G = Convert.ToInt32((temp2[1, 0] * targetXCoord / targetYCoord + temp2[1, 1] + temp2[1, 2] * ((1 - targetXCoord - targetYCoord) / (targetYCoord))) * temp);
                }
                catch (OverflowException)
                {
                    R = G = B = defaultgain;
                    GapX = 0.0003;
                    GapY = 0.0006;
                    ExitMode();
                    return false;
                }
                // A solved gain above 254 or below 0 is replaced by 128 rather than clamped, so
                // 260 becomes 128, not 254.
                if (G > 254 || G < 0)
                    G = 128;
                returnString = (string)CommonObject.Instance.DriverInterface.SendEvent(EventTarget.Target_Display, EventCommandType.CMD_SetValue, FeatureList.FEATURE_GREEN_GAIN, Convert.ToString(G), null);
                if (returnString != null)
                {
                    returnString.ToUpper();
                }
                else
                {
                    R = G = B = defaultgain;
                    GapX = 0.0003;
                    GapY = 0.0006;
                    return false;
                }
                if (returnString.Contains(CommonControlCommand.RESULT_NG))
                {
                    R = G = B = defaultgain;
                    GapX = 0.0003;
                    GapY = 0.0006;
                    return false;
                }
                // Blue uses row 2 of temp2 with the same scale factor and the same 128
                // substitution.
                B = Convert.ToInt32((temp2[2, 0] * targetXCoord / targetYCoord + temp2[2, 1] + temp2[2, 2] * ((1 - targetXCoord - targetYCoord) / (targetYCoord))) * temp);
                if (B > 254 || B < 0)
                    B = 128;
                returnString = (string)CommonObject.Instance.DriverInterface.SendEvent(EventTarget.Target_Display, EventCommandType.CMD_SetValue, FeatureList.FEATURE_BLUE_GAIN, Convert.ToString(B), null);
                if (returnString != null)
                {
                    returnString.ToUpper();
                }
                else
                {
                    R = G = B = defaultgain;
                    GapX = 0.0003;
                    GapY = 0.0006;
                    return false;
                }
                if (returnString.Contains(CommonControlCommand.RESULT_NG))
                {
                    R = G = B = defaultgain;
                    GapX = 0.0003;
                    GapY = 0.0006;
                    return false;
                }
                // Red is the fixed channel in this branch and is reported as 192; it was set to
                // 192 at the start and never changed.
                R = 192;
                // These are per-gain-step chromaticity shifts, each from a 20-step move of one
                // channel. GapX is the x shift between the baseline and the blue-lowered reading,
                // and GapY the y shift between the baseline and the green-lowered reading.
                // Example: baseline x 0.300 and blue-lowered x 0.306 give GapX = 0.006 / 20 =
                // 0.0003.
                GapX = Math.Abs((R_X / (R_X + R_Y + R_Z)) - (B_X / (B_X + B_Y + B_Z))) / 20;
                GapY = Math.Abs((R_Y / (R_X + R_Y + R_Z)) - (G_Y / (G_X + G_Y + G_Z))) / 20;
                CommonObject.Instance.PanelCalibration.UpdateProgress();
                CommonObject.Instance.PanelDuplication.UpdateProgress();
                return true;
            }

            if (FixedGain == StringTable.BLUEGAIN)
            {
                // Here green is the channel kept at 192: the second reading lowers red and the
                // third lowers blue, as rows 0 and 2 of CxyY record.
                float[,] CxyY = { { defaultgain, min, defaultgain }, { defaultgain, defaultgain, defaultgain }, { defaultgain, defaultgain, min } };
                returnString = (string)CommonObject.Instance.DriverInterface.SendEvent(EventTarget.Target_Display, EventCommandType.CMD_SetValue, FeatureList.FEATURE_RED_GAIN, Convert.ToString(defaultgain), null);
                if (returnString != null)
                {
                    returnString.ToUpper();
                }
                else
                {
                    R = G = B = defaultgain;
                    GapX = 0.0003;
                    GapY = 0.0006;
                    return false;
                }
                if (returnString.Contains(CommonControlCommand.RESULT_NG))
                {
                    R = G = B = defaultgain;
                    GapX = 0.0003;
                    GapY = 0.0006;
                    return false;
                }
                returnString = (string)CommonObject.Instance.DriverInterface.SendEvent(EventTarget.Target_Display, EventCommandType.CMD_SetValue, FeatureList.FEATURE_GREEN_GAIN, Convert.ToString(defaultgain), null);
                if (returnString != null)
                {
                    returnString.ToUpper();
                }
                else
                {
                    R = G = B = defaultgain;
                    GapX = 0.0003;
                    GapY = 0.0006;
                    return false;
                }
                if (returnString.Contains(CommonControlCommand.RESULT_NG))
                {
                    R = G = B = defaultgain;
                    GapX = 0.0003;
                    GapY = 0.0006;
                    return false;
                }

                returnString = (string)CommonObject.Instance.DriverInterface.SendEvent(EventTarget.Target_Display, EventCommandType.CMD_SetValue, FeatureList.FEATURE_BLUE_GAIN, Convert.ToString(defaultgain), null);
                if (returnString != null)
                {
                    returnString.ToUpper();
                }
                else
                {
                    R = G = B = defaultgain;
                    GapX = 0.0003;
                    GapY = 0.0006;
                    return false;
                }
                if (returnString.Contains(CommonControlCommand.RESULT_NG))
                {
                    R = G = B = defaultgain;
                    GapX = 0.0003;
                    GapY = 0.0006;
                    return false;
                }
                // Baseline reading with all gains at 192, with the same positivity check and
                // ExitMode call on failure as in the GREENGAIN branch.
                if (sensor.Measure(out R_X, out R_Y, out R_Z) == false || R_X <= 0 || R_Y <= 0)
                {
                    R = G = B = defaultgain;
                    GapX = 0.0003;
                    GapY = 0.0006;
                    ExitMode();
                    return false;
                }
                CommonObject.Instance.PanelCalibration.UpdateProgress();
                CommonObject.Instance.PanelDuplication.UpdateProgress();
                // Second reading: red lowered to 172, with green and blue at 192.
                returnString = (string)CommonObject.Instance.DriverInterface.SendEvent(EventTarget.Target_Display, EventCommandType.CMD_SetValue, FeatureList.FEATURE_RED_GAIN, Convert.ToString(min), null);
                if (returnString != null)
                {
                    returnString.ToUpper();
                }
                else
                {
                    R = G = B = defaultgain;
                    GapX = 0.0003;
                    GapY = 0.0006;
                    return false;
                }
                if (returnString.Contains(CommonControlCommand.RESULT_NG))
                {
                    R = G = B = defaultgain;
                    GapX = 0.0003;
                    GapY = 0.0006;
                    return false;
                }
                sensor.Measure(out G_X, out G_Y, out G_Z);
                CommonObject.Instance.PanelCalibration.UpdateProgress();
                CommonObject.Instance.PanelDuplication.UpdateProgress();
                // Red goes back to 192 before blue is lowered, so the third reading differs from
                // the baseline only in blue.
                returnString = (string)CommonObject.Instance.DriverInterface.SendEvent(EventTarget.Target_Display, EventCommandType.CMD_SetValue, FeatureList.FEATURE_RED_GAIN, Convert.ToString(defaultgain), null);
                if (returnString != null)
                {
                    returnString.ToUpper();
                }
                else
                {
                    R = G = B = defaultgain;
                    GapX = 0.0003;
                    GapY = 0.0006;
                    return false;
                }
                if (returnString.Contains(CommonControlCommand.RESULT_NG))
                {
                    R = G = B = defaultgain;
                    GapX = 0.0003;
                    GapY = 0.0006;
                    return false;
                }

                returnString = (string)CommonObject.Instance.DriverInterface.SendEvent(EventTarget.Target_Display, EventCommandType.CMD_SetValue, FeatureList.FEATURE_BLUE_GAIN, Convert.ToString(min), null);
                if (returnString != null)
                {
                    returnString.ToUpper();
                }
                else
                {
                    R = G = B = defaultgain;
                    GapX = 0.0003;
                    GapY = 0.0006;
                    return false;
                }
                if (returnString.Contains(CommonControlCommand.RESULT_NG))
                {
                    R = G = B = defaultgain;
                    GapX = 0.0003;
                    GapY = 0.0006;
                    return false;
                }
                sensor.Measure(out B_X, out B_Y, out B_Z);
                CommonObject.Instance.PanelCalibration.UpdateProgress();
                CommonObject.Instance.PanelDuplication.UpdateProgress();
                tempmatrix = new float[3, 3];
                tempmatrix[0, 0] = R_X;
                tempmatrix[0, 1] = G_X;
                tempmatrix[0, 2] = B_X;
                tempmatrix[1, 0] = R_Y;
                tempmatrix[1, 1] = G_Y;
                tempmatrix[1, 2] = B_Y;
                tempmatrix[2, 0] = R_Z;
                tempmatrix[2, 1] = G_Z;
                tempmatrix[2, 2] = B_Z;
                temp1 = tempmatrix;
                float temp = temp1[0, 0] * temp1[1, 1] * temp1[2, 2] + temp1[0, 1] * temp1[1, 2] * temp1[2, 0] + temp1[0, 2] * temp1[1, 0] * temp1[2, 1] - temp1[0, 0] * temp1[1, 2] * temp1[2, 1] - temp1[0, 1] * temp1[1, 0] * temp1[2, 2] - temp1[0, 2] * temp1[1, 1] * temp1[2, 0];
                tempmatrix = new float[3, 3];
                tempmatrix[0, 0] = (temp1[1, 1] * temp1[2, 2] - temp1[1, 2] * temp1[2, 1]) / temp;
                tempmatrix[0, 1] = (temp1[0, 2] * temp1[2, 1] - temp1[0, 1] * temp1[2, 2]) / temp;
                tempmatrix[0, 2] = (temp1[0, 1] * temp1[1, 2] - temp1[0, 2] * temp1[1, 1]) / temp;
                tempmatrix[1, 0] = (temp1[1, 2] * temp1[2, 0] - temp1[1, 0] * temp1[2, 2]) / temp;
                tempmatrix[1, 1] = (temp1[0, 0] * temp1[2, 2] - temp1[0, 2] * temp1[2, 0]) / temp;
                tempmatrix[1, 2] = (temp1[0, 2] * temp1[1, 0] - temp1[0, 0] * temp1[1, 2]) / temp;
                tempmatrix[2, 0] = (temp1[1, 0] * temp1[2, 1] - temp1[1, 1] * temp1[2, 0]) / temp;
                tempmatrix[2, 1] = (temp1[0, 1] * temp1[2, 0] - temp1[0, 0] * temp1[2, 1]) / temp;
                tempmatrix[2, 2] = (temp1[0, 0] * temp1[1, 1] - temp1[0, 1] * temp1[1, 0]) / temp;
                xyY = tempmatrix;

                tempmatrix = new float[3, 3];
                tempmatrix[0, 0] = CxyY[0, 0] * xyY[0, 0] + CxyY[0, 1] * xyY[1, 0] + CxyY[0, 2] * xyY[2, 0];
                tempmatrix[0, 1] = CxyY[0, 0] * xyY[0, 1] + CxyY[0, 1] * xyY[1, 1] + CxyY[0, 2] * xyY[2, 1];
                tempmatrix[0, 2] = CxyY[0, 0] * xyY[0, 2] + CxyY[0, 1] * xyY[1, 2] + CxyY[0, 2] * xyY[2, 2];
                tempmatrix[1, 0] = CxyY[1, 0] * xyY[0, 0] + CxyY[1, 1] * xyY[1, 0] + CxyY[1, 2] * xyY[2, 0];
                tempmatrix[1, 1] = CxyY[1, 0] * xyY[0, 1] + CxyY[1, 1] * xyY[1, 1] + CxyY[1, 2] * xyY[2, 1];
                tempmatrix[1, 2] = CxyY[1, 0] * xyY[0, 2] + CxyY[1, 1] * xyY[1, 2] + CxyY[1, 2] * xyY[2, 2];
                tempmatrix[2, 0] = CxyY[2, 0] * xyY[0, 0] + CxyY[2, 1] * xyY[1, 0] + CxyY[2, 2] * xyY[2, 0];
                tempmatrix[2, 1] = CxyY[2, 0] * xyY[0, 1] + CxyY[2, 1] * xyY[1, 1] + CxyY[2, 2] * xyY[2, 1];
                tempmatrix[2, 2] = CxyY[2, 0] * xyY[0, 2] + CxyY[2, 1] * xyY[1, 2] + CxyY[2, 2] * xyY[2, 2];
                temp2 = tempmatrix;

                // Scale from row 1 so that green comes out at 192; red (row 0) and blue (row 2)
                // are then solved with the same factor.
                temp = defaultgain / (temp2[1, 0] * targetXCoord / targetYCoord + temp2[1, 1] + temp2[1, 2] * ((1 - targetXCoord - targetYCoord) / (targetYCoord)));
                try
                {
                    // Red comes from row 0; this conversion is the one guarded by the
                    // OverflowException catch.
                    R = Convert.ToInt32((temp2[0, 0] * targetXCoord / targetYCoord + temp2[0, 1] + temp2[0, 2] * ((1 - targetXCoord - targetYCoord) / (targetYCoord))) * temp);
                }
                catch (OverflowException)
                {
                    R = G = B = defaultgain;
                    GapX = 0.0003;
                    GapY = 0.0006;
                    ExitMode();
                    return false;
                }
                if (R > 254 || R < 0)
                    R = 128;
                returnString = (string)CommonObject.Instance.DriverInterface.SendEvent(EventTarget.Target_Display, EventCommandType.CMD_SetValue, FeatureList.FEATURE_RED_GAIN, Convert.ToString(R), null);
                if (returnString != null)
                {
                    returnString.ToUpper();
                }
                else
                {
                    R = G = B = defaultgain;
                    GapX = 0.0003;
                    GapY = 0.0006;
                    return false;
                }
                if (returnString.Contains(CommonControlCommand.RESULT_NG))
                {
                    R = G = B = defaultgain;
                    GapX = 0.0003;
                    GapY = 0.0006;
                    return false;
                }
                B = Convert.ToInt32((temp2[2, 0] * targetXCoord / targetYCoord + temp2[2, 1] + temp2[2, 2] * ((1 - targetXCoord - targetYCoord) / (targetYCoord))) * temp);
                if (B > 254 || B < 0)
                    B = 128;
                returnString = (string)CommonObject.Instance.DriverInterface.SendEvent(EventTarget.Target_Display, EventCommandType.CMD_SetValue, FeatureList.FEATURE_BLUE_GAIN, Convert.ToString(B), null);
                if (returnString != null)
                {
                    returnString.ToUpper();
                }
                else
                {
                    R = G = B = defaultgain;
                    GapX = 0.0003;
                    GapY = 0.0006;
                    return false;
                }
                if (returnString.Contains(CommonControlCommand.RESULT_NG))
                {
                    R = G = B = defaultgain;
                    GapX = 0.0003;
                    GapY = 0.0006;
                    return false;
                }
                // Green, the fixed channel here, stays at the 192 it was given at the start.
                G = 192;
                // GapX comes from the red-lowered reading's x shift and GapY from the blue-lowered
                // reading's y shift, each divided by the 20-step change.
                GapX = Math.Abs((R_X / (R_X + R_Y + R_Z)) - (G_X / (G_X + G_Y + G_Z))) / 20;
                GapY = Math.Abs((R_Y / (R_X + R_Y + R_Z)) - (B_Y / (B_X + B_Y + B_Z))) / 20;
                CommonObject.Instance.PanelCalibration.UpdateProgress();
                CommonObject.Instance.PanelDuplication.UpdateProgress();
                return true;
            }

            if (FixedGain == StringTable.NONEGAIN)
            {
                // Here blue is the channel kept at 192: the second reading lowers red and the
                // third lowers green, as rows 0 and 1 of CxyY record.
                float[,] CxyY = { { defaultgain, min, defaultgain }, { defaultgain, defaultgain, min }, { defaultgain, defaultgain, defaultgain } };
                returnString = (string)CommonObject.Instance.DriverInterface.SendEvent(EventTarget.Target_Display, EventCommandType.CMD_SetValue, FeatureList.FEATURE_RED_GAIN, Convert.ToString(defaultgain), null);
                if (returnString != null)
                {
                    returnString.ToUpper();
                }
                else
                {
                    R = G = B = defaultgain;
                    GapX = 0.0003;
                    GapY = 0.0006;
                    return false;
                }
                if (returnString.Contains(CommonControlCommand.RESULT_NG))
                {
                    R = G = B = defaultgain;
                    GapX = 0.0003;
                    GapY = 0.0006;
                    return false;
                }
                returnString = (string)CommonObject.Instance.DriverInterface.SendEvent(EventTarget.Target_Display, EventCommandType.CMD_SetValue, FeatureList.FEATURE_GREEN_GAIN, Convert.ToString(defaultgain), null);
                if (returnString != null)
                {
                    returnString.ToUpper();
                }
                else
                {
                    R = G = B = defaultgain;
                    GapX = 0.0003;
                    GapY = 0.0006;
                    return false;
                }
                if (returnString.Contains(CommonControlCommand.RESULT_NG))
                {
                    R = G = B = defaultgain;
                    GapX = 0.0003;
                    GapY = 0.0006;
                    return false;
                }

                returnString = (string)CommonObject.Instance.DriverInterface.SendEvent(EventTarget.Target_Display, EventCommandType.CMD_SetValue, FeatureList.FEATURE_BLUE_GAIN, Convert.ToString(defaultgain), null);
                if (returnString != null)
                {
                    returnString.ToUpper();
                }
                else
                {
                    R = G = B = defaultgain;
                    GapX = 0.0003;
                    GapY = 0.0006;
                    return false;
                }
                if (returnString.Contains(CommonControlCommand.RESULT_NG))
                {
                    R = G = B = defaultgain;
                    GapX = 0.0003;
                    GapY = 0.0006;
                    return false;
                }
                // Baseline reading with all gains at 192, with the same positivity check and
                // ExitMode call on failure as in the other branches.
                if (sensor.Measure(out R_X, out R_Y, out R_Z) == false || R_X <= 0 || R_Y <= 0)
                {
                    R = G = B = defaultgain;
                    GapX = 0.0003;
                    GapY = 0.0006;
                    ExitMode();
                    return false;
                }
                CommonObject.Instance.PanelCalibration.UpdateProgress();
                CommonObject.Instance.PanelDuplication.UpdateProgress();
                // Second reading: red lowered to 172, with green and blue at 192.
                returnString = (string)CommonObject.Instance.DriverInterface.SendEvent(EventTarget.Target_Display, EventCommandType.CMD_SetValue, FeatureList.FEATURE_RED_GAIN, Convert.ToString(min), null);
                if (returnString != null)
                {
                    returnString.ToUpper();
                }
                else
                {
                    R = G = B = defaultgain;
                    GapX = 0.0003;
                    GapY = 0.0006;
                    return false;
                }
                if (returnString.Contains(CommonControlCommand.RESULT_NG))
                {
                    R = G = B = defaultgain;
                    GapX = 0.0003;
                    GapY = 0.0006;
                    return false;
                }
                sensor.Measure(out G_X, out G_Y, out G_Z);
                CommonObject.Instance.PanelCalibration.UpdateProgress();
                CommonObject.Instance.PanelDuplication.UpdateProgress();
                // Red goes back to 192 before green is lowered, so the third reading differs from
                // the baseline only in green.
                returnString = (string)CommonObject.Instance.DriverInterface.SendEvent(EventTarget.Target_Display, EventCommandType.CMD_SetValue, FeatureList.FEATURE_RED_GAIN, Convert.ToString(defaultgain), null);
                if (returnString != null)
                {
                    returnString.ToUpper();
                }
                else
                {
                    R = G = B = defaultgain;
                    GapX = 0.0003;
                    GapY = 0.0006;
                    return false;
                }
                if (returnString.Contains(CommonControlCommand.RESULT_NG))
                {
                    R = G = B = defaultgain;
                    GapX = 0.0003;
                    GapY = 0.0006;
                    return false;
                }

                returnString = (string)CommonObject.Instance.DriverInterface.SendEvent(EventTarget.Target_Display, EventCommandType.CMD_SetValue, FeatureList.FEATURE_GREEN_GAIN, Convert.ToString(min), null);
                if (returnString != null)
                {
                    returnString.ToUpper();
                }
                else
                {
                    R = G = B = defaultgain;
                    GapX = 0.0003;
                    GapY = 0.0006;
                    return false;
                }
                if (returnString.Contains(CommonControlCommand.RESULT_NG))
                {
                    R = G = B = defaultgain;
                    GapX = 0.0003;
                    GapY = 0.0006;
                    return false;
                }
                sensor.Measure(out B_X, out B_Y, out B_Z);
                CommonObject.Instance.PanelCalibration.UpdateProgress();
                CommonObject.Instance.PanelDuplication.UpdateProgress();
                tempmatrix = new float[3, 3];
                tempmatrix[0, 0] = R_X;
                tempmatrix[0, 1] = G_X;
                tempmatrix[0, 2] = B_X;
                tempmatrix[1, 0] = R_Y;
                tempmatrix[1, 1] = G_Y;
                tempmatrix[1, 2] = B_Y;
                tempmatrix[2, 0] = R_Z;
                tempmatrix[2, 1] = G_Z;
                tempmatrix[2, 2] = B_Z;
                temp1 = tempmatrix;
                float temp = temp1[0, 0] * temp1[1, 1] * temp1[2, 2] + temp1[0, 1] * temp1[1, 2] * temp1[2, 0] + temp1[0, 2] * temp1[1, 0] * temp1[2, 1] - temp1[0, 0] * temp1[1, 2] * temp1[2, 1] - temp1[0, 1] * temp1[1, 0] * temp1[2, 2] - temp1[0, 2] * temp1[1, 1] * temp1[2, 0];
                tempmatrix = new float[3, 3];
                tempmatrix[0, 0] = (temp1[1, 1] * temp1[2, 2] - temp1[1, 2] * temp1[2, 1]) / temp;
                tempmatrix[0, 1] = (temp1[0, 2] * temp1[2, 1] - temp1[0, 1] * temp1[2, 2]) / temp;
                tempmatrix[0, 2] = (temp1[0, 1] * temp1[1, 2] - temp1[0, 2] * temp1[1, 1]) / temp;
                tempmatrix[1, 0] = (temp1[1, 2] * temp1[2, 0] - temp1[1, 0] * temp1[2, 2]) / temp;
                tempmatrix[1, 1] = (temp1[0, 0] * temp1[2, 2] - temp1[0, 2] * temp1[2, 0]) / temp;
                tempmatrix[1, 2] = (temp1[0, 2] * temp1[1, 0] - temp1[0, 0] * temp1[1, 2]) / temp;
                tempmatrix[2, 0] = (temp1[1, 0] * temp1[2, 1] - temp1[1, 1] * temp1[2, 0]) / temp;
                tempmatrix[2, 1] = (temp1[0, 1] * temp1[2, 0] - temp1[0, 0] * temp1[2, 1]) / temp;
                tempmatrix[2, 2] = (temp1[0, 0] * temp1[1, 1] - temp1[0, 1] * temp1[1, 0]) / temp;
                xyY = tempmatrix;

                tempmatrix = new float[3, 3];
                tempmatrix[0, 0] = CxyY[0, 0] * xyY[0, 0] + CxyY[0, 1] * xyY[1, 0] + CxyY[0, 2] * xyY[2, 0];
                tempmatrix[0, 1] = CxyY[0, 0] * xyY[0, 1] + CxyY[0, 1] * xyY[1, 1] + CxyY[0, 2] * xyY[2, 1];
                tempmatrix[0, 2] = CxyY[0, 0] * xyY[0, 2] + CxyY[0, 1] * xyY[1, 2] + CxyY[0, 2] * xyY[2, 2];
                tempmatrix[1, 0] = CxyY[1, 0] * xyY[0, 0] + CxyY[1, 1] * xyY[1, 0] + CxyY[1, 2] * xyY[2, 0];
                tempmatrix[1, 1] = CxyY[1, 0] * xyY[0, 1] + CxyY[1, 1] * xyY[1, 1] + CxyY[1, 2] * xyY[2, 1];
                tempmatrix[1, 2] = CxyY[1, 0] * xyY[0, 2] + CxyY[1, 1] * xyY[1, 2] + CxyY[1, 2] * xyY[2, 2];
                tempmatrix[2, 0] = CxyY[2, 0] * xyY[0, 0] + CxyY[2, 1] * xyY[1, 0] + CxyY[2, 2] * xyY[2, 0];
                tempmatrix[2, 1] = CxyY[2, 0] * xyY[0, 1] + CxyY[2, 1] * xyY[1, 1] + CxyY[2, 2] * xyY[2, 1];
                tempmatrix[2, 2] = CxyY[2, 0] * xyY[0, 2] + CxyY[2, 1] * xyY[1, 2] + CxyY[2, 2] * xyY[2, 2];
                temp2 = tempmatrix;

                // Scale from row 2 so that blue comes out at 192; red and green are then solved
                // from rows 0 and 1.
                temp = defaultgain / (temp2[2, 0] * targetXCoord / targetYCoord + temp2[2, 1] + temp2[2, 2] * ((1 - targetXCoord - targetYCoord) / (targetYCoord)));
                try
                {
                    R = Convert.ToInt32((temp2[0, 0] * targetXCoord / targetYCoord + temp2[0, 1] + temp2[0, 2] * ((1 - targetXCoord - targetYCoord) / (targetYCoord))) * temp);
                }
                catch (OverflowException)
                {
                    R = G = B = defaultgain;
                    GapX = 0.0003;
                    GapY = 0.0006;
                    ExitMode();
                    return false;
                }
                if (R > 254 || R < 0)
                    R = 128;
                returnString = (string)CommonObject.Instance.DriverInterface.SendEvent(EventTarget.Target_Display, EventCommandType.CMD_SetValue, FeatureList.FEATURE_RED_GAIN, Convert.ToString(R), null);
                if (returnString != null)
                {
                    returnString.ToUpper();
                }
                else
                {
                    R = G = B = defaultgain;
                    GapX = 0.0003;
                    GapY = 0.0006;
                    return false;
                }
                if (returnString.Contains(CommonControlCommand.RESULT_NG))
                {
                    R = G = B = defaultgain;
                    GapX = 0.0003;
                    GapY = 0.0006;
                    return false;
                }
                // Green uses row 1 with the same scale factor and the same 128 substitution for
                // values outside 0..254.
                G = Convert.ToInt32((temp2[1, 0] * targetXCoord / targetYCoord + temp2[1, 1] + temp2[1, 2] * ((1 - targetXCoord - targetYCoord) / (targetYCoord))) * temp);
                if (G > 254 || G < 0)
                    G = 128;
                returnString = (string)CommonObject.Instance.DriverInterface.SendEvent(EventTarget.Target_Display, EventCommandType.CMD_SetValue, FeatureList.FEATURE_GREEN_GAIN, Convert.ToString(G), null);
                if (returnString != null)
                {
                    returnString.ToUpper();
                }
                else
                {
                    R = G = B = defaultgain;
                    GapX = 0.0003;
                    GapY = 0.0006;
                    return false;
                }
                if (returnString.Contains(CommonControlCommand.RESULT_NG))
                {
                    R = G = B = defaultgain;
                    GapX = 0.0003;
                    GapY = 0.0006;
                    return false;
                }
                // Blue is the fixed channel here and is reported at 192.
                B = 192;
                // GapX comes from the red-lowered reading's x shift and GapY from the
                // green-lowered reading's y shift, each per single gain step.
                GapX = Math.Abs((R_X / (R_X + R_Y + R_Z)) - (G_X / (G_X + G_Y + G_Z))) / 20;
                GapY = Math.Abs((R_Y / (R_X + R_Y + R_Z)) - (B_Y / (B_X + B_Y + B_Z))) / 20;
                CommonObject.Instance.PanelCalibration.UpdateProgress();
                CommonObject.Instance.PanelDuplication.UpdateProgress();
                return true;
            }

            // Any other FixedGain value, StringTable.REDGAIN included, sends nothing and returns
            // false with the default outputs. The branch tests above use string value equality.
            B = G = R = defaultgain;
            GapX = 0.0003;
            GapY = 0.0006;
            return false;
        }

        /// <summary>
        /// A closed-loop trim of the red and green gains toward the target. Each pass moves red by
        /// the x error, re-measures, moves green by the y error and re-measures. Step counts are
        /// the error divided by the current gap estimate, and each gap is re-estimated from the
        /// shift its last move produced. The loop returns true once both errors are within
        /// tolerance. It returns false on a send or measure failure, after more than 10 clamps, or
        /// at the pass limit. The gains sent are not passed back to the caller.
        /// </summary>
        public static bool SetTargetRGGain(int rGain, int gGain, ISensor sensor, float targetXCoord, float targetYCoord, double GapX, double GapY)
        {
            float X, Y, Z, oldtargetxcoord, oldtargetycoord, gaptargetxcoord, gaptargetycoord;
            int gapx, gapy, gainSteps;
            int xgaincount = 0;
            // This is the convergence tolerance for both x and y. It loosens to 0.0009 from the
            // twelfth pass on, and the pass limit applies 0.001.
            double accur = 0.0008;
            int counter = 0;
            int Ygain = 0;
            // Reading for the first pass; a failed reading returns false before anything is sent.
            if (GetCurrentXYCoord(sensor, out X, out Y) == false)
                return false;
            while (true)
            {
                // Xgain Processing
                oldtargetxcoord = X; oldtargetycoord = Y;
                // A positive error means x is above target, and red is lowered below. Zero counts
                // as below, but a zero error is within tolerance and moves nothing.
                gaptargetxcoord = X - targetXCoord;
                if (gaptargetxcoord > 0)
                    gapx = 1;
                else
                    gapx = -1;
                // With a gap estimate under 0.0001 per step, a fixed step of 2 replaces the
                // division unless x is already within tolerance; this also covers a gap of 0.
                // Otherwise the step count is the error over the gap, rounded half up: 0.0045 /
                // 0.001 + 0.5 = 5.
                if (Math.Abs(GapX) < 0.0001)
                {
                    if (Math.Abs(gaptargetxcoord) < accur)
                        gainSteps = 0;
                    else
                        gainSteps = 2;
                }
                else
                    gainSteps = (int)((Math.Abs(gaptargetxcoord) / GapX) + 0.5);
                // Within tolerance the gain stays put for this half-pass, even if gainSteps is
                // nonzero.
                if (Math.Abs(gaptargetxcoord) < accur)
                { }
                else
                {
                    if (gapx == 1)
                        rGain = rGain - gainSteps;
                    else
                        rGain = rGain + gainSteps;
                }

                // Out-of-range gains are clamped to 0..254. Each clamp, on either channel, counts
                // toward the limit checked after the green send.
                if (rGain < 0)
                {
                    rGain = 0;
                    xgaincount++;
                }
                else if (rGain > 254)
                {
                    rGain = 254;
                    xgaincount++;
                }

                string returnString = (string)CommonObject.Instance.DriverInterface.SendEvent(EventTarget.Target_Display, EventCommandType.CMD_SetValue, FeatureList.FEATURE_RED_GAIN, Convert.ToString(rGain), null);
                if (returnString != null)
                    returnString.ToUpper();
                else
                    return false;
                if (returnString.Contains(CommonControlCommand.RESULT_NG))
                    return false;

                // A 250 ms pause separates each gain command from the reading that follows.
                Thread.Sleep(250);

                if (GetCurrentXYCoord(sensor, out X, out Y) == false)
                    return false;

                // The gap estimate becomes the observed x shift per step. Example: 5 steps moved x
                // from 0.2875 to 0.2840, so GapX becomes 0.0035 / 5 = 0.0007 for the next pass.
                // With zero steps, the previous estimate is kept.
                if (gainSteps != 0)
                    GapX = Math.Abs(oldtargetxcoord - X) / gainSteps;

                // Ygain Processing
                oldtargetxcoord = X; oldtargetycoord = Y;
                // Checking here, between the two halves, lets a red move alone finish the run
                // without touching green.
                if (Math.Abs(X - targetXCoord) < accur && Math.Abs(Y - targetYCoord) < accur)
                    return true;
                // The y half mirrors the x half with green and GapY: y above target lowers green,
                // and y below raises it.
                gaptargetycoord = Y - targetYCoord;
                if (gaptargetycoord > 0)
                    gapy = 1;
                else
                    gapy = -1;
                if (Math.Abs(GapY) < 0.0001)
                {
                    if (Math.Abs(gaptargetycoord) < accur)
                        gainSteps = 0;
                    else
                        gainSteps = 2;
                }
                else
                    gainSteps = (int)((Math.Abs(gaptargetycoord) / GapY) + 0.5);
                if (Math.Abs(gaptargetycoord) < accur)
                { }
                else
                {
                    if (gapy == 1)
                        gGain = gGain - gainSteps;
                    else
                        gGain = gGain + gainSteps;
                }

                if (gGain < 0)
                {
                    gGain = 0;
                    xgaincount++;
                }
                else if (gGain > 254)
                {
                    gGain = 254;
                    xgaincount++;
                }
                returnString = (string)CommonObject.Instance.DriverInterface.SendEvent(EventTarget.Target_Display, EventCommandType.CMD_SetValue, FeatureList.FEATURE_GREEN_GAIN, Convert.ToString(gGain), null);
                if (returnString != null)
                    returnString.ToUpper();
                else
                    return false;
                if (returnString.Contains(CommonControlCommand.RESULT_NG))
                    return false;
                // More than 10 clamps across red and green ends the run with false; the count is
                // tested after the green send of each pass.
                if (xgaincount > 10)
                    return false;
                Thread.Sleep(250);
                // This reading uses the overload that also computes CT; only x and y feed the
                // checks below.
                if (GetCurrentXYCoord(sensor, out X, out Y, out Ygain) == false)
                    return false;

                // GapY becomes the observed y shift per green step, in the same way as GapX after
                // the red move.
                if (gainSteps != 0)
                    GapY = Math.Abs(oldtargetycoord - Y) / gainSteps;

                if (Math.Abs(X - targetXCoord) < accur && Math.Abs(Y - targetYCoord) < accur)
                    return true;

                // Pass limit: on the 22nd pass, with counter at 21, a looser 0.001 test decides
                // the result instead of another pass.
                if (counter > 20)
                {
                    if (Math.Abs(X - targetXCoord) < 0.001 && Math.Abs(Y - targetYCoord) < 0.001)
                        return true;
                    else
                        return false;
                }
                // Progress advances once per pass that neither converged nor hit the limit.
                CommonObject.Instance.PanelCalibration.UpdateProgress();
                CommonObject.Instance.PanelDuplication.UpdateProgress();
                if (counter == 10)
                    accur = 0.0009;
                counter++;
            }

        }

        /// <summary>
        /// The same closed loop as SetTargetRGGain, but it corrects y first with blue and then x
        /// with red. Blue moves opposite to green there: y above target raises blue. Limits,
        /// tolerances, clamps and pauses are the same, and the gains sent are not passed back to
        /// the caller.
        /// </summary>
        public static bool SetTargetRBGain(int rGain, int bGain, ISensor sensor, float targetXCoord, float targetYCoord, double GapX, double GapY)
        {
            float X, Y, Z, oldtargetxcoord, oldtargetycoord, gaptargetxcoord, gaptargetycoord;
            int gapx, gapy;
            int gainSteps = 0;
            int xgaincount = 0;
            double accur = 0.0008;
            int counter = 0;
            int Ygain = 0;
            if (GetCurrentXYCoord(sensor, out X, out Y) == false)
                return false;
            while (true)
            {
                // Ygain Processing
                oldtargetxcoord = X; oldtargetycoord = Y;
                // The y error drives blue here, with GapY setting the step count.
                gaptargetycoord = Y - targetYCoord;
                if (gaptargetycoord > 0)
                    gapy = 1;
                else
                    gapy = -1;
                if (Math.Abs(GapY) < 0.0001)
                {
                    if (Math.Abs(gaptargetycoord) < accur)
                        gainSteps = 0;
                    else
                        gainSteps = 2;
                }
                else
                    gainSteps = (int)((Math.Abs(gaptargetycoord) / GapY) + 0.5);
                if (Math.Abs(gaptargetycoord) < accur)
                { }
                else
                {
                    // y above target raises blue, and y below lowers it.
                    if (gapy == 1)
                        bGain = bGain + gainSteps;
                    else
                        bGain = bGain - gainSteps;
                }

                if (bGain < 0)
                {
                    bGain = 0;
                    xgaincount++;
                }
                else if (bGain > 254)
                {
                    bGain = 254;
                    xgaincount++;
                }
                string returnString = (string)CommonObject.Instance.DriverInterface.SendEvent(EventTarget.Target_Display, EventCommandType.CMD_SetValue, FeatureList.FEATURE_BLUE_GAIN, Convert.ToString(bGain), null);
                if (returnString != null)
                    returnString.ToUpper();
                else
                    return false;
                if (returnString.Contains(CommonControlCommand.RESULT_NG))
                    return false;

                Thread.Sleep(250);

                if (GetCurrentXYCoord(sensor, out X, out Y) == false)
                    return false;

                // GapY here becomes the observed y shift per blue step.
                if (gainSteps != 0)
                    GapY = Math.Abs(oldtargetycoord - Y) / gainSteps;

                // Xgain Processing
                oldtargetxcoord = X; oldtargetycoord = Y;
                // Early exit after the blue move if both coordinates are already within tolerance.
                if (Math.Abs(X - targetXCoord) < accur && Math.Abs(Y - targetYCoord) < accur)
                    return true;
                // The x error drives red with GapX; x above target lowers red, as in
                // SetTargetRGGain.
                gaptargetxcoord = X - targetXCoord;
                if (gaptargetxcoord > 0)
                    gapx = 1;
                else
                    gapx = -1;
                if (Math.Abs(GapX) < 0.0001)
                {
                    if (Math.Abs(gaptargetxcoord) < accur)
                        gainSteps = 0;
                    else
                        gainSteps = 2;
                }
                else
                    gainSteps = (int)((Math.Abs(gaptargetxcoord) / GapX) + 0.5);
                if (Math.Abs(gaptargetxcoord) < accur)
                { }
                else
                {
                    if (gapx == 1)
                        rGain = rGain - gainSteps;
                    else
                        rGain = rGain + gainSteps;
                }

                if (rGain < 0)
                {
                    rGain = 0;
                    xgaincount++;
                }
                else if (rGain > 254)
                {
                    rGain = 254;
                    xgaincount++;
                }
                returnString = (string)CommonObject.Instance.DriverInterface.SendEvent(EventTarget.Target_Display, EventCommandType.CMD_SetValue, FeatureList.FEATURE_RED_GAIN, Convert.ToString(rGain), null);
                if (returnString != null)
                    returnString.ToUpper();
                else
                    return false;
                if (returnString.Contains(CommonControlCommand.RESULT_NG))
                    return false;
                // The clamp limit, counted over blue and red together, is checked after the red
                // send of each pass.
                if (xgaincount > 10)
                    return false;
                Thread.Sleep(250);
                if (GetCurrentXYCoord(sensor, out X, out Y, out Ygain) == false)
                    return false;
                if (gainSteps != 0)
                    GapX = Math.Abs(oldtargetxcoord - X) / gainSteps;
                if (Math.Abs(X - targetXCoord) < accur && Math.Abs(Y - targetYCoord) < accur)
                    return true;

                // The same 22nd-pass limit with the 0.001 test as in SetTargetRGGain.
                if (counter > 20)
                {
                    if (Math.Abs(X - targetXCoord) < 0.001 && Math.Abs(Y - targetYCoord) < 0.001)
                        return true;
                    else
                        return false;
                }
                CommonObject.Instance.PanelCalibration.UpdateProgress();
                CommonObject.Instance.PanelDuplication.UpdateProgress();
                if (counter == 10)
                    accur = 0.0009;
                counter++;
            }
        }

        /// <summary>
        /// The same closed loop again, with x corrected by blue first and y by green second. x
        /// above target raises blue, and y above target lowers green. Limits, tolerances and pauses
        /// match the other two loops.
        /// </summary>
        public static bool SetTargetBGGain(int bGain, int gGain, ISensor sensor, float targetXCoord, float targetYCoord, double GapX, double GapY)
        {
            float X, Y, Z, oldtargetxcoord, oldtargetycoord, gaptargetxcoord, gaptargetycoord;
            int gapx, gapy;
            int gainSteps = 0;
            int xgaincount = 0;
            double accur = 0.0008;
            // Doubling GapX on entry halves the first blue step count. Example: GapX 0.0003
            // becomes 0.0006, so an x error of 0.003 gives (int)(5 + 0.5) = 5 steps instead of 10.
            // Later passes replace GapX with the measured shift per step.
            GapX *= 2;
            int counter = 0;
            int Ygain = 0;
            if (GetCurrentXYCoord(sensor, out X, out Y) == false)
                return false;
            while (true)
            {
                // Xgain Processing
                oldtargetxcoord = X; oldtargetycoord = Y;
                gaptargetxcoord = X - targetXCoord;
                if (gaptargetxcoord > 0)
                    gapx = 1;
                else
                    gapx = -1;
                if (Math.Abs(GapX) < 0.0001)
                {
                    if (Math.Abs(gaptargetxcoord) < accur)
                        gainSteps = 0;
                    else
                        gainSteps = 2;
                }
                else
                    gainSteps = (int)((Math.Abs(gaptargetxcoord) / GapX) + 0.5);
                if (Math.Abs(gaptargetxcoord) < accur)
                { }
                else
                {
                    // x above target raises blue, and x below lowers it.
                    if (gapx == 1)
                        bGain = bGain + gainSteps;
                    else
                        bGain = bGain - gainSteps;
                }

                if (bGain < 0)
                {
                    bGain = 0;
                    xgaincount++;
                }
                else if (bGain > 254)
                {
                    bGain = 254;
                    xgaincount++;
                }
                string returnString = (string)CommonObject.Instance.DriverInterface.SendEvent(EventTarget.Target_Display, EventCommandType.CMD_SetValue, FeatureList.FEATURE_BLUE_GAIN, Convert.ToString(bGain), null);
                if (returnString != null)
                    returnString.ToUpper();
                else
                    return false;
                if (returnString.Contains(CommonControlCommand.RESULT_NG))
                    return false;

                Thread.Sleep(250);

                if (GetCurrentXYCoord(sensor, out X, out Y) == false)
                    return false;

                // GapX here becomes the observed x shift per blue step, so from the second pass on
                // the doubling no longer applies.
                if (gainSteps != 0)
                    GapX = Math.Abs(oldtargetxcoord - X) / gainSteps;

                // Ygain Processing
                oldtargetxcoord = X; oldtargetycoord = Y;
                if (Math.Abs(X - targetXCoord) < accur && Math.Abs(Y - targetYCoord) < accur)
                    return true;
                gaptargetycoord = Y - targetYCoord;
                if (gaptargetycoord > 0)
                    gapy = 1;
                else
                    gapy = -1;
                if (Math.Abs(GapY) < 0.0001)
                {
                    if (Math.Abs(gaptargetycoord) < accur)
                        gainSteps = 0;
                    else
                        gainSteps = 2;
                }
                else
                    gainSteps = (int)((Math.Abs(gaptargetycoord) / GapY) + 0.5);
                if (Math.Abs(gaptargetycoord) < accur)
                { }
                else
                {
                    // y above target lowers green, and y below raises it.
                    if (gapy == 1)
                        gGain = gGain - gainSteps;
                    else
                        gGain = gGain + gainSteps;
                }

                if (gGain < 0)
                {
                    gGain = 0;
                    xgaincount++;
                }
                else if (gGain > 254)
                {
                    gGain = 254;
                    xgaincount++;
                }
                returnString = (string)CommonObject.Instance.DriverInterface.SendEvent(EventTarget.Target_Display, EventCommandType.CMD_SetValue, FeatureList.FEATURE_GREEN_GAIN, Convert.ToString(gGain), null);
                if (returnString != null)
                    returnString.ToUpper();
                else
                    return false;
                if (returnString.Contains(CommonControlCommand.RESULT_NG))
                    return false;
                // The clamp limit, counted over blue and green together, is checked after the
                // green send of each pass.
                if (xgaincount > 10)
                    return false;
                Thread.Sleep(250);
                if (GetCurrentXYCoord(sensor, out X, out Y, out Ygain) == false)
                    return false;
                if (gainSteps != 0)
                    GapY = Math.Abs(oldtargetycoord - Y) / gainSteps;
                if (Math.Abs(X - targetXCoord) < accur && Math.Abs(Y - targetYCoord) < accur)
                    return true;

                // The same 22nd-pass limit with the 0.001 test as in the other two loops.
                if (counter > 20)
                {
                    if (Math.Abs(X - targetXCoord) < 0.001 && Math.Abs(Y - targetYCoord) < 0.001)
                        return true;
                    else
                        return false;
                }
                CommonObject.Instance.PanelCalibration.UpdateProgress();
                CommonObject.Instance.PanelDuplication.UpdateProgress();
                if (counter == 10)
                    accur = 0.0009;
                counter++;
            }
        }
        #endregion
    }
}
