/*
 * Sequence and string helpers: Each and ForEach run an action on every element in order, Join
 * concatenates strings with a separator, and EscapeICalText prepares text for an iCalendar TEXT
 * value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Altelor.Core.Functions
{
    public static class EnumerableExtensions
    {
        [System.Diagnostics.DebuggerStepThrough]
        public static void Each<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (var item in source)
                action(item);
        }

        public static string EscapeICalText(this string value)
        {
            if (value == null)
                return null;

            // Removes every character outside printable ASCII (space to '~') except '\n', so tabs,
            // carriage returns and accented letters are dropped.
            value = Regex.Replace(value, "[^\\u0020-\\u007E\\n]", string.Empty);

            value = value.Replace(Environment.NewLine, "\n");

            var stringBuilder = new System.Text.StringBuilder();
            // Backslash, semicolon and comma get a backslash prefix and each newline becomes the
            // two characters \n: "a,b;c", a newline and "d" become a\,b\;c\nd.
            foreach (var character in value)
                if (character == '\\' || character == ';' || character == ',')
                {
                    stringBuilder.Append("\\");
                    stringBuilder.Append(character);
                }
                else if (character == '\n')
                {
                    stringBuilder.Append("\\n");
                }
                else
                {
                    stringBuilder.Append(character);
                }

            return stringBuilder.ToString();
        }

        [System.Diagnostics.DebuggerStepThrough]
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (var element in source)
                action(element);
        }

        public static string Join(this IEnumerable<string> enumerableObject, string separator)
        {
            return string.Join(separator, enumerableObject.ToArray());
        }
    }
}
