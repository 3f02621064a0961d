// Stands in for SlimDX.Direct3D9, not served here: the device, resources, state enums and shader types the renderer
// names. There is no Direct3D 9 here: creating Direct3D, a Device or a resource throws; the enums keep their values.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace SlimDX.Direct3D9
{
    internal static class NoDirect3D
    {
        internal static SlimDXException Error() => new SlimDXException("Direct3D 9 is not available here.");
    }

    public class Direct3D : IDisposable
    {
        public Direct3D() { throw NoDirect3D.Error(); }

        public void Dispose() { }
    }

    public class PresentParameters
    {
        public int BackBufferWidth { get; set; }
        public int BackBufferHeight { get; set; }
        public Format BackBufferFormat { get; set; }
        public int BackBufferCount { get; set; }
        public bool Windowed { get; set; }
        public SwapEffect SwapEffect { get; set; }
        public IntPtr DeviceWindowHandle { get; set; }
        public bool EnableAutoDepthStencil { get; set; }
        public Format AutoDepthStencilFormat { get; set; }
        public PresentInterval PresentationInterval { get; set; }
        public MultisampleType Multisample { get; set; }
    }

    public struct Viewport
    {
        public int X { get; set; }
        public int Y { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public float MinZ { get; set; }
        public float MaxZ { get; set; }

        public Viewport(int x, int y, int width, int height) : this() { X = x; Y = y; Width = width; Height = height; MaxZ = 1; }

        public Viewport(int x, int y, int width, int height, float minZ, float maxZ) : this() { X = x; Y = y; Width = width; Height = height; MinZ = minZ; MaxZ = maxZ; }
    }

    public struct Light
    {
        public LightType Type { get; set; }
        public Color4 Diffuse { get; set; }
        public Color4 Specular { get; set; }
        public Color4 Ambient { get; set; }
        public Vector3 Position { get; set; }
        public Vector3 Direction { get; set; }
        public float Range { get; set; }
        public float Falloff { get; set; }
        public float Attenuation0 { get; set; }
        public float Attenuation1 { get; set; }
        public float Attenuation2 { get; set; }
        public float Theta { get; set; }
        public float Phi { get; set; }
    }

    public struct Material
    {
        public Color4 Diffuse { get; set; }
        public Color4 Ambient { get; set; }
        public Color4 Specular { get; set; }
        public Color4 Emissive { get; set; }
        public float Power { get; set; }
    }

    public class Device : IDisposable
    {
        public Device(Direct3D direct3D, int adapter, DeviceType deviceType, IntPtr controlHandle, CreateFlags createFlags, params PresentParameters[] presentParameters)
        {
            throw NoDirect3D.Error();
        }

        public VertexDeclaration VertexDeclaration { get; set; }
        public VertexFormat VertexFormat { get; set; }
        public Viewport Viewport { get; set; }
        public Material Material { get; set; }
        public PixelShader PixelShader { get; set; }
        public VertexShader VertexShader { get; set; }

        public Matrix GetTransform(TransformState state) => default(Matrix);
        public void SetTransform(TransformState state, Matrix value) { }
        public void SetRenderState(RenderState state, bool value) { }
        public void SetRenderState(RenderState state, int value) { }
        public void SetRenderState(RenderState state, float value) { }
        public void SetRenderState<T>(RenderState state, T value) where T : struct { }
        public void SetSamplerState(int sampler, SamplerState type, TextureAddress value) { }
        public void SetSamplerState(int sampler, SamplerState type, TextureFilter value) { }
        public void SetSamplerState(int sampler, SamplerState type, int value) { }
        public void SetTextureStageState(int stage, TextureStage type, int value) { }
        public void SetTextureStageState(int stage, TextureStage type, TextureOperation value) { }
        public void SetTextureStageState(int stage, TextureStage type, TextureArgument value) { }
        public void SetStreamSource(int stream, VertexBuffer streamData, int offsetInBytes, int stride) { }
        public void SetTexture(int sampler, BaseTexture texture) { }
        public void SetLight(int index, Light light) { }
        public void EnableLight(int index, bool enable) { }
        public void DrawPrimitives(PrimitiveType primitiveType, int startIndex, int primitiveCount) { }
        public void DrawUserPrimitives<T>(PrimitiveType primitiveType, int primitiveCount, T[] data) where T : struct { }
        public void DrawUserPrimitives<T>(PrimitiveType primitiveType, int startIndex, int primitiveCount, T[] data) where T : struct { }
        public void Clear(ClearFlags clearFlags, Color4 color, float zdepth, int stencil) { }
        public void Clear(ClearFlags clearFlags, int color, float zdepth, int stencil) { }
        public void BeginScene() { }
        public void EndScene() { }
        public void Present() { }
        public void Reset(params PresentParameters[] presentParameters) { }
        public Surface GetRenderTarget(int index) => null;
        public void SetRenderTarget(int index, Surface target) { }
        public Surface GetBackBuffer(int swapChain, int backBuffer) => null;
        public void SetVertexShaderConstant(int startRegister, float[] data) { }
        public void SetPixelShaderConstant(int startRegister, float[] data) { }
        public void Dispose() { }
    }

    public abstract class Resource : IDisposable
    {
        public Device Device { get; protected set; }
        public void Dispose() { }
    }

    public abstract class BaseTexture : Resource
    {
        public TextureFilter AutoMipGenerationFilter { get; set; }
        public void GenerateMipSublevels() { }
    }

    public class Texture : BaseTexture
    {
        public Texture(Device device, int width, int height, int numLevels, Usage usage, Format format, Pool pool)
        {
            throw NoDirect3D.Error();
        }

        public Surface GetSurfaceLevel(int level) => null;

        public static Texture FromFile(Device device, string fileName) { throw NoDirect3D.Error(); }

        public static Texture FromStream(Device device, System.IO.Stream stream) { throw NoDirect3D.Error(); }
    }

    public class Surface : Resource
    {
        public DataRectangle LockRectangle(LockFlags flags) => null;
        public void UnlockRectangle() { }
        public IntPtr GetDC() => IntPtr.Zero;
        public void ReleaseDC(IntPtr hdc) { }
    }

    public class VertexBuffer : Resource
    {
        public VertexBuffer(Device device, int sizeInBytes, Usage usage, VertexFormat format, Pool pool)
        {
            throw NoDirect3D.Error();
        }

        public DataStream Lock(int offset, int size, LockFlags flags) => null;
        public void Unlock() { }
    }

    public class VertexDeclaration : IDisposable
    {
        public VertexDeclaration(Device device, VertexElement[] elements)
        {
            throw NoDirect3D.Error();
        }

        public void Dispose() { }
    }

    public struct VertexElement
    {
        public static readonly VertexElement VertexDeclarationEnd = new VertexElement(255, 0, DeclarationType.Unused, DeclarationMethod.Default, DeclarationUsage.Position, 0);

        public short Stream, Offset;
        public DeclarationType Type;
        public DeclarationMethod Method;
        public DeclarationUsage Usage;
        public byte UsageIndex;

        public VertexElement(short stream, short offset, DeclarationType type, DeclarationMethod method, DeclarationUsage usage, byte usageIndex)
        {
            Stream = stream; Offset = offset; Type = type; Method = method; Usage = usage; UsageIndex = usageIndex;
        }
    }

    public class EffectHandle
    {
        public EffectHandle(string name) { Name = name; }
        public string Name { get; }
        public static implicit operator EffectHandle(string name) => new EffectHandle(name);
    }

    public class Effect : Resource
    {
        public static Effect FromString(Device device, string sourceData, ShaderFlags flags) { throw NoDirect3D.Error(); }
        public EffectHandle Technique { get; set; }
        public int Begin() => 0;
        public void BeginPass(int pass) { }
        public void EndPass() { }
        public void End() { }
        public void CommitChanges() { }
        public void SetValue<T>(EffectHandle parameter, T value) where T : struct { }
        public void SetTexture(EffectHandle parameter, BaseTexture texture) { }
        public EffectHandle GetParameter(EffectHandle parameter, string name) => new EffectHandle(name);
    }

    public class ShaderBytecode : IDisposable
    {
        public static ShaderBytecode Compile(string shaderSource, string entryPoint, string profile, ShaderFlags flags) { throw NoDirect3D.Error(); }
        public void Dispose() { }
    }

    public class PixelShader : Resource
    {
        public PixelShader(Device device, ShaderBytecode function) { throw NoDirect3D.Error(); }
    }

    public class VertexShader : Resource
    {
        public VertexShader(Device device, ShaderBytecode function) { throw NoDirect3D.Error(); }
    }

    /// <summary>A stack of matrices; Top is the product pushed last.</summary>
    public class MatrixStack : IDisposable
    {
        private readonly Stack<Matrix> stack = new Stack<Matrix>();

        public MatrixStack() { stack.Push(Matrix.Identity); }

        public Matrix Top => stack.Peek();
        public void Push() => stack.Push(stack.Peek());
        public void Pop() => stack.Pop();
        public void LoadIdentity() { stack.Pop(); stack.Push(Matrix.Identity); }
        public void LoadMatrix(Matrix matrix) { stack.Pop(); stack.Push(matrix); }
        public void MultiplyMatrix(Matrix matrix) { stack.Push(stack.Pop() * matrix); }
        public void MultiplyMatrixLocal(Matrix matrix) { stack.Push(matrix * stack.Pop()); }
        public void Dispose() { }
    }

    [Flags] public enum VertexFormat { None = 0, Position = 0x2, PositionRhw = 0x4, Normal = 0x10, PointSize = 0x20, Diffuse = 0x40, Specular = 0x80, Texture0 = 0x0, Texture1 = 0x100, Texture2 = 0x200 }
    public enum TransformState { View = 2, Projection = 3, Texture0 = 16, Texture1 = 17, World = 256 }
    public enum RenderState { ZEnable = 7, FillMode = 8, ShadeMode = 9, ZWriteEnable = 14, AlphaTestEnable = 15, SourceBlend = 19, DestinationBlend = 20, CullMode = 22, ZFunc = 23, AlphaRef = 24, AlphaFunc = 25, AlphaBlendEnable = 27, SpecularEnable = 29, TextureFactor = 60, Lighting = 137, Ambient = 139, PointSize = 154, BlendOperation = 171, BlendFactor = 193, SourceBlendAlpha = 207, DestinationBlendAlpha = 208 }
    public enum SamplerState { AddressU = 1, AddressV = 2, AddressW = 3, BorderColor = 4, MagFilter = 5, MinFilter = 6, MipFilter = 7 }
    public enum TextureStage { ColorOperation = 1, ColorArg1 = 2, ColorArg2 = 3, AlphaOperation = 4, AlphaArg1 = 5, AlphaArg2 = 6, TexCoordIndex = 11 }
    public enum TextureOperation { Disable = 1, SelectArg1 = 2, SelectArg2 = 3, Modulate = 4, Add = 7 }
    public enum TextureArgument { Diffuse = 0, Current = 1, Texture = 2, TFactor = 3, Specular = 4 }
    public enum TextureAddress { Wrap = 1, Mirror = 2, Clamp = 3, Border = 4 }
    public enum TextureFilter { None = 0, Point = 1, Linear = 2, Anisotropic = 3 }
    public enum Cull { None = 1, Clockwise = 2, Counterclockwise = 3 }
    public enum FillMode { Point = 1, Wireframe = 2, Solid = 3 }
    public enum Compare { Never = 1, Less = 2, Equal = 3, LessEqual = 4, Greater = 5, NotEqual = 6, GreaterEqual = 7, Always = 8 }
    public enum Blend { Zero = 1, One = 2, SourceColor = 3, InverseSourceColor = 4, SourceAlpha = 5, InverseSourceAlpha = 6 }
    public enum PrimitiveType { PointList = 1, LineList = 2, LineStrip = 3, TriangleList = 4, TriangleStrip = 5, TriangleFan = 6 }
    [Flags] public enum LockFlags { None = 0, ReadOnly = 0x10, Discard = 0x2000, NoOverwrite = 0x1000 }
    [Flags] public enum Usage { None = 0, RenderTarget = 1, DepthStencil = 2, Dynamic = 0x200, WriteOnly = 8, AutoGenerateMipMap = 0x400 }
    public enum Pool { Default = 0, Managed = 1, SystemMemory = 2, Scratch = 3 }
    public enum Format { Unknown = 0, R8G8B8 = 20, A8R8G8B8 = 21, X8R8G8B8 = 22, D16 = 80, D24S8 = 75, D24X8 = 77 }
    public enum DeclarationType { Float1 = 0, Float2 = 1, Float3 = 2, Float4 = 3, Color = 4, Ubyte4 = 5, Unused = 17 }
    public enum DeclarationMethod { Default = 0 }
    public enum DeclarationUsage { Position = 0, BlendWeight = 1, BlendIndices = 2, Normal = 3, PointSize = 4, TextureCoordinate = 5, Tangent = 6, Binormal = 7, Color = 10 }
    public enum LightType { Point = 1, Spot = 2, Directional = 3 }
    [Flags] public enum ShaderFlags { None = 0, Debug = 1, SkipValidation = 2, SkipOptimization = 4 }
    [Flags] public enum ClearFlags { None = 0, Target = 1, ZBuffer = 2, Stencil = 4 }
    public enum SwapEffect { Discard = 1, Flip = 2, Copy = 3 }
    [Flags] public enum CreateFlags { None = 0, FpuPreserve = 2, Multithreaded = 4, SoftwareVertexProcessing = 0x20, HardwareVertexProcessing = 0x40 }
    public enum DeviceType { Hardware = 1, Reference = 2, Software = 3 }
    public enum PresentInterval { Default = 0, One = 1, Immediate = int.MinValue }
    public enum MultisampleType { None = 0, NonMaskable = 1, TwoSamples = 2, FourSamples = 4 }
}

namespace SlimDX
{
    /// <summary>A block of memory written in sequence (from a locked buffer).</summary>
    public class DataStream : System.IO.MemoryStream
    {
        public void Write<T>(T value) where T : struct { }
        public void WriteRange<T>(T[] data) where T : struct { }
    }

    public class DataRectangle
    {
        public int Pitch { get; set; }
        public DataStream Data { get; set; }
    }
}

namespace SlimDX.Windows
{
    public class RenderForm : System.Windows.Forms.Form { }
}

namespace SlimDX.Direct3D9
{
    /// <summary>A device font. No device is made here, so none is made either.</summary>
    public class Font : Resource
    {
        public Font(Device device, System.Drawing.Font font) { throw NoDirect3D.Error(); }

        public System.Drawing.Rectangle MeasureString(Sprite sprite, string text, DrawTextFormat format) => System.Drawing.Rectangle.Empty;

        public int DrawString(Sprite sprite, string text, int x, int y, Color4 color) => 0;
    }

    public class Sprite : Resource { }

    [Flags] public enum DrawTextFormat { Top = 0, Left = 0, Center = 1, Right = 2, VerticalCenter = 4, Bottom = 8, SingleLine = 32, NoClip = 256, CalculateRect = 1024 }
}
