using System;
using System.IO;
using System.Reflection;
using SELSALIO.Driver.IPlugIn;

namespace SuperSignWB.Tests
{
    /// <summary>
    /// Loads a plug-in as DriverInterface.loadDriverDll does: the assembly file by path, the first
    /// type that implements CommonInterface, wrapped in IPlugInWrapper and initialized.
    /// </summary>
    internal static class PlugInHost
    {
        public static IPlugInWrapper Load(string assemblyName)
        {
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, assemblyName + ".dll");
            Assembly assembly = Assembly.LoadFile(Path.GetFullPath(file));
            foreach (Type type in assembly.GetTypes())
            {
                if (type.GetInterface("CommonInterface") != null)
                {
                    var plugIn = new IPlugInWrapper((CommonInterface)Activator.CreateInstance(type));
                    plugIn.Initialize(assembly);
                    return plugIn;
                }
            }
            throw new InvalidOperationException("no plug-in in " + file);
        }
    }
}
