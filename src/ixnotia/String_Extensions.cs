/*
 * IsFalse is true for null or empty text. CutBy splits on the whole separator and keeps empty
 * pieces, so "a,,b" gives three parts.
 */
namespace ixnotia.Util
{
    using System;

    public static class String_Extensions
    {
        public static bool IsFalse(this string strValue)
        {
            return string.IsNullOrEmpty(strValue);
        }

        public static string[] CutBy(this string strValue, string strSep)
        {
            return strValue.Split(new string[] { strSep }, StringSplitOptions.None);
        }
    }
}
