// Stand-in for the series part of DevExpress XtraCharts (DevExpress.XtraCharts): a series with its
// points, its bar view and its point labels, holding only what the dashboards set and read.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using DevExpress.Utils;

namespace DevExpress.XtraCharts
{
    public enum ViewType { Bar }

    /// <summary>One data series: its name, points, view and point labels.</summary>
    public class Series
    {
        public Series(string name, ViewType viewType)
        {
            Name = name;
            View = new BarSeriesView();
        }

        public string Name { get; set; }
        public SeriesPointCollection Points { get; } = new SeriesPointCollection();
        public SeriesViewBase View { get; set; }
        public SeriesLabelBase Label { get; } = new SeriesLabelBase();
        public DefaultBoolean LabelsVisibility { get; set; } = DefaultBoolean.Default;
    }

    public class SeriesCollection : Collection<Series>
    {
        public void AddRange(IEnumerable<Series> series)
        {
            foreach (var item in series)
                Add(item);
        }
    }

    /// <summary>A point: its argument and its values, kept as doubles.</summary>
    public class SeriesPoint
    {
        public SeriesPoint(object argument, params object[] values)
        {
            Argument = argument;
            Values = values.Select(Convert.ToDouble).ToArray();
        }

        public object Argument { get; }
        public double[] Values { get; }
    }

    public class SeriesPointCollection : Collection<SeriesPoint> { }

    public abstract class SeriesViewBase { }

    /// <summary>A bar view: fill colour (empty takes the palette's), border and bar width.</summary>
    public class BarSeriesView : SeriesViewBase
    {
        public Color Color { get; set; }
        public RectangularBorder Border { get; } = new RectangularBorder();
        public double BarWidth { get; set; } = 0.6;
    }

    public class RectangularBorder
    {
        public DefaultBoolean Visibility { get; set; } = DefaultBoolean.Default;
        public Color Color { get; set; }
        public int Thickness { get; set; } = 1;
    }

    /// <summary>Point labels; the pattern's {V} is the value and {A} the argument.</summary>
    public class SeriesLabelBase
    {
        public string TextPattern { get; set; } = "{V}";
    }
}
