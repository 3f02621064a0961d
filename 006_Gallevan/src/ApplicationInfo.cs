using System;
using System.Linq;
using System.Reflection;

namespace Gallevan
{
    /// <summary>
    /// Reads the version and descriptive attributes of a loaded assembly.
    /// </summary>
    public static class ApplicationInfo
    {
        /// <summary>
        /// Fills in the version, copyright, product and description of the loaded assembly of the
        /// given name; values of an assembly that is not loaded stay as they were.
        /// </summary>
        public static void GetAssemblyInfo(string assemblyName, ref string version, ref string copyright, ref string product, ref string description)
        {
            Assembly assembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == assemblyName);
            if (assembly == null)
            {
                return;
            }
            version = assembly.GetName().Version.ToString();
            copyright = assembly.GetCustomAttribute<AssemblyCopyrightAttribute>()?.Copyright;
            product = assembly.GetCustomAttribute<AssemblyProductAttribute>()?.Product;
            description = assembly.GetCustomAttribute<AssemblyDescriptionAttribute>()?.Description;
        }
    }
}
