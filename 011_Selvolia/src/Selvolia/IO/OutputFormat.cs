/*
 * Renders strings, decimals, integers and dates as text. Each typed Apply overload formats its
 * value with Format and passes the resulting string to the string overload, which leaves the final
 * layout to Padding.Apply.
 */
using System;
using System.ComponentModel;

namespace Selvolia.IO
{
	public class OutputFormat
	{
		public OutputFormat()
            : this(String.Empty)
        {
        }

		public OutputFormat(string _format)
			: this(_format, new Padding())
		{
		}

		public OutputFormat(string _format, Padding _padding)
			: this(_padding)
		{
			this.Format = _format;
		}

		/// <summary>
		/// Every other constructor chains here, so a null padding is always rejected. Only this
		/// overload leaves Format null.
		/// </summary>
		public OutputFormat(Padding _padding)
        {
			if (_padding == null)
				throw new ArgumentNullException("_padding");

			this.Padding = _padding;
        }

		[DefaultValue("")]
		public string Format { get; set; }

		public Padding Padding { get; set; }

		public string Apply(string _value)
		{
			return Padding.Apply(_value);
		}

		public string Apply(decimal value)
		{
			return Apply(value.ToString(Format));
		}

		public string Apply(DateTime value)
		{
			// With no format set, dates fall back to day/month/year rather than the culture's
			// general pattern.
			if (String.IsNullOrEmpty(Format))
				return Apply(value.ToString("dd/MM/yyyy"));
			else
				return Apply(value.ToString(Format));
		}

		public string Apply(int value)
		{
            return Apply(value.ToString(Format));
        }
    }
}
