using I18NPortable;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Selvolia.Mobile.Common.Core {
	public static class StringHelper {

		/// <summary>
		/// Non-greedy, so each tag is removed separately instead of everything between the first
		/// '&lt;' and the last '&gt;'; '.' skips newlines, so tags spanning lines remain.
		/// </summary>
		const string HTML_TAG_PATTERN = "<.*?>";

		public static string RemoveOccurencesOfCharacters(string _inputString, string _character) {
			// Throws on null input.
			return (_inputString.Replace(_character, ""));
		}

		public static string RemoveDoubleQuotes(string _inputString) {
			return (RemoveOccurencesOfCharacters(_inputString, "\""));
		}

		public static bool IsUrl(string uri) {
			// Case-sensitive prefix check; throws on null, unlike IsIosAsset.
			return uri.StartsWith("http://") || uri.StartsWith("https://");
		}

		public static bool IsIosAsset(string uri) {
			Guid guid;
			// Needs more than 36 characters whose first 36 parse as a GUID, e.g. a GUID followed
			// by a suffix; a bare GUID returns false.
			if (uri != null && uri.Length > 36 && Guid.TryParse(uri.Substring(0, 36), out guid)) {
				return true;
			}

			return false;
		}

		public static string StripHTML(string inputString) {
			if (!string.IsNullOrEmpty(inputString)) {
				return Regex.Replace(inputString, HTML_TAG_PATTERN, string.Empty);
			}
			else {
				return inputString;
			}
		}

		/// <summary>
		/// Converts a byte size to Ko (Kilo octet) or Mo (Mega octet)
		/// This method uses 1024 rather than 1000 as the basis for calculation as commercial softwares do, because bytes are commonly calculated using the binary system (characters sizes are 8 bit for example)
		/// </summary>
		/// <param name="bytes"></param>
		public static string ConvertToByteSize(this long bytes) {

			// Float division keeps fractions: 1,572,864 bytes gives "1.5 Mo", 3,072 gives "3 Ko",
			// and 500 gives "0 Ko"; the decimal separator follows the current culture.
			var megabyte = 1024.0f * 1024.0f;
			var kilobyte = 1024.0f;

			const string Megabyte = "Mo";
			const string Kilobyte = "Ko";

			if (bytes >= megabyte) {
				return (bytes / megabyte).ToString("0.0")+ " " + Megabyte;
			}
			return (bytes / kilobyte).ToString("0") + " " + Kilobyte;

		}

		public static Dictionary<string, string> GetParameters(string _uri) {

			if (string.IsNullOrWhiteSpace(_uri)) {
				return null;
			}
						
			// Group 2 is the key and group 3 the value, both unescaped, e.g. "?a=1&b=x%20y" gives
			// a="1", b="x y"; '+' is kept as is, and a repeated key makes ToDictionary throw.
			return Regex.Matches(_uri, @"[\?&](([^&=]+)=([^&=#]*))", RegexOptions.Compiled).Cast<Match>().ToDictionary(m => Uri.UnescapeDataString(m.Groups[2].Value), m => Uri.UnescapeDataString(m.Groups[3].Value));
		}

		public static string GetExamplePlaceholder(string _placeholder) {
			if (string.IsNullOrEmpty(_placeholder)) {
				return _placeholder;
			}
			// Null or empty placeholders pass through unchanged, so a lone prefix never appears.
			return "ex".Translate() + " " + _placeholder;
		}
	}

	public class DropDownItem {
		public string Title { get; set; }
	}

	public class DropDownItem<T> : DropDownItem {
		public T Value { get; set; }
		public DropDownItem(string _title, T _value) {
			Title = _title;
			Value = _value;
		}
	}

	public class GpsAddress {
		public GpsAddress(string _street, string _streetNb, string _zipCode, string _city) {
			Street = _street;
			StreetNb = _streetNb;
			ZipCode = _zipCode;
			City = _city;
		}

		public string Street { get; set; }
		public string StreetNb { get; set; }
		public string ZipCode { get; set; }
		public string City { get; set; }
	}

	/// <summary>
	/// GPS Coordinates
	/// </summary>
	public class GpsCoordinates {
		public GpsCoordinates(double _latitude, double _longitude) {
			Latitude  = _latitude;
			Longitude = _longitude;
		}

		/// <summary>
		/// Latitude
		/// </summary>
		public double Latitude { get; set; }
		/// <summary>
		/// Longitude
		/// </summary>
		public double Longitude { get; set; }

		/// <summary>
		/// returns distance to target coordinate in meters
		/// </summary>
		/// <param name="target">distance target</param>
		public double DistanteTo(GpsCoordinates target) {

			// Distance is computed in km from this radius and converted to metres on return; one
			// degree of latitude gives about 111,125 m.
			const double EarthRadius = 6367; //en km

			// On calcul la distance avec la formule de Haversine

			var diffLatRadian = DiffRadian(Latitude, target.Latitude);
			var diffLongRadian = DiffRadian(Longitude, target.Longitude);
			var originLatRadian = ToRadian(Latitude);
			var destLatRadian = ToRadian(target.Latitude);

			var a = Math.Pow(Math.Sin(diffLatRadian / 2), 2) + Math.Cos(originLatRadian) * Math.Cos(destLatRadian) * Math.Pow(Math.Sin(diffLongRadian / 2), 2);
			// Min clamps rounding drift above 1 so Asin never receives an out-of-range value.
			var c = 2 * Math.Asin(Math.Min(1, Math.Sqrt(a)));
			var d = EarthRadius * c;

			return d * 1000;
		}

		public static double ToRadian(double val) {
			return (Math.PI / 180) * val;
		}

		public static double DiffRadian(double val1, double val2) {
			// The sign is val2 minus val1; Haversine squares the sine, so direction does not
			// affect the distance.
			return ToRadian(val2) - ToRadian(val1);
		}
	}
}
