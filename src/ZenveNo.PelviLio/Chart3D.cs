/*
 * Hosts a WPF 3D chart: a viewport with a coordinate system, an ambient light and any number of
 * curves, seen through a camera that orbits the origin on a spin angle, a flip angle and a zoom
 * value. Changes from axes, curves and callers are ORed into one shared update mask, and
 * TriggerUpdate works through it on the UI thread in a fixed order: axis setup, then model setup,
 * then data. Calls from other threads are re-posted to the Dispatcher. Mode changes are animated
 * by filling a queue of view entries that a 10 ms timer drains one per tick, raising RotationDone
 * when it ends. Mouse drag and wheel change the camera directly, and printing renders the chart's
 * grid in an off-screen window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using Convert3D = ZenveNo.PelviLio.Convert3D;
using System.Windows.Media.Animation;
using System.Timers;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Threading;
using ZenveNo.PelviLio.Tools3D;
using ZenveNo.GeneralSuiteAndModuleInterface;
using System.Windows.Threading;

namespace ZenveNo.PelviLio
{
    /// <summary>
    /// Represents a 3 dimensional chart with orthographic projection.
    /// Usage:
    /// 1. Add instance to canvas.
    /// 2. (Optional) call SuspendUpdate to prepare for large batch operations.
    /// 3. Add one or multiple Curves. (chart.AddCurve)
    /// 4. (Optional) Set curve properties.
    /// 5. (Optional) Call ResumeUpdate to update.
    /// </summary>
    public partial class Chart3D
    {

        #region static variables

        #endregion

        #region private types

        #endregion

        #region constants

        /// <summary>
        /// PI2 holds half of pi; it is the upper clamp for flipAngle during mouse drag and the flip
        /// target of the aIso mode.
        /// </summary>
        private const double PI2 = Math.PI / 2;
        private const double PI2N = -Math.PI / 2;
        #endregion constants

        #region private variables
        /// <summary>
        /// Collection holding chart's curves.
        /// </summary>
        private readonly List<Curve> curves = new List<Curve>();
        /// <summary>
        /// The chart's coordinate system.
        /// </summary>
        private readonly CoordinateSystem coordinateSystem;

        /// <summary>
        /// Holds the ambient light group; the constructor adds it to the viewport after the
        /// coordinate system visual.
        /// </summary>
        private readonly ModelVisual3D lightModel = new ModelVisual3D();
        /// <summary>
        /// Angle of the camera around z axis in radians.
        /// </summary>
        private double spinAngle;
        /// <summary>
        /// Angle of the camera above xy plane.
        /// </summary>
        private double flipAngle;
        /// <summary>
        /// Camera zoom value.
        /// </summary>
        private double zoomValue;
        /// <summary>
        /// Last mouse position captured by MouseDown event.
        /// </summary>
        private Point lastMousePosition;
        /// <summary>
        /// Current x axis.
        /// </summary>
        private readonly Axis xAxis;
        /// <summary>
        /// Current y axis.
        /// </summary>
        private readonly Axis yAxis;
        /// <summary>
        /// Current z axis.
        /// </summary>
        private readonly Axis zAxis;
        /// <summary>
        /// Current OrthographicCamera, or null.
        /// </summary>
        private OrthographicCamera orthographicCamera;
        /// <summary>
        /// Current PerspectiveCamera, or null.
        /// </summary>
        private PerspectiveCamera perspectiveCamera;
        /// <summary>
        /// Current ProjectionCamera, or null.
        /// </summary>
        private ProjectionCamera projectionCamera;

        /// <summary>
        /// Animation queue.
        /// </summary>
        private Queue<ViewEntry> viewQueue;
        /// <summary>
        /// Update mask.
        /// </summary>
        private volatile UpdateType updateMask = 0;
        /// <summary>
        /// Animation ticks overwrite this with each dequeued entry, so it reads Iso until the last
        /// entry of a mode change; mouse dragging rotates the view only while it is Iso.
        /// </summary>
        public ViewingMode vievingMode = ViewingMode.Iso;
        /// <summary>
        /// Flag indicating current update suspend status.
        /// </summary>
        private volatile bool updateSuspended;
        /// <summary>
        ///  Flags for displaying zoom and grid lines
        /// </summary>
        private volatile bool zoomOn = false;
        /// <summary>
        /// zoomOn gates wheel zoom; gridlinesOn gates grid-line status and curve visibility updates
        /// on each animation tick.
        /// </summary>
        private volatile bool gridlinesOn = false;

        /// <summary>
        /// Scale transformation applied to all visuals of the viewport.
        /// </summary>
        private Transform3D scaleTransform = Transform3D.Identity;

        #endregion private variables

        #region public variables


        /// <summary>
        /// Runs once per process: builds totalArea as the union of all screen bounds and sets a 20
        /// fps default for timelines only when the default frame rate has no value.
        /// </summary>
        static Chart3D()
        {
            totalArea = new Rect();
            // Starting from a zero-size rect at the origin, the union always includes (0,0); for
            // example screens at (0,0,1920,1080) and (1920,0,1920,1080) give (0,0,3840,1080).
            foreach (var screen in System.Windows.Forms.Screen.AllScreens)
            {
                var r = screen.Bounds;
                totalArea = Rect.Union(totalArea, new Rect(r.X, r.Y, r.Width, r.Height));
            }

            if (Timeline.DesiredFrameRateProperty.DefaultMetadata.DefaultValue == null)
                Timeline.DesiredFrameRateProperty.OverrideMetadata(typeof(Timeline), new FrameworkPropertyMetadata { DefaultValue = 20 });
        }

        /// <summary>
        /// Creates the chart with its coordinate system, camera and lighting.
        /// </summary>
        public Chart3D()
        {
            InitializeComponent();
            // Sends wheel events over the text overlay to the same handler, so zooming also works
            // with the pointer over axis labels.
            textOverlay.MouseWheel += mainViewport_MouseWheel;
            // Empties the viewport before the chart adds its own children; the coordinate system
            // must be added first, because TransformPoint reads the parent visual through
            // Children[0].
            mainViewport.Children.Clear();

            coordinateSystem = new CoordinateSystem(this, CoordianteSystemType.Planes);
            xAxis = coordinateSystem.XAxis;
            yAxis = coordinateSystem.YAxis;
            zAxis = coordinateSystem.ZAxis;
            xAxis.UnitText = "X";
            yAxis.UnitText = "Y";
            zAxis.UnitText = "Z";
            coordinateSystem.AxisThikness = 3;
            // Copies the coordinate system's label elements into the overlay canvas.
            UpdateOverlay();

            zoomValue = 1;
            // The XAML camera decides which of these casts succeed; projectionCamera is used
            // without a null check, so the camera must be a ProjectionCamera.
            orthographicCamera = mainViewport.Camera as OrthographicCamera;
            perspectiveCamera = mainViewport.Camera as PerspectiveCamera;
            projectionCamera = mainViewport.Camera as ProjectionCamera;

            // derive the initial angles from the camera position
            var cameraPosition = projectionCamera.Position;
            var x = cameraPosition.X;
            var y = cameraPosition.Y;
            // Example: a camera at (1, 1, 1.414) gives spin = atan2(1,1) = 0.785 and flip =
            // atan2(1.414, 1.414) = 0.785.
            spinAngle = Math.Atan2(y, x);
            flipAngle = Math.Atan2(cameraPosition.Z, Math.Sqrt(x * x + y * y));

            var lights = new Model3DGroup();
            lightModel.Content = lights;
            lights.Children.Add(new AmbientLight(Colors.White));

            mainViewport.Children.Add(coordinateSystem.ModelVisual3D);
            mainViewport.Children.Add(lightModel);

            // Axis property changes feed the same update mask as curve changes.
            xAxis.TriggerUpdate += TriggerUpdate;
            yAxis.TriggerUpdate += TriggerUpdate;
            zAxis.TriggerUpdate += TriggerUpdate;

            // Puts the camera at the position given by the derived angles, then builds the
            // coordinate system geometry for it.
            UpdateRotation();
            UpdateCoordinateSystem();
            SetupVisibleCurves(true);
        }
        #endregion
        #region Public members

        /// <summary>
        /// Collection of all added curves.
        /// </summary>
        public IEnumerable<Curve> Curves { get { return curves; } }
        /// <summary>
        /// Current x axis.
        /// </summary>
        public Axis XAxis { get { return xAxis; } }
        /// <summary>
        /// Current y axis.
        /// </summary>
        public Axis YAxis { get { return yAxis; } }
        /// <summary>
        /// Current z axis.
        /// </summary>
        public Axis ZAxis { get { return zAxis; } }

        /// <summary>
        /// Opacity value used on change of viewing mode.
        /// </summary>
        private double opacity = 1.0;

        /// <summary>
        /// Raised by timer_Elapsed on the UI thread once an animation queue has been drained and
        /// its timer stopped.
        /// </summary>
        public event RotationDone RotationDone;

        //sets that there are many changes going to come
        public void SuspendUpdate()
        {
            // While set, TriggerUpdate still ORs bits into updateMask but does no work;
            // ResumeUpdate then processes everything that accumulated.
            updateSuspended = true;
        }
        /// <summary>
        /// Stores the flag read by the mouse wheel handler and returns it.
        /// </summary>
        public bool ZoomOn(bool ZoomOnOff)
        {
            zoomOn = ZoomOnOff;
            return zoomOn;
        }

        /// <summary>
        /// Stores the flag checked on animation ticks and returns it.
        /// </summary>
        public bool GridLinesOn(bool GridOnOff)
        {
            gridlinesOn = GridOnOff;
            return gridlinesOn;
        }
        /// <summary>
        /// Resumes updating the chart, and performs an initial update.
        /// </summary>
        public void ResumeUpdate()
        {
            updateSuspended = false;
            // None adds no bits, so this processes only what accumulated while updates were
            // suspended.
            TriggerUpdate(UpdateType.None);
        }

        #endregion
        #region overrides of curve model visual
        /// <summary>
        /// Adds a curve to the chart.
        /// </summary>
        /// <param name="curve">The curve to add.</param>
        public void AddCurve(Curve curve)
        {
            // From another thread the call is posted to the UI thread and returns before the curve
            // is added. A curve already in the list is ignored.
            if (Dispatcher.CheckAccess())
            { // ok to update UI
                if (curves.Contains(curve)) return;
                curves.Add(curve);
                // Routes the curve's own change notifications into the chart's update mask.
                curve.TriggerUpdate += TriggerUpdate;
                // Every visual in the viewport shares scaleTransform, so a curve added after
                // SetAxisScale gets that transform here as well.
                var curveVisual = curve.CreateModelVisual3D;
                curveVisual.Transform = scaleTransform;
                mainViewport.Children.Add(curveVisual);
                // Rebuilds the legends so a newly added SurfaceCurve gets its colour legend.
                UpdateLedgends();
            }
            else
            { // can not access UI, invoke on UI thread
                Dispatcher.BeginInvoke(new Action(() => AddCurve(curve)));
            }
        }

        #endregion
        #region LegentBar
        /// <summary>
        /// The values go to static fields, so they are shared by every Chart3D instance;
        /// UpdateLedgends builds one legend per SurfaceCurve from them.
        /// </summary>
        public void SetLegendBar(double maximum, double minimum, double interval, string label)
        {
            LbMin = minimum;
            LbMax = maximum;
            LbInt = interval;
            LbLabel = label;
            UpdateLedgends();
        }
        #endregion
        #region
        /// <summary>
        ///  removing curve from the local collection and the viewport collection
        /// </summary>
        /// <param name="curve">curve to be removed</param>
        public void RemoveCurve(Curve curve)
        {
            // Removing the visual works only if CreateModelVisual3D returns the same instance that
            // AddCurve added to the viewport.
            if (Dispatcher.CheckAccess())
            { // ok to update UI
                curves.Remove(curve);
                curve.TriggerUpdate -= TriggerUpdate;
                mainViewport.Children.Remove(curve.CreateModelVisual3D);
            }
            else
            { // can not access UI, invoke on UI thread
                Dispatcher.BeginInvoke(new Action(() => RemoveCurve(curve)));
            }
        }
        #endregion
        #region methods

        /// <summary>
        /// Replaces the shared transform on every viewport child, including the coordinate system
        /// and light visuals, then requests an axis update.
        /// </summary>
        public void SetAxisScale(double xScale, double yScale, double zScale)
        {
            var scaleVector3d = new System.Windows.Media.Media3D.Vector3D(xScale, yScale, zScale);
            // Kept in a field so that AddCurve, TransformPoint and TransformPoints apply the same
            // scaling later.
            scaleTransform = new ScaleTransform3D(scaleVector3d);
            foreach (Visual3D child in this.mainViewport.Children)
                child.Transform = scaleTransform;
            // AxisSetup cascades in TriggerUpdate to DataSetup and Data, so every curve is rebuilt
            // for the new scale.
            TriggerUpdate(UpdateType.AxisSetup);
        }
        /// <summary>
        /// Renders the chart to a bitmap, wraps it in an Image of the requested size with uniform
        /// stretch, lays that Image out in a dummy window and then detaches it so the caller can
        /// host it.
        /// </summary>
        public Visual Print(Size size)
        {
            var controls = new Image();
            controls.Width = size.Width;
            controls.Height = size.Height;
            controls.Source = PrintBitmap(size);
            controls.Stretch = Stretch.Uniform;

            var window = CreateRenderWindow(size, controls);
            // the window must be hidden on printing sometimes for some reason.
            window.Close();
            // An element can have only one parent, so the window releases the Image before it is
            // returned.
            window.Content = null;

            return controls;
        }
        /// <summary>
        /// Create a bitmap from chart.
        /// </summary>
        /// <param name="size">Size of the chart to render.</param>
        /// <returns>The BitmapSource.</returns>
        public BitmapSource PrintBitmap(Size size)
        {
            // Both the pixel count and the DPI are scaled by this factor, so the bitmap keeps the
            // chart's logical size at a higher resolution.
            const Double magic = 6.25;

            // Example: a 400 x 300 size gives 2506.25 x 1887.5, which the int casts below truncate
            // to 2506 x 1887 pixels at 600 DPI.
            var outputSize = new Size
            {
                Width = magic * (size.Width + 1),
                Height = magic * (size.Height + 1)
            };

            // mainGrid is taken out of this control so it can become the content of the render
            // window; it is put back once rendering is done.
            Content = null;
            var window = CreateRenderWindow(size, mainGrid);
            // Forces every update stage so axes and curves are rebuilt for the window's layout
            // before rendering.
            TriggerUpdate(UpdateType.All);

            var buffer = new RenderTargetBitmap((int)outputSize.Width, (int)outputSize.Height, magic * 96, magic * 96, PixelFormats.Default);
            buffer.Render(window);

            window.Close();
            window.Content = null;
            Content = mainGrid;
            return buffer;
        }

        /// <summary>
        /// Shows the window so WPF lays it out and renders it, placing its bottom edge at the top
        /// of the combined screen area.
        /// </summary>
        private static DummyPrintWindow CreateRenderWindow(Size size, object content)
        {
            var window = new DummyPrintWindow();
            window.Content = content;
            window.Width = size.Width;
            window.Height = size.Height;
            window.Top = totalArea.Top - size.Height;
            window.Left = 0;
            window.Show();
            window.InvalidateVisual();
            return window;
        }

        /// <summary>
        /// Returns the current mode, angles and zoom; passing them to the four-argument
        /// SetViewingMode restores that view without animation.
        /// </summary>
        public void GetViewingMode(out ViewingMode vievingMode, out double newSpinAngle, out double newFlipAngle, out double newZoom)
        {
            vievingMode = this.vievingMode;
            newSpinAngle = spinAngle;
            newFlipAngle = flipAngle;
            newZoom = zoomValue;
        }

        /// <summary>
        /// Jumps straight to the given view without animation. The opacity is only stored here and
        /// is not applied to SurfaceCurves; the next animation starts its opacity ramp from the
        /// stored value.
        /// </summary>
        public void SetViewingMode(ViewingMode vievingMode, double newSpinAngle, double newFlipAngle, double newZoom)
        {
            if (Dispatcher.CheckAccess())
            {
                switch (vievingMode)
                {
                    case ViewingMode.Iso:
                    case ViewingMode.aIso:
                        legentOverlay.Visibility = System.Windows.Visibility.Visible;
                        opacity = 1;
                        break;
                    case ViewingMode.Top:
                    case ViewingMode.Bottom:
                        opacity = 0;
                        legentOverlay.Visibility = System.Windows.Visibility.Hidden;
                        break;
                }
                this.vievingMode = vievingMode;
                this.spinAngle = newSpinAngle;
                this.flipAngle = newFlipAngle;
                this.zoomValue = newZoom;
                // Top and Bottom hide surface and grid curves; then the axis labels are set for
                // the mode and the camera is moved.
                var flatmode = IsFlatView(vievingMode);
                SetupVisibleCurves(flatmode);
                SetupVisibleAxes();
                UpdateRotation();
            }
            else
            {
                Dispatcher.BeginInvoke(new Action(() => SetViewingMode(vievingMode, newSpinAngle, newFlipAngle, newZoom)));
            }

        }

        //steps for an interval it takes either X or FLip etcetc to update
        private int animationSteps = 100;
        /// <summary>
        /// Number of interpolated entries per mode change. With 100 steps and a 10 ms timer an
        /// animation takes at least about a second. Zero or a negative value leaves only the final
        /// entry, so the view jumps.
        /// </summary>
        public void SetAnimationSteps(int steps)
        {
            animationSteps = steps; ;
        }

        /// <summary>
        /// Starts an animation to the mode's literal target angles while keeping the current zoom;
        /// the legend visibility changes at once, before the animation runs. gif does nothing.
        /// </summary>
        public void SetViewingMode(ViewingMode vievingMode)
        {
            if (Dispatcher.CheckAccess())
                switch (vievingMode)
                {
                    case ViewingMode.gif:
                        break;
                    case ViewingMode.Iso:
                        AnimateViewingMode(vievingMode, 4.02, 0.36, this.zoomValue);
                        legentOverlay.Visibility = System.Windows.Visibility.Visible;
                        break;
                    case ViewingMode.Top:
                        AnimateViewingMode(vievingMode, 3.1415936535897933, 0, this.zoomValue);
                        legentOverlay.Visibility = System.Windows.Visibility.Hidden;
                        break;
                    case ViewingMode.Bottom:
                        AnimateViewingMode(vievingMode, 4.71238998038469, 0, this.zoomValue);
                        legentOverlay.Visibility = System.Windows.Visibility.Hidden;
                        break;
                    case ViewingMode.aIso:
                        AnimateViewingMode(vievingMode, 4.71238898038469, Chart3D.PI2, this.zoomValue);
                        legentOverlay.Visibility = System.Windows.Visibility.Visible;
                        break;
                }
            else
                Dispatcher.BeginInvoke(new Action(() => SetViewingMode(vievingMode)));
        }
        /// <summary>
        /// Any thread may OR bits in under the lock. On the UI thread the stages run in order and
        /// each one sets the next stage's bit, so AxisLabels alone leads to axis settings,
        /// coordinate system, overlay, UpdateModel and then UpdateData. Off the UI thread the call
        /// is re-posted with the same type; ORing that bit a second time changes nothing.
        /// </summary>
        internal void TriggerUpdate(UpdateType updateType)
        {
            lock (this)
                updateMask |= updateType;
            if (Dispatcher.CheckAccess())
            {
                // While suspended, the bits stay in updateMask for ResumeUpdate to process.
                if (updateSuspended) return;
                var currentMask = updateMask;
                // Axis setup or label changes invalidate curve models, so the DataSetup bit is
                // added after the axes are handled.
                if ((currentMask & UpdateType.AxisSetup) != 0 || (currentMask & UpdateType.AxisLabels) != 0)
                {
                    foreach (var curve in curves) curve.UpdateAxisSetting(xAxis, yAxis, zAxis);
                    UpdateCoordinateSystem();
                    UpdateOverlay();
                    currentMask &= ~UpdateType.AxisSetup;
                    currentMask &= ~UpdateType.AxisLabels;
                    currentMask |= UpdateType.DataSetup;
                }
                // Rebuilding the models requires fresh data, so Data is added after UpdateModel.
                if ((currentMask & UpdateType.DataSetup) != 0)
                {
                    foreach (var curve in curves) curve.UpdateModel(this);
                    currentMask &= ~UpdateType.DataSetup;
                    currentMask |= UpdateType.Data;
                }
                if ((currentMask & UpdateType.Data) != 0)
                {
                    foreach (var curve in curves) curve.UpdateData();
                    currentMask &= ~UpdateType.Data;
                }
                // Clears the whole mask once every stage has run.
                lock (this)
                    updateMask = UpdateType.None;
            }
            else
            {
                if (updateSuspended) return;
                Dispatcher.BeginInvoke(new TriggerUpdateDelegate(TriggerUpdate), updateType);
            }
        }

        /// <summary>
        /// Applies the shared scale, then the world-to-viewport matrix of the Viewport3DVisual that
        /// hosts the viewport's first child. If that matrix cannot be obtained the origin is
        /// returned.
        /// </summary>
        internal Point3D TransformPoint(Point3D point)
        {
            point = scaleTransform.Transform(point);
            bool success;
            var m = MathUtils.TryWorldToViewportTransform(VisualTreeHelper.GetParent(mainViewport.Children[0]) as Viewport3DVisual, out success);
            if (!success) return new Point3D(0, 0, 0);
            return m.Transform(point);
        }

        /// <summary>
        /// Clones the array so the caller's points are left unchanged; an empty array is returned
        /// when the matrix cannot be obtained.
        /// </summary>
        internal IEnumerable<Point3D> TransformPoints(Point3D[] points)
        {
            var transformedPoints = (Point3D[])points.Clone();
            scaleTransform.Transform(transformedPoints);
            bool success;
            var m = MathUtils.TryWorldToViewportTransform(VisualTreeHelper.GetParent(mainViewport.Children[0]) as Viewport3DVisual, out success);

            if (!success) return new Point3D[0];

            m.Transform(transformedPoints);
            return transformedPoints;
        }

        /// <summary>
        /// Hands the target mode to each axis so it can set its own grid lines.
        /// </summary>
        public void UpdateGridLineStatus(ViewingMode endVievingMode)
        {
            zAxis.UpdateGridLineStatus(endVievingMode);
            yAxis.UpdateGridLineStatus(endVievingMode);
            xAxis.UpdateGridLineStatus(endVievingMode);
        }
        /// <summary>
        /// Update the camera position from spinAngle, flipAngle, and zoomValue.
        /// </summary>
        private void UpdateRotation()
        {
            // The horizontal part has length 1 and the height is tan(flip), so the elevation is
            // exactly flipAngle. Example: spin 0 and flip 0.785 give (1, 0, 1), which normalizes
            // to (0.707, 0, 0.707). The camera sits at unit distance and looks back at the origin.
            var newPos = new Vector3D(Math.Cos(spinAngle), Math.Sin(spinAngle), Math.Tan(flipAngle));
            newPos.Normalize();
            projectionCamera.Position = Convert3D.Convert(newPos);
            projectionCamera.LookDirection = -(1) * newPos;
            UpdateCamaraTransform();

        }
        /// <summary>
        /// Updates camera transformation. Called by UpdateRotation.
        /// </summary>
        private void UpdateCamaraTransform()
        {
            // For the orthographic camera the zoom is the visible width in world units, so a
            // larger zoom shows more of the scene.
            if (orthographicCamera != null) orthographicCamera.Width = zoomValue;
            if (perspectiveCamera != null)
            {
                // FieldOfView is in degrees; dividing by 360 and multiplying by pi gives the half
                // angle in radians. Example: 90 degrees gives tan = 1, so the camera moves to
                // distance zoomValue along its current direction.
                var p = Convert3D.Convert(perspectiveCamera.Position);
                p.Normalize();
                double halfFieldOfView = perspectiveCamera.FieldOfView / 360 * Math.PI;
                double camdist = zoomValue / Math.Tan(halfFieldOfView);
                perspectiveCamera.Position = Convert3D.Convert(camdist * p);
            }
            // Labels and axis geometry depend on the camera, so they are rebuilt after every
            // camera change.
            UpdateCoordinateSystem();
            UpdateOverlay();
        }

        /// <summary>
        /// Updates the coordinate system's visual3D geometry.
        /// </summary>
        private void UpdateCoordinateSystem()
        {
            coordinateSystem.Visual3dUpdate(this);
            this.InvalidateVisual();
        }
        private void mainViewport_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Starting point for the drag deltas computed in MouseMove.
            lastMousePosition = Mouse.GetPosition(mainViewport);
        }
        private void mainViewport_MouseMove(object sender, MouseEventArgs e)
        {
            // Only a left-button drag in Iso mode rotates the view; 100 pixels of movement equal
            // one radian.
            if (e.LeftButton == MouseButtonState.Pressed && vievingMode == ViewingMode.Iso)
            {
                var position = Mouse.GetPosition(mainViewport);
                // spin camera around z axis
                var xDiff = lastMousePosition.X - position.X;
                spinAngle += xDiff / 100;
                // % keeps the sign, so a negative result is moved up by a full turn. Example: spin
                // 0.1 and a 30 pixel drag to the right give -0.2, which becomes 6.083.
                spinAngle %= Math.PI * 2;

                if (spinAngle < 0) spinAngle += Math.PI * 2;

                // filp camera 
                var yDiff = lastMousePosition.Y - position.Y;
                flipAngle -= yDiff / 100;
                // The flip angle is clamped to the range 0 to PI2, from level with the xy plane to
                // straight above it.
                if (flipAngle > Chart3D.PI2) flipAngle = Chart3D.PI2;
                if (flipAngle < 0) flipAngle = 0;

                UpdateRotation();

                // Each move event then applies only the delta since the previous event.
                lastMousePosition = position;
            }
        
        }

        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            UpdateCoordinateSystem();
        }
        public void ChangeSize()
        {
            // The handler ignores its arguments, so a null event argument is passed.
            UserControl_SizeChanged(new object(), null);
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // NaN makes width and height automatic, so the control takes its size from its
            // container.
            Width = double.NaN;
            Height = double.NaN;
            UpdateCamaraTransform();
        }
        private void UpdateOverlay()
        {
            // Clearing first lets the same elements be added again, because an element can belong
            // to only one panel at a time.
            textOverlay.Children.Clear();
            foreach (var element in coordinateSystem.UIElements)
            {
                textOverlay.Children.Add(element);
            }
        }

        /// <summary>
        /// Type of Queue item
        /// </summary>
        private struct ViewEntry
        {
            /// <summary>
            /// One animation frame; a timer tick applies all five values together.
            /// </summary>
            public double SpinAngle;
            public double FlipAngle;
            public double ZoomValue;
            public double Opacity;
            public ViewingMode VievingMode;
        }

        /// <summary>
        /// System.Timers.Timer raises Elapsed on a pool thread, so the tick is re-run synchronously
        /// on the UI thread. With 100 steps there are 101 entries: ticks 1 to 101 apply them, tick
        /// 102 finds the queue empty and sets it to null, and tick 103 stops the timer and raises
        /// RotationDone.
        /// </summary>
        private void timer_Elapsed(object sender, ElapsedEventArgs e)
        {

            if (Dispatcher.CheckAccess())
            {
                lock (this)
                    if (viewQueue == null)
                    {

                        ((System.Timers.Timer)sender).Enabled = false;
                      {
                            if (RotationDone != null)
                                RotationDone();
                        }
                        return;
                    }
                    else
                    {
                        if (viewQueue.Any())
                        {
                            var nextViewingAngles = viewQueue.Dequeue();
                            spinAngle = nextViewingAngles.SpinAngle;
                            flipAngle = nextViewingAngles.FlipAngle;
                            zoomValue = nextViewingAngles.ZoomValue;
                            opacity = nextViewingAngles.Opacity;

                            // Each tick fades the surface curves toward the target opacity, which
                            // is 0 for Top and Bottom and 1 otherwise.
                            foreach (var curve in curves.OfType<SurfaceCurve>())
                                curve.Opacity = opacity;
                            // Intermediate entries carry Iso, so all labels stay visible during
                            // the animation and the target mode takes effect only with the final
                            // entry.
                            vievingMode = nextViewingAngles.VievingMode;
                            var flatmode = IsFlatView(vievingMode);
                            if (gridlinesOn) UpdateGridLineStatus(vievingMode);
                            SetupVisibleAxes();
                         
                            if (gridlinesOn) SetupVisibleCurves(flatmode);
                        }
                        else
                            viewQueue = null;
                        // The camera is moved on every tick, including the one that empties the
                        // queue.
                        UpdateRotation();
                    }
            }
            else
            {
                Dispatcher.Invoke(new ElapsedEventHandler(timer_Elapsed), sender, e);
            }
        }

        /// <summary>
        /// Sets up visible axis labels.
        /// </summary>
        private void SetupVisibleAxes()
        {
            // Iso shows every axis's labels; Top, Bottom and aIso each hide one axis's labels.
            // Other modes leave the labels as they are.
            switch (vievingMode)
            {
                case ViewingMode.Iso:
                    xAxis.LabelsVisible = true;
                    yAxis.LabelsVisible = true;
                    zAxis.LabelsVisible = true;
                    break;
                case ViewingMode.Top:
                    xAxis.LabelsVisible = false;
                    yAxis.LabelsVisible = true;
                    zAxis.LabelsVisible = true;
                    break;
                case ViewingMode.Bottom:
                    xAxis.LabelsVisible = true;
                    yAxis.LabelsVisible = false;
                    zAxis.LabelsVisible = true;
                    break;
                case ViewingMode.aIso:
                    xAxis.LabelsVisible = true;
                    yAxis.LabelsVisible = true;
                    zAxis.LabelsVisible = false;
                    break;
            }

        }

        /// <summary>
        /// Test if View represents a simulated 2 dimensional flat view.
        /// </summary>
        private bool IsFlatView(ViewingMode vievingMode)
        {
            // Only Top and Bottom count as flat views.
            switch (vievingMode)
            {
                case ViewingMode.Top:
                case ViewingMode.Bottom:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Get current used axis (2d axis modes).
        /// </summary>
        private Axis GetAxis(ViewingMode vievingMode)
        {
            // Top maps to the x axis and Bottom to the y axis; every other mode returns null.
            switch (vievingMode)
            {
                case ViewingMode.Top:
                    return xAxis;
                case ViewingMode.Bottom:
                    return yAxis;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Setup visible curves while switching to flat view mode.
        /// </summary>
        private void SetupVisibleCurves(bool flatMode)
        {
            // Only SurfaceCurve and GridCurve instances are hidden in flat mode; other curve types
            // stay as they are.
            foreach (var c in curves.OfType<SurfaceCurve>()) c.Visible = !flatMode;
            foreach (var c in curves.OfType<GridCurve>()) c.Visible = !flatMode;
        }

        /// <summary>
        /// returns double values with interpolation between start and 'animationsSteps' before end of viewMode
        /// </summary>
        private IEnumerable<double> AnimateRotation(double start, double end, int intervals)
        {
            // Shifts the start by a full turn when the gap exceeds half a turn, so the rotation
            // takes the shorter way. Example: start 0.2 and end 6.0 become start 6.483, which then
            // moves down to 6.0.
            if (start - end > Math.PI)
                start -= 2 * Math.PI;
            if (start - end < -Math.PI)
                start += 2 * Math.PI;

            // For intervals of 2 or more this yields intervals - 1 interpolated values followed by
            // the exact end; for example start 0, end 1 and 4 intervals give 0, 0.25, 0.5, 1. For
            // intervals of 1 or less only the end is yielded, and the infinite or NaN step is
            // never used.
            var step = (end - start) / (intervals);
            var position = start;
            for (var i = 0; i < (intervals - 1); i++)
            {
                yield return position;
                position += step;
            }
            yield return end;
        }

        /// <summary>
        /// Same interpolation as AnimateRotation without the wrap-around, used for zoom and
        /// opacity.
        /// </summary>
        private IEnumerable<double> AnimateValue(double start, double end, int intervals)
        {
            var step = (end - start) / (intervals);
            var position = start;
            for (var i = 0; i < (intervals - 1); i++)
            {
                yield return position;
                position += step;
            }
            yield return end;
        }

        /// <summary>
        /// The parameters hide the fields of the same name, so this. reads the current view, which
        /// the animation starts from. A call while an earlier animation is running replaces the
        /// queue, and the earlier timer then also takes entries from the new queue until it finds
        /// it null.
        /// </summary>
        private void AnimateViewingMode(ViewingMode endVievingMode, double spinAngle, double flipAngle, double zoomValue)
        {
            double newOpacity;
            switch (endVievingMode)
            {
                case ViewingMode.Top:
                case ViewingMode.Bottom:
                    newOpacity = 0;
                    break;
                default:
                    newOpacity = 1;
                    break;
            }

            //gotta start the timer for updating the chart control to simulate the change
            var intervals = animationSteps;

            // Each array has intervals entries when intervals is at least 1; the loop below reads
            // indices 0 to intervals - 1 and does not run when intervals is 0 or less.
            var spinAngles = AnimateRotation(this.spinAngle, spinAngle, intervals).ToArray();
            var flipAngles = AnimateRotation(this.flipAngle, flipAngle, intervals).ToArray();
            var zooms = AnimateValue(this.zoomValue, zoomValue, intervals).ToArray();
            var opacities = AnimateValue(this.opacity, newOpacity, intervals).ToArray();

            //this de-queued on animation update ticks
            viewQueue = new Queue<ViewEntry>();
            for (var i = 0; i < intervals; i++)
                viewQueue.Enqueue(new ViewEntry
                {
                    SpinAngle = spinAngles[i],
                    FlipAngle = flipAngles[i],
                    ZoomValue = zooms[i],
                    Opacity = opacities[i],
                    VievingMode = ViewingMode.Iso
                });
            // The final entry repeats the target values and is the only one that carries the
            // target mode.
            viewQueue.Enqueue(new ViewEntry
            {
                SpinAngle = spinAngle,
                FlipAngle = flipAngle,
                ZoomValue = zoomValue,
                Opacity = newOpacity,
                VievingMode = endVievingMode// 'write the last one' to ensure state, ass well as the final viewing mode
            });


            // The timer is not stored anywhere; it keeps ticking until timer_Elapsed disables it
            // after the queue has been drained.
            var timer = new System.Timers.Timer(10 /* mS */);
            timer.Elapsed += timer_Elapsed;
            timer.Start();
        }

        /// <summary>
        /// Until SetLegendBar has been called, the legends are built from zero limits and a null
        /// label.
        /// </summary>
        private void UpdateLedgends()
        {
            //need to reload the colour table
            legentOverlay.Children.Clear();
            //create the legend bar
            foreach (var curve in curves.OfType<SurfaceCurve>())
                legentOverlay.Children.Add(curve.CreateColorLegend(LbMax, LbMin, LbInt, LbLabel));
        }
        private void legentOverlay_SizeChanged(object sender, SizeChangedEventArgs e)
            {
                UpdateCoordinateSystem();
            }

        public System.Drawing.Size parentsize;
        /// <summary>
        /// Static and computed once by the static constructor for all charts.
        /// </summary>
        private static Rect totalArea;

        /// <summary>
        /// Static, so the last SetLegendBar call on any chart sets the values for all of them.
        /// </summary>
        static double LbMax=0.0, LbMin=0.0,LbInt=0.0;
        private static string LbLabel;

        private void mainViewport_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Shift with the wheel changes the perspective field of view. e.Delta / 50 is integer
            // division, so a 120 notch subtracts 2 degrees; the result is kept between 1 and 120.
            if (Keyboard.IsKeyDown(Key.LeftShift) && perspectiveCamera != null && zoomOn== true)
            {
                var fov = perspectiveCamera.FieldOfView;
                fov -= e.Delta / 50;
                fov = Math.Max(1, fov);
                fov = Math.Min(120, fov);

                perspectiveCamera.FieldOfView = fov;
            }
            else if(zoomOn == true)
            {
                // A 120 notch changes the zoom by 0.25; rolling forward lowers it, which narrows
                // the view. A result below 1.0 is set to 1.2, so 1.1 minus 0.25 gives 1.2.
                zoomValue -= (e.Delta / 480.0);
                if (zoomValue < 1.0)
                {
                    zoomValue = 1.2;
                }
            }

            // The camera is refreshed even when zoomOn is false and nothing changed.
            UpdateCamaraTransform();
            InvalidateVisual();
        }

        private void mainViewport_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            var width = mainViewport.ActualWidth;
            var height = mainViewport.ActualHeight;

            // Resets the zoom from the viewport width and discards any wheel zoom. Widths under
            // 500 raise it linearly: 300 gives 1.1 + 200 * 0.4 / 200 = 1.5, and 0 gives 2.1.
            if (width < 500)
            {
                zoomValue = 1.1 + (((500.0 - width)*0.40)/200);
            }
            else {zoomValue = 1.1;}

            // Example: a height of 600 with zoom 1.1 gives 600 / 1.732 / 1.1 + 22 = 336.9; any
            // result below 240 is raised to 240.
            legentOverlay.Height = height/(Math.Sqrt(3)) / zoomValue + 22;
            if (legentOverlay.Height < 240) { legentOverlay.Height = 240; }

            SetSizeReference();
            UpdateCamaraTransform();
            mainViewport.InvalidateVisual();
        }
        private void mainViewport_Loaded(object sender, RoutedEventArgs e)
        {
            SetSizeReference();
        }
        private void SetSizeReference()
        {
            // The reference size goes to static fields, so every chart instance overwrites the
            // same values.
            ReferenceSizeWidth = mainViewport.ActualWidth;
            ReferenceSizeHeight = mainViewport.ActualHeight;
        }

        static double ReferenceSizeWidth;
        static double ReferenceSizeHeight;

        #region destructor

        /// <summary>
        /// When the chart has no visual parent any more, the axis handlers are unhooked so the axes
        /// no longer call into this chart.
        /// </summary>
        protected override void OnVisualParentChanged(DependencyObject oldParent)
        {
            // Unhook the axis update handlers once the chart leaves the visual tree.
            if (VisualTreeHelper.GetParent(this) == null)
            {
                xAxis.TriggerUpdate -= TriggerUpdate;
                yAxis.TriggerUpdate -= TriggerUpdate;
                zAxis.TriggerUpdate -= TriggerUpdate;
            }
            base.OnVisualParentChanged(oldParent);
        }

        public void Destroy()
        {
            return;
        }
        #endregion

        #endregion
    }
}
