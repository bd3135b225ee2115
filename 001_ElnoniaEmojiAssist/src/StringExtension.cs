using System.Collections.Generic;

namespace Elnonia.EmojiAssist
{
    public static class StringExtension
    {
        /// <summary>
        /// The string's Unicode code points; a surrogate pair gives one code point, and a null
        /// string gives none.
        /// </summary>
        public static IEnumerable<int> AsCodePoints(this string s)
        {
            if (s == null)
                yield break;
            for (int i = 0; i < s.Length; ++i)
            {
                yield return char.ConvertToUtf32(s, i);
                if (char.IsHighSurrogate(s[i]))
                    ++i;
            }
        }
    }
}
