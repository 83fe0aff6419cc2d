namespace SuperSign_WB.Helper
{
    /// <summary>
    /// Texts the calibration steps send and compare.
    /// </summary>
    public static class StringTable
    {
        /// <summary>
        /// A reply that holds this letter was accepted ("OK").
        /// </summary>
        public const string K = "K";
        /// <summary>
        /// Number format of the gamma table values.
        /// </summary>
        public const string FORMAT_S = "0";
        public const string STRING_SEMICOLON = ";";
        /// <summary>
        /// Prefix of one group of gamma table values.
        /// </summary>
        public const string STRING_ADJ_GAM = "ADJGAM:";
        /// <summary>
        /// Which gain the white balance keeps fixed.
        /// </summary>
        public const string REDGAIN = "RedGain";
        public const string GREENGAIN = "GreenGain";
        public const string BLUEGAIN = "BlueGain";
        public const string NONEGAIN = "NoneGain";
        /// <summary>
        /// Test pattern commands; a name the display does not know sends an empty pattern, which
        /// turns the pattern off.
        /// </summary>
        public const string KEY_GAMMA_MAIN = SELSALIO.Driver.SuperSign.Command.TestPatternResponse.GreyBar10Gama;
        public const string KEY_PATTERN_OFF = "PatternOff";
        /// <summary>
        /// Backlight levels.
        /// </summary>
        public const string KEY_LEVEL100 = "100";
        public const string KEY_LEVEL00 = "0";
    }
}
