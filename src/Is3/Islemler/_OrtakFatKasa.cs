using Flurl;
using Obnero.Ortak;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SQLite;
using System;

namespace Is3.Islemler
{
    /// <summary>
    /// Opt-in JSON: only members marked JsonProperty are serialized, so Tag1 to Tag5 and the file
    /// attachment column exist only in SQLite.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn), OptInSerialize]
    public class _OrtakFatKasa : _TemelObje_02_Id
    {
        [JsonProperty, SQLite.PrimaryKey, SQLite.AutoIncrement]
        public long OtomatikId { get; set; }

        [JsonProperty, SQLite.Column, SQLite.Indexed, _attrib_ObjeParcasi(Tipler._enParca_Objenin.fatkasa_tarihi, enYazilar.date_dateOfEvent_generally, true, true)]
        public DateTime Tarihi
        {
            get { return _Tarihi; }
            set { _Tarihi = value; OnPropertyChanged("Tarihi"); }
        }
        DateTime _Tarihi;

        /// <summary>
        /// Set by OkuFromZarf to the id of the source envelope, and stays null for records not
        /// built from one.
        /// </summary>
        [JsonProperty("sluj_babaZarfId"), SQLite.Column, SQLite.Indexed]
        public string sluj_babaZarfId { get; set; }

        [JsonProperty("sluj_hangiTerminaldenYapildi"), SQLite.Column, SQLite.Indexed, _attrib_ObjeParcasi(Tipler._enParca_Objenin.fatkasa_yln_terminal, enYazilar.common_userSingular, true, false)]
        public string hangiTerminaldenYapildi { get; set; }

        /// <summary>
        /// Held as a long status code, not a bool; OkuFromZarf copies the envelope's active status
        /// into it.
        /// </summary>
        [JsonProperty("sluj_isYanlis"), SQLite.Column, SQLite.Indexed, _attrib_ObjeParcasi(Tipler._enParca_Objenin.fatkasa_is_yanlis, enYazilar.common_qstIsVoidedTransactionTitle, true, false)]
        public long isYanlis { get; set; }

        [JsonProperty("sluj_ylnBellik"), SQLite.Column, _attrib_ObjeParcasi(Tipler._enParca_Objenin.fatkasa_yln_bellik, enYazilar.UI_Frm_FatKasa_BellikYanlisIse, true, true)]
        public string ylnBellik { get; set; }

        [JsonProperty, SQLite.Column]
        public DateTime ylnTarihi { get; set; }

        [JsonProperty, SQLite.Column]
        public string yln_isci { get; set; }

        [JsonProperty, SQLite.Column]
        public string yln_terminal { get; set; }

        [JsonProperty, SQLite.Column, SQLite.Indexed]
        public string aishTag
        {
            get { return _aishTag; }
            set { _aishTag = value; OnPropertyChanged("aishTag"); }
        }
        string _aishTag;

        [JsonProperty, SQLite.Column]
        public long autoChekPrintSayisi { get; set; }

        [JsonProperty]
        public GpsLocationObnero GpsLocation { get; set; }

        [JsonProperty, SQLite.Column]
        public DateTime? DraftCreationDate{ get; set;  }


        /// <summary>
        /// This is a type name created by a human sitting in front of a machine. Storage location may sometimes change.
        /// 
        /// For example:
        /// 
        ///     durum_idarev.HT_satis
        ///     durum_idarev.HT_seneati
        ///     HT_kartgibi
        /// 
        ///     durum_idarev.odeme_odeme
        ///     durum_idarev.odeme_alis
        ///     
        ///     durum_idarev.mustcek_girissatiscekVencekKart
        ///     durum_idarev.mustcek_girissatiscekVbank
        ///     durum_idarev.mustcek_cikssatiscekVceler
        ///     
        /// </summary>
        [JsonProperty, SQLite.Column, SQLite.Indexed]
        public string subType
        {
            get { return _subType; }
            set { _subType = value; OnPropertyChanged("subType"); }
        } string _subType;

        [JsonProperty, SQLite.Column, SQLite.Indexed]
        public DateTime? lastDateToCloseThisTransaction
        {
            get { return _lastDateToCloseThisTransaction; }
            set { _lastDateToCloseThisTransaction = value; OnPropertyChanged("lastDateToCloseThisTransaction"); }
        } DateTime? _lastDateToCloseThisTransaction;

        /// <summary>
        /// Simply use codes of your choice like static_transfer.statictransfer.carcontract
        /// Since they are indexed it will be easy to find them.
        /// </summary>
        [JsonProperty, SQLite.Column, SQLite.Indexed]
        public string specialCode { get; set; }


        /// <summary>
        /// In many places we use the .Tarihi property, supposedly the happening date.
        /// However, only due dated transactions, as in ODTU, are expected to close at some date.
        /// When it is the case, we should record when this entry is amended to the balance.
        /// 
        /// Also, this prop should not be changed without thinking about ODTU.
        /// </summary>
        [SQLite.Column, SQLite.Indexed]
        [JsonProperty]
        public DateTime sluj_effectiveDate { get; set; }


        /// <summary>In some cases AISH may need to tag a fat with some random pieces of information for the sake of display in FatKasa.EK tab or view sidebar.
        /// For example, in a bank transaction we may want to display remaining transactables, let's put it here.
        /// 
        /// Its meaning will be evolving anyway. It will also depend on the data origin Tipler._enDataOrigins.static_fat_tertibat</summary>
        [SQLite.Column, SQLite.Indexed]
        public string Tag1 { get; set; }

        /// <inheritdoc cref="Tag1"/>
        [SQLite.Column, SQLite.Indexed]
        public string Tag2 { get; set; }

        /// <inheritdoc cref="Tag1"/>
        [SQLite.Column, SQLite.Indexed]
        public string Tag3 { get; set; }

        /// <inheritdoc cref="Tag1"/>
        [SQLite.Column, SQLite.Indexed]
        public string Tag4 { get; set; }

        /// <inheritdoc cref="Tag1"/>
        [SQLite.Column, SQLite.Indexed]
        public string Tag5 { get; set; }



        [SQLite.Column, SQLite.Indexed]
        public string sluj_file_attachmentForDb
        {
            get
            {
                // The SQLite column mirrors the arbitrary-property value. The setter stores
                // nothing, so a row read from the database never writes the column back into the
                // property list.
                return sluj_file_attachment;
            }
            set
            {
                OnPropertyChanged ( "sluj_file_attachmentForDb" );
            }
        }

        /// <summary>
        /// Default terminal is the placeholder id until a successful login, after which the current
        /// terminal replaces it.
        /// </summary>
        public _OrtakFatKasa()
        {
            sluj_babaZarfId = null;
            hangiTerminaldenYapildi = OrtElz.IdSluj.Terminal;

            Tarihi = DateTime.Now;
            // Starts equal to the date; OkuFromZarf moves it to the closing date when one is set.
            sluj_effectiveDate = Tarihi;

            autoChekPrintSayisi = 0;

            if (OrtElz.wasLoggedInSuccessfully)
            {
                hangiTerminaldenYapildi = OrtElz.terminalCur.Id;
            }

            isYanlis = YrdStrFormat.Degeri(Tipler.enStatusFatKasa.Dogry);
            ylnBellik = OrtElz.BOSH;

            // DateTimeOffset.MinValue as UTC marks a void date that was never set.
            ylnTarihi = DateTimeOffset.MinValue.UtcDateTime;

            GpsLocation = null;
            DraftCreationDate = null;

            aishTag = OrtElz.BOSH;
            subType = OrtElz.BOSH;
            specialCode = OrtElz.BOSH;

            Tag1 = OrtElz.BOSH;
            Tag2 = OrtElz.BOSH;
            Tag3 = OrtElz.BOSH;
            Tag4 = OrtElz.BOSH;
            Tag5 = OrtElz.BOSH;
        }

        /// <summary>
        /// Copies identity, status and audit fields from the envelope; the id is built from the
        /// envelope id, the type and the suffix, so the same inputs give the same id.
        /// </summary>
        public void OkuFromZarf(y_Zarf zrf, string tipi, string parcaIdsonEk)
        {
            sluj_babaZarfId = zrf.Id;
            Id = OrtElz.Baska.fnMakeId_ForZarfContent( zrf.Id, tipi, parcaIdsonEk);

            StatusIsAktif = zrf.StatusIsAktif;
            isYanlis = zrf.StatusIsAktif;
            ylnBellik = zrf.yln_bellik;
            hangiTerminaldenYapildi = zrf.ypn_terminal;
            ylnTarihi = zrf.yln_tarihi;
            yln_isci = zrf.yln_isci;
            yln_terminal = zrf.yln_terminal;

            dokuman_rev = zrf.dokuman_rev;

            // Only turns a null tag into the empty value; nothing is taken from the envelope here.
            aishTag = aishTag.SafeString();

            uytgeme_device = zrf.uytgeme_device;
            uytgeme_tarih = zrf.uytgeme_tarih;
            uytgeme_terminal = zrf.uytgeme_terminal;
            uytgeme_db_uniqueid = zrf.uytgeme_db_uniqueid;

            // subType and specialCode are overwritten only when the key exists, so otherwise
            // existing values stay.
            var subType1 = utils_arbitraryProps.varsaVer(lst_arbitraryPros, OrtElz.KEY_SubType);
            if (subType1 != null)
            {
                subType = subType1.Value.SafeString();
            }
            lastDateToCloseThisTransaction = _fn_arbitrary_date_get(OrtElz.KEY_lastDayToCloseThisTransaction);

            var specCode = utils_arbitraryProps.varsaVer(lst_arbitraryPros, OrtElz.KEY_specialCode);
            if (specCode != null)
            {
                specialCode = specCode.Value.SafeString();
            }
            

            // Must run after lastDateToCloseThisTransaction is read, e.g. date 1 March with
            // closing 30 March gives effective date 30 March.
            sluj_effectiveDate = Tarihi;
            if (lastDateToCloseThisTransaction.HasValue)
                sluj_effectiveDate = lastDateToCloseThisTransaction.Value;

        }


        public string sluj_file_attachment
        {
            get
            {
                var ret1 = utils_arbitraryProps.varsaVer ( lst_arbitraryPros, OrtElz.KEY_FileAttachment );
                // A missing key gives the empty value, never null.
                if ( ret1 == null ) return OrtElz.BOSH;

                return ret1.Value;
            }
            set
            {
                // A null value is stored as the empty value, not removed.
                utils_arbitraryProps.setDegeri ( lst_arbitraryPros, OrtElz.KEY_FileAttachment, value.SafeString ( ) );
                OnPropertyChanged ( "sluj_file_attachment" );
            }
        }


    }
}
