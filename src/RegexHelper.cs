/*
 * Runs one regex and keeps only capture group 1. A pattern with no group 1 also yields an empty
 * string.
 */
using System;
using System.Text.RegularExpressions;

namespace God
{
    public static class RegexHelper
    {
        //第一个匹配的第1组，没有匹配时返回空字符串
        public static string GetRegValue(string input, string pattern)
        {
            Match m = Regex.Match(input, pattern);
            return m.Success ? m.Groups[1].Value : string.Empty;
        }
    }
}
