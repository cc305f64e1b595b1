/*
 * Shows one flat rectangle, lit by white ambient light, that fills the viewport at any aspect
 * ratio. The constructor builds the single GeometryModel3D once, and the Material and Transform
 * dependency properties pass their changes to it through change callbacks. On every arrange pass,
 * ArrangeOverride rebuilds both the camera and the mesh from the new width-to-height ratio. As a
 * result, the rectangle's edges line up with the viewport's edges, and whatever material is set
 * stretches across the whole visible area.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace ZenveNo.PelviLio.Resize3Dcontent
{
    public class Resize : Viewport3D
    {
        static Resize()
        {
            // AddOwner reuses the existing GeometryModel3D and Model3D property identifiers on
            // this type with null defaults, and adds callbacks that copy each new value onto the
            // inner model.
            MaterialProperty = GeometryModel3D.MaterialProperty.AddOwner(typeof(Resize),
                                                     new FrameworkPropertyMetadata((Material)null,
                                                     new PropertyChangedCallback(OnMaterialChanged)));
            TransformProperty = Model3D.TransformProperty.AddOwner(typeof(Resize),
                                                   new FrameworkPropertyMetadata((Transform3D)null,
                                                   new PropertyChangedCallback(OnTransformChanged)));
        }

        public Resize()
        {
            rectangleModel3D = new GeometryModel3D();
            ModelVisual3D modelVisual = new ModelVisual3D();
            modelVisual.Content = rectangleModel3D;
            Children.Add(modelVisual);

            ModelVisual3D ambientModel = new ModelVisual3D();
            ambientModel.Content = new AmbientLight(Colors.White);
            Children.Add(ambientModel);
        }

        // Called when the Material property changes.
        static void OnMaterialChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            Resize resize = sender as Resize;
            resize.rectangleModel3D.Material = (Material)args.NewValue;
        }

        // Called when the Transform property changes.
        static void OnTransformChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            Resize resize = sender as Resize;
            resize.rectangleModel3D.Transform = (Transform3D)args.NewValue;
        }

        // Handles both MaterialProperty and TransformProperty.
        public Material Material
        {
            set { SetValue(MaterialProperty, value); }
            get { return (Material)GetValue(MaterialProperty); }
        }

        public Transform3D Transform
        {
            set { SetValue(TransformProperty, value); }
            get { return (Transform3D)GetValue(TransformProperty); }
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            // A zero height makes the ratio infinite, or NaN when the width is also zero, and that
            // value goes straight into the camera distance and the mesh corners.
            ConstructMesh(finalSize.Width / finalSize.Height);

            return base.ArrangeOverride(finalSize);
        }

        public static readonly DependencyProperty MaterialProperty;
        public static readonly DependencyProperty TransformProperty;

        private GeometryModel3D rectangleModel3D;

        void ConstructMesh(double aspectRatio)
        {
            PerspectiveCamera camera = new PerspectiveCamera();
            camera.FieldOfView = 60;
            camera.LookDirection = new Vector3D(0, 0, -1);
            camera.UpDirection = new Vector3D(0, 1, 0);
            // WPF's PerspectiveCamera field of view is horizontal, so the half-angle is 30°, which
            // is PI/6. Placing the camera at halfWidth / tan(30°) makes the rectangle's half-width
            // (aspectRatio) fill the view exactly. For example, aspect 2 gives 2 / 0.577 ≈ 3.46.
            double cameraDist = aspectRatio / Math.Tan(Math.PI / 6);
            camera.Position = new Point3D(0, 0, cameraDist);
            Camera = camera;

            MeshGeometry3D mesh = new MeshGeometry3D();
            Point3DCollection points = mesh.Positions;
            // The positions collection is detached while it is filled and attached again
            // afterwards, so the mesh sees one change instead of one per point.
            mesh.Positions = null;

            // Corners go top-left, top-right, bottom-right, bottom-left. x spans ±aspectRatio and
            // y spans ±1, so the rectangle has the viewport's proportions.
            points.Add(new Point3D(-aspectRatio, 1, 0));
            points.Add(new Point3D(aspectRatio, 1, 0));
            points.Add(new Point3D(aspectRatio, -1, 0));
            points.Add(new Point3D(-aspectRatio, -1, 0));
            mesh.Positions = points;

            mesh.Normals.Add(new Vector3D(0, 0, 1));
            mesh.Normals.Add(new Vector3D(0, 0, 1));
            mesh.Normals.Add(new Vector3D(0, 0, 1));
            mesh.Normals.Add(new Vector3D(0, 0, 1));

            // Both triangles wind counterclockwise when seen from +z, where the camera sits, so
            // they face it as front faces.
            mesh.TriangleIndices = new Int32Collection(new int[] {
                0, 3, 2,
                0, 2, 1 });

            // These texture coordinates follow the same corner order, with (0,0) at the top-left,
            // so a brush material appears upright and stretched over the whole rectangle.
            mesh.TextureCoordinates.Add(new Point(0, 0));
            mesh.TextureCoordinates.Add(new Point(1, 0));
            mesh.TextureCoordinates.Add(new Point(1, 1));
            mesh.TextureCoordinates.Add(new Point(0, 1));

            rectangleModel3D.Geometry = mesh;
        }
    }
}
