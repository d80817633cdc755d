/*
 * Holds a barcode scanner's prefix and suffix, serialized only through their JsonProperty members,
 * and turns raw scanned text into a result by stripping those affixes. ParseBarkod reads the
 * active settings through ayrBu. Input ended by Enter is accepted even without affixes. Input
 * without Enter is accepted only when both affixes are defined and match.
 */
using Is3.Islemler;
using Obnero.Ortak;
using Newtonsoft.Json;
using System;

namespace Is3
{
    [JsonObject(MemberSerialization.OptIn)]
    public class BarkodOkuyucuAyari : _TemelObje
    {
        #region "DEĞERLER VE KEYLER"

        [JsonProperty]
        public string ekOn
        {
            get { return _ekOn; }
            // The value goes through SafeString before it is stored, and change notification
            // follows each assignment.
            set { _ekOn = value.SafeString(); OnPropertyChanged(); }
        }
        string _ekOn = OrtElz.BOSH;

        [JsonProperty]
        public string ekSon
        {
            get { return _ekSon; }
            set { _ekSon = value.SafeString(); OnPropertyChanged(); }
        }
        string _ekSon = OrtElz.BOSH;

        #endregion

        public BarkodOkuyucuAyari()
            : base()
        {
            _ekOn = OrtElz.BOSH;
            _ekSon = OrtElz.BOSH;
        }

        #region "PROP"

        /// <summary>
        /// This mirrors the non-Enter branch of ParseBarkod: that branch can yield a value only
        /// when both affixes differ from BOSH.
        /// </summary>
        public static bool IsEntersizParseYapilabilir
        {
            get
            {
                if (ayrBu.slujAyrBarkodOkuyucu.ekSon == OrtElz.BOSH || ayrBu.slujAyrBarkodOkuyucu.ekOn == OrtElz.BOSH) { return false; }

                return true;
            }
        }

        #endregion

        #region "TEMEL OBJE ORTAK"

        private static AyarUmum _ayrBu;
        /// <summary>
        /// Each access goes through Kesh, with _ayrBu passed by ref as the cached slot.
        /// </summary>
        public static AyarUmum ayrBu => Kesh.Get.FreshObjeTek<AyarUmum>(ref _ayrBu, OrtElz.IdSluj.Ayar);

        #endregion

        #region "PARSE"

        public static _IslemSonucu boshNetije { get; private set; }

        public static _IslemSonucu ParseBarkod(string girdi, bool sonundaEnterBasildi)
        {
            // One shared error result is created on first use and returned for every rejected
            // input.
            if (boshNetije == null) { boshNetije = _IslemSonucu.fnCiktiHata(OrtElz.BOSH); }

            string okunan = girdi.SafeString();

            if (okunan == OrtElz.BOSH) {  return boshNetije; }

            BarkodOkuyucuAyari ISM = ayrBu.slujAyrBarkodOkuyucu;

            if (sonundaEnterBasildi)
            {
                //Ön ve son ekleri  var ise kesip ona göre parse yapıyor
                if (((ISM.ekOn.Length + ISM.ekSon.Length) < okunan.Length) && okunan.StartsWith(ISM.ekOn) && okunan.EndsWith(ISM.ekSon))
                {
                    // Affixes are stripped only when both match and the input is longer than their
                    // combined length. With "[" and "]", "[123]" becomes "123", while "[]" or
                    // unmatched text passes through whole.
                    okunan = okunan.fnRemoveFrom_Beginning(ISM.ekOn);
                    okunan = okunan.fnRemoveFrom_End(ISM.ekSon);
                }

                if (okunan == OrtElz.BOSH) { return boshNetije; }

                return new _IslemSonucu(enIslemSonucu.Ortak_AllCorrect, okunan).fnSetTag(okunan);
            }
            else
            {
                //Prefix ve sonfix tanımı yapılmadıysa doğrudan parse edilmiş bulunmasın
                if ((ISM.ekOn == OrtElz.BOSH) || (ISM.ekSon == OrtElz.BOSH)) { return boshNetije; }

                //Ön veya Sonekleri tutmuyorsa parse edilmiş bulunmasın
                if (!okunan.StartsWith(ISM.ekOn) || !okunan.EndsWith(ISM.ekSon)) { return boshNetije; }

                // Both affixes were checked as present above.
                okunan = okunan.fnRemoveFrom_Beginning(ISM.ekOn);
                okunan = okunan.fnRemoveFrom_End(ISM.ekSon);

                if (okunan == OrtElz.BOSH) { return boshNetije; }
                return new _IslemSonucu(enIslemSonucu.Ortak_AllCorrect, okunan).fnSetTag(okunan);
            }
        }

        #endregion
    }
}
