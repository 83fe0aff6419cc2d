namespace SuperSign_WB.Log
{
  /// <summary>
  /// LogPage.xaml에 대한 상호 작용 논리
  /// </summary>
  public partial class LogPage : System.Windows.Controls.Page
  {
    public LogPage()
    {
        // Loads the markup in LogPage.xaml: the list of log lines.
        InitializeComponent();
    }

    /// <summary>
    /// Adds one line for a device reply or time-out; Instance.UpdateLog calls it on the UI thread.
    /// </summary>
    public void UpdateLogData(SELSALIO.Driver.IPlugIn.CommonEventArgs args)
    {
        string device = args.DeviceInfo == null ? string.Empty
            : (args.DeviceInfo.NetworkProperty.IpAddress ?? args.DeviceInfo.SerialProperty.PortName);
        string line = string.Format("{0:HH:mm:ss} {1} {2} {3} {4} -> {5}", System.DateTime.Now, device,
            args.Feature, args.Command, args.CommandCode, args.CommandAck);
        List_Log.Items.Add(line);
        List_Log.ScrollIntoView(line);
    }
  }
}
