using System.Threading;
using GalviNia;
using GallevanFieldHost.ViewModel;
using Xunit;

namespace Desktop.Tests
{
    public class CDHostViewModelTests
    {
        [Fact]
        public void AScanWithNoScannerAttachedHandsOnNoBlock()
        {
            var host = new CDHostViewModel("field host");
            int blocks = 0;

            host.ScanAsync(new NetworkCamera { id = "cam1", CPU = "10.0.0.5" }, block => blocks++, 2048, "mv1", 10, CancellationToken.None).Wait();

            Assert.Equal(0, blocks);
        }
    }
}
