/*
 * Adds a string Replace overload that matches using a caller-chosen StringComparison, copying the
 * text between matches and the replacement into a StringBuilder.
 */
using System;
using System.Linq;
using System.Text;

namespace Garranix.Tools
{
    static class Extentions
    {
        public static string Replace(this string str, string oldValue, string newValue, StringComparison comparison)
        {
            // A null or empty pattern returns the input unchanged; an empty one would otherwise be
            // found at the same index forever.
            if (string.IsNullOrEmpty(oldValue))
                return str;

            StringBuilder sb = new StringBuilder();

            int previousIndex = 0;
            int index = str.IndexOf(oldValue, comparison);
            while (index != -1)
            {
                sb.Append(str.Substring(previousIndex, index - previousIndex));
                sb.Append(newValue);
                // Searching resumes after the match, so matches never overlap.
                index += oldValue.Length;

                previousIndex = index;
                index = str.IndexOf(oldValue, index, comparison);
            }
            sb.Append(str.Substring(previousIndex));

            return sb.ToString();
        }
    }
}
