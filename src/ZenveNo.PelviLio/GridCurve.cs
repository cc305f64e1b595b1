/*
 * Draws wire-grid lines over a SurfaceCurve's surface as thin four-sided tubes: XIndexes picks
 * columns of the master data (lines running along Y) and YIndexes picks rows (lines running along
 * X). UpdateAxisSetting must run first, since it stores the axes that ToScreen reads, then builds
 * every tube's vertex rings and the matching triangle indices. UpdateData later hands the frozen
 * points to the mesh, or an empty collection while hidden. The mesh, model and visual are created
 * once in the constructor and reused for every rebuild.
 */
using System;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using System.Collections.Generic;

namespace ZenveNo.PelviLio
{
  public class GridCurve : Curve
  {
    /// <summary>
    /// Tube half-width in screen units per unit of thickness; with thickness 1.0 each ring point
    /// sits 0.0025 from the sampled point.
    /// </summary>
    const double lineThicknessScale = 0.0025;

    readonly ModelVisual3D modelVisual = new ModelVisual3D();

    readonly SurfaceCurve masterCurve;
    Point3DCollection points = new Point3DCollection();
    readonly GeometryModel3D model;
    readonly MeshGeometry3D mesh;
    /// <summary>
    /// Indexes into masterCurve.XData (and yIndexes into YData) naming which grid lines to draw;
    /// both must be set before any line is built.
    /// </summary>
    int[] xIndexes;
    int[] yIndexes;
    /// <summary>
    /// Segment count per line, in the order the lines were appended: X-index lines first, then
    /// Y-index lines. A line of n samples has 4n points and n-1 segments, and a line with no points
    /// stores -1.
    /// </summary>
    int[] lineLengths;
    bool visible = true;
    double thickness = 1.0;

    Axis xAxis;
    Axis yAxis;
    Axis zAxis;

    public GridCurve(SurfaceCurve masterCurve)
    {
      this.masterCurve = masterCurve;

      mesh = new MeshGeometry3D();

      model = new GeometryModel3D();
      model.Geometry = mesh;

      SetColor(Colors.Black);

      modelVisual.Content = model;
    }

    public int[] XIndexes
    {
      get
      {
        return xIndexes;
      }
      set
      {
        xIndexes = value;
        // Setting the indexes raises AxisSetup, so the tubes are rebuilt through
        // UpdateAxisSetting.
        if (TriggerUpdate != null)
          TriggerUpdate(UpdateType.AxisSetup);
      }
    }

    public int[] YIndexes
    {
      get
      {
        return yIndexes;
      }
      set
      {
        yIndexes = value;
        if (TriggerUpdate != null)
          TriggerUpdate(UpdateType.AxisSetup);
      }
    }

    internal override ModelVisual3D CreateModelVisual3D
    {
      get { return modelVisual; }
    }

    internal override void UpdateAxisSetting(Axis xAxis, Axis yAxis, Axis zAxis)
    {
      // Without indexes or master data nothing is rebuilt, and the previous points and indices
      // stay in place.
      if (xIndexes == null || yIndexes == null)
        return;

      if (masterCurve.XData == null || masterCurve.YData == null || masterCurve.Data == null)
        return;

      // The axes are stored before generating because ToScreen reads their scales.
      this.xAxis = xAxis;
      this.yAxis = yAxis;
      this.zAxis = zAxis;

      var lengths = new List<int>();
      var screenPoints = new List<Point3D>();
      for (int i = 0; i < xIndexes.Length; i++)
      {
        int length = screenPoints.Count;
        screenPoints.AddRange(GenerateYPoints(xIndexes[i], masterCurve));
        length = screenPoints.Count - length;
        // Worked: 3 samples yield 12 points, so 12/4-1 = 2 segments; a line that stops at its
        // first sample yields 0 points and stores -1.
        lengths.Add(length / 4 - 1);
      }
      
      for (int i = 0; i < yIndexes.Length; i++)
      {
        int length = screenPoints.Count;
        screenPoints.AddRange(GenerateXPoints(yIndexes[i], masterCurve));
        length = screenPoints.Count - length;
        lengths.Add(length / 4 - 1);
      }

      points = new Point3DCollection(screenPoints);
      lineLengths = lengths.ToArray();
      points.Freeze();
      
      // Indices are rebuilt from the same lineLengths, so they match the new point layout; the
      // positions are applied only later in UpdateData.
      mesh.TriangleIndices = BuildIndicies();
    }

    internal override void UpdateModel(Chart3D chart)
    {
    }

    internal override void UpdateData()
    {
      // Hiding swaps in empty positions but keeps the indices, so showing again only needs the
      // stored points.
      if (visible)
        mesh.Positions = points;
      else
        mesh.Positions = new Point3DCollection();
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
          // Raises Data rather than AxisSetup, since visibility changes only the positions and not
          // the geometry.
          visible = value;
          if (TriggerUpdate != null)
            TriggerUpdate(UpdateType.Data);
        }
      }
    }

    #region TriggerUpdate
    internal override event TriggerUpdateDelegate TriggerUpdate;
    #endregion

    #region BuildGrid

    /// <summary>
    /// Yields one four-point ring per X sample along row YData[j]: the screen point offset by +Z,
    /// +Y, -Z, -Y. It stops at the first NaN x, or at once if y is NaN, so later samples are
    /// dropped.
    /// </summary>
    private IEnumerable<Point3D> GenerateXPoints(int j, SurfaceCurve masterCurve)
    {
      var xValues = masterCurve.XData;
      var y = masterCurve.YData[j];
      var zValues = masterCurve.Data;

      for (int i = 0; i < masterCurve.XData.Length; i++)
      {
        var x = xValues[i];

        if (double.IsNaN(x) || double.IsNaN(y))
          break;

        var startingPoint = ToScreen(new Point3D(x, y, zValues[i, j]));

        var deltaZ = GetOffsetVector(new Vector3D(0, 0, 1));
        var deltaY = GetOffsetVector(new Vector3D(0, 1, 0));

        yield return startingPoint + deltaZ;
        yield return startingPoint + deltaY;
        yield return startingPoint - deltaZ;
        yield return startingPoint - deltaY;
      }
    }
    /// <summary>
    /// Column counterpart of GenerateXPoints at fixed XData[i]. Its offsets run along X and Z, so
    /// each ring is +X, +Z, -X, -Z around the screen point.
    /// </summary>
    private IEnumerable<Point3D> GenerateYPoints(int i, SurfaceCurve masterCurve)
    {
      var yValues = masterCurve.YData;
      var x = masterCurve.XData[i];
      var zValues = masterCurve.Data;
      for (int j = 0; j < masterCurve.YData.Length; j++)
      {
        var y = yValues[j];

        if (double.IsNaN(x) || double.IsNaN(y))
          break;

        var startingPoint = ToScreen(new Point3D(x, y, zValues[i, j]));

        var deltaX = GetOffsetVector(new Vector3D(0, 0, 1));
        var deltaZ = GetOffsetVector(new Vector3D(1, 0, 0));

        yield return startingPoint + deltaZ;
        yield return startingPoint + deltaX;
        yield return startingPoint - deltaZ;
        yield return startingPoint - deltaX;
      }
    }

    Vector3D GetOffsetVector(Vector3D direction)
    {
      // The offset is added after ToScreen, so the tube width is in screen space and does not
      // depend on the axis ranges.
      return direction * thickness * lineThicknessScale;
    }

    /// <summary>
    /// Walks the lines in the same order the points were appended. Each segment joins ring i..i+3
    /// to the next ring i+4..i+7 with a 10-index strip that wraps back to i, i+4, giving 8
    /// triangles around the tube. After a line's segments, the extra 4 skips its last ring; a -1
    /// line added no points, so nothing is skipped.
    /// </summary>
    Int32Collection BuildIndicies()
    {
      var triangleIndices = new Int32Collection(points.Count * 6);
      int i = 0;
      foreach (int lines in lineLengths)
      {
        for (int j = 0; j < lines; j++)
        {
          SurfaceCurve.AddRectangleStride(triangleIndices, false, i, i + 4, i + 1, i + 5, i + 2, i + 6, i + 3, i + 7, i, i + 4);
          i+=4;
        }
        if (lines >= 0)
          i += 4;
      }

      triangleIndices.Freeze();
      return triangleIndices;
    }

    private static int NewIndex(int index, int length)
    {
      if (index < 0)
        return 0;
      if (index < length)
        return index;
      return length - 1;
    }

    Point3D CalculateOffset(Point3D startingPoint, Vector3D next)
    {
      next -= Convert3D.Convert(startingPoint);
      if (next.Length == 0)
        return startingPoint;
      next.Normalize();
      next *= 0.001 * thickness;
      return next + startingPoint;
    }

    void SetColor(Color color)
    {
      // Black diffuse adds no color under lighting, so the visible color comes from the emissive
      // brush; the same group is used as BackMaterial so the tube shows from both faces.
      var materialGroup = new MaterialGroup();
      materialGroup.Children.Add(new DiffuseMaterial(new SolidColorBrush(Colors.Black)));
      materialGroup.Children.Add(new EmissiveMaterial(new SolidColorBrush(color)));

      materialGroup.Freeze();

      model.Material = materialGroup;
      model.BackMaterial = materialGroup;
    }

    #endregion

    Point3D ToScreen(Point3D point)
    {
      // Requires UpdateAxisSetting to have stored the axes first; before that, xAxis is null.
      return Scale.ToScreen(xAxis.Scale, yAxis.Scale, zAxis.Scale, point);
    }
    Vector3D ToScreen(Vector3D vector)
    {
      return Scale.ToScreen(xAxis.Scale, yAxis.Scale, zAxis.Scale, vector);
    }
  }
}
