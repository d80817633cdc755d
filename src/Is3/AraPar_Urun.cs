/*
 * Holds the criteria for a product search as an object that raises change notifications and can be
 * serialized to JSON. Each setter stores its value and raises OnPropertyChanged for itself, and
 * some also raise it for computed properties that read the same field. The list of product ids
 * that limits the search is filled by fnBuUrunlerIcindeAramaYap from one of three sources the user
 * picks: an invoice, a draft invoice, or copied products. Query hints are stored as key/flag pairs
 * in lst_hints; menu items built by fnSearchHints and _make_single_hint edit them, and tryGetHint
 * reads them.
 */
using Is3.Converters;
using Is3.Dil;
using Is3.Islemler;
using Is3.Tipler;
using Obnero.Ortak;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using static Is3.Dil.klYazi;

namespace Is3
{
    /// <summary>
    /// With OptIn, only members marked JsonProperty are written to JSON, so the computed
    /// slujBuUrunlerIcindeAramaYap and IsBastanAraniyor are never serialized.
    /// </summary>
    [JsonObject(MemberSerialization = MemberSerialization.OptIn)]
    public class AraPar_Urun : AraPar_Temel
    {
        private string _depoId;
        private string _Adi;
        private string _KoduTxt;
        private string _BarKodu;
        private string _OzelKod;
        private string _OzelKod1;
        private string _OzelKod2;
        private string _OzelKod3;
        private string _OzelKod4;
        private string _OzelKod5;
        /// <summary>
        /// A new instance starts this field at contains; IsBastanAraniyor reads it and writes it as
        /// a boolean.
        /// </summary>
        private enYonArama _aramaYonu;

        [JsonProperty]
        public string depoId { get => _depoId; set { _depoId = value; OnPropertyChanged("depoId"); } }

        [JsonProperty]
        public string Adi { get => _Adi; set { _Adi = value; OnPropertyChanged("Adi"); } }

        [JsonProperty]
        public string KoduTxt { get => _KoduTxt; set { _KoduTxt = value; OnPropertyChanged("KoduTxt"); } }

        [JsonProperty]
        public string BarKodu
        {
            get => _BarKodu;
            set { _BarKodu = value; OnPropertyChanged("BarKodu"); }
        }

        [JsonProperty]
        public string OzelKod
        {
            get => _OzelKod;
            set { _OzelKod = value; OnPropertyChanged("OzelKod"); }
        }

        [JsonProperty]
        public string OzelKod1
        {
            get => _OzelKod1;
            set { _OzelKod1 = value; OnPropertyChanged("OzelKod1"); }
        }

        [JsonProperty]
        public string OzelKod2
        {
            get => _OzelKod2;
            set { _OzelKod2 = value; OnPropertyChanged("OzelKod2"); }
        }

        [JsonProperty]
        public string OzelKod3
        {
            get => _OzelKod3;
            set { _OzelKod3 = value; OnPropertyChanged("OzelKod3"); }
        }

        [JsonProperty]
        public string OzelKod4
        {
            get => _OzelKod4;
            set { _OzelKod4 = value; OnPropertyChanged("OzelKod4"); }
        }

        [JsonProperty]
        public string OzelKod5
        {
            get => _OzelKod5;
            set { _OzelKod5 = value; OnPropertyChanged("OzelKod5"); }
        }

        /// <summary>
        /// IsBastanAraniyor is also notified here because its value is computed from aramaYonu and
        /// has no field of its own.
        /// </summary>
        [JsonProperty]
        public enYonArama aramaYonu { get => _aramaYonu; set { _aramaYonu = value; OnPropertyChanged("aramaYonu"); OnPropertyChanged("IsBastanAraniyor"); } }

        private bool _sadecePromoUrunleriniGoster;
        [JsonProperty]
        public bool sadecePromoUrunleriniGoster { get => _sadecePromoUrunleriniGoster; set
            {
                _sadecePromoUrunleriniGoster = value;
                OnPropertyChanged("sadecePromoUrunleriniGoster");
            }
        }



        /// <summary>
        /// Filled with distinct Id_Urun values from invoice lines or with the copied product list;
        /// a new instance starts with null.
        /// </summary>
        private List<string> _buUrunlerIcindeAramaYap;
        [JsonProperty]
        public List<string> buUrunlerIcindeAramaYap { get => _buUrunlerIcindeAramaYap; set
            {
                _buUrunlerIcindeAramaYap = value;
                OnPropertyChanged("buUrunlerIcindeAramaYap");
                // The computed slujBuUrunlerIcindeAramaYap wraps this list, so its bindings are
                // notified too.
                OnPropertyChanged("slujBuUrunlerIcindeAramaYap");
            }
        }

        private bool _allowHints;
        [JsonProperty]
        public bool allowHints
        {
            get => _allowHints;
            set { _allowHints = value; OnPropertyChanged("allowHints"); }
        }

        private ObservableCollection<Ikili<string?, bool>> _lst_hints;
        [JsonProperty]
        public ObservableCollection<Ikili<string?, bool>> lst_hints
        {
            get => _lst_hints;
            set
            {
                _lst_hints = value;
                OnPropertyChanged(nameof(lst_hints));
            }
        }


        // BU OLMALI, `get` kullanmalı biline....Çünkü o anki sahalarına göre set edilmiş olabilir.
        public Bulunanlar<AraPar_Urun> slujBuUrunlerIcindeAramaYap
        {
            get
            {
                // A new Bulunanlar is built on every read, so it always matches the current list;
                // when isYokElemanBunda holds for the list, the result is null instead of a
                // wrapper.
                if (buUrunlerIcindeAramaYap.isYokElemanBunda()) return null;

                return new Bulunanlar<AraPar_Urun>()
                {
                    sonucTipi = enAramaSonucu.cokluSecildi,
                    lstSonuc = buUrunlerIcindeAramaYap.DerinKopyaJson()
                };
            }

            set
            {
                // A null value, or one whose GenelSonucListesi meets isYokElemanBunda, clears the
                // list to null; otherwise the list is replaced through the property setter, which
                // raises both notifications.
                if (value == null || value.GenelSonucListesi.isYokElemanBunda())
                {
                    buUrunlerIcindeAramaYap = null;
                    return;
                }

                buUrunlerIcindeAramaYap = value.GenelSonucListesi.DerinKopyaJson();
            }
        }


        /// <summary>
        /// An auto-property, so unlike its neighbours it raises no change notification when set.
        /// </summary>
        [JsonProperty]
        public bool isStrictModeOzelKodComparison { get; set; }


        [JsonProperty]
        public string hangiDovuzFiyatlari { get => _hangiDovuzFiyatlari; set { _hangiDovuzFiyatlari = value; OnPropertyChanged("hangiDovuzFiyatlari"); } }
        
        [JsonProperty]
        public long hangiBarkodlular { get => _hangiBarkodlular; set { _hangiBarkodlular = value; OnPropertyChanged("hangiBarkodlular"); } }

        /// <summary>
        /// The initializer and the constructor both start this value at the All member.
        /// </summary>
        long _nonUser_skuVirtualOrConcrete = YrdStrFormat.Degeri(_enSkuSearch_VirtualConcrete.All);
        [JsonProperty]
        public long nonUser_skuVirtualOrConcrete { get => _nonUser_skuVirtualOrConcrete; set { _nonUser_skuVirtualOrConcrete = value; OnPropertyChanged("nonUser_skuVirtualOrConcrete"); } }


        private ObservableCollection<long> _nonUser_lstSkuTypes;
        [JsonProperty]
        public ObservableCollection<long> nonUser_lstSkuTypes
        {
            get => _nonUser_lstSkuTypes;
            set
            {
                _nonUser_lstSkuTypes = value;
                OnPropertyChanged(nameof(nonUser_lstSkuTypes));
            }
        }


        /// <summary>
        /// Defaults are written to the backing fields and not through the properties, so no change
        /// notifications fire while the object is being built. The inherited _gostYanl is also set
        /// here, to the aktifler value.
        /// </summary>
        public AraPar_Urun()
        {
            _depoId = Obnero.Ortak.OrtElz.CouchNoId;
            _Adi = Obnero.Ortak.OrtElz.BOSH;
            _KoduTxt = Obnero.Ortak.OrtElz.BOSH;
            _BarKodu = Obnero.Ortak.OrtElz.BOSH;
            _OzelKod = Obnero.Ortak.OrtElz.BOSH;
            _OzelKod1 = Obnero.Ortak.OrtElz.BOSH;
            _OzelKod2 = Obnero.Ortak.OrtElz.BOSH;
            _OzelKod3 = Obnero.Ortak.OrtElz.BOSH;
            _OzelKod4 = Obnero.Ortak.OrtElz.BOSH;
            _OzelKod5 = Obnero.Ortak.OrtElz.BOSH;
            _gostYanl = YrdStrFormat.Degeri(enYanlisDogruSoftDelete.aktifler);
            _aramaYonu = enYonArama.contains;
            _sadecePromoUrunleriniGoster = false;
            _buUrunlerIcindeAramaYap = null;
            isStrictModeOzelKodComparison = false;
            _hangiDovuzFiyatlari = Obnero.Ortak.OrtElz.CouchNoId;
            _hangiBarkodlular = Obnero.Ortak.OrtElz.LongNoId;
            _nonUser_skuVirtualOrConcrete = YrdStrFormat.Degeri(_enSkuSearch_VirtualConcrete.All);
            _lst_hints = new ObservableCollection<Ikili<string?, bool>>();
            _nonUser_lstSkuTypes = new ObservableCollection<long>();
        }

        /// <summary>
        /// Reads true only for startsWith. Writing false always selects contains, so an aramaYonu
        /// of any other enYonArama value reads as false and is replaced by contains once false is
        /// written.
        /// </summary>
        public bool IsBastanAraniyor
        {
            get
            {
                if (aramaYonu == enYonArama.startsWith) return true;
                return false;
            }
            set
            {
                // Goes through the aramaYonu setter, so notifications fire for both aramaYonu and
                // IsBastanAraniyor.
                if (value) aramaYonu = enYonArama.startsWith;
                else aramaYonu = enYonArama.contains;
            }
        }
        /// <summary>
        /// Numbers 0 to 5 select OzelKod through OzelKod5; any other number changes nothing and
        /// raises no notification.
        /// </summary>
        public void _fnSetOzelKodunu(int ozBuNo, string kendisiOzelligin)
        {
            if (ozBuNo == 0)
                this.OzelKod = kendisiOzelligin;
            else if (ozBuNo == 1)
                this.OzelKod1 = kendisiOzelligin;
            else if (ozBuNo == 2)
                this.OzelKod2 = kendisiOzelligin;
            else if (ozBuNo == 3)
                this.OzelKod3 = kendisiOzelligin;
            else if (ozBuNo == 4)
                this.OzelKod4 = kendisiOzelligin;
            else if (ozBuNo == 5)
                this.OzelKod5 = kendisiOzelligin;
        }

        /// <summary>
        /// Mirrors _fnSetOzelKodunu with the same numbering.
        /// </summary>
        public string _fnVerOzelKodu(int ozBuNo)
        {
            if (ozBuNo == 0)
                return OzelKod;
            else if (ozBuNo == 1)
                return this.OzelKod1  ;
            else if (ozBuNo == 2)
                return this.OzelKod2;
            else if (ozBuNo == 3)
                return this.OzelKod3;
            else if (ozBuNo == 4)
                return this.OzelKod4;
            else if (ozBuNo == 5)
                return this.OzelKod5;

            // An out-of-range number returns OrtElz.BOSH. This is also the constructor default, so
            // the caller cannot tell an unset code from a bad number.
            return OrtElz.BOSH;
        }

        private string _hangiDovuzFiyatlari;
        private long _hangiBarkodlular;

        /// <summary>
        /// Returns the single entry whose Key equals hint, using ordinal string equality, and a
        /// null hint matches a null key. For example, with [("a",true)], the hint "a" returns that
        /// pair and "b" returns null.
        /// </summary>
        public Ikili<string?, bool> tryGetHint(string? hint)
        {
            if (lst_hints.isYokElemanBunda())
                return null;

            var kaydi = lst_hints.Where(uno => uno.Key == hint)
                                 .ToList();

            // Two or more entries for one key also give null, so an ambiguous hint is treated as
            // unset. The menu actions remove old entries before adding, which keeps at most one
            // entry per key.
            if (kaydi.isYokElemanBunda() || kaydi.Count > 1)
                return null;

            return kaydi[0];
        }


        /// <summary>
        /// Lets the user choose where the product restriction comes from, then replaces
        /// buUrunlerIcindeAramaYap with product ids from that source.
        /// </summary>
        public async Task fnBuUrunlerIcindeAramaYap()
        {
            // The options are the localized texts themselves, and the branches below compare the
            // chosen text against the same ToYazi calls, so the labels and the comparisons must
            // stay in step.
            List<string?> lstNesne = new()
            {
                klYazi.ToYazi(enYazilar.common_invoiceSingular_generally),
                klYazi.ToYazi(enYazilar.common_draft_invoice_generally),
            };

            // The clipboard option is offered only when lstCopiedUruns meets isVarElemanBunda.
            if (Kesh.izinliUrunMust.lstCopiedUruns.isVarElemanBunda())
            {
                lstNesne.Add(klYazi.ToYazi(enYazilar.clipboard_skuProductsInClipboard));
            }

            // The callback gets the chosen option as secenek, and its TekSonuc_Yen holds the
            // selected text.
            await Obnero.Ortak.OrtElz.NetijeyleDo(
                        Helper_Arama.fnBasitArama_ValsString(
                            lstNesne,
                            null
                            ), async secenek =>
                            {

                                if (secenek.TekSonuc_Yen == klYazi.ToYazi(enYazilar.common_invoiceSingular_generally))
                                {
                                    await Obnero.Ortak.OrtElz.NetijeyleDo(
                                                Islemler.Helper_Arama.fnBasitAramaYap
                                                    (
                                                        neAraniyor.Fatura
                                                    ), async gzlFat =>
                                                    {
                                                        // The chosen invoice's id is passed to
                                                        // YerliDb.GetBy.Id_Zarfdan_Faturayi to load the
                                                        // invoice.
                                                        var ficRec = await YerliDb.GetBy.Id_Zarfdan_Faturayi(gzlFat.TekSonuc_Yen);
                                                        // Distinct removes repeated products, so an invoice
                                                        // that lists one product on three lines adds one id.
                                                        var xRec = ficRec.lstKalems.Select(bir => bir.Id_Urun).Distinct().ToList();
                                                        // The restriction is replaced only when ids were
                                                        // found, so an invoice with no lines keeps the
                                                        // earlier list.
                                                        if (xRec.isVarElemanBunda())
                                                        {
                                                            buUrunlerIcindeAramaYap = xRec;
                                                        }

                                                    }
                                                );

                                }
                                else if (secenek.TekSonuc_Yen == klYazi.ToYazi(enYazilar.common_draft_invoice_generally))
                                {
                                    await Obnero.Ortak.OrtElz.NetijeyleDo(
                                                Islemler.Helper_Arama.fnBasitAramaYap
                                                    (
                                                        neAraniyor.Fatura_Garalama
                                                    ), async gzlFat =>
                                                    {
                                                        // Draft invoices are loaded through Isl_Garalama and
                                                        // not through YerliDb. A null result leaves the list
                                                        // unchanged.
                                                        Fatura? ficRec = await Isl_Garalama.verFromId<Fatura>(gzlFat.TekSonuc_Yen, true);
                                                        if (ficRec != null)
                                                        {
                                                            var xRec = ficRec.lstKalems.Select(bir => bir.Id_Urun).Distinct().ToList();
                                                            if (xRec.isVarElemanBunda())
                                                            {
                                                                buUrunlerIcindeAramaYap = xRec;
                                                            }
                                                        }
                                                    }
                                               );
                                }
                                else if (secenek.TekSonuc_Yen == klYazi.ToYazi(enYazilar.clipboard_skuProductsInClipboard))
                                {
                                    // Assigns a DerinKopyaJson of the copied product list and not
                                    // the list object itself.
                                    buUrunlerIcindeAramaYap = Kesh.izinliUrunMust.lstCopiedUruns.DerinKopyaJson();
                                }

                            }
                        );
        }

        /// <summary>
        /// Opens a context menu with one entry per product query hint. Each entry pairs a localized
        /// label with a QryHint key and is built by _make_single_hint.
        /// </summary>
        public async Task fnSearchHints()
        {

            await Obnero.Helper_AnaMenu.fnPopup_ContextMenu(new List<Obnero.Helper_AnaMenu.ItemTek>()
            {
                        _make_single_hint(enYazilar.UI_Frm_Urun_IsEksiyeGidebilir,                              LorvoZo.Cmds.QryHint.Product.allow_negative_stock),
                        _make_single_hint(enYazilar.UI_Frm_Urun_promoOlarakVerilenUrun,                         LorvoZo.Cmds.QryHint.Product.canbe_promo),
                        _make_single_hint(enYazilar.UI_Frm_Urun_IsSonKullanimTarihiVar,                         LorvoZo.Cmds.QryHint.Product.has_expirydate),
                        _make_single_hint(enYazilar.UI_Frm_Urun_IsGiristenUcuzSatilabilir,                      LorvoZo.Cmds.QryHint.Product.canbe_sold_cheaper_than_purchase),
                        _make_single_hint(enYazilar.UI_Frm_Urun_IsCashOnlySale,                                 LorvoZo.Cmds.QryHint.Product.onlycash_sale),
            });

        }


        /// <summary>
        /// Builds a parent item whose icon shows the hint's current state, with three children. All
        /// removes the hint, Yes stores true, and No stores false.
        /// </summary>
        Obnero.Helper_AnaMenu.ItemTek _make_single_hint(enYazilar yazi, string? hint)
        {
            var firstHint = new Obnero.Helper_AnaMenu.ItemTek
            {
                hat = klYazi.ToYazi(yazi),
            };

            // A null result covers both a missing hint and a duplicated one, and either case shows
            // the green check like All.
            var onekiMesele = this.tryGetHint(hint);
            if (onekiMesele == null)
            {
                firstHint.FontIkonAilesi = IkonFont.FONT_MATERIAL;
                firstHint.FontIkonValue = IkonFont.mdi_check;
                firstHint.renkIkonun = RenkCevirici.VerBrush
                        (
                            (Avalonia.Media.Color)OrtElz.OnZalsafenPlatform.ToPlatformColor(enRenk.Green)
                        );

            }
            else if (onekiMesele.Value == true)
            {
                firstHint.FontIkonAilesi = IkonFont.FONT_MATERIAL;
                firstHint.FontIkonValue = IkonFont.mdi_plus;
                firstHint.renkIkonun = RenkCevirici.VerBrush
                        (
                            (Avalonia.Media.Color)OrtElz.OnZalsafenPlatform.ToPlatformColor(enRenk.Red)
                        );
            }
            else if (onekiMesele.Value == false)
            {
                firstHint.FontIkonAilesi = IkonFont.FONT_MATERIAL;
                firstHint.FontIkonValue = IkonFont.mdi_minus;
                firstHint.renkIkonun = RenkCevirici.VerBrush
                        (
                            (Avalonia.Media.Color)OrtElz.OnZalsafenPlatform.ToPlatformColor(enRenk.Red)
                        );
            }


            var land_olmayacak = new Obnero.Helper_AnaMenu.ItemTek
            {
                hat = klYazi.ToYazi(enYazilar.common_allnone_all),
                FontIkonAilesi = IkonFont.FONT_MATERIAL,
                FontIkonValue = IkonFont.mdi_check,
                renkIkonun = RenkCevirici.VerBrush
                        (
                            (Avalonia.Media.Color)OrtElz.OnZalsafenPlatform.ToPlatformColor(enRenk.Green)
                        ),
            };
            // All removes every entry for this hint, so afterwards tryGetHint returns null for it.
            land_olmayacak.OnClick = (grk) =>
            {
                if (this.lst_hints.isVarElemanBunda())
                {
                    // ToList takes a snapshot before removing, because removing from the
                    // collection while its own enumeration is running would throw.
                    this.lst_hints.Where(uno => uno.Key == hint)
                             .ToList().ForEach(uno => this.lst_hints.Remove(uno));
                }

                // Notifies bindings on the lst_hints property itself, apart from the collection's
                // own change events.
                OnPropertyChanged(nameof(this.lst_hints));
            };

            firstHint.lstCocuklari.Add(land_olmayacak);


            var land_olacak = new Obnero.Helper_AnaMenu.ItemTek
            {
                hat = klYazi.ToYazi(enYazilar.common_yesno_yes),
                FontIkonAilesi = IkonFont.FONT_MATERIAL,
                FontIkonValue = IkonFont.mdi_plus,

                renkIkonun = RenkCevirici.VerBrush
                        (
                            (Avalonia.Media.Color)OrtElz.OnZalsafenPlatform.ToPlatformColor(enRenk.Red)
                        ),
            };
            // Yes replaces any existing entries for this hint with one true entry. Unlike All,
            // this checks only for a null list, so it also adds to an empty list.
            land_olacak.OnClick = (grk) =>
            {
                if (this.lst_hints != null)
                {

                    // Old entries are removed before adding, so each key keeps at most one entry.
                    // tryGetHint needs this, since it returns null when it finds duplicates.
                    this.lst_hints.Where(uno => uno.Key == hint)
                         .ToList().ForEach(uno => this.lst_hints.Remove(uno));
                    this.lst_hints.Add(new Ikili<string?, bool>(hint, true));

                }

                OnPropertyChanged(nameof(this.lst_hints));
            };

            firstHint.lstCocuklari.Add(land_olacak);


            var land_olmayacak_tr1 = new Obnero.Helper_AnaMenu.ItemTek
            {
                hat = klYazi.ToYazi(enYazilar.common_yesno_no),
                FontIkonAilesi = IkonFont.FONT_MATERIAL,
                FontIkonValue = IkonFont.mdi_minus,

                renkIkonun = RenkCevirici.VerBrush
                        (
                            (Avalonia.Media.Color)OrtElz.OnZalsafenPlatform.ToPlatformColor(enRenk.Red)
                        ),
            };
            // No works like Yes but stores false, so the hint's icon then shows the red minus.
            land_olmayacak_tr1.OnClick = (grk) =>
            {
                if (this.lst_hints != null)
                {

                    this.lst_hints.Where(uno => uno.Key == hint)
                         .ToList().ForEach(uno => this.lst_hints.Remove(uno));
                    this.lst_hints.Add(new Ikili<string?, bool>(hint, false));
                }

                OnPropertyChanged(nameof(this.lst_hints));
            };

            firstHint.lstCocuklari.Add(land_olmayacak_tr1);

            // The caller adds the returned item to the popup list, and its children's OnClick
            // handlers change this instance's lst_hints directly.
            return firstHint;

        }


    }
}
