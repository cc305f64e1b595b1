/*
 * Holds shared Direct3D settings. One static PresentParameters sets up a windowed, copy-swapped
 * device with a 16-bit depth buffer and immediate presentation. Alongside it are the pool, usage
 * and lock flags used for buffers, and a routine that puts a device's render states into the 2D
 * drawing setup the graph draws with.
 */
using Microsoft.DirectX.Direct3D;

namespace ZenveNo.IaGraph
{
	/// <summary>
	/// Sets up DirectX Parameter
	/// </summary>
	internal class DxSettings
	{
		private static readonly PresentParameters presentParameters;

		static DxSettings()
		{
			presentParameters = new PresentParameters();
			presentParameters.Windowed = true;
			presentParameters.SwapEffect = SwapEffect.Copy;
			presentParameters.EnableAutoDepthStencil = true;
			presentParameters.AutoDepthStencilFormat = DepthFormat.D16;
			presentParameters.PresentationInterval = PresentInterval.Immediate;
			presentParameters.BackBufferCount = 1;
			presentParameters.BackBufferHeight = 0;
			presentParameters.BackBufferWidth = 0;
		}

		public static Pool Pool
		{
			get
			{
				return Pool.Managed;
			}
		}

		public static Usage Usage
		{
			get
			{
				return Usage.WriteOnly;
			}
		}

		public static PresentParameters PresentParameters
		{
			get
			{
				// The instance is shared, so zero is restored on every read; in windowed mode a
				// zero back-buffer size lets Direct3D take the size from the window.
				presentParameters.BackBufferHeight = 0;
				presentParameters.BackBufferWidth = 0;
				return presentParameters;
			}
		}

		public static void SetRenderState(RenderStateManager renderStateManager)
		{
			// Each state is written only when it differs, so repeated calls leave unchanged states
			// alone.
			if (!renderStateManager.ZBufferEnable)
			{
				renderStateManager.ZBufferEnable = true;
			}
			if (renderStateManager.PointSize != 1)
			{
				renderStateManager.PointSize = 1;
			}
			if (renderStateManager.FillMode != FillMode.Solid)
			{
				renderStateManager.FillMode = FillMode.Solid;
			}
			if (renderStateManager.Lighting)
			{
				renderStateManager.Lighting = false;
			}
			if (renderStateManager.CullMode != Cull.None)
			{
				renderStateManager.CullMode = Cull.None;
			}
			if (!renderStateManager.AntiAliasedLineEnable)
			{
				renderStateManager.AntiAliasedLineEnable = true;
			}
			if (!renderStateManager.AlphaBlendEnable)
			{
				renderStateManager.AlphaBlendEnable = true;
			}

			// Source-alpha over inverse-source-alpha blending makes colours with alpha below 255
			// draw translucent.
			if (renderStateManager.SourceBlend != Blend.SourceAlpha)
			{
				renderStateManager.SourceBlend = Blend.SourceAlpha;
			}

			if (renderStateManager.DestinationBlend != Blend.InvSourceAlpha)
			{
				renderStateManager.DestinationBlend = Blend.InvSourceAlpha;
			}
		}
		public static LockFlags LockFlags
		{
			get { return LockFlags.NoOverwrite | LockFlags.NoSystemLock; }
		}
	}
}
