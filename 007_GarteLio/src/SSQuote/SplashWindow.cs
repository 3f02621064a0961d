using RenveNex;

namespace SSQuote
{
    /// <summary>
    /// The quoting window's splash: the program's splash (RenveNex.Splash), shown on its own thread
    /// while the window starts up and closed once the window is ready.
    /// </summary>
    public class SplashWindow
    {
        public void Show()
        {
            Splash.CreateSplash();
        }

        public void Close()
        {
            Splash.Shutdown();
        }
    }
}
