/*
 * Shows a small window of actions for one display cell of the camera calibration video wall, which
 * it identifies by its number string. The constructor records whether the cell is currently the
 * reference and then sets up the reference radios. Each handler finds the cell by number among the
 * children of Grid_VideoWall, acts on it and then closes the window.
 */
namespace SuperSign_WB.Resource.Control
{
    using System.Windows;
    using System.Windows.Media;

    public partial class DisplayCellContextMenu : Window
    {
        private MainWindow mainwindow;
        private bool isReference;
        private string cellNumber;

        /// <summary>
        /// InitializeComponent has to run before InitReferenceOptions, which reads and changes the
        /// named controls, and both arguments are stored before that call so the radios can use
        /// them.
        /// </summary>
        public DisplayCellContextMenu(bool reference, string number)
        {
            this.mainwindow = System.Windows.Application.Current.MainWindow as MainWindow;
            this.cellNumber = string.Empty;
            this.InitializeComponent();
            this.isReference = reference;
            this.cellNumber = number;
            this.InitReferenceOptions();
        }

        private void InitReferenceOptions()
        {
            // With an empty ControlPannel the radios keep their default state. Otherwise they stay
            // active only while the camera calibration panel is shown and its manual radio is
            // checked. GetValueOrDefault treats an unset IsChecked as false, so in that case the
            // radios are greyed and disabled.
            if (this.mainwindow.ControlPannel.Children.Count != 0)
            {
                if (this.mainwindow.ControlPannel.Children.Contains(CommonObject.Instance.PanelCameraCalibration) && CommonObject.Instance.PanelCameraCalibration.Radio_Manual.IsChecked.GetValueOrDefault())
                {
                    if (this.isReference)
                    {
                        this.Radio_ReferenceYes.IsChecked = true;
                    }
                    else
                    {
                        this.Radio_ReferenceNo.IsChecked = true;
                    }
                }
                else
                {
                    BrushConverter converter = new BrushConverter();
                    this.Label_Reference.Foreground = (System.Windows.Media.Brush) converter.ConvertFrom("#BEC3CF");
                    this.Radio_ReferenceYes.Foreground = (System.Windows.Media.Brush) converter.ConvertFrom("#A5ACBC");
                    this.Radio_ReferenceNo.Foreground = (System.Windows.Media.Brush) converter.ConvertFrom("#A5ACBC");
                    this.Radio_ReferenceYes.IsEnabled = false;
                    this.Radio_ReferenceNo.IsEnabled = false;
                }
            }
        }

        private void Btn_Release_Click(object sender, RoutedEventArgs e)
        {
            // There is no break, so every cell whose number matches is reset.
            foreach (DisplayCell cell in CommonObject.Instance.CameraCalibrationView.Grid_VideoWall.Children)
            {
                if (cell.Number == this.cellNumber)
                {
                    cell.InitListViewItems(false);
                    cell.InitDisplayCell();
                }
            }
            base.Close();
        }

        private void Radio_ReferenceYes_Checked(object sender, RoutedEventArgs e)
        {
            // isReference is true exactly when the constructor preselected the Yes radio, so a
            // Checked event raised by that preselection does nothing. The same holds for the No
            // handler, so only a switch made by the user acts.
            if (!this.isReference)
            {
                // The reference is cleared on every cell before the first matching cell is set.
                this.ResetReferenceDevices();
                foreach (DisplayCell cell in CommonObject.Instance.CameraCalibrationView.Grid_VideoWall.Children)
                {
                    if (cell.Number == this.cellNumber)
                    {
                        cell.SetReference();
                        break;
                    }
                }
                base.Close();
            }
        }

        private void Radio_ReferenceNo_Checked(object sender, RoutedEventArgs e)
        {
            if (this.isReference)
            {
                // Clearing runs over every cell of the wall, not only this cell.
                this.ResetReferenceDevices();
                base.Close();
            }
        }

        private void Btn_Close_Click(object sender, RoutedEventArgs e)
        {
            base.Close();
        }

        private void ResetReferenceDevices()
        {
            foreach (DisplayCell cell in CommonObject.Instance.CameraCalibrationView.Grid_VideoWall.Children)
            {
                cell.ResetReferenceDevice();
            }
        }
    }
}
