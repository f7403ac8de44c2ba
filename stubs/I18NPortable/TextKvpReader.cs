// Stand-in for I18NPortable's Readers.TextKvpReader: no package registry serves I18NPortable.
// Reads "key = value" lines: the key is the text before the first '=', the value the text after
// it, both trimmed. Blank lines, lines starting with '#' and lines without '=' are skipped; a later
// line wins over an earlier one with the same key. In a value, \n stands for a line break and \\
// for a backslash.
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace I18NPortable.Readers
{
    public class TextKvpReader : ILocaleReader
    {
        public Dictionary<string, string> Read(Stream stream)
        {
            var result = new Dictionary<string, string>();
            if (stream == null)
                return result;
            using (var reader = new StreamReader(stream, Encoding.UTF8, true, 1024, leaveOpen: true))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    var trimmed = line.Trim();
                    if (trimmed.Length == 0 || trimmed.StartsWith("#"))
                        continue;
                    int equals = trimmed.IndexOf('=');
                    if (equals <= 0)
                        continue;
                    var key = trimmed.Substring(0, equals).Trim();
                    if (key.Length == 0)
                        continue;
                    result[key] = Unescape(trimmed.Substring(equals + 1).Trim());
                }
            }
            return result;
        }

        static string Unescape(string value)
        {
            if (value.IndexOf('\\') < 0)
                return value;
            var sb = new StringBuilder(value.Length);
            for (int i = 0; i < value.Length; i++)
            {
                char c = value[i];
                if (c == '\\' && i + 1 < value.Length)
                {
                    char next = value[i + 1];
                    if (next == 'n') { sb.Append('\n'); i++; continue; }
                    if (next == '\\') { sb.Append('\\'); i++; continue; }
                }
                sb.Append(c);
            }
            return sb.ToString();
        }
    }
}
