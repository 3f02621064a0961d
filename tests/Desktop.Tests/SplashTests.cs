using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using RenveNex;
using Xunit;

namespace Desktop.Tests
{
    public class SplashTests
    {
        private static T WaitFor<T>(Func<T> probe) where T : class
        {
            for (int i = 0; i < 200; i++)
            {
                Application.DoEvents();
                T value = probe();
                if (value != null)
                {
                    return value;
                }
                Thread.Sleep(50);
            }
            return null;
        }

        [Fact]
        public void SplashShowsOnItsOwnThreadAndHandsOverToTheMainWindowOnShutdown()
        {
            using (Form main = new Form())
            {
                IntPtr handle = main.Handle;
                bool mainShown = false;
                Splash.CreateSplash();
                Splash.Title = "Gallevan";
                Splash.parent = main;
                Splash.parentShow = new Splash.ShowMainWindow(() => mainShown = true);

                Form splash = WaitFor(() => Application.OpenForms.OfType<Splash>().FirstOrDefault(f => f.Created));
                Assert.NotNull(splash);
                Assert.NotNull(splash.BackgroundImage);

                Splash.Shutdown();
                Assert.NotNull(WaitFor(() => mainShown ? "shown" : null));
                Assert.NotNull(WaitFor(() => Application.OpenForms.OfType<Splash>().Any() ? null : "closed"));
            }
        }
    }
}
