/*
 * Extension turning any object into a long with Convert.ToInt64, so null gives 0.
 */
using System;

namespace Is3.Tipler
{
    public static class UzantilarTiplerin
    {
        public static long Degeri(this object? idBu)
        {
            return Convert.ToInt64(idBu);
        }
    }
}
