/*
 * Watches one file on disk while an outside program edits it, and reports finished edits through
 * the handler given to the constructor. Each instance adds itself to the static activeEdits list
 * when built and is taken out by Dispose, so Disposed and ActiveEditCount are both read from that
 * list. StartEditing attaches a FileSystemWatcher whose Changed events run fileChanged.
 * fileChanged waits for writes to settle and for the file to be released before calling the
 * handler. StopEditing or StopAllEditing end the watch, and cleanupResource disposes the timer and
 * watcher and can delete the file.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace PelleVio
{
    public sealed partial class WaitForEdit : IDisposable
    {
        public delegate void FileEditedHandler(string editedFile);

        private delegate bool EnumerateWindowHandlers(IntPtr window, int lParam);

        public static int ActiveEditCount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return activeEdits.Count; }
        }

        /// <summary>
        /// Shared by all instances; a WaitForEdit counts as live exactly while it is in this list.
        /// </summary>
        private static List<WaitForEdit> activeEdits = new List<WaitForEdit>();
        
        private FileEditedHandler _fileEditedEvent;
        /// <summary>
        /// Private, so handlers come only through the constructor.
        /// </summary>
        private event FileEditedHandler OnFileEdited
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add => _fileEditedEvent += value;
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove => _fileEditedEvent -= value;

        }

        private string _originalFile;
        private string _editedFile;
        private DateTime _lastChange;
        private IntPtr _windowHandle;
        private Process _process;
        private object _resource;
        private Timer _timer;
        private FileSystemWatcher _watcher;
        private bool _running;
        private bool _deleteAll;
        public string EditedFile
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _editedFile; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set { _editedFile = value; }
        }

        public object ReferencedObject
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _resource; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set { _resource = value; }
        }

        public string OriginalFile
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _originalFile; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _originalFile = value; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public WaitForEdit(string editedFile, FileEditedHandler editedHandler, bool removeOnExit, object referencedObject = null)
        {
            EditedFile = editedFile;
            OnFileEdited += editedHandler;
            _deleteAll = removeOnExit;
            ReferencedObject = referencedObject;
            // The list holds a reference until Dispose, so the instance stays reachable even if
            // the caller drops it.
            activeEdits.Add(this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void packageClosed(object sender, EventArgs e)
        {
            StopEditing();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StartEditing()
        {   // Instantiate when or as you begin editing
            _watcher = new FileSystemWatcher();
            // Directory and file name are split so Changed fires only for this one file.
            _watcher.Path = Path.GetDirectoryName(EditedFile);
            _watcher.Filter = Path.GetFileName(EditedFile);
            _watcher.Changed += fileChanged;
            _watcher.EnableRaisingEvents = true;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StopEditing()
        {   // Dispose of the object when or just before you stop editing
            // Clears the handle and closes the process first; Dispose then returns at once if this
            // instance was already removed.
            _windowHandle = IntPtr.Zero;
            if (_process != null)
            {
                _process.Close();
                _process = null;
            }
            Dispose();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void StopAllEditing()
        {
            // Walks backwards because each StopEditing removes its entry; with three entries it
            // visits indices 2, 1, 0, and the shrinking list never shifts an unvisited entry.
            var i = activeEdits.Count;
            while (i > 0)
            {
                --i;
                activeEdits[i].StopEditing();
            }
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void checkResource()
        {
            SendMessage(_windowHandle, 515, 0, 0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void runResource()
        {   
            IntPtr hwnd = _windowHandle;
            // The handle is zero while EnumWindows runs, then the value saved in hwnd is put back.
            _windowHandle = new IntPtr();
            _timer = new Timer();
            _timer.Tick += timerTick;
            // A Windows Forms timer: it ticks every 1000 ms on the thread running the message
            // loop.
            _timer.Interval = 1000;
            _timer.Enabled = false;
            EnumWindows(storeWindowHandle, 0);
            _windowHandle = hwnd;
            // _running is set before Start so cleanupResource will dispose this timer.
            _running = true;
            _timer.Start();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void timerTick(object sender, EventArgs e)
        {
            checkResource();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void fileChanged(object sender, FileSystemEventArgs e)
        {   
            this._lastChange = File.GetLastWriteTime(e.FullPath);

            // Fires early when the last write is more than a second old. A write at 10:00:00 seen
            // at 10:00:02 calls the handler here and again after the file is released.
            if (this._lastChange.Ticks + TimeSpan.TicksPerSecond < DateTime.Now.Ticks) {
                _fileEditedEvent?.Invoke(e.FullPath);
            }

            // Check whether writing has ceased
            System.Threading.Thread.Sleep(300);
            // Polls every 300 ms until the write time stops changing between two reads.
            while (File.GetLastWriteTime(e.FullPath)
                   != this._lastChange) {
                this._lastChange = File.GetLastWriteTime(e.FullPath);
                System.Threading.Thread.Sleep(300);
            }

            // Check if file is still open by another application
            while (true) {
                // FileShare.None fails while any other handle is open; any exception is treated as
                // still open. These loops block the watcher's callback thread.
                try {
                    // Try opening the file in exclusive mode
                    var fs = File.Open(e.FullPath, FileMode.Open, 
                                       FileAccess.Read, 
                                       FileShare.None);
                    fs.Close();
                    // No exception thrown -> file is no longer open
                    // -> call event handler and finish
                    _fileEditedEvent?.Invoke(e.FullPath);
                    break;
                } catch {
                    // Exception thrown -> file is still open 
                    // -> wait and check again
                    System.Threading.Thread.Sleep(300);
                }
            }
        }

        public bool Disposed { [MethodImpl(MethodImplOptions.NoInlining)]
            get { return !activeEdits.Contains(this);} }

        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            // Removal from activeEdits is the disposed state, so a second call does nothing.
            if (Disposed) return;
            activeEdits.Remove(this);
            cleanupResource(_deleteAll);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void cleanupResource(bool removeOnExit)
        {   // Usually called when all the action is over. Deletes file etc.
            // Only runResource creates the timer and sets _running, so the timer is disposed only
            // when it exists.
            if (_running)
            {
                _timer.Enabled = false;
                _timer.Dispose();
            }
            _watcher?.Dispose();
            // Cleanup Resource.
            _running = false;
            // The file is deleted only when removeOnExit was set and the file still exists; after
            // this EditedFile reads as null.
            if (removeOnExit && File.Exists(EditedFile)) File.Delete(EditedFile);
            EditedFile = null;
            ReferencedObject = null;
        }

        [DllImport("User32.dll")]
        private static extern int EnumWindows(EnumerateWindowHandlers handler, int lParam);

        [DllImport("User32.dll")]
        private static extern int SendMessage(IntPtr window, int Msg, int wp, int lp);
    }
}
