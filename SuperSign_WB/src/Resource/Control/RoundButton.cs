using System.Windows.Controls;

namespace SuperSign_WB.Resource.Control
{
    /// <summary>
    /// The button the dialogs and views use for their actions.
    /// </summary>
    public class RoundButton : Button
    {
    }
}
