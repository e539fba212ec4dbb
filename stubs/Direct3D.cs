// Stand-in for the Managed DirectX 9 device (Microsoft.DirectX.Direct3D), which no registry serves
// and which cannot run under Mono. The device draws nothing and declares pixel shader 2.0; buffers,
// textures and surfaces hold real memory, and the viewport follows the device window.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.DirectX.Direct3D
{
    public enum DeviceType { Hardware = 1 }
    public enum CreateFlags { HardwareVertexProcessing = 0x40 }
    public enum SwapEffect { Discard = 1 }
    public enum Format { X8R8G8B8 = 22, G32R32F = 114 }
    public enum DepthFormat { D24X8 = 77 }
    public enum PresentInterval { Immediate = unchecked((int)0x80000000) }
    public enum ClearFlags { Target = 1, ZBuffer = 2 }
    public enum DeclarationType { Float1 = 0, Float2 = 1, Float3 = 2, Float4 = 3, Color = 4, Unused = 17 }
    public enum DeclarationMethod { Default = 0 }
    public enum DeclarationUsage { Position = 0, TextureCoordinate = 5, PositionTransformed = 9, Color = 10 }
    public enum ShaderFlags { None = 0 }
    public enum MeshFlags { Managed = 0x220 }
    public enum VertexFormats { None = 0, Position = 2 }
    public enum FontWeight { Normal = 400 }
    public enum CharacterSet { Default = 1 }
    public enum Precision { Default = 0 }
    public enum FontQuality { Default = 0 }
    public enum PitchAndFamily { DefaultPitch = 0 }
    public enum DrawTextFormat { Center = 0x1, SingleLine = 0x20, NoClip = 0x100 }
    public enum Blend { SourceAlpha = 5, InvSourceAlpha = 6 }
    public enum BlendOperation { Add = 1 }
    public enum Compare { Less = 2, Greater = 5 }
    public enum Cull { None = 1, CounterClockwise = 3 }
    public enum FillMode { Solid = 3 }
    public enum PrimitiveType { PointList = 1, LineList = 2, LineStrip = 3, TriangleList = 4, TriangleStrip = 5, TriangleFan = 6 }
    public enum LockFlags { None = 0, ReadOnly = 0x10, NoOverwrite = 0x1000, Discard = 0x2000 }
    public enum Usage { None = 0, RenderTarget = 0x1, WriteOnly = 0x8, Dynamic = 0x200 }
    public enum Pool { Default = 0, SystemMemory = 2 }

    public class PresentParameters
    {
        public bool Windowed;
        public SwapEffect SwapEffect;
        public int BackBufferCount;
        public int BackBufferWidth;
        public int BackBufferHeight;
        public Format BackBufferFormat;
        public Control DeviceWindow;
        public bool EnableAutoDepthStencil;
        public DepthFormat AutoDepthStencilFormat;
        public PresentInterval PresentationInterval;
    }

    public struct Viewport
    {
        public int X, Y, Width, Height;
        public float MinZ, MaxZ;
    }

    public struct Caps
    {
        public Version PixelShaderVersion;
    }

    public class RenderStateManager
    {
        public bool PointSpriteEnable, AlphaBlendEnable, AlphaTestEnable, ZBufferEnable, ZBufferWriteEnable;
        public Blend SourceBlend, DestinationBlend;
        public BlendOperation AlphaBlendOperation;
        public Compare AlphaFunction, ZBufferFunction;
        public int ReferenceAlpha;
        public Cull CullMode;
        public FillMode FillMode;
    }

    public struct VertexElement
    {
        public short Stream, Offset;
        public DeclarationType DeclarationType;
        public DeclarationMethod DeclarationMethod;
        public DeclarationUsage DeclarationUsage;
        public byte UsageIndex;

        public static readonly VertexElement VertexDeclarationEnd =
            new VertexElement(255, 0, DeclarationType.Unused, DeclarationMethod.Default, DeclarationUsage.Position, 0);

        public VertexElement(short stream, short offset, DeclarationType declType, DeclarationMethod declMethod, DeclarationUsage declUsage, byte usageIndex)
        {
            Stream = stream; Offset = offset; DeclarationType = declType;
            DeclarationMethod = declMethod; DeclarationUsage = declUsage; UsageIndex = usageIndex;
        }
    }

    public class VertexDeclaration
    {
        public VertexDeclaration(Device device, VertexElement[] elements) { }
    }

    public class CustomVertex
    {
        public struct PositionOnly
        {
            public float X, Y, Z;

            public PositionOnly(float x, float y, float z) { X = x; Y = y; Z = z; }
        }
    }

    public class VertexBuffer : IDisposable
    {
        private readonly byte[] memory;

        public VertexBuffer(Device device, int sizeOfBufferInBytes, Usage usage, VertexFormats vertexFormat, Pool pool)
        {
            memory = new byte[sizeOfBufferInBytes];
        }

        /// <summary>A size of 0 locks from offset to the end of the buffer.</summary>
        public GraphicsStream Lock(int offsetToLock, int sizeToLock, LockFlags flags)
        {
            return new GraphicsStream(memory, offsetToLock, sizeToLock == 0 ? memory.Length - offsetToLock : sizeToLock);
        }

        public void Unlock() { }

        /// <summary>
        /// Frees nothing, where the real Dispose releases the resource.
        /// </summary>
        public void Dispose() { }
    }

    public class Surface : IDisposable
    {
        internal readonly byte[] Memory;

        internal Surface(byte[] memory) { Memory = memory; }

        public void Dispose() { }
    }

    public class Texture : IDisposable
    {
        private readonly Surface level0;

        public Texture(Device device, int width, int height, int numLevels, Usage usage, Format format, Pool pool)
        {
            // Allocates level 0 only and ignores numLevels and usage, where the real texture can
            // hold a mip chain.
            level0 = new Surface(new byte[width * height * (format == Format.G32R32F ? 8 : 4)]);
        }

        /// <summary>
        /// Returns level 0 for any level, unlike Managed DirectX, which returns the surface of the
        /// requested mip level.
        /// </summary>
        public Surface GetSurfaceLevel(int level) { return level0; }

        public GraphicsStream LockRectangle(int level, LockFlags flags)
        {
            return new GraphicsStream(level0.Memory, 0, level0.Memory.Length);
        }

        public void UnlockRectangle(int level) { }

        public void Dispose() { }
    }

    public class Font
    {
        public Font(Device device, int height, int width, FontWeight weight, int miplevels, bool italic, CharacterSet charset, Precision outputPrecision, FontQuality quality, PitchAndFamily pitchFamily, string faceName) { }

        /// <summary>Draws nothing.</summary>
        public int DrawText(object sprite, string text, Rectangle rect, DrawTextFormat format, Color color) { return 0; }
    }

    public class Device
    {
        private readonly Control window;
        private Surface renderTarget = new Surface(new byte[0]);

        public event EventHandler DeviceLost;
        public event EventHandler DeviceReset;

        public RenderStateManager RenderState = new RenderStateManager();
        public VertexDeclaration VertexDeclaration;
        public Surface DepthStencilSurface = new Surface(new byte[0]);

        /// <summary>Like Managed DirectX, the device is reset when its window is resized.</summary>
        public Device(int adapter, DeviceType deviceType, Control renderWindow, CreateFlags behaviorFlags, PresentParameters[] presentationParameters)
        {
            window = presentationParameters[0].DeviceWindow ?? renderWindow;
            window.Resize += delegate
            {
                if (DeviceLost != null) DeviceLost(this, EventArgs.Empty);
                if (DeviceReset != null) DeviceReset(this, EventArgs.Empty);
            };
        }

        public Viewport Viewport
        {
            get
            {
                Viewport vp = new Viewport();
                vp.Width = window.ClientSize.Width;
                vp.Height = window.ClientSize.Height;
                vp.MaxZ = 1;
                return vp;
            }
        }

        public Caps DeviceCaps
        {
            // Reports pixel shader 2.0 on every machine, where Managed DirectX reports what the
            // adapter supports.
            get { Caps caps = new Caps(); caps.PixelShaderVersion = new Version(2, 0); return caps; }
        }

        public Surface GetRenderTarget(int renderTargetIndex) { return renderTarget; }

        /// <summary>
        /// Ignores renderTargetIndex and keeps one target, while the real device keeps one per
        /// index.
        /// </summary>
        public void SetRenderTarget(int renderTargetIndex, Surface target) { renderTarget = target; }

        public void UpdateSurface(Surface sourceSurface, Surface destinationSurface)
        {
            Buffer.BlockCopy(sourceSurface.Memory, 0, destinationSurface.Memory, 0, sourceSurface.Memory.Length);
        }

        public void GetRenderTargetData(Surface renderTarget, Surface destSurface)
        {
            // Copies the target's bytes as they stand; nothing draws into them, so a read-back
            // holds no rendered image, unlike the real call, which copies the drawn pixels into
            // system memory.
            UpdateSurface(renderTarget, destSurface);
        }

        public void SetStreamSource(int streamNumber, VertexBuffer streamData, int offsetInBytes, int stride) { }

        // The stand-in draws nothing.
        public void Clear(ClearFlags flags, Color color, float zdepth, int stencil) { }
        public void BeginScene() { }
        public void EndScene() { }
        public void Present() { }
        public void DrawPrimitives(PrimitiveType primitiveType, int startVertex, int primitiveCount) { }
    }
}
