using System;
using System.Collections.Generic;

namespace WelraVo.Data.Comparer
{
    /// <summary>
    /// Natural-order comparer: runs of digits compare by numeric value, so "T2" sorts before "T10",
    /// not after it as in plain string order.
    /// </summary>
    public class AlphanumComparatorFast : System.Collections.Generic.IComparer<string>
    {
        public int Compare(string  x, string  y)
        {
            string s1 = x;
            // A null on either side compares as equal to anything.
            if (s1 == null)
            {
                return 0;
            }
            string s2 = y;
            if (s2 == null)
            {
                return 0;
            }

            int len1 = s1.Length;
            int len2 = s2.Length;
            int marker1 = 0;
            int marker2 = 0;

            // Walk through two the strings with two markers.
            while (marker1 < len1 && marker2 < len2)
            {
                char ch1 = s1[marker1];
                char ch2 = s2[marker2];

                // Some buffers we can build up characters in for each chunk.
                char[] space1 = new char[len1];
                // Buffers are sized to the whole string because one chunk can span all of it.
                int loc1 = 0;
                char[] space2 = new char[len2];
                int loc2 = 0;

                // Walk through all following characters that are digits or
                // characters in BOTH strings starting at the appropriate marker.
                // Collect char arrays.
                do
                {
                    space1[loc1++] = ch1;
                    marker1++;

                    if (marker1 < len1)
                    {
                        ch1 = s1[marker1];
                    }
                    else
                    {
                        break;
                    }
                } while (char.IsDigit(ch1) == char.IsDigit(space1[0]));

                do
                {
                    space2[loc2++] = ch2;
                    marker2++;

                    if (marker2 < len2)
                    {
                        ch2 = s2[marker2];
                    }
                    else
                    {
                        break;
                    }
                } while (char.IsDigit(ch2) == char.IsDigit(space2[0]));

                // If we have collected numbers, compare them numerically.
                // Otherwise, if we have strings, compare them alphabetically.
                string str1 = new string(space1);
                string str2 = new string(space2);

                int result;

                // Numeric comparison needs both chunks to start with a digit; a digit run against
                // text compares as strings.
                if (char.IsDigit(space1[0]) && char.IsDigit(space2[0]))
                {
                    int thisNumericChunk = int.Parse(str1);
                    int thatNumericChunk = int.Parse(str2);
                    result = thisNumericChunk.CompareTo(thatNumericChunk);
                }
                else
                {
                    // string.CompareTo is culture-sensitive, not ordinal.
                    result = str1.CompareTo(str2);
                }

                if (result != 0)
                {
                    return result;
                }
            }
            // If one string runs out while all chunks are equal, the shorter sorts first: "x01" vs
            // "x1" ties on 1 = 1, then 3 − 2 = 1 puts "x01" after.
            return len1 - len2;
        }
    }
}
