// Stand-in for MPAndroidChart (MikePhil.Charting), which no registry serves. Nothing is drawn:
// the chart keeps its settings, axes, legend and data sets (LineData with each LineDataSet's
// label and entries) so a caller can read what would be plotted, and HighlightValue shows the
// marker view for an entry (RefreshContent) as a tap would.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Util;
using Android.Widget;
using MikePhil.Charting.Components;
using MikePhil.Charting.Data;
using MikePhil.Charting.Formatter;
using MikePhil.Charting.Interfaces.Datasets;

namespace MikePhil.Charting.Util
{
    public class ViewPortHandler : Java.Lang.Object { }
}

namespace MikePhil.Charting.Highlight
{
    public class Highlight : Java.Lang.Object
    {
        public Highlight(float x, int dataSetIndex) { X = x; DataSetIndex = dataSetIndex; }
        public float X { get; }
        public int DataSetIndex { get; }
    }
}

namespace MikePhil.Charting.Formatter
{
    public interface IValueFormatter : Android.Runtime.IJavaObject
    {
        string GetFormattedValue(float value, Entry entry, int dataSetIndex, MikePhil.Charting.Util.ViewPortHandler viewPortHandler);
    }

    public interface IAxisValueFormatter : Android.Runtime.IJavaObject
    {
        string GetFormattedValue(float value, AxisBase axis);
        int DecimalDigits { get; }
    }
}

namespace MikePhil.Charting.Interfaces.Datasets
{
    public interface ILineDataSet : Android.Runtime.IJavaObject
    {
        string Label { get; }
        IList<Entry> Entries { get; }
    }
}

namespace MikePhil.Charting.Data
{
    public class Entry : Java.Lang.Object
    {
        readonly float x, y;
        public Entry(float x, float y) { this.x = x; this.y = y; }
        public float GetX() => x;
        public float GetY() => y;
        public override string ToString() => $"Entry x: {x} y: {y}";
    }

    public class LineDataSet : Java.Lang.Object, ILineDataSet
    {
        public LineDataSet(IList<Entry> yVals, string label) { Entries = yVals?.ToList() ?? new List<Entry>(); Label = label; }
        public string Label { get; }
        public IList<Entry> Entries { get; }
        public int Color { get; set; }
        public int CircleColor { get; private set; }
        public float LineWidth { get; set; }
        public float CircleRadius { get; set; }
        public bool DrawCircleHole { get; private set; } = true;
        public int HighLightColor { get; set; }
        public bool DrawValues { get; private set; } = true;
        public int ValueTextColor { get; set; }
        public float ValueTextSize { get; set; }
        public IValueFormatter ValueFormatter { get; set; }
        public void SetCircleColor(int color) => CircleColor = color;
        public void SetDrawCircleHole(bool enabled) => DrawCircleHole = enabled;
        public void SetDrawValues(bool enabled) => DrawValues = enabled;

        /// <summary>The labels the chart would print over the points (through ValueFormatter).</summary>
        public IList<string> ValueLabels(int dataSetIndex) =>
            Entries.Select(e => ValueFormatter?.GetFormattedValue(e.GetY(), e, dataSetIndex, new MikePhil.Charting.Util.ViewPortHandler()) ?? e.GetY().ToString()).ToList();
    }

    public class LineData : Java.Lang.Object
    {
        public LineData(IList<ILineDataSet> dataSets) { DataSets = dataSets?.ToList() ?? new List<ILineDataSet>(); }
        public IList<ILineDataSet> DataSets { get; }
        public int DataSetCount => DataSets.Count;
    }
}

namespace MikePhil.Charting.Components
{
    public abstract class ComponentBase : Java.Lang.Object
    {
        public bool Enabled { get; set; } = true;
        public float TextSize { get; set; }
        public int TextColor { get; set; }
    }

    public abstract class AxisBase : ComponentBase
    {
        public bool DrawGridLines { get; private set; } = true;
        public bool DrawAxisLine { get; private set; } = true;
        public int LabelCount { get; private set; }
        public float Granularity { get; set; }
        public IAxisValueFormatter ValueFormatter { get; set; }
        public float? AxisMinimum { get; private set; }
        public float? AxisMaximum { get; private set; }
        public void SetDrawGridLines(bool enabled) => DrawGridLines = enabled;
        public void SetDrawAxisLine(bool enabled) => DrawAxisLine = enabled;
        /// <summary>
        /// In this stub the force flag is ignored and the count is stored exactly as given.
        /// MPAndroidChart instead clamps the count to between 2 and 25 and, when force is set,
        /// draws exactly that many evenly spaced labels.
        /// </summary>
        public void SetLabelCount(int count, bool force) => LabelCount = count;
        public void SetAxisMinValue(float min) => AxisMinimum = min;
        public void SetAxisMaxValue(float max) => AxisMaximum = max;

        /// <summary>The label the axis would print for a value.</summary>
        public string FormatLabel(float value) => ValueFormatter?.GetFormattedValue(value, this) ?? value.ToString();
    }

    public class XAxis : AxisBase
    {
        public float LabelRotationAngle { get; set; }
        public XAxisPosition Position { get; set; }

        public sealed class XAxisPosition : Java.Lang.Object
        {
            XAxisPosition(string name) { Name = name; }
            public string Name { get; }
            public static XAxisPosition Top { get; } = new XAxisPosition("TOP");
            public static XAxisPosition Bottom { get; } = new XAxisPosition("BOTTOM");
            public static XAxisPosition BottomInside { get; } = new XAxisPosition("BOTTOM_INSIDE");
        }
    }

    public class YAxis : AxisBase
    {
        public YAxisLabelPosition LabelPosition { get; private set; }
        public void SetPosition(YAxisLabelPosition position) => LabelPosition = position;

        public sealed class AxisDependency : Java.Lang.Object
        {
            AxisDependency(string name) { Name = name; }
            public string Name { get; }
            public static AxisDependency Left { get; } = new AxisDependency("LEFT");
            public static AxisDependency Right { get; } = new AxisDependency("RIGHT");
        }

        public sealed class YAxisLabelPosition : Java.Lang.Object
        {
            YAxisLabelPosition(string name) { Name = name; }
            public string Name { get; }
            public static YAxisLabelPosition InsideChart { get; } = new YAxisLabelPosition("INSIDE_CHART");
            public static YAxisLabelPosition OutsideChart { get; } = new YAxisLabelPosition("OUTSIDE_CHART");
        }
    }

    public class Legend : ComponentBase
    {
        public LegendPosition Position { get; set; }
        public LegendForm Form { get; set; }
        public float FormSize { get; set; }

        public sealed class LegendForm : Java.Lang.Object
        {
            LegendForm(string name) { Name = name; }
            public string Name { get; }
            public static LegendForm Circle { get; } = new LegendForm("CIRCLE");
            public static LegendForm Square { get; } = new LegendForm("SQUARE");
        }

        public sealed class LegendPosition : Java.Lang.Object
        {
            LegendPosition(string name) { Name = name; }
            public string Name { get; }
            public static LegendPosition RightOfChartInside { get; } = new LegendPosition("RIGHT_OF_CHART_INSIDE");
            public static LegendPosition BelowChartLeft { get; } = new LegendPosition("BELOW_CHART_LEFT");
        }
    }

    /// <summary>The view shown over a highlighted entry: built from its layout, filled by RefreshContent.</summary>
    public class MarkerView : RelativeLayout
    {
        public MarkerView(Context context, int layoutResource) : base(context)
        {
            Android.Views.LayoutInflater.From(context).Inflate(layoutResource, this, true);
        }

        public virtual int GetXOffset(float xpos) => 0;
        public virtual int GetYOffset(float ypos) => 0;
        public virtual void RefreshContent(Entry e, MikePhil.Charting.Highlight.Highlight highlight) { }
    }
}

namespace MikePhil.Charting.Charts
{
    public abstract class Chart : Android.Views.ViewGroup
    {
        protected Chart(Context context) : base(context) { }
        protected Chart(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected Chart(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }

        public XAxis XAxis { get; } = new XAxis();
        public Legend Legend { get; } = new Legend();
        public string Description { get; private set; }
        public bool TouchEnabled { get; private set; } = true;
        public bool DragEnabled { get; set; }
        public bool HighlightPerDragEnabled { get; set; }
        public bool HighlightPerTapEnabled { get; set; }
        public bool KeepPositionOnRotation { get; set; }
        public bool DrawMarkerViews { get; private set; }
        public MarkerView MarkerView { get; set; }
        public MikePhil.Charting.Highlight.Highlight[] Highlighted { get; private set; }
        public void SetDescription(string description) => Description = description;
        public void SetTouchEnabled(bool enabled) => TouchEnabled = enabled;
        public void SetDrawMarkerViews(bool enabled) => DrawMarkerViews = enabled;
        /// <summary>
        /// The offsets are discarded in this stub. MPAndroidChart instead keeps them as fixed
        /// margins around the plot area and stops computing those margins itself.
        /// </summary>
        public void SetViewPortOffsets(float left, float top, float right, float bottom) { }
        public void HighlightValues(MikePhil.Charting.Highlight.Highlight[] highs) => Highlighted = highs;
    }

    public class LineChart : Chart
    {
        LineData data;
        public LineChart(Context context) : base(context) { }
        public LineChart(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public LineChart(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }

        public YAxis AxisLeft { get; } = new YAxis();
        public YAxis AxisRight { get; } = new YAxis();
        public LineData Data { get => data; set => SetField(ref data, value); }
        public bool ScaleXEnabled { get; set; } = true;
        public bool ScaleYEnabled { get; set; } = true;
        public bool DrawBorders { get; private set; }
        public float BorderWidth { get; private set; }
        public bool DrawGridBackground { get; private set; }
        public float VisibleXRangeMinimum { get; private set; }
        public (float ScaleX, float ScaleY, float X, float Y) Zoom { get; private set; } = (1, 1, 0, 0);
        public void SetScaleEnabled(bool enabled) { ScaleXEnabled = ScaleYEnabled = enabled; }
        public void SetDrawBorders(bool enabled) => DrawBorders = enabled;
        public void SetBorderWidth(float width) => BorderWidth = width;
        public void SetDrawGridBackground(bool enabled) => DrawGridBackground = enabled;
        public void SetVisibleXRangeMinimum(float minXRange) => VisibleXRangeMinimum = minXRange;
        public void ZoomAndCenter(float scaleX, float scaleY, float xValue, float yValue, YAxis.AxisDependency axis) => Zoom = (scaleX, scaleY, xValue, yValue);

        /// <summary>A tap on entry <paramref name="entryIndex"/> of data set <paramref name="dataSetIndex"/>: highlights it and refreshes the marker view.</summary>
        public bool HighlightValue(int dataSetIndex, int entryIndex)
        {
            var entry = data?.DataSets.ElementAtOrDefault(dataSetIndex)?.Entries.ElementAtOrDefault(entryIndex);
            if (entry == null || !HighlightPerTapEnabled) return false;
            var h = new MikePhil.Charting.Highlight.Highlight(entry.GetX(), dataSetIndex);
            HighlightValues(new[] { h });
            MarkerView?.RefreshContent(entry, h);
            return true;
        }
    }
}
