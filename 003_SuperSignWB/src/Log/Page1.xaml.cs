namespace SuperSign_WB.Log
{
  /// <summary>
  /// Page1.xaml에 대한 상호 작용 논리
  /// </summary>
  public partial class Page1 : System.Windows.Controls.Page
  {
    public Page1()
    {
        // Loads the markup in Page1.xaml; the page declares no content of its own.
        InitializeComponent();
    }
  }
}
