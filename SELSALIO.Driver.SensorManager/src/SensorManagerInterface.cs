using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using SELSALIO.Driver.IPlugIn;

namespace SELSALIO.Driver.SensorManager
{
    /// <summary>
    /// Sensor plug-in: GET_SENSOR_LIST, sent as the request's Feature as TabSensorMenu sends it,
    /// puts in Result, before Request returns, one instance of each colour sensor class (ISensor)
    /// found in the assemblies of the plug-in folder.
    /// </summary>
    public class SensorManagerInterface : CommonInterface
    {
        public event EventHandler<CommonEventArgs> OnDriverEventOccurred;

        private string _plugInFolder;

        /// <summary>
        /// The assembly handed in is this plug-in's own, so its folder is the plug-in folder.
        /// </summary>
        public void Initialize(Assembly assembly)
        {
            _plugInFolder = Path.GetDirectoryName(assembly.Location);
        }

        public void Request(CommonEventArgs request)
        {
            if (request.Feature == SensorControlCommand.GET_SENSOR_LIST)
            {
                request.Result = FindSensors();
            }
        }

        private List<ISensor> FindSensors()
        {
            List<ISensor> sensors = new List<ISensor>();
            foreach (string file in Directory.GetFiles(_plugInFolder, "*.dll"))
            {
                Type[] types;
                try
                {
                    types = Assembly.LoadFile(Path.GetFullPath(file)).GetTypes();
                }
                catch (Exception)
                {
                    // Not a .NET assembly, or one whose types cannot be loaded: no sensor there.
                    continue;
                }
                foreach (Type type in types)
                {
                    if (!type.IsAbstract && typeof(ISensor).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null)
                    {
                        sensors.Add((ISensor)Activator.CreateInstance(type));
                    }
                }
            }
            return sensors;
        }
    }
}
