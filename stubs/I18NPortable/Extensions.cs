// Stand-in for I18NPortable's Translate extension: no package registry serves I18NPortable.
// "key".Translate(args) answers the text of the key in the loaded locale file, formatted with the
// arguments (string.Format), or the key itself when the locale file has no such key.
namespace I18NPortable
{
    public static class Extensions
    {
        /// <summary>The translated text of <paramref name="key"/>, formatted with <paramref name="args"/>; the key itself when unknown.</summary>
        public static string Translate(this string key, params object[] args)
        {
            return I18N.Current.Translate(key, args);
        }
    }
}
