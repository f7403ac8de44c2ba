/*
 * Reads a string through a single cursor, handling fixed-width fields and separator-delimited
 * chunks. Every read returns text starting at the shared position and then moves the cursor past
 * what was consumed. Seek, Rewind and RewindToSeparator move the cursor back so that text can be
 * read again. The cursor stays between 0 and Length, where Length marks the end of the text.
 */
using System;
using System.IO;

namespace Selvolia.IO
{
	public class StringReader : IDisposable
	{
		[Serializable]
		private class EndOfFileException : Exception
		{
			public EndOfFileException()
				: base()
			{
			}
		}

		#region メンバ変数
		private string text;
		private int position;
		#endregion

		#region ctor.
		public StringReader(string _text)
		{
			if (_text == null)
				throw new ArgumentNullException("_text");

			text = _text;
			position = 0;
		}
		#endregion

		#region IDisposable
		public void Dispose()
		{
		}

		#endregion

		/// <summary>
		/// 読み込む文字列の長さを返す。
		/// </summary>
		public int Length
		{
			get { return text.Length; }
		}

		public int Position
		{
			get { return position; }
			set
			{
				// Length itself is allowed and means end of text. Any other out-of-range value
				// throws and leaves the cursor where it was.
				if (value != position)
				{
					if (value >= 0 && value <= text.Length)
						position = value;
					else
						throw new IndexOutOfRangeException("La position est en dehors des limites supportée.");
				}
			}
		}

		public void Seek(int _length, SeekOrigin _origin)
		{
			switch (_origin)
			{
				case SeekOrigin.Begin:
					Position = _length;
					break;
				case SeekOrigin.End:
					Position = Length + _length;
					break;
				case SeekOrigin.Current:
					Position += _length;
					break;
			}
		}

		public void Rewind(string _value)
		{
			if (_value == null)
				throw new ArgumentNullException("_value");

			Rewind(_value.Length);
		}

		public void Rewind(int _length)
		{
			Seek(-_length, SeekOrigin.Current);
		}

		/// <summary>
		/// Looks only at offsets before the cursor, and above 0, where the whole separator starts.
		/// The cursor lands on the separator's first character. For "ab,cd" at 5 with ",": offset 5
		/// lacks room, 4 and 3 fail, and 2 matches, so position becomes 2.
		/// </summary>
		public void RewindToSeparator(string _separator)
		{
			int pos = position;

			while(pos > 0)
			{
				if (pos + _separator.Length <= text.Length
					&& text.IndexOf(_separator, pos, _separator.Length) != -1
					&& position != pos)
				{
					position = pos;
					return;
				}

				pos--;
			}

			throw new IndexOutOfRangeException();
		}

		#region public DateTime ReadDate(string _format)
		public DateTime ReadDate(string _format)
		{
			return ReadDate(_format, DateTime.MinValue, false);
		}
		#endregion


		#region private DateTime ReadDate(string _format, DateTime _defaultDate, bool _check)
		private DateTime ReadDate(string _format, DateTime _defaultDate, bool _check)
		{
			_format.ThrowIfNullOrEmpty("_format");

			// Fields are fixed width, so exactly as many characters as the format string has are
			// consumed, even if parsing then fails.
			string value = Read(_format.Length);
			if (_check && value.Trim() == string.Empty)
				return _defaultDate;

			return DateTime.ParseExact(value, _format, null);
		}
		#endregion

		public DateTime ReadDate(string _format, DateTime _defaultDate)
		{
			try
			{
				return ReadDate(_format, _defaultDate, true);
			}
			catch
			{
				// By this point the cursor has already moved past the field unless Read itself
				// threw.
				return _defaultDate;
			}
		}

		public string Read(int _length)
		{
			// A failed bounds check leaves the cursor untouched. Otherwise the finally block
			// advances it after Substring has produced the result.
			if (position + _length > Length)
				throw new IndexOutOfRangeException();
			else
			{
				try
				{
					return text.Substring(position, _length);
				}
				finally
				{
					position += _length;
				}
			}
		}

		/// <summary>
		/// 1行分読み込む
		/// </summary>
		/// <returns></returns>
		public string ReadToSeparator(string _separator)
		{
			return ReadToSeparator(_separator, 1);
		}

		/// <summary>
		/// 1行分読み込む
		/// </summary>
		/// <returns></returns>
		public string ReadLine()
		{
			return ReadToSeparator(Environment.NewLine);
		}

		/// <summary>
		/// 改行時を結ぶ読む
		/// </summary>
		/// <param name="_count"></param>
		/// <returns></returns>
		public string ReadToSeparator(string _separator, int _count)
		{
			// Finds the _count-th separator and returns everything before it, dropping the last
			// separator but keeping earlier ones. For "a;b;c" with ";" and 2, the result is "a;b"
			// and position ends at 4. A missing separator throws and leaves the cursor unchanged,
			// except in a single newline search, which returns the rest of the text.
			int pos = position;
			for (int i = 0; i < _count; i++)
			{
				pos = text.IndexOf(_separator, pos);
				if (pos == -1)
				{
					// 改行がない場合は残りをすべてを返す
					if (_separator == Environment.NewLine && _count == 1)
					{
						try
						{
							return text.Substring(position);
						}
						finally
						{
							position = this.Length;
						}
					}
					else
						throw new IOException("Fin du texte");
				}

				pos += _separator.Length;
			}

			try
			{
				return text.Substring(position, pos - position - _separator.Length);
			}
			finally
			{
				position = pos;
			}
		}
	}
}
