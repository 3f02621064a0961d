// Mono's test host can crash when WinForms tests load classes on several threads at once: run one test at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Desktop.Tests
{
    internal static class TestSettings
    {
        /// <summary>
        /// Settings the code saves under the user's application data (PublicSettings, ControlSettings and
        /// Mono's key store) go to a temporary folder for the whole test run, never to the real ones.
        /// </summary>
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void KeepSettingsOutOfTheUserFolder()
        {
            string folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "Desktop.Tests-" + System.Guid.NewGuid().ToString("N"));
            System.Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", System.IO.Path.Combine(folder, "config"));
            System.Environment.SetEnvironmentVariable("XDG_DATA_HOME", System.IO.Path.Combine(folder, "data"));
            System.AppDomain.CurrentDomain.DomainUnload += (sender, e) => { if (System.IO.Directory.Exists(folder)) System.IO.Directory.Delete(folder, true); };
        }
    }
}

namespace System.Runtime.CompilerServices
{
    /// <summary>
    /// The compiler's marker for module initializers, which .NET Framework does not declare.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, Inherited = false)]
    internal sealed class ModuleInitializerAttribute : Attribute { }
}
