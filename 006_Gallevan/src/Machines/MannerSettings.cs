using System;
using System.IO;
using System.Linq;
using System.Reflection;
using GarteLio.Exceptions;

namespace PrideTra.Manners
{
    /// <summary>
    /// A manner: the plug-in that runs a machine; its property generator makes the slabtributes of
    /// imported slabs.
    /// </summary>
    public class Manner
    {
        public ISlabPropertyGenerator PropertyGenerator { get; set; }
    }

    /// <summary>
    /// Loads the manner plug-ins: the assemblies in the Manners folder beside the program; the
    /// first type there that implements ISlabPropertyGenerator is the property generator.
    /// </summary>
    public static class MannerSettings
    {
        private static Manner loaded;

        public static string MannerFolder => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Manners");

        /// <summary>
        /// The manner, loaded once; reload loads it again. With no plug-in there is no property
        /// generator; a plug-in that cannot be loaded throws MannerLoadException.
        /// </summary>
        public static Manner MannerLoader(bool reload)
        {
            if (loaded != null && !reload)
                return loaded;

            var manner = new Manner();
            if (Directory.Exists(MannerFolder))
            {
                foreach (var file in Directory.GetFiles(MannerFolder, "*.dll"))
                {
                    try
                    {
                        var generator = Assembly.LoadFrom(file).GetTypes()
                            .FirstOrDefault(type => typeof(ISlabPropertyGenerator).IsAssignableFrom(type) && !type.IsAbstract);
                        if (generator != null)
                        {
                            manner.PropertyGenerator = (ISlabPropertyGenerator)Activator.CreateInstance(generator);
                            break;
                        }
                    }
                    catch (Exception failure) when (!(failure is MannerLoadException))
                    {
                        throw new MannerLoadException($"The manner {Path.GetFileName(file)} could not be loaded: {failure.Message}", failure);
                    }
                }
            }

            loaded = manner;
            return manner;
        }
    }
}

namespace GarteLio.Exceptions
{
    /// <summary>
    /// A manner plug-in that could not be loaded.
    /// </summary>
    public class MannerLoadException : System.Exception
    {
        public MannerLoadException(string message, System.Exception inner) : base(message, inner)
        {
        }
    }
}
