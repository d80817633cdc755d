/*
 * Holds one permission profile as a set of flags: which application parts may be opened, personal
 * display and editing options, hyperlink-preview rights, HTTP-server rights, and two optional
 * Bulunanlar lists. Most properties store into a private backing field and then pass their own
 * name to the inherited OnPropertyChanged. The HTTP-server flags are plain auto-properties that
 * skip that call. Newtonsoft serializes only members tagged JsonProperty, so the saved state lives
 * in the properties, not the fields. The constructors seed defaults by enTerminalTipi, and because
 * the parameterless one chains to Satici, a deserialized object starts from the Satici profile
 * before stored keys are applied.
 */
using System.ComponentModel;
using Is3.Tipler;
using Obnero.Ortak;
using Is3.Dil;
using Newtonsoft.Json;

namespace Is3.Islemler
{
    /// <summary>
    /// OptIn makes Newtonsoft read and write only members tagged JsonProperty. A property added
    /// without that attribute is left out of saved JSON, and on load it keeps whatever the
    /// constructor gave it.
    /// </summary>
    [JsonObject(MemberSerialization = MemberSerialization.OptIn)]
	public class Izin_Ana : _TemelObje
    {

        #region Access to specific parts of application
        /// <summary>
        /// Backing field for Fatura. The initializer and the pre-switch chain both leave it false.
        /// The Satici, Sarhatcy and Zakaz cases switch it on, and Kassa sets it false explicitly.
        /// </summary>
        bool _Fatura = false;

                /// <summary>
                /// Category and display text come from enYazilar keys, not literal strings. The
                /// last attribute ties this single flag to three enAppPart values at once, so
                /// granting or removing Fatura affects all three together.
                /// </summary>
                [LocalizedCategory(enYazilar.userPermissions_category_partsOfApplication)]
                [LocalizedDisplayName(enYazilar.common_invoicesPlural_generally)]
                [JsonProperty]
                [_attrib_GUI_GorunebilirlikEnUst(enAppPart.Faktura_Dokunmatik, enAppPart.Faktura_Normal, enAppPart.Faktura_Smartphone)]        public bool Fatura { 
            get { return _Fatura; }
            // The setter has no equality check, so writing the current value again still calls
            // OnPropertyChanged. Each link of the constructor's chained assignments therefore
            // notifies, even when the value does not change.
            set { 
                _Fatura = value;
                // Notification follows the store, so a listener reading Fatura during the call
                // sees the new value. nameof keeps the name string in step if the property is
                // renamed.
                OnPropertyChanged(nameof(Fatura)); 
            }
        }

        /// <summary>
        /// Starts false. Only the Satici and Zakaz cases set it true. Sarhatcy and Kassa never
        /// mention it, so they keep the false written by the property chain just before the switch.
        /// </summary>
        bool _Fatura_Topar = false;
                [LocalizedCategory(enYazilar.userPermissions_category_partsOfApplication)]
                [LocalizedDisplayName(enYazilar.UI_EnUst_Faturalar_Topar)]
                [JsonProperty]
                [_attrib_GUI_GorunebilirlikEnUst(enAppPart.Faktura_PutevoyList)]        public bool Fatura_Topar { 
            get { return _Fatura_Topar; }
            set { 
                _Fatura_Topar = value;
                OnPropertyChanged(nameof(Fatura_Topar)); 
            }
        }

        /// <summary>
        /// Starts false. Satici and Kassa turn it on, while Sarhatcy and Zakaz set it false
        /// explicitly. Its attribute ties it to two enAppPart values.
        /// </summary>
        bool _Kasa = false;

                [LocalizedCategory(enYazilar.userPermissions_category_partsOfApplication)]
                [LocalizedDisplayName(enYazilar.UI_EnUst_Kasa)]
                [JsonProperty]
                [_attrib_GUI_GorunebilirlikEnUst(enAppPart.KassaHereketi_Normal, enAppPart.KassaHereketi_Topar)]        public bool Kasa { 
            get { return _Kasa; }
            set { 
                _Kasa = value;
                OnPropertyChanged(nameof(Kasa)); 
            }
        }

        /// <summary>
        /// All four switch cases set this true. Only a terminal type that matches no case keeps the
        /// false assigned through the field before the switch.
        /// </summary>
        bool _SifreDegistirmek = false;
                [LocalizedCategory(enYazilar.userPermissions_category_partsOfApplication)]
                [LocalizedDisplayName(enYazilar.UI_EnUst_SifreDegistirmek)]
                [JsonProperty]
                [_attrib_GUI_GorunebilirlikEnUst(enAppPart.Basga_KodyUytgetmek)]        public bool SifreDegistirmek { 
            get { return _SifreDegistirmek; }
            set { 
                _SifreDegistirmek = value;
                OnPropertyChanged(nameof(SifreDegistirmek)); 
            }
        }


        /// <summary>
        /// The display name is built from two enYazilar keys, the group key first and the item key
        /// second. True for Satici and Sarhatcy; Kassa and Zakaz set it false.
        /// </summary>
        bool _Kart_Urunler = false;
                [LocalizedCategory(enYazilar.userPermissions_category_partsOfApplication)]
                [LocalizedDisplayNameAttribute_Combined(enYazilar.UI_EnUst_Kartlar, enYazilar.common_skuProductsPlural)]
                [JsonProperty]
                [_attrib_GUI_GorunebilirlikEnUst(enAppPart.Kart_Haryt)]        public bool Kart_Urunler { 
            get { return _Kart_Urunler; }
            set { 
                _Kart_Urunler = value;
                OnPropertyChanged(nameof(Kart_Urunler)); 
            }
        }

        /// <summary>
        /// Only the Satici case turns this on. Sarhatcy, Kassa and Zakaz each list it among the
        /// flags they set false.
        /// </summary>
        bool _Kart_Musteriler = false;
                [LocalizedCategory(enYazilar.userPermissions_category_partsOfApplication)]
                [LocalizedDisplayNameAttribute_Combined(enYazilar.UI_EnUst_Kartlar, enYazilar.UI_EnUst_Kartlar_Musteriler)]
                [JsonProperty]
                [_attrib_GUI_GorunebilirlikEnUst(enAppPart.Kart_Musderi)]        public bool Kart_Musteriler { 
            get { return _Kart_Musteriler; }
            set { 
                _Kart_Musteriler = value;
                OnPropertyChanged(nameof(Kart_Musteriler)); 
            }
        }

        /// <summary>
        /// Granted only by Satici, and cleared explicitly by the other three cases. A new terminal
        /// type added to the switch must assign it, or it keeps the false from the reset chain.
        /// </summary>
        bool _Kart_Isciler = false;
                [LocalizedCategory(enYazilar.userPermissions_category_partsOfApplication)]
                [LocalizedDisplayNameAttribute_Combined(enYazilar.UI_EnUst_Kartlar, enYazilar.UI_EnUst_Kartlar_Isciler)]
                [JsonProperty]
                [_attrib_GUI_GorunebilirlikEnUst(enAppPart.Kart_Isgar)]        public bool Kart_Isciler { 
            get { return _Kart_Isciler; }
            set { 
                _Kart_Isciler = value;
                OnPropertyChanged(nameof(Kart_Isciler)); 
            }
        }
        /// <summary>
        /// Cleared through its property just before the switch, then set true by Satici. Sarhatcy,
        /// Kassa and Zakaz do not mention it, so for them it stays false.
        /// </summary>
        bool _Kart_Defter = false;
                [LocalizedCategory(enYazilar.userPermissions_category_partsOfApplication)]
                [LocalizedDisplayNameAttribute_Combined(enYazilar.UI_EnUst_Kartlar, enYazilar.UI_EnUst_Kartlar_Defterler)]
                [JsonProperty]
                [_attrib_GUI_GorunebilirlikEnUst(enAppPart.Kart_Defter)]        public bool Kart_Defter { 
            get { return _Kart_Defter; }
            set { 
                _Kart_Defter = value;
                    OnPropertyChanged(nameof(Kart_Defter)); 
            }
        }
        /// <summary>
        /// True only for Satici. The other three cases clear it through the property, which
        /// notifies even though the field is already false by then.
        /// </summary>
        bool _Kart_Terminaller = false;
                [LocalizedCategory(enYazilar.userPermissions_category_partsOfApplication)]
                [LocalizedDisplayNameAttribute_Combined(enYazilar.UI_EnUst_Kartlar, enYazilar.UI_EnUst_Kartlar_Terminaller)]
                [JsonProperty]
                [_attrib_GUI_GorunebilirlikEnUst(enAppPart.Kart_Terminal)]        public bool Kart_Terminaller { 
            get { return _Kart_Terminaller; }
            set { 
                _Kart_Terminaller = value;
                OnPropertyChanged(nameof(Kart_Terminaller)); 
            }
        }
        /// <summary>
        /// Follows the same pattern as Kart_Urunler: Satici and Sarhatcy grant it, and Kassa and
        /// Zakaz clear it.
        /// </summary>
        bool _Kart_Depolar = false;
                [LocalizedCategory(enYazilar.userPermissions_category_partsOfApplication)]
                [LocalizedDisplayNameAttribute_Combined(enYazilar.UI_EnUst_Kartlar, enYazilar.UI_EnUst_Kartlar_Depolar)]
                [JsonProperty]
                [_attrib_GUI_GorunebilirlikEnUst(enAppPart.Kart_Ambar)]        public bool Kart_Depolar { 
            get { return _Kart_Depolar; }
            set { 
                _Kart_Depolar = value;
                OnPropertyChanged(nameof(Kart_Depolar)); 
            }
        }

        /// <summary>
        /// One of the flags cleared by the property chain ending in false just before the switch.
        /// Only Satici re-enables it.
        /// </summary>
        bool _Kart_OlcuGenel = false;
                [LocalizedCategory(enYazilar.userPermissions_category_partsOfApplication)]
                [LocalizedDisplayNameAttribute_Combined(enYazilar.UI_EnUst_Kartlar, enYazilar.UI_EnUst_Kartlar_OlculerGenel)]
                [JsonProperty]
                [_attrib_GUI_GorunebilirlikEnUst(enAppPart.Kart_OlcuGenel)]        public bool Kart_OlcuGenel { 
            get { return _Kart_OlcuGenel; }
            set { 
                _Kart_OlcuGenel = value;
                OnPropertyChanged(nameof(Kart_OlcuGenel)); 
            }
        }
        /// <summary>
        /// Cleared before the switch and granted only in the Satici case. No other case names it.
        /// </summary>
        bool _Kart_IskoGenel = false;
                [LocalizedCategory(enYazilar.userPermissions_category_partsOfApplication)]
                [LocalizedDisplayNameAttribute_Combined(enYazilar.UI_EnUst_Kartlar, enYazilar.UI_EnUst_Kartlar_IskolarGenel)]
                [JsonProperty]
                [_attrib_GUI_GorunebilirlikEnUst(enAppPart.Kart_IskoGenel)]        public bool Kart_IskoGenel { 
            get { return _Kart_IskoGenel; }
            set { 
                _Kart_IskoGenel = value;
                    OnPropertyChanged(nameof(Kart_IskoGenel)); 
            }
        }
        /// <summary>
        /// Same treatment as the other Kart_ flags in that chain: false by default, true only for
        /// Satici.
        /// </summary>
        bool _Kart_PrinterGenel = false;
                [LocalizedCategory(enYazilar.userPermissions_category_partsOfApplication)]
                [LocalizedDisplayNameAttribute_Combined(enYazilar.UI_EnUst_Kartlar, enYazilar.UI_EnUst_Kartlar_PrinterGenel)]
                [JsonProperty]
                [_attrib_GUI_GorunebilirlikEnUst(enAppPart.Kart_PrinterGenel)]        public bool Kart_PrinterGenel { 
            get { return _Kart_PrinterGenel; }
            set { 
                _Kart_PrinterGenel = value;
                OnPropertyChanged(nameof(Kart_PrinterGenel)); 
            }
        }
        /// <summary>
        /// False unless the terminal type is Satici. The other cases do not touch it after the
        /// pre-switch chain.
        /// </summary>
        bool _Kart_PromoGenel = false;
                [LocalizedCategory(enYazilar.userPermissions_category_partsOfApplication)]
                [LocalizedDisplayNameAttribute_Combined(enYazilar.UI_EnUst_Kartlar, enYazilar.UI_EnUst_Kartlar_PromoGenel)]
                [JsonProperty]
                [_attrib_GUI_GorunebilirlikEnUst(enAppPart.Kart_PromoGenel)]        public bool Kart_PromoGenel { 
            get { return _Kart_PromoGenel; }
            set { 
                _Kart_PromoGenel = value;
                OnPropertyChanged(nameof(Kart_PromoGenel)); 
            }
        }
        /// <summary>
        /// Reset in the same chain as Kart_IskoGenel. Satici is the only case that sets it true.
        /// </summary>
        bool _Kart_Edara = false;
                [LocalizedCategory(enYazilar.userPermissions_category_partsOfApplication)]
                [LocalizedDisplayNameAttribute_Combined(enYazilar.UI_EnUst_Kartlar, enYazilar.UI_EnUst_Kartlar_Edara)]
                [JsonProperty]
                [_attrib_GUI_GorunebilirlikEnUst(enAppPart.Kart_Edara)]        public bool Kart_Edara { 
            get { return _Kart_Edara; }
            set { 
                _Kart_Edara = value;
                OnPropertyChanged(nameof(Kart_Edara)); 
            }
        }
        
        /// <summary>
        /// Ties to two enAppPart values. Like the neighbouring Kart_ flags, only Satici turns it
        /// on.
        /// </summary>
        bool _Kart_Walyuta = false;
                [LocalizedCategory(enYazilar.userPermissions_category_partsOfApplication)]
                [LocalizedDisplayNameAttribute_Combined(enYazilar.UI_EnUst_Kartlar, enYazilar.UI_EnUst_Kartlar_Walyuta)]
                [JsonProperty]
                [_attrib_GUI_GorunebilirlikEnUst(enAppPart.Kart_Walyuta, enAppPart.Kart_Walyuta_Kurs)]        public bool Kart_Walyuta { 
            get { return _Kart_Walyuta; }
            set { 
                _Kart_Walyuta = value;
                OnPropertyChanged(nameof(Kart_Walyuta)); 
            }
        }

        /// <summary>
        /// Reset through the backing field before the switch, so that reset sends no notification.
        /// Satici then sets it true through the property, and the other three cases set it false
        /// through the property.
        /// </summary>
        bool _Ayar_Genel = false;
                [LocalizedCategory(enYazilar.userPermissions_category_partsOfApplication)]
                [LocalizedDisplayNameAttribute_Combined(enYazilar.UI_EnUst_Ayarlar, enYazilar.UI_EnUst_Ayarlar_Genel)]
                [JsonProperty]
                [_attrib_GUI_GorunebilirlikEnUst(enAppPart.Sazlayys_Global)]        public bool Ayar_Genel { 
            get { return _Ayar_Genel; }
            set { 
                _Ayar_Genel = value;
                OnPropertyChanged(nameof(Ayar_Genel)); 
            }
        }
        /// <summary>
        /// In every constructor assignment this receives the same value as Ayar_Genel, but nothing
        /// links the two afterwards. Either can be changed alone.
        /// </summary>
        bool _Ayar_Yerel = false;
                [LocalizedCategory(enYazilar.userPermissions_category_partsOfApplication)]
                [LocalizedDisplayNameAttribute_Combined(enYazilar.UI_EnUst_Ayarlar, enYazilar.UI_EnUst_Ayarlar_Yerel)]
                [JsonProperty]
                [_attrib_GUI_GorunebilirlikEnUst(enAppPart.Sazlayys_Local)]        public bool Ayar_Yerel { 
            get { return _Ayar_Yerel; }
            set { 
                _Ayar_Yerel = value;
                OnPropertyChanged(nameof(Ayar_Yerel)); 
            }
        }

        /// <summary>
        /// Satici only. Its display name combines three enYazilar keys, so the attribute takes a
        /// longer argument list than the two-key Kart_ flags.
        /// </summary>
        bool _Rapor_Must_TekMustHareketleri = false;
                [LocalizedCategory(enYazilar.userPermissions_category_partsOfApplication)]
                [LocalizedDisplayNameAttribute_Combined(enYazilar.UI_EnUst_Raporlar, enYazilar.common_customersPlural_generally, enYazilar.UI_EnUst_Raporlar_Must_TekMusteriHareketleri)]
                [JsonProperty]
                [_attrib_GUI_GorunebilirlikEnUst(enAppPart.Hasabat_Musderi_BirMusderininHereketleri)]        public bool Rapor_Must_TekMustHareketleri { 
            get { return _Rapor_Must_TekMustHareketleri; }
            set { 
                _Rapor_Must_TekMustHareketleri = value;
                OnPropertyChanged(nameof(Rapor_Must_TekMustHareketleri)); 
            }
        }
        /// <summary>
        /// Granted by Satici. Sarhatcy, Kassa and Zakaz clear it.
        /// </summary>
        bool _Rapor_Must_CokMustdurumu = false;
                [LocalizedCategory(enYazilar.userPermissions_category_partsOfApplication)]
                [LocalizedDisplayNameAttribute_Combined(enYazilar.UI_EnUst_Raporlar, enYazilar.common_customersPlural_generally, enYazilar.UI_EnUst_Raporlar_Must_CokMusterilerinDurumlari)]
                [JsonProperty]
                [_attrib_GUI_GorunebilirlikEnUst(enAppPart.Hasabat_Musderi_KopMusderininYagdaylary)]        public bool Rapor_Must_CokMustdurumu { 
            get { return _Rapor_Must_CokMustdurumu; }
            set { 
                _Rapor_Must_CokMustdurumu = value;
                OnPropertyChanged(nameof(Rapor_Must_CokMustdurumu)); 
            }
        }
        /// <summary>
        /// Set true just before the big field reset, and left out of that reset, so it reaches the
        /// switch as true. Satici keeps it true, the other three cases clear it, and a type
        /// matching no case leaves it true.
        /// </summary>
        bool _Rapor_Must_WagtyGecenTolegler = false;
                [LocalizedCategory(enYazilar.userPermissions_category_partsOfApplication)]
                [LocalizedDisplayNameAttribute_Combined(enYazilar.UI_EnUst_Raporlar, enYazilar.common_customersPlural_generally, enYazilar.UI_EnUst_Raporlar_Must_WagtyGecenTolegler)]
                [JsonProperty]
                [_attrib_GUI_GorunebilirlikEnUst(enAppPart.Hasabat_Musderi_WagtyGecenTolegler)]        public bool Rapor_Must_WagtyGecenTolegler { 
            get { return _Rapor_Must_WagtyGecenTolegler; }
            set { 
                _Rapor_Must_WagtyGecenTolegler = value;
                OnPropertyChanged(nameof(Rapor_Must_WagtyGecenTolegler)); 
            }
        }
        /// <summary>
        /// Satici only. The other cases set it false in the same chains as the other customer
        /// reports.
        /// </summary>
        bool _Rapor_Must_PrihodyndanGalanOstatok = false;
                [LocalizedCategory(enYazilar.userPermissions_category_partsOfApplication)]
                [LocalizedDisplayNameAttribute_Combined(enYazilar.UI_EnUst_Raporlar, enYazilar.common_customersPlural_generally, enYazilar.UI_EnUst_Raporlar_Must_PrihodyndanGalanOstatok)]
                [JsonProperty]
                [_attrib_GUI_GorunebilirlikEnUst(enAppPart.Hasabat_Musderi_MusderidenGelenHarytlarynGalany)]        public bool Rapor_Must_PrihodyndanGalanOstatok { 
            get { return _Rapor_Must_PrihodyndanGalanOstatok; }
            set { 
                _Rapor_Must_PrihodyndanGalanOstatok = value;
                OnPropertyChanged(nameof(Rapor_Must_PrihodyndanGalanOstatok)); 
            }
        }
        /// <summary>
        /// No constructor case sets this, and the field starts false, so every terminal type begins
        /// without it. It changes only when assigned later or read from JSON.
        /// </summary>
        bool _Rapor_Must_DoglanGunler = false;
                [LocalizedCategory(enYazilar.userPermissions_category_partsOfApplication)]
                [LocalizedDisplayNameAttribute_Combined(enYazilar.UI_EnUst_Raporlar, enYazilar.common_customersPlural_generally, enYazilar.common_birthdaysPlural)]
                [JsonProperty]
                [_attrib_GUI_GorunebilirlikEnUst(enAppPart.Hasabat_Musderi_DoglanGunler)]        public bool Rapor_Must_DoglanGunler { 
            get { return _Rapor_Must_DoglanGunler; }
            set { 
                _Rapor_Must_DoglanGunler = value;
                OnPropertyChanged(nameof(Rapor_Must_DoglanGunler)); 
            }
        }
        /// <summary>
        /// No terminal type grants this in the constructor, so it starts false for all of them.
        /// </summary>
        bool _Rapor_Must_Top10fatura = false;
                /// <summary>
                /// The JSON key differs from the C# name, and saved data uses
                /// Rapor_Must_Top10satislar. Renaming the property keeps the key unchanged.
                /// Changing the PropertyName string would stop JSON written under the old key from
                /// reaching this property, which would then keep its false default.
                /// </summary>
                [LocalizedCategory(enYazilar.userPermissions_category_partsOfApplication)]
                [JsonProperty(PropertyName = "Rapor_Must_Top10satislar")]
                [LocalizedDisplayNameAttribute_Combined(enYazilar.UI_EnUst_Raporlar, enYazilar.common_customersPlural_generally, enYazilar.UI_Rpr_Top10title)]
                [_attrib_GUI_GorunebilirlikEnUst(enAppPart.Hasabat_Musderi_Top10satislar)]        public bool Rapor_Must_Top10fatura { 
            get { return _Rapor_Must_Top10fatura; }
            set { 
                _Rapor_Must_Top10fatura = value;
                OnPropertyChanged(nameof(Rapor_Must_Top10fatura)); 
            }
        }
        /// <summary>
        /// Satici only. Sarhatcy sets it false explicitly, even though several other product
        /// reports are true there.
        /// </summary>
        bool _Rapor_Urun_MalAkisi = false;
                [LocalizedCategory(enYazilar.userPermissions_category_partsOfApplication)]
                [LocalizedDisplayNameAttribute_Combined(enYazilar.UI_EnUst_Raporlar, enYazilar.common_skuProductsPlural, enYazilar.UI_EnUst_Raporlar_Urun_MalAkisi)]
                [JsonProperty]
                [_attrib_GUI_GorunebilirlikEnUst(enAppPart.Hasabat_Haryt_HarytlarynHereketi)]        public bool Rapor_Urun_MalAkisi { 
            get { return _Rapor_Urun_MalAkisi; }
            set { 
                _Rapor_Urun_MalAkisi = value;
                OnPropertyChanged(nameof(Rapor_Urun_MalAkisi)); 
            }
        }
        /// <summary>
        /// Cleared by the field chain before the switch. Only Satici sets it, and the other cases
        /// do not mention it.
        /// </summary>
        bool _Rapor_Urun_TekUrunAkisi = false;
                [LocalizedCategory(enYazilar.userPermissions_category_partsOfApplication)]
                [LocalizedDisplayNameAttribute_Combined(enYazilar.UI_EnUst_Raporlar, enYazilar.common_skuProductsPlural, enYazilar.UI_EnUst_Raporlar_Urun_1HarydynHereketleri)]
                [JsonProperty]
                [_attrib_GUI_GorunebilirlikEnUst(enAppPart.Hasabat_Haryt_1HarydynHereketleri)]        public bool Rapor_Urun_TekUrunAkisi { 
            get { return _Rapor_Urun_TekUrunAkisi; }
            set { 
                _Rapor_Urun_TekUrunAkisi = value;
                OnPropertyChanged(nameof(Rapor_Urun_TekUrunAkisi)); 
            }
        }
        /// <summary>
        /// Granted by Satici and Sarhatcy, and cleared by Kassa and Zakaz. Its attribute lists two
        /// enAppPart values.
        /// </summary>
        bool _Rapor_Urun_Ostatok = false;
                [LocalizedCategory(enYazilar.userPermissions_category_partsOfApplication)]
                [LocalizedDisplayNameAttribute_Combined(enYazilar.UI_EnUst_Raporlar, enYazilar.common_skuProductsPlural, enYazilar.UI_EnUst_Raporlar_Urun_Ostatok)]
                [JsonProperty]
                [_attrib_GUI_GorunebilirlikEnUst(enAppPart.Hasabat_Haryt_Ostatok, enAppPart.Hasabat_Haryt_OstatokDenesdir)]        public bool Rapor_Urun_Ostatok { 
            get { return _Rapor_Urun_Ostatok; }
            set { 
                _Rapor_Urun_Ostatok = value;
                OnPropertyChanged(nameof(Rapor_Urun_Ostatok)); 
            }
        }
        /// <summary>
        /// Satici only. Sarhatcy clears it in the same statement as Rapor_Urun_PriceListOsen.
        /// </summary>
        bool _Rapor_Urun_PriceList = false;
                [LocalizedCategory(enYazilar.userPermissions_category_partsOfApplication)]
                [LocalizedDisplayNameAttribute_Combined(enYazilar.UI_EnUst_Raporlar, enYazilar.common_skuProductsPlural, enYazilar.UI_EnUst_Raporlar_Urun_PriceList)]
                [JsonProperty]
                [_attrib_GUI_GorunebilirlikEnUst(enAppPart.Hasabat_Haryt_PraysList, enAppPart.Hasabat_Haryt_PraysListTsennik)]        public bool Rapor_Urun_PriceList { 
            get { return _Rapor_Urun_PriceList; }
            set {
                _Rapor_Urun_PriceList = value;
                OnPropertyChanged(nameof(Rapor_Urun_PriceList)); 
            }
        }
        /// <summary>
        /// Receives the same value as Rapor_Urun_PriceList in every constructor case.
        /// </summary>
        bool _Rapor_Urun_PriceListOsen = false;
                [LocalizedCategory(enYazilar.userPermissions_category_partsOfApplication)]
                [LocalizedDisplayNameAttribute_Combined(enYazilar.UI_EnUst_Raporlar, enYazilar.common_skuProductsPlural, enYazilar.UI_EnUst_Raporlar_Urun_PriceListPriceTag_Osen)]
                [JsonProperty]
                [_attrib_GUI_GorunebilirlikEnUst(enAppPart.Hasabat_Haryt_PraysListTsennik_Osen)]        public bool Rapor_Urun_PriceListOsen { 
            get { return _Rapor_Urun_PriceListOsen; }
            set { 
                _Rapor_Urun_PriceListOsen = value;
                OnPropertyChanged(nameof(Rapor_Urun_PriceListOsen)); 
            }
        }
        /// <summary>
        /// This flag is not part of the field reset chain, so its false comes from the initializer.
        /// Satici and Sarhatcy set it true, and Kassa and Zakaz set it false.
        /// </summary>
        bool _Rapor_Urun_AzalanUrunler = false;
                [LocalizedCategory(enYazilar.userPermissions_category_partsOfApplication)]
                [LocalizedDisplayNameAttribute_Combined(enYazilar.UI_EnUst_Raporlar, enYazilar.common_skuProductsPlural, enYazilar.UI_EnUst_Raporlar_Urun_AzalanUrunler)]
                [JsonProperty]
                [_attrib_GUI_GorunebilirlikEnUst(enAppPart.Hasabat_Haryt_AzalanHarytlar)]        public bool Rapor_Urun_AzalanUrunler { 
            get { return _Rapor_Urun_AzalanUrunler; }
            set { 
                _Rapor_Urun_AzalanUrunler = value;
                OnPropertyChanged(nameof(Rapor_Urun_AzalanUrunler)); 
            }
        }
        /// <summary>
        /// True for Satici and Sarhatcy, false for Kassa and Zakaz.
        /// </summary>
        bool _Rapor_Urun_FaturaListesi = false;
                [LocalizedCategory(enYazilar.userPermissions_category_partsOfApplication)]
                [LocalizedDisplayNameAttribute_Combined(enYazilar.UI_EnUst_Raporlar, enYazilar.common_skuProductsPlural, enYazilar.UI_EnUst_Raporlar_Urun_FaturaListesi)]
                [JsonProperty]
                [_attrib_GUI_GorunebilirlikEnUst(enAppPart.Hasabat_Haryt_FakturalarynSanawy)]        public bool Rapor_Urun_FaturaListesi { 
            get { return _Rapor_Urun_FaturaListesi; }
            set { 
                _Rapor_Urun_FaturaListesi = value;
                OnPropertyChanged(nameof(Rapor_Urun_FaturaListesi)); 
            }
        }
        /// <summary>
        /// Absent from every constructor case, so it keeps the initializer's false for all terminal
        /// types.
        /// </summary>
        bool _Rapor_Urun_GaralamaFakturaListesi = false;
                [LocalizedCategory(enYazilar.userPermissions_category_partsOfApplication)]
                [LocalizedDisplayNameAttribute_Combined(enYazilar.UI_EnUst_Raporlar, enYazilar.common_skuProductsPlural, enYazilar.UI_EnUst_Raporlar_Urun_GaralamaFaturaListesi)]
                [JsonProperty]
                [_attrib_GUI_GorunebilirlikEnUst(enAppPart.Hasabat_Haryt_GaralamaFakturalarynSanawy)]        public bool Rapor_Urun_GaralamaFakturaListesi { 
            get { return _Rapor_Urun_GaralamaFakturaListesi; }
            set { 
                _Rapor_Urun_GaralamaFakturaListesi = value;
                OnPropertyChanged(nameof(Rapor_Urun_GaralamaFakturaListesi)); 
            }
        }
        /// <summary>
        /// Granted by Satici and Sarhatcy, and cleared by Kassa and Zakaz.
        /// </summary>
        bool _Rapor_Urun_SonKulTar = false;
                [LocalizedCategory(enYazilar.userPermissions_category_partsOfApplication)]
                [LocalizedDisplayNameAttribute_Combined(enYazilar.UI_EnUst_Raporlar, enYazilar.common_skuProductsPlural, enYazilar.UI_EnUst_Raporlar_Urun_SonKullanimTarihi)]
                [JsonProperty]
                [_attrib_GUI_GorunebilirlikEnUst(enAppPart.Hasabat_Haryt_YaramlylykMohletleri)]        public bool Rapor_Urun_SonKulTar { 
            get { return _Rapor_Urun_SonKulTar; }
            set { 
                _Rapor_Urun_SonKulTar = value;
                OnPropertyChanged(nameof(Rapor_Urun_SonKulTar)); 
            }
        }
        /// <summary>
        /// Serialized under the key Rapor_Urun_Top10satislar, like the customer Top10 flag. No
        /// constructor case sets it.
        /// </summary>
        bool _Rapor_Urun_Top10 = false;
                [LocalizedCategory(enYazilar.userPermissions_category_partsOfApplication)]
                [JsonProperty(PropertyName = "Rapor_Urun_Top10satislar")]
                [LocalizedDisplayNameAttribute_Combined(enYazilar.UI_EnUst_Raporlar, enYazilar.common_skuProductsPlural, enYazilar.UI_Rpr_Top10title)]
                [_attrib_GUI_GorunebilirlikEnUst(enAppPart.Hasabat_Urun_Top10satislar)]        public bool Rapor_Urun_Top10 { 
            get { return _Rapor_Urun_Top10; }
            set { 
                _Rapor_Urun_Top10 = value;
                OnPropertyChanged(nameof(Rapor_Urun_Top10)); 
            }
        }
        /// <summary>
        /// Reset through the field before the switch. Satici sets it true, and the other three
        /// cases clear it through the property.
        /// </summary>
        bool _Rapor_GelirGider_FaturayaGore= false;
                [LocalizedCategory(enYazilar.userPermissions_category_partsOfApplication)]
                [LocalizedDisplayNameAttribute_Combined(enYazilar.UI_EnUst_Raporlar, enYazilar.UI_EnUst_Raporlar_GelirGider, enYazilar.UI_EnUst_Raporlar_GelirGider_FaturaBazinda)]
                [JsonProperty]
                [_attrib_GUI_GorunebilirlikEnUst(enAppPart.Hasabat_GirdejiCykdajy_FakturaGora)]        public bool Rapor_GelirGider_FaturayaGore { 
            get { return _Rapor_GelirGider_FaturayaGore; }
            set { 
                _Rapor_GelirGider_FaturayaGore = value;
                OnPropertyChanged(nameof(Rapor_GelirGider_FaturayaGore)); 
            }
        }
        
        /// <summary>
        /// Takes the same value as Rapor_GelirGider_FaturayaGore in every constructor case.
        /// </summary>
        bool _Rapor_GelirGider_UruneGore= false;
                [LocalizedCategory(enYazilar.userPermissions_category_partsOfApplication)]
                [LocalizedDisplayNameAttribute_Combined(enYazilar.UI_EnUst_Raporlar, enYazilar.UI_EnUst_Raporlar_GelirGider, enYazilar.UI_EnUst_Raporlar_GelirGider_UrunBazinda)]
                [JsonProperty]
                [_attrib_GUI_GorunebilirlikEnUst(enAppPart.Hasabat_GirdejiCykdajy_HarydaGora)]        public bool Rapor_GelirGider_UruneGore { 
            get { return _Rapor_GelirGider_UruneGore; }
            set { 
                _Rapor_GelirGider_UruneGore = value;
                OnPropertyChanged(nameof(Rapor_GelirGider_UruneGore)); 
            }
        }
        
        /// <summary>
        /// Cleared by the pre-switch field chain and granted by no case, so each terminal type
        /// starts without it.
        /// </summary>
        bool _Rapor_GelirGider_GaytarylanSatyslar= false;
                [LocalizedCategory(enYazilar.userPermissions_category_partsOfApplication)]
                [LocalizedDisplayNameAttribute_Combined(enYazilar.UI_EnUst_Raporlar, enYazilar.UI_EnUst_Raporlar_GelirGider, enYazilar.UI_Rpr_GelirGider_GaytarylanSatyslarTitle)]
                [JsonProperty]
                [_attrib_GUI_GorunebilirlikEnUst(enAppPart.Hasabat_GirdejiCykdajy_GaytarylanSatyslar)]        public bool Rapor_GelirGider_GaytarylanSatyslar { 
            get { return _Rapor_GelirGider_GaytarylanSatyslar; }
            set { 
                _Rapor_GelirGider_GaytarylanSatyslar = value;
                OnPropertyChanged(nameof(Rapor_GelirGider_GaytarylanSatyslar)); 
            }
        }
        /// <summary>
        /// Same as the returned-sales flag above: reset before the switch, and not set by any case.
        /// </summary>
        bool _Rapor_GelirGider_WozwratlarSatyssyz= false;
                [LocalizedCategory(enYazilar.userPermissions_category_partsOfApplication)]
                [LocalizedDisplayNameAttribute_Combined(enYazilar.UI_EnUst_Raporlar, enYazilar.UI_EnUst_Raporlar_GelirGider, enYazilar.UI_Rpr_GelirGider_SatyssyzWozratlarTitle)]
                [JsonProperty]
                [_attrib_GUI_GorunebilirlikEnUst(enAppPart.Hasabat_GirdejiCykdajy_SatyssyzWozwratlar)]        public bool Rapor_GelirGider_WozwratlarSatyssyz { 
            get { return _Rapor_GelirGider_WozwratlarSatyssyz; }
            set { 
                _Rapor_GelirGider_WozwratlarSatyssyz = value;
                OnPropertyChanged(nameof(Rapor_GelirGider_WozwratlarSatyssyz)); 
            }
        }

        /// <summary>
        /// Not assigned anywhere in the constructor. It relies on its initializer alone.
        /// </summary>
        bool _Rapor_GelirGider_Top10= false;
                [LocalizedCategory(enYazilar.userPermissions_category_partsOfApplication)]
                [LocalizedDisplayNameAttribute_Combined(enYazilar.UI_EnUst_Raporlar, enYazilar.UI_EnUst_Raporlar_GelirGider, enYazilar.UI_Rpr_Top10title)]
                [JsonProperty]
                [_attrib_GUI_GorunebilirlikEnUst(enAppPart.Hasabat_GirdejiCykdajy_Top10)]        public bool Rapor_GelirGider_Top10 { 
            get { return _Rapor_GelirGider_Top10; }
            set { 
                _Rapor_GelirGider_Top10 = value;
                OnPropertyChanged(nameof(Rapor_GelirGider_Top10)); 
            }
        }


        /// <summary>
        /// Satici only. The other three cases clear it alongside Rapor_GunSonucu.
        /// </summary>
        bool _Rapor_SimdikiDurum = false;
                [LocalizedCategory(enYazilar.userPermissions_category_partsOfApplication)]
                [LocalizedDisplayNameAttribute_Combined(enYazilar.UI_EnUst_Raporlar, enYazilar.UI_EnUst_Raporlar_SimdikiDurum)]
                [JsonProperty]
                [_attrib_GUI_GorunebilirlikEnUst(enAppPart.Hasabat_SuWagtkyYagday)]        public bool Rapor_SimdikiDurum { 
            get { return _Rapor_SimdikiDurum; }
            set { 
                _Rapor_SimdikiDurum = value;
                OnPropertyChanged(nameof(Rapor_SimdikiDurum)); 
            }
        }
        /// <summary>
        /// Satici sets it true. The other cases do not mention it, so the field reset before the
        /// switch leaves it false.
        /// </summary>
        bool _Rapor_SalesAndExpenses = false;
                [LocalizedCategory(enYazilar.userPermissions_category_partsOfApplication)]
                [LocalizedDisplayNameAttribute_Combined(enYazilar.UI_EnUst_Raporlar, enYazilar.UI_EnUst_Raporlar_SalesAndExpenses)]
                [JsonProperty]
                [_attrib_GUI_GorunebilirlikEnUst(enAppPart.Hasabat_SalesAndExpenses)]        public bool Rapor_SalesAndExpenses { 
            get { return _Rapor_SalesAndExpenses; }
            set { 
                _Rapor_SalesAndExpenses = value;
                OnPropertyChanged(nameof(Rapor_SalesAndExpenses)); 
            }
        }
        
        /// <summary>
        /// Granted only by Satici. The other cases rely on the reset chain's false.
        /// </summary>
        bool _Rapor_ParaTekDefterHareketleri= false;
                [LocalizedCategory(enYazilar.userPermissions_category_partsOfApplication)]
                [LocalizedDisplayNameAttribute_Combined(enYazilar.UI_EnUst_Raporlar, enYazilar.common_money_generally, enYazilar.UI_EnUst_Raporlar_ParaTekHesapHareketleri)]
                [JsonProperty]
                [_attrib_GUI_GorunebilirlikEnUst(enAppPart.Hasabat_PulBirDepderinHereketleri)]        public bool Rapor_ParaTekDefterHareketleri { 
            get { return _Rapor_ParaTekDefterHareketleri; }
            set { 
                _Rapor_ParaTekDefterHareketleri = value;
                OnPropertyChanged(nameof(Rapor_ParaTekDefterHareketleri)); 
            }
        }
        
        /// <summary>
        /// Satici only, with no explicit clearing elsewhere.
        /// </summary>
        bool _Rapor_ParaAkishlari= false;
                [LocalizedCategory(enYazilar.userPermissions_category_partsOfApplication)]
                [LocalizedDisplayNameAttribute_Combined(enYazilar.UI_EnUst_Raporlar, enYazilar.common_money_generally, enYazilar.UI_EnUst_Raporlar_ParaAkishlari)]
                [JsonProperty]
                [_attrib_GUI_GorunebilirlikEnUst(enAppPart.Hasabat_PullarynHereketleri)]        public bool Rapor_ParaAkishlari { 
            get { return _Rapor_ParaAkishlari; }
            set { 
                _Rapor_ParaAkishlari = value;
                OnPropertyChanged(nameof(Rapor_ParaAkishlari)); 
            }
        }
        
        /// <summary>
        /// Granted only by Satici. Its display name is built from three keys.
        /// </summary>
        bool _Rapor_Para_WalyutaKursTarihi= false;
                [LocalizedCategory(enYazilar.userPermissions_category_partsOfApplication)]
                [LocalizedDisplayNameAttribute_Combined(enYazilar.UI_EnUst_Raporlar, enYazilar.common_money_generally, enYazilar.UI_EnUst_Raporlar_Walyuta_KursUytgemegi)]
                [JsonProperty]
                [_attrib_GUI_GorunebilirlikEnUst(enAppPart.Hasabat_Pul_WalyutaKurslarynUytgemegi)]        public bool Rapor_Para_WalyutaKursTarihi { 
            get { return _Rapor_Para_WalyutaKursTarihi; }
            set { 
                _Rapor_Para_WalyutaKursTarihi = value;
                OnPropertyChanged(nameof(Rapor_Para_WalyutaKursTarihi)); 
            }
        }
        
        /// <summary>
        /// The display name joins four enYazilar keys. No constructor case grants this flag.
        /// </summary>
        bool _Rapor_Para_Top10akishlar= false;
                [LocalizedCategory(enYazilar.userPermissions_category_partsOfApplication)]
                [LocalizedDisplayNameAttribute_Combined(enYazilar.UI_EnUst_Raporlar, enYazilar.common_money_generally, enYazilar.UI_Rpr_Top10title, enYazilar.rpr_flowTitle)]
                [JsonProperty]
                [_attrib_GUI_GorunebilirlikEnUst(enAppPart.Hasabat_Pul_Top10hereketler)]        public bool Rapor_Para_Top10akishlar { 
            get { return _Rapor_Para_Top10akishlar; }
            set { 
                _Rapor_Para_Top10akishlar = value;
                OnPropertyChanged(nameof(Rapor_Para_Top10akishlar)); 
            }
        }
        /// <summary>
        /// Ties to three enAppPart values. Satici and Sarhatcy set it true, and Kassa and Zakaz
        /// clear it.
        /// </summary>
        bool _Rapor_Yanlislar = false;
                [LocalizedCategory(enYazilar.userPermissions_category_partsOfApplication)]
                [LocalizedDisplayNameAttribute_Combined(enYazilar.UI_EnUst_Raporlar, enYazilar.UI_EnUst_Raporlar_Yanlislar)]
                [JsonProperty]
                [_attrib_GUI_GorunebilirlikEnUst(enAppPart.Hasabat_Yalnyslar, enAppPart.Hasabat_Yalnyslar_Excele_Faktura, enAppPart.Hasabat_Yalnyslar_Excele_Kassa)]        public bool Rapor_Yanlislar { 
            get { return _Rapor_Yanlislar; }
            set { 
                _Rapor_Yanlislar = value;
                OnPropertyChanged(nameof(Rapor_Yanlislar)); 
            }
        }
        /// <summary>
        /// Like Rapor_Must_WagtyGecenTolegler, it is set true before the reset chain and escapes
        /// it. Satici keeps it, the other three cases clear it, and an unmatched terminal type
        /// keeps it true.
        /// </summary>
        bool _Rapor_GunSonucu = false;
                [LocalizedCategory(enYazilar.userPermissions_category_partsOfApplication)]
                [LocalizedDisplayNameAttribute_Combined(enYazilar.UI_EnUst_Raporlar, enYazilar.UI_EnUst_Raporlar_GunSonucu)]
                [JsonProperty]
                [_attrib_GUI_GorunebilirlikEnUst(enAppPart.Hasabat_BirGununNetijesi)]        public bool Rapor_GunSonucu { 
            get { return _Rapor_GunSonucu; }
            set { 
                _Rapor_GunSonucu = value;
                OnPropertyChanged(nameof(Rapor_GunSonucu)); 
            }
        }
        /// <summary>
        /// Set false through the property before the switch. Only Satici turns it on.
        /// </summary>
        bool _Rapor_Audit = false;
                [LocalizedCategory(enYazilar.userPermissions_category_partsOfApplication)]
                [LocalizedDisplayNameAttribute_Combined(enYazilar.UI_EnUst_Raporlar, enYazilar.UI_EnUst_Raporlar_Audit)]
                [JsonProperty]
                [_attrib_GUI_GorunebilirlikEnUst(enAppPart.Hasabat_Audit)]        public bool Rapor_Audit { 
            get { return _Rapor_Audit; }
            set { 
                _Rapor_Audit = value;
                OnPropertyChanged(nameof(Rapor_Audit)); 
            }
        }
        /// <summary>
        /// This property sits inside the field chain but is assigned through its setter, so, unlike
        /// its neighbours there, it notifies. Satici alone sets it true.
        /// </summary>
        bool _Rapor_ImHereOnMap = false;
                [LocalizedCategory(enYazilar.userPermissions_category_partsOfApplication)]
                [LocalizedDisplayNameAttribute_Combined(enYazilar.UI_EnUst_Raporlar, enYazilar.UI_EnUst_Raporlar_ImHereOnMap)]
                [JsonProperty]
                [_attrib_GUI_GorunebilirlikEnUst(enAppPart.Hasabat_ImHereOnMap)]        public bool Rapor_ImHereOnMap { 
            get { return _Rapor_ImHereOnMap; }
            set { 
                _Rapor_ImHereOnMap = value;
                OnPropertyChanged(nameof(Rapor_ImHereOnMap)); 
            }
        }
        /// <summary>
        /// Ties to two enAppPart values. Only Satici grants it.
        /// </summary>
        bool _Baska_Import = false;
                [LocalizedCategory(enYazilar.userPermissions_category_partsOfApplication)]
                [LocalizedDisplayNameAttribute_Combined(enYazilar.common_category_other, enYazilar.UI_EnUst_Genel_Import)]
                [JsonProperty]
                [_attrib_GUI_GorunebilirlikEnUst(enAppPart.Basga_Import_Haryt, enAppPart.Basga_Import_Musderi)]        public bool Baska_Import { 
            get { return _Baska_Import; }
            set { 
                _Baska_Import = value;
                OnPropertyChanged(nameof(Baska_Import)); 
            }
        }
        /// <summary>
        /// Paired with Baska_Import in every constructor case. Both are true only for Satici.
        /// </summary>
        bool _Baska_Export = false;
                [LocalizedCategory(enYazilar.userPermissions_category_partsOfApplication)]
                [LocalizedDisplayNameAttribute_Combined(enYazilar.common_category_other, enYazilar.UI_EnUst_Genel_Export)]
                [JsonProperty]
                [_attrib_GUI_GorunebilirlikEnUst(enAppPart.Basga_Export_Haryt, enAppPart.Basga_Export_Musderi)]        public bool Baska_Export { 
            get { return _Baska_Export; }
            set { 
                _Baska_Export = value;
                OnPropertyChanged(nameof(Baska_Export)); 
            }
        }

        /// <summary>
        /// Cleared twice before the switch, once through the property and once through the field.
        /// Only Satici sets it true.
        /// </summary>
        bool _Baska_Gulplar = false;
                [LocalizedCategory(enYazilar.userPermissions_category_partsOfApplication)]
                [LocalizedDisplayNameAttribute_Combined(enYazilar.common_category_other, enYazilar.UI_EnUst_Baska_Gulplar)]
                [JsonProperty]
                [_attrib_GUI_GorunebilirlikEnUst(enAppPart.Basga_Gulplar)]        public bool Baska_Gulplar { 
            get { return _Baska_Gulplar; }
            set { 
                _Baska_Gulplar = value;
                OnPropertyChanged(nameof(Baska_Gulplar)); 
            }
        }

        /// <summary>
        /// Satici grants it, and Sarhatcy, Kassa and Zakaz clear it explicitly.
        /// </summary>
        bool _Baska_UrunleriTopluDegistirmek = false;
                [LocalizedCategory(enYazilar.userPermissions_category_partsOfApplication)]
                [LocalizedDisplayNameAttribute_Combined(enYazilar.common_category_other, enYazilar.UI_EnUst_Baska_UrunleriToptanDegistirmek)]
                [JsonProperty]
                [_attrib_GUI_GorunebilirlikEnUst(enAppPart.Basga_HarytlaryBirbadaUytgetmek)]        public bool Baska_UrunleriTopluDegistirmek { 
            get { return _Baska_UrunleriTopluDegistirmek; }
            set { 
                _Baska_UrunleriTopluDegistirmek = value;
                OnPropertyChanged(nameof(Baska_UrunleriTopluDegistirmek)); 
            }
        }
        /// <summary>
        /// Reset in the field chain. Unlike the product counterpart above, no case sets it true.
        /// </summary>
        bool _Baska_MustleriTopluDegistirmek = false;
                [LocalizedCategory(enYazilar.userPermissions_category_partsOfApplication)]
                [LocalizedDisplayNameAttribute_Combined(enYazilar.common_category_other, enYazilar.UI_EnUst_Baska_MustleriToptanDegistirmek)]
                [JsonProperty]
                [_attrib_GUI_GorunebilirlikEnUst(enAppPart.Basga_MustleriBirbadaUytgetmek)]        public bool Baska_MustleriTopluDegistirmek { 
            get { return _Baska_MustleriTopluDegistirmek; }
            set { 
                _Baska_MustleriTopluDegistirmek = value;
                OnPropertyChanged(nameof(Baska_MustleriTopluDegistirmek)); 
            }
        }

        /// <summary>
        /// Set false through the property before the switch and true only for Satici.
        /// </summary>
        bool _Baska_BackupRestore_Backup = false;
        [LocalizedCategory(enYazilar.userPermissions_category_partsOfApplication)]
        [LocalizedDisplayNameAttribute_Combined(enYazilar.common_category_other, enYazilar.UI_EnUst_Baska_RestoreBackup_Backup)]
        [JsonProperty]
        [_attrib_GUI_GorunebilirlikEnUst(enAppPart.Basga_YDK_Backup)]public bool Baska_BackupRestore_Backup
        {
            get { return _Baska_BackupRestore_Backup; }
            set {
                _Baska_BackupRestore_Backup = value;
                OnPropertyChanged(nameof(Baska_BackupRestore_Backup));
            }
        }
        /// <summary>
        /// Cleared at the very end of the field chain, which is the first link to receive false. No
        /// case grants it.
        /// </summary>
        bool _Baska_BuyrukUzunHazirla = false;
                [LocalizedCategory(enYazilar.userPermissions_category_partsOfApplication)]
                [LocalizedDisplayNameAttribute_Combined(enYazilar.common_category_other, enYazilar.UI_EnUst_Baska_BuyrukUrunHazirla)]
                [JsonProperty]
                [_attrib_GUI_GorunebilirlikEnUst(enAppPart.Basga_BuyrukUrunHazirla)]        public bool Baska_BuyrukUzunHazirla { 
            get { return _Baska_BuyrukUzunHazirla; }
            set { 
                _Baska_BuyrukUzunHazirla = value;
                OnPropertyChanged(nameof(Baska_BuyrukUzunHazirla)); 
            }
        }

        /// <summary>
        /// The constructor does not assign this, so its false comes from the initializer alone.
        /// </summary>
        bool _Baska_ExternalDbSqliteExport = false;
                [LocalizedCategory(enYazilar.userPermissions_category_partsOfApplication)]
                [LocalizedDisplayNameAttribute_Combined(enYazilar.common_category_other, enYazilar.UI_EnUst_Baska_ExternalReportsDbExport)]
                [JsonProperty]
                [_attrib_GUI_GorunebilirlikEnUst(enAppPart.Basga_ExternalReportsDbExport)]        public bool Baska_ExternalDbSqliteExport { 
            get { return _Baska_ExternalDbSqliteExport; }
            set { 
                _Baska_ExternalDbSqliteExport = value;
                OnPropertyChanged(nameof(Baska_ExternalDbSqliteExport)); 
            }
        }
        /// <summary>
        /// Like the external export flag, this is untouched by the constructor and starts false for
        /// every terminal type.
        /// </summary>
        bool _Baska_HttpServer = false;
                [LocalizedCategory(enYazilar.userPermissions_category_partsOfApplication)]
                [LocalizedDisplayNameAttribute_Combined(enYazilar.common_category_other, enYazilar.UI_EnUst_Baska_HttpServer)]
                [JsonProperty]
                [_attrib_GUI_GorunebilirlikEnUst(enAppPart.Basga_HttpServer)]        public bool Baska_HttpServer { 
            get { return _Baska_HttpServer; }
            set { 
                _Baska_HttpServer = value;
                OnPropertyChanged(nameof(Baska_HttpServer)); 
            }
        }
        #endregion Access to specific parts of application
        #region Personal permissions of other     ara
        /// <summary>
        /// False from the initializer and again from the constructor, and no switch case changes
        /// it.
        /// </summary>
        bool _izin_TariheBagimsizCalisabilir = false;
        [LocalizedCategory(enYazilar.common_category_other)]
        [JsonProperty]
        [LocalizedDisplayName(Is3.enYazilar.userPermissions_general_permission_warningNotProhibition_dateForTheCashtxInvoiceIsNotInTheAllowedRange)] public bool izin_TariheBagimsizCalisabilir
        {
            get { return _izin_TariheBagimsizCalisabilir; }
            set
            {
                _izin_TariheBagimsizCalisabilir = value;
                OnPropertyChanged(nameof(izin_TariheBagimsizCalisabilir));
            }
        }
        /// <summary>
        /// Starts false for every terminal type. The constructor clears it through the property, so
        /// it notifies.
        /// </summary>
        bool _izin_baska_OnceyeGeriye1gunIzinli = false;
        [LocalizedCategory(enYazilar.common_category_other)]
        [JsonProperty]
        [LocalizedDisplayName(Is3.enYazilar.userPermissions_general_permission_allowYesterdayTodayTomorrowForTransactionsWhenDatePermissionIsAutomatic)] public bool izin_baska_OnceyeGeriye1gunIzinli
        {
            get { return _izin_baska_OnceyeGeriye1gunIzinli; }
            set
            {
                _izin_baska_OnceyeGeriye1gunIzinli = value;
                OnPropertyChanged(nameof(izin_baska_OnceyeGeriye1gunIzinli));
            }
        }

        /// <summary>
        /// A day count that the setter keeps within 0 to 90. It starts at 0, and the constructor
        /// writes 0 again through the setter.
        /// </summary>
        long _izin_baska_KacGunOnceyleAramaYapilsin = 0;
        [LocalizedCategory(enYazilar.common_category_other)]
        [JsonProperty]
        [LocalizedDisplayName(Is3.enYazilar.userPermissions_general_other_howManyBeforeTodayShouldStartDateBeWhenSearchingForInvoiceAndCashtx)] public long izin_baska_KacGunOnceyleAramaYapilsin
        {
            get { return _izin_baska_KacGunOnceyleAramaYapilsin; }
            set
            {
                // Out-of-range writes return early, so the field keeps its previous value, no
                // notification fires and the caller gets no error. Example: with 30 stored,
                // setting 120 or -1 leaves 30, while setting 90 stores 90 and notifies. JSON
                // values pass through this same setter, so a stored 200 is dropped and the
                // constructor's 0 remains.
                if (value < 0 || value > 90)
                    return;
                // This store and the notification below run only for values from 0 to 90
                // inclusive.
                _izin_baska_KacGunOnceyleAramaYapilsin = value;
                OnPropertyChanged(nameof(izin_baska_KacGunOnceyleAramaYapilsin));
            }
        }
        /// <summary>
        /// False for every terminal type, reset through the property in the constructor.
        /// </summary>
        bool _izin_baska_RaporTekMustdeToplamlarGorunsun = false;
        [LocalizedCategory(enYazilar.common_category_other)]
        [JsonProperty]
        [LocalizedDisplayName(Is3.enYazilar.userPermissions_general_other_allowViewingTotalsInSingleCustomersTransactionsReport)] public bool izin_baska_RaporTekMustdeToplamlarGorunsun
        {
            get { return _izin_baska_RaporTekMustdeToplamlarGorunsun; }
            set
            {
                _izin_baska_RaporTekMustdeToplamlarGorunsun = value;
                OnPropertyChanged(nameof(izin_baska_RaporTekMustdeToplamlarGorunsun));
            }
        }

        /// <summary>
        /// Unlike the two neighbouring report-total flags, this one defaults to true. The
        /// constructor writes true again through the field right after its big reset chain.
        /// </summary>
        bool _izin_baska_RaporHarytOstatokToplamlarGorunsun = true;
        [LocalizedCategory(enYazilar.common_category_other)]
        [LocalizedDisplayName(Is3.enYazilar.userPermissions_general_other_allowViewingTotalsInProductsInStockReport)]
        [JsonProperty]
        public bool izin_baska_RaporHarytOstatokToplamlarGorunsun
        {
            get { return _izin_baska_RaporHarytOstatokToplamlarGorunsun; }
            set
            {
                _izin_baska_RaporHarytOstatokToplamlarGorunsun = value;
                OnPropertyChanged(nameof(izin_baska_RaporHarytOstatokToplamlarGorunsun));
            }
        }

        /// <summary>
        /// Starts false. The constructor clears it through the property regardless of terminal
        /// type.
        /// </summary>
        bool _izin_baska_RaporGunSonucuToplamlarGorunsun = false;
        [LocalizedCategory(enYazilar.common_category_other)]
        [JsonProperty]
        [LocalizedDisplayName(Is3.enYazilar.userPermissions_general_other_allowViewingTotalsInSingleDayResultReport)] public bool izin_baska_RaporGunSonucuToplamlarGorunsun
        {
            get { return _izin_baska_RaporGunSonucuToplamlarGorunsun; }
            set
            {
                _izin_baska_RaporGunSonucuToplamlarGorunsun = value;
                OnPropertyChanged(nameof(izin_baska_RaporGunSonucuToplamlarGorunsun));
            }
        }
        /// <summary>
        /// Cleared at the top of the constructor and never reassigned there, so each terminal type
        /// starts with it false.
        /// </summary>
        bool _izin_BuTerminalinFaturalariniUrunlerinPrinterlerineGonderme = false;
        [LocalizedCategory(enYazilar.common_category_other)]
        [JsonProperty]
        [LocalizedDisplayName(Is3.enYazilar.userPermissions_general_permission_doNotSendInvoiceToSkusPrinters)] public bool izin_BuTerminalinFaturalariniUrunlerinPrinterlerineGonderme
        {
            get { return _izin_BuTerminalinFaturalariniUrunlerinPrinterlerineGonderme; }
            set
            {
                _izin_BuTerminalinFaturalariniUrunlerinPrinterlerineGonderme = value;
                OnPropertyChanged(nameof(izin_BuTerminalinFaturalariniUrunlerinPrinterlerineGonderme));
            }
        }
        /// <summary>
        /// Handled like the previous printer flag: false for each terminal type, with no per-type
        /// override.
        /// </summary>
        bool _izin_BuTerminalinFaturalariniMusterilerinPrinterlerineGoderme = false;
        [LocalizedCategory(enYazilar.common_category_other)]
        [JsonProperty]
        [LocalizedDisplayName(Is3.enYazilar.userPermissions_general_permission_doNotSendInvoiceToCustomersPrinters)] public bool izin_BuTerminalinFaturalariniMusterilerinPrinterlerineGoderme
        {
            get { return _izin_BuTerminalinFaturalariniMusterilerinPrinterlerineGoderme; }
            set
            {
                _izin_BuTerminalinFaturalariniMusterilerinPrinterlerineGoderme = value;
                OnPropertyChanged(nameof(izin_BuTerminalinFaturalariniMusterilerinPrinterlerineGoderme));
            }
        }
        /// <summary>
        /// Defaults to true. The constructor reassigns true through the field, which skips
        /// notification, and no terminal case changes it.
        /// </summary>
        bool _izin_Gorebilir_DepoDurumlarini = true;
        [LocalizedCategory(enYazilar.common_category_other)]
        [JsonProperty]
        [LocalizedDisplayName(Is3.enYazilar.userPermissions_general_permission_canSee_skuRemaindersInDirectoryAndInvoice)] public bool izin_Gorebilir_DepoDurumlarini
        {
            get { return _izin_Gorebilir_DepoDurumlarini; }
            set
            {
                _izin_Gorebilir_DepoDurumlarini = value;
                OnPropertyChanged(nameof(izin_Gorebilir_DepoDurumlarini));
            }
        }

        /// <summary>
        /// Starts true, but Kassa and Zakaz clear it through the property, so only Satici and
        /// Sarhatcy keep it true.
        /// </summary>
        bool _izin_Gorebilir_UrunGirisleriniKartta = true;
        [LocalizedCategory(enYazilar.common_category_other)]
        [JsonProperty]
        [LocalizedDisplayName(Is3.enYazilar.userPermissions_general_permission_canSeeOnSkuDirectory_inboundInvoices)] public bool izin_Gorebilir_UrunGirisleriniKartta
        {
            get { return _izin_Gorebilir_UrunGirisleriniKartta; }
            set
            {
                _izin_Gorebilir_UrunGirisleriniKartta = value;
                OnPropertyChanged(nameof(izin_Gorebilir_UrunGirisleriniKartta));
            }
        }
        /// <summary>
        /// True from the initializer and from the field write in the constructor. No case overrides
        /// it.
        /// </summary>
        bool _izin_Gorebilir_UrunSatislariniKartta = true;
        [LocalizedCategory(enYazilar.common_category_other)]
        [JsonProperty]
        [LocalizedDisplayName(Is3.enYazilar.userPermissions_general_permission_canSeeOnSkuDirectory_saleInvoices)] public bool izin_Gorebilir_UrunSatislariniKartta
        {
            get { return _izin_Gorebilir_UrunSatislariniKartta; }
            set
            {
                _izin_Gorebilir_UrunSatislariniKartta = value;
                OnPropertyChanged(nameof(izin_Gorebilir_UrunSatislariniKartta));
            }
        }
       

        /// <summary>
        /// False for each terminal type. The constructor clears it near the top through the
        /// property.
        /// </summary>
        bool _izin_baska_Degistirebilir_UrunAdini = false;
        [LocalizedCategory(enYazilar.common_category_other)]
        [JsonProperty]
        [LocalizedDisplayName(Is3.enYazilar.userPermissions_general_permission_canModify_nameOfTheSku)] public bool izin_baska_Degistirebilir_UrunAdini
        {
            get { return _izin_baska_Degistirebilir_UrunAdini; }
            set
            {
                _izin_baska_Degistirebilir_UrunAdini = value;
                OnPropertyChanged(nameof(izin_baska_Degistirebilir_UrunAdini));
            }
        }
        /// <summary>
        /// Starts false. No switch case grants it.
        /// </summary>
        bool _izin_baska_Urun_0_a_Satilabilir = false;
        [LocalizedCategory(enYazilar.common_category_other)]
        [JsonProperty]
        [LocalizedDisplayName(Is3.enYazilar.userPermissions_general_permission_sku_canSellAt0price)] public bool izin_baska_Urun_0_a_Satilabilir
        {
            get { return _izin_baska_Urun_0_a_Satilabilir; }
            set
            {
                _izin_baska_Urun_0_a_Satilabilir = value;
                OnPropertyChanged(nameof(izin_baska_Urun_0_a_Satilabilir));
            }
        }

        /// <summary>
        /// Like the zero-price sale flag, this one is cleared in the constructor and left false by
        /// every case.
        /// </summary>
        bool _izin_baska_Urun_0_dan_SatinAlinabilir = false;
        [LocalizedCategory(enYazilar.common_category_other)]
        [JsonProperty]
        [LocalizedDisplayName(Is3.enYazilar.userPermissions_general_permission_sku_canBuyAt0price)] public bool izin_baska_Urun_0_dan_SatinAlinabilir
        {
            get { return _izin_baska_Urun_0_dan_SatinAlinabilir; }
            set
            {
                _izin_baska_Urun_0_dan_SatinAlinabilir = value;
                OnPropertyChanged(nameof(izin_baska_Urun_0_dan_SatinAlinabilir));
            }
        }

        /// <summary>
        /// Reset to false through the field near the end of the constructor, so that reset sends no
        /// notification.
        /// </summary>
        bool _izinHarytGozlenendeGosmacaWalyutadakylarynEsasyWalyutadakyBahasyHemGorkezilsin = false;
        [LocalizedCategory(enYazilar.common_category_other)]
        [JsonProperty]
        [LocalizedDisplayName(Is3.enYazilar.userPermissions_general_other_whenSearchingForSkuShowPriceInMainCurrencyIfSkuPriceNotInMainCurrency)] public bool izinHarytGozlenendeGosmacaWalyutadakylarynEsasyWalyutadakyBahasyHemGorkezilsin {
            get { return _izinHarytGozlenendeGosmacaWalyutadakylarynEsasyWalyutadakyBahasyHemGorkezilsin; }
            set
            {
                _izinHarytGozlenendeGosmacaWalyutadakylarynEsasyWalyutadakyBahasyHemGorkezilsin = value;
                OnPropertyChanged(nameof(izinHarytGozlenendeGosmacaWalyutadakylarynEsasyWalyutadakyBahasyHemGorkezilsin));
            }
        }

        /// <summary>
        /// True from the initializer and restored through the field in the constructor. No case
        /// changes it.
        /// </summary>
        bool _izin_Gorebilir_MustDurumlarini = true;
        [LocalizedCategory(enYazilar.common_category_other)]
        [JsonProperty]
        [LocalizedDisplayName(Is3.enYazilar.userPermissions_general_permission_canSee_totalBalanceOfTheCounteragentInDirectory)] public bool izin_Gorebilir_MustDurumlarini
        {
            get { return _izin_Gorebilir_MustDurumlarini; }
            set
            {
                _izin_Gorebilir_MustDurumlarini = value;
                OnPropertyChanged(nameof(izin_Gorebilir_MustDurumlarini));
            }
        }

        /// <summary>
        /// False for every terminal type, cleared through the property.
        /// </summary>
        bool _izin_baska_Degistirebilir_KAgentAdini = false;
        [LocalizedCategory(enYazilar.common_category_other)]
        [JsonProperty]
        [LocalizedDisplayName(Is3.enYazilar.userPermissions_general_permission_canModify_nameOfTheCustomerOrEmployee)] public bool izin_baska_Degistirebilir_KAgentAdini
        {
            get { return _izin_baska_Degistirebilir_KAgentAdini; }
            set
            {
                _izin_baska_Degistirebilir_KAgentAdini = value;
                OnPropertyChanged(nameof(izin_baska_Degistirebilir_KAgentAdini));
            }
        }
        /// <summary>
        /// Starts false and stays false after construction, whichever terminal type is passed.
        /// </summary>
        bool _izin_baska_KAgentKoduAdindanDahaOnemli = false;
        [LocalizedCategory(enYazilar.common_category_other)]
        [JsonProperty]
        [LocalizedDisplayName(Is3.enYazilar.userPermissions_general_permission_codeOfCounteragentIsMoreImportantThanNameWhenSearching)] public bool izin_baska_KAgentKoduAdindanDahaOnemli
        {
            get { return _izin_baska_KAgentKoduAdindanDahaOnemli; }
            set
            {
                _izin_baska_KAgentKoduAdindanDahaOnemli = value;
                OnPropertyChanged(nameof(izin_baska_KAgentKoduAdindanDahaOnemli));
            }
        }
        
        /// <summary>
        /// Not granted by any case. The constructor writes false through the property.
        /// </summary>
        bool _izin_baska_mustAramaOlsunMustVeIsciByDefault = false;
        [LocalizedCategory(enYazilar.common_category_other)]
        [JsonProperty]
        [LocalizedDisplayName(Is3.enYazilar.userPermissions_general_other_whenSearchingForCustomerLookForBothCustomersAndEmployees)] public bool izin_baska_mustAramaOlsunMustVeIsciByDefault
        {
            get { return _izin_baska_mustAramaOlsunMustVeIsciByDefault; }
            set
            {
                _izin_baska_mustAramaOlsunMustVeIsciByDefault = value;
                OnPropertyChanged(nameof(izin_baska_mustAramaOlsunMustVeIsciByDefault));
            }
        }

        /// <summary>
        /// Defaults to true. The constructor sets it through the field, outside the property chain
        /// that sets the other SKU hyperlink flags.
        /// </summary>
        bool _izin_Hyperlink_Urun_GorunsunYuzdesi = true;
        [LocalizedCategory(enYazilar.userPermissions_category_skuHyperlink)]
        [JsonProperty]
        [LocalizedDisplayName(Is3.enYazilar.userPermissions_general_permission_canSeeOnSkuDirectory_percentage)] public bool izin_Hyperlink_Urun_GorunsunYuzdesi
        {
            get { return _izin_Hyperlink_Urun_GorunsunYuzdesi; }
            set
            {
                _izin_Hyperlink_Urun_GorunsunYuzdesi = value;
                OnPropertyChanged(nameof(izin_Hyperlink_Urun_GorunsunYuzdesi));
            }
        }
        /// <summary>
        /// Set true by the nine-property chain in the constructor, so it notifies once there.
        /// </summary>
        bool _izin_Hyperlnik_Urun_GorunsinEsasyAlysBahasy = true;
        [LocalizedCategory(enYazilar.userPermissions_category_skuHyperlink)]
        [JsonProperty]
        [LocalizedDisplayName(Is3.enYazilar.userPermissions_general_permission_hyperlink_sku_displayMainPurchasePrice)] public bool izin_Hyperlnik_Urun_GorunsinEsasyAlysBahasy
        {
            get { return _izin_Hyperlnik_Urun_GorunsinEsasyAlysBahasy; }
            set
            {
                _izin_Hyperlnik_Urun_GorunsinEsasyAlysBahasy = value;
                OnPropertyChanged(nameof(izin_Hyperlnik_Urun_GorunsinEsasyAlysBahasy));
            }
        }

        /// <summary>
        /// Receives true from the same chain, and no switch case changes it.
        /// </summary>
        bool _izin_Hyperlnik_Urun_GorunsinMinimumSatysBahasy = true;
        [LocalizedCategory(enYazilar.userPermissions_category_skuHyperlink)]
        [JsonProperty]
        [LocalizedDisplayName(Is3.enYazilar.userPermissions_general_permission_hyperlink_sku_displayMinimumSalePrice)] public bool izin_Hyperlnik_Urun_GorunsinMinimumSatysBahasy
        {
            get { return _izin_Hyperlnik_Urun_GorunsinMinimumSatysBahasy; }
            set
            {
                _izin_Hyperlnik_Urun_GorunsinMinimumSatysBahasy = value;
                OnPropertyChanged(nameof(izin_Hyperlnik_Urun_GorunsinMinimumSatysBahasy));
            }
        }
        /// <summary>
        /// True by default and from the constructor chain.
        /// </summary>
        bool _izin_Hyperlnik_Urun_GorunsinPrihodlarButtony = true;
        [LocalizedCategory(enYazilar.userPermissions_category_skuHyperlink)]
        [JsonProperty]
        [LocalizedDisplayName(Is3.enYazilar.userPermissions_general_permission_hyperlink_sku_canSeeInboundInvoices)] public bool izin_Hyperlnik_Urun_GorunsinPrihodlarButtony
        {
            get { return _izin_Hyperlnik_Urun_GorunsinPrihodlarButtony; }
            set
            {
                _izin_Hyperlnik_Urun_GorunsinPrihodlarButtony = value;
                OnPropertyChanged(nameof(izin_Hyperlnik_Urun_GorunsinPrihodlarButtony));
            }
        }
        /// <summary>
        /// Part of the same hyperlink chain. It is true for each terminal type.
        /// </summary>
        bool _izin_Hyperlnik_Urun_GorunsinSatyslarButtony = true;
        [LocalizedCategory(enYazilar.userPermissions_category_skuHyperlink)]
        [JsonProperty]
        [LocalizedDisplayName(Is3.enYazilar.userPermissions_general_permission_hyperlink_sku_canSeeSaleInvoices)] public bool izin_Hyperlnik_Urun_GorunsinSatyslarButtony
        {
            get { return _izin_Hyperlnik_Urun_GorunsinSatyslarButtony; }
            set
            {
                _izin_Hyperlnik_Urun_GorunsinSatyslarButtony = value;
                OnPropertyChanged(nameof(izin_Hyperlnik_Urun_GorunsinSatyslarButtony));
            }
        }
        /// <summary>
        /// True from the initializer and from the rightmost end of the constructor's hyperlink
        /// chain.
        /// </summary>
        bool _izin_Hyperlink_Gorebilir_Urun = true;
        [LocalizedCategory(enYazilar.userPermissions_category_hyperlinkPreviewAllowWhat)]
        [JsonProperty]
        [LocalizedDisplayName(enYazilar.common_skuProductSingular)] public bool izin_Hyperlink_Gorebilir_Urun {
            get { return _izin_Hyperlink_Gorebilir_Urun; }
            set {
                _izin_Hyperlink_Gorebilir_Urun = value;
                OnPropertyChanged(nameof(izin_Hyperlink_Gorebilir_Urun));
            }
        }

        /// <summary>
        /// Part of the hyperlink chain, so it starts true whatever the terminal type.
        /// </summary>
        bool _izin_Hyperlink_Gorebilir_Fatura = true;
        [LocalizedCategory(enYazilar.userPermissions_category_hyperlinkPreviewAllowWhat)]
        [JsonProperty]
        [LocalizedDisplayName(Is3.enYazilar.common_invoiceSingular_generally)] public bool izin_Hyperlink_Gorebilir_Fatura {
            get { return _izin_Hyperlink_Gorebilir_Fatura; }
            set {
                _izin_Hyperlink_Gorebilir_Fatura = value;
                    OnPropertyChanged(nameof(izin_Hyperlink_Gorebilir_Fatura));
            }
        }
        /// <summary>
        /// True for every terminal type, set through the property chain.
        /// </summary>
        bool _izin_Hyperlink_Gorebilir_KasaIslemi = true;
        [LocalizedCategory(enYazilar.userPermissions_category_hyperlinkPreviewAllowWhat)]
        [JsonProperty]
        [LocalizedDisplayName(Is3.enYazilar.common_cashtxSingular_generally)] public bool izin_Hyperlink_Gorebilir_KasaIslemi {
            get { return _izin_Hyperlink_Gorebilir_KasaIslemi; }
            set {
                _izin_Hyperlink_Gorebilir_KasaIslemi = value;
                OnPropertyChanged(nameof(izin_Hyperlink_Gorebilir_KasaIslemi));
            }
        }
        /// <summary>
        /// Same treatment as the other preview flags: true through the chain.
        /// </summary>
        bool _izin_Hyperlink_Gorebilir_Terminal = true;
        [LocalizedCategory(enYazilar.userPermissions_category_hyperlinkPreviewAllowWhat)]
        [JsonProperty]
        [LocalizedDisplayName(Is3.enYazilar.common_userSingular)] public bool izin_Hyperlink_Gorebilir_Terminal {
            get { return _izin_Hyperlink_Gorebilir_Terminal; }
            set {
                _izin_Hyperlink_Gorebilir_Terminal = value;
                OnPropertyChanged(nameof(izin_Hyperlink_Gorebilir_Terminal));
            }
        }
        /// <summary>
        /// The leftmost property chain ends here, and it receives true like the rest.
        /// </summary>
        bool _izin_Hyperlink_Gorebilir_MustVeIsci = true;
        [LocalizedCategory(enYazilar.userPermissions_category_hyperlinkPreviewAllowWhat)]
        [JsonProperty]
        [LocalizedDisplayName(Is3.enYazilar.userPermissions_general_permission_hyperlink_previewAllowCustomerAndEmployee)] public bool izin_Hyperlink_Gorebilir_MustVeIsci
        {
            get { return _izin_Hyperlink_Gorebilir_MustVeIsci; }
            set
            {
                _izin_Hyperlink_Gorebilir_MustVeIsci = value;
                OnPropertyChanged(nameof(izin_Hyperlink_Gorebilir_MustVeIsci));
            }
        }


        /// <summary>
        /// True from the initializer and again from a field assignment near the end of the
        /// constructor.
        /// </summary>
        bool _izin_MustKarti_Hyperlink_acabilirFaturayi = true;
        [LocalizedCategory(enYazilar.userPermissions_category_counteragentHyperlink)]
        [JsonProperty]
        [LocalizedDisplayName(Is3.enYazilar.userPermissions_general_counterAgentDirectory_allowPreviewOpening_invoice)] public bool izin_MustKarti_Hyperlink_acabilirFaturayi
        {
            get { return _izin_MustKarti_Hyperlink_acabilirFaturayi; }
            set
            {
                _izin_MustKarti_Hyperlink_acabilirFaturayi = value;
                OnPropertyChanged(nameof(izin_MustKarti_Hyperlink_acabilirFaturayi));
            }
        }

        /// <summary>
        /// Shares that field assignment with the invoice flag above, so the two start equal.
        /// </summary>
        bool _izin_MustKarti_Hyperlink_acabilirKasaIslemini = true;
        [LocalizedCategory(enYazilar.userPermissions_category_counteragentHyperlink)]
        [JsonProperty]
        [LocalizedDisplayName(Is3.enYazilar.userPermissions_general_counterAgentDirectory_allowPreviewOpening_cashtx)] public bool izin_MustKarti_Hyperlink_acabilirKasaIslemini
        {
            get { return _izin_MustKarti_Hyperlink_acabilirKasaIslemini; }
            set
            {
                _izin_MustKarti_Hyperlink_acabilirKasaIslemini = value;
                OnPropertyChanged(nameof(izin_MustKarti_Hyperlink_acabilirKasaIslemini));
            }
        }

        /// <summary>
        /// Set true through the field in the same statement as the two counteragent hyperlink
        /// flags.
        /// </summary>
        bool _izin_RaporHyperlink_GirisFaturalar = true;
        [LocalizedCategory(enYazilar.userPermissions_category_reportsHyperlink)]
        [JsonProperty]
        [LocalizedDisplayName(Is3.enYazilar.common_invoiceSingular_inboundDirection)] public bool izin_RaporHyperlink_GirisFaturalar
        {
            get { return _izin_RaporHyperlink_GirisFaturalar; }
            set
            {
                _izin_RaporHyperlink_GirisFaturalar = value;
                OnPropertyChanged(nameof(izin_RaporHyperlink_GirisFaturalar));
            }
        }
        /// <summary>
        /// Get access to http server part that responses with application remainder of SKUs of ERP
        /// </summary>
        [LocalizedCategory(enYazilar.userPermissions_category_httpServer)]
        [JsonProperty]
        [LocalizedDisplayName(Is3.enYazilar.userPermissions_general_httpServer_allowGet_remainderOf_productsInWarehouse)] public bool izin_HttpServer_Ostatok_Urun { get; set; }
        /// <summary>
        /// Auto-property with no backing field and no OnPropertyChanged call, so changes to it
        /// produce no notification. It defaults to false and is not set by the constructor for any
        /// terminal type.
        /// </summary>
        [LocalizedCategory(enYazilar.userPermissions_category_httpServer)]
        [JsonProperty]
        [LocalizedDisplayName(Is3.enYazilar.userPermissions_general_httpServer_allowGet_remainderOf_counteragent)] public bool izin_HttpServer_Ostatok_Must { get; set; }
        /// <summary>
        /// Same shape as the other HTTP-server flags: false until set, with no notification on
        /// change.
        /// </summary>
        [LocalizedCategory(enYazilar.userPermissions_category_httpServer)]
        [JsonProperty]
        [LocalizedDisplayName(Is3.enYazilar.userPermissions_general_httpServer_allowGet_remainderOf_book)] public bool izin_HttpServer_Ostatok_Depder { get; set; }
        /// <summary>
        /// Not touched by the constructor. A fresh object has it false whatever the terminal type.
        /// </summary>
        [LocalizedCategory(enYazilar.userPermissions_category_httpServer)]
        [JsonProperty]
        [LocalizedDisplayName(Is3.enYazilar.userPermissions_general_httpServer_allowGet_allEnvelopesCashTxsAndInvoices)] public bool izin_HttpServer_Ostatok_ZarflarHepsi { get; set; }

        /// <summary>
        /// The first of the HTTP-server save flags. Like the remainder flags it is an auto-property
        /// that starts false.
        /// </summary>
        [LocalizedCategory(enYazilar.userPermissions_category_httpServer)]
        [JsonProperty]
        [LocalizedDisplayName(Is3.enYazilar.userPermissions_general_httpServer_allowPostSave_measureUnit)] public bool izin_HttpServer_Crud_olcu { get; set; }
        /// <summary>
        /// False by default. It is serialized because it carries JsonProperty.
        /// </summary>
        [LocalizedCategory(enYazilar.userPermissions_category_httpServer)]
        [JsonProperty]
        [LocalizedDisplayName(Is3.enYazilar.userPermissions_general_httpServer_allowPostSave_book)] public bool izin_HttpServer_Crud_defter { get; set; }
        /// <summary>
        /// Starts false and changes only by direct assignment or by loading JSON.
        /// </summary>
        [LocalizedCategory(enYazilar.userPermissions_category_httpServer)]
        [JsonProperty]
        [LocalizedDisplayName(Is3.enYazilar.userPermissions_general_httpServer_allowPostSave_warehouse)] public bool izin_HttpServer_Crud_depo { get; set; }
        /// <summary>
        /// Same default and behaviour as the other save flags.
        /// </summary>
        [LocalizedCategory(enYazilar.userPermissions_category_httpServer)]
        [JsonProperty]
        [LocalizedDisplayName(Is3.enYazilar.userPermissions_general_httpServer_allowPostSave_currency)] public bool izin_HttpServer_Crud_dovuz { get; set; }
        /// <summary>
        /// A product-level save flag. The three price-update flags below are separate properties,
        /// so each must be granted on its own.
        /// </summary>
        [LocalizedCategory(enYazilar.userPermissions_category_httpServer)]
        [JsonProperty]
        [LocalizedDisplayName(Is3.enYazilar.userPermissions_general_httpServer_allowPostSave_skuProduct)] public bool izin_HttpServer_Crud_urun { get; set; }
        /// <summary>
        /// Independent of the general product save flag above. Both default to false.
        /// </summary>
        [LocalizedCategory(enYazilar.userPermissions_category_httpServer)]
        [JsonProperty]
        [LocalizedDisplayName(Is3.enYazilar.userPermissions_general_httpServer_allowPostUpdateSku_mainSalePrice)] public bool izin_HttpServer_Crud_urun_update_mainSalePrice { get; set; }
        /// <summary>
        /// Granted separately from the main sale price flag.
        /// </summary>
        [LocalizedCategory(enYazilar.userPermissions_category_httpServer)]
        [JsonProperty]
        [LocalizedDisplayName(Is3.enYazilar.userPermissions_general_httpServer_allowPostUpdateSku_mainPurchasePrice)] public bool izin_HttpServer_Crud_urun_update_mainPurchasePrice { get; set; }
        /// <summary>
        /// The last of the three price-update flags, also false until set.
        /// </summary>
        [LocalizedCategory(enYazilar.userPermissions_category_httpServer)]
        [JsonProperty]
        [LocalizedDisplayName(Is3.enYazilar.userPermissions_general_httpServer_allowPostUpdateSku_minimumSalePrice)] public bool izin_HttpServer_Crud_urun_update_minimumSalePrice { get; set; }
        /// <summary>
        /// False by default, with no constructor override.
        /// </summary>
        [LocalizedCategory(enYazilar.userPermissions_category_httpServer)]
        [JsonProperty]
        [LocalizedDisplayName(Is3.enYazilar.userPermissions_general_httpServer_allowPostSave_customer)] public bool izin_HttpServer_Crud_musteri { get; set; }
        /// <summary>
        /// Starts false for every terminal type.
        /// </summary>
        [LocalizedCategory(enYazilar.userPermissions_category_httpServer)]
        [JsonProperty]
        [LocalizedDisplayName(Is3.enYazilar.userPermissions_general_httpServer_allowPostSave_draftInvoice)] public bool izin_HttpServer_Crud_draftInvoice { get; set; }
        /// <summary>
        /// The last HTTP-server flag. It behaves like the others: auto-property, default false, no
        /// notification.
        /// </summary>
        [LocalizedCategory(enYazilar.userPermissions_category_httpServer)]
        [JsonProperty]
        [LocalizedDisplayName(Is3.enYazilar.userPermissions_general_httpServer_allowPostSave_draftCashTx)] public bool izin_HttpServer_Crud_draftCashTransaction { get; set; }

        /// <summary>
        /// Starts null, and the constructor assigns null again through the property. Code reading
        /// this list must allow for null.
        /// </summary>
        Bulunanlar<AraPar_Ambar> _izinHarytGozlenendeHaysyAmbarlarUcinOstatokGorkezilsin = null;
        /// <summary>
        /// Browsable(false) keeps the list out of property-grid style editors, while JsonProperty
        /// still saves it.
        /// </summary>
        [JsonProperty]
        [Browsable(false)]
        public Bulunanlar<AraPar_Ambar> izinHarytGozlenendeHaysyAmbarlarUcinOstatokGorkezilsin
        {
            get { return _izinHarytGozlenendeHaysyAmbarlarUcinOstatokGorkezilsin; }
            set {
                // Only replacing the whole list runs this setter and notifies. Adding or removing
                // items inside the existing list does not pass through here.
                _izinHarytGozlenendeHaysyAmbarlarUcinOstatokGorkezilsin = value;
                OnPropertyChanged(nameof(izinHarytGozlenendeHaysyAmbarlarUcinOstatokGorkezilsin));
            }
        }

        /// <summary>
        /// Same contract as the warehouse list above: null until assigned, hidden from grids, and
        /// still serialized.
        /// </summary>
        Bulunanlar<AraPar_Depder> _izinMusdGozlenendeHaysyDepderlerUcinYagdayGorkezilsin = null;
        [JsonProperty]
        [Browsable(false)]
        public Bulunanlar<AraPar_Depder> izinMusdGozlenendeHaysyDepderlerUcinYagdayGorkezilsin {
            get { return _izinMusdGozlenendeHaysyDepderlerUcinYagdayGorkezilsin; }
            set {
                // Notifies only on reference replacement, as with the other list.
                _izinMusdGozlenendeHaysyDepderlerUcinYagdayGorkezilsin = value;
                OnPropertyChanged(nameof(izinMusdGozlenendeHaysyDepderlerUcinYagdayGorkezilsin));
            }
        }
        #endregion Personal permissions of other

        #region Constructor
        /// <summary>
        /// Chains to the Satici profile. Newtonsoft uses this public parameterless constructor, so
        /// JSON keys missing from a stored profile keep the Satici defaults.
        /// </summary>
        public Izin_Ana() : this(enTerminalTipi.Satici) { }

        /// <summary>
        /// Works in two phases, first a baseline common to every type and then a switch that
        /// overrides chosen flags per type. The switch must stay last, or the baseline resets would
        /// undo the per-type grants.
        /// </summary>
        public Izin_Ana(enTerminalTipi tipTerminalin) {
            // Both printer flags are cleared here and not touched again, so they are false for
            // each terminal type.
            izin_BuTerminalinFaturalariniUrunlerinPrinterlerineGonderme = false;
            izin_BuTerminalinFaturalariniMusterilerinPrinterlerineGoderme = false;

            // These personal flags go through their setters, so each notifies even though its
            // field already holds the same value.
            izin_baska_Degistirebilir_KAgentAdini = false;
            izin_baska_Degistirebilir_UrunAdini = false;
            izin_baska_Urun_0_a_Satilabilir = false;
            izin_baska_Urun_0_dan_SatinAlinabilir = false;
            izin_baska_KAgentKoduAdindanDahaOnemli = false;
            izin_baska_OnceyeGeriye1gunIzinli = false;
            // Passes through the range-checked setter. 0 is in range, so it is stored and
            // notifies.
            izin_baska_KacGunOnceyleAramaYapilsin = 0;
            izin_baska_RaporTekMustdeToplamlarGorunsun = false;
            izin_baska_RaporGunSonucuToplamlarGorunsun = false;
            izin_baska_mustAramaOlsunMustVeIsciByDefault = false;

            // Cleared here and not reassigned later in the constructor.
            izin_TariheBagimsizCalisabilir = false;
            // Baska_Gulplar is cleared again through its field in the reset chain below, and
            // Satici re-enables it.
            Baska_Gulplar = false;


            // C# evaluates a chained assignment right to left and passes the assigned value along.
            // Each of these nine properties therefore gets true through its own setter.
            izin_Hyperlink_Gorebilir_Fatura = izin_Hyperlink_Gorebilir_KasaIslemi = izin_Hyperlink_Gorebilir_MustVeIsci
                                            = izin_Hyperlink_Gorebilir_Terminal = izin_Hyperlink_Gorebilir_Urun =
                                            izin_Hyperlnik_Urun_GorunsinEsasyAlysBahasy =
                                            izin_Hyperlnik_Urun_GorunsinPrihodlarButtony =
                                            izin_Hyperlnik_Urun_GorunsinSatyslarButtony =
                                            izin_Hyperlnik_Urun_GorunsinMinimumSatysBahasy = true;
            
            // Set true before the reset chain, which does not include it, so this true survives
            // into the switch.
            Rapor_Must_WagtyGecenTolegler = true;           


            // Like the line above, this survives the reset chain. Sarhatcy, Kassa and Zakaz each
            // clear it again.
            Rapor_GunSonucu = true;           

            // Both flags are set false through their properties and granted again only by Satici.
            Rapor_Audit = false;
            Baska_BackupRestore_Backup = false;

            // Written through the fields, so these defaults notify no one. They repeat the
            // initializers.
            _izin_Gorebilir_DepoDurumlarini = true;
            _izin_Gorebilir_MustDurumlarini = true;
            _izin_Gorebilir_UrunGirisleriniKartta = true;
            _izin_Gorebilir_UrunSatislariniKartta = true;
            _izin_Hyperlink_Urun_GorunsunYuzdesi = true;

            // Mostly fields, so there is no notification, except Rapor_ImHereOnMap, which runs its
            // setter. Evaluation is right to left: _Baska_BuyrukUzunHazirla gets false first and
            // each link passes false leftwards. Rapor_Must_WagtyGecenTolegler and Rapor_GunSonucu
            // are not in this chain, so they stay true.
            _Baska_UrunleriTopluDegistirmek =
            _Baska_MustleriTopluDegistirmek =
            _Baska_Gulplar =
            _Baska_Export =
            _Baska_Import =
            
            _Rapor_Yanlislar =
            _Rapor_SimdikiDurum =
            _Rapor_SalesAndExpenses =
            _Rapor_ParaTekDefterHareketleri =
            _Rapor_ParaAkishlari =
            _Rapor_Para_WalyutaKursTarihi =
            _Rapor_GelirGider_UruneGore =
            _Rapor_GelirGider_FaturayaGore =
            _Rapor_GelirGider_GaytarylanSatyslar =
            _Rapor_GelirGider_WozwratlarSatyssyz =
            _Rapor_Urun_SonKulTar =
            _Rapor_Urun_FaturaListesi =
            _Rapor_Urun_PriceList =
            _Rapor_Urun_PriceListOsen =
            _Rapor_Urun_Ostatok =
            _Rapor_Urun_MalAkisi =
            _Rapor_Urun_TekUrunAkisi =
            _Rapor_Must_CokMustdurumu =
            _Rapor_Must_TekMustHareketleri =
            _Rapor_Must_PrihodyndanGalanOstatok =
            Rapor_ImHereOnMap =
            
            _Ayar_Genel = _Ayar_Yerel =
             _Kart_Depolar = _Kart_Terminaller = _Kart_Isciler = _Kart_Musteriler = _Kart_Urunler = _SifreDegistirmek = _Kasa = _Fatura =
            _Baska_BuyrukUzunHazirla = false;
            // Restores true after the reset. This report-total flag has a true default, unlike its
            // neighbours.
            _izin_baska_RaporHarytOstatokToplamlarGorunsun = true;

            // From here the resets go through properties again, so each one notifies.
            Kart_Defter = false;
            // Clears seven flags in one chain, including Fatura_Topar. Only Satici and Zakaz set
            // Fatura_Topar true again later.
            Kart_IskoGenel =
            Kart_OlcuGenel =
            Kart_PrinterGenel =
            Kart_PromoGenel =
            Fatura_Topar =
            Kart_Edara =
            Kart_Walyuta =
            false;


            // Both lists start as null. The setters notify even though the fields are already
            // null.
            izinHarytGozlenendeHaysyAmbarlarUcinOstatokGorkezilsin = null;
            izinMusdGozlenendeHaysyDepderlerUcinYagdayGorkezilsin = null;
            // Field write, so there is no notification, unlike the two list resets just above.
            _izinHarytGozlenendeGosmacaWalyutadakylarynEsasyWalyutadakyBahasyHemGorkezilsin = false;
            // Sets three hyperlink fields true directly, skipping their setters.
            _izin_MustKarti_Hyperlink_acabilirFaturayi = _izin_MustKarti_Hyperlink_acabilirKasaIslemini = _izin_RaporHyperlink_GirisFaturalar = true;
            // The switch has no default. A type matching none of these cases keeps the baseline,
            // in which the only application parts still true are Rapor_Must_WagtyGecenTolegler and
            // Rapor_GunSonucu.
            switch (tipTerminalin) {
                case enTerminalTipi.Satici:
                    // Grants the widest set. Some names appear twice, and the second write just
                    // repeats true. Not granted here: the Top10 reports, birthdays, draft-invoice
                    // list, returns, the bulk customer edit, Buyruk preparation, external export
                    // and the HTTP server.
                    Fatura = Fatura_Topar =
                    Kasa =
                    SifreDegistirmek =
                    Kart_Urunler =
                    Kart_Depolar =
                    Kart_Isciler =
                    Kart_Musteriler =
                    Kart_Terminaller =
                    Ayar_Genel = Ayar_Yerel =
                    Rapor_GelirGider_FaturayaGore = Rapor_GelirGider_UruneGore =
                    Rapor_Must_CokMustdurumu = Rapor_Must_TekMustHareketleri =
                    Rapor_Must_WagtyGecenTolegler = Rapor_Must_PrihodyndanGalanOstatok =
                    Rapor_GunSonucu = Rapor_SimdikiDurum =
                    Rapor_SalesAndExpenses =
                    Rapor_ParaTekDefterHareketleri =
                    Rapor_ParaAkishlari = Rapor_Para_WalyutaKursTarihi =
                    Rapor_Urun_AzalanUrunler =
                    Rapor_Urun_FaturaListesi =
                    Rapor_Urun_MalAkisi = Rapor_Urun_TekUrunAkisi = Rapor_Urun_Ostatok =
                    Rapor_Urun_PriceList = Rapor_Urun_PriceListOsen =
                    Rapor_Urun_SonKulTar =
                    Rapor_GunSonucu =
                    Rapor_Must_WagtyGecenTolegler = Rapor_ImHereOnMap =
                    Rapor_Yanlislar = Rapor_Audit =
                    Baska_BackupRestore_Backup =
                    Baska_Export = Baska_Import = Baska_Gulplar =
                    Baska_UrunleriTopluDegistirmek =
                    Kart_Defter =
                    Kart_IskoGenel =
                    Kart_OlcuGenel =
                    Kart_PrinterGenel =
                    Kart_PromoGenel =
                    Kart_Edara =
                    Kart_Walyuta =
                    true;

                    // Ends the Satici case. The other cases start from the same baseline, not from
                    // these grants.
                    break;
                // Grants invoices, password change, product and warehouse cards, and a few product
                // reports. It clears cash, other cards, settings and most customer and money
                // reports, and leaves Fatura_Topar false.
                case enTerminalTipi.Sarhatcy:
                    // Fatura and Kasa get separate statements because they take different values
                    // in this case.
                    Fatura = true;
                    // Kasa is cleared explicitly, although the field reset already left it false.
                    Kasa = false;
                    SifreDegistirmek =
                    Kart_Urunler =
                    Kart_Depolar =
                    true;
                    // Clears the cards, the settings and the customer and income reports that
                    // Satici would grant.
                    Kart_Isciler =
                    Kart_Musteriler =
                    Kart_Terminaller =
                    Ayar_Genel = Ayar_Yerel =
                    Rapor_GelirGider_FaturayaGore = Rapor_GelirGider_UruneGore =
                    Rapor_Must_CokMustdurumu = Rapor_Must_TekMustHareketleri =
                    Rapor_Must_WagtyGecenTolegler = Rapor_Must_PrihodyndanGalanOstatok =
                    Rapor_GunSonucu = Rapor_SimdikiDurum =
                    false;
                    // Rapor_Urun_AzalanUrunler and Rapor_Urun_FaturaListesi are true here, while
                    // Rapor_Urun_MalAkisi on the next line is false.
                    Rapor_Urun_AzalanUrunler =
                    Rapor_Urun_FaturaListesi = true;
                    // Rapor_Urun_MalAkisi is cleared even though the stock report on the next line
                    // is granted.
                    Rapor_Urun_MalAkisi = false;
                    // Rapor_Urun_Ostatok is true for both Satici and Sarhatcy.
                    Rapor_Urun_Ostatok =
                    true;
                    // Both price-list reports are false here, matching Kassa and Zakaz.
                    Rapor_Urun_PriceList = Rapor_Urun_PriceListOsen = false;
                    // Both flags end up true for Sarhatcy, so this type keeps the error report,
                    // unlike Kassa and Zakaz.
                    Rapor_Urun_SonKulTar =
                    Rapor_Yanlislar = true;
                    // Rapor_GunSonucu and Rapor_Must_WagtyGecenTolegler are already false from the
                    // chain above, and this clears them again alongside backup, import, export and
                    // bulk product edit.
                    Rapor_GunSonucu =
                    Rapor_Must_WagtyGecenTolegler =
                    
                    Baska_BackupRestore_Backup =
                    Baska_Export = Baska_Import =
                    Baska_UrunleriTopluDegistirmek = false;
                    break;
                // The narrowest named profile: only Kasa and SifreDegistirmek end up true among
                // application parts.
                case enTerminalTipi.Kassa:
                    // Fatura is cleared explicitly. Kassa is the only case that leaves it false.
                    Fatura = false;
                    // Kasa and SifreDegistirmek receive true from one chained statement.
                    Kasa =
                    SifreDegistirmek =
                    true;
                    // One long chain to false. It ends with the personal flag
                    // izin_Gorebilir_UrunGirisleriniKartta, so this type also loses inbound
                    // invoices on the SKU card.
                    Kart_Urunler =
                    Kart_Depolar =
                    Kart_Isciler =
                    Kart_Musteriler =
                    Kart_Terminaller =
                    Ayar_Genel = Ayar_Yerel =
                    Rapor_GelirGider_FaturayaGore = Rapor_GelirGider_UruneGore =
                    Rapor_Must_CokMustdurumu = Rapor_Must_TekMustHareketleri =
                    Rapor_Must_WagtyGecenTolegler = Rapor_Must_PrihodyndanGalanOstatok =
                    Rapor_GunSonucu = Rapor_SimdikiDurum =
                    Rapor_Urun_AzalanUrunler =
                    Rapor_Urun_FaturaListesi = Rapor_Urun_MalAkisi = Rapor_Urun_Ostatok =
                    Rapor_Urun_PriceList = Rapor_Urun_PriceListOsen =
                    Rapor_Urun_SonKulTar =
                    Rapor_Yanlislar =
                    Rapor_GunSonucu =
                    Rapor_Must_WagtyGecenTolegler =
                    
                    Baska_BackupRestore_Backup =
                    Baska_Export = Baska_Import =
                    Baska_UrunleriTopluDegistirmek =
                    izin_Gorebilir_UrunGirisleriniKartta = false;
                    break;
                // Grants invoices, grouped invoices and password change, and clears nearly
                // everything else, including inbound invoices on the SKU card.
                case enTerminalTipi.Zakaz:
                    // Zakaz is the only case besides Satici that turns Fatura_Topar on.
                    Fatura = Fatura_Topar = true;
                    // Clears cash access and the inbound-invoice card flag in one chain.
                    Kasa =
                    izin_Gorebilir_UrunGirisleriniKartta = false;
                    // SifreDegistirmek is true here, as in every named case.
                    SifreDegistirmek = true;
                    // This chain clears cards, settings, every listed report including errors,
                    // backup, import, export and bulk product edit. Some names repeat, which only
                    // repeats the false.
                    Kart_Urunler =
                    Kart_Depolar =
                    Kart_Isciler =
                    Kart_Musteriler =
                    Kart_Terminaller =
                    Ayar_Genel = Ayar_Yerel =
                    Rapor_GelirGider_FaturayaGore = Rapor_GelirGider_UruneGore =
                    Rapor_Must_CokMustdurumu = Rapor_Must_TekMustHareketleri =
                    Rapor_Must_WagtyGecenTolegler = Rapor_Must_PrihodyndanGalanOstatok =
                    Rapor_GunSonucu = Rapor_SimdikiDurum =
                    Rapor_Urun_AzalanUrunler =
                    Rapor_Urun_FaturaListesi = Rapor_Urun_MalAkisi = Rapor_Urun_Ostatok =
                    Rapor_Urun_PriceList = Rapor_Urun_PriceListOsen =
                    Rapor_Urun_SonKulTar =
                    Rapor_GunSonucu =
                    Rapor_Must_WagtyGecenTolegler = 
                    Rapor_Yanlislar =

                    Baska_BackupRestore_Backup =
                    Baska_Export = Baska_Import =
                    Baska_UrunleriTopluDegistirmek = false;
                    break;
            }
            
        }
        #endregion Constructor


}
}
