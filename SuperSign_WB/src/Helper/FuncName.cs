namespace SuperSign_WB.Helper
{
    /// <summary>
    /// Feature names: each is the name of the class under SuperSign_WB.Helper.Features that
    /// ModelHelper hands the request to.
    /// </summary>
    public static class FuncName
    {
        public const string ModelName = "ModelName";
        public const string TestPattern = "TestPattern";
        public const string MacAddress = "MacAddress";
        public const string RemoconKey = "RemoconKey";
        public const string SetID = "SetID";
        public const string ScreenMute = "ScreenMute";
        public const string RedGain = "RedGain";
        public const string GreenGain = "GreenGain";
        public const string BlueGain = "BlueGain";
        public const string RedOffset = "RedOffset";
        public const string GreenOffset = "GreenOffset";
        public const string BlueOffset = "BlueOffset";
        public const string Backlight = "Backlight";
        public const string Contrast = "Contrast";
    }
}
