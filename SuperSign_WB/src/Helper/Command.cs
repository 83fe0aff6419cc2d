namespace SELSALIO.Driver.SuperSign.Command
{
    /// <summary>
    /// Test pattern names a caller may pass as the command.
    /// </summary>
    public static class TestPatternResponse
    {
        public const string GreyBar30 = "GreyBar30";
        public const string GreyBar10Gama = "GreyBar10Gama";
        public const string GreyBar20 = "GreyBar20";
        public const string GreyBar50 = "GreyBar50";
        public const string RedBar100 = "RedBar100";
        public const string GreenBar100 = "GreenBar100";
        public const string BlueBar100 = "BlueBar100";
        public const string Burst151515 = "Burst151515";
    }

    /// <summary>
    /// Remote-control key names a caller may pass as the command.
    /// </summary>
    public static class IRResponse
    {
        public const string KEY_420 = "420";
        public const string KEY_YES = "Yes";
        public const string KEY_PLAY = "Play";
        public const string KEY_SOURCE = "Source";
    }

    /// <summary>
    /// Key code sent for each remote-control key name.
    /// </summary>
    public static class IRCommand
    {
        public const int KEY_420 = 0x01;
        public const int KEY_YES = 0x02;
        public const int KEY_PLAY = 0x03;
        public const int KEY_SOURCE = 0x04;
    }

    /// <summary>
    /// Screen mute states as the program names them.
    /// </summary>
    public static class DisplayControlResponse
    {
        public const string Off = "Off";
        public const string On = "On";
    }

    /// <summary>
    /// Screen mute values sent to the display.
    /// </summary>
    public static class DisplayControlCommand
    {
        public const string Off = "0x00";
        public const string BothVideo = "0x11";
    }

    /// <summary>
    /// Set ID that every display answers to.
    /// </summary>
    public static class SetID
    {
        public const string BroadCastChar = "00";
    }
}
