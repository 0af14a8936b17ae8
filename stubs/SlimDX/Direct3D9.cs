// Stand-in for SlimDX.Direct3D9, written for VirtualHaunt from its calls. It is no renderer: the
// device keeps what is set on it and draws nothing, and Present, Reset and TestCooperativeLevel
// answer success. Meshes are read from text-format DirectX .x files (see Mesh.cs).
using System;
using System.Collections.Generic;
using System.IO;

namespace SlimDX.Direct3D9
{
    [Flags] public enum DeviceCaps { None = 0, HWTransformAndLight = 0x10000, PureDevice = 0x100000 }
    [Flags] public enum CreateFlags { None = 0, SoftwareVertexProcessing = 0x20, HardwareVertexProcessing = 0x40, PureDevice = 0x10 }
    public enum DeviceType { Hardware = 1, Reference = 2 }
    public enum Format { Unknown = 0, D16 = 80 }
    public enum SwapEffect { Discard = 1 }
    public enum PresentInterval { Default = 0, Immediate = unchecked((int)0x80000000) }
    public enum TransformState { View = 2, Projection = 3, World = 256 }
    public enum RenderState { FillMode = 8, CullMode = 22, Lighting = 137, Ambient = 139 }
    public enum FillMode { Point = 1, Wireframe = 2, Solid = 3 }
    public enum Cull { None = 1, Clockwise = 2, Counterclockwise = 3 }
    public enum LightType { Point = 1, Spot = 2, Directional = 3 }
    [Flags] public enum ClearFlags { Target = 1, ZBuffer = 2 }

    public class Capabilities
    {
        public DeviceCaps DeviceCaps { get; internal set; }
    }

    public class Direct3D : IDisposable
    {
        /// <summary>Reports a hardware device with transform and lighting, as a current card does.</summary>
        public Capabilities GetDeviceCaps(int adapter, DeviceType type)
        {
            // A fixed answer that ignores the adapter and device type; real Direct3D asks the
            // driver, so a card without hardware transform and lighting is never reported here.
            return new Capabilities { DeviceCaps = DeviceCaps.HWTransformAndLight | DeviceCaps.PureDevice };
        }

        public void Dispose() { }
    }

    public class PresentParameters
    {
        public int BackBufferWidth { get; set; }
        public int BackBufferHeight { get; set; }
        public Format BackBufferFormat { get; set; }
        public SwapEffect SwapEffect { get; set; }
        public bool Windowed { get; set; }
        public bool EnableAutoDepthStencil { get; set; }
        public Format AutoDepthStencilFormat { get; set; }
        public PresentInterval PresentationInterval { get; set; }
    }

    public struct Light
    {
        public LightType Type { get; set; }
        public Vector3 Direction { get; set; }
        public Color4 Diffuse { get; set; }
    }

    public struct Material
    {
        public Color4 Diffuse { get; set; }
        public Color4 Ambient { get; set; }
    }

    public struct ExtendedMaterial
    {
        public Material MaterialD3D { get; set; }
        public string TextureFileName { get; set; }
    }

    public class Texture : IDisposable
    {
        /// <summary>
        /// Ignores the device and stream and returns an empty texture, where SlimDX decodes the
        /// image in the stream and throws when it cannot.
        /// </summary>
        public static Texture FromStream(Device device, Stream stream) { return new Texture(); }

        public void Dispose() { }
    }

    public class Device : IDisposable
    {
        readonly Dictionary<TransformState, Matrix> _transforms = new Dictionary<TransformState, Matrix>();
        readonly Dictionary<RenderState, object> _renderStates = new Dictionary<RenderState, object>();
        readonly Dictionary<int, Light> _lights = new Dictionary<int, Light>();
        readonly Dictionary<int, bool> _lightsEnabled = new Dictionary<int, bool>();
        readonly Dictionary<int, Texture> _textures = new Dictionary<int, Texture>();
        PresentParameters[] _presentParameters;

        /// <summary>
        /// Only the present parameters are kept and creation cannot fail, where SlimDX throws when
        /// Direct3D refuses the device, adapter or flags.
        /// </summary>
        public Device(Direct3D direct3D, int adapter, DeviceType deviceType, IntPtr controlHandle, CreateFlags createFlags, params PresentParameters[] presentParameters)
        {
            _presentParameters = presentParameters;
        }

        public Material Material { get; set; }

        public Result SetTransform(TransformState state, Matrix value) { _transforms[state] = value; return Result.Success; }
        public Result SetRenderState(RenderState state, int value) { _renderStates[state] = value; return Result.Success; }
        public Result SetRenderState(RenderState state, bool value) { _renderStates[state] = value; return Result.Success; }
        public Result SetRenderState<T>(RenderState state, T value) where T : struct { _renderStates[state] = value; return Result.Success; }
        public Result SetLight(int index, Light light) { _lights[index] = light; return Result.Success; }
        public Result EnableLight(int index, bool enable) { _lightsEnabled[index] = enable; return Result.Success; }
        public Result SetTexture(int sampler, Texture texture) { _textures[sampler] = texture; return Result.Success; }
        public Result Clear(ClearFlags flags, Color4 color, float zdepth, int stencil) { return Result.Success; }
        public Result BeginScene() { return Result.Success; }
        public Result EndScene() { return Result.Success; }
        public Result Present() { return Result.Success; }
        public Result TestCooperativeLevel() { return Result.Success; }

        /// <summary>Like Direct3D's Reset, this drops transforms, render states and lights.</summary>
        public Result Reset(params PresentParameters[] presentParameters)
        {
            _presentParameters = presentParameters;
            _transforms.Clear();
            _renderStates.Clear();
            _lights.Clear();
            _lightsEnabled.Clear();
            _textures.Clear();
            return Result.Success;
        }

        public void Dispose() { }
    }
}
