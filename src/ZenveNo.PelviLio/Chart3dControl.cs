/*
 * A Windows Forms user control that hosts a WPF `Chart3D` inside an `ElementHost` and passes
 * nearly every public call straight to that hosted chart. `InitializeComponent` builds the host
 * and the chart, and the constructor then reads the chart back from the host and forwards its
 * `RotationDone` notification as this control's own event. `Print` renders the chart at the
 * control's current size and converts the WPF bitmap to a GDI+ `Bitmap`. Resizing pushes the new
 * size into the chart. Disposal releases the chart only when it runs on an STA thread.
 */
using ZenveNo.GeneralSuiteAndModuleInterface;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZenveNo.PelviLio
{
    public class Chart3dControl : UserControl
    {
        /// <summary>
        /// Assigned after `InitializeComponent` returns, from the host's child, so it refers to the
        /// same object as `chart3D1`; all forwarding methods use this field.
        /// </summary>
        readonly Chart3D main;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Integration.ElementHost elementHost;
        private Chart3D chart3D1;
        /// <summary>
        /// Backing delegate for the public `RotationDone` event, kept separate from the chart's
        /// event so subscribers attach to this control rather than to the hosted chart.
        /// </summary>
        private event RotationDone rotationDone;

        public event RotationDone RotationDone
        {
            add { rotationDone += value; }
            remove { rotationDone -= value; }
        }

        public Chart3dControl()
        {
            InitializeComponent();
            // The cast depends on `InitializeComponent` having set the host's child to a
            // `Chart3D`.
            main = (Chart3D)elementHost.Child;
            main.RotationDone += new RotationDone(main_RotationDone);
        }

        /// <summary>
        /// Re-raises the hosted chart's rotation notification as this control's event; the null
        /// check skips the call when nothing is subscribed.
        /// </summary>
        void main_RotationDone()
        {
            if (rotationDone != null)
                rotationDone();
        }

        public IEnumerable<Curve> Curves
        { get { return main.Curves; } }

        public Axis XAxis
        { get { return main.XAxis; } }

        public Axis YAxis
        { get { return main.YAxis; } }

        public Axis ZAxis
        { get { return main.ZAxis; } }

        public void AddCurve(Curve curve)
        { main.AddCurve(curve); }

        public void RemoveCurve(Curve curve)
        { main.RemoveCurve(curve); }

        public void SetAxisScale(double xScale, double yScale, double zScale)
        {
            main.SetAxisScale(xScale, yScale, zScale);
        }

        public void LegendBarSetup(double maximum, double minimum, double interval, string label)
        { main.SetLegendBar(maximum, minimum, interval, label); }

        public System.Drawing.Bitmap Print()
        {
            // The WPF size is built from the control's current `Width` and `Height`, so the
            // printed image follows whatever size the control has at the moment of the call.
            var imageSource = main.PrintBitmap(new System.Windows.Size(Width, Height));
            return GetBitmap(imageSource);
        }

        public void SetAnimationSteps(int steps)
        {
            main.SetAnimationSteps(steps);
        }
        public void SetViewingMode(ViewingMode vievingMode)
        {
            main.SetViewingMode(vievingMode);
        }
        public void SetViewingMode(ViewingMode vievingMode, double spinAngle, double flipAngle, double zoomValue)
        {
            main.SetViewingMode(vievingMode, spinAngle, flipAngle, zoomValue);
        }
        public void GetViewingMode(out ViewingMode vievingMode, out double newSpinAngle, out double newFlipAngle, out double newZoom)
        { main.GetViewingMode(out vievingMode, out newSpinAngle, out newFlipAngle, out newZoom); }
        
        /// <summary>
        /// Copies every color's alpha, red, green and blue channels into a WPF color of the same
        /// index, then replaces the curve's whole mapping with the new array; an empty input array
        /// yields an empty mapping.
        /// </summary>
        public  void SetColorMapping(System.Drawing.Color[] colors, SurfaceCurve curve)
        {
            var jointColors = new System.Windows.Media.Color[colors.Length];
            for (int i=0; i < colors.Length; i++)
            {
                jointColors[i] = System.Windows.Media.Color.FromArgb(
                    colors[i].A,
                    colors[i].R,
                    colors[i].G,
                    colors[i].B);    
            }

            curve.ColorMapping = jointColors;
        }
        
        System.Drawing.Bitmap GetBitmap(System.Windows.Media.Imaging.BitmapSource bitmapSource)
        {
            // Ratio of device-independent width to pixel width; for example, a source 400 pixels
            // wide with a `Width` of 200 gives 0.5, and a 96-DPI source where the two are equal
            // gives 1.
            double scaleX = bitmapSource.Width / bitmapSource.PixelWidth;
            // This expression reduces algebraically to `Width / PixelWidth`, so the vertical scale
            // always equals `scaleX`.
            double PrtTheight = bitmapSource.Width * bitmapSource.PixelHeight / bitmapSource.PixelWidth / bitmapSource.PixelHeight;
            System.Windows.Media.Imaging.BitmapSource transformedBitmapSource = new System.Windows.Media.Imaging.TransformedBitmap(bitmapSource, 
                new System.Windows.Media.ScaleTransform(scaleX, PrtTheight));
            int width = transformedBitmapSource.PixelWidth;
            int height = transformedBitmapSource.PixelHeight;
            // Bytes per row, with bits per pixel rounded up to whole bytes; a 32-bit format at 400
            // pixels wide gives 4 × 400 = 1600.
            int stride = width * ((transformedBitmapSource.Format.BitsPerPixel + 7) / 8);
            byte[] numArray = new byte[height * stride];
            transformedBitmapSource.CopyPixels(numArray, stride, 0);
            unsafe
            {
                fixed (byte* numPtr = numArray)
                {
                    IntPtr scan0 = new IntPtr(numPtr);
                    // The pixel data is read as 32bpp premultiplied ARGB whatever the source
                    // format is; a Bitmap built over the pinned managed buffer is copied before
                    // the buffer is unpinned.
                    using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(width, height, stride, System.Drawing.Imaging.PixelFormat.Format32bppPArgb, scan0))
                    {
                        return new System.Drawing.Bitmap(bitmap);
                    }
                }
            }
        }
        
        /// <summary>
        /// Keeps the hosted chart's stored parent size in step with this control and asks it to
        /// recalculate, then repaints.
        /// </summary>
        private void Chart3dControl_Resize(object sender, EventArgs e)
        {
            // `main` is assigned only after `InitializeComponent` returns, so this check skips any
            // resize handled before then.
            if (main != null)
            {
                main.parentsize = this.Size;
                main.ChangeSize();
            }

            this.Invalidate();
        }

        public void SuspendUpdate()
        { main.SuspendUpdate(); }
        public void ResumeUpdate()
        { main.ResumeUpdate(); }

        public bool Zoom(bool ZoomOnOff)
        { return main.ZoomOn(ZoomOnOff); }

        public bool GridLines(bool GridLinesOnOff)
        { return main.GridLinesOn(GridLinesOnOff); }

        #region Component Designer generated code
        protected override void Dispose(bool disposing)
        { 
            try{
                if (disposing && components != null)
                    components.Dispose();
                
                // The base disposal and the release of the hosted chart run only when the current
                // thread is in a single-threaded apartment; on any other thread both are skipped.
                if (System.Threading.Thread.CurrentThread.GetApartmentState() == System.Threading.ApartmentState.STA)
                {
                    base.Dispose(disposing);
                    DisposeAll();
                }
            }catch{}
            
        }

        /// <summary>
        /// Unhooks the forwarding handler before destroying the chart, so a late rotation
        /// notification does not reach this control.
        /// </summary>
        void DisposeAll(){
            main.RotationDone -= new RotationDone(main_RotationDone);
            main.Destroy();
        }
        private void InitializeComponent()
        {
            this.elementHost = new System.Windows.Forms.Integration.ElementHost();
            this.chart3D1 = new Chart3D();
            this.SuspendLayout();
            // 
            // elementHost
            // 
            this.elementHost.Dock = System.Windows.Forms.DockStyle.Fill;
            this.elementHost.Location = new System.Drawing.Point(0, 0);
            this.elementHost.Name = "elementHost";
            this.elementHost.Size = new System.Drawing.Size(400, 400);
            this.elementHost.TabIndex = 0;
            this.elementHost.Text = "elementHost1";
            this.elementHost.Child = this.chart3D1;
            // 
            // Chart3dControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.elementHost);
            this.Name = "Chart3dControl";
            this.Size = new System.Drawing.Size(400, 400);
            this.Resize += new System.EventHandler(this.Chart3dControl_Resize);
            this.ResumeLayout(false);

        }
        #endregion

    }
}
