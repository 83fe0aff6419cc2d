using SELSALIO.Driver.IPlugIn;

namespace SuperSign_WB.Helper
{
  public static class FeatureList
  {
    /// <summary>
    /// These names are passed as args.Feature for routing. PictureMode and StudioMode use literal
    /// strings rather than FuncName members.
    /// </summary>
    public static string FEATURE_MODEL_NAME = string.Format("{0}", FuncName.NameCheck);
    public static string FEATURE_TEST_PATTERN = string.Format("{0}", FuncName.Rgb_Mode);
    public static string FEATURE_MAC_ADDRESS = string.Format("{0}", FuncName.Mac_InStop);
    public static string FEATURE_RED_GAIN = string.Format("{0}", FuncName.Fre1Gan);
    public static string FEATURE_GREEN_GAIN = string.Format("{0}", FuncName.Fre2Gan);
    public static string FEATURE_BLUE_GAIN = string.Format("{0}", FuncName.Fre3Gan);
    public static string FEATURE_RED_OFFSET = string.Format("{0}", FuncName.Fre1Bri);
    public static string FEATURE_GREEN_OFFSET = string.Format("{0}", FuncName.Fre2Bri);
    public static string FEATURE_BLUE_OFFSET = string.Format("{0}", FuncName.Fre3Bri);
    public static string FEATURE_REMOTE_KEY = string.Format("{0}", FuncName.REMOTE_KEY);
    /// <summary>
    /// This value is "POWR", not "PictureMode", so it only reaches the handler if a class of that
    /// exact name exists.
    /// </summary>
    public static string FEATURE_PICTURE_MODE = string.Format("{0}", "POWR");
    public static string FEATURE_BACKLIGHT = string.Format("{0}", FuncName.BacklightChk);
    public static string FEATURE_CONTRAST = string.Format("{0}", FuncName.ContrastChk);
    public static string FEATURE_STUDIO_MODE = string.Format("{0}", "STDM");
    public static string FEATURE_SCREEN_MUTE = string.Format("{0}", FuncName.Dgamma);
    public static string FEATURE_SET_ID = string.Format("{0}", FuncName.SetID);
  }
}
