using System;
using System.IO;
using System.Net;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using CefSharp;
using CefSharp.Wpf;

using System.Collections.Concurrent;
using System.Timers;

using ClasslibCPP;

using TelbeRo;

namespace ObtaNor.TelneVex2
{
    /// <summary>
    /// Interaction logic for GLBViewer.xaml
    /// </summary>
    public partial class GLBViewer : Window
    {
        private HttpListener _httpListener;
        private Thread _serverThread;
        private ChromiumWebBrowser _browser;

        private readonly int _port;
        private readonly string _sessionId;
        private readonly string _sessionDir;
        private readonly string _htmlPath;
        private readonly string _basePath;
        private string _currentGlbPath; // Track currently loaded GLB
        private volatile bool _isShuttingDown;

        // In-memory storage for GLB files (localhost-only, no external network transmission)
        private readonly System.Collections.Generic.Dictionary<string, byte[]> _glbFileStorage;

        // Debug flag - controls verbose CEF message display (default: false)
        private readonly bool _debugMode;

        #region CefSharp session management

        private static bool _cefInitializedForCurrentPackage = false;
        private static readonly object _cefInitLock = new object();

        /// <summary>
        /// Shuts down CefSharp - call this on app exit to avoid "crashed" warnings
        /// </summary>
        public static void ShutdownCef()
        {
            lock (_cefInitLock)
            {
                if (Cef.IsInitialized == true)
                {
                    Cef.Shutdown();
                    _cefInitializedForCurrentPackage = false;
                }
            }
        }

        #endregion

        #region Session management and cleanup

        /// <summary>
        /// Periodic cleanup of abandoned session directories (older than 1 hour)
        /// </summary>
        public static void CleanupOldSessions()
        {
            try
            {
                var tempBase = System.IO.Path.GetTempPath();
                var cutoffTime = DateTime.Now.AddHours(-1);

                foreach (var dir in System.IO.Directory.GetDirectories(tempBase, "GallevanGLB_*"))
                {
                    var dirInfo = new System.IO.DirectoryInfo(dir);
                    if (dirInfo.LastAccessTime < cutoffTime)
                    {
                        try
                        {
                            System.IO.Directory.Delete(dir, true);
                        }
                        catch { }
                    }
                }
            }
            catch { }
        }

        protected override void OnClosed(EventArgs e)
        {
            _isShuttingDown = true;

            try
            {
                if (_httpListener != null && _httpListener.IsListening)
                {
                    _httpListener.Stop();
                    _httpListener.Close();
                }
            }
            catch { }

            try
            {
                if (_serverThread != null && _serverThread.IsAlive)
                {
                    _serverThread.Join(500);
                }
            }
            catch { }

            try
            {
                if (_browser != null)
                {
                    _browser.Dispose();
                }
            }
            catch { }

            // Don't shutdown CefSharp - leaving it running avoids "crashed" warnings from late callbacks
            // CefSharp stays running until the main app exits

            base.OnClosed(e);

        }

        #endregion

        #region Event handlers

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                Close();
            }
        }

        private void Header_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                DragMove();
            }
        }

        private void BtnMinimize_Click(object sender, RoutedEventArgs e)
        {
            WindowState = WindowState.Minimized;
        }

        private void BtnMaximize_Click(object sender, RoutedEventArgs e)
        {
            if (WindowState == WindowState.Maximized)
            {
                WindowState = WindowState.Normal;
                btnMaximize.Content = "□";
            }
            else
            {
                WindowState = WindowState.Maximized;
                btnMaximize.Content = "❐";
            }
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        #endregion

        private void Browser_ConsoleMessage(object sender, ConsoleMessageEventArgs e)
        {
            if (_debugMode == false)
            {
                return;
            }
            Application.Current.Dispatcher.InvokeAsync(() =>
            {
                // Only show debug overlay in debug builds, not in Release
#if DEBUG
                try
                {
                    string displayMessage = e.Message;
                    int consoleCall = 0xffff;

                    // Check for spacing message as JSON with console_call 42
                    if (e.Message.Contains("\"console_call\":42"))
                    {
                        consoleCall = 42;
                   }

                    if (consoleCall != 0xffff)
                        displayMessage += $" =42";

                    // Display debug message
                    SOMELogDebugging.log_debug_message(this, "CEF", displayMessage);
                }
                catch
                {
                    // Fallback to basic message if formatting fails
                    SOMELogDebugging.log_debug_message(this, "CEF", e.Message);
                }
#else
                // Release build - silently ignore debug messages
#endif
            });
        }

        #region HTML/JS load and export functions

        /// <summary>
        /// Load a new GLB file into the loaded HTML file and re-render
        /// This replaces the current model while keeping the Three.js setup intact
        /// </summary>
        /// <param name="sourceGlbPath">Path to the GLB file to load</param>
        public void LoadGLBFile(string sourceGlbPath)
        {
            if (string.IsNullOrEmpty(sourceGlbPath))
            {
                System.Diagnostics.Debug.WriteLine("[GLB] Cannot load file: path is empty");
                return;
            }

            if (false == File.Exists(sourceGlbPath))
            {
                System.Diagnostics.Debug.WriteLine($"[GLB] Cannot load file: not found at {sourceGlbPath}");
                return;
            }

            try
            {
                _currentGlbPath = NormalizePath(sourceGlbPath);
                var glbFileName = Path.GetFileName(sourceGlbPath);
                var glbUrl = $"http://localhost:{_port}/model/{glbFileName}";
                var jsUrl = glbUrl.Replace("\\", "\\\\").Replace("'", "\\'");

                // Read GLB file and store in memory
                byte[] glbBytes = File.ReadAllBytes(sourceGlbPath);
                _glbFileStorage[glbFileName] = glbBytes;

                const string step = "3ds.GLGL Loaded GLB";
                SOMELogDebugging.log_debug_message(this, step, _currentGlbPath);

                // Call JavaScript function to load GLB in existing scene
                var jsCode = $@"
                    if (typeof loadGLBFile === 'function') {{
                        loadGLBFile('{jsUrl}');
                    }} else {{
                        console.warn('loadGLBFile not available - page may not be loaded yet');
                    }}
                ";

                _browser.ExecuteScriptAsync(jsCode);

                const string step2 = "GLGL.3ds called LoadGLBFile: loaded GLB file";
                SOMELogDebugging.log_debug_message(this, step2, _currentGlbPath);
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine($"[GLB] Error loading file: {ex.Message}");
            }
        }

        /// <summary>
        /// Load an additional GLB file without modifying the currently tracked GLB path
        /// Used for conveyor GLB distinct from the main GLGL file
        /// </summary>
        public string LoadAdditionalGLBFile(string sourceGlbPath)
        {
            if (string.IsNullOrEmpty(sourceGlbPath))
            {
                System.Diagnostics.Debug.WriteLine("[GLB] Cannot load file: path is empty");
                return null;
            }

            if (!File.Exists(sourceGlbPath))
            {
                System.Diagnostics.Debug.WriteLine($"[GLB] Cannot load file: not found at {sourceGlbPath}");
                return null;
            }

            try
            {
                var glbFileName = Path.GetFileName(sourceGlbPath);
                var glbUrl = $"http://localhost:{_port}/model/{glbFileName}";
                var jsUrl = glbUrl.Replace("\\", "\\\\").Replace("'", "\\'");

                // Read GLB file and store in memory
                byte[] glbBytes = File.ReadAllBytes(sourceGlbPath);
                _glbFileStorage[glbFileName] = glbBytes;

                const string step = "3ds.GLGL Loaded additional GLB";
                SOMELogDebugging.log_debug_message(this, step, sourceGlbPath);

                // Call JavaScript function to load GLB in existing scene (scene flag makes it co-exist)
                var jsCode = $@"
                    if (typeof loadGLBFile === 'function') {{
                        loadGLBFile('{jsUrl}');
                    }} else {{
                        console.warn('loadGLBFile not available - page may not be loaded yet');
                    }}
                ";

                _browser.ExecuteScriptAsync(jsCode);

                const string step2 = "GLGL.3ds called LoadAdditionalGLBFile: loaded additional GLB file";

                SOMELogDebugging.log_debug_message(this, step2, sourceGlbPath);

                return sourceGlbPath;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine($"[GLB] Error loading file: {ex.Message}");

                return null;
            }
        }

        /// <summary>
        /// Modify the currently loaded GLB by basename lookup in the in-memory store
        /// </summary>
        public void ModifyLoadedGLB(string glbFileName, Action<string> modificationAction)
        {
            if (string.IsNullOrEmpty(glbFileName))
            {
                System.Diagnostics.Debug.WriteLine("[GLB] Cannot modify: GLB file name is empty");
                return;
            }

            try
            {
                // Write GLB from memory to disk temporarily for modifications (deleted after LoadGLBFile reads it)
                if (_glbFileStorage.TryGetValue(glbFileName, out byte[] glbBytes))
                {
                    string tempGlbPath = Path.Combine(_sessionDir, glbFileName);
                    File.WriteAllBytes(tempGlbPath, glbBytes);

                    // Execute the modification action
                    modificationAction(tempGlbPath);
                }
                else
                {
                    System.Diagnostics.Debug.WriteLine($"[GLB] GLB file '{glbFileName}' not found in storage");
                    return;
                }

                // Delete HTML cache files to force regeneration with new GLB
                // This is critical because HTML files contain absolute paths to GLB files
                try
                {
                    string glbFileNameWithoutExt = Path.GetFileNameWithoutExtension(glbFileName);
                    string htmlDirectory = GLBHTMLLoad.getHTMLCacheDirectory();
                    
                    // Delete both optimized and non-optimized HTML versions
                    string[] htmlFilesToDelete =
                    {
                        Path.Combine(htmlDirectory, glbFileNameWithoutExt + "_optimized.html"),
                        Path.Combine(htmlDirectory, glbFileNameWithoutExt + "_optimized.loader.js"),
                        Path.Combine(htmlDirectory, glbFileNameWithoutExt + ".html"),
                        Path.Combine(htmlDirectory, glbFileNameWithoutExt + ".loader.js")
                    };

                    foreach (string htmlFile in htmlFilesToDelete)
                    {
                        if (File.Exists(htmlFile))
                        {
                            File.Delete(htmlFile);
                            System.Diagnostics.Debug.WriteLine($"[GLB] Deleted cached HTML: {Path.GetFileName(htmlFile)}");
                        }
                    }
                }
                catch (Exception deleteEx)
                {
                    System.Diagnostics.Debug.WriteLine($"[GLB] Warning: Could not delete HTML cache: {deleteEx.Message}");
                    // Continue anyway - not fatal
                }

                // Reload the modified GLB into viewer (stores the modified bytes)
                LoadGLBFile(Path.Combine(_sessionDir, glbFileName));

                // Remove the temporary copy now that it is back in storage
                File.Delete(Path.Combine(_sessionDir, glbFileName));

                System.Diagnostics.Debug.WriteLine($"[GLB] Modified and reloaded (HTML cache cleared): {glbFileName}");
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine($"[GLB] Modification failed: {ex.Message}");
            }
        }

        /// <summary>
        /// Get the working directory for modifications
        /// </summary>
        public string GetWorkingDirectory()
        {
            return _sessionDir;
        }

        /// <summary>
        /// Get the working model directory for GLB files
        /// </summary>
        public string GetModelDirectory()
        {
            return _sessionDir;
        }

        public string GetCurrentGlbPath()
        {
            return _currentGlbPath;
        }

        private void OnWindowSizeChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
        }

        private static string NormalizePath(string path)
        {
            return Path.GetFullPath(path);
        }

        #endregion
    }
}
