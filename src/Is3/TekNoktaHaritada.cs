/*
 * Wraps one GPS location as a map point for a grid or map view. Each point is built from a Fatura
 * or from a Waka whose JSON holds the location. Both factories fill obj, Name, ByWhom_TheName and
 * TarihWhen, then call processAfterOlusturma, which appends the time to InfoExtended and builds
 * InfoForLabel. Whether InfoForLabel also shows the GPS timestamp depends on IsVarZamanFarki,
 * which compares TarihWhen with the GPS timestamp. Name, InfoExtended, isVisible and ColorOfPoint
 * raise change notifications; the other properties do not.
 */
using System;
using System.Collections.Generic;
using Is3.Islemler;
using Obnero.Ortak;

namespace Is3
{
    /// <summary>
    /// gösterim projesindeki AgentMap2_DataContext nin gösterdiği şey
    /// Elas Toplayıcısı Pozisyonları ney eklerken ben burdaki yenisini ekliyorum.
    /// Grid ile uyumlu (yoksa ,grid de görülmez)
    /// ------------------------
    /// Haritada bazı noktları işaretlemek için kullan. INCP den
    /// ------------------------
    /// </summary>
    public class TekNoktaHaritada : _TemelObje
    {
        #region JsondaGelen
        public Waka waka { get; set; }
        public Fatura GaralamaFaktura { get; set; }

        #endregion


        #region typed
        /// <summary>
        /// Location backing Longitude, Latitude, IsVarZamanFarki and ToGostermekIcinInfo; the
        /// coordinate properties and the info text read it without a null check.
        /// </summary>
        public GpsLocationObnero obj { get; set; }

        public double Longitude
        {
            get
            {
                return obj.Longitude;
            }
        }

        public double Latitude
        {
            get
            {
                return obj.Latitude;
            }
        }

      

        private string _Name = OrtElz.BOSH;
        public string Name
        {
            // The setter raises OnPropertyChanged so bound views refresh the point's name.
            get { return _Name; }
            set
            {
                _Name = value;
                OnPropertyChanged("Name");
            }
        }

        private string _InfoExtended = OrtElz.BOSH;
        public string InfoExtended
        {
            get { return _InfoExtended; }
            set
            {
                _InfoExtended = value;
                OnPropertyChanged("InfoExtended");
            }
        }

        private bool _isVisible = true;
        public bool isVisible
        {
            get { return _isVisible; }
            set
            {
                _isVisible = value;
                OnPropertyChanged("isVisible");
            }
        }

        private string _ColorOfPoint = OrtElz.renk_kirmizi;
        public string ColorOfPoint
        {
            get { return _ColorOfPoint; }
            set
            {
                _ColorOfPoint = value;
                OnPropertyChanged(nameof(ColorOfPoint));
            }
        }

        /// <summary>
        /// küçük harici yazılar
        /// </summary>
        public string ByWhom_TheName { get; set; }

        /// <summary>
        /// noktalama tarihi <br/>
        /// Önceden GetStampAs... diye bir metod ile tutulculuyordu, ama çok tehlikiliuydu.
        /// </summary>
        public DateTime TarihWhen { get; set; }

        /// <summary>
        /// Label'da falan mına pek pek gösterilecek
        /// </summary>
        public string InfoForLabel { get; set; }

        /// <summary>
        /// Sets the strings to OrtElz.BOSH so the label builders never concatenate null, and sets
        /// TarihWhen to the OrtElz.yaramlylykTarihYok value.
        /// </summary>
        public TekNoktaHaritada()
        {
            ByWhom_TheName = OrtElz.BOSH;
            InfoForLabel = OrtElz.BOSH;
            TarihWhen = OrtElz.yaramlylykTarihYok;
        }

        public bool IsVarZamanFarki
        {
            get
            {
                // A point with no location reports no difference instead of throwing.
                if (obj == null) return false;

                // The GPS timestamp is taken in UTC and TarihWhen is converted to UTC as well, so
                // the two are in the same time base for the five-minute rule to mean anything.
                // For example, 10:00 against 10:07 gives 7 minutes and returns true.
                double _TimeDif = Math.Abs(((TarihWhen.ToUniversalTime() - obj.Timestamp.UtcDateTime).TotalMinutes));

                // The check is strict and uses the absolute value, so a gap of exactly 5 minutes
                // gives false whichever time is earlier.
                return _TimeDif > 5;
            }
        }

        public string ToGostermekIcinInfo()
        {
            // Builds one line per field: user, change date, GPS timestamp, longitude and latitude.
            // obj must be set.
            return Dil.klYazi.Anx_CLN(enYazilar.common_userSingular)
                   + Dil.klYazi.Anx_NL(ByWhom_TheName)
                   + Dil.klYazi.Anx_NL(Dil.klYazi.Anx(Dil.klYazi.Anx_CLN(enYazilar.uytgeme_tarih), TarihWhen))

                   + Dil.klYazi.Anx_NL(Dil.klYazi.Anx(Dil.klYazi.Anx_CLN(enYazilar.other_imherenow_gpsTimestamp), obj.Timestamp))

                   + Dil.klYazi.Anx_NL(Dil.klYazi.Anx(Dil.klYazi.Anx_CLN(enYazilar.UI_Frm_Agent_gps_longitude), obj.Longitude))

                   + Dil.klYazi.Anx_NL(Dil.klYazi.Anx(Dil.klYazi.Anx_CLN(enYazilar.UI_Frm_Agent_gps_latitude), obj.Latitude));
        }

        #endregion

        #region STATIC_METODLAR
        public static TekNoktaHaritada fromGaralamFaktura(Fatura bundan)
        {
            TekNoktaHaritada _Dondurulecek = new TekNoktaHaritada();

            _Dondurulecek.GaralamaFaktura = bundan;
            _Dondurulecek.obj = bundan.GpsLocation;
            // Name is the account name looked up in the cache by id_defter, followed by the
            // distance text in square brackets.
            _Dondurulecek.Name = Dil.klYazi.Anx_SPC(Islemler.Kesh.Get._iSlujAdi<Hesap>(bundan.id_defter)) + OrtElz.inSqBrackets(Dil.klYazi.Anx_CLN(enYazilar.gps_distanceInMeters) + bundan.slujLocation_distanceDiffInMeters_str);
            _Dondurulecek.InfoExtended = _Dondurulecek.Name;
            _Dondurulecek.ByWhom_TheName = bundan.slujLocation_explanation;

            // The point's colour comes from the Fatura's distance-based background colour.
            _Dondurulecek.ColorOfPoint = bundan.slujLocation_distanceDiffInMeters_fonRengi;

            // DraftCreationDate is used when it has a value; otherwise the Fatura's Tarihi is
            // used.
            if (!bundan.DraftCreationDate.HasValue)
            {
                _Dondurulecek.TarihWhen = bundan.Tarihi;
            }
            else
            {
                _Dondurulecek.TarihWhen = bundan.DraftCreationDate.Value;
            }

            // A Fatura without a location gets the location from _verForTest(0, 0), so later
            // readers of obj do not meet null.
            if (_Dondurulecek.obj == null) _Dondurulecek.obj = GpsLocationObnero._verForTest(0, 0);

            // Runs last because it reads TarihWhen, Name, ByWhom_TheName and obj, which are set
            // above.
            processAfterOlusturma(_Dondurulecek);

            return _Dondurulecek;
        }

        /// <summary>
        /// Uzaktan görsel yönetim içim.
        /// </summary>
        public static TekNoktaHaritada fromWaka(Waka bundan)
        {
            TekNoktaHaritada _Dondurulecek = new TekNoktaHaritada();

            _Dondurulecek.waka = bundan;

            _Dondurulecek.obj = HelperJson.Deserialize<GpsLocationObnero>(_Dondurulecek.waka.obje_after, true);

            // If the JSON does not yield a location, the method returns null and sets nothing
            // else, so callers must check for null.
            if (_Dondurulecek.obj == null) return null;

            _Dondurulecek.Name = bundan.sluj_uytgeme_terminal;
            _Dondurulecek.InfoExtended = _Dondurulecek.Name;
            _Dondurulecek.ByWhom_TheName = bundan.sluj_uytgeme_terminal;
            _Dondurulecek.TarihWhen = bundan.uytgeme_tarih.DateTime;

            processAfterOlusturma(_Dondurulecek);

            return _Dondurulecek;
        }


        static void processAfterOlusturma(TekNoktaHaritada bunu)
        {
            // Whole-day offset of TarihWhen from today: 0 for today, -1 for yesterday, and any
            // other value (older or future) for everything else.
            int xSalimsofyuTarihIcinDif = (int)(bunu.TarihWhen.Date - DateTime.Today).TotalDays;
            if (xSalimsofyuTarihIcinDif == 0)
            {
                bunu.InfoExtended += OrtElz.PROBEL + UzantilarOrtak.FormatlaSaati(bunu.TarihWhen, false);
            }
            else if (xSalimsofyuTarihIcinDif == -1)
            {
                // For a date one day back, the enYazilar.tarih_between_duyn text is placed before
                // the time.
                bunu.InfoExtended += OrtElz.PROBEL + Dil.klYazi.Anx_CLN(enYazilar.tarih_between_duyn) + UzantilarOrtak.FormatlaSaati(bunu.TarihWhen, false);
            }
            else
            {
                // For any other day, for example two days ago (offset -2), the full date and time
                // are appended.
                bunu.InfoExtended += OrtElz.PROBEL + bunu.TarihWhen.ToString();
            }

            // When the GPS time is more than 5 minutes from TarihWhen, the label shows both times
            // on separate lines; otherwise it shows only TarihWhen.
            if (bunu.IsVarZamanFarki)
            {
                //Şimdilik, Serverdaki HesapAslıdaki waka_TmpLastAgentGpsInfo alanına basılıyor. Ama.. başka bir şey de verilebilirmiş gibi yani, özgür..

                bunu.InfoForLabel = Dil.klYazi.Anx_NL(bunu.Name) + Dil.klYazi.Anx_NL(bunu.ByWhom_TheName) + Dil.klYazi.Anx_NL(Dil.klYazi.Anx(Dil.klYazi.Anx_CLN(enYazilar.date_dateOfEvent_generally), bunu.TarihWhen)) + Dil.klYazi.Anx(Dil.klYazi.Anx_CLN(enYazilar.other_imherenow_gpsTimestamp), bunu.obj.Timestamp);
            }
            else
            {

                bunu.InfoForLabel = Dil.klYazi.Anx_NL(bunu.Name) + Dil.klYazi.Anx(Dil.klYazi.Anx_NL(bunu.ByWhom_TheName), bunu.TarihWhen);
            }
        }

        public static TekNoktaHaritada _verForTest(int sayac, double carpanForFark = 0.005)
        {
            // Builds a Waka in memory with type imherenow and the current time.
            Waka _xWakaHayali = new Waka() { olay_tipi = YrdStrFormat.Degeri(Tipler.enWakaTipi.imherenow), uytgeme_tarih = DateTime.Now };

            List<Terminal> _LST = Kesh.Core.ver_LST_yi<Terminal>();

            int basaBak1 = 4;
            // Maps sayac to an index from 0 to 3; for example, 4 gives 3, 8 gives 0 and 9 gives 1.
            // The cached Terminal list must hold at least four entries.
            int boyle = Math.Abs(sayac);
            if (boyle > basaBak1)
            {
                boyle %= basaBak1;
            }
            if (boyle == basaBak1) boyle--;

            _xWakaHayali.uytgeme_terminal = _LST[boyle].Id;

            // Not passed through processAfterOlusturma, so Name, InfoExtended and InfoForLabel
            // keep their constructor defaults.
            return new TekNoktaHaritada() { waka = _xWakaHayali, obj = GpsLocationObnero._verForTest(sayac, carpanForFark) };
        }

        #endregion
    }


}
