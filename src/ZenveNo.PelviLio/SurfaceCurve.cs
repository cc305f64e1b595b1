/*
 * Renders a colored surface from XData, YData and a Data grid indexed [x, y], and provides the
 * triangle-index helpers that GridCurve also uses. UpdateAxisSetting converts the X and Y values
 * to screen coordinates and takes the Z axis scale. UpdateModel then builds or refreshes one
 * texture-mapped mesh, whose texture coordinates come from each vertex's screen height through the
 * ColorMapping. Property setters and the public Trigger methods raise TriggerUpdate events, and
 * color legends created here are tracked weakly and redrawn when the mapping is replaced.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using System.Collections;

namespace ZenveNo.PelviLio
{
  public class SurfaceCurve : Curve
  {
    double[] xData;
    double[] yData;
    double[,] data;
    
    /// <summary>
    /// Screen-space copies of the data, filled through the axis scales; vertex positions are read
    /// from these, not from the raw arrays.
    /// </summary>
    double[] xScreen;
    double[] yScreen;
    double[,] zScreen;
    /// <summary>
    /// Holds a default Scale until UpdateAxisSetting takes the Z axis's scale, which happens only
    /// when data is present.
    /// </summary>
    Scale zScale;
    ColorMapping mapping = new ColorMapping();

    MeshGeometry3D triangleMesh = new MeshGeometry3D();
    /// <summary>
    /// Refers to triangleMesh.Positions, and is reassigned whenever triangleMesh is replaced.
    /// </summary>
    Point3DCollection positions;
    double opacity = 1.0;
    bool visible = true;

    readonly ModelVisual3D modelVisual3D = new ModelVisual3D();
    readonly GeometryModel3D geometryModel3d = new GeometryModel3D();
    readonly Model3DGroup model3DGroup = new Model3DGroup();
    
    public SurfaceCurve()
    {
      positions = triangleMesh.Positions;

      geometryModel3d.Material = mapping.Material;
      geometryModel3d.Transform = new Transform3DGroup();

      zScale = new Scale();
    }

    #region Events
    internal override event TriggerUpdateDelegate TriggerUpdate;
    #endregion

    #region Public Properties
    public double[] XData
    {
      get
      {
        return xData;
      }
      set
      {
        xData = value;
        if (TriggerUpdate != null)
          TriggerUpdate(UpdateType.AxisSetup);
      }
    }
    public double[] YData
    {
      get
      {
        return yData;
      }
      set
      {
        yData = value;
        if (TriggerUpdate != null)
          TriggerUpdate(UpdateType.AxisSetup);
      }
    }
    public double[,] Data
    {
      get
      {
        return data;
      }
      set
      {
        data = value;
        if (TriggerUpdate != null)
          TriggerUpdate(UpdateType.DataSetup);
      }
    }

    public UIElement CreateColorLegend(double maximum, double minimum, double interval, string label)
    {
      // The legend gets its own image from the current mapping and is registered so that a later
      // ColorMapping change can refresh it.
      var image = mapping.CreateLegendImage();
      var colorLegend = new ColorLegend(image);
      colorLegend.SetLegendBar(maximum, minimum, interval, label);

      colorLegends.Add(new WeakReference(colorLegend));
      return colorLegend;
    }
    
    #region Colors
    /// <summary>
    /// Legends created by this SurfaceCurve. Weak references let legends be collected, and dead entries are
    /// dropped whenever the mapping changes.
    /// </summary>
    List<WeakReference> colorLegends = new List<WeakReference>();
    public Color[] ColorMapping
    {
      set
      {
        // Replacing the mapping swaps the material; each still-alive legend then gets a fresh
        // image, and collected entries are dropped from the list.
        mapping = new ColorMapping(value);
        geometryModel3d.Material = mapping.Material;

        var newColorLegends = new List<WeakReference>();
        foreach (var wr in colorLegends)
        {
          if (!wr.IsAlive)
            continue;

          var cl = wr.Target as ColorLegend;
          if (cl == null)
            continue;
          cl.ImageSource = mapping.CreateLegendImage();
          newColorLegends.Add(wr);
        }

        colorLegends = newColorLegends;
      }
    }
    #endregion

    public void TriggerAxisUpdate()
    {
      // Assigning a property raises an event, but editing the arrays in place does not; these
      // three methods raise AxisSetup, DataSetup and Data on request.
      if (TriggerUpdate != null)
        TriggerUpdate(UpdateType.AxisSetup);
    }
    public void TriggerXYDataUpdate()
    {
      if (TriggerUpdate != null)
        TriggerUpdate(UpdateType.DataSetup);
    }
    public void TriggerDataUpdate()
    {
      if (TriggerUpdate != null)
        TriggerUpdate(UpdateType.Data);
    }
    public double Opacity
    {
      get
      {
        return opacity;
      }
      set
      {
        // Opacity is set on the brush of the current mapping's material, and the property is
        // invalidated so the change is picked up.
        var brush = mapping.Material.Brush;
        
        opacity = value;
        brush.Opacity = value;
        brush.InvalidateProperty(SolidColorBrush.OpacityProperty);
      }
    }

    #endregion

    /// <summary>
    /// Adds the quad made of startIndex, startIndex+1 and the two vertices one stride later as two
    /// triangles. Worked with stride 3 and start 0: (0,1,3) and (1,4,3). addOtherSide repeats them
    /// reversed, (0,3,1) and (1,3,4), so the quad shows from both faces.
    /// </summary>
    internal static void AddRectangleIndicies(Int32Collection triangleIndices, int startIndex, int stride, bool addOtherSide)
    {
      triangleIndices.Add(startIndex);
      triangleIndices.Add(startIndex + 1);
      triangleIndices.Add(startIndex + stride);

      triangleIndices.Add(startIndex + 1);
      triangleIndices.Add(startIndex + stride + 1);
      triangleIndices.Add(startIndex + stride);

      if (addOtherSide)
      {
        triangleIndices.Add(startIndex);
        triangleIndices.Add(startIndex + stride);
        triangleIndices.Add(startIndex + 1);

        triangleIndices.Add(startIndex + 1);
        triangleIndices.Add(startIndex + stride);
        triangleIndices.Add(startIndex + stride + 1);
      }
    }

    /// <summary>
    /// Treats indexes as a triangle strip in which each consecutive triple is one triangle. Without
    /// addOtherSide the winding alternates so that neighbours keep the same facing; with it, each
    /// triple is emitted in both windings. GridCurve's 10-index call gives 8 triangles, or 24
    /// indices.
    /// </summary>
    internal static void AddRectangleStride(Int32Collection triangleIndices, bool addOtherSide, params int[] indexes)
    {
      if (addOtherSide)
      {
        for (int i = 0; i < indexes.Length-2; i++)
        {
          triangleIndices.Add(indexes[i]);
          triangleIndices.Add(indexes[i + 1]);
          triangleIndices.Add(indexes[i + 2]);

          triangleIndices.Add(indexes[i]);
          triangleIndices.Add(indexes[i + 2]);
          triangleIndices.Add(indexes[i + 1]);
        }
        return;
      }

      bool change = true;
      for (int i = 0; i < indexes.Length - 2; i++)
      {
        triangleIndices.Add(indexes[i]);
        if (change)
        {
          triangleIndices.Add(indexes[i + 1]);
          triangleIndices.Add(indexes[i + 2]);
        }
        else
        {
          triangleIndices.Add(indexes[i + 2]);
          triangleIndices.Add(indexes[i + 1]);
        }

        change = !change;
      }
    }

    internal override ModelVisual3D CreateModelVisual3D
    {
      get { return modelVisual3D; }
    }
    internal override void UpdateModel(Chart3D chart)
    {
      // The group is cleared first so that a hidden or empty curve ends with no children; the same
      // group instance is set as content each time.
      model3DGroup.Children.Clear();
      if(visible)
        foreach(var geometryModel3d in GenerateSurfaceMesh())
          model3DGroup.Children.Add(geometryModel3d);
      modelVisual3D.Content = model3DGroup;
    }
    
    internal override void UpdateAxisSetting(Axis xAxis, Axis yAxis, Axis zAxis)
    {
      // Null or empty arrays leave the previous screen values in place.
      if (xData != null && xData.Any())
        xAxis.Scale.ToScreen(xData, ref xScreen);

      if (yData != null && yData.Any())
        yAxis.Scale.ToScreen(yData, ref yScreen);

      if (data != null && data.Length != 0 && xData != null && yData != null)
      {
        double minData = double.MaxValue;
        double maxData = double.MinValue;
        // Counts non-NaN entries anywhere in each array; only that many leading columns and rows
        // of data are scanned. For xData {1, 2, NaN} the count is 2.
        int approxXLength = xData.Count(value => !double.IsNaN(value));
        int approxYLength = yData.Count(value => !double.IsNaN(value));

        for (int i = 0; i < approxXLength; i++)
          for (int j = 0; j < approxYLength; j++)
          {
            minData = Math.Min(data[i, j], minData);
            maxData = Math.Max(data[i, j], maxData);
          }
        
        // The Z scale is taken only when data and both coordinate arrays exist; otherwise the
        // previous scale remains.
        zScale = zAxis.Scale;
      }
    }
    internal override void UpdateData()
    {
      if(geometryModel3d != null)
        geometryModel3d.InvalidateProperty(GeometryModel3D.GeometryProperty);
    }

    public override bool Visible
    {
      get
      {
        return visible;
      }
      set
      {
        if (visible != value)
        {
          visible = value;
          // Raises DataSetup, whereas GridCurve raises Data for the same change.
          if (TriggerUpdate != null)
            TriggerUpdate(UpdateType.DataSetup);
        }
      }
    }

    #region Surface
    IEnumerable<GeometryModel3D> GenerateSurfaceMesh()
    {
      // Any missing or empty input yields no model, so UpdateModel leaves the group empty.
      if (xData == null || !xData.Any() || yData == null || !yData.Any() || data == null || data.Length == 0)
        yield break;

      int approxXlength = xData.Count(value => !double.IsNaN(value));
      int approxYlength = yData.Count(value => !double.IsNaN(value));

      // Only the counted block of data is converted, and zScreen then supplies both the height and
      // the color of each vertex.
      zScale.ToScreen(data, ref zScreen, approxXlength, approxYlength);

      //Use trianglemesh so we can use texture brushes!
      if (positions.Count == approxXlength * approxYlength)
      {
        // When the vertex count is unchanged, the mesh is edited in place and keeps its triangle
        // indices. Vertices are laid out with x varying fastest, so index = i + j * approxXlength.
        int index = 0;
        for (int j = 0; j < approxYlength; j++)
          for (int i = 0; i < approxXlength; i++)
            UpdatePoint(triangleMesh, i, j, index++);
      }
      else
      {
        // Otherwise a new mesh is built, and positions must be repointed to it because AddPoint
        // writes through that field.
        triangleMesh = new MeshGeometry3D();
        positions = triangleMesh.Positions;
        for (int j = 0; j < approxYlength; j++)
          for (int i = 0; i < approxXlength; i++)
            AddPoint(triangleMesh, i, j);

        for (int j = 0; j < approxYlength - 1; j++)
          for (int i = 0; i < approxXlength - 1; i++)
          {
            // Worked: in a 3-by-2 grid the cells start at 0 and 1, each joined to the vertices
            // three places later; both faces are added, giving 4 triangles per cell.
            int startIndex = i + j * approxXlength;

            AddRectangleIndicies(triangleMesh.TriangleIndices, startIndex, approxXlength, true);
          }
      }

      // Assigned on every call because the else branch may have replaced triangleMesh.
      geometryModel3d.Geometry = triangleMesh;

      yield return geometryModel3d;
    }

    IEnumerable<GeometryModel3D> GenerateSortedSurface(Chart3D chart)
    {
      int xLength = xData.Length;
      int yLength = yData.Length;

      var triangles = new List<Triangle>(triangleMesh.TriangleIndices.Count / 6);
      for (int y = 0; y < xLength - 1; y++)
        for (int x = 0; x < yLength - 1; x++)
        {
          int index = x + y * xLength;
          var triangle1 = new Triangle(index, index + 1, index + xLength);
          triangle1.Transform(chart, positions);
          triangles.Add(triangle1);

          var triangle2 = new Triangle(index + 1, index + xLength, index + xLength + 1);
          triangle2.Transform(chart, positions);
          triangles.Add(triangle2);
        }

      triangles.Sort();

      triangleMesh.TriangleIndices.Clear();
      foreach(var triangle in triangles)
        triangle.AddTriangle(triangleMesh.TriangleIndices);

      yield return geometryModel3d;
    }

    void AddPoint(MeshGeometry3D triangleMesh, int i, int j)
    {
      double x = xScreen[i];
      double y = yScreen[j];
      double z = zScreen[i, j];
      
      positions.Add(new Point3D(x, y, z));
      // Color is keyed to the screen height shifted by 0.5, so changing the Z axis range recolors
      // the surface even when the data is unchanged.
      double coord = z + 0.5;
      triangleMesh.TextureCoordinates.Add(mapping.GetMappingPosition(coord));
    }
    void UpdatePoint(MeshGeometry3D triangleMesh, int i, int j, int index)
    {
      double x = xScreen[i];
      double y = yScreen[j];
      double z = zScreen[i, j];
      Point3D oldPoint= positions[index];
      Point3D newPoint = new Point3D(x,y,z);
      // Writes only points that changed, leaving unchanged positions and their texture coordinates
      // untouched.
      if (oldPoint != newPoint)
      {
        positions[index] = newPoint;
        double coord = z + 0.5;
        triangleMesh.TextureCoordinates[index] = mapping.GetMappingPosition(coord);
      }
    }
    #endregion
  }
}
