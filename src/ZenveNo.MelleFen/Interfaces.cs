/*
 * Declares the internal contracts that chart code uses to redraw and to draw. ITextBoxProperties
 * holds the colours, shadow, rounding and font of a text box. IDrawingStrategy is a disposable
 * renderer. It renders a Chart and draws vertex sets, bitmaps, text and styled lines onto client
 * and coordinate rectangles, using DirectX vectors for positions.
 */
using System;
using System.Drawing;
using ZenveNo.GeneralSuiteAndModuleInterface;

namespace ZenveNo.IaGraph
{
	internal delegate void ForceRedrawDelegate();
	internal delegate void DeviceChangeDelagate();
	
	internal interface ITextBoxProperties
	{
		Color TextColor
		{
			get;
			set;
		}
		Color FillColor
		{
			get;
			set;
		}
		Color ShadowColor
		{
			get;
			set;
		}

		float ShadowSize
		{
			get;
			set;
		}

		float CornerRounding
		{
			get;
			set;
		}

		Font Font
		{
			get;
			set;
		}
	}

	/// <summary>
	/// Because this interface inherits IDisposable, every implementation must also supply Dispose
	/// for whatever rendering resources it holds.
	/// </summary>
	internal interface IDrawingStrategy : IDisposable
	{
		bool CanRender
		{
			get;
		}

		void Render(Chart chart);

		bool Clipping
		{
			set;
		}

		Rectangle ClientRectangle
		{
			get;
			set;
		}

		Rectangle CoordinateRectangle
		{
			get;
			set;
		}

		void DrawVertexes(VertexesBase vertexes);

		void DrawBitmap(BitmapVertexes vertexes, Microsoft.DirectX.Vector3 center, Microsoft.DirectX.Vector3 position, double scale);

		void BeginSprite();
		/// <summary>
		/// Returns the rectangle that the text would occupy with the given font and alignment, so
		/// callers can size or place a box before calling DrawText.
		/// </summary>
		Rectangle MeasureString(FontWrapper font, string text, ContentAlignment alignment);
		void DrawText(FontWrapper font, string text, ContentAlignment alignment, Rectangle rect, Color color);
		void EndSprite();

		void DrawLine(LineWrapper line, Microsoft.DirectX.Vector3[] linePoints, Color color, LineStyle lineStyle);

	}
}
