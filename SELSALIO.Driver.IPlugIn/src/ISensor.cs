/*
 * Sensor contract: setup, release, and Measure giving X, Y, Z plus success.
 */
namespace SELSALIO.Driver.IPlugIn
{
    public interface ISensor
    {
        string GetSensorType();
        bool Initialize();
        void Release();
        bool Measure(out float X, out float Y, out float Z);
    }
}
