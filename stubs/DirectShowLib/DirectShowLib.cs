// Stands in for DirectShowLib, not served here: the filter-graph interfaces, structures and GUIDs the webcam grabber
// calls. There is no DirectShow here: the device list is empty and creating a graph object throws.
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace DirectShowLib
{
    public static class FilterCategory
    {
        public static readonly Guid VideoInputDevice = new Guid("860BB310-5D01-11D0-BD3B-00A0C911CE86");
    }

    public static class PinCategory
    {
        public static readonly Guid Capture = new Guid("FB6C4281-0353-11D1-905F-0000C0CC16BA");
        public static readonly Guid Preview = new Guid("FB6C4282-0353-11D1-905F-0000C0CC16BA");
    }

    public static class MediaType
    {
        public static readonly Guid Video = new Guid("73646976-0000-0010-8000-00AA00389B71");
    }

    public static class MediaSubType
    {
        public static readonly Guid RGB24 = new Guid("E436EB7D-524F-11CE-9F53-0020AF0BA770");
    }

    public static class FormatType
    {
        public static readonly Guid VideoInfo = new Guid("05589F80-C356-11CE-BF01-00AA0055595A");
    }

    /// <summary>A capture device. None is found here.</summary>
    public class DsDevice : IDisposable
    {
        public IMoniker Mon { get; private set; }

        public string Name { get; private set; }

        public string DevicePath { get; private set; }

        public static DsDevice[] GetDevicesOfCat(Guid filterCategory) => new DsDevice[0];

        public void Dispose() { Mon = null; }
    }

    public static class DsError
    {
        public static void ThrowExceptionForHR(int hr)
        {
            if (hr < 0) Marshal.ThrowExceptionForHR(hr);
        }
    }

    public static class DsUtils
    {
        public static void FreeAMMediaType(AMMediaType mediaType)
        {
            if (mediaType == null) return;
            if (mediaType.formatPtr != IntPtr.Zero) Marshal.FreeCoTaskMem(mediaType.formatPtr);
            mediaType.formatPtr = IntPtr.Zero;
            mediaType.formatSize = 0;
        }
    }

    [StructLayout(LayoutKind.Sequential)]
    public class AMMediaType
    {
        public Guid majorType;
        public Guid subType;
        [MarshalAs(UnmanagedType.Bool)] public bool fixedSizeSamples;
        [MarshalAs(UnmanagedType.Bool)] public bool temporalCompression;
        public int sampleSize;
        public Guid formatType;
        public IntPtr unkPtr;
        public int formatSize;
        public IntPtr formatPtr;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct DsRect
    {
        public int left, top, right, bottom;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    public class BitmapInfoHeader
    {
        public int Size;
        public int Width;
        public int Height;
        public short Planes;
        public short BitCount;
        public int Compression;
        public int ImageSize;
        public int XPelsPerMeter;
        public int YPelsPerMeter;
        public int ClrUsed;
        public int ClrImportant;
    }

    [StructLayout(LayoutKind.Sequential)]
    public class VideoInfoHeader
    {
        public DsRect SrcRect;
        public DsRect TargetRect;
        public int BitRate;
        public int BitErrorRate;
        public long AvgTimePerFrame;
        public BitmapInfoHeader BmiHeader;
    }

    [StructLayout(LayoutKind.Sequential)]
    public class VideoStreamConfigCaps
    {
        public Guid guid;
        public int VideoStandard;
        public int InputSizeWidth, InputSizeHeight;
        public int MinCroppingSizeWidth, MinCroppingSizeHeight;
        public int MaxCroppingSizeWidth, MaxCroppingSizeHeight;
        public int CropGranularityX, CropGranularityY;
        public int CropAlignX, CropAlignY;
        public int MinOutputSizeWidth, MinOutputSizeHeight;
        public int MaxOutputSizeWidth, MaxOutputSizeHeight;
        public int OutputGranularityX, OutputGranularityY;
        public int StretchTapsX, StretchTapsY;
        public int ShrinkTapsX, ShrinkTapsY;
        public long MinFrameInterval;
        public long MaxFrameInterval;
        public int MinBitsPerSecond;
        public int MaxBitsPerSecond;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct DsCAUUID
    {
        public int cElems;
        public IntPtr pElems;
    }

    public enum OABool
    {
        False = 0,
        True = -1
    }

    [Flags]
    public enum WindowStyle
    {
        Border = 0x00800000,
        Child = 0x40000000,
        Visible = 0x10000000
    }

    public interface IBaseFilter { }

    public interface IMediaSample { }

    public interface IFilterGraph2
    {
        int AddFilter(IBaseFilter filter, string name);
        int FindFilterByName(string name, out IBaseFilter filter);
        int AddSourceFilterForMoniker(IMoniker moniker, IBindCtx bindContext, string filterName, out IBaseFilter filter);
    }

    public interface ICaptureGraphBuilder2
    {
        int SetFiltergraph(IFilterGraph2 graph);
        int RenderStream(Guid pinCategory, Guid mediaType, object source, IBaseFilter compressor, IBaseFilter renderer);
        int FindInterface(Guid pinCategory, Guid mediaType, IBaseFilter filter, Guid riid, out object ppint);
    }

    public interface IMediaControl
    {
        int Run();
        int Stop();
    }

    public interface IVideoWindow
    {
        int put_Owner(IntPtr owner);
        int put_WindowStyle(WindowStyle windowStyle);
        int put_Visible(OABool visible);
        int SetWindowPosition(int left, int top, int width, int height);
    }

    public interface ISpecifyPropertyPages
    {
        int GetPages(out DsCAUUID pages);
    }

    public interface IAMStreamConfig
    {
        int SetFormat(AMMediaType mediaType);
        int GetNumberOfCapabilities(out int count, out int size);
        int GetStreamCaps(int index, out AMMediaType mediaType, IntPtr streamConfigCaps);
    }

    public interface ISampleGrabberCB
    {
        int SampleCB(double SampleTime, IMediaSample pSample);
        int BufferCB(double SampleTime, IntPtr pBuffer, int BufferLen);
    }

    public interface ISampleGrabber
    {
        int SetOneShot(bool OneShot);
        int SetMediaType(AMMediaType pmt);
        int GetConnectedMediaType(AMMediaType pmt);
        int SetBufferSamples(bool BufferThem);
        int SetCallback(ISampleGrabberCB pCallback, int WhichMethodToCallback);
    }

    internal static class NoDirectShow
    {
        internal static NotSupportedException Error() => new NotSupportedException("DirectShow is not available here.");
    }

    public class FilterGraph
    {
        public FilterGraph() { throw NoDirectShow.Error(); }
    }

    public class SampleGrabber
    {
        public SampleGrabber() { throw NoDirectShow.Error(); }
    }

    public class CaptureGraphBuilder2
    {
        public CaptureGraphBuilder2() { throw NoDirectShow.Error(); }
    }
}
