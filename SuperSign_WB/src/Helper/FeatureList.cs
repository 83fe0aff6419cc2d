
/*
 * Gives each device feature a shared name string; most take their value from a FuncName member,
 * while the picture-mode and studio-mode entries are four-letter literals. The fields are public
 * static and not readonly, so any code can reassign them.
 */
namespace SuperSign_WB.Helper
{
  public static class FeatureList
  {
    public static string FEATURE_MODEL_NAME = FuncName.ModelName;
    public static string FEATURE_TEST_PATTERN = FuncName.TestPattern;
    public static string FEATURE_MAC_ADDRESS = FuncName.MacAddress;
    public static string FEATURE_RED_GAIN = FuncName.RedGain;
    public static string FEATURE_GREEN_GAIN = FuncName.GreenGain;
    public static string FEATURE_BLUE_GAIN = FuncName.BlueGain;
    public static string FEATURE_RED_OFFSET = FuncName.RedOffset;
    public static string FEATURE_GREEN_OFFSET = FuncName.GreenOffset;
    public static string FEATURE_BLUE_OFFSET = FuncName.BlueOffset;
    public static string FEATURE_REMOTE_KEY = FuncName.RemoconKey;
    /// <summary>
    /// This is the same text that PictureMode puts first in its request line.
    /// </summary>
    public static string FEATURE_PICTURE_MODE = "POWR";
    public static string FEATURE_BACKLIGHT = FuncName.Backlight;
    public static string FEATURE_CONTRAST = FuncName.Contrast;
    public static string FEATURE_STUDIO_MODE = "STDM";
    public static string FEATURE_SCREEN_MUTE = FuncName.ScreenMute;
    public static string FEATURE_SET_ID = FuncName.SetID;
  }
}
