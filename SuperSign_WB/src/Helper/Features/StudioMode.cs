/*
 * Builds studio-mode on/off set commands and reads their replies in the same way as PictureMode.
 * FeatureRequest fills CommandCode for a set-value call and Result for a response, and other
 * command types change nothing.
 */
using SELSALIO.Driver.IPlugIn;
using System.Text;

namespace SuperSign_WB.Helper.Features
{
  public class StudioMode
  {
    private static string _requestCommand = "STDM 06 ";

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
      // This throws if SetID is not an integer; SetID "12" with Command "On" gives "STDM 06 Id=12
      // Command=1 \n".
      arString.Append(string.Format("{0:00}", int.Parse(args.DeviceInfo.SetID)));
      arString.Append(" Command=");
      arString.Append(StudioModeValue(args.Command));
      arString.Append(" \n");
      return arString.ToString();
    }

    private static string StudioModeValue(string asValue)
    {
      string studioMode = string.Empty;
      // Only the exact strings "Off" and "On" map to a value; anything else leaves it empty.
      switch (asValue)
      {
        case "Off":
          studioMode = "0";
          break;
        case "On":
          studioMode = "1";
          break;
      }

      return studioMode;
    }

    public static string MakeResultString(string asciiString)
    {
      StringBuilder arResult = new StringBuilder();

      // Any reply containing "OK" anywhere counts as success.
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
