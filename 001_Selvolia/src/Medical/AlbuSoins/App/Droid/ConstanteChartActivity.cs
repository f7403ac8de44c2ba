/*
 * Draws one or more time series as a line chart with a RecyclerView strip beside it. The x values
 * are offsets from a shared baseline date. Setup configures the chart once, places the strip for
 * the current orientation, and rebuilds the data whenever the view model's line collection
 * changes. The activity handles orientation changes itself, so it is not recreated and only the
 * layout is rearranged. A static baseline on the x-axis formatter is shared by the axis labels,
 * the x conversion and the tap marker, so GenerateCharts must set it before any label or marker is
 * drawn.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using AndroidX.Core.View;
using AndroidX.RecyclerView.Widget;
using MikePhil.Charting.Charts;
using MikePhil.Charting.Components;
using MikePhil.Charting.Data;
using MikePhil.Charting.Formatter;
using MikePhil.Charting.Highlight;
using MikePhil.Charting.Interfaces.Datasets;
using MikePhil.Charting.Util;
using Selvolia.Mobile.Common.Droid;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    [Activity(ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden | ConfigChanges.ScreenSize)]
    public class ConstanteChartActivity : NotMainActivity<ConstanteChartActivity, ConstanteChartViewModel>
    {

        LineChart Chart;
        RecyclerView RvCharts;

        public RecyclerView rvCharts;

        protected override int LayoutRessourceId => Resource.Layout.a_constante_chart;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // These views are found here, not in FindActivityViews, because SetupChart and
            // SetupOrientation need them at once.
            Chart = FindViewById<LineChart>(Resource.Id.lcConstante);
            RvCharts = FindViewById<RecyclerView>(Resource.Id.rvCharts);

            SetupChart();

            // With no lines there is no data and no subscription, so changes made later to a null
            // collection never reach the chart.
            if (ViewModel.Lines != null)
            {
                GenerateCharts();
                ViewModel.Lines.Changed.Subscribe(_ => GenerateCharts());
            }
        }

        public override void OnConfigurationChanged(Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
            // The activity is not recreated on rotation because of its ConfigChanges, so the
            // layout has to be switched by hand here.
            SetupOrientation(newConfig.Orientation);
        }

        private void SetupOrientation(Android.Content.Res.Orientation orientation)
        {
            if (orientation == Android.Content.Res.Orientation.Portrait)
            {
                // Portrait layout: the strip becomes a horizontal band 56dp tall above the chart.
                // X labels are tilted to fit the narrower width.
                Chart.XAxis.LabelRotationAngle = -22.5f;

                var rvChartsparams = (RelativeLayout.LayoutParams)RvCharts.LayoutParameters;
                rvChartsparams.Height = DimensionHelper.DpToPx(56);
                rvChartsparams.Width = ViewGroup.LayoutParams.MatchParent;
                RvCharts.LayoutParameters = rvChartsparams;
                RvCharts.SetLayoutManager(new LinearLayoutManager(this, LinearLayoutManager.Horizontal, false));

                RvCharts.SetPadding(DimensionHelper.DpToPx(8), 0, DimensionHelper.DpToPx(8), 0);
                ViewCompat.SetElevation(RvCharts, DimensionHelper.DpToPx(4));

                // In portrait the strip carries the 4dp elevation, and the action bar's elevation
                // is dropped so the strip sits flush under the toolbar.
                AppCompat.SupportActionBar.Elevation = 0;

                var lcParams = (RelativeLayout.LayoutParams)Chart.LayoutParameters;
                // A RelativeLayout anchor of 0 removes the rule, so the RightOf rule set in
                // landscape is cleared before Below is added.
                lcParams.AddRule(LayoutRules.RightOf, 0);
                lcParams.AddRule(LayoutRules.Below, Resource.Id.rvCharts);
                Chart.LayoutParameters = lcParams;
            }
            else
            {
                // Landscape layout: the strip becomes a 56dp wide vertical column to the left of
                // the chart, and the elevation goes back to the action bar.
                Chart.XAxis.LabelRotationAngle = 0;

                var rvChartsparams = (RelativeLayout.LayoutParams)RvCharts.LayoutParameters;
                rvChartsparams.Width = DimensionHelper.DpToPx(56);
                rvChartsparams.Height = ViewGroup.LayoutParams.MatchParent;
                RvCharts.LayoutParameters = rvChartsparams;
                RvCharts.SetLayoutManager(new LinearLayoutManager(this, LinearLayoutManager.Vertical, false));

                RvCharts.SetPadding(0, 0, 0, 0);
                ViewCompat.SetElevation(RvCharts, 0);

                AppCompat.SupportActionBar.Elevation = DimensionHelper.DpToPx(4);

                var lcParams = (RelativeLayout.LayoutParams)Chart.LayoutParameters;
                // Below is cleared with 0 so the chart does not keep the portrait rule while it
                // sits beside the column.
                lcParams.AddRule(LayoutRules.RightOf, Resource.Id.rvCharts);
                lcParams.AddRule(LayoutRules.Below, 0);
                Chart.LayoutParameters = lcParams;
            }
        }

        private void SetupChart()
        {
            Chart.SetDescription("");
            Chart.SetTouchEnabled(true);
            Chart.DragEnabled = true;
            Chart.SetScaleEnabled(true);
            Chart.ScaleXEnabled = true;
            // Only horizontal zoom is allowed, so pinching moves along the time axis and the value
            // range stays fixed.
            Chart.ScaleYEnabled = false;
            Chart.SetDrawBorders(false);
            Chart.SetBorderWidth(0);
            Chart.AxisRight.Enabled = false;


            #region XAxis
            Chart.XAxis.Position = XAxis.XAxisPosition.BottomInside;
            Chart.XAxis.TextSize = 16f;
            Chart.XAxis.TextColor = ContextCompat.GetColor(this, Resource.Color.gray);
            Chart.XAxis.SetDrawGridLines(false);
            Chart.XAxis.SetDrawAxisLine(false);
            Chart.XAxis.SetLabelCount(5, false);
            // A granularity of 1 keeps the interval between axis labels from dropping below one x
            // unit when zoomed in.
            Chart.XAxis.Granularity = 1f;
            Chart.XAxis.ValueFormatter = new XAxisValueFormatter();
            #endregion

            #region YAxis
            Chart.AxisLeft.TextSize = 16f;
            Chart.AxisLeft.SetPosition(YAxis.YAxisLabelPosition.InsideChart);
            Chart.AxisLeft.TextColor = ContextCompat.GetColor(this, Resource.Color.gray);
            Chart.AxisLeft.SetDrawGridLines(false);
            Chart.AxisLeft.SetDrawAxisLine(false);
            Chart.AxisLeft.Granularity = 1f;
            #endregion

            #region Legend
            Chart.Legend.Position = Legend.LegendPosition.RightOfChartInside;
            Chart.Legend.Form = Legend.LegendForm.Circle;
            Chart.Legend.TextSize = 12f;
            Chart.Legend.FormSize = 12f;
            #endregion

            Chart.SetDrawGridBackground(false);
            Chart.HighlightPerDragEnabled = false;
            Chart.HighlightPerTapEnabled = true;
            Chart.SetPadding(0, 0, 0, 0);
            // Zero offsets let the plot fill the whole view. This is why the axis labels and
            // legend are all placed inside the chart.
            Chart.SetViewPortOffsets(0, 0, 0, 0);
            Chart.SetDrawMarkerViews(true);
            Chart.MarkerView = new ValueMarkerView(this);

            Chart.KeepPositionOnRotation = true;

            // This call uses the orientation at creation. Later changes go through
            // OnConfigurationChanged.
            SetupOrientation(Resources.Configuration.Orientation);
            Chart.Invalidate();
        }

        private void GenerateCharts()
        {
            List<ILineDataSet> iLineDataSets = new List<ILineDataSet>();
            // These are overwritten for every line, so after the loop they hold the first and last
            // x of the last line. That range sets the axis bounds and the zoom center.
            float minX = -1;
            float maxX = -1;

            foreach (var chartLine in ViewModel.Lines)
            {
                List<Entry> entries = new List<Entry>();

                #region Calibration
                // Each line must have at least one value, since First() throws on an empty
                // sequence. The same minimum is computed again on every pass.
                var calibrationDate = ViewModel.Lines.Min(l => l.Values.First().DateTime);
                // The baseline sits one month before the earliest first value of all lines, so x
                // values are offsets from that date and stay positive.
                calibrationDate = calibrationDate.AddMonths(-1);
                // The baseline is static and shared by the formatter and marker; every line sets
                // the same value, so all labels use one common baseline.
                XAxisValueFormatter.Baseline = calibrationDate.Date;
                #endregion

                #region Values to line data
                foreach (var chartValue in chartLine.Values)
                {
                    // Every line's x values are computed against the same shared baseline.
                    entries.Add(new Entry(ViewModel.ConvertDateTimeToFloat(chartValue.DateTime, XAxisValueFormatter.Baseline), chartValue.Value));
                }
                #endregion

                #region Focus Data
                // The first and last entries are the extremes only if the view model gives values
                // in date order.
                minX = entries.First().GetX();
                maxX = entries.Last().GetX();
                #endregion

                #region Line Data
                LineDataSet lineDataSet = new LineDataSet(entries, chartLine.Title);
                // Only the first data set is blue. Every later line is green.
                lineDataSet.Color = ContextCompat.GetColor(this, iLineDataSets.Count == 0 ? Resource.Color.as_blue : Resource.Color.as_green);
                lineDataSet.SetCircleColor(lineDataSet.Color);
                lineDataSet.LineWidth = 1f;
                lineDataSet.CircleRadius = 5f;
                lineDataSet.SetDrawCircleHole(false);

                lineDataSet.HighLightColor = ContextCompat.GetColor(this, Resource.Color.as_blue_light);

                lineDataSet.SetDrawValues(true);
                lineDataSet.ValueTextColor = lineDataSet.Color;
                lineDataSet.ValueTextSize = 12f;
                // This formats the value labels drawn over each point, not the left axis.
                lineDataSet.ValueFormatter = new YAxisValueFormatter();

                iLineDataSets.Add(lineDataSet);
                #endregion
            }

            LineData lineData = new LineData(iLineDataSets);

            // The legend only appears when more than one line is shown, because a single series
            // needs no key.
            Chart.Legend.Enabled = ViewModel.Lines.Count > 1;
            // One unit of padding on each side keeps the end circles and their value labels from
            // being clipped at the chart edges.
            Chart.XAxis.SetAxisMinValue(minX - 1);
            Chart.XAxis.SetAxisMaxValue(maxX + 1);

            // The old highlight is cleared before the data is swapped, so the marker does not
            // point at an entry from the previous data.
            Chart.HighlightValues(null);
            Chart.Data = lineData;
            Chart.Invalidate();

            // The minimum visible range of 5 x units limits how far the user can zoom in.
            Chart.SetVisibleXRangeMinimum(5f);
            // The chart zooms horizontally by a factor from the view model and is centered on the
            // last line's newest x. The y scale stays at 1.
            Chart.ZoomAndCenter(ViewModel.GetProperZoom(minX, maxX, XAxisValueFormatter.Baseline), 1f, maxX, 0f, YAxis.AxisDependency.Left);
        }


        protected override void FindActivityViews()
        {
            rvCharts = FindViewById<RecyclerView>(Resource.Id.rvCharts);
        }

        /// <summary>
        /// Used as the per-point value formatter. It hands the text formatting to a static method
        /// of the view model.
        /// </summary>
        class YAxisValueFormatter : Java.Lang.Object, IValueFormatter
        {
            public string GetFormattedValue(float value, Entry entry, int dataSetIndex, ViewPortHandler viewPortHandler)
            {
                return ConstanteChartViewModel.GetFormattedValue(value);
            }
        }

        class XAxisValueFormatter : Java.Lang.Object, IAxisValueFormatter
        {
            /// <summary>
            /// This is static, so every formatter instance and the marker read the baseline that
            /// GenerateCharts last set.
            /// </summary>
            public static DateTime Baseline { get; set; }

            public int DecimalDigits => 0;

            public string GetFormattedValue(float value, AxisBase axis)
            {
                return ConstanteChartViewModel.ConvertFloatToStringDate(value, Baseline);
            }
        }

        class ValueMarkerView : MarkerView
        {
            TextView TvValue { get; set; }
            TextView TvTime { get; set; }
            TextView TvDate { get; set; }

            ConstanteChartActivity Instance { get; set; }

            public ValueMarkerView(ConstanteChartActivity _instance) : base(_instance, Resource.Layout.i_chart_marker)
            {
                TvValue = FindViewById<TextView>(Resource.Id.tvValue);
                TvTime = FindViewById<TextView>(Resource.Id.tvTime);
                TvDate = FindViewById<TextView>(Resource.Id.tvDate);
                Instance = _instance;
            }

            public override int GetXOffset(float xpos)
            {
                // The offset is half the marker width, which centers the marker horizontally on
                // the tapped point.
                return -(Width / 2);
            }

            public override int GetYOffset(float ypos)
            {
                // If the marker would run past the chart's bottom edge, it is drawn above the
                // point by its height plus 6dp, and otherwise 6dp below.
                if (ypos + Height > Instance.Chart.Height)
                {
                    return -(Height + DimensionHelper.DpToPx(6));
                }
                else
                {
                    return DimensionHelper.DpToPx(6);
                }
            }

            public override void RefreshContent(Entry e, Highlight highlight)
            {
                TvValue.Text = e.GetY().ToString() ?? "";
                var xAbscissa = e.GetX();
                // Time and date are worked out from the same baseline used to build the x values,
                // so they match the tapped point's original timestamp.
                TvTime.Text = Instance.ViewModel.GetMarkerViewTime(XAxisValueFormatter.Baseline, xAbscissa);
                TvDate.Text = Instance.ViewModel.GetMarkerViewDate(XAxisValueFormatter.Baseline, xAbscissa);
            }
        }
    }
}
