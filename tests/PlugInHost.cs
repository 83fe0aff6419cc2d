using System;
using System.IO;
using System.Reflection;
using SELSALIO.Driver.IPlugIn;
using SuperSign_WB.Helper;

namespace SuperSignWB.Tests
{
    /// <summary>
    /// Loads a plug-in as DriverInterface.loadDriverDll does: the assembly from the plug-in folder
    /// by path, the first type that implements CommonInterface, wrapped in IPlugInWrapper and
    /// initialized.
    /// </summary>
    internal static class PlugInHost
    {
        public static readonly string Folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Functions.getPlugInPath());

        public static IPlugInWrapper Load(string destination)
        {
            foreach (string file in Directory.GetFiles(Folder, Functions.getIPlugInText()))
            {
                Assembly assembly = Assembly.LoadFile(Path.GetFullPath(file));
                foreach (Type type in assembly.GetTypes())
                {
                    if (type.GetInterface(Functions.IPlugin) != null && type.FullName.Contains(destination))
                    {
                        var plugIn = new IPlugInWrapper((CommonInterface)Activator.CreateInstance(type));
                        plugIn.Initialize(assembly);
                        return plugIn;
                    }
                }
            }
            throw new InvalidOperationException("no plug-in for " + destination);
        }

        /// <summary>
        /// Hands a request to the plug-in as SetEventToTarget does: its public Request method.
        /// </summary>
        public static void Request(IPlugInWrapper plugIn, CommonEventArgs request)
        {
            plugIn._plugIn.GetType().GetMethod(Functions.getReceiveEvent()).Invoke(plugIn._plugIn, new object[] { request });
        }
    }
}
