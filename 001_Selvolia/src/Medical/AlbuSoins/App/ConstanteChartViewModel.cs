/*
 * Charts the recorded values of one patient measurement type over time. The screen opens from the
 * timeline and picks a measurement type: the selected event's type, or else the type of the
 * patient's first CONSTANTE event. If no matching Constante exists, the screen closes. A
 * selectable list holds one icon for each measurement type the patient has. Changing
 * CurrentConstanteId through that list rebuilds Lines through a binding. The remaining helpers
 * convert between dates and the float x-axis used by the chart: the day offset from a baseline is
 * the integer part and the seconds of the day divided by 100000 are the fractional part.
 */
using System.Linq;
using System;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using I18NPortable;
using Selvolia.Mobile.Common.Core;
using System.Collections.Generic;
using Newtonsoft.Json;
using static ReactiveUI.Legacy.ReactiveCommand;
using ReactiveUI;
using ReactiveUI.Legacy;

namespace Selvolia.Medical.AlbuSoins.App
{
    public class ConstanteChartViewModel : ViewModel
    {
        Guid currentConstanteId;

        public override string ScreenTitle => "constanteChart".Translate();

        public ConstanteChartViewModel()
        {
            AddInitiator<TimelineViewModel>(vm =>
            {
                PatientId = vm.PatientId;
                // With no selected event, the first CONSTANTE event of the patient is used; if the
                // patient has none, Guid.Empty is used and the screen closes below.
                CurrentConstanteId = vm.SelectedEventId != null ? Factory.Singleton.DatabaseManager.Find<Evenement>(vm.SelectedEventId.Value).EvenementDetailId.Value : Factory.Singleton.DatabaseManager.GetEvenements(PatientId, e => e.Type == eEvenementType.CONSTANTE).FirstOrDefault()?.EvenementDetailId ?? Guid.Empty;

                if (Factory.Singleton.DatabaseManager.Find<Constante>(CurrentConstanteId) == null)
                {
                    Factory.Singleton.Navigator.PopCurrentView();
                    return;
                }
                // Charts and Lines are created before the binding because LoadConstanteValues
                // clears and fills Lines.
                Charts = Factory.Singleton.Binder.BuildReactiveList<SelectChartItem>(BuildChartList(), OnItemClicked);
                Lines = new ReactiveList<ChartLine>();
                this.BuildBinding<ConstanteChartViewModel, Guid>(x => x.CurrentConstanteId, () => LoadConstanteValues());
            });
        }

        public Guid CurrentConstanteId
        {
            get { return currentConstanteId; }
            set { this.RaiseAndSetIfChanged(ref currentConstanteId, value); }
        }

        public Guid PatientId { get; set; }

        [ListBinding(UIComponentName = "rvCharts")]
        public ReactiveList<SelectChartItem> Charts { get; set; }

        public ReactiveList<ChartLine> Lines { get; set; }

        private IEnumerable<SelectChartItem> BuildChartList()
        {
            List<SelectChartItem> res = new List<SelectChartItem>();

            // Gives one entry for each distinct measurement type among the patient's CONSTANTE
            // events. Only the type that is currently shown starts out selected.
            var tags = Factory.Singleton.DatabaseManager.GetEvenements(PatientId, e => e.Type == eEvenementType.CONSTANTE).GroupBy(e => e.EvenementDetailId).Select(g => g.Key).ToArray();

            for (int i = 0; i < tags.Length; i++)
            {
                Guid constanteId = tags[i].Value;
                res.Add(new SelectChartItem(ConstanteHelper.GetIconPath(ConstanteHelper.GetEnumValue(constanteId)), constanteId, CurrentConstanteId == constanteId));
            }

            return res;
        }

        public void OnItemClicked(SelectChartItem item)
        {
            // Clicking the item that is already selected does nothing. Otherwise every other
            // selected item is cleared and written back into the list so the list reports the
            // change. Setting CurrentConstanteId then reloads the chart.
            if (!item.Selected)
            {
                for (int i = 0; i < Charts.Count; i++)
                {
                    SelectChartItem c = Charts[i];
                    if (c.Selected && c != item)
                    {
                        c.Selected = false;
                        Charts[i] = c;
                    }
                }

                item.Selected = !item.Selected;
                Charts.Refresh(item);
                CurrentConstanteId = item.ConstanteId;
            }
        }

        void LoadConstanteValues()
        {
            Lines.Clear();
            IEnumerable<Evenement> constantes = Factory.Singleton.DatabaseManager.GetEvenements(PatientId, e => e.Type == eEvenementType.CONSTANTE && e.EvenementDetailId == CurrentConstanteId).OrderBy(e => e.DateCreation).ToArray();
            var constanteName = Factory.Singleton.DatabaseManager.Find<Constante>(c => c.ConstanteId == CurrentConstanteId).Nom;
            Factory.Singleton.UIHelper.SetScreenTitle(constanteName);
            // Blood pressure is stored as two numbers joined by "#", for example "12#8", and gives
            // two lines: 12 goes to Systole and 8 to Diastole. Any other type stores a single
            // number and gives one line.
            if (CurrentConstanteId == GlobalConsts.TensionArterielleId)
            {
                ChartLine systoleLine = new ChartLine("Systole");
                ChartLine diastoleLine = new ChartLine("Diastole");
                foreach (var c in constantes)
                {
                    var bpValues = c.Description.Split("#").Select(s => float.Parse(s)).ToArray();

                    systoleLine.Values.Add(new ChartValue(c.DateCreation, bpValues[0]));
                    diastoleLine.Values.Add(new ChartValue(c.DateCreation, bpValues[1]));
                }
                Lines.AddRange(new ChartLine[] { systoleLine, diastoleLine });
            }
            else
            {
                ChartLine line = new ChartLine(constanteName);
                foreach (var c in constantes)
                {
                    line.Values.Add(new ChartValue(c.DateCreation, float.Parse(c.Description)));
                }
                Lines.Add(line);
            }
        }

        /// <summary>
        /// Example: a time two days after the baseline at 01:00:00 gives 2 + 3600/100000 = 2.036.
        /// The time of day never goes above 86399 seconds, so the fraction stays below 1.
        /// </summary>
        public float ConvertDateTimeToFloat(DateTime dt, DateTime baseline)
        {
            var dayDelta = (int)(dt.Date - baseline.Date).TotalDays;
            var timeDelta = dt.Hour * 3600 + dt.Minute * 60 + dt.Second;

            return dayDelta + timeDelta / 100000f;
        }

        /// <summary>
        /// Only the integer day part is used. The year is left out when the date falls in the
        /// current year.
        /// </summary>
        public static string ConvertFloatToStringDate(float f, DateTime baseline)
        {
            var dt = baseline.AddDays((int)f);
            return dt.ToString(dt.Year == DateTime.Today.Year ? "dd/MM" : "dd/MM/yy");
        }

        /// <summary>
        /// Whole values drop their decimals, so 3.0 gives "3", while 3.5 is formatted as it is.
        /// </summary>
        public static string GetFormattedValue(float value)
        {
            if (value == (float)Math.Truncate(value))
            {
                return ((int)value).ToString();
            }
            return value.ToString();
        }

        /// <summary>
        /// A bound of -1 means there is no visible range, and the zoom is then 1. Otherwise the
        /// zoom compares the visible width with the span from the fifth-last point of the first
        /// line, or its first point if there are fewer than five, to maxX. That span is never less
        /// than 5 days, and the result is never below 1. Example: minX 0, maxX 20, fifth-last point
        /// at 18: the span is max(5, 2) = 5, so the zoom is 20/5 = 4.
        /// </summary>
        public float GetProperZoom(float minX, float maxX, DateTime baseline)
        {
            if (minX != -1 && maxX != -1)
            {
                var startedMinX = ConvertDateTimeToFloat(Lines[0].Values[Math.Max(0, Lines[0].Values.Count - 5)].DateTime, baseline);
                var currentDelta = maxX - minX;
                var maxDelta = Math.Max(5, maxX - startedMinX);

                return Math.Max(1, currentDelta / maxDelta);
            }
            else
            {
                return 1;
            }
        }

        /// <summary>
        /// This undoes ConvertDateTimeToFloat. For example, 2.036 gives the baseline plus 2 days
        /// plus 0.036 × 100000 = 3600 seconds, which is 01:00.
        /// </summary>
        DateTime GetRealDtOfValueMarker(DateTime baseline, float dt)
        {
            var newdt = baseline.AddDays((int)dt);
            var timeAsNumber = dt - (float)Math.Truncate(dt);
            newdt = newdt.AddSeconds(timeAsNumber * 100000f);
            return newdt;
        }

        public string GetMarkerViewTime(DateTime baseline, float dt)
        {
            return GetRealDtOfValueMarker(baseline, dt).ToString("HH'h'mm");
        }

        public string GetMarkerViewDate(DateTime baseline, float dt)
        {
            return GetRealDtOfValueMarker(baseline, dt).ToString("dd/MM/yy");
        }
    }
}
