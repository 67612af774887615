/*
 * Parses text into enum T ignoring case; null gives default(T), and an unknown name makes
 * Enum.Parse throw.
 */
using System;

namespace WelraVo.Data.Model
{
    public static class StringExtensions
    {
        public static T ParseEnum<T>(this string value)
        {
            if (value == null)
                return default(T);
            else
                return (T)Enum.Parse(typeof(T), value, true);
        }
    }
}
