/*
 * Parameters for a report over one Depder selection and an optional date range. The range is
 * created by fnVer_Par_TarihIcin at construction, and fnIsHesaplanabilir checks permission on
 * parDepder.
 */
using Is3.Islemler;
using Is3.Islemler.Raporlar;
using Obnero.Ortak;
using Newtonsoft.Json;

namespace Is3.VMler
{
    public class vmRapor_TEK_Par_Para_1DepderinHereketleri : vmRapor_Base
    {
        [JsonProperty]
        public _RprOptionalParameter<System.DateTime> par_TarihlerBasSon { get; set; }

        Bulunanlar<AraPar_Depder> _parDepder;
        public Bulunanlar<AraPar_Depder> parDepder { get => _parDepder; set { _parDepder = value; OnPropertyChanged(nameof(parDepder)); } }

        public vmRapor_TEK_Par_Para_1DepderinHereketleri()
        {
            par_TarihlerBasSon = fnVer_Par_TarihIcin();
        }

        public override _IslemSonucu fnIsHesaplanabilir()
        {
            // Passes true as the third IsVarIzin argument, as the SonDurum check on parAmbar does;
            // a failing result is returned unchanged.
            _IslemSonucu izinYoksa = IsVarIzin(neAraniyor.Hesap, parDepder, true);
            if (izinYoksa.IsFailure)
                return izinYoksa;

            return _IslemSonucu.verOlumluCevap();
        }
    }
}
