/*
 * Holds the parameters of a report whose result object, sluj_Netije, is kept on the instance but
 * left out of the JSON. The options are the HarytGymmatySecenegi and book-order choices, an
 * optional date, Ambar and Depder selections, and a master switch with per-kind suspTx_ flags for
 * looking for suspicious transactions. The constructor sets these defaults and turns the master
 * switch off in the mobile app. Export is offered once sluj_Netije is set. fnIsHesaplanabilir
 * first checks permission on parAmbar, then refuses when Terminal reports a forbidden object.
 */
using Is3.Dil;
using Is3.Islemler;
using Is3.Tipler;
using Is3.Islemler.Raporlar;
using Obnero.Ortak;
using Newtonsoft.Json;
using System;
using System.Collections;

namespace Is3.VMler
{
    [JsonObject(MemberSerialization.OptIn)]
    public class vmRapor_TEK_Par_SonDurum : vmRapor_Base
    {
        [JsonProperty]
        public long HarytGymmatySecenegi { get; set; }

        [JsonProperty]
        public long SortBooksByOption { get; set; }
        
        /// <summary>
        /// Has no [JsonProperty], so under OptIn the computed result is never written to JSON with
        /// the parameters.
        /// </summary>
        _rprSonDurum _sluj_Netije;
        public _rprSonDurum sluj_Netije { get => _sluj_Netije; set { _sluj_Netije = value; OnPropertyChanged(nameof(sluj_Netije)); } }

        [JsonProperty]
        public _RprOptionalParameter<DateTime> parTarih { get; set; }

        [JsonProperty]
        public Bulunanlar<AraPar_Ambar> parAmbar { get; set; }

        [JsonProperty]
        public Bulunanlar<AraPar_Depder> parDepder { get; set; }

        bool _doLookForSuspiciousTxs = true;

        [JsonProperty]
        public bool doLookForSuspiciousTxs { get => _doLookForSuspiciousTxs; set { _doLookForSuspiciousTxs = value; OnPropertyChanged(nameof(doLookForSuspiciousTxs)); } }

        /// <summary>
        /// The first five suspTx_ flags default to true, and the six after them default to false.
        /// </summary>
        [JsonProperty]
        public bool suspTx_zarfDogru_amaRevi1denYuksesk { get; set; } = true;
        [JsonProperty]
        public bool suspTx_zarfYanlis_amaRevi2denYuksek { get; set; } = true;
        [JsonProperty]
        public bool suspTx_zarfStatusyNatanysh { get; set; } = true;
        [JsonProperty]
        public bool suspTx_natanyshCloudTypeOrDeleted { get; set; } = true;
        [JsonProperty]
        public bool suspTx_wakaRevi1denYuksek { get; set; } = true;

        [JsonProperty]
        public bool suspTx_zarfTarihVeUytgemeTarihDenkGelmeyen_dogruFat { get; set; }
        [JsonProperty]
        public bool suspTx_zarfTarihVeUytgemeTarihDenkGelmeyen_dogruKasa { get; set; }
        [JsonProperty]
        public bool suspTx_zarfTarihVeUytgemeTarihDenkGelmeyen_yanlisFat { get; set; }
        [JsonProperty]
        public bool suspTx_zarfTarihVeUytgemeTarihDenkGelmeyen_yanlisKasa { get; set; }
        [JsonProperty]
        public bool suspTx_zarfVar_dogru_eklesiYok { get; set; }
        [JsonProperty]
        public bool suspTx_zarfVar_yanlis_yanlisIsharetlesiYok { get; set; }

        public vmRapor_TEK_Par_SonDurum()
        {
            sluj_Netije = null;

            HarytGymmatySecenegi = enHarytGymmatlygy.EsasyCykysBahaGora.Degeri();
            SortBooksByOption = enDepderTertibi.AsIs.Degeri();
            parTarih = fnVer_Par_TarihIcin();

            // On mobile only the master switch starts off; the per-kind suspTx_ flags keep their
            // defaults.
            if (OrtElz.isMobileApp)
                doLookForSuspiciousTxs = false;
        }

        public override bool IsExportIcinBilgiVar(IList lcv)
        {
            // Export is possible only after a result has been assigned; the list argument is not
            // consulted.
            return sluj_Netije != null;
        }

        public override _IslemSonucu fnIsHesaplanabilir()
        {
            _IslemSonucu izinYoksa = IsVarIzin(neAraniyor.Depo, parAmbar, true);
            if (izinYoksa.IsFailure)
                return izinYoksa;

            // Checked after the permission check, so a permission failure is reported first.
            if (Terminal.sluj_isVarBunaYasakObje)
                return _IslemSonucu.fnCiktiHata(enYazilar.UI_Rpr_SimdikiDurum_yasakUrunDepoHesapMustVarsaHesaplanamiyorSonDurum);

            return _IslemSonucu.verOlumluCevap();
        }
    }
}
