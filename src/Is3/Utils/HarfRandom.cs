/*
 * Builds short random strings by picking characters from a fixed alphabet with one shared Random
 * instance.
 */
using System;

namespace Is3.Utils
{
    public static class HarfRandom
    {
        private static Random _random = new Random();
        private static string _chars = "abcdefghijklmnopqrstuvwyxz0123456789";

        /// <summary>
        /// Zero gives an empty string; a negative count makes the array allocation throw.
        /// </summary>
        public static string verHarfleri(int kacTane = 2)
        {
            char[] sonuc = new char[kacTane];
            for (int i = 0; i < kacTane; i++)
            {
                sonuc[i] = _chars[_random.Next(_chars.Length)];
            }
            return new string(sonuc);
        }
    }
}
