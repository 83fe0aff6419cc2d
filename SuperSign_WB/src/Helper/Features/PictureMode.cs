/*
 * Builds picture-mode set commands and reads their replies. FeatureRequest fills CommandCode for a
 * set-value call and Result for a response, and leaves args untouched for other command types.
 * ModelHelper reaches this class by reflection when args.Feature names it.
 */
using SELSALIO.Driver.IPlugIn;
using System.Text;

namespace SuperSign_WB.Helper.Features
{
  public class PictureMode
  {
    private static string _requestCommand = "POWR 06 ";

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
      // SetID must parse as an integer and is zero-padded to two digits, so SetID "3" with Command
      // "Vivid" gives "POWR 06 Id=03 Command=10 \n".
      arString.Append(string.Format("{0:00}", int.Parse(args.DeviceInfo.SetID)));
      arString.Append(" Command=");
      arString.Append(PictureModeValue(args.Command));
      arString.Append(" \n");
      return arString.ToString();
    }

    private static string PictureModeValue(string asValue)
    {
      string pictureMode = string.Empty;
      // Matching is case-sensitive, and any other name yields an empty value.
      switch (asValue)
      {
        case "CVM":
          pictureMode = "16";
          break;
        case "standard":
          pictureMode = "8";
          break;
        case "Vivid":
          pictureMode = "10";
          break;
      }

      return pictureMode;
    }

    public static string MakeResultString(string asciiString)
    {
      if (asciiString.Contains("OK"))
      {
        return "OK";
      }

      return "NG";
    }
  }
}
