/*
 * Holds the program's general settings as one observable object that Newtonsoft.Json reads and
 * writes on an opt-in basis. The constructor assigns a default to each persisted member. When
 * settings are loaded, the JSON reader then overwrites whatever the stored document contains, and
 * members without [JsonProperty] keep their defaults. Several collection and object settings are
 * read through OrtElz.IfNull_New with their backing field passed by reference, so the constructor
 * can store null in them. The derived properties at the end turn stored values into usable
 * results: a currency object, code prefixes that fall back to localized text, and a QR location
 * template kept in the arbitrary string store.
 */
using Flurl;
using Obnero.Ortak;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using YAXLib;

namespace Is3.Islemler
{
    /// <summary>
    /// Under MemberSerialization.OptIn only members marked [JsonProperty] are written and read, so
    /// removing that attribute from a member silently drops it from the saved settings.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn), OptInSerialize]
    public class AyarUmum : _TemelObje_02_Id, _I_IdAdi<string>

    { 
        /// <summary>
        /// Has no [JsonProperty], so it is never saved or loaded and starts at 80 in every new
        /// instance. Unlike most settings here, it also raises no change notification.
        /// </summary>
        public long slujBlackThreshold { get; set; } = 80;

        [JsonProperty]
        public  BarkodOkuyucuAyari slujAyrBarkodOkuyucu
        {
            // The backing field is handed to OrtElz.IfNull_New by reference, so that call can
            // assign it on read. The constructor sets null through the setter, so what the first
            // read returns comes from that call.
            get { return OrtElz.IfNull_New( ref _slujAyrBarkodOkuyucu ); }
            set { _slujAyrBarkodOkuyucu = value; OnPropertyChanged("slujAyrBarkodOkuyucu"); }
        } BarkodOkuyucuAyari _slujAyrBarkodOkuyucu;

        [JsonProperty]
        public List<string> sluj_lstCokKullanilanUrunler
        {
            get { return OrtElz.IfNull_New( ref _sluj_lstCokKullanilanUrunler ); }
            set { _sluj_lstCokKullanilanUrunler = value; OnPropertyChanged("sluj_lstCokKullanilanUrunler"); }
        } List<string> _sluj_lstCokKullanilanUrunler;

        [JsonProperty]
        public SablonMustCekIcin mustSablonCekIcin
        {
            get { return OrtElz.IfNull_New( ref _mustSablonCekIcin ); }
            set { _mustSablonCekIcin = value; OnPropertyChanged("mustSablonCekIcin"); }
        } SablonMustCekIcin _mustSablonCekIcin;

        [JsonProperty]
        public DateTime tarihBas { get; set; }

        [JsonProperty]
        public DateTime tarihSon { get; set; }



        [JsonProperty]
        public string sirketAdi { get; set; }

        [JsonProperty]
        public string baslikAdi { get; set; }

        [JsonProperty]
        public string website { get; set; }

        [JsonProperty]
        public string telefon { get; set; }
        [JsonProperty]
        public string fax { get; set; }
        [JsonProperty]
        public string adres { get; set; }
        [JsonProperty]
        public string paraAdi { get; set; }
        [JsonProperty]
        public string paraAdi_Tenne { get; set; }

        /// <summary>
        /// The JSON key differs from the C# name. Renaming the property keeps saved data readable,
        /// but changing the string in the attribute would leave values already stored under the old
        /// key unread.
        /// </summary>
        [JsonProperty("yaramlylykMohletiBar")]
        public bool _yaramlylykMohletiBar { get; set; }


        [JsonProperty()]

        public long paraAdi_roundToNearestTenne { get; set; }



        [JsonProperty]
        public decimal dowletTutumy { get; set; }


        /// <summary>
        /// Stored under the attribute's shorter key, so the long property name can change without
        /// affecting saved settings; the same holds for the next property.
        /// </summary>
        [JsonProperty("fIzinliTarihlerOtoServerdan")]
        public bool fIzinVerilenTarihlerGunlukOlarakServerdanAlinsin { get; set; }

        [JsonProperty("fMusterilereNakitSailamaz")]
        public bool isMusterilereNakitSatilamaz { get; set; }

        [JsonProperty]
        public bool isUrnsGiristenUcuzSatilabilir
        {
            get { return _isUrnsGiristenUcuzSatilabilir; }
            set { _isUrnsGiristenUcuzSatilabilir = value; OnPropertyChanged("isUrnsGiristenUcuzSatilabilir"); }
        } bool _isUrnsGiristenUcuzSatilabilir;

        [JsonProperty]
        public bool isTerminaleGirishteSelectTerminalFromListYasak
        {
            get { return _isTerminaleGirishteSelectTerminalFromListYasak; }
            set { _isTerminaleGirishteSelectTerminalFromListYasak = value; OnPropertyChanged("isTerminaleGirishteSelectTerminalFromListYasak"); }
        } bool _isTerminaleGirishteSelectTerminalFromListYasak;


        [JsonProperty]
        public bool isPrintdeExceldeFatKasaMustDurumuDefterlerinToplami { get; set; }

        /// <summary>
        /// Holds the numeric value of a Tipler._enDahaUcuzSatylmasyn member converted with
        /// YrdStrFormat.Degeri, and the constructor defaults it to enSonGirishFaturadan. Code
        /// reading it must compare against converted enum values, not raw numbers.
        /// </summary>
        [JsonProperty]
        public long urnsGiristenUcuzSatilmaAyari { get; set; }

        [JsonProperty]
        public long tipKAgBarkodu { get; set; }

        [JsonProperty]
        public bool isFaturadaDepoKontroluYapilmasin { get; set; }

        [JsonProperty]
        public bool isDepolarArasindaFiyat0degilTemelSatisFiyatiOlsun { get; set; }

        /// <summary>
        /// Same read-through pattern as the barcode reader setting: the getter goes through
        /// OrtElz.IfNull_New, and assigning null only resets the backing field.
        /// </summary>
        [JsonProperty]
        public ObservableCollection<string> ocTeraziBarkodlari
        {
            get { return OrtElz.IfNull_New( ref _ocTeraziBarkodlari ); }
            set { _ocTeraziBarkodlari = value; OnPropertyChanged("ocTeraziBarkodlari"); }
        } ObservableCollection<string> _ocTeraziBarkodlari;

        /// <summary>
        /// Unlike the collection settings, Logo is not filled in on read and may be null. The
        /// constructor leaves it null, so callers must check before printing.
        /// </summary>
        [JsonProperty]
        public Is3.POS.BitmapData Logo
        {
            get { return _logo; }
            set { _logo = value; OnPropertyChanged("Logo"); }
        }
        Is3.POS.BitmapData _logo;

        [JsonProperty]
        public bool whenLogoExistsUsePauseBetweenReceiptPrints { get; set; }


        /// <summary>
        /// The four colour labels default to localized text from Dil.klYazi at construction time. A
        /// new instance therefore takes the current UI language, while loaded settings keep
        /// whatever text was saved.
        /// </summary>
        [JsonProperty]
        public string isim_renk_yeshil
        {
            get { return _isim_renk_yeshil; }
            set { _isim_renk_yeshil = value; OnPropertyChanged("isim_renk_yeshil"); }
        } string _isim_renk_yeshil;

        [JsonProperty]
        public string isim_renk_sari
        {
            get { return _isim_renk_sari; }
            set { _isim_renk_sari = value; OnPropertyChanged("isim_renk_sari"); }
        } string _isim_renk_sari;

        [JsonProperty]
        public string isim_renk_mavi
        {
            get { return _isim_renk_mavi; }
            set { _isim_renk_mavi = value; OnPropertyChanged("isim_renk_mavi"); }
        } string _isim_renk_mavi;

        [JsonProperty]
        public string isim_renk_kirmizi
        {
            get { return _isim_renk_kirmizi; }
            set { _isim_renk_kirmizi = value; OnPropertyChanged("isim_renk_kirmizi"); }
        } string _isim_renk_kirmizi;

        [JsonProperty]
        public bool isFaturada_NakitZorunluMusteriye_AlacagiMiktarinca_VeresiyeSatilabilir
        {
            get { return _isFaturada_NakitZorunluMusteriye_AlacagiMiktarinca_VeresiyeSatilabilir; }
            set { _isFaturada_NakitZorunluMusteriye_AlacagiMiktarinca_VeresiyeSatilabilir = value; OnPropertyChanged("isFaturada_NakitZorunluMusteriye_AlacagiMiktarinca_VeresiyeSatilabilir"); }
        } bool _isFaturada_NakitZorunluMusteriye_AlacagiMiktarinca_VeresiyeSatilabilir;



        [JsonProperty]
        public decimal cikisFatdaUrunAnaOlcFiyatindaFarkIgnoreChenli
        {
            get { return _cikisFatdaUrunAnaOlcFiyatindaFarkIgnoreChenli; }
            set { _cikisFatdaUrunAnaOlcFiyatindaFarkIgnoreChenli = value; OnPropertyChanged("cikisFatdaUrunAnaOlcFiyatindaFarkIgnoreChenli"); }
        } decimal _cikisFatdaUrunAnaOlcFiyatindaFarkIgnoreChenli;

        /// <summary>
        /// Set to OrtElz.BOSH twice, once by the field initializer and again by the constructor.
        /// </summary>
        [JsonProperty]
        public string promoAmbaryId
        {
            get { return _promoAmbaryId; }
            set { _promoAmbaryId = value; OnPropertyChanged("promoAmbaryId"); }
        } string _promoAmbaryId = OrtElz.BOSH;

        [JsonProperty]
        public bool isAutoPromoStrictMode { get; set; }

        [JsonProperty]
        public bool doUsePromoWarehouseIfExists { get; set; }

        [JsonProperty]
        public string companyCode { get; set; }

        [JsonProperty]
        public bool isAktifOlmayanMustFatKasadaKullanilabilir
        {
            get { return _isAktifOlmayanMustFatKasadaKullanilabilir; }
            set { _isAktifOlmayanMustFatKasadaKullanilabilir = value; OnPropertyChanged("isAktifOlmayanMustFatKasadaKullanilabilir"); }
        } bool _isAktifOlmayanMustFatKasadaKullanilabilir;


        [JsonProperty]
        public bool isAktifOlmayanUrunFaturadaKullanilabilir
        {
            get { return _isAktifOlmayanUrunFaturadaKullanilabilir; }
            set { _isAktifOlmayanUrunFaturadaKullanilabilir = value; OnPropertyChanged("isAktifOlmayanUrunFaturadaKullanilabilir"); }
        } bool _isAktifOlmayanUrunFaturadaKullanilabilir;




        /// <summary>
        /// Defaults to OrtElz.Baska.bindaddress_local on port 5959, with both basic-auth values set
        /// to OrtElz.BOSH.
        /// </summary>
        [JsonProperty]
        public string httpserver_bindaddress { get; set; }

        [JsonProperty]
        public int httpserver_port { get; set; }
        [JsonProperty]
        public string httpserver_basicauth_user { get; set; }
        [JsonProperty]
        public string httpserver_basicauth_password { get; set; }


        [JsonProperty]
        public string documentupload_url { get; set; }
        [JsonProperty]
        public string documentupload_customerid { get; set; }
        [JsonProperty]
        public string documentupload_basicauth_user { get; set; }
        [JsonProperty]
        public string documentupload_basicauth_password { get; set; }

        [JsonProperty]
        public long fatKapanmaTarihiyleTarihiMaxFarki { get; set; }



        
        [JsonProperty]
        public string codePrefix_haryt
        {
            get { return _codePrefix_haryt; }
            set { _codePrefix_haryt = value; OnPropertyChanged("codePrefix_haryt"); }
        } string _codePrefix_haryt;
        [JsonProperty]
        public string codePrefix_musderi
        {
            get { return _codePrefix_musderi; }
            set { _codePrefix_musderi = value; OnPropertyChanged("codePrefix_musderi"); }
        } string _codePrefix_musderi;




        /// <summary>
        /// Assignments go through the property setters, so the notifying ones raise
        /// OnPropertyChanged while the object is still being built. The same setters fire again
        /// when deserialization writes loaded values over these defaults.
        /// </summary>
        public AyarUmum ( ) : base(true )
        {
            tarihBas = DateTime.Today;
            tarihSon = DateTime.Today;

            sirketAdi = OrtElz.BOSH;

            telefon = OrtElz.BOSH;
            fax = OrtElz.BOSH;
            adres = OrtElz.BOSH;

            baslikAdi = OrtElz.BOSH;
            website = OrtElz.BOSH;
            paraAdi = OrtElz.BOSH;
            paraAdi_Tenne = OrtElz.BOSH;

            // Null goes through the setter into the backing field, while reads still pass through
            // OrtElz.IfNull_New.
            ocTeraziBarkodlari = null;
            _yaramlylykMohletiBar = true;
            dowletTutumy = 2.3m;
            fIzinVerilenTarihlerGunlukOlarakServerdanAlinsin = true;

            slujAyrBarkodOkuyucu = null;
            mustSablonCekIcin = null;

            tipKAgBarkodu = OrtElz.LongNoId;
            isMusterilereNakitSatilamaz = false;
            isUrnsGiristenUcuzSatilabilir = false;
            urnsGiristenUcuzSatilmaAyari = YrdStrFormat.Degeri(Tipler._enDahaUcuzSatylmasyn.enSonGirishFaturadan);

            sluj_lstCokKullanilanUrunler = null;
            isFaturadaDepoKontroluYapilmasin = false;
            isTerminaleGirishteSelectTerminalFromListYasak = false;

            Logo = null;
            isim_renk_kirmizi = Dil.klYazi.ToYazi(enYazilar.renk_kirmizi, false);
            isim_renk_mavi = Dil.klYazi.ToYazi(enYazilar.renk_mavi, false);
            isim_renk_sari = Dil.klYazi.ToYazi(enYazilar.renk_sari, false);
            isim_renk_yeshil = Dil.klYazi.ToYazi(enYazilar.renk_yeshil, false);
            isFaturada_NakitZorunluMusteriye_AlacagiMiktarinca_VeresiyeSatilabilir = false;

            paraAdi_roundToNearestTenne = 0;

            cikisFatdaUrunAnaOlcFiyatindaFarkIgnoreChenli = 0.011m;
            promoAmbaryId = OrtElz.BOSH;

            isPrintdeExceldeFatKasaMustDurumuDefterlerinToplami = false;
            isAutoPromoStrictMode = true;
            isAktifOlmayanMustFatKasadaKullanilabilir = false;
            isAktifOlmayanUrunFaturadaKullanilabilir = false;
            companyCode = OrtElz.BOSH;

            doUsePromoWarehouseIfExists = false;
            whenLogoExistsUsePauseBetweenReceiptPrints = true;

            httpserver_bindaddress = OrtElz.Baska.bindaddress_local;
            httpserver_port = 5959;
            httpserver_basicauth_user = OrtElz.BOSH;
            httpserver_basicauth_password = OrtElz.BOSH;

            documentupload_customerid= OrtElz.BOSH;
            documentupload_basicauth_user = OrtElz.BOSH;
            documentupload_basicauth_password = OrtElz.BOSH;
            documentupload_url = OrtElz.BOSH;

            isDepolarArasindaFiyat0degilTemelSatisFiyatiOlsun = false;
            fatKapanmaTarihiyleTarihiMaxFarki = 90;

            codePrefix_haryt = OrtElz.BOSH;
            codePrefix_musderi = OrtElz.BOSH;
        }


        /// <summary>
        /// Together with I_sluj_Adi this satisfies _I_IdAdi&lt;string&gt;. The display name is
        /// joined from two UI text entries by Dil.klYazi.from_to_strelka and is recomputed on every
        /// read.
        /// </summary>
        public string I_sluj_Id { get => Id; }

        public string I_sluj_Adi => Dil.klYazi.from_to_strelka (enYazilar.UI_EnUst_Ayarlar, enYazilar.UI_EnUst_Ayarlar_Genel);


        /// <summary>
        /// Builds a new Walyuta on every call from the current currency settings, using the fixed
        /// id OrtElz.IdSluj.Walyuta and prefixing the name with OrtElz.PROBEL. Edits to the
        /// returned object do not flow back into these settings. For example, paraAdi "X" gives Adi
        /// equal to OrtElz.PROBEL followed by "X".
        /// </summary>
        public Walyuta fnMakeMainCurrency ( )
        {
            Walyuta ret = new Walyuta ( )
            {
                Id = OrtElz.IdSluj.Walyuta,
                Adi = OrtElz.PROBEL + paraAdi.SafeString ( ),
                TenneAdi = paraAdi_Tenne.SafeString ( ),
                roundToNearestTenne = paraAdi_roundToNearestTenne,
                bellik = OrtElz.BOSH
            };

            return ret;
        }


        /// <summary>
        /// Returns the stored prefix when its SafeString form differs from OrtElz.BOSH. Otherwise
        /// it falls back to the localized prefixFor_codeTxt_sku text, so a cleared setting yields
        /// the language default rather than nothing.
        /// </summary>
        public string sluj_codePrefixFor_haryt { get
            {
                if ( codePrefix_haryt.SafeString() != OrtElz.BOSH ) return codePrefix_haryt.SafeString();

                return Dil.klYazi.ToYazi(enYazilar.prefixFor_codeTxt_sku, false);
            } 
        }


        /// <summary>
        /// Same fallback rule as the product prefix, using the customer text entry instead.
        /// </summary>
        public string sluj_codePrefixFor_musderi
        {
            get
            {
                if ( codePrefix_musderi.SafeString ( ) != OrtElz.BOSH ) return codePrefix_musderi.SafeString ( );

                return Dil.klYazi.ToYazi( enYazilar.prefixFor_codeTxt_customer, false );
            }
        }
        

        /// <summary>
        /// Has no field or [JsonProperty] of its own; the value lives in the arbitrary string store
        /// under OrtElz.KEY_qrCodeLocationTemplate.
        /// </summary>
        public string sluj_qrCodeLocationTemplate
        {
            get
            {
                var ret1 = _fn_arbitrary_string_get ( OrtElz.KEY_qrCodeLocationTemplate );
                ret1 = ret1.SafeString ( );
                // When nothing usable is stored, a Google Maps search address containing a
                // <#location> placeholder is returned. This getter does not replace the
                // placeholder.
                if ( ret1 == OrtElz.BOSH )
                {
                    ret1 = "https://www.google.com/maps/search/?api=1&query=<#location>";
                }
                return ret1;
            }
            set
            {
                var val1 = value.SafeString ( );
                // Storing null instead of the OrtElz.BOSH value makes a cleared template read back
                // as the default again. Setting the default text explicitly stores it as a real
                // value instead.
                if ( val1 == OrtElz.BOSH ) val1 = null;
                _fn_arbitrary_string_set ( OrtElz.KEY_qrCodeLocationTemplate, val1 );
                OnPropertyChanged ( "sluj_qrCodeLocationTemplate" );
            }
        }

    }
}
