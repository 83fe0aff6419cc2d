/*
 * Reads and adjusts one display's red, green and blue gain and offset, backlight and contrast
 * through CommonObject.Instance.DriverInterface. Each setting has a combo box whose item index
 * equals its value, a slider and one-step buttons. Sliders and buttons only move the combo box's
 * SelectedIndex; the SelectionChanged handlers send CMD_SetValue and bring the slider back into
 * line. bStartupInitialization holds back those sends while btnRead_Click loads device values, and
 * isMouseLDown holds them back during a slider drag until PreviewMouseUp sends once. Colour
 * swatches store per-channel weights that the circle gain buttons use to step two gains together.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Threading;
using SuperSign_WB.Helper;

namespace SuperSign_WB.ControlPanel
{
    /// <summary>
    /// PanelColorValue.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PanelColorValue : UserControl
    {
        /// <summary>
        /// Application main window, cached in the constructor. It owns the popups shown by the
        /// device checks, and its BackPanel is made visible while one of those popups is open.
        /// </summary>
        MainWindow f_parent;
        
        string[] colorStringFormat = {"D3","D3","D2"} ;
        /// <summary>
        /// True only while btnRead_Click pushes values read from the device into the controls.
        /// Every SelectionChanged handler checks it, so a value being loaded is not written
        /// straight back; btnRead_Click clears it on each of its exits.
        /// </summary>
        bool bStartupInitialization;
        /// <summary>
        /// Set when a mouse press on a slider begins and cleared on release. While it is set, the
        /// SelectionChanged handlers update the controls but skip the device write, so a drag
        /// through many values sends only the last one, from PreviewMouseUp.
        /// </summary>
        bool isMouseLDown;

        /// <summary>
        /// Weights from 0 to 4 taken from the chosen swatch: circle_x for red gain, circle_y for
        /// green gain, circle_rowcount for blue gain. All three at zero means no swatch has been
        /// chosen, and the circle gain buttons then do nothing.
        /// </summary>
        int circle_x;
        int circle_y;
        int circle_rowcount;

        /// <summary>
        /// Carried remainders, each from 0 to 3, for red (r), blue (b) and green (add). A circle
        /// gain press adds a channel's weight, steps that gain by the quotient over 4 and keeps the
        /// remainder, so weights below 4 build up across presses. btnRead_Click resets them;
        /// choosing a swatch does not.
        /// </summary>
        int r;
        int b;
        int add;

        public PanelColorValue()
        {
            f_parent = Application.Current.MainWindow as MainWindow;

			InitializeComponent();

            // Registers this instance in the shared CommonObject singleton so other code can reach
            // the panel; a later instance replaces an earlier one there.
            CommonObject.Instance.PanelColorValue = this;
        }

        /// <summary>
        /// Fills each value box once (Loaded is raised each time the panel is shown) with the
        /// values 0 to its maximum as text, so an item's index is its value, and gives its slider
        /// the same maximum: 254 for gains and offsets, KEY_LEVEL100 for backlight and contrast.
        /// </summary>
        private void Grc_ColorValue_Loaded(object sender, RoutedEventArgs e)
        {
            if (cbxRedGain.Items.Count > 0) return;
            ComboBox[] boxes = { cbxRedGain, cbxGreenGain, cbxBlueGain, cbxRedOffset, cbxGreenOffset, cbxBlueOffset, cbxBacklight, cbxContrast };
            Slider[] sliders = { trbRedGain, trbGreenGain, trbBlueGain, trbRedOffset, trbGreenOffset, trbBlueOffset, trbBacklight, trbContrast };
            for (int i = 0; i < boxes.Length; i++)
            {
                int maximum = boxes[i] == cbxBacklight || boxes[i] == cbxContrast ? int.Parse(StringTable.KEY_LEVEL100) : 254;
                // A gain box receives the texts "0" to "254", 255 items in all, so item 200 reads
                // "200" and a SelectedIndex of 200 is the value 200 that the handlers send to the
                // device.
                for (int value = 0; value <= maximum; value++) boxes[i].Items.Add(value.ToString());
                sliders[i].Maximum = maximum;
            }
        }

        /// <summary>
        /// Returns true and shows a modal notice when an operation cannot run: the selection must
        /// hold exactly one device and the device list at least one. Callers return at once on
        /// true. The Interlocked.CompareExchange calls pass null as both value and comparand, so
        /// they never change the field and only read its current reference with a memory barrier.
        /// </summary>
        private bool chkNoDevice()
        {
            if (Interlocked.CompareExchange(ref CommonObject.Instance.SelectedDeviceList,null,null).Count != 1
                || Interlocked.CompareExchange(ref CommonObject.Instance.DeviceList, null, null).Count < 1)
            {
                // Only the cancel button stays visible, relabelled as OK and moved, which turns
                // the dialog into a one-button notice.
                PopupUI.DetailPopup popup = new PopupUI.DetailPopup();
                popup.Title.Content = (string)this.FindResource("lblAutoColor");
				popup.TextBlock.Text = (string)this.FindResource("Poweron_CheckSetting");
                popup.BtnCancel.Content = (string)this.FindResource("btnOK");
                popup.BtnCancel.Margin = new Thickness(138, 106, 0, 0);
                popup.BtnOK.Visibility = Visibility.Hidden;
                popup.Owner = f_parent;
                // The main window's BackPanel covers it while ShowDialog blocks, and is hidden
                // again once the popup closes.
                f_parent.BackPanel.Visibility = Visibility.Visible;
                popup.ShowDialog();
                f_parent.BackPanel.Visibility = Visibility.Hidden;

                return true;
            }

            return false;
        }

        /// <summary>
        /// A looser check used by every SelectionChanged handler: at least one selected device and
        /// at least one listed device. When it fails, the notice appears on each selection change,
        /// including changes driven by sliders and step buttons, and the device write is skipped.
        /// </summary>
        private bool chkNoFunction()
        {
			if (Interlocked.CompareExchange(ref CommonObject.Instance.SelectedDeviceList, null, null).Count < 1
                || Interlocked.CompareExchange(ref CommonObject.Instance.DeviceList, null, null).Count < 1)
            {
                PopupUI.DetailPopup popup = new PopupUI.DetailPopup();
				popup.Title.Content = (string)this.FindResource("FUNCTION_DISABLE_TITLE");
				popup.TextBlock.Text = (string)this.FindResource("FUNCTION_DISABLE");
                popup.BtnCancel.Content = (string)this.FindResource("btnOK");
                popup.BtnCancel.Margin = new Thickness(138, 106, 0, 0);
                popup.BtnOK.Visibility = Visibility.Hidden;
                popup.Owner = f_parent;
                f_parent.BackPanel.Visibility = Visibility.Visible;
                popup.ShowDialog();
                f_parent.BackPanel.Visibility = Visibility.Hidden;

                return true;
            }

            return false;
        }

        /// <summary>
        /// Enables or disables every step button, combo box and slider at once. btnRead_Click
        /// disables them all after a failed read, and enables them all before narrowing each group
        /// to what the device returned.
        /// </summary>
        void RGB_Enable(bool enable) {

            //Gain
            this.Btn_Rgain_minus1.IsEnabled = enable;
            this.Btn_Rgain_plus1.IsEnabled = enable;

            this.Btn_Ggain_minus1.IsEnabled = enable;
            this.Btn_Ggain_plus1.IsEnabled = enable;

            this.Btn_Bgain_minus1.IsEnabled = enable;
            this.Btn_Bgain_plus1.IsEnabled = enable;

            this.Btn_Circle_Gain_Plus.IsEnabled = enable;
            this.Btn_Circle_Gain_Minus.IsEnabled = enable;

            //Offset
            this.Btn_ROffset_minus1.IsEnabled = enable;
            this.Btn_ROffset_plus1.IsEnabled = enable;

            this.Btn_GOffset_minus1.IsEnabled = enable;
            this.Btn_GOffset_plus1.IsEnabled = enable;

            this.Btn_BOffset_minus1.IsEnabled = enable;
            this.Btn_BOffset_plus1.IsEnabled = enable;

            //BackLight
            this.Btn_Backlight_minus1.IsEnabled = enable;
            this.Btn_Backlight_plus1.IsEnabled = enable;

            //Contrast
            this.Btn_Contrast_plus1.IsEnabled = enable;
            this.Btn_Contrast_minus1.IsEnabled = enable;

            
            this.cbxRedGain.IsEnabled = enable;
            this.cbxGreenGain.IsEnabled = enable;
            this.cbxBlueGain.IsEnabled = enable;

            this.cbxRedOffset.IsEnabled = enable;
            this.cbxGreenOffset.IsEnabled = enable;
            this.cbxBlueOffset.IsEnabled = enable;

            this.cbxBacklight.IsEnabled = enable;
            this.cbxContrast.IsEnabled = enable;

            this.trbRedGain.IsEnabled = enable;
            this.trbGreenGain.IsEnabled = enable;
            this.trbBlueGain.IsEnabled = enable;
            this.trbRedOffset.IsEnabled = enable;
            this.trbGreenOffset.IsEnabled = enable;
            this.trbBlueOffset.IsEnabled = enable;
            this.trbBacklight.IsEnabled = enable;
            this.trbContrast.IsEnabled = enable;

            //Circle
            this.Btn_Circle_Gain_Plus.IsEnabled = enable;
            this.Btn_Circle_Gain_Minus.IsEnabled = enable;
        
        }
        /// <summary>
        /// Loads the device's current values in three stages: gains, then offsets, then backlight
        /// and contrast. It stops with every control disabled at the first stage whose read fails,
        /// and it needs exactly one selected device.
        /// </summary>
        private void btnRead_Click(object sender, RoutedEventArgs e)
        {
            if (chkNoDevice())
            {
                return;
            }

            // Raised for the whole load, so the selection changes caused below do not send values
            // back to the device.
            bStartupInitialization = true;
            // Clears the swatch weights and their remainders and paints the chosen colour white,
            // so the circle gain buttons stay inert until a swatch is picked again.
            circle_x = 0;
            circle_y = 0;
            circle_rowcount = 0;
            r = 0;
            add = 0;
            b = 0;
            // ScA, ScR, ScG and ScB of 1 give opaque white.
            SolidColorBrush sb = new SolidColorBrush(new Color() { ScA = 1, ScR = 1, ScG = 1, ScB = 1 });
            Img_Chosen_Color.Fill = sb;
            string outR_Gain, outG_Gain, outB_Gain;
            // A false result means at least one gain reply was null; every control is disabled and
            // the method leaves without touching the boxes.
            if (!ReadRGBGain(out outR_Gain, out outG_Gain, out outB_Gain))
            {
                RGB_Enable(false);
                bStartupInitialization = false;
                return;
            }
            RGB_Enable(true);
            // An empty reply disables only this channel's step buttons. The slider is moved first,
            // but its ValueChanged handler copies into the combo box only once the box already has
            // a selection, so on a first load the Text assignment below is what selects the item.
            if (outR_Gain != String.Empty)
            {
                // Convert.ToInt16 expects a decimal number, so "128" gives 128; a reply that is
                // not a number throws here.
                trbRedGain.Value = Convert.ToInt16(outR_Gain);

                Btn_Rgain_minus1.IsEnabled = true;
                Btn_Rgain_plus1.IsEnabled = true;
                
            }
            else
            {
                this.Btn_Rgain_minus1.IsEnabled = false;
                this.Btn_Rgain_plus1.IsEnabled = false;
            }
            // Setting Text selects the item whose text matches, which raises SelectionChanged.
            // With bStartupInitialization set, that only updates the slider's and RtgRedGain's
            // enabled state and the circle label.
            this.cbxRedGain.Text = outR_Gain;

            if (outG_Gain != String.Empty)
            {
                trbGreenGain.Value = Convert.ToInt16(outG_Gain);

                Btn_Ggain_minus1.IsEnabled = true;
                Btn_Ggain_plus1.IsEnabled = true;
            }
            else
            {
                this.Btn_Ggain_minus1.IsEnabled = false;
                this.Btn_Ggain_plus1.IsEnabled = false;
            }
            this.cbxGreenGain.Text = outG_Gain;

            if (outB_Gain != String.Empty)
            {
                trbBlueGain.Value = Convert.ToInt16(outB_Gain);

                Btn_Bgain_minus1.IsEnabled = true;
                Btn_Bgain_plus1.IsEnabled = true;
            }
            else
            {
                this.Btn_Bgain_minus1.IsEnabled = false;
                this.Btn_Bgain_plus1.IsEnabled = false;
            }
            this.cbxBlueGain.Text = outB_Gain;

            // The circle gain buttons may move any two gains, so they are enabled only when all
            // three gains were read.
            if (outR_Gain != String.Empty && outG_Gain != String.Empty && outB_Gain != String.Empty)
            {
                Btn_Circle_Gain_Plus.IsEnabled = true;
                Btn_Circle_Gain_Minus.IsEnabled = true;
            }
            else
            {
                Btn_Circle_Gain_Plus.IsEnabled = false;
                Btn_Circle_Gain_Minus.IsEnabled = false;
            }

            string outR_Offset, outG_Offset, outB_Offset;

            // A failure here leaves the gains already shown but disables every control, including
            // the gain controls just enabled.
            if (!ReadRGBOffset(out outR_Offset, out outG_Offset, out outB_Offset))
            {
                RGB_Enable(false);
                bStartupInitialization = false;
                return;
            }
            RGB_Enable(true);

            // Offsets use the opposite order: Text selects the item first, and the slider is then
            // set from the resulting index, which is -1 when no item matches the reply.
            this.cbxRedOffset.Text = outR_Offset;
            if (outR_Offset != String.Empty)
            {
                trbRedOffset.Value = this.cbxRedOffset.SelectedIndex;

                Btn_ROffset_minus1.IsEnabled = true;
                Btn_ROffset_plus1.IsEnabled = true;
            }
            else
            {
                Btn_ROffset_minus1.IsEnabled = false;
                Btn_ROffset_plus1.IsEnabled = false;
            }

            this.cbxGreenOffset.Text = outG_Offset;
            if (outG_Offset != String.Empty)
            {
                trbGreenOffset.Value = this.cbxGreenOffset.SelectedIndex;

                Btn_GOffset_minus1.IsEnabled = true;
                Btn_GOffset_plus1.IsEnabled = true;
            }
            else
            {
                Btn_GOffset_minus1.IsEnabled = false;
                Btn_GOffset_plus1.IsEnabled = false;
            }

            this.cbxBlueOffset.Text = outB_Offset;
            if (outB_Offset != String.Empty)
            {
                trbBlueOffset.Value = this.cbxBlueOffset.SelectedIndex;

                Btn_BOffset_minus1.IsEnabled = true;
                Btn_BOffset_plus1.IsEnabled = true;
            }
            else
            {
                Btn_BOffset_minus1.IsEnabled = false;
                Btn_BOffset_plus1.IsEnabled = false;
            }

            string outBackLight, outContrast;
            // Backlight and contrast are read last; a failure here again disables everything, even
            // though gains and offsets are already on screen.
            if (!ReadPanelData(out outBackLight, out outContrast))
            {
                RGB_Enable(false);
                bStartupInitialization = false;
                return;
            }
            RGB_Enable(true);



            if (outBackLight != null)
            {
                this.cbxBacklight.IsEnabled = true;
                this.cbxContrast.IsEnabled = true;


                // Backlight and contrast are loaded like the offsets, with the slider taking the
                // index selected by the matching text.
                this.cbxBacklight.Text = outBackLight;
                trbBacklight.Value = this.cbxBacklight.SelectedIndex;

                this.cbxContrast.Text = outContrast;
                trbContrast.Value = this.cbxContrast.SelectedIndex;

                Btn_Backlight_minus1.IsEnabled = true;
                Btn_Backlight_plus1.IsEnabled = true;
                Btn_Contrast_plus1.IsEnabled = true;
                Btn_Contrast_minus1.IsEnabled = true;
            }
            else
            {
                this.cbxBacklight.IsEnabled = false;
                this.cbxContrast.IsEnabled = false;

                Btn_Backlight_minus1.IsEnabled = false;
                Btn_Backlight_plus1.IsEnabled = false;
                Btn_Contrast_plus1.IsEnabled = false;
                Btn_Contrast_minus1.IsEnabled = false;
            }
            // Cleared only after all stages have finished, so every selection change above ran in
            // load mode.
            bStartupInitialization = false;
        }

        /// <summary>
        /// Queries red, green and blue gain, in that order, with CMD_GetValue on the display
        /// target, and returns the replies as strings. All three outputs start empty. A null reply
        /// ends the method with false, so channels after it stay empty while earlier ones keep
        /// their replies. Example: red "120" and green null give ("120", "", "") and false, and
        /// blue is never queried.
        /// </summary>
        public bool ReadRGBGain(out string r_Gain, out string g_Gain, out string b_Gain)
        {
            r_Gain = g_Gain = b_Gain = "";

            string result = (string)CommonObject.Instance.DriverInterface.SendEvent(
                SELSALIO.Driver.IPlugIn.EventTarget.Target_Display,
                SELSALIO.Driver.IPlugIn.EventCommandType.CMD_GetValue,
                FeatureList.FEATURE_RED_GAIN);

            if (result != null)
            {
                r_Gain = result;
            }
            else
            {
                return false;
            }

            result = (string)CommonObject.Instance.DriverInterface.SendEvent(
                SELSALIO.Driver.IPlugIn.EventTarget.Target_Display,
                SELSALIO.Driver.IPlugIn.EventCommandType.CMD_GetValue,
                FeatureList.FEATURE_GREEN_GAIN);

            if (result != null)
            {
                g_Gain = result;
            }
            else
            {
                return false;
            }

            result = (string)CommonObject.Instance.DriverInterface.SendEvent(
                SELSALIO.Driver.IPlugIn.EventTarget.Target_Display,
                SELSALIO.Driver.IPlugIn.EventCommandType.CMD_GetValue,
                FeatureList.FEATURE_BLUE_GAIN);
            if (result != null)
            {
                b_Gain = result;
            }
            else
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// Follows the same pattern as ReadRGBGain for the three offset features: replies are taken
        /// in red, green, blue order, and the first null one returns false.
        /// </summary>
        public bool ReadRGBOffset(out string r_Offset, out string g_Offset, out string b_Offset)
        {
            r_Offset = g_Offset = b_Offset = "";

            string result = (string)CommonObject.Instance.DriverInterface.SendEvent(
                SELSALIO.Driver.IPlugIn.EventTarget.Target_Display,
                SELSALIO.Driver.IPlugIn.EventCommandType.CMD_GetValue,
                FeatureList.FEATURE_RED_OFFSET);

            if (result != null)
            {
                r_Offset = result;
            }
            else
            {
                return false;
            }

            result = (string)CommonObject.Instance.DriverInterface.SendEvent(
                SELSALIO.Driver.IPlugIn.EventTarget.Target_Display,
                SELSALIO.Driver.IPlugIn.EventCommandType.CMD_GetValue,
                FeatureList.FEATURE_GREEN_OFFSET);

            if (result != null)
            {
                g_Offset = result;
            }
            else
            {
                return false;
            }

            result = (string)CommonObject.Instance.DriverInterface.SendEvent(
                SELSALIO.Driver.IPlugIn.EventTarget.Target_Display,
                SELSALIO.Driver.IPlugIn.EventCommandType.CMD_GetValue,
                FeatureList.FEATURE_BLUE_OFFSET);
            if (result != null)
            {
                b_Offset = result;
            }
            else
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// Reads backlight and then contrast the same way; a null backlight reply returns false
        /// without asking for contrast.
        /// </summary>
        public bool ReadPanelData(out string backLight, out string contrast)
        {
            backLight = contrast = "";

            string result = (string)CommonObject.Instance.DriverInterface.SendEvent(
                SELSALIO.Driver.IPlugIn.EventTarget.Target_Display,
                SELSALIO.Driver.IPlugIn.EventCommandType.CMD_GetValue,
                FeatureList.FEATURE_BACKLIGHT);

            if (result != null)
            {
                backLight = result;
            }
            else
            {
                return false;
            }

            result = (string)CommonObject.Instance.DriverInterface.SendEvent(
                SELSALIO.Driver.IPlugIn.EventTarget.Target_Display,
                SELSALIO.Driver.IPlugIn.EventCommandType.CMD_GetValue,
                FeatureList.FEATURE_CONTRAST);

            if (result != null)
            {
                contrast = result;
            }
            else
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Each swatch handler paints Img_Chosen_Color and sets the weights to the channel's byte
        /// divided by 64, with 255 counted as 4. Pure red gives (4, 0, 0), so the circle buttons
        /// step red on every press and never touch green.
        /// </summary>
        private void btnRed_Click(object sender, RoutedEventArgs e)
        {
            SolidColorBrush sb = new SolidColorBrush(new Color() { ScA = 1, R = 255, G = 0, B = 0 });
            Img_Chosen_Color.Fill = sb;

            circle_x = 4;
            circle_y = 0;
            circle_rowcount = 0;
        }

        private void btnRed1_Click(object sender, RoutedEventArgs e)
        {
            // Red with blue 64: weights (4, 0, 1), so blue steps once every four presses while red
            // steps on each press.
            SolidColorBrush sb = new SolidColorBrush(new Color() { ScA = 1, R = 255, G = 0, B = 64 });
            Img_Chosen_Color.Fill = sb;

            circle_x = 4;
            circle_y = 0;
            circle_rowcount = 1;
        }

        private void btnRed2_Click(object sender, RoutedEventArgs e)
        {
            SolidColorBrush sb = new SolidColorBrush(new Color() { ScA = 1, R = 255, G = 0, B = 128 });
            Img_Chosen_Color.Fill = sb;

            circle_x = 4;
            circle_y = 0;
            circle_rowcount = 2;
        }

        private void btnRed3_Click(object sender, RoutedEventArgs e)
        {
            SolidColorBrush sb = new SolidColorBrush(new Color() { ScA = 1, R = 255, G = 0, B = 192 });
            Img_Chosen_Color.Fill = sb;
            circle_x = 4;
            circle_y = 0;
            circle_rowcount = 3;
        }

        private void btnRed4_Click(object sender, RoutedEventArgs e)
        {
            SolidColorBrush sb = new SolidColorBrush(new Color() { ScA = 1, R = 255, G = 0, B = 255 });
            Img_Chosen_Color.Fill = sb;

            circle_x = 4;
            circle_y = 0;
            circle_rowcount = 4;
        }

        #region 15color(circle) picker
        /// <summary>
        /// Around the ring the same rule holds: R 192, G 0, B 255 gives circle_x 3, circle_y 0,
        /// circle_rowcount 4. Every swatch handler here leaves at least one weight at zero, and
        /// that zero decides which two gains the circle buttons move.
        /// </summary>
        private void btnBlue8_Click(object sender, RoutedEventArgs e)
        {
            SolidColorBrush sb = new SolidColorBrush(new Color() { ScA = 1, R = 192, G = 0, B = 255 });
            Img_Chosen_Color.Fill = sb;

            circle_x = 3;
            circle_y = 0;
            circle_rowcount = 4;
        }
        private void btnBlue7_Click(object sender, RoutedEventArgs e)
        {
            SolidColorBrush sb = new SolidColorBrush(new Color() { ScA = 1, R = 128, G = 0, B = 255 });
            Img_Chosen_Color.Fill = sb;

            circle_x = 2;
            circle_y = 0;
            circle_rowcount = 4;
        }
        private void btnBlue6_Click(object sender, RoutedEventArgs e)
        {
            SolidColorBrush sb = new SolidColorBrush(new Color() { ScA = 1, R = 64, G = 0, B = 255 });
            Img_Chosen_Color.Fill = sb;
            
            circle_x = 1;
            circle_y = 0;
            circle_rowcount = 4;
        }
        private void btnBlue5_Click(object sender, RoutedEventArgs e)
        {
            // Pure blue: only the blue weight is set, so circle presses move blue alone through
            // the branch for a zero red weight.
            SolidColorBrush sb = new SolidColorBrush(new Color() { ScA = 1, R = 0, G = 0, B = 255 });
            Img_Chosen_Color.Fill = sb;

            circle_x = 0;
            circle_y = 0;
            circle_rowcount = 4;
        }
        private void btnBlue4_Click(object sender, RoutedEventArgs e)
        {
            SolidColorBrush sb = new SolidColorBrush(new Color() { ScA = 1, R = 0, G = 64, B = 255 });
            Img_Chosen_Color.Fill = sb;

            circle_x = 0;
            circle_y = 1;
            circle_rowcount = 4;
        }
        private void btnBlue3_Click(object sender, RoutedEventArgs e)
        {
            SolidColorBrush sb = new SolidColorBrush(new Color() { ScA = 1, R = 0, G = 128, B = 255 });
            Img_Chosen_Color.Fill = sb;

            circle_x = 0;
            circle_y = 2;
            circle_rowcount = 4;
        }
        private void btnBlue2_Click(object sender, RoutedEventArgs e)
        {
            SolidColorBrush sb = new SolidColorBrush(new Color() { ScA = 1, R = 0, G = 192, B = 255 });
            Img_Chosen_Color.Fill = sb;

            circle_x = 0;
            circle_y = 3;
            circle_rowcount = 4;
        }
        private void btnBlue1_Click(object sender, RoutedEventArgs e)
        {
            // Cyan: green and blue both at weight 4, so each circle press moves both by one.
            SolidColorBrush sb = new SolidColorBrush(new Color() { ScA = 1, R = 0, G = 255, B = 255 });
            Img_Chosen_Color.Fill = sb;

            circle_x = 0;
            circle_y = 4;
            circle_rowcount = 4;
        }
        private void btnBlue0_Click(object sender, RoutedEventArgs e)
        {
            SolidColorBrush sb = new SolidColorBrush(new Color() { ScA = 1, R = 0, G = 255, B = 192 });
            Img_Chosen_Color.Fill = sb;

            circle_x = 0;
            circle_y = 4;
            circle_rowcount = 3;
        }

        private void btnBlue_Click(object sender, RoutedEventArgs e)
        {
            SolidColorBrush sb = new SolidColorBrush(new Color() { ScA = 1, R = 0, G = 255, B = 128 });
            Img_Chosen_Color.Fill = sb;

            circle_x = 0;
            circle_y = 4;
            circle_rowcount = 2;
        }

        private void btnBlue1_2_Click(object sender, RoutedEventArgs e)
        {
            SolidColorBrush sb = new SolidColorBrush(new Color() { ScA = 1, R = 0, G = 255, B = 64 });
            Img_Chosen_Color.Fill = sb;

            circle_x = 0;
            circle_y = 4;
            circle_rowcount = 1;
        }

        private void btnBlue3_3_Click(object sender, RoutedEventArgs e)
        {
            // Pure green: weights (0, 4, 0), so circle presses move green alone.
            SolidColorBrush sb = new SolidColorBrush(new Color() { ScA = 1, R = 0, G = 255, B = 0 });
            Img_Chosen_Color.Fill = sb;

            circle_x = 0;
            circle_y = 4;
            circle_rowcount = 0;
        }

        private void btnBlue2_2_Click(object sender, RoutedEventArgs e)
        {
            SolidColorBrush sb = new SolidColorBrush(new Color() { ScA = 1, R = 64, G = 255, B = 0 });
            Img_Chosen_Color.Fill = sb;

            circle_x = 1;
            circle_y = 4;
            circle_rowcount = 0;
        }

        private void btnBlue5_5_Click(object sender, RoutedEventArgs e)
        {
            SolidColorBrush sb = new SolidColorBrush(new Color() { ScA = 1, R = 128, G = 255, B = 0 });
            Img_Chosen_Color.Fill = sb;

            circle_x = 2;
            circle_y = 4;
            circle_rowcount = 0;
        }

        private void btnBlue6_6_Click(object sender, RoutedEventArgs e)
        {
            SolidColorBrush sb = new SolidColorBrush(new Color() { ScA = 1, R = 192, G = 255, B = 0 });
            Img_Chosen_Color.Fill = sb;

            circle_x = 3;
            circle_y = 4;
            circle_rowcount = 0;
        }

        private void btnBlue9_Click(object sender, RoutedEventArgs e)
        {
        }

        private void btnBlue10_Click(object sender, RoutedEventArgs e)
        {
            // Yellow: red and green at full weight 4 and blue at 0, so the circle buttons move red
            // and green by one step per press.
            SolidColorBrush sb = new SolidColorBrush(new Color() { ScA = 1, R = 255, G = 255, B = 0 });
            Img_Chosen_Color.Fill = sb;

            circle_x = 4;
            circle_y = 4;
            circle_rowcount = 0;
        }

        private void btnBlue11_Click(object sender, RoutedEventArgs e)
        {
            // R 255 with G 192 gives weights (4, 3, 0): green steps three times for every four red
            // steps.
            SolidColorBrush sb = new SolidColorBrush(new Color() { ScA = 1, R = 255, G =192, B = 0 });
            Img_Chosen_Color.Fill = sb;

            circle_x = 4;
            circle_y = 3;
            circle_rowcount = 0;
        }

        private void btnBlue12_Click(object sender, RoutedEventArgs e)
        {
            SolidColorBrush sb = new SolidColorBrush(new Color() { ScA = 1, R = 255, G = 128, B = 0 });
            Img_Chosen_Color.Fill = sb;

            circle_x = 4;
            circle_y = 2;
            circle_rowcount = 0;
        }

        private void btnBlue13_Click(object sender, RoutedEventArgs e)
        {
            SolidColorBrush sb = new SolidColorBrush(new Color() { ScA = 1, R = 255, G = 64, B = 0 });
            Img_Chosen_Color.Fill = sb;

            circle_x = 4;
            circle_y = 1;
            circle_rowcount = 0;
        }

        #endregion

        #region comboBox setting
        /// <summary>
        /// The index is the gain value, since item i holds the text i. An index of -1 (no matching
        /// item) disables the slider and RtgRedGain and blanks the circle label.
        /// </summary>
        private void cbxRGain_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (chkNoFunction())
            {
                return;
            }
            if (cbxRedGain.SelectedIndex >= 0)
            {
                this.trbRedGain.IsEnabled = true;
                this.RtgRedGain.IsEnabled = true;
                lbl_RedCircle.Content = System.Convert.ToString(cbxRedGain.SelectedIndex); 
            }
            else
            {
                this.trbRedGain.IsEnabled = false;
                this.RtgRedGain.IsEnabled = false;
                lbl_RedCircle.Content = "";
            }

            // Skipped while loading from the device or while a slider is held; in the drag case,
            // PreviewMouseUp sends the final value.
            if (!bStartupInitialization && !isMouseLDown)
            {

                // The value is sent as the index in decimal text; the reply is not inspected.
                string result = (string)CommonObject.Instance.DriverInterface.SendEvent(SELSALIO.Driver.IPlugIn.EventTarget.Target_Display,
                    SELSALIO.Driver.IPlugIn.EventCommandType.CMD_SetValue,
                    FeatureList.FEATURE_RED_GAIN, Convert.ToString(cbxRedGain.SelectedIndex));
                // Brings the slider into line when the change came from a step or circle button.
                // The slider's ValueChanged then sets the same index again, which raises no
                // further SelectionChanged.
                this.trbRedGain.Value = this.cbxRedGain.SelectedIndex;
            }
        }

        /// <summary>
        /// Follows the same flow as the red gain handler, for green gain and lbl_GreenCircle.
        /// </summary>
        private void cbGGain_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (chkNoFunction())
            {
                return;
            }
            if (this.cbxGreenGain.SelectedIndex >= 0)
            {
                this.trbGreenGain.IsEnabled = true;
                this.RtgGreenGain.IsEnabled = true;
                lbl_GreenCircle.Content = System.Convert.ToString(cbxGreenGain.SelectedIndex);
            }
            else
            {
                this.trbGreenGain.IsEnabled = false;
                this.RtgGreenGain.IsEnabled = false;
                lbl_GreenCircle.Content = "";
            }

            if (!bStartupInitialization && !isMouseLDown)
            {

                string result = (string)CommonObject.Instance.DriverInterface.SendEvent(SELSALIO.Driver.IPlugIn.EventTarget.Target_Display,
                    SELSALIO.Driver.IPlugIn.EventCommandType.CMD_SetValue,
                    FeatureList.FEATURE_GREEN_GAIN, Convert.ToString(cbxGreenGain.SelectedIndex));
                this.trbGreenGain.Value = this.cbxGreenGain.SelectedIndex;
            }
        }

        
        /// <summary>
        /// Follows the same flow as the red gain handler, for blue gain and lbl_BlueCircle.
        /// </summary>
        private void cbBGain_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (chkNoFunction())
            {
                return;
            }
            if (this.cbxBlueGain.SelectedIndex >= 0)
            {
                this.trbBlueGain.IsEnabled = true;
                RtgBlueGain.IsEnabled = true;
                lbl_BlueCircle.Content = System.Convert.ToString(cbxBlueGain.SelectedIndex);
            }
            else 
            {
                this.trbBlueGain.IsEnabled = false;
                RtgBlueGain.IsEnabled = false;
                lbl_BlueCircle.Content = "";
            }
            if (!bStartupInitialization && !isMouseLDown)
            {
                string result = (string)CommonObject.Instance.DriverInterface.SendEvent(SELSALIO.Driver.IPlugIn.EventTarget.Target_Display,
                    SELSALIO.Driver.IPlugIn.EventCommandType.CMD_SetValue,
                    FeatureList.FEATURE_BLUE_GAIN, Convert.ToString(cbxBlueGain.SelectedIndex));
                this.trbBlueGain.Value = this.cbxBlueGain.SelectedIndex;
            }
        }

        /// <summary>
        /// Follows the same flow as the gain handlers, but without a circle label or second
        /// control; the index sent is the backlight level.
        /// </summary>
        private void cbBacklight_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (chkNoFunction())
            {
                return;
            }
            if (this.cbxBacklight.SelectedIndex >= 0)
            {
                this.trbBacklight.IsEnabled = true;
            }
            else 
            {
                this.trbBacklight.IsEnabled = false;
            }
            
            if (!bStartupInitialization && !isMouseLDown)
            {
                string result = (string)CommonObject.Instance.DriverInterface.SendEvent(SELSALIO.Driver.IPlugIn.EventTarget.Target_Display,
                    SELSALIO.Driver.IPlugIn.EventCommandType.CMD_SetValue,
                    FeatureList.FEATURE_BACKLIGHT, Convert.ToString(cbxBacklight.SelectedIndex));
                this.trbBacklight.Value = this.cbxBacklight.SelectedIndex;
            }
        }

        /// <summary>
        /// Follows the same flow as the backlight handler, for contrast.
        /// </summary>
        private void cbContrast_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

            if (chkNoFunction())
            {
                return;
            }
            if (this.cbxContrast.SelectedIndex >= 0)
            {
                this.trbContrast.IsEnabled = true;
            }
            else
            {
                this.trbContrast.IsEnabled = false;
            }
            
            if (!bStartupInitialization && !isMouseLDown)
            {
                string result = (string)CommonObject.Instance.DriverInterface.SendEvent(SELSALIO.Driver.IPlugIn.EventTarget.Target_Display,
                    SELSALIO.Driver.IPlugIn.EventCommandType.CMD_SetValue,
                    FeatureList.FEATURE_CONTRAST, Convert.ToString(cbxContrast.SelectedIndex));
                this.trbContrast.Value = this.cbxContrast.SelectedIndex;
            }
        }

        /// <summary>
        /// Follows the same flow as the gain handlers for red offset, without a label; offsets
        /// share the 0 to 254 range of the gains.
        /// </summary>
        private void cbROffset_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (chkNoFunction())
            {
                return;
            }
            if (this.cbxRedOffset.SelectedIndex >= 0)
            {
                this.trbRedOffset.IsEnabled = true;
                
            }
            else 
            {
                this.trbRedOffset.IsEnabled = false;
            }
            
            if (!bStartupInitialization && !isMouseLDown)
            {
                string result = (string)CommonObject.Instance.DriverInterface.SendEvent(SELSALIO.Driver.IPlugIn.EventTarget.Target_Display,
                    SELSALIO.Driver.IPlugIn.EventCommandType.CMD_SetValue,
                    FeatureList.FEATURE_RED_OFFSET, Convert.ToString(cbxRedOffset.SelectedIndex));
                this.trbRedOffset.Value = this.cbxRedOffset.SelectedIndex;
            }

        }

        /// <summary>
        /// Follows the same flow for green offset.
        /// </summary>
        private void cbGOffset_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (chkNoFunction())
            {
                return;
            }
            if (this.cbxGreenOffset.SelectedIndex >= 0)
            {
                this.trbGreenOffset.IsEnabled = true;
                
            }
            else 
            {
                this.trbGreenOffset.IsEnabled = false;
            }
            
            if (!bStartupInitialization && !isMouseLDown)
            {
                string result = (string)CommonObject.Instance.DriverInterface.SendEvent(SELSALIO.Driver.IPlugIn.EventTarget.Target_Display,
                    SELSALIO.Driver.IPlugIn.EventCommandType.CMD_SetValue,
                    FeatureList.FEATURE_GREEN_OFFSET, Convert.ToString(cbxGreenOffset.SelectedIndex));
                this.trbGreenOffset.Value = this.cbxGreenOffset.SelectedIndex;
            }

        }

        /// <summary>
        /// Follows the same flow for blue offset.
        /// </summary>
        private void cbBOffset_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (chkNoFunction())
            {
                return;
            }
            if (this.cbxBlueOffset.SelectedIndex >= 0)
            {
                this.trbBlueOffset.IsEnabled = true;
                
            }
            else
            {
                this.trbBlueOffset.IsEnabled = false;
            }
            
            if (!bStartupInitialization && !isMouseLDown)
            {
                string result = (string)CommonObject.Instance.DriverInterface.SendEvent(SELSALIO.Driver.IPlugIn.EventTarget.Target_Display,
                    SELSALIO.Driver.IPlugIn.EventCommandType.CMD_SetValue,
                    FeatureList.FEATURE_BLUE_OFFSET, Convert.ToString(cbxBlueOffset.SelectedIndex));
                this.trbBlueOffset.Value = this.cbxBlueOffset.SelectedIndex;
            }
        }
        #endregion

        #region Slider mouse event

        private void trbRGain_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Marks a drag in progress, so the SelectionChanged handlers hold back device writes
            // until the release.
            isMouseLDown = true;
            if (sender.Equals(this.trbRedGain))
            {
                return;
            }
            if (sender.Equals(this.trbGreenGain))
            {
                return;
            }
            if (sender.Equals(this.trbBlueGain))
            {
                return;
            }
            if (sender.Equals(this.trbRedOffset))
            {
                return;
            }
            if (sender.Equals(this.trbGreenOffset))
            {
                return;
            }
            if (sender.Equals(this.trbBlueOffset))
            {
                return;
            }
            
        }

        
        /// <summary>
        /// Ends the drag and sends the final value of whichever slider raised the event, read from
        /// its combo box's SelectedIndex. A sender that matches no slider only clears the flag, and
        /// a plain click without movement resends the unchanged value.
        /// </summary>
        private void PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
                isMouseLDown = false;
                if (sender.Equals(this.trbRedGain))
                {
                    // The slider has already driven the combo box through ValueChanged during the
                    // drag, so SelectedIndex here is the released value.
                    string result = (string)CommonObject.Instance.DriverInterface.SendEvent(SELSALIO.Driver.IPlugIn.EventTarget.Target_Display,
                        SELSALIO.Driver.IPlugIn.EventCommandType.CMD_SetValue,
                        FeatureList.FEATURE_RED_GAIN, Convert.ToString(cbxRedGain.SelectedIndex));
                    return;
                }
                if (sender.Equals(this.trbGreenGain))
                {

                    string result = (string)CommonObject.Instance.DriverInterface.SendEvent(SELSALIO.Driver.IPlugIn.EventTarget.Target_Display,
                        SELSALIO.Driver.IPlugIn.EventCommandType.CMD_SetValue,
                        FeatureList.FEATURE_GREEN_GAIN, Convert.ToString(cbxGreenGain.SelectedIndex));
                    return;
                }
                if (sender.Equals(this.trbBlueGain))
                {

                    string result = (string)CommonObject.Instance.DriverInterface.SendEvent(SELSALIO.Driver.IPlugIn.EventTarget.Target_Display,
                        SELSALIO.Driver.IPlugIn.EventCommandType.CMD_SetValue,
                        FeatureList.FEATURE_BLUE_GAIN, Convert.ToString(cbxBlueGain.SelectedIndex));
                    return;
                }
                if (sender.Equals(this.trbRedOffset))
                {
                    string result = (string)CommonObject.Instance.DriverInterface.SendEvent(SELSALIO.Driver.IPlugIn.EventTarget.Target_Display,
                SELSALIO.Driver.IPlugIn.EventCommandType.CMD_SetValue,
                FeatureList.FEATURE_RED_OFFSET, Convert.ToString(cbxRedOffset.SelectedIndex));
                    return;
                }
                if (sender.Equals(this.trbGreenOffset))
                {
                    string result = (string)CommonObject.Instance.DriverInterface.SendEvent(SELSALIO.Driver.IPlugIn.EventTarget.Target_Display,
                        SELSALIO.Driver.IPlugIn.EventCommandType.CMD_SetValue,
                        FeatureList.FEATURE_GREEN_OFFSET, Convert.ToString(cbxGreenOffset.SelectedIndex));
                    return;
                }
                if (sender.Equals(this.trbBlueOffset))
                {
                    string result = (string)CommonObject.Instance.DriverInterface.SendEvent(SELSALIO.Driver.IPlugIn.EventTarget.Target_Display,
                        SELSALIO.Driver.IPlugIn.EventCommandType.CMD_SetValue,
                        FeatureList.FEATURE_BLUE_OFFSET, Convert.ToString(cbxBlueOffset.SelectedIndex));
                    return;
                }
                if (sender.Equals(this.trbBacklight))
                {
                    string result = (string)CommonObject.Instance.DriverInterface.SendEvent(SELSALIO.Driver.IPlugIn.EventTarget.Target_Display,
                        SELSALIO.Driver.IPlugIn.EventCommandType.CMD_SetValue,
                        FeatureList.FEATURE_BACKLIGHT, Convert.ToString(cbxBacklight.SelectedIndex));
                    return;
                }
                if (sender.Equals(this.trbContrast))
                {
                    string result = (string)CommonObject.Instance.DriverInterface.SendEvent(SELSALIO.Driver.IPlugIn.EventTarget.Target_Display,
                        SELSALIO.Driver.IPlugIn.EventCommandType.CMD_SetValue,
                        FeatureList.FEATURE_CONTRAST, Convert.ToString(cbxContrast.SelectedIndex));
                    return;
                }
        }
        #endregion n

        #region 색상별 컨트롤 Value 변경 
        /// <summary>
        /// Copies the slider position into the combo box only once the box has a selection, so
        /// before a read the slider moves on its own. Convert.ToInt16 rounds to the nearest integer
        /// with halves going to even: 127.5 becomes 128 and 126.5 becomes 126. A
        /// NullReferenceException is swallowed and the change is dropped.
        /// </summary>
        private void trbGreenGain_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            try
            {
                if (this.cbxGreenGain.SelectedIndex >= 0)
                {
                    this.cbxGreenGain.SelectedIndex = Convert.ToInt16(trbGreenGain.Value);
                }
                this.InvalidateVisual();
            }
            catch (NullReferenceException)
            { }
        }

        /// <summary>
        /// Behaves like the green gain slider handler, for blue gain.
        /// </summary>
        private void trbBlueGain_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            try
            {
                if (this.cbxBlueGain.SelectedIndex >= 0)
                {
                    this.cbxBlueGain.SelectedIndex = Convert.ToInt16(trbBlueGain.Value);
                }
                this.InvalidateVisual();
            }
            catch (NullReferenceException)
            { }
        }

        /// <summary>
        /// Behaves like the green gain slider handler, for red offset.
        /// </summary>
        private void trbROffset_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            try{
                if (this.cbxRedOffset.SelectedIndex >= 0)
                {
                    this.cbxRedOffset.SelectedIndex = Convert.ToInt16(trbRedOffset.Value);
                }
                this.InvalidateVisual();
            }
            catch (NullReferenceException)
            {}
}

        /// <summary>
        /// Behaves like the green gain slider handler, for green offset.
        /// </summary>
        private void trbGOffset_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            try
            {
                if (this.cbxGreenOffset.SelectedIndex >= 0)
                {
                    this.cbxGreenOffset.SelectedIndex = Convert.ToInt16(trbGreenOffset.Value);
                }
                this.InvalidateVisual();
            }
            catch (NullReferenceException)
            { }
        }

        /// <summary>
        /// Acts only when the sender is trbRedGain; events from any other slider wired to this
        /// handler are ignored.
        /// </summary>
        private void trbRGain_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            try {
                if (sender.Equals(this.trbRedGain))
                {
                    if (this.cbxRedGain.SelectedIndex >= 0)
                    {
                        this.cbxRedGain.SelectedIndex = Convert.ToInt16(trbRedGain.Value);
                    }
                    this.InvalidateVisual();
                }
            }
            catch (NullReferenceException)
            { }
        }

        /// <summary>
        /// Behaves like the green gain slider handler, for blue offset.
        /// </summary>
        private void trbBOffset_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            try
            {
                if (this.cbxBlueOffset.SelectedIndex >= 0)
                {
                    this.cbxBlueOffset.SelectedIndex = Convert.ToInt16(trbBlueOffset.Value);
                }
                this.InvalidateVisual();
            }
            catch (NullReferenceException)
            { }
        }

        /// <summary>
        /// Behaves like the green gain slider handler, for backlight; the combo box's
        /// SelectionChanged then sends the level unless a drag is in progress.
        /// </summary>
        private void trbBacklight_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            try
            {
                if (this.cbxBacklight.SelectedIndex >= 0)
                {
                    this.cbxBacklight.SelectedIndex = Convert.ToInt16(trbBacklight.Value);
                }
                this.InvalidateVisual();
            }
            catch (NullReferenceException)
            { }
        }
        /// <summary>
        /// Behaves like the green gain slider handler, for contrast.
        /// </summary>
        private void trbContrast_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            try
            {
                if (this.cbxContrast.SelectedIndex >= 0)
                {
                    this.cbxContrast.SelectedIndex = Convert.ToInt16(trbContrast.Value);
                }
                this.InvalidateVisual();
            }
            catch (NullReferenceException)
            { }
        }
        #endregion

        #region Increase & Decrease of color
        /// <summary>
        /// Shared handler for all minus buttons. It lowers the matching box's index by one unless
        /// the index is already 0 or -1, and the resulting SelectionChanged sends the value and
        /// moves the slider. An ArgumentException raised by the index change is swallowed.
        /// </summary>
        private void ChangeColorMinusBtn(object sender, RoutedEventArgs e)
        {
            try {
                if(sender.Equals(Btn_Rgain_minus1)){
                    if(cbxRedGain.SelectedIndex > 0){
                        this.cbxRedGain.SelectedIndex = this.cbxRedGain.SelectedIndex - 1;
                    }
                    return;
                }
                if (sender.Equals(Btn_Ggain_minus1)) {
                    if (cbxGreenGain.SelectedIndex > 0) {
                        this.cbxGreenGain.SelectedIndex = this.cbxGreenGain.SelectedIndex - 1;
                    }
                    return;
                }
                if (sender.Equals(Btn_Bgain_minus1)) {
                    if (cbxBlueGain.SelectedIndex > 0) {
                        this.cbxBlueGain.SelectedIndex = this.cbxBlueGain.SelectedIndex - 1;
                    }
                    return;
                }

                if (sender.Equals(Btn_ROffset_minus1)) {
                    if (cbxRedOffset.SelectedIndex > 0) {
                        this.cbxRedOffset.SelectedIndex = this.cbxRedOffset.SelectedIndex - 1;
                    }
                    return;
                }
                if (sender.Equals(Btn_GOffset_minus1)) {
                    if (cbxGreenOffset.SelectedIndex > 0) {
                        this.cbxGreenOffset.SelectedIndex = this.cbxGreenOffset.SelectedIndex - 1;
                    }
                    return;
                }
                if (sender.Equals(Btn_BOffset_minus1)) {
                    if (cbxBlueOffset.SelectedIndex > 0) {
                        this.cbxBlueOffset.SelectedIndex = this.cbxBlueOffset.SelectedIndex - 1;
                    }
                    return;
                }
                if (sender.Equals(Btn_Backlight_minus1)) {
                    if (cbxBacklight.SelectedIndex > 0) {
                        this.cbxBacklight.SelectedIndex = this.cbxBacklight.SelectedIndex - 1;
                    }
                    return;
                }
                if (sender.Equals(Btn_Contrast_minus1)) {
                    if (cbxContrast.SelectedIndex > 0) {
                        this.cbxContrast.SelectedIndex = this.cbxContrast.SelectedIndex - 1;
                    }
                    return;
                }
            }
            catch (ArgumentException)
            { }
        }

        /// <summary>
        /// Shared handler for all plus buttons. It raises the matching box's index by one while the
        /// index is between 0 and 253, so 253 becomes 254, the gain maximum, and a box with no
        /// selection is left alone. The SelectionChanged handler then writes the new value.
        /// </summary>
        private void ChangeColorPlusBtn(object sender, RoutedEventArgs e)
        {
            if (sender.Equals(Btn_Rgain_plus1)) {
                if (cbxRedGain.SelectedIndex < 254 && cbxRedGain.SelectedIndex >= 0) {
                    this.cbxRedGain.SelectedIndex = this.cbxRedGain.SelectedIndex + 1;
                }
                return;
            }
            if (sender.Equals(Btn_Ggain_plus1)) {
                if (cbxGreenGain.SelectedIndex < 254 && cbxGreenGain.SelectedIndex >= 0) {
                    this.cbxGreenGain.SelectedIndex = this.cbxGreenGain.SelectedIndex + 1;
                }
                return;
            }
            if (sender.Equals(Btn_Bgain_plus1)) {
                if (cbxBlueGain.SelectedIndex < 254 && cbxBlueGain.SelectedIndex >= 0) {
                    this.cbxBlueGain.SelectedIndex = this.cbxBlueGain.SelectedIndex + 1;
                }
                return;
            }

            if (sender.Equals(Btn_ROffset_plus1)) {
                if (cbxRedOffset.SelectedIndex < 254 && cbxRedOffset.SelectedIndex >= 0) {
                    this.cbxRedOffset.SelectedIndex = this.cbxRedOffset.SelectedIndex + 1;
                }
                return;
            }
            if (sender.Equals(Btn_GOffset_plus1)) {
                if (cbxGreenOffset.SelectedIndex < 254 && cbxGreenOffset.SelectedIndex >= 0) {
                    this.cbxGreenOffset.SelectedIndex = this.cbxGreenOffset.SelectedIndex + 1;
                }
                return;
            }
            if (sender.Equals(Btn_BOffset_plus1)) {
                if (cbxBlueOffset.SelectedIndex < 254 && cbxBlueOffset.SelectedIndex >= 0) {
                    this.cbxBlueOffset.SelectedIndex = this.cbxBlueOffset.SelectedIndex + 1;
                }
                return;
            }
            if (sender.Equals(Btn_Backlight_plus1)) {
                if (cbxBacklight.SelectedIndex < 254 && cbxBacklight.SelectedIndex >= 0) {
                    this.cbxBacklight.SelectedIndex = this.cbxBacklight.SelectedIndex + 1;
                }
                return;
            }
            if (sender.Equals(Btn_Contrast_plus1)) {
                if (cbxContrast.SelectedIndex < 254 && cbxContrast.SelectedIndex >= 0) {
                    this.cbxContrast.SelectedIndex = this.cbxContrast.SelectedIndex + 1;
                }
                return;
            }
        }
        #endregion

        #region Circle Gain
        /// <summary>
        /// Raises two gains together in the proportions of the chosen swatch. The first zero weight
        /// picks the pair: no red weight moves green and blue, otherwise no green weight moves red
        /// and blue, otherwise no blue weight moves red and green. Example with weights (3, 0, 4):
        /// red's remainder goes 3, 2, 1, 0 over four presses with steps 0, 1, 1, 1, while blue
        /// steps 1 each time, so red rises 3 and blue 4.
        /// </summary>
        private void Btn_Circle_Gain_Plus_Click(object sender, RoutedEventArgs e)
        {
            if (chkNoDevice())
            {
                return;
            }
            int x = 0;
            int y = 0;

            // All weights are zero when no swatch has been chosen since the last read.
            if (circle_x == 0 && circle_y == 0 && circle_rowcount == 0)
            {
                return;
            }

            if (circle_x <= 0)
            {
                // Integer division carries the fraction forward: add 5 gives a green step of 1 and
                // leaves add at 1 for the next press.
                add = add + circle_y; //+와 -
                x = add / 4;
                add = add % 4;

                // A remainder is at most 3 and a weight at most 4, so a step is 0 or 1, and the
                // bound of 254 keeps the index within the 255 items. Each index change raises
                // SelectionChanged, which writes that gain to the device.
                if (this.cbxGreenGain.SelectedIndex < 254 && this.cbxGreenGain.SelectedIndex >= 0)
                {
                    this.cbxGreenGain.SelectedIndex = this.cbxGreenGain.SelectedIndex + x;
                }

                // Blue's weight accumulates in b in the same way; weight 1 moves blue once every
                // four presses.
                b = b + circle_rowcount;
                y = b / 4;
                b = b % 4;

                if (this.cbxBlueGain.SelectedIndex < 254 && this.cbxBlueGain.SelectedIndex >= 0)
                {
                    this.cbxBlueGain.SelectedIndex = this.cbxBlueGain.SelectedIndex + y;
                }
            }
            else if (circle_y <= 0)
            {
                // Red's weight accumulates in r; with weight 2, red steps on every second press.
                r = r + circle_x;
                x = r / 4;
                r = r % 4;

                if (this.cbxRedGain.SelectedIndex < 254 && this.cbxRedGain.SelectedIndex >= 0)
                {
                    this.cbxRedGain.SelectedIndex = this.cbxRedGain.SelectedIndex + x;
                }

                b = b + circle_rowcount;
                y = b / 4;
                b = b % 4;

                if (this.cbxBlueGain.SelectedIndex < 254 && this.cbxBlueGain.SelectedIndex >= 0)
                {
                    this.cbxBlueGain.SelectedIndex = this.cbxBlueGain.SelectedIndex + y;
                }
            }
            else if (circle_rowcount <= 0)
            {
                r = r + circle_x;
                x = r / 4;
                r = r % 4;

                if (this.cbxRedGain.SelectedIndex < 254 && this.cbxRedGain.SelectedIndex >= 0)
                {
                    this.cbxRedGain.SelectedIndex = this.cbxRedGain.SelectedIndex + x;
                }

                // Green's carry lives in add, shared with the first branch, so switching to a
                // swatch that uses a different branch keeps any green remainder.
                add = add + circle_y; //+와 -
                y = add / 4;
                add = add % 4;

                if (this.cbxGreenGain.SelectedIndex < 254 && this.cbxGreenGain.SelectedIndex >= 0)
                {
                    this.cbxGreenGain.SelectedIndex = this.cbxGreenGain.SelectedIndex + y;
                }
            }
        }
        
        /// <summary>
        /// Mirrors the plus handler and lowers the same pair of gains. It adds weights to the same
        /// r, add and b remainders as the plus handler, so presses of either button share one
        /// carry. With red weight 2, a plus press leaves r at 2 with no step, and a following minus
        /// press brings r to 4 and lowers red by 1.
        /// </summary>
        private void Btn_Circle_Gain_Minus_Click(object sender, RoutedEventArgs e)
        {
            if (chkNoDevice())
            {
                return;
            }
            int x = 0;
            int y = 0;

            if (circle_x == 0 && circle_y == 0 && circle_rowcount == 0)
            {
                return;
            }

            if (circle_x <= 0)
            {
                add = add + circle_y; //+와 -
                x = add / 4;
                add = add % 4;

                // The index must be above 0 and the step is at most 1, so the index does not go
                // below 0; the SelectionChanged handler then writes the new gain to the device.
                if (this.cbxGreenGain.SelectedIndex > 0)
                {
                    this.cbxGreenGain.SelectedIndex = this.cbxGreenGain.SelectedIndex - x;
                }

                b = b + circle_rowcount;
                y = b / 4;
                b = b % 4;

                if (this.cbxBlueGain.SelectedIndex > 0)
                {
                    this.cbxBlueGain.SelectedIndex = this.cbxBlueGain.SelectedIndex - y;
                }
            }
            else if (circle_y <= 0)
            {
                // Red and blue are lowered here in the 4-press cycle of their weights, just as the
                // plus handler raises them.
                r = r + circle_x;
                x = r / 4;
                r = r % 4;

                if (this.cbxRedGain.SelectedIndex > 0)
                {
                    this.cbxRedGain.SelectedIndex = this.cbxRedGain.SelectedIndex - x;
                }

                b = b + circle_rowcount;
                y = b / 4;
                b = b % 4;

                if (this.cbxBlueGain.SelectedIndex > 0)
                {
                    this.cbxBlueGain.SelectedIndex = this.cbxBlueGain.SelectedIndex - y;
                }
            }
            else if (circle_rowcount <= 0)
            {
                // Red and green are lowered here for swatches with no blue weight, such as yellow
                // or orange.
                r = r + circle_x;
                x = r / 4;
                r = r % 4;

                if (this.cbxRedGain.SelectedIndex > 0)
                {
                    this.cbxRedGain.SelectedIndex = this.cbxRedGain.SelectedIndex - x;
                }

                add = add + circle_y; //+와 -
                y = add / 4;
                add = add % 4;

                if (this.cbxGreenGain.SelectedIndex > 0)
                {
                    this.cbxGreenGain.SelectedIndex = this.cbxGreenGain.SelectedIndex - y;
                }
            }
        }
        #endregion

        private void panelMouseMove(object sender, System.Windows.DragEventArgs e)
        {

        }
    }
}
