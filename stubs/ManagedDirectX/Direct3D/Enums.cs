// Stand-in for Managed DirectX (Microsoft.DirectX.Direct3D, not served by any registry): the enumerations IaGraph names.
using System;

namespace Microsoft.DirectX.Direct3D
{
    /// <summary>
    /// This stub declares only these members; Managed DirectX's PrimitiveType also has PointList
    /// and TriangleFan, and its other enumerations have more values.
    /// </summary>
    public enum PrimitiveType
    {
        LineList = 2,
        LineStrip = 3,
        TriangleList = 4,
        TriangleStrip = 5
    }

    public enum DeviceType
    {
        Hardware = 1
    }

    [Flags]
    public enum CreateFlags
    {
        FpuPreserve = 0x2,
        SoftwareVertexProcessing = 0x20,
        HardwareVertexProcessing = 0x40
    }

    public enum SwapEffect
    {
        Copy = 3
    }

    public enum DepthFormat
    {
        D16 = 80
    }

    public enum PresentInterval
    {
        Immediate = unchecked((int)0x80000000)
    }

    public enum Pool
    {
        Managed = 1
    }

    [Flags]
    public enum Usage
    {
        WriteOnly = 0x8
    }

    [Flags]
    public enum LockFlags
    {
        NoSystemLock = 0x800,
        NoOverwrite = 0x1000
    }

    public enum FillMode
    {
        Solid = 3
    }

    public enum Cull
    {
        None = 1
    }

    public enum Blend
    {
        SourceAlpha = 5,
        InvSourceAlpha = 6
    }

    public enum BackBufferType
    {
        Mono = 0
    }

    [Flags]
    public enum ClearFlags
    {
        Target = 1
    }

    [Flags]
    public enum SpriteFlags
    {
        AlphaBlend = 0x10,
        SortTexture = 0x40
    }

    [Flags]
    public enum DrawTextFormat
    {
        Top = 0x0,
        Left = 0x0,
        Center = 0x1,
        Right = 0x2,
        VerticalCenter = 0x4,
        Bottom = 0x8,
        NoClip = 0x100
    }

    [Flags]
    public enum VertexFormats
    {
        Position = 0x2,
        Diffuse = 0x40
    }
}
