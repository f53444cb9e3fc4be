/*
 * A Grid that draws one filled cylinder-like shape as a single Path. Its size comes from the bound
 * label rectangle and the cable diameter, and its colour from LabelColors. The shape is rebuilt
 * whenever the bounds, colours or diameter change, but only once all three hold usable values. The
 * Margin then shifts the grid left and down so the shape sits beside the label.
 */
using System;

using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Shapes;

using DYMO.Common;

namespace DYMO.Rhino.Flag.Controls
{
  public class FlagShapeControl : Grid
  {

    #region "property"

    public static readonly DependencyProperty CurrentlabelBoundsProperty =
      DependencyProperty.Register(
        "CurrentlabelBounds",
        typeof(Rect),
        typeof(FlagShapeControl),
        new FrameworkPropertyMetadata(Rect.Empty, new PropertyChangedCallback(OnCableDiameterChanged))
      );

    public Rect CurrentlabelBounds
    {
      get { return (Rect)GetValue(CurrentlabelBoundsProperty); }
      set { SetValue(CurrentlabelBoundsProperty, value); }
    }

    public static readonly DependencyProperty LabelColorsProperty =
      DependencyProperty.Register(
        "LabelColors",
        typeof(LabelColors),
        typeof(FlagShapeControl),
        new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnCableDiameterChanged))
      );

    public LabelColors LabelColors
    {
      get { return GetValue(LabelColorsProperty) as LabelColors; }
      set { SetValue(LabelColorsProperty, value); }
    }

    public static readonly DependencyProperty CurrentPrinterLeaderProperty =
    DependencyProperty.Register(
      "CurrentPrinterLeader",
      typeof(double),
      typeof(FlagShapeControl),
      new FrameworkPropertyMetadata(0.0)
    );

    public double CurrentPrinterLeader
    {
      get { return (double)GetValue(CurrentPrinterLeaderProperty); }
      set { SetValue(CurrentPrinterLeaderProperty, value); }
    }

    public static readonly DependencyProperty CableDiameterProperty =
      DependencyProperty.Register(
        "CableDiameter",
        typeof(double),
        typeof(FlagShapeControl),
        new FrameworkPropertyMetadata(0.0, new PropertyChangedCallback(OnCableDiameterChanged))
      );

    public double CableDiameter
    {
      get { return (double)GetValue(CableDiameterProperty); }
      set { SetValue(CableDiameterProperty, value); }
    }

    /// <summary>
    /// Shared callback for CurrentlabelBounds, LabelColors and CableDiameter. CurrentPrinterLeader
    /// has no callback, so changing it alone does not redraw; its value is read at the next draw.
    /// </summary>
    private static void OnCableDiameterChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
    {
      FlagShapeControl cntrl = (FlagShapeControl)obj;

      // Skips drawing while any input is unset. A negative diameter still passes this check.
      if (cntrl.LabelColors != null && cntrl.CurrentlabelBounds != Rect.Empty && cntrl.CableDiameter != 0)
      {
        cntrl.DrawCylinder();
      }
    }

    #endregion
    private void DrawCylinder()
    {
      // Clearing first keeps at most one Path in the grid across redraws.
      this.Children.Clear();

      double dXRadius = CableDiameter;
      double dYRadius = CableDiameter;
      // Adds the bounds' vertical offset to both ends. For example, Height 20 and Y -5 give 30.
      double height = CurrentlabelBounds.Height + (Math.Abs(CurrentlabelBounds.Y) * 2);

      // draw figure
      Point A = new Point(0, 0);
      Point B = new Point(CableDiameter, 0);
      Point Ad = new Point(A.X, (B.Y + height));
      Point Bd = new Point(B.X, (B.Y + height));

      Path curveAB = new Path();

      PathFigure pathFigure = new PathFigure { StartPoint = A };

      // Chord AB equals the radius, so this small arc spans 60 degrees and bulges by about 0.134
      // times the diameter.
      ArcSegment arcSegmentAB = new ArcSegment(B, new Size(dXRadius, dYRadius), 0, false, SweepDirection.Counterclockwise, true);
      // Neither this edge nor the next arc is stroked. The fill closes the figure from Ad back to
      // the start at the origin.
      LineSegment lineSegmentBBd = new LineSegment(Bd, false);

      pathFigure = new PathFigure();
      pathFigure.Segments.Add(arcSegmentAB);
      pathFigure.Segments.Add(lineSegmentBBd);

      arcSegmentAB = new ArcSegment(Ad, new Size(dXRadius, dYRadius), 0, false, SweepDirection.Clockwise, false);
      pathFigure.Segments.Add(arcSegmentAB);

      PathGeometry geometry = new PathGeometry();
      geometry.Figures.Add(pathFigure);

      curveAB.Fill = GetBackGround(LabelColors.BackgroundColor);
      curveAB.Data = geometry;
      this.Children.Add(curveAB);

      // Pulls the grid left by the diameter plus the leader and extends it down by the diameter.
      // For example, diameter 10 and leader 2 give a left margin of -12 and a bottom margin of
      // -10.
      this.Margin = new Thickness((-dXRadius - CurrentPrinterLeader), 0, 0, -dYRadius);

    }

    /// <summary>
    /// A horizontal gradient across the shape's width. Both edges use BlendWithColor weight 10, and
    /// the stop at 0.7 uses weight 0.
    /// </summary>
    private LinearGradientBrush GetBackGround(System.Windows.Media.Color bgColor)
    {
      LinearGradientBrush lgb = new LinearGradientBrush();
      lgb.StartPoint = new System.Windows.Point(0, 1);
      lgb.EndPoint = new System.Windows.Point(1, 1);

      GradientStop gs = new GradientStop();
      gs.Color = Tools.BlendWithColor(Colors.Black, bgColor, 10);
      gs.Offset = 0.0;

      lgb.GradientStops.Add(gs);

      gs = new GradientStop();
      gs.Color = Tools.BlendWithColor(Colors.Black, bgColor, 0);
      gs.Offset = 0.7;

      lgb.GradientStops.Add(gs);

      gs = new GradientStop();
      gs.Color = Tools.BlendWithColor(Colors.Black, bgColor, 10);
      gs.Offset = 1.0;

      lgb.GradientStops.Add(gs);

      return lgb;
    }
  }
}
