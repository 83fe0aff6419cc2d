using SELSALIO.Driver.IPlugIn;
using System.Text;

namespace SuperSign_WB.Helper.Features
{
  public class StudioMode
  {
    private static string _requestCommand = "STDM 06 ";

    /// <summary>
    /// Same Request/Response split as PictureMode; the command prefix here is "STDM 06 ".
    /// </summary>
    public static void FeatureRequest(ref CommonEventArgs args)
    {
      if (args.CommandType == EventCommandType.CMD_SetValue)
        args.CommandCode = MakeRequestString(args);

      if (args.CommandType == EventCommandType.CMD_Response)
        args.Result = MakeResultString(args.CommandAck);
    }

    private static string MakeRequestString(CommonEventArgs args)
    {
      StringBuilder arString = new StringBuilder();
      arString.Append(_requestCommand);
      arString.Append("Id=");
      // Throws if SetID is not an integer; single digits are zero-padded, e.g. 7 becomes "07".
      arString.Append(string.Format("{0:00}", int.Parse(args.DeviceInfo.SetID)));
      arString.Append(" Command=");
      arString.Append(_studioMode(args.Command));
      arString.Append(" \n");
      return arString.ToString();
    }

    private static string _studioMode(string asValue)
    {
      string powermode = string.Empty;
      switch (asValue)
      {
        case "Off":
          // Formats as "0", not "00", since the literal is an int.
          powermode = string.Format("{0}", 00);
          break;
        case "On":
          powermode = string.Format("{0}", 1);
          break;
      }

      return powermode;
    }

    public static string MakeResultString(string asciiString)
    {
      StringBuilder arResult = new StringBuilder();

      // Success is a substring match on "OK"; a null reply throws.
      if (asciiString.Contains("OK"))
      {
        arResult.Append("OK");
      }
      else
      {
        arResult.Append("NG");
      }

      return arResult.ToString();
    }
  }
}
