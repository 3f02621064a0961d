using Gallevan;
using Gallevan.Properties;
using Xunit;

namespace Desktop.Tests
{
    public class GallevanTests
    {
        [Fact]
        public void SplashInformationComesFromTheAssemblyAndTheIconsFromItsResources()
        {
            string version = null, copyright = "kept", product = null, description = null;
            ApplicationInfo.GetAssemblyInfo("Gallevan", ref version, ref copyright, ref product, ref description);
            Assert.Equal("1.0.0.0", version);
            Assert.Equal("Gallevan", product);
            Assert.Null(copyright);

            string unknown = "kept";
            ApplicationInfo.GetAssemblyInfo("NoSuchAssembly", ref unknown, ref copyright, ref product, ref description);
            Assert.Equal("kept", unknown);

            Assert.NotNull(Resources.Icon32Bit);
            Assert.Equal(64, Resources.Icon64Bit.Width);
        }
    }
}
