using PririRen;
using GarviZo;
using CalvoTia;
using SlimDX;
using SlimDX.Direct3D9;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using NWDGDI;
using System.Linq;

namespace ValtaVel.Styles
{
    public enum PointStyle
    {
        Circle,
        X,
        Cross,
        Square,
        Diamond
    } // end public enum PointStyle
}

namespace ValtaVel
{

    public abstract class GenericLargeTexture : IDisposable
    {
        protected bool ownsSourceBitmap;
        protected Imaging.EditableBitmap sourceBitmap;

        #region Various Properties
        protected float texelSize;
        protected int xCount, yCount; // Counts of the larger and smaller textures along the x and y axes.
        protected const int margin = 8; // Texture padding (to avoid filtering artifacts)

        private int paddedTextureSize;
        protected int PaddedTextureSize
        {
            get { return paddedTextureSize; }
            set { paddedTextureSize = value; }
        }

        protected int TextureSize
        { get { return 128; } }

        protected int textureSize { get; set; }
        #endregion // end Various Properties

        public delegate void ProgressUpdatedHandler(GenericLargeTexture source, int currentProgress);
        public event ProgressUpdatedHandler OnProgressUpdated;
        protected int progressValue;

        #region TexelSize Property
        public float TexelSize
        {
            get { return texelSize; }
        }  // end TexelSize Property

        public float UVPerTexel
        {
            // This is the UV step for one texel of a full-size tile. Example: 1/128 = 0.0078125.
            get { return 1.0F / TextureSize; }
        } // end UVPerTexel Property

        public Imaging.EditableBitmap SourceBitmap
        {
            get { return sourceBitmap; }
        } // end SourceBitmap Property

        public int ProgressValue
        {
            get { return progressValue; }
            set { progressValue = value; if (OnProgressUpdated != null) OnProgressUpdated(this, value); }
        }
        #endregion // End TexelSize Property

        #region GetTextureIndex () Function
        /// <summary>
        /// Tiles are indexed row-major, with x varying fastest. Example: with xCount 4, tile (1, 2)
        /// has index 1 + 4 * 2 = 9.
        /// </summary>
        protected int GetTextureIndex(int x, int y)
        {
            return x + (xCount * y);
        } // end GetTextureIndex () Function
        #endregion // End GetTextureIndex () Function

        public int TextureCount
        { get { return xCount * yCount; } }

        #region Load Functions
        public void Load(string imageSource, float imagePixelSize)
        {
            Imaging.EditableBitmap eBmp = new Imaging.EditableBitmap((Bitmap)Imaging.BitmapLoader.LoadBitmap(imageSource));
            Load(eBmp, imagePixelSize);
            // Ownership is set after the inner Load, because that Load resets it to false. The
            // bitmap loaded here is then freed on the next Load or Dispose.
            ownsSourceBitmap = true;
        }

        public void Load(Imaging.EditableBitmap imageSource, float imagePixelSize)
        {
            /************************ Clean up old informaiton *********************/
            if (sourceBitmap != null && ownsSourceBitmap)
            {
                // free any previously held resources.
                sourceBitmap.Dispose();
                // Dispose(false) is virtual, so a derived class also releases its GPU textures and
                // buffers here before the new image is tiled.
                Dispose(false);
            }
            // A bitmap passed in by the caller is not owned, so it is never disposed by this
            // object.
            ownsSourceBitmap = false;

            /*********************** Save off important information.  ******************/
            sourceBitmap = imageSource;
            texelSize = imagePixelSize;

            textureSize = TextureSize;
            // Usable interior of a tile once a margin is kept on each side. With TextureSize 128
            // and margin 8 this is 128 - 16 = 112.
            PaddedTextureSize = textureSize - (2 * margin);

            // Number of tiles needed to cover the image's world extent, rounded up so a partial
            // tile at the edge still gets one. Example: 1000 px at texelSize 0.5 is 500 units,
            // /128 = 3.9, giving 4 tiles.
            xCount = ((int)Math.Ceiling((sourceBitmap.Width * texelSize) / textureSize));
            yCount = ((int)Math.Ceiling((sourceBitmap.Height * texelSize) / textureSize));

            /******************** Loop over all sub textures... ********************/
            // Create a single temporary target bitmap to a readable-writable RGBA bitmap for DirectX 9
            Imaging.EditableBitmap temp = new Imaging.EditableBitmap(textureSize, textureSize);

            for (int xx = 0; xx < xCount; ++xx)
            {
                for (int yy = 0; yy < yCount; ++yy)
                {
                    // The shared temporary bitmap is cleared before each tile so nothing from the
                    // previous tile can carry over into the next one.
                    using (Graphics g = Graphics.FromImage(temp.Bitmap))
                    {
                        g.Clear(Color.Transparent);
                    }

                    DrawTile(sourceBitmap, xx, yy, temp);
                    currentTexture = GetTextureIndex(xx, yy);
                    CreateTexture(temp);
                } // end (for yy)
            } // end (for xx)
        } // end Load () Function

        /// <summary>
        /// The tile CreateTexture is making, as GetTextureIndex numbers it.
        /// </summary>
        protected int currentTexture;

        /// <summary>
        /// Draws tile (x, y)'s share of the image into target: Width / xCount by Height / yCount
        /// pixels scaled into the padded interior, the margin band taking the neighbouring pixels,
        /// as PointToTexture maps a point to u, v.
        /// </summary>
        protected void DrawTile(Imaging.EditableBitmap source, int x, int y, Imaging.EditableBitmap target)
        {
            float spanX = source.Width / xCount, spanY = source.Height / yCount;
            float perTexelX = spanX / PaddedTextureSize, perTexelY = spanY / PaddedTextureSize;
            RectangleF from = new RectangleF(x * spanX - margin * perTexelX, y * spanY - margin * perTexelY, spanX + 2 * margin * perTexelX, spanY + 2 * margin * perTexelY);
            using (Graphics g = Graphics.FromImage(target.Bitmap))
                g.DrawImage(source.Bitmap, new RectangleF(0, 0, textureSize, textureSize), from, GraphicsUnit.Pixel);
        }
        #endregion // end Load Functions

        protected virtual void CreateTexture(Imaging.EditableBitmap target) { }

        public virtual void ModifyTexture(Imaging.EditableBitmap target) { }

        /// <summary>
        /// A mip-mapped texture of one tile: the tile is copied onto level 0 and the other levels
        /// are generated from it.
        /// </summary>
        protected static Texture UploadTile(Device d3d, int textureSize, Imaging.EditableBitmap target)
        {
            Texture texture = new Texture(d3d, textureSize, textureSize, 0, Usage.AutoGenerateMipMap, Format.A8R8G8B8, Pool.Managed);

            /******** Get the Desired Mip-Map level data to our texture *******/
            // Get the Mip level 0
            Surface s = texture.GetSurfaceLevel(0);
            // The surface stays locked while its DC is taken and the bitmap is copied, and it
            // is unlocked only after the DC has been released.
            var dr = s.LockRectangle(LockFlags.None);
            // Wrap an E-Bitmap writable pointer around it
            IntPtr textureData = s.GetDC();
            // The copy from target goes into a bitmap created from the surface's DC handle.
            Imaging.EditableBitmap targetEBitmap = new Imaging.EditableBitmap(System.Drawing.Bitmap.FromHbitmap(textureData));
            // copy our PNG texture onto Mip level 0
            target.CopyTo(targetEBitmap);
            s.ReleaseDC(textureData);

            s.UnlockRectangle();

            /******** Generate Mip Maps with a linear filter *******/
            // Mip levels are rebuilt from level 0 once it is written, so minification samples the
            // new content.
            texture.AutoMipGenerationFilter = TextureFilter.Linear;
            texture.GenerateMipSublevels();
            return texture;
        }

        #region Dispose Functions
        // Track whether Dispose has been called.
        private bool disposed;

        // Public implementation of Dispose pattern callable by consumers.
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public bool Disposed
        { get { return disposed; } }

        // Protected implementation of Dispose pattern.
        protected virtual void Dispose(bool disposing)
        {
            if (sourceBitmap != null && ownsSourceBitmap)
            {
                sourceBitmap.Dispose();
                sourceBitmap = null;
            }

            disposed = true;
        } // end Dispose () Function
        #endregion end Dispose Functions
    } // end GenericLargeTexture Class

    public class TextureHandle
    {
        public int ID { get; private set; }
        public int Width { get; private set; }
        public int Height { get; private set; }
        public float TexelSize { get; private set; }

        public BasicMatrix TextureToWorld { get; } = BasicMatrix.Identity;
        public BasicMatrix WorldToTexture { get; } = BasicMatrix.Identity;

        public List<TexturedTriangle> RenderedTriangles { get; } = new List<TexturedTriangle>();
        public List<BasicTriangle> Triangles { get; } = new List<BasicTriangle>();

        /// <summary>
        /// The bitmap the texture is made from; the unified buffers key their texture caches on it.
        /// </summary>
        public Imaging.EditableBitmap Texture { get; protected set; }

        public TextureHandle(int id = -1, int width = 0, int height = 0, float texelSize = 1.0f)
        {
            ID = id;
            Width = width;
            Height = height;
            TexelSize = texelSize;

            BasicMatrix textureToWorld = BasicMatrix.Identity;
            global::NWDGDI.Measure.UVToXY(ref textureToWorld, 0, 0, TexelSize);
            TextureToWorld = textureToWorld;

            // WorldToTexture is always the inverse of TextureToWorld, so the two must change
            // together.
            WorldToTexture = TextureToWorld.Inverse();
        } // end Constructor

        /// <summary>
        /// Uploads pending changes of the bitmap; a handle without a GPU texture has none.
        /// </summary>
        public virtual void Commit()
        {
        }

    }

    public class LargeTextureTriangle : TexturedTriangle, IComparable<LargeTextureTriangle>, IComparable
    {
        public int texture = 0;

        /// <summary>
        /// Maps the triangle's texture space to world space when it is drawn.
        /// </summary>
        public BasicMatrix TextureToWorld = BasicMatrix.Identity;

        public LargeTextureTriangle(TexturedPoint tp0, TexturedPoint tp1, TexturedPoint tp2) : base(tp0, tp1, tp2)
        {
        }

        public void Transform(BasicMatrix xform)
        {
            // Only the position is transformed; the u and v coordinates are kept.
            p0 = new TexturedPoint(p0.p * xform, p0.u, p0.v);
            p1 = new TexturedPoint(p1.p * xform, p1.u, p1.v);
            p2 = new TexturedPoint(p2.p * xform, p2.u, p2.v);
        } // end Transform ()

        /// <summary>
        /// Compare to another Textured Triangle, to allow sorting based on texture ID.
        /// </summary>
        /// <param name="other">The textured triangle to compare against</param>
        /// <returns>-1, 0 or 1 if this triangle is less than, the same, or greater than</returns>
        public int CompareTo(LargeTextureTriangle other)
        {
            // Sorting compares only the texture index, so triangles that share a tile end up
            // adjacent.
            return texture.CompareTo(other.texture);
        } // CompareTo Function

        public new int CompareTo(object obj)
        {
            // This throws InvalidCastException when obj is not a LargeTextureTriangle.
            return CompareTo((LargeTextureTriangle)obj);
        }
    } // end LargeTextureTriangle class


    public class LargeTexture : GenericLargeTexture, IDisposable
    {
        private Device d3d;

        // The larger-scale textures and it's count
        private Texture[] d3dTexture;

        // Whether both the device & the textures have been initiallized.
        private bool texturesInitiallized = false;

        [DllImport("kernel32.dll", EntryPoint = "CopyMemory")]
        public static extern void CopyMemory(IntPtr dest, IntPtr src, uint count);

        #region ToString () Overload
        public override string ToString()
        {
            return "(LargeTexture " + xCount + " x " + yCount + ")";
        } // end ToString () Overload
        #endregion end ToString () Overload

        #region Properties
        private TextureHandle preloaded_texture = null;
        public TextureHandle PreloadedTexture { get => preloaded_texture; set => preloaded_texture = value; }
        private VertexBuffer vb = null;
        #endregion Properties

        #region Constructor
        public LargeTexture(Device d3ddevice, bool filteringDisabled = false)
        {
            this.d3d = d3ddevice;
        } // end Constructor
        #endregion end Constructor

        #region Create Textures Function
        public int SubtextureCount => (xCount * yCount);
        void ClearAllTextures()
        {
            if (d3dTexture != null)
            {
                foreach (Texture t in d3dTexture)
                {
                    if (t != null)
                        t.Dispose();
                }

                d3dTexture = null;
            }
        }

        public override void ModifyTexture(Imaging.EditableBitmap target)
        {
            // The existing textures are released and the array is set to null before the tiles are
            // rebuilt.
            ClearAllTextures();
            Imaging.EditableBitmap generic_target = new Imaging.EditableBitmap(target.Width, target.Height);
            using (Graphics g = Graphics.FromImage(generic_target.Bitmap))
            {
                g.Clear(Color.Transparent);
            }
            for (int xx = 0; xx < xCount; ++xx)
            {
                for (int yy = 0; yy < yCount; ++yy)
                {
                    using (Graphics g = Graphics.FromImage(generic_target.Bitmap))
                    {
                        g.Clear(Color.Transparent);
                    }

                    DrawTile(target, xx, yy, generic_target);
                    currentTexture = GetTextureIndex(xx, yy);
                    CreateTexture(generic_target);
                } // end (for yy)
            } // end (for xx)
        } // end ModifyTexture () Function

        protected override void CreateTexture(Imaging.EditableBitmap target)
        {
            // The tile being made (currentTexture) gets a texture of its own, in an array with one
            // place per tile.
            if (d3dTexture == null || d3dTexture.Length != xCount * yCount)
            {
                ClearAllTextures();
                d3dTexture = new Texture[xCount * yCount];
            }
            d3dTexture[currentTexture]?.Dispose();
            d3dTexture[currentTexture] = UploadTile(d3d, textureSize, target);
            texturesInitiallized = Array.TrueForAll(d3dTexture, t => t != null);
        }
        #endregion // Create Textures Function

        #region Translate world coords->texture u,v coords

        private bool PointToTexture(BasicPoint p, out int tx, out int ty, out double u, out double v)
        {
            // Width / xCount is integer division, so the tile span in world units is truncated. A
            // point on the far edge of the image can yield tx == xCount.
            tx = (int)(p.X / ((sourceBitmap.Width / xCount) * texelSize));
            ty = (int)(p.Y / ((sourceBitmap.Height / yCount) * texelSize));

            // Calculate the u,v coordinate for this point based on the display itself.
            double x1 = p.X - (tx * ((sourceBitmap.Width / xCount) * texelSize));
            double y1 = p.Y - (ty * ((sourceBitmap.Height / yCount) * texelSize));
            // Now, convert from pixel space to texture coord space.
            u = x1 / ((sourceBitmap.Width / xCount) * texelSize);
            v = y1 / ((sourceBitmap.Height / yCount) * texelSize);
            // Maps the 0..1 position inside a tile into the padded interior so sampling never
            // reaches the margin band. Example: u = 0.5 gives (0.5 * 112 + 8) / 128 = 0.5, and u =
            // 0 gives 8 / 128 = 0.0625.
            u = ((u * PaddedTextureSize) + margin) / (float)textureSize;
            v = ((v * PaddedTextureSize) + margin) / (float)textureSize;

            // Out-of-range values are only logged; the method still returns true and the caller
            // receives the out-of-range u and v.
            if ((u < 0) || (v < 0) || (u > 1) || (v > 1))
            {
                System.Diagnostics.Debug.WriteLine("Error U & V must be >0 & <1 (u=" + u + " v=" + v + ")");
            }

            return true;
        }
        #endregion // end PointToTexture () function

        #region Triangle Transform
        private void TriangleTransform(LargeTextureTriangle t)
        {
            // Store the current world transform
            SlimDX.Matrix xform = d3d.GetTransform(TransformState.World);

            // Apply our transform.
            BasicMatrix t2w = t.TextureToWorld;
            // The triangle's texture-to-world matrix is applied before the current world
            // transform. The previous transform is not restored afterward.
            d3d.SetTransform(TransformState.World, D3DView.GetSlimDXMatrix(ref t2w) * xform); // flipped texture space to flipped world space (relative to game world).
        }
        #endregion // end Triangle Transform

        #region Sub Texture accessors
        //=========== Returns a copy of the selected subtexture as a big Bitmap ==============
        public Imaging.EditableBitmap GetSubtexture(int index)
        {
            int tindex = index;

            Bitmap subtexture = new Bitmap(textureSize, textureSize,
                                    System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
            Graphics g = Graphics.FromImage(subtexture);
            g.Clear(Color.Transparent);
            Surface s = d3dTexture[tindex].GetSurfaceLevel(0);
            IntPtr textureData = s.GetDC();
            g.DrawImage(Bitmap.FromHbitmap(textureData), 0, 0);
            s.ReleaseDC(textureData);
            return new Imaging.EditableBitmap(subtexture);
        }
        #endregion end Sub Texture accessors

        #region GetTexture Function
        public Texture GetTexture(int index)
        {
            return d3dTexture[index];
        } // end GetTexture () Function
        #endregion // end GetTexture () Function

        #region Render triangles
        public void Render()
        {
            // Set the transform for the Larger-Texture
            BasicMatrix xform = BasicMatrix.Identity;
            GetBasicMatrixExtensions.BuildTranslation(out xform, 0, 0, 0);

            // Flip the texture
            var flip = GetBasicMatrixExtensions.BuildScaling(1, -1, 1);

            flip = flip * xform;
            d3d.SetTransform(TransformState.World, D3DView.GetSlimDXMatrix(ref flip));

            // Begin rendering the large textures.
            VertexElement[] elements = new VertexElement[]
            {
                new VertexElement(0, 0, DeclarationType.Float3, DeclarationMethod.Default, DeclarationUsage.Position, 0),
                new VertexElement(0, 12, DeclarationType.Float3, DeclarationMethod.Default, DeclarationUsage.Normal, 0),
                new VertexElement(0, 24, DeclarationType.Color, DeclarationMethod.Default, DeclarationUsage.Color, 0),
                new VertexElement(0, 28, DeclarationType.Float2, DeclarationMethod.Default, DeclarationUsage.TextureCoordinate, 0),
                VertexElement.VertexDeclarationEnd
            };

            VertexDeclaration vd = new VertexDeclaration(d3d, elements);
            d3d.VertexDeclaration = vd;

            #region Texture Stage Info
            d3d.SetSamplerState(0, SamplerState.AddressU, TextureAddress.Clamp);
            d3d.SetSamplerState(0, SamplerState.AddressV, TextureAddress.Clamp);
            d3d.SetSamplerState(0, SamplerState.MagFilter, TextureFilter.Linear);
            d3d.SetSamplerState(0, SamplerState.MinFilter, TextureFilter.Linear);
            d3d.SetSamplerState(0, SamplerState.MipFilter, TextureFilter.Linear);
            d3d.SetTextureStageState(0, TextureStage.AlphaOperation, (int)TextureOperation.Modulate);
            // int.MaxValue >> 1 is 0x3FFFFFFF. Used as an ARGB texture factor, its alpha byte is
            // 0x3F.
            d3d.SetRenderState(RenderState.TextureFactor, int.MaxValue >> 1);
            d3d.SetTextureStageState(0, TextureStage.ColorArg1, (int)TextureArgument.TFactor);
            d3d.SetTextureStageState(0, TextureStage.ColorArg2, (int)TextureArgument.Current);
            #endregion end Texture Stage Info

            #region Set other renderstates
            d3d.SetRenderState(RenderState.Lighting, false);
            d3d.SetRenderState(RenderState.ShadeMode, 2);
            d3d.SetRenderState(RenderState.SpecularEnable, false);
            d3d.SetRenderState(RenderState.AlphaTestEnable, true);

            d3d.SetRenderState(RenderState.AlphaBlendEnable, true);
            d3d.SetRenderState (RenderState.SourceBlendAlpha, 2);
            d3d.SetRenderState (RenderState.DestinationBlendAlpha, 4);

            d3d.SetRenderState(RenderState.BlendFactor, Color.BlanchedAlmond.ToArgb());
            d3d.SetRenderState (RenderState.CullMode, Cull.Clockwise);

            d3d.SetRenderState(RenderState.ZEnable, true);
            d3d.SetRenderState (RenderState.ZWriteEnable, true);
            d3d.SetRenderState (RenderState.ZFunc, 4);
            #endregion end render states

            // Render each large texture with its share of the triangle list
            int trianglesPerTexture = vb.Description.SizeInBytes / (3 * 48) / (xCount * yCount);
            for (int i = 0; i < (xCount * yCount); i++)
            {
                // The stride of 48 has to agree with the vertex size used when trianglesPerTexture
                // is computed above.
                d3d.SetStreamSource(0, vb, 0, 48);

                d3d.SetTexture(0, d3dTexture[i]);

                // The start vertex is 3 * trianglesPerTexture * i, so the triangles for tile i
                // must sit in the i-th contiguous block of the buffer.
                d3d.DrawPrimitives(PrimitiveType.TriangleList,
                                      3 * trianglesPerTexture * i, trianglesPerTexture);
            } // end (for i)
            // The declaration and texture are cleared so later draw calls do not inherit the tile
            // state.
            d3d.VertexDeclaration = null;
            d3d.SetTexture(0, null);
        } // end Render functon
        #endregion end Render triangles
        #region Disposal Function
        protected override void Dispose(bool disposing)
        {
            // Dispose runs only once; later calls return at once.
            if (Disposed) return;

            if (d3dTexture != null)
            {
                foreach (Texture t in d3dTexture)
                {
                    if (t != null)
                        t.Dispose();
                }

                d3dTexture = null;
            } // end if

            if (vb != null)
            {
                vb.Dispose();
                vb = null;
            }

            texturesInitiallized = false;
            // The base class frees the owned source bitmap and sets the disposed flag only when
            // disposing is true. A Dispose(false) call from Load therefore leaves the object
            // usable.
            if (disposing)
            {
                base.Dispose(disposing);
            }
        } // end Dispose () Functsion
        #endregion // end Disposal Function
    } // end LargeTexture Class

    #region Rotation Handle Class
    public sealed class RotationHandles : IDisposable, IAbstractStateChangeOriginator
    {
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        // isosceles triangle and part of circle vertices at 0 rotation
        // originally used for DX line drawing, but may still prove useful for collision
        // routines.
        public BasicPoint RotationCenter => rotationCenter;

        bool groupActive = false;
        public bool GroupActive { get => groupActive; set => groupActive = value; }
        public double Radius => radius;

        BasicPoint a1, b1, c1, rotationCenter,
            guidea;
        double radius;

        #region Constructor & Copy Constructor
        /// <summary>
        /// Copies the handle geometry and the disposed flag, but not groupActive or any transaction
        /// in progress.
        /// </summary>
        private RotationHandles(RotationHandles r)
        {
            a1 = r.a1;
            b1 = r.b1;
            c1 = r.c1;
            rotationCenter = r.rotationCenter;
            guidea = r.guidea;
            radius = r.radius;
            disposed = r.disposed;
        }

        public RotationHandles(PririRen.BoundingBox b)
        {
            a1 = new BasicPoint(0, 0);
            b1 = a1;
            c1 = a1;
            rotationCenter = a1;

            // Figure out where the lengths exceed
            BasicPoint
                min = new BasicPoint(),
                max = new BasicPoint();

            b.GetMinMax(out min, out max);
            // The arrow tip sits at x = 0 on the top edge of the box, and its two back corners sit
            // 9 to the right and 2 above and below.
            a1 = new BasicPoint(0, max.Y, 0);
            b1 = new BasicPoint(9, max.Y + 2, 0);
            c1 = new BasicPoint(9, max.Y - 2, 0);
            rotationCenter = new BasicPoint(0, max.Y - 10, max.Z);
            // rotationCenter is 10 below max.Y, so this radius comes out as -10.
            radius = rotationCenter.Y - max.Y;

            guidea = new BasicPoint(0, max.Y, min.Z);
        } // end Constructor

        public void Transform(BasicMatrix m)
        {
            a1 *= m;
            b1 *= m;
            c1 *= m;
            rotationCenter *= m;
            guidea *= m;
            // The radius is measured along Y after the transform, so it reflects only the vertical
            // distance.
            radius = rotationCenter.Y - guidea.Y;
        }

        #endregion end Constructor & Copy constructor

        #region Render functions (immediate mode)
        public void Render(IGeometryRenderer device)
        {
            device.Render(new BasicTriangle(a1, b1, c1), Color.DarkGray, Color.DarkGray, Color.DarkGray); // arrow
        } // end public void Render


        #endregion end Render functions (immediate mode)

        #region Dispose function
        private bool disposed = false;
        public bool Disposed => disposed;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize (this);
        }

        void Dispose(bool d)
        {
            if (disposed)
            {
                return;
            }

            disposed = true;
        }

        #region state change data collection
        public RotationHandles Clone() => new RotationHandles(this);

        class RotationStateChange : AbstractStateChange
        {
            public RotationHandles fr, to;
            public RotationStateChange(RotationHandles a, RotationHandles b)
            {
                fr = a; to = b;
            }
            public override object Clone()
            {
                // The copy shares the same fr and to instances as the original.
                return new RotationStateChange(fr, to);
            }

            /// <summary>
            /// NoChange uses Equals, which is reference equality unless RotationHandles overrides
            /// it.
            /// </summary>
            public override bool NoChange => fr.Equals(to);
        }

        CompositeStateChange compList = null;
        public bool InTransaction()
        {
            return compList != null;
        }
        public void StartTransaction(CompositeStateChange changeList)
        {
            compList = changeList;
        }
        public void EndTransaction()
        {
            // Calling EndTransaction without a matching StartTransaction throws an exception.
            if (compList == null)
            {
                throw new InvalidOperationException("End transaction when no transaction was in progress.");
            }
            compList = null;
        }
        public void CancelNullTransactions()
        {
            // Does nothing when no transaction is active.
            if (compList == null) return;
            compList.CancelNullOperations();
        }

        public bool Update(AbstractStateChange change)
        {
            // We had to stash a copy of ourself before the change, so we do
            // a reversion to our previous state with the data in the change
            // obj.
            RotationStateChange n = (RotationStateChange)change;
            // While recording, a change that continues the last recorded one is merged into it:
            // the earlier entry's "to" is extended, and no new entry is pushed. Example: A to B
            // followed by B to C is stored as A to C.
            if (compList != null)
            {
                // If we're doing recording, determine if we just recorded a change preceeding
                // this one, and if so, just replace it's "to":
                if (compList.Peek() is RotationStateChange r && r.to == n.fr)
                {
                    r.to = n.to;
                }
                else compList.Push(change);

                // We never adjust the state if we're recording the changes.
                return true;
            }

            // Outside a transaction, false is returned and nothing is changed.
            return false;
        }

        public bool Revert(AbstractStateChange change)
        {
            RotationStateChange n = (RotationStateChange)change;
            return false;
        }

        public bool Repeat(ref AbstractStateChange change)
        {
            RotationStateChange n = (RotationStateChange)change;
            return false;
        }
        #endregion
        #endregion end Dispose function

    } // end RotationHandles Class
    #endregion end Rotation Handle Class
    public class TexturedPoint : ICloneable
    {
        public BasicPoint p;
        public double u, v;

        public BasicPoint P => p;

        public double x { get => p.X; set => p.X = value; }
        public double y { get => p.Y; set => p.Y = value; }
        public double z { get => p.Z; set => p.Z = value; }

        public TexturedPoint(BasicPoint bp, double u = 0.0d, double v = 0.0d)
        {
            p = bp;
            this.u = u;
            this.v = v;
        }

        public static implicit operator BasicPoint(TexturedPoint tp)
        {
            return tp.p;
        } // end BasicPoint conversion !

        public void Transform(ref BasicMatrix m)
        {
            // TexturedPoint is a class, so every triangle holding this point sees the change.
            p *= m;
        } // end Transform

        public object Clone()
        {
            return new TexturedPoint(p, u, v);
        }

        public void Transform(double uOffset, double vOffset)
        {
            u += uOffset;
            v += vOffset;
        } // end Transform

        public override string ToString()
        {
            return p.ToString() + " [UV (" + u + ", " + v + ")]";
        } // end ToString () Overload
    } // end TexturedPoint Class

    public struct ColoredPoint
    {
        public BasicPoint p;
        public Color c;

        public ColoredPoint(BasicPoint bp, Color c)
        {
            p = bp;
            this.c = c;
        }

        public static ColoredPoint operator *(BasicMatrix m, ColoredPoint cp)
        {
            return new ColoredPoint(m * cp.p, cp.c);
        } // end ColoredPoint * BasicMatrix
    } // end ColoredPoint Struct
} // end ValtaVel Namespace
