// Stands in for SlimDX.Direct3D9, not served here: the device, resources, state enums and shader types the renderer
// names and calls. There is no Direct3D 9 here: nothing of it can be created (every constructor is internal and every
// loader throws), so the members only keep the renderer's code compiling.
using System;
using System.Collections.Generic;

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
        public bool Windowed { get; set; }
        public int BackBufferWidth { get; set; }
        public int BackBufferHeight { get; set; }
        public bool EnableAutoDepthStencil { get; set; }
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
    }

    public struct Light
    {
        public LightType Type { get; set; }
        public Color4 Diffuse { get; set; }
        public Vector3 Position { get; set; }
        public Vector3 Direction { get; set; }
        public float Range { get; set; }
        public float Attenuation0 { get; set; }
        public float Falloff { get; set; }
        public float Theta { get; set; }
        public float Phi { get; set; }
    }

    public enum LightType { Point = 1, Spot = 2, Directional = 3 }

    public class Device : IDisposable
    {
        internal Device() { }

        public Device(Direct3D direct3D, int adapter, DeviceType deviceType, IntPtr controlHandle, CreateFlags createFlags, PresentParameters presentParameters) { throw NoDirect3D.Error(); }

        public VertexDeclaration VertexDeclaration { get; set; }
        public VertexFormat VertexFormat { get; set; }
        public Viewport Viewport { get; set; }

        public void SetLight(int index, Light light) { }
        public void EnableLight(int index, bool enable) { }
        public void BeginScene() { }
        public void EndScene() { }
        public void Present() { }
        public void Clear(ClearFlags clearFlags, int color, float zdepth, int stencil) { }
        public void DrawUserPrimitives<T>(PrimitiveType primitiveType, int primitiveCount, T[] data) where T : struct { }

        public Matrix GetTransform(TransformState state) => default(Matrix);
        public void SetTransform(TransformState state, Matrix value) { }
        public void SetRenderState(RenderState state, bool value) { }
        public void SetRenderState(RenderState state, int value) { }
        public void SetRenderState<T>(RenderState state, T value) where T : struct { }
        public void SetSamplerState(int sampler, SamplerState type, TextureAddress value) { }
        public void SetSamplerState(int sampler, SamplerState type, TextureFilter value) { }
        public void SetTextureStageState(int stage, TextureStage type, int value) { }
        public void SetStreamSource(int stream, VertexBuffer streamData, int offsetInBytes, int stride) { }
        public void SetTexture(int sampler, Texture texture) { }
        public Surface GetRenderTarget(int index) => null;
        public void SetRenderTarget(int index, Surface target) { }
        public void DrawPrimitives(PrimitiveType primitiveType, int startIndex, int primitiveCount) { }
        public void Dispose() { }
    }

    public class Texture : IDisposable
    {
        internal Texture() { }

        public Texture(Device device, int width, int height, int levelCount, Usage usage, Format format, Pool pool) { throw NoDirect3D.Error(); }

        public TextureFilter AutoMipGenerationFilter { get; set; }
        public void GenerateMipSublevels() { }
        public Surface GetSurfaceLevel(int level) => null;
        public void Dispose() { }
    }

    public class Surface : IDisposable
    {
        internal Surface() { }

        public object LockRectangle(LockFlags flags) => null;
        public void UnlockRectangle() { }
        public IntPtr GetDC() => IntPtr.Zero;
        public void ReleaseDC(IntPtr hdc) { }
        public void Dispose() { }
    }

    public class VertexBuffer : IDisposable
    {
        internal VertexBuffer() { }

        public VertexBuffer(Device device, int sizeInBytes, Usage usage, VertexFormat format, Pool pool) { throw NoDirect3D.Error(); }

        public DataStream Lock(int offset, int size, LockFlags flags) => throw NoDirect3D.Error();
        public void Unlock() { }

        public VertexBufferDescription Description => default(VertexBufferDescription);

        public void Dispose() { }
    }

    public struct VertexBufferDescription
    {
        public int SizeInBytes { get; set; }
    }

    public class VertexDeclaration : IDisposable
    {
        public VertexDeclaration(Device device, VertexElement[] elements) { throw NoDirect3D.Error(); }

        public void Dispose() { }
    }

    public struct VertexElement
    {
        public static readonly VertexElement VertexDeclarationEnd = new VertexElement(255, 0, DeclarationType.Unused, DeclarationMethod.Default, DeclarationUsage.Position, 0);

        public short Stream, Offset;
        public DeclarationType Type;
        public DeclarationMethod Method;
        public DeclarationUsage DeclarationUsage;
        public byte Index;

        public VertexElement(short stream, short offset, DeclarationType type, DeclarationMethod method, DeclarationUsage usage, byte usageIndex)
        {
            Stream = stream; Offset = offset; Type = type; Method = method; DeclarationUsage = usage; Index = usageIndex;
        }
    }

    public class Effect : IDisposable
    {
        internal Effect() { }

        public static Effect FromString(Device device, string sourceData, ShaderFlags flags) { throw NoDirect3D.Error(); }

        public void SetValue<T>(string parameter, T value) where T : struct { }
        public void SetTexture(string parameter, Texture texture) { }
        public void CommitChanges() { }
        public void Dispose() { }
    }

    [Flags] public enum ShaderFlags { None = 0 }

    public class ShaderBytecode : IDisposable
    {
        internal ShaderBytecode() { }

        public void Dispose() { }
    }

    public class PixelShader : IDisposable
    {
        internal PixelShader() { }

        public void Dispose() { }
    }

    public class VertexShader : IDisposable
    {
        internal VertexShader() { }

        public void Dispose() { }
    }

    /// <summary>A device font; none can be made here.</summary>
    public class Font : IDisposable
    {
        internal Font() { }

        public Font(Device device, System.Drawing.Font font) { throw NoDirect3D.Error(); }

        public System.Drawing.Rectangle MeasureString(Sprite sprite, string text, DrawTextFormat format) { throw NoDirect3D.Error(); }
        public int DrawString(Sprite sprite, string text, int x, int y, Color4 color) { throw NoDirect3D.Error(); }
        public void Dispose() { }
    }

    /// <summary>Batches text and sprites on the device; the renderer passes none (null).</summary>
    public class Sprite : IDisposable
    {
        internal Sprite() { }

        public void Dispose() { }
    }

    [Flags]
    public enum DrawTextFormat
    {
        Top = 0,
        Left = 0,
        Center = 1,
        Right = 2,
        VerticalCenter = 4,
        Bottom = 8,
        WordBreak = 16,
        SingleLine = 32,
        ExpandTabs = 64,
        NoClip = 256
    }

    /// <summary>A stack of matrices; Top is the product pushed last.</summary>
    public class MatrixStack : IDisposable
    {
        private readonly Stack<Matrix> stack = new Stack<Matrix>();

        public MatrixStack() { stack.Push(Matrix.Identity); }

        public Matrix Top => stack.Peek();
        public void Push() => stack.Push(stack.Peek());
        public void Pop() => stack.Pop();
        public void LoadMatrix(Matrix matrix) { stack.Pop(); stack.Push(matrix); }
        public void MultiplyMatrixLocal(Matrix matrix) { Matrix top = stack.Pop(); stack.Push(matrix * top); }
        public void Dispose() { }
    }

    public enum DeviceType { Hardware = 1 }
    [Flags] public enum CreateFlags { HardwareVertexProcessing = 0x40 }
    public enum MultisampleType { None = 0 }
    [Flags] public enum VertexFormat { None = 0, Position = 0x2, PositionRhw = 0x4, Diffuse = 0x40, Texture1 = 0x100 }
    public enum TransformState { View = 2, Projection = 3, World = 256 }
    public enum RenderState { ZEnable = 7, ShadeMode = 9, ZWriteEnable = 14, AlphaTestEnable = 15, CullMode = 22, ZFunc = 23, AlphaBlendEnable = 27, SpecularEnable = 29, TextureFactor = 60, Lighting = 137, BlendFactor = 193, SourceBlendAlpha = 207, DestinationBlendAlpha = 208 }
    public enum SamplerState { AddressU = 1, AddressV = 2, MagFilter = 5, MinFilter = 6, MipFilter = 7 }
    public enum TextureStage { ColorArg1 = 2, ColorArg2 = 3, AlphaOperation = 4 }
    public enum TextureOperation { Modulate = 4 }
    public enum TextureArgument { Current = 1, TFactor = 3 }
    public enum TextureAddress { Clamp = 3 }
    public enum TextureFilter { None = 0, Linear = 2 }
    public enum Cull { None = 1, Clockwise = 2 }
    public enum PrimitiveType { LineList = 2, LineStrip = 3, TriangleList = 4 }
    [Flags] public enum ClearFlags { Target = 1, ZBuffer = 2 }
    [Flags] public enum LockFlags { None = 0 }
    [Flags] public enum Usage { None = 0, RenderTarget = 1, WriteOnly = 8, AutoGenerateMipMap = 0x400 }
    public enum Format { A8R8G8B8 = 21 }
    public enum Pool { Default = 0, Managed = 1 }
    public enum DeclarationType { Float2 = 1, Float3 = 2, Color = 4, Unused = 17 }
    public enum DeclarationMethod { Default = 0 }
    public enum DeclarationUsage { Position = 0, Normal = 3, TextureCoordinate = 5, Color = 10 }
}
