// Stand-in for the diagram, axis and legend settings of DevExpress XtraCharts (DevExpress.XtraCharts):
// the settings the dashboards set, which ChartControl's painting reads.
using DevExpress.Utils;

namespace DevExpress.XtraCharts
{
    public enum DashStyle { Solid, Dash }
    public enum DateTimeGridAlignment { Day, Month, Year }
    public enum LegendAlignmentHorizontal { Left, Center, Right }
    public enum LegendAlignmentVertical { Top, Center, Bottom, BottomOutside }
    public enum LegendDirection { TopToBottom, LeftToRight }

    public abstract class Diagram { }

    /// <summary>A two-axis diagram: arguments along X, values along Y.</summary>
    public class XYDiagram : Diagram
    {
        public AxisX AxisX { get; } = new AxisX();
        public AxisY AxisY { get; } = new AxisY();
    }

    public abstract class AxisBase { }

    /// <summary>An axis of an XY diagram with its labels, grid lines and tick marks.</summary>
    public abstract class Axis : AxisBase
    {
        public bool Interlaced { get; set; }
        public AxisLabel Label { get; } = new AxisLabel();
        public GridLines GridLines { get; } = new GridLines();
        public Tickmarks Tickmarks { get; } = new Tickmarks();
        public DateTimeScaleOptions DateTimeScaleOptions { get; } = new DateTimeScaleOptions();
    }

    public class AxisX : Axis { }
    public class AxisY : Axis { }
    public class AxisY3D : AxisBase { }
    public class RadarAxisY : AxisBase { }

    /// <summary>Axis labels; the pattern's {A} is the argument and {V} the value.</summary>
    public class AxisLabel
    {
        public string TextPattern { get; set; }
        public ResolveOverlappingOptions ResolveOverlappingOptions { get; } = new ResolveOverlappingOptions();
    }

    public class ResolveOverlappingOptions
    {
        public bool AllowRotate { get; set; } = true;
        public bool AllowStagger { get; set; } = true;
        public bool AllowHide { get; set; } = true;
        public int MinIndent { get; set; } = 5;
    }

    public class GridLines
    {
        public bool Visible { get; set; }
        public LineStyle LineStyle { get; } = new LineStyle();
    }

    public class LineStyle
    {
        public DashStyle DashStyle { get; set; }
        public int Thickness { get; set; } = 1;
    }

    public class Tickmarks
    {
        public bool Visible { get; set; } = true;
        public bool MinorVisible { get; set; } = true;
    }

    public class DateTimeScaleOptions
    {
        public bool AutoGrid { get; set; } = true;
        public double GridSpacing { get; set; } = 1;
        public DateTimeGridAlignment GridAlignment { get; set; }
    }

    /// <summary>The legend: one colour swatch and name per series.</summary>
    public class Legend
    {
        public DefaultBoolean Visibility { get; set; } = DefaultBoolean.Default;
        public LegendAlignmentHorizontal AlignmentHorizontal { get; set; } = LegendAlignmentHorizontal.Right;
        public LegendAlignmentVertical AlignmentVertical { get; set; }
        public LegendDirection Direction { get; set; }
    }
}
