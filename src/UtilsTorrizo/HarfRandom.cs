/*
 * Builds short random strings from a fixed set of lowercase letters and digits, using one shared
 * Random instance. forThisRun is five characters, set once when the class is first used and
 * unchanged afterwards.
 */
using System;

namespace UtilsTorrizo
{
    public static class HarfRandom
    {
        private static Random _random = new Random();
        private static string _chars = "abcdefghijklmnopqrstuvwyxz0123456789";

        public static string forThisRun { get; } = verHarfleri(5);

        public static string verHarfleri(int kacTane = 2)
        {
            var buHarfler = new char[kacTane];

            for (int bir = 0; bir < kacTane; bir++)
            {
                buHarfler[bir] = _chars[_random.Next(_chars.Length)];
            }

            return new String(buHarfler);
        }
    }
}
