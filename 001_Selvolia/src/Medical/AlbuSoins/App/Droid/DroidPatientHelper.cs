/*
 * Extension method that builds a patient's display name, Nom then Prenom, each passed through
 * Proper, with the Nom part in bold.
 */
using System;
using Android.Content;
using Android.Provider;
using Android.Text;
using Android.Text.Style;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Mobile.Common.Droid;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    public static class DroidPatientHelper
    {
		public static SpannableStringBuilder GetFormattedFullName(this Patient patient) {
            string name = "";

            if(!string.IsNullOrEmpty(patient.Nom)) {
                name += patient.Nom.Proper();
            }

            if(!string.IsNullOrEmpty(patient.Prenom)) {
                name += " " + patient.Prenom.Proper();
            }

            SpannableStringBuilder ssb = new SpannableStringBuilder(name);
            StyleSpan bss = new StyleSpan(Android.Graphics.TypefaceStyle.Bold); // Span to make text bold
            // Bold covers characters 0 up to the raw Nom length. A 6-letter Nom with a 4-letter
            // Prenom gives 11 characters with only 0–5 bold. A null or empty Nom gives an empty
            // span and a leading space before Prenom.
            ssb.SetSpan(bss, 0, patient.Nom == null ? 0 : patient.Nom.Length, SpanTypes.ExclusiveInclusive); // last arg is the flags

            return ssb;
        }
    }
}
