// Stands in for CefSharp (the Chromium browser engine for .NET), not served here: the engine switch, the WPF browser
// control and its console messages. There is no Chromium here: the engine is never initialised and the browser runs
// no script.
using System;
using System.Windows.Controls;

namespace CefSharp
{
    public static class Cef
    {
        /// <summary>Never true here: the engine is not available.</summary>
        public static bool? IsInitialized => false;

        public static void Shutdown() { }
    }

    public interface IWebBrowser : IDisposable { }

    public class ConsoleMessageEventArgs : EventArgs
    {
        public ConsoleMessageEventArgs(string message, string source, int line)
        {
            Message = message;
            Source = source;
            Line = line;
        }

        public string Message { get; }

        public string Source { get; }

        public int Line { get; }
    }

    public static class WebBrowserExtensions
    {
        /// <summary>Runs nothing: there is no engine to run the script.</summary>
        public static void ExecuteScriptAsync(this IWebBrowser browser, string script) { }
    }
}

namespace CefSharp.Wpf
{
    public class ChromiumWebBrowser : ContentControl, IWebBrowser
    {
        public ChromiumWebBrowser() { }

        public ChromiumWebBrowser(string address) { Address = address; }

        public string Address { get; set; }

        public void Dispose() { }
    }
}
