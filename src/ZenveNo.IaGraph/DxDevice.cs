/*
 * Wraps one Direct3D device that renders charts onto a hidden control and shows the result on the
 * chart control through a swap chain. The constructor creates the device, swap chain and sprite.
 * When anything fails, or texture memory is below 20 MB, it marks a drawing error instead of
 * throwing. Render runs StartRender, the chart's RenderInternal and EndRender once, or once per
 * tile. It tiles after ReduceDrawingArea has shrunk the hidden control back to the last size that
 * presented. Lost and reset devices are handled through the device events and AttemptRecovery,
 * under locks on this instance and on the device.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using ZenveNo.Logic.Tools;

namespace ZenveNo.IaGraph
{
	/// <summary>
	/// Encapsulate common initialization code
	/// </summary>
	internal class DxDevice : IDisposable
	{
		private Device device;
		private SwapChain swapChain;
		private bool initalized;
		private bool drawingError;

		public Device Device { get { return device; } }
		public bool Initalized { get { return initalized; } set { initalized = value; } }
		/// <summary>
		/// Setting true also raises ForceRedraw, and the field is written only after that, so
		/// handlers still read the previous value.
		/// </summary>
		public bool DrawingError { get { return drawingError; } set {
			if (value)
			{
				DebugWriteAvailableVideoMemory("Drawing error found, video memory");
				DoForceRedraw();
			}
			drawingError = value;
		} }

		#region Constructor and destructor
		public DxDevice()
		{
			try
			{
				// The id returned here is what Dispose passes to AutoDispose.Remove.
				autoDisposeId = AutoDispose.Add(this);
				// The hidden control starts at 200x200, and that size also seeds
				// lastGoodDrawingSize and largestSize.
				lastGoodDrawingSize = new Size(200, 200);
				dummyControl.Size = lastGoodDrawingSize;
				largestSize = dummyControl.Size;

				InitializeGraphics(true);
				// 20 * 1024 * 1024 is 20,971,520 bytes. Below that the device is disposed, which
				// leaves it null, so the next branch also skips creating the swap chain and
				// sprite.
				if (device != null && device.AvailableTextureMemory < 20 * 1024 * 1024)
				{
					DebugWriteAvailableVideoMemory("Not enough video memory");
					drawingError = true;
					Dispose();
				}

				if (device == null)
					drawingError = true;
				else
				{
					// StartRender relies on swapChain being set, and it is only set when a device
					// exists.
					swapChain = new SwapChain(device, DxSettings.PresentParameters);
					sprite = new Sprite(device);
				}
			}
			catch (Exception e)
			{
				// Any failure leaves no device and no sprite, with DrawingError set, so callers
				// test DrawingError rather than catching exceptions.
				Trace.WriteLine("Error in DxDevice.ctor");
				Trace.WriteLine(ErrorLogger.GetError(e));
				if (device != null && device.AvailableTextureMemory < 20 * 1024 * 1024)
					Dispose();
				device = null;
				sprite = null;
				drawingError = true;
			}
		}

		/// <summary>
		/// The Disposing handler is detached before the device is disposed, so disposing here does
		/// not clear Initalized.
		/// </summary>
		public void Dispose()
		{
			AutoDispose.Remove(autoDisposeId);

			if (sprite != null)
			{
				sprite.Dispose();
				sprite = null;
			}

			if (device != null)
			{
				device.DeviceLost -= new EventHandler(OnLostDevice);
				device.DeviceReset -= new EventHandler(OnResetDevice);
				device.Disposing -= new EventHandler(OnDisposingDevice);
				device.Dispose();
				device = null;
			}
		}
		#endregion

		private event DeviceChangeDelagate deviceLostEvent;
		private event DeviceChangeDelagate deviceResetEvent;

		/// <summary>
		/// Marshals to the control's thread with a blocking Invoke and returns the nested call's
		/// result. The hidden control only ever grows: at 800x600, bounds of 1024x500 make it
		/// 1024x600. In reduced mode the control keeps its size, but largestSize still records the
		/// request.
		/// </summary>
		public bool Resize(Rectangle bounds)
		{
			if (dummyControl.InvokeRequired)
			{
				bool returnValue = false;
				dummyControl.Invoke(new MethodInvoker(
					delegate
					{
						returnValue = Resize(bounds);
					}
				));
				return returnValue;
			}

			// Bounds that already fit return true without touching the control.
			if (bounds.Width > dummyControl.Width
				|| bounds.Height > dummyControl.Height)
				try
				{
					lock (this)
					{
						if (!reducedDrawingArea)
						{
							dummyControl.Width = Math.Max(
								dummyControl.Width, bounds.Width);
							dummyControl.Height = Math.Max(
								dummyControl.Height, bounds.Height);
						}
						largestSize.Width = Math.Max(largestSize.Width, bounds.Width);
						largestSize.Height = Math.Max(largestSize.Height, bounds.Height);
					}
				}
				catch (DeviceLostException)
				{
					// Attempt to recover
					if (!AttemptRecovery())
						return false;
				}
				catch (OutOfVideoMemoryException)
				{
					// Running out of video memory switches to reduced, tiled drawing for later
					// renders.
					ReduceDrawingArea();

					return false; // Don't stop, go on as much as possible
				}
			return true;
		}

		#region Graphics initialization
		/// <summary>
		/// Direct3D renders against this control. Its size is the area Setup maps to clip space and
		/// the tile size Render uses.
		/// </summary>
		Control dummyControl = new Control("Dummy control");
		private Size largestSize;
		Size lastGoodDrawingSize;
		/// <summary>
		/// Caches keyed by font family, size and style, and by exact line width, so equal requests
		/// share one wrapper.
		/// </summary>
		private readonly Dictionary<FontIdentifier, FontWrapper> fonts = new Dictionary<FontIdentifier, FontWrapper>();
		private readonly Dictionary<float, LineWrapper> lines = new Dictionary<float, LineWrapper>();

		/// <summary>
		/// Uses adapter 0 with hardware or software vertex processing. FpuPreserve stops Direct3D
		/// from lowering the FPU precision used by the rest of the process.
		/// </summary>
		private bool InitializeGraphics(bool hardwareRendering)
		{

			lock (this)
			{
				drawingError = false;
				try
				{
					CreateFlags flags;
					if (hardwareRendering)
						flags = CreateFlags.HardwareVertexProcessing | CreateFlags.FpuPreserve;
					else
						flags = CreateFlags.SoftwareVertexProcessing | CreateFlags.FpuPreserve;
					PresentParameters pp = DxSettings.PresentParameters;
					device = new Device(0, DeviceType.Hardware, dummyControl, flags, pp);

					#region Setup events
					device.DeviceReset += new EventHandler(OnResetDevice);
					device.Disposing += new EventHandler(OnDisposingDevice);
					device.DeviceLost += new EventHandler(OnLostDevice);
					// Called once directly, so a new device gets its render states and the
					// Initalized flag just as it would after a reset.
					OnResetDevice(device, null);
					#endregion

					return true;
				}
				catch (OutOfVideoMemoryException)
				{
					DrawingError = true;
				}
				catch (DirectXException e)
				{
					// Collects the message of every exception in the InnerException chain into one
					// trace entry.
					string str = "DirectX exception:\n";
					Exception ex = e;
					if (dummyControl == null)
						str += "(dummyControl == null)\n";
					while (ex != null)
					{
						str += ex.Message + "\n";
						ex = ex.InnerException;
					}
					Trace.WriteLine(str);

					drawingError = true;
					return false;
				}
				catch (NullReferenceException) /** When dummyControl is null */
				{
					drawingError = true;
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Reapplies the DxSettings render states, which a device reset discards, then notifies
		/// reset subscribers while holding the instance lock.
		/// </summary>
		internal void OnResetDevice(object sender, EventArgs e)
		{
			lock (this)
			{
				DxSettings.SetRenderState(((Device)sender).RenderState);

				initalized = true;

				if (deviceResetEvent != null)
					deviceResetEvent();
			}
		}

		/// <summary>
		/// Subscribers run while this instance and the device are both locked, so they cannot
		/// overlap StartRender or EndRender, which lock the device.
		/// </summary>
		internal void OnLostDevice(object sender, EventArgs e)
		{
			lock (this)
			{
				lock (device)
				{
					if (deviceLostEvent != null)
						deviceLostEvent();
				}
			}
		}

		internal void OnDisposingDevice(object sender, EventArgs e)
		{
			initalized = false;
		}
		#endregion

		#region Used less often

		public void DebugWriteAvailableVideoMemory(string str)
		{
			if (device == null)
				return;
			uint videoMemory = (uint)device.AvailableTextureMemory;
		}
		#endregion


		#region Rendering methods
		Rectangle drawingRect = new Rectangle();
		Rectangle chartScissorRect = new Rectangle();
		private bool reducedDrawingArea;

		/// <summary>
		/// Writes the rectangle to the device and remembers it, so ScissorTestEnable can later
		/// intersect it with the current tile.
		/// </summary>
		public Rectangle ScissorRectangle { get { return chartScissorRect; } set { device.ScissorRectangle = chartScissorRect = value; } }

		/// <summary>
		/// In reduced mode the scissor is rebuilt in tile coordinates. For tile (800,0,800,600)
		/// with chart scissor (700,100,300,200), enabling gives the intersection (800,100,200,200),
		/// shifted to (0,100,200,200). Disabling gives the whole tile at (0,0).
		/// </summary>
		public bool ScissorTestEnable
		{
			set
			{
				if (reducedDrawingArea)
				{
					Rectangle rect = value ?
						Rectangle.Intersect(drawingRect, chartScissorRect) : drawingRect;
					rect.X -= drawingRect.X;
					rect.Y -= drawingRect.Y;
					device.ScissorRectangle = rect;
				}
				// The render state is written only when its value changes.
				if (device.RenderState.ScissorTestEnable != value)
					device.RenderState.ScissorTestEnable = value;
			}
		}

		internal void Render(Chart chart, DirectXDrawing drawingStrategy)
		{
			if (dummyControl.InvokeRequired)
			{
				dummyControl.Invoke(new MethodInvoker(
					delegate
					{
						Render(chart, drawingStrategy);
					}
				));
				return;
			}

			Rectangle bounds = drawingStrategy.ClientRectangle;
			bool mosaicDrawing = false;
			int w = dummyControl.Size.Width;
			int h = dummyControl.Size.Height;
			Size newSize = bounds.Size;
			// Tiling happens only in reduced mode, and only when the chart is larger than the
			// hidden control.
			if (reducedDrawingArea)
			{
				if (w < newSize.Width || h < newSize.Height)
					mosaicDrawing = true;
			}

			if (mosaicDrawing)
			{
				// Ceiling division: a width of 1700 with 800-pixel tiles gives 1699/800+1 = 3
				// columns.
				int numMatrixRight = (newSize.Width - 1) / w + 1;
				int numMatrixDown = (newSize.Height - 1) / h + 1;

				this.drawingRect = new Rectangle(0, 0, w, h);
				for (int i = 0; i < numMatrixDown; ++i)
				{
					this.drawingRect.X = 0;
					this.drawingRect.Y = i * h;
					for (int j = 0; j < numMatrixRight; ++j)
					{
						// A failed StartRender abandons all remaining tiles.
						if (!StartRender(chart, drawingStrategy))
							return;
						drawingStrategy.DrawingRectangle = this.drawingRect;
						// drawingRect holds the current tile's position, which Setup and
						// TransformRect use to shift chart coordinates into the tile.
						chart.RenderInternal(drawingStrategy);
						EndRender(chart);
						this.drawingRect.X += w;
					}
				}
			}
			else
			{
				this.drawingRect = bounds;
				if (!StartRender(chart, drawingStrategy))
					return;
				drawingStrategy.DrawingRectangle = bounds;
				chart.RenderInternal(drawingStrategy);
				EndRender(chart);
			}
		}

		/// <summary>
		/// Shrinks the hidden control to the last size that presented successfully, clears the
		/// error, and recovers the device. It then requests a redraw, which will tile.
		/// </summary>
		internal void ReduceDrawingArea()
		{
			dummyControl.Size = lastGoodDrawingSize;
			reducedDrawingArea = true;
			drawingError = false;
			AttemptRecovery();
			DoForceRedraw();
		}

		#region Auxiliary functions
		/// <summary>
		/// Converts chart coordinates into coordinates local to the current tile.
		/// </summary>
		internal void TransformRect(ref Rectangle rect)
		{
			rect.X -= drawingRect.X;
			rect.Y -= drawingRect.Y;
		}

		/// <summary>
		/// Runs in order: view transform, back buffer as render target, clear to the chart's back
		/// color, scissor state, BeginScene. Returns false, with an error recorded, when a step
		/// fails.
		/// </summary>
		private bool StartRender(Chart chart, DirectXDrawing drawingStrategy)
		{
			lock (device)
			{
				Setup();

				#region Get a surface from the SwapChain
				try
				{
					// A disposed swap chain is recreated before its back buffer is taken.
					if (swapChain.Disposed)
						swapChain = new SwapChain(device, DxSettings.PresentParameters);
					using (Surface surface = swapChain.GetBackBuffer(0, BackBufferType.Mono))
						device.SetRenderTarget(0, surface);
				}
				catch (OutOfVideoMemoryException)
				{
					drawingError = true;
					ReduceDrawingArea();
					return false;
				}
				catch (DirectXException)
				{
					DrawingError = true;
					return false;
				}
				#endregion

				#region Set up the drawing surface
				device.Clear(ClearFlags.Target, chart.BackColor, 1.0f, 0);

				// Scissoring is off only when the area being drawn equals the chart's client
				// rectangle; any other area, such as a tile, turns it on.
				if (drawingRect == chart.ClientRectangle)
				{
					if (device.RenderState.ScissorTestEnable)
						device.RenderState.ScissorTestEnable = false;
				}
				else if (!device.RenderState.ScissorTestEnable)
					device.RenderState.ScissorTestEnable = true;
				#endregion

				#region Get the device ready for rendering
				try
				{
					device.BeginScene();
					return true;
				}
				catch (DirectXException)
				{
					DrawingError = true;
					ReduceDrawingArea();
					return false;
				}
				#endregion
			}
		}

		/// <summary>
		/// Presents the tile from the back buffer's origin to the tile's place on the chart. Width
		/// and Height of dest are turned into right and bottom edges, so tile (800,600,800,600)
		/// becomes (800,600,1600,1200).
		/// </summary>
		private void EndRender(Control chart)
		{
			lock (device)
			{
				device.EndScene();
				try
				{
					Rectangle src = drawingRect;
					src.X = 0;
					src.Y = 0;
					Rectangle dest = drawingRect;
					dest.Width += dest.X;
					dest.Height += dest.Y;
					swapChain.Present(src, dest, chart);
					// Only a successful present updates the size that ReduceDrawingArea falls back
					// to.
					lastGoodDrawingSize = dummyControl.Size;
				}
				catch (DeviceLostException)
				{
					AttemptRecovery();
				}
			}
		}

		/// <summary>
		/// Builds a view matrix that maps the current tile's pixels to clip space. With an 800x600
		/// control and tile X=800: lx=0.0025, dx=-3. So pixel x 800 maps to -1 and 1600 maps to 1,
		/// while y 0 maps to 1 and 600 maps to -1 when Y=0.
		/// </summary>
		private void Setup()
		{
			float lx = (float)2 / (float)dummyControl.Width;
			float ly = -(float)2 / (float)dummyControl.Height;
			float dx = -1 - 2 * (float)drawingRect.X / (float)dummyControl.Width;
			float dy = 1 + 2 * (float)drawingRect.Y / (float)dummyControl.Height;
			Transforms transform = device.Transform;
			transform.World = Matrix.Identity;
			transform.View = Matrix.Multiply(
				Matrix.Scaling(lx, ly, 2), Matrix.Translation(dx, dy, 0));
			transform.Projection = Matrix.Identity;
		}
		#endregion
		#endregion

		#region External interface
		/// <summary>
		/// When the cooperative level check fails, tries to recover the device before reporting.
		/// </summary>
		public bool CheckCooperativeLevel()
		{
			bool result = device.CheckCooperativeLevel();
			if (!result)
				result = AttemptRecovery();
			return result;
		}

		/// <summary>
		/// Returns true when the device is usable or was reset. It returns false while the device
		/// is still lost, so the caller can retry later. A loss during Reset also sets
		/// DrawingError.
		/// </summary>
		public bool AttemptRecovery()
		{
			try
			{
				device.TestCooperativeLevel();
			}
			catch (DeviceLostException)
			{
				return false;
			}
			catch (DeviceNotResetException)
			{
				// Try to reset device
				try
				{
					device.Reset(new PresentParameters[] { DxSettings.PresentParameters });
				}
				catch (DeviceLostException)
				{
					DrawingError = true;
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// A width of 0 yields null; any other width is cached by its exact float value.
		/// </summary>
		public LineWrapper NewLine(float width)
		{
			if (width == 0)
				return null;
			LineWrapper line;
			if (!lines.TryGetValue(width, out line))
			{
				line = new LineWrapper(this, width);
				lines.Add(width, line);
			}
			return line;
		}

		/// <summary>
		/// Fonts equal in family, size and style share one wrapper through the FontIdentifier key.
		/// </summary>
		public FontWrapper NewFontWrapper(System.Drawing.Font masterFont)
		{
			FontIdentifier fontId = new FontIdentifier(masterFont);
			FontWrapper fontWrapper;
			if (!fonts.TryGetValue(fontId, out fontWrapper))
			{
				fontWrapper = new FontWrapper(this, masterFont);
				fonts.Add(fontId, fontWrapper);
			}
			return fontWrapper;
		}

		public event ForceRedrawDelegate ForceRedraw;

		/// <summary>
		/// The drawing strategy shares this device and its sprite.
		/// </summary>
		internal IDrawingStrategy CreateDrawingStrategy()
		{
			return new DirectXDrawing(this, sprite);
		}

		private void UseGdiDrawing()
		{
			Dispose();

			foreach (KeyValuePair<FontIdentifier, FontWrapper> de in fonts)
				de.Value.CreateDxFont();
			foreach (LineWrapper line in lines.Values)
				line.CreateDxLine();
		}

		private Sprite sprite;
		private readonly int autoDisposeId;
		#endregion

		#region Event scaffolding
		private void DoForceRedraw()
		{
			if (ForceRedraw != null)
				ForceRedraw();
		}
		#endregion
	}
}
