// Stand-in for a colour sensor, a device that cannot be had on this machine. It lets the
// program's sensor jobs run: once initialized, every Measure gives the XYZ of a D65 white at
// 100 cd/m2. It is not a measurement.
using SELSALIO.Driver.IPlugIn;

namespace SELSALIO.Driver.Sensor
{
    public class VirtualSensor : ISensor
    {
        private bool _initialized;

        /// <summary>
        /// The last part of the type name, which the program shows and matches.
        /// </summary>
        public string GetSensorType()
        {
            return GetType().Name;
        }

        public bool Initialize()
        {
            _initialized = true;
            return true;
        }

        public void Release()
        {
            _initialized = false;
        }

        public bool Measure(out float X, out float Y, out float Z)
        {
            X = _initialized ? 95.047f : 0;
            Y = _initialized ? 100.0f : 0;
            Z = _initialized ? 108.883f : 0;
            return _initialized;
        }
    }
}
