using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace PelleVio
{
    public partial class SharedPinnedByteArray : IDisposable
    {
        #region Asset

        /// <summary>
        /// Byte buffer pinned for its whole lifetime, so BitPtr stays valid until the handle is
        /// freed; lifetime is tracked by a reference count.
        /// </summary>
        byte[] _valueArray;

        GCHandle _cHandle;

        IntPtr _bitPtr;

        int _length;

        int _refCount;

        bool _disposed = false;

        #endregion

        /// <summary>
        /// Zeroes native memory through the pinned address.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "RtlZeroMemory")]
        private static extern void ZeroMemory(IntPtr destination, int length);

        #region Asset Access 

        /// <summary>
        /// Get object associated IntPtr
        /// </summary>
        public IntPtr BitPtr => _bitPtr;

        /// <summary>
        /// Get/Set object associated array length
        /// </summary>
        public int Length { get => _length; set => _length = value; }

        #endregion

        #region System 

        /// <summary>
        /// Create a new SharedPinnedByteArray instance of setted length.
        /// <para>* ReleaseReference will be raised on caller side and deallocation will be issued as soon as references count is set to zero.</para>
        /// </summary>
        /// <returns>New instance of SharedPinnedByteArray</returns>
        public static SharedPinnedByteArray Create(int length)
        {
            // The new instance starts with one reference that belongs to the caller.
            return new SharedPinnedByteArray(length);
        }

        /// <summary>
        /// Clear inner array in setting all items values to zero.
        /// </summary>
        public void Clear()
        {
            try
            {
                // warning pinned array : setting zero using _bitPtr
                ZeroMemory(_bitPtr, _length);
                // warning pinned array : setting zero using _bitPtr
            }
            catch (Exception ex)
            {
                // The "as" cast yields null for any exception that is not ExceptionToClipboad, so
                // the original exception is dropped.
                ExceptionManager.WriteError("SharedPinnedByteArray Clear Error", ex as ExceptionToClipboad);
            }
        }

        #endregion

        #region Logger 

        /// <summary>
        /// Compiled only in DEBUG builds, so its checks and throws never happen in release.
        /// </summary>
        [Conditional("DEBUG")]
        static void LogInstanceEvent(SharedPinnedByteArray instance, string changedParam)
        {
            if (instance != null)
            {
                Debug.WriteLine("Shared Pinned Byte Array Instance Changing (" + changedParam + ") :" + EnumerateBytesStreamsPtr() + " " + instance.ToString());
                // Throws when the count is zero, i.e. on use after the last release or Dispose.
                if ((instance._refCount == 0) || ((instance.Length > 0) && (instance._cHandle.IsAllocated == false)))
                {
                    throw new InvalidOperationException("Missing reference assiciated to Shared Pinned Byte Array");
                }
            }
        }

        #endregion

        #region Constructor 

        /// <summary>
        /// Sole cotr.
        /// </summary>
        private SharedPinnedByteArray(int length)
        {
            _valueArray = new byte[length];
            // Pinning stops the GC moving the array, so the raw address stays valid.
            _cHandle = GCHandle.Alloc(_valueArray, GCHandleType.Pinned);
            _bitPtr = Marshal.UnsafeAddrOfPinnedArrayElement(_valueArray, 0);
            _length = length;
            _refCount = 1;
            LogInstanceEvent(this, "Constructor");
        }

        #endregion

        #region Disposable Implementation 

        /// <summary>
        /// Add a reference to the current SharedPinnedByteArray.
        /// <para> * Increase the references count (_refCount).</para>   
        /// <para> * Should be used when the current class is contained in a bigger class instance.</para>    
        /// <para> * Used when this class is an inner member in an external class.</para>    
        /// </summary>
        public void AddReference()
        {
            LogInstanceEvent(this, "AddReference");
            // Each AddReference needs a matching ReleaseReference, or the buffer stays pinned.
            _refCount++;
        }

        /// <summary>
        /// Release a reference to the current SharedPinnedByteArray.
        /// <para>* Decrement _refCount.</para>   
        /// <para>* Dipose when _refCount equal zero.</para>   
        /// </summary>
        public void ReleaseReference()
        {
            LogInstanceEvent(this, "ReleaseReference");
            // The last release disposes, which sets the count to zero, so no further use is
            // allowed after that.
            if (_refCount == 1)
            {
                Dispose(true);
            }
            else
            {
                _refCount--;
            }
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// True after Dispose or the final ReleaseReference.
        /// </summary>
        public bool Disposed => _disposed;

        /// <summary>
        /// Call Dispose(true) and supress finalization.
        /// </summary>
        public void Dispose()
        {
            LogInstanceEvent(this, "Disposing");
            if (!_disposed)
            {
                Dispose(true);
                // There is no finalizer in this class; this call only matters for derived types
                // that add one.
                GC.SuppressFinalize(this);
            }
        }

        /// <summary>
        /// Dispose inner object.
        /// </summary>
        /// <param name="disposing">True when Dispose (public member implementation) are explicitly called</param>
        // Dispose(bool disposing) executes in two distinct scenarios.
        // If disposing equals true, the method has been called directly or indirectly by a user's code. Managed and unmanaged resources can be disposed.
        // If disposing equals false, the method has been called by the runtime from inside the finalizer and you should not reference other objects. Only unmanaged resources can be disposed.
        // warning pinned array : this func Release Handling
        protected virtual void Dispose(bool disposing)
        {
            LogInstanceEvent(this, "Disposed");

            // The already-disposed guard applies only to the false path; with true, a second call
            // sees the freed handle and only resets the counters.
            if (disposing == false)
            {
                if (_disposed) { return; }
            }

            // warning pinned array
            // Call the appropriate methods to clean up unmanaged resources here.
            // If disposing is false, only the following code is executed.

            if (_cHandle.IsAllocated)
            {
                try
                {
                    // Zeroes the contents before unpinning, so the data does not remain in the
                    // array.
                    Clear();
                    _cHandle.Free();
                    _disposed = true;
                    _refCount = 0;
                    _length = 0;
                    _bitPtr = IntPtr.Zero;
                }
                catch (Exception ex)
                {
                    // On failure _disposed stays false, so a later Dispose tries again.
                    Trace.WriteLine("SharedPinnedByteArray Dispose Error : " + ex);
                }
            }
            else
            {
                _disposed = true;
                _refCount = 0;
                _length = 0;
            }

        }
        #endregion

        #region IObject Implementation 

        public override string ToString()
        {
            return _bitPtr.ToInt64() + "[SharedPinnedByteArray L:" + _length + ",R:" + _refCount + ",D:" + _disposed + "]";
        }

        #endregion

    }


}
