/*
 * Joins the items with the delimiter between them, so [a, b] with ";" gives a;b.
 */
using System;

namespace UtilityClassLibrary
{
    public class StringUtils
    {
        public static string Format(string[] items, string delim)
        {
            return String.Join(delim, items);
        }
    }
}
