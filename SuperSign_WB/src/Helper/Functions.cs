namespace SuperSign_WB.Helper
{
    /// <summary>
    /// Names DriverInterface uses to find, load and call the plug-ins.
    /// </summary>
    public static class Functions
    {
        /// <summary>
        /// Name of the interface every plug-in class implements.
        /// </summary>
        public const string IPlugin = "CommonInterface";

        /// <summary>
        /// The plug-in method a request is handed to.
        /// </summary>
        public static string getReceiveEvent()
        {
            return "Request";
        }

        /// <summary>
        /// Plug-in folder, relative to the working directory.
        /// </summary>
        public static string getPlugInPath()
        {
            return "PlugIn";
        }

        /// <summary>
        /// File pattern of the plug-in assemblies in that folder.
        /// </summary>
        public static string getIPlugInText()
        {
            return "SELSALIO.Driver.*.dll";
        }

        /// <summary>
        /// Name of the shared memory the camera service writes its results to.
        /// </summary>
        public static string getSharedMemoryPath()
        {
            return "Local\\WBS_SHM";
        }

        /// <summary>
        /// Feature of a sensor brightness request; the sensor plug-in answers it in Data.
        /// </summary>
        public static string getreqBrightness()
        {
            return "ReqBrightness";
        }
    }
}
