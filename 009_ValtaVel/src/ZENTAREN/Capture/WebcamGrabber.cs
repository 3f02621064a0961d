using DirectShowLib;
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace ZENTAREN.Capture
{
    /// <summary>
    /// Captures frames through a SampleGrabber callback into one shared buffer. The buffer is
    /// guarded by locking on this instance, and a reset event signals when a fresh frame has
    /// arrived.
    /// </summary>
    internal class WebcamGrabber : ISampleGrabberCB, IDisposable
    {
        [DllImport("oleaut32.dll", EntryPoint = "OleCreatePropertyFrame", CharSet = CharSet.Unicode, ExactSpelling = true)]
        public static extern int OleCreatePropertyFrame(IntPtr hwndOwner, int x, int y, [MarshalAs(UnmanagedType.LPWStr)] string caption, int objectCount, [MarshalAs(UnmanagedType.Interface)] ref object objects, int pageCount, IntPtr pages, int lcid, int reserved, IntPtr reservedPointer);

        [DllImport("kernel32.dll", EntryPoint = "RtlMoveMemory", SetLastError = false)]
        private static extern void CopyMemory(IntPtr destination, IntPtr source, int length);

        private IFilterGraph2 filterGraph;

        private IMediaControl mediaControl;

        private IBaseFilter grabberFilter;

        private ManualResetEvent frameReady;

        /// <summary>
        /// Written on the DirectShow streaming thread and read on the caller's thread, so it is
        /// volatile.
        /// </summary>
        private volatile bool frameCaptured;

        private bool running;

        private IntPtr frameBuffer;

        private int videoWidth;

        private int videoHeight;

        private int bitCount;

        public int BitsPerPixel;

        private Guid mediaSubType;

        private bool disposed;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public WebcamGrabber()
            : this(0)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public WebcamGrabber(int cameraIndex)
            : this(cameraIndex, -1)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public WebcamGrabber(int cameraIndex, int fps)
            : this(cameraIndex, fps, 640, 480)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public WebcamGrabber(int cameraIndex, int fps, int width, int height)
        {
            frameReady = new ManualResetEvent(false);
            DsDevice[] devices = DsDevice.GetDevicesOfCat(FilterCategory.VideoInputDevice);
            SetupGraph(devices[cameraIndex], fps, width, height);
        }

        public Guid MediaSubType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return mediaSubType;
            }
        }

        public int Width
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return videoWidth;
            }
        }

        public int Height
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return videoHeight;
            }
        }

        public int BitCount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return bitCount;
            }
        }

        /// <summary>
        /// Returns CoTaskMem memory that the caller must free. After a 5 s timeout the previous
        /// buffer contents are returned, not a fresh frame.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IntPtr GrabFrame()
        {
            frameReady.Reset();
            frameCaptured = false;
            frameReady.WaitOne(5000);
            // Padded stride times height, e.g. 640x480 at 24 bpp gives 1920*480 = 921600 bytes.
            int size = (videoWidth * (bitCount / 8) + 3) / 4 * 4 * videoHeight;
            IntPtr frame = Marshal.AllocCoTaskMem(size);
            Monitor.Enter(this);
            CopyMemory(frame, frameBuffer, size);
            Monitor.Exit(this);
            return frame;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Start()
        {
            if (running)
            {
                return;
            }
            RunGraph();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ShowPropertyPages()
        {
            IBaseFilter captureFilter;
            // Looks up the source filter by the name it was given in SetupGraph.
            int hr = filterGraph.FindFilterByName("Video Capture", out captureFilter);
            DsError.ThrowExceptionForHR(hr);
            ISpecifyPropertyPages propertyPages = captureFilter as ISpecifyPropertyPages;
            if (propertyPages == null)
            {
                return;
            }
            DsCAUUID pages;
            hr = propertyPages.GetPages(out pages);
            DsError.ThrowExceptionForHR(hr);
            try
            {
                object filter = captureFilter;
                // The return code is ignored; the page list is freed in all cases.
                OleCreatePropertyFrame(IntPtr.Zero, 0, 0, string.Empty, 1, ref filter, pages.cElems, pages.pElems, 0, 0, IntPtr.Zero);
            }
            finally
            {
                Marshal.FreeCoTaskMem(pages.pElems);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetPreviewPosition(int scr_left, int scr_top, int scr_width, int scr_height)
        {
            if (filterGraph is IVideoWindow iVideoWindow)
            {
                iVideoWindow.SetWindowPosition(scr_left, scr_top, scr_width, scr_height);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetPreviewWindow(Control ctl)
        {
            try
            {
                SetPreviewPosition(0, 0, ctl.Width, ctl.Height);
                if (filterGraph is IVideoWindow iVideoWindow)
                {
                    iVideoWindow.put_Owner(ctl.Handle);
                    iVideoWindow.put_WindowStyle(WindowStyle.Child | WindowStyle.Visible | WindowStyle.Border);
                }
            }
            catch
            {
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetOwner(IntPtr handle)
        {
            if (filterGraph is IVideoWindow iVideoWindow)
            {
                iVideoWindow.put_Owner(handle);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetupGraph(DsDevice dsDev, int fps, int width, int height)
        {
            filterGraph = new FilterGraph() as IFilterGraph2;
            grabberFilter = new SampleGrabber() as IBaseFilter;
            // The grabber's media type must be set before the graph is connected, so that the
            // capture pin is converted to RGB24.
            int hr = filterGraph.AddFilter(grabberFilter, "FILTER_GRABBER");
            DsError.ThrowExceptionForHR(hr);
            ISampleGrabber sampleGrabber = grabberFilter as ISampleGrabber;
            ConfigureMediaType(sampleGrabber);
            ConfigureBuffering(sampleGrabber);
            ICaptureGraphBuilder2 captureGraphBuilder = new CaptureGraphBuilder2() as ICaptureGraphBuilder2;
            try
            {
                hr = captureGraphBuilder.SetFiltergraph(filterGraph);
                DsError.ThrowExceptionForHR(hr);
                IBaseFilter baseFilter;
                hr = filterGraph.AddSourceFilterForMoniker(dsDev.Mon, null, "Video Capture", out baseFilter);
                DsError.ThrowExceptionForHR(hr);
                SetStreamFormat(captureGraphBuilder, baseFilter, fps, width, height);
                // Preview is rendered first, then capture is routed through the grabber into the
                // default renderer.
                hr = captureGraphBuilder.RenderStream(PinCategory.Preview, MediaType.Video, baseFilter, null, null);
                DsError.ThrowExceptionForHR(hr);
                hr = captureGraphBuilder.RenderStream(PinCategory.Capture, MediaType.Video, baseFilter, null, grabberFilter);
                DsError.ThrowExceptionForHR(hr);
            }
            finally
            {
                Marshal.ReleaseComObject(captureGraphBuilder);
                // Disposes the caller's DsDevice; it must not be used afterwards.
                dsDev.Dispose();
            }
            // The actual size and depth come from the negotiated connection, not from the request.
            AMMediaType aMMediaType = new AMMediaType();
            hr = sampleGrabber.GetConnectedMediaType(aMMediaType);
            DsError.ThrowExceptionForHR(hr);
            if (aMMediaType.formatType != FormatType.VideoInfo || aMMediaType.formatPtr == IntPtr.Zero)
            {
                throw new NotSupportedException("Unknown Grabber Media Format");
            }
            VideoInfoHeader videoInfoHeader = (VideoInfoHeader)Marshal.PtrToStructure(aMMediaType.formatPtr, typeof(VideoInfoHeader));
            videoWidth = videoInfoHeader.BmiHeader.Width;
            videoHeight = videoInfoHeader.BmiHeader.Height;
            bitCount = videoInfoHeader.BmiHeader.BitCount;
            BitsPerPixel = videoInfoHeader.BmiHeader.BitCount;
            mediaSubType = aMMediaType.subType;
            frameBuffer = Marshal.AllocCoTaskMem((videoWidth * (bitCount / 8) + 3) / 4 * 4 * videoHeight);
            DsUtils.FreeAMMediaType(aMMediaType);
            aMMediaType = null;
            // Mode 1 selects BufferCB, which receives a copy of the sample buffer rather than the
            // IMediaSample itself.
            hr = sampleGrabber.SetCallback(this, 1);
            DsError.ThrowExceptionForHR(hr);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ConfigureMediaType(ISampleGrabber sGrabber)
        {
            AMMediaType aMMediaType = new AMMediaType
            {
                majorType = MediaType.Video,
                subType = DirectShowLib.MediaSubType.RGB24,
                formatType = FormatType.VideoInfo
            };
            int hr = sGrabber.SetMediaType(aMMediaType);
            DsError.ThrowExceptionForHR(hr);
            DsUtils.FreeAMMediaType(aMMediaType);
            aMMediaType = null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ConfigureBuffering(ISampleGrabber sGrabber)
        {
            int hr = sGrabber.SetBufferSamples(BufferThem: false);
            DsError.ThrowExceptionForHR(hr);
            hr = sGrabber.SetOneShot(OneShot: false);
            DsError.ThrowExceptionForHR(hr);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetMediaSubTypeName(Guid media)
        {
            foreach (FieldInfo field in typeof(MediaSubType).GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                if (field.FieldType == typeof(Guid) && (Guid)field.GetValue(null) == media)
                {
                    return field.Name;
                }
            }
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetStreamFormat(ICaptureGraphBuilder2 capGraph, IBaseFilter baseFilt, int fps, int wantedWidth, int wantedHeight)
        {
            Guid category = PinCategory.Capture;
            Guid majorType = MediaType.Video;
            object ppint;
            int hr = capGraph.FindInterface(category, majorType, baseFilt, typeof(IAMStreamConfig).GUID, out ppint);
            DsError.ThrowExceptionForHR(hr);
            if (ppint == null)
            {
                return;
            }
            IAMStreamConfig iAMStreamConfig = (IAMStreamConfig)ppint;
            int capabilityCount;
            int piSize;
            hr = iAMStreamConfig.GetNumberOfCapabilities(out capabilityCount, out piSize);
            DsError.ThrowExceptionForHR(hr);
            if (capabilityCount <= 0)
            {
                throw new NotSupportedException("This device does not support VIDEOINFOHEADER");
            }
            if (piSize != Marshal.SizeOf(typeof(VideoStreamConfigCaps)))
            {
                throw new NotSupportedException("Unable to retrieve video device stream configuration information.");
            }
            AMMediaType bestType = null;
            int bestDifference = int.MaxValue;
            IntPtr capsPointer = Marshal.AllocCoTaskMem(piSize);
            try
            {
                for (int i = 0; i < capabilityCount; i++)
                {
                    AMMediaType mediaType;
                    hr = iAMStreamConfig.GetStreamCaps(i, out mediaType, capsPointer);
                    DsError.ThrowExceptionForHR(hr);
                    VideoStreamConfigCaps piObj = (VideoStreamConfigCaps)Marshal.PtrToStructure(capsPointer, typeof(VideoStreamConfigCaps));
                    // Frame intervals are in 100 ns units, e.g. 30 fps gives 10000000/30 = 333333.
                    // Modes that cannot run at that interval are skipped.
                    if (mediaType.majorType != MediaType.Video || mediaType.formatType != FormatType.VideoInfo || mediaType.formatPtr == IntPtr.Zero
                        || (fps > 0 && (piObj.MinFrameInterval > 10000000L / fps || piObj.MaxFrameInterval < 10000000L / fps)))
                    {
                        DsUtils.FreeAMMediaType(mediaType);
                        continue;
                    }
                    VideoInfoHeader videoInfoHeader = (VideoInfoHeader)Marshal.PtrToStructure(mediaType.formatPtr, typeof(VideoInfoHeader));
                    // Manhattan distance in pixels; on ties the earliest capability is kept. Each
                    // rejected media type is freed to avoid leaking its format block.
                    int difference = Math.Abs(videoInfoHeader.BmiHeader.Width - wantedWidth) + Math.Abs(videoInfoHeader.BmiHeader.Height - wantedHeight);
                    if (difference < bestDifference)
                    {
                        if (bestType != null)
                        {
                            DsUtils.FreeAMMediaType(bestType);
                        }
                        bestType = mediaType;
                        bestDifference = difference;
                    }
                    else
                    {
                        DsUtils.FreeAMMediaType(mediaType);
                    }
                }
            }
            finally
            {
                Marshal.FreeCoTaskMem(capsPointer);
            }
            // If no mode fits, the device keeps its current format.
            if (bestType != null)
            {
                hr = iAMStreamConfig.SetFormat(bestType);
                DsError.ThrowExceptionForHR(hr);
                DsUtils.FreeAMMediaType(bestType);
            }
            iAMStreamConfig = null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RunGraph()
        {
            mediaControl = (IMediaControl)filterGraph;
            int hr = mediaControl.Run();
            DsError.ThrowExceptionForHR(hr);
            running = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        int ISampleGrabberCB.SampleCB(double SampleTime, IMediaSample pSample)
        {
            Marshal.ReleaseComObject(pSample);
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        int ISampleGrabberCB.BufferCB(double SampleTime, IntPtr pBuffer, int BufferLen)
        {
            // Copies only once per GrabFrame request; later samples are dropped until the flag is
            // reset.
            if (!frameCaptured)
            {
                Monitor.Enter(this);
                if (!disposed && frameBuffer != IntPtr.Zero && pBuffer != IntPtr.Zero && BufferLen > 0)
                {
                    int size = (videoWidth * (bitCount / 8) + 3) / 4 * 4 * videoHeight;
                    // Copies the smaller of the sample and the buffer, so a larger sample cannot
                    // overrun the buffer.
                    CopyMemory(frameBuffer, pBuffer, Math.Min(BufferLen, size));
                    frameCaptured = true;
                    frameReady.Set();
                }
                Monitor.Exit(this);
            }
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Set under the lock so that a callback already in progress finishes before the
                // buffer is freed.
                Monitor.Enter(this);
                disposed = true;
                Monitor.Exit(this);
                if (running)
                {
                    mediaControl.Stop();
                    running = false;
                }
                if (filterGraph is IVideoWindow iVideoWindow)
                {
                    iVideoWindow.put_Visible(OABool.False);
                    iVideoWindow.put_Owner(IntPtr.Zero);
                }
                if (filterGraph != null)
                {
                    Marshal.ReleaseComObject(filterGraph);
                    filterGraph = null;
                }
                if (frameReady != null)
                {
                    frameReady.Dispose();
                }
                if (frameBuffer != IntPtr.Zero)
                {
                    Marshal.FreeCoTaskMem(frameBuffer);
                    frameBuffer = IntPtr.Zero;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }
    }
}
