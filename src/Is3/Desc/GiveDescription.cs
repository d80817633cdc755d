/*
 * Static entry points that build descriptor objects for command, invoice and cash-transaction
 * types, plus an inverter for enEtki effects.
 */
using Is3.Dil;
using Is3.Islemler;
using Is3.Tipler;
using static Obnero.Ortak.Uzantilar_String;

namespace Is3.Desc
{
    public static class GiveDescription
    {
        public static descKomutTipi KomutIslet(enKomutIslet hangiTip) => new descKomutTipi(hangiTip);


        public static descFatura fnDescFat(this enFatTipi hangiTip) => new descFatura(hangiTip);
        /// <summary>
        /// Casts the stored long straight to the enum and delegates, so a number with no matching
        /// member is passed on unchanged.
        /// </summary>
        public static descFatura fnDescFat(this long hangiTip) => fnDescFat((enFatTipi)hangiTip);


        public static descKasaIslemi fnDescKasa(this enKasIslTipi hangiTip) => new descKasaIslemi(hangiTip);
        public static descKasaIslemi fnDescKasa(this long hangiTip) => fnDescKasa((enKasIslTipi)hangiTip);

        /// <summary>
        /// Swaps Add and Subtract; every other value, NoChange included, yields NoChange.
        /// </summary>
        public static enEtki fnVerTersini(this enEtki tipEtkinin)
        {
            if (tipEtkinin == enEtki.Add)
                return enEtki.Subtract;
            if (tipEtkinin == enEtki.Subtract)
                return enEtki.Add;
            return enEtki.NoChange;
        }
    }
}
