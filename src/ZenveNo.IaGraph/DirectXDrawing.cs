/*
 * Implements IDrawingStrategy on top of one DirectX device and one shared Sprite, neither of which
 * it creates or releases. Callers set ClientRectangle, which resizes the device, and
 * CoordinateRectangle, which also derives the scissor rectangle used when Clipping is switched on.
 * CanRender gates Render, which hands the chart back to the device. Text goes through the sprite
 * between BeginSprite and EndSprite, with measuring and drawing locked per font. DrawBitmap runs
 * its own sprite batch, while DrawVertexes and DrawLine go straight to the device.
 */
using System;
using System.Drawing;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

namespace ZenveNo.IaGraph
{
    /// <summary>
    /// Class implments IDrawingStrategy and abstracts all DirectX calls
    /// </summary>
    internal class DirectXDrawing : IDrawingStrategy, IDisposable
    {
        private readonly DxDevice dxDevice;
        private readonly Microsoft.DirectX.Direct3D.Device device;
        private readonly Sprite sprite;
        private Rectangle drawingRectangle;

        private Rectangle clientRectangle;
        private Rectangle coordinateRectangle;
        private Rectangle scissorRectangle;

        public DirectXDrawing(DxDevice device, Sprite sprite)
        {
            dxDevice = device;
            this.device = dxDevice.Device;
            this.sprite = sprite;
        }

        public bool CanRender
        {
            get
            {
                // Rendering needs an initialized device with no recorded drawing error and a
                // cooperative level the device reports as usable.
                if (dxDevice == null)
                    return false;
                if (!dxDevice.Initalized || dxDevice.DrawingError)                
                    return false;
                return dxDevice.CheckCooperativeLevel();
            }
        }

        public void Render(Chart chart)
        {
            dxDevice.Render(chart,this);
        }

        public bool Clipping
        {
            set 
            {
                // Switching on copies the current scissor rectangle to the device first. Switching
                // off only disables the test and leaves the old rectangle on the device.
                if (value) dxDevice.ScissorRectangle = scissorRectangle;
                dxDevice.ScissorTestEnable = value;

            }
        }

        public Rectangle ClientRectangle
        {
            get {return clientRectangle;}
            set
            {
                clientRectangle = value;
                dxDevice.Resize(clientRectangle);
            }
        }

        public Rectangle CoordinateRectangle
        {
            get {return coordinateRectangle;}
            set 
            { 
                coordinateRectangle = value;
                scissorRectangle = value;
                // Direct3D scissor rectangles exclude their right and bottom edges, so the
                // rectangle grows by one pixel while that still fits the client area. For example,
                // coordinate width 300 in a client 400 wide gives 301, while 400 stays 400. Set
                // ClientRectangle first, since the comparison uses its current value.
                if (scissorRectangle.Width < clientRectangle.Width)
                    scissorRectangle.Width += 1;
                if (scissorRectangle.Height < clientRectangle.Height)
                    scissorRectangle.Height += 1;

            }
        } 

        public Rectangle ScissorRectangle
        {
            get {return scissorRectangle;}

        }


        public void DrawVertexes(VertexesBase vertexes)
        {
            // Vertexes without a vertex buffer draw nothing. With an index buffer, indices may
            // reference NumVertexes vertices and NumShapes primitives are drawn; without one,
            // NumShapes primitives are read in order from vertex 0.
            if (vertexes.VertexBuffer != null)
            {
                device.VertexFormat = CustomVertex.PositionColored.Format;
                if (vertexes.IndexBuffer != null)
                {
                    device.SetStreamSource(0, vertexes.VertexBuffer, 0);
                    device.Indices = vertexes.IndexBuffer;
                    device.DrawIndexedPrimitives(
                        vertexes.PrimitiveType,
                        0, 0, vertexes.NumVertexes,
                        0, vertexes.NumShapes);
                }
                else
                {
                    device.SetStreamSource(0, vertexes.VertexBuffer, 0);
                    device.DrawPrimitives(vertexes.PrimitiveType, 0, vertexes.NumShapes);
                }
            }
        }

        public void   DrawBitmap(BitmapVertexes bitmapVertexes, Vector3 center,Vector3 position,double scale)
        {
            if (bitmapVertexes.Texture != null)
            {
                // Begins and ends its own sprite batch, so calling it between BeginSprite and
                // EndSprite would begin the sprite twice. The texture is drawn untinted (white) at
                // position, with center as its origin.
                sprite.Begin(
                    SpriteFlags.AlphaBlend| SpriteFlags.SortTexture);
                sprite.Draw(bitmapVertexes.Texture, center, position, System.Drawing.Color.White.ToArgb());
                sprite.End();
            }    
        }

        public void BeginSprite()
        {
            sprite.Begin(SpriteFlags.AlphaBlend | SpriteFlags.SortTexture);
        }

        public Rectangle MeasureString(FontWrapper font, String text, ContentAlignment alignment)
        {
            DrawTextFormat txtFormat = TextBoxProperties.Convert(alignment);

            // The lock stops two threads from using the same DirectX font at once. Measuring
            // through the sprite matches text later drawn through it.
            lock (font)
                return font.DxFont.MeasureString(
                  sprite,
                  text,
                  txtFormat, Color.Black
                  );
        }
        public void DrawText(FontWrapper font, String text, ContentAlignment alignment, Rectangle rect, Color color)
        {
            DrawTextFormat txtFormat = TextBoxProperties.Convert(alignment);
            // Text rectangles arrive in chart coordinates and are shifted to be relative to
            // drawingRectangle. For example, drawingRectangle at (50,20) and rect at (60,30) draws
            // at (10,10). rect is a struct copy, so the caller's value is unchanged.
            rect.X -= drawingRectangle.X;
            rect.Y -= drawingRectangle.Y;

            lock (font)
                font.DxFont.DrawText(sprite, text, rect, txtFormat,color);  
        }

        public void EndSprite()
        {
            sprite.End();
        }

        public void DrawLine(LineWrapper line, Vector3[] linePoints, Color color, LineStyle lineStyle)
        {
            // The LineStyle value is cast to the line's bit pattern, and the points are
            // transformed with the device's current view matrix.
            line.DxLine.Pattern = (int)lineStyle;
            line.DxLine.DrawTransform (linePoints,device.Transform.View,color);
        }

        public Rectangle DrawingRectangle
        {
            get { return drawingRectangle; }
            set { drawingRectangle = value; }
        }

        /// <summary>
        /// Nothing to release: the device and sprite were passed in, not created here.
        /// </summary>
        public void Dispose()
        {

        }
    }
}
