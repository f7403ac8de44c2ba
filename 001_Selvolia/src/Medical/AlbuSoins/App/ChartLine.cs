/*
 * Chart data types. A ChartLine is a titled series of ChartValue points, each pairing a timestamp
 * with a float reading. The series list starts empty, so points can be added straight away.
 * SelectChartItem pairs an icon with the Constante id it picks and whether that choice is
 * currently selected.
 */
using System;
using System.Collections.Generic;

namespace Selvolia.Medical.AlbuSoins.App
{
    public class ChartLine
    {
        public string Title { get; set; }
        public List<ChartValue> Values { get; set; }

        public ChartLine(string _title)
        {
            Title = _title;
            Values = new List<ChartValue>();
        }
    }

    public class SelectChartItem
    {
        public string IconPath { get; set; }
        public Guid ConstanteId { get; set; }
        public bool Selected { get; set; }

        public SelectChartItem(string _iconPath, Guid _constanteId, bool _selected)
        {
            IconPath = _iconPath;
            ConstanteId = _constanteId;
           Selected = _selected;
        }
    }

    public class ChartValue
    {
        public DateTime DateTime { get; set; }
        public float Value { get; set; }

        public ChartValue(DateTime _dt, float _value)
        {
            DateTime = _dt;
            Value = _value;
        }
    }
}
