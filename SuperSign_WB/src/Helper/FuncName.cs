namespace SuperSign_WB.Helper
{
    /// <summary>
    /// Feature names: each is the name of the class under SuperSign_WB.Helper.Features that
    /// ModelHelper hands the request to.
    /// </summary>
    public static class FuncName
    {
        public const string NameCheck = "ModelName";
        public const string Rgb_Mode = "TestPattern";
        public const string Mac_InStop = "MacAddress";
        public const string REMOTE_KEY = "RemoconKey";
        public const string SetID = "SetID";
        public const string Dgamma = "ScreenMute";
        public const string Fre1Gan = "RedGain";
        public const string Fre2Gan = "GreenGain";
        public const string Fre3Gan = "BlueGain";
        public const string Fre1Bri = "RedOffset";
        public const string Fre2Bri = "GreenOffset";
        public const string Fre3Bri = "BlueOffset";
        public const string BacklightChk = "Backlight";
        public const string ContrastChk = "Contrast";
    }
}
