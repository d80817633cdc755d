/*
 * _Fatura_IslemSonucu extends the operation result with invoice-specific failure details: the
 * failing invoice, lists of failing Urun and Must ids, and a string-to-decimal map. The
 * two-argument constructor passes its arguments to fnSetNetijani. Each fnSet_ method assigns one
 * member and returns the same instance, so the details can be chained onto a new result.
 */
using System.Collections.Generic;
using Is3.Islemler;
using Is3;
using Is3.Dil;
using Ord = Obnero.Ortak.OrtElz;
using d = System.Diagnostics.Debug;
using Is3.Desc;
using Flurl.Util;

namespace Obnero.Ortak
{
    public class _Fatura_IslemSonucu : _IslemSonucu
    { 
        public bool isYetersizUrunSayisi { get; set; }
        public Fatura FatHatali { get; set; }
        public List<string> lstHataliUrunler { get; set; }
        public List<string> lstHataliMustler { get; set; }

        public Dictionary<string, decimal> dicGerekliDepodakiYetmedikHarytlar { get; set; }

        public _Fatura_IslemSonucu()
        {
        }
        public _Fatura_IslemSonucu(enIslemSonucu hata, string mesaj)
        {
            this.fnSetNetijani(hata, mesaj);
        }

        public _Fatura_IslemSonucu fnSet_ZrfIslemindeHataliFatura (Fatura yeniDeger)
        {
            // Stores whatever DerinKopyaJson returns, then nulls its lstKalems, so the stored
            // invoice carries no line items.
            this.FatHatali = yeniDeger.DerinKopyaJson();
            this.FatHatali.lstKalems = null;

            return this;
        }

        public _Fatura_IslemSonucu fnSet_HataliUrunleri(List<string> hataliUrunler)
        {
            this.lstHataliUrunler = hataliUrunler;

            return this;
        }

        public _Fatura_IslemSonucu fnSet_HataliMustler(List<string> hataliUrunler)
        {
            this.lstHataliMustler = hataliUrunler;

            return this;
        }

        /// <summary>
        /// This flag can only be switched on through this method; nothing here resets it to false.
        /// </summary>
        public _Fatura_IslemSonucu fnSet_IsYetersizUrunSayisi ()
        {
            this.isYetersizUrunSayisi = true;

            return this;
        }

        public _Fatura_IslemSonucu fnSet_dicGerekliDepodakiYetmedikHarytlar (Dictionary<string, decimal> yeniDeger)
        {
            this.dicGerekliDepodakiYetmedikHarytlar = yeniDeger;

            return this;
        }
    }// public class _Fatura_IslemSonucu : _IslemSonucu        
}
