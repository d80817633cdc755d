/*
 * Holds page settings in millimetres and works out how many copies of a vmKimlik-sized object fit
 * on a page. Every setter raises a property-changed notification, and only the JsonProperty
 * members are serialized. ValidatePageSettings checks that the printable area is large enough.
 * verGercekAyari returns a JSON deep copy with the orientation resolved and the fit counts filled
 * in, and leaves the original unchanged. _KacTaneSigiyor does the counting for each axis.
 */
using Avalonia.Media;
using Avalonia.Media.Imaging;
using Is3.Dil;
using Is3.Islemler;
using Is3.Kimlik;
using Is3.Tipler;
using Obnero.Ortak;
using Newtonsoft.Json;
using System;
using static Is3.enYazilar;

namespace Is3.VMler
{
    /// <summary>
    /// OptIn serialization writes only the JsonProperty members, so the fit counts and usable sizes
    /// below are never stored and are recomputed instead.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class vmKimlik_Ayr_Kagyz : _TemelObje
    {
        [JsonProperty()]
        public decimal mm_en { get { return _mm_en; } set { _mm_en = value; OnPropertyChanged("mm_en"); } }
        [JsonProperty()]
        public decimal mm_boy { get { return _mm_boy; } set { _mm_boy = value; OnPropertyChanged("mm_boy"); } }
        [JsonProperty()]
        public decimal mm_margin_left { get { return _mm_margin_left; } set { _mm_margin_left = value; OnPropertyChanged("mm_margin_left"); } }
        [JsonProperty()]
        public decimal mm_margin_top { get { return _mm_margin_top; } set { _mm_margin_top = value; OnPropertyChanged("mm_margin_top"); } }
        [JsonProperty()]
        public decimal mm_margin_right { get { return _mm_margin_right; } set { _mm_margin_right = value; OnPropertyChanged("mm_margin_right"); } }
        [JsonProperty()]
        public decimal mm_margin_bottom { get { return _mm_margin_bottom; } set { _mm_margin_bottom = value; OnPropertyChanged("mm_margin_bottom"); } }

        [JsonProperty()]
        public decimal mm_card_margin_right { get { return _mm_card_margin_right; } set { _mm_card_margin_right = value; OnPropertyChanged("mm_card_margin_right"); } }
        [JsonProperty()]
        public decimal mm_card_margin_bottom { get { return _mm_card_margin_bottom; } set { _mm_card_margin_bottom = value; OnPropertyChanged("mm_card_margin_bottom"); } }
        [JsonProperty()]
        public bool is_landscapePrinting { get { return _is_landscapePrinting; } set { _is_landscapePrinting = value; OnPropertyChanged("is_landscapePrinting"); } }
        [JsonProperty()]
        public bool is_rollpaper { get { return _is_rollpaper; } set { _is_rollpaper = value; OnPropertyChanged("is_rollpaper"); } }
        [JsonProperty()]
        public bool is_rotateObjectsBy90Degrees { get { return _is_rotateObjectsBy90Degrees; } set { _is_rotateObjectsBy90Degrees = value; OnPropertyChanged("is_rotateObjectsBy90Degrees"); } }
        /// <summary>
        /// A value outside 1 to 99 is dropped silently with no notification and the old value
        /// stays; when Newtonsoft fills a new instance, such a value leaves the constructor default
        /// of 1.
        /// </summary>
        [JsonProperty()]
        public int nusgaSany { get { return _nusgaSany; } set { if (value < 1 || value > 99) return; _nusgaSany = value; OnPropertyChanged("nusgaSany"); } }
        /// <summary>
        /// The same silent range check applies here for 0 to 99, with a constructor default of 0.
        /// </summary>
        [JsonProperty()]
        public int bastanBosBirakilsinKacTanesi { get { return _bastanBosBirakilsinKacTanesi; } set { if (value < 0 || value > 99) return; _bastanBosBirakilsinKacTanesi = value; OnPropertyChanged("bastanBosBirakilsinKacTanesi"); } }
        #region GUI ÇYZYLSYN SLUJLAR
        /// <summary>
        /// Only verGercekAyari sets these fit counts, and only on the copy it returns; on any other
        /// instance they stay 0.
        /// </summary>
        [JsonIgnore()]
        public int _sluj_sigiyor_enine { get; private set; }
        [JsonIgnore()]
        public int _sluj_sigiyor_boyuna { get; private set; }
        [JsonIgnore]
        public decimal _usable_width_mm => mm_en - mm_margin_right - mm_margin_left;
        [JsonIgnore]
        public decimal _usable_height_mm => mm_boy - mm_margin_top - mm_margin_bottom;
        #endregion ÇYZYLSYN SLUJLAR

        private decimal _mm_en;
        private decimal _mm_boy;
        private decimal _mm_margin_left;
        private decimal _mm_margin_top;
        private decimal _mm_margin_right;
        private decimal _mm_margin_bottom;
        private decimal _mm_card_margin_right;
        private decimal _mm_card_margin_bottom;
        private bool _is_landscapePrinting;
        private bool _is_rollpaper;
        private bool _is_rotateObjectsBy90Degrees;
        private int _nusgaSany;
        private int _bastanBosBirakilsinKacTanesi;

        /// <summary>
        /// The defaults describe a portrait 210 x 297 mm sheet with 2 mm page margins and 2 mm gaps
        /// between objects.
        /// </summary>
        public vmKimlik_Ayr_Kagyz() : base()
        {
            this.mm_boy = 297;
            this.mm_en = 210;
            this.mm_margin_left = 2;
            this.mm_margin_top = 2;
            this.mm_margin_right = 2;
            this.mm_margin_bottom = 2;
            this.mm_card_margin_right = 2;
            this.mm_card_margin_bottom = 2;

            this.is_landscapePrinting = false;
            this.is_rollpaper = false;
            this.is_rotateObjectsBy90Degrees = false;

            this.nusgaSany = 1;
            this.bastanBosBirakilsinKacTanesi = 0;
        }

        public static _IslemSonucu ValidatePageSettings(vmKimlik_Ayr_Kagyz bunun)
        {
            // Usable width must be more than 10 mm, so exactly 10 fails.
            if (bunun._usable_width_mm <= 10) return _IslemSonucu.fnCiktiHata(UI_Frm_Kimlik_capEtmekUcin_inineAzyndan10mmGalmaly);
            // The configured height is not checked for roll paper, because verGercekAyari replaces
            // that height.
            if (!bunun.is_rollpaper)
            {
                if (bunun._usable_height_mm <= 10) return _IslemSonucu.fnCiktiHata(UI_Frm_Kimlik_capEtmekUcin_boyunaAzyndan10mmGalmaly);
            }

            return _IslemSonucu.verOlumluCevap();
        }
        /// <summary>
        /// Callers must read the page size and the fit counts from the returned copy, not from this
        /// instance.
        /// </summary>
        public vmKimlik_Ayr_Kagyz verGercekAyari(vmKimlik _kimlik)
        {
            decimal secimlerEn = _kimlik.razmer_mm_en;
            decimal secimlerBoy = _kimlik.razmer_mm_boy;
            // Rotation swaps only the object size used for counting; the page values are not
            // rotated.
            if (this.is_rotateObjectsBy90Degrees)
            {
                secimlerEn = _kimlik.razmer_mm_boy;
                secimlerBoy = _kimlik.razmer_mm_en;
            }

            vmKimlik_Ayr_Kagyz _secili = HelperJson.DerinKopyaJson(this);
            // Roll paper always ends with landscape off, because only the sheet branch restores
            // the flag.
            _secili.is_landscapePrinting = false;
            if (!this.is_rollpaper)
            {
                // Normalizing to portrait first makes the landscape flag mean the same however
                // width and height were entered; for example, 297 x 210 becomes 210 x 297.
                if (this.mm_en > this.mm_boy) { _secili.mm_en = this.mm_boy; _secili.mm_boy = this.mm_en; }
                _secili.is_landscapePrinting = this.is_landscapePrinting;
                if (_secili.is_landscapePrinting)
                {
                    // A square sheet cannot be turned, so the flag is cleared; otherwise the sides
                    // swap back, for example from 210 x 297 to 297 x 210.
                    if (_secili.mm_boy == _secili.mm_en) _secili.is_landscapePrinting = false;
                    else { decimal brk = _secili.mm_en; _secili.mm_en = _secili.mm_boy; _secili.mm_boy = brk; }
                }
            }
            else
            {
                // The page becomes exactly one object tall plus the top and bottom margins, so the
                // usable height equals the object height and the vertical count comes out as 1.
                _secili.mm_boy = secimlerBoy + this.mm_margin_top + this.mm_margin_bottom;
            }
            _secili._sluj_sigiyor_enine = _KacTaneSigiyor(_secili._usable_width_mm, secimlerEn, _secili.mm_card_margin_right);
            _secili._sluj_sigiyor_boyuna = _KacTaneSigiyor(_secili._usable_height_mm, secimlerBoy, _secili.mm_card_margin_bottom);
            return _secili;
        }
        /// <summary>
        /// Counts objects of size biri in toplam, with a gap of marginBiri between them and none
        /// after the last. Example: toplam 206, biri 85.6 and gap 2 give ceil(206 / 87.6) = 3; then
        /// 3 * 87.6 - 2 = 260.8, which exceeds 206, so the result is 2.
        /// </summary>
        static int _KacTaneSigiyor(decimal toplam, decimal biri, decimal marginBiri)
        {
            if (toplam < biri) return 0;
            int snc = (int)Math.Ceiling(toplam / (biri + marginBiri));
            if (snc * (biri + marginBiri) - marginBiri > toplam) snc -= 1;
            // This floor covers a division that gives 0, for example when toplam and biri are both
            // 0.
            if (snc < 1) snc = 1;
            return snc;
        }

    }
}
