/*
 * Carries filter values for a search over _AraPar_OrtakFatKasa's shared fields. It adds one
 * serialized flag, sadeceKapatilmaTarihliFaturalarinOdemeleri, and sets fatKasaTipi to the
 * enKasIslTipi.giren_Tolegden code by default. sluj_isSecebilirTerminali checks the current
 * terminal's izinler_Kasa permission. sluj_DescSeciliParlarin turns the active filters into a
 * multi-line localized summary from the base-class dates, gostYanl, type, and terminal, customer
 * and account lists.
 */
using Obnero.Ortak;

namespace Is3
{
    public class AraPar_Kasa : _AraPar_OrtakFatKasa
    {
        private bool _sadeceKapatilmaTarihliFaturalarinOdemeleri;

        [Newtonsoft.Json.JsonPropertyAttribute()]
        public bool sadeceKapatilmaTarihliFaturalarinOdemeleri
        {
            get { return _sadeceKapatilmaTarihliFaturalarinOdemeleri; }
            set
            {
                _sadeceKapatilmaTarihliFaturalarinOdemeleri = value;
                this.OnPropertyChanged("sadeceKapatilmaTarihliFaturalarinOdemeleri");
            }
        }

        public AraPar_Kasa() : base()
        {
            fatKasaTipi = YrdStrFormat.Degeri(Is3.Tipler.enKasIslTipi.giren_Tolegden);
            _sadeceKapatilmaTarihliFaturalarinOdemeleri = false;
        }



        /// <summary>
        /// True unless the current terminal's izin_SadeceKendineAitKasaIslemleriniAratabilir flag
        /// is set; it is read live on each call.
        /// </summary>
        public bool sluj_isSecebilirTerminali
        {
            get
            {
                return !Obnero.Ortak.OrtElz.terminalCur.izinler_Kasa.izin_SadeceKendineAitKasaIslemleriniAratabilir;
            }
        }
        public string sluj_DescSeciliParlarin
        {
            get
            {
                // The first three lines are always built: the date range as two bracketed
                // formatted dates joined by a spaced minus, then the gostYanl choice, then the
                // type; each later part starts a new line through Anx_NL.
                string str = Is3.Dil.klYazi.Anx_SPC(OrtElz.YILDIZ) +
                             Is3.Dil.klYazi.Anx_CLN(enYazilar.date_datesPlural_generally) +
                             Obnero.Ortak.OrtElz.inSqBrackets(Obnero.Ortak.UzantilarOrtak.FormatlaTarihi(this.tarihBas, false)) +
                             Obnero.Ortak.OrtElz.inProbel(Obnero.Ortak.OrtElz.MINUS) +
                             Obnero.Ortak.OrtElz.inSqBrackets(Obnero.Ortak.UzantilarOrtak.FormatlaTarihi(this.tarihSon, false));
                str = Is3.Dil.klYazi.Anx_NL(str) +
                      Is3.Dil.klYazi.Anx_SPC(OrtElz.YILDIZ) +
                      Obnero.Ortak.OrtElz.inSqBrackets(Is3.Dil.klYazi.fnFatKasaYanlisTipiAramaIcin2Str(this.gostYanl));
                str = Is3.Dil.klYazi.Anx_NL(str) +
                      Is3.Dil.klYazi.Anx_CLN(enYazilar.common_type_generally) +
                      Is3.Dil.klYazi.Anx_SPC(OrtElz.YILDIZ) +
                      Obnero.Ortak.OrtElz.inSqBrackets(Is3.Dil.klYazi.KasaIslTipi(this.fatKasaTipi, false));

                // The terminal line is added only when lstTerminal has elements; names are looked
                // up through Kesh and joined with a comma and a space.
                if (Uzantilar_String.isVarElemanBunda(this.lstTerminal))
                {
                    str = Is3.Dil.klYazi.Anx_NL(str)+
                    Is3.Dil.klYazi.Anx_CLN(enYazilar.common_userSingular) +
                          Is3.Dil.klYazi.Anx_SPC(OrtElz.YILDIZ) +
                          Obnero.Ortak.OrtElz.inSqBrackets(Is3.Islemler.Kesh.Get._iSlujAdiBirlesik<Is3.Islemler.Terminal>(this.lstTerminal, ", "));
                }
                string temp = Is3.Islemler.Kesh.Get._iSlujAdiBirlesik<Is3.Islemler.Kontragent>(this.lstMusteri_DEN, ", ");
                // Customer and account lines are skipped when the joined names equal BOSH, so with
                // no terminals and two such results the summary has only its three fixed lines.
                if (temp != Obnero.Ortak.OrtElz.BOSH)
                {
                    str = Is3.Dil.klYazi.Anx_NL(str) +
                          Is3.Dil.klYazi.Anx_CLN(enYazilar.common_customerSingular) +
                          Is3.Dil.klYazi.Anx_SPC(OrtElz.YILDIZ) +
                          Obnero.Ortak.OrtElz.inSqBrackets(temp);
                }
                temp = Is3.Islemler.Kesh.Get._iSlujAdiBirlesik<Is3.Islemler.Hesap>(this.lstHesap_DAN, ", ");
                if (temp != Obnero.Ortak.OrtElz.BOSH)
                {
                    str = Is3.Dil.klYazi.Anx_NL(str) +
                          Is3.Dil.klYazi.Anx_CLN(enYazilar.common_bookSingular) +
                          Is3.Dil.klYazi.Anx_SPC(OrtElz.YILDIZ) +
                          Obnero.Ortak.OrtElz.inSqBrackets(temp);
                }


                return str;
            }
        }
    }
}
