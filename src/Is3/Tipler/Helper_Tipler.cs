/*
 * Supplies the fixed option lists that pair a long id with a display label, each exposed as a
 * static read-only property of one static class. Most lists turn enum members into ids through
 * YrdStrFormat.Degeri and into localized text through klYazi. A few are plain number ranges whose
 * label is the number itself. Others are built by scanning enums, command descriptions,
 * cash-operation descriptions or the shared invoice-type collection. No getter caches anything:
 * each access builds and returns a new List, so a caller may reorder or add to its list without
 * touching another caller's list, and labels reflect what klYazi returns at that moment.
 */
using Obnero.Ortak;
using Is3.Desc;
using Is3.Dil;
using Is3.Islemler;
using Is3.POS;
using System;
using System.Collections.Generic;
using System.Linq;
using UtilsTorrizo;

namespace Is3.Tipler
{
    public static class Helper_Tipler
    {
        /// <summary>
        /// Six grouping choices for the goods-flow report, in this order. The first, AsIs, carries
        /// the generic other_asIs text that the print-orientation, encoding, casing and
        /// ledger-order lists also use. The rest use their own MalAkisi text keys. Ids are whatever
        /// YrdStrFormat.Degeri gives for each enAkisGroupByTipi member.
        /// </summary>
        public static List<IdToString<long>> lstMalAkisiGroupByTipi
        {
            get
            {
                return new List<IdToString<long>>
                {
                    new IdToString<long>( YrdStrFormat.Degeri(enAkisGroupByTipi.AsIs),klYazi.ToYazi(enYazilar.other_asIs)),
                    new IdToString<long>( YrdStrFormat.Degeri(enAkisGroupByTipi.HarydaGora),klYazi.ToYazi(enYazilar.UI_Rpr_MalAkisi_harydaGoraToparaBol)),
                    new IdToString<long>( YrdStrFormat.Degeri(enAkisGroupByTipi.HarytBahasynaGora),klYazi.ToYazi(enYazilar.UI_Rpr_MalAkisi_harydynBahasynaGoraToparaBol)),
                    new IdToString<long>( YrdStrFormat.Degeri(enAkisGroupByTipi.FakturaGora),klYazi.ToYazi(enYazilar.UI_Rpr_MalAkisi_fakturaGoraToparaBol)),
                    new IdToString<long>( YrdStrFormat.Degeri(enAkisGroupByTipi.DepdereGora),klYazi.ToYazi(enYazilar.UI_Rpr_MalAkisi_depdereGoraToparaBol)),
                    new IdToString<long>( YrdStrFormat.Degeri(enAkisGroupByTipi.MusderaGora),klYazi.ToYazi(enYazilar.UI_Rpr_MalAkisi_musderaGoraToparaBol)),

                };
            }
        }
        /// <summary>
        /// Digit counts 0 through 4 inclusive. Each entry's id and label are the same number, e.g.
        /// id 3 with label "3".
        /// </summary>
        public static List<IdToString<long>> lstRoundingPrecisonDecimals
        {
            get { return new List<long> { 0, 1, 2, 3, 4 }.Select(tek => new IdToString<long>(tek, tek.ToString())).ToList(); }
        }
        /// <summary>
        /// Nine batch sizes from 1 up to 500, ascending. As in the other numeric lists, the value
        /// is both id and label, so a stored id of 25 maps straight back to the entry labeled "25".
        /// </summary>
        public static List<IdToString<long>> lstSqliteReplicatorBatchSize
        {
            get
            {
                return new List<long> { 1, 3, 5, 10, 25, 50, 100, 250, 500 }.Select(tek => new IdToString<long>(tek, tek.ToString())).ToList();
            }
        }
        /// <summary>
        /// Four price-comparison filters with All first. All reuses the common_allnone_all text, as
        /// the two balance filters do, while the other three have their own salePricierCheaper
        /// texts.
        /// </summary>
        public static List<IdToString<long>> lstSalePricePricierCheaper
        {
            get
            {
                return new List<IdToString<long>>
                {
                    new IdToString<long>( YrdStrFormat.Degeri( enSalePricePricierCheaper.All),klYazi.ToYazi(enYazilar.common_allnone_all)),
                    new IdToString<long>( YrdStrFormat.Degeri(enSalePricePricierCheaper.SamePrice),klYazi.ToYazi(enYazilar.salePricierCheaper_samePrice)),
                    new IdToString<long>( YrdStrFormat.Degeri(enSalePricePricierCheaper.Cheaper),klYazi.ToYazi(enYazilar.salePricierCheaper_cheaperOnes)),
                    new IdToString<long>( YrdStrFormat.Degeri(enSalePricePricierCheaper.Pricier),klYazi.ToYazi(enYazilar.salePricierCheaper_pricierOnes)),

                };
            }
        }
        /// <summary>
        /// Three enMalAkisiVarlarYoklar choices in the order SadeceVarOlanlar,
        /// YoklarGosterilsinAs0, SadeceYokOlanlar, each paired with its own MalAkisi text key.
        /// </summary>
        public static List<IdToString<long>> lstMalAkisiVarYoklar
        {
            get
            {
                return new List<IdToString<long>>
                {
                    new IdToString<long>( YrdStrFormat.Degeri(enMalAkisiVarlarYoklar.SadeceVarOlanlar),klYazi.ToYazi(enYazilar.UI_Rpr_MalAkisi_sayisiHangilerGorunsun_dineHerekediBarlar)),
                    new IdToString<long>( YrdStrFormat.Degeri(enMalAkisiVarlarYoklar.YoklarGosterilsinAs0),klYazi.ToYazi(enYazilar.UI_Rpr_MalAkisi_sayisiHangilerGorunsun_herekediYoklarHem0bolupGorunsin)),
                    new IdToString<long>( YrdStrFormat.Degeri(enMalAkisiVarlarYoklar.SadeceYokOlanlar),klYazi.ToYazi(enYazilar.UI_Rpr_MalAkisi_sayisiHangilerGorunsun_dineHerekediYoklar)),

                };
            }
        }
        /// <summary>
        /// Three median-unit-price options for the goods-flow report, with NoMedianUnitPrice as the
        /// first entry.
        /// </summary>
        public static List<IdToString<long>> lstMalAkisiMedianUnitPrice
        {
            get
            {
                return new List<IdToString<long>>
                {
                    new IdToString<long>( YrdStrFormat.Degeri(enMalAkisi_MedianUnitPrice.NoMedianUnitPrice),klYazi.ToYazi(enYazilar.UI_Rpr_MalAkisi_optionMedianUnitPrice_noMedianPrice)),
                    new IdToString<long>( YrdStrFormat.Degeri(enMalAkisi_MedianUnitPrice.AllFlowMedianUnitPrice),klYazi.ToYazi(enYazilar.UI_Rpr_MalAkisi_optionMedianUnitPrice_fromAllFlow)),
                    new IdToString<long>( YrdStrFormat.Degeri(enMalAkisi_MedianUnitPrice.MedianUniPriceWithoutPromos),klYazi.ToYazi(enYazilar.UI_Rpr_MalAkisi_optionMedianUnitPrice_withoutPromos)),

                };
            }
        }
        /// <summary>
        /// Three enUrunHangiFiyati kinds, going by the label keys: the main sale price, the minimum
        /// sale price, then the main purchase price.
        /// </summary>
        public static List<IdToString<long>> lstHangiTemelUrunFiyati
        {
            get
            {
                return new List<IdToString<long>>
                {
                    new IdToString<long>( YrdStrFormat.Degeri(enUrunHangiFiyati.temel_satis_fiyati),klYazi.ToYazi(enYazilar.price_skuCard_type_mainSalePrice)),
                    new IdToString<long>( YrdStrFormat.Degeri(enUrunHangiFiyati.minimum_satis_fiyati),klYazi.ToYazi(enYazilar.price_skuCard_type_minimumSalePrice)),
                    new IdToString<long>( YrdStrFormat.Degeri(enUrunHangiFiyati.temel_alis_fiyati),klYazi.ToYazi(enYazilar.price_skuCard_type_mainPurchasePrice)),
                };
            }
        }
        public static List<IdToString<long>> lstPromo_Tipleri
        {
            get
            {
                return new List<IdToString<long>>
                {
                    new IdToString<long>( YrdStrFormat.Degeri( enPromo_Tipi.SayiPromosu),klYazi.ToYazi(enYazilar.promo_tipi_sanagora)),
                    new IdToString<long>( YrdStrFormat.Degeri( enPromo_Tipi.FiyatPromosu),klYazi.ToYazi(enYazilar.promo_tipi_bahagora)),
                };
            }
        }
        /// <summary>
        /// Three reference prices a promo can be based on, going by the label keys: the main sale
        /// price, the main purchase price, or the price on the invoice.
        /// </summary>
        public static List<IdToString<long>> lstPromo_FiyatTipleri
        {
            get
            {
                return new List<IdToString<long>>
                {
                    new IdToString<long>( YrdStrFormat.Degeri(enPromo_FiyatTipi.AnaSatisFiyati),klYazi.ToYazi(enYazilar.promo_fiyat_tipi_anaSatishFiyatinaGore)),
                    new IdToString<long>( YrdStrFormat.Degeri(enPromo_FiyatTipi.AnaAlisFiyati),klYazi.ToYazi(enYazilar.promo_fiyat_tipi_anaAlishFiyatinaGore)),
                    new IdToString<long>( YrdStrFormat.Degeri(enPromo_FiyatTipi.FaturadakiFiyat),klYazi.ToYazi(enYazilar.promo_fiyat_tipi_faturadakiFiyataGore)),
                };
            }
        }

        /// <summary>
        /// Pole display choices with NoneExists first. Every label is fetched with ToYazi(...,
        /// false), as in the other POS device lists. The none entry shares the
        /// posDeviceType_noneExists key with lstPos_CashDrawer_Tipler, so both show the same
        /// wording for no device.
        /// </summary>
        public static List<IdToString<long>> lstPos_PoleDisplay_Tipler
        {
            get
            {
                return new List<IdToString<long>>
                {
                    new IdToString<long>(   YrdStrFormat.Degeri(enTip_PoleDisplay.NoneExists), klYazi.ToYazi(enYazilar.posDeviceType_noneExists,false) ),
                    new IdToString<long>(   YrdStrFormat.Degeri(enTip_PoleDisplay.GSanLed8NsingleLine), klYazi.ToYazi(enYazilar.poleDisplayType_gsanLed8singleLine ,false) ),
                    new IdToString<long>(   YrdStrFormat.Degeri(enTip_PoleDisplay.GenericText2Lines), klYazi.ToYazi(enYazilar.poleDisplayType_genericText2lines ,false) ),
                    new IdToString<long>(   YrdStrFormat.Degeri(enTip_PoleDisplay.Screen), klYazi.ToYazi(enYazilar.poleDisplayType_showInIndependentWindow ,false) ),
                };
            }
        }
        /// <summary>
        /// Three cash drawer choices, NoneExists first. Its labels also pass false to ToYazi, like
        /// the pole display list.
        /// </summary>
        public static List<IdToString<long>> lstPos_CashDrawer_Tipler
        {
            get
            {
                return new List<IdToString<long>>
                {
                    new IdToString<long>(   YrdStrFormat.Degeri(enTip_CashDrawer.NoneExists), klYazi.ToYazi(enYazilar.posDeviceType_noneExists,false) ),
                    new IdToString<long>(   YrdStrFormat.Degeri(enTip_CashDrawer.ConnectedThroughReceiptPrinter), klYazi.ToYazi(enYazilar.cashDrawer_type_connectedToReceiptPrinter, false) ),
                    new IdToString<long>(   YrdStrFormat.Degeri(enTip_CashDrawer.OtherProgramOpensIt), klYazi.ToYazi(enYazilar.cashDrawer_type_otherProgramOpensIt ,false) ),
                };
            }
        }
        /// <summary>
        /// Seven pause values for the receipt printer, ascending from 50 to 2000. They are built
        /// from a long array instead of a List&lt;long&gt;, with the number as both id and label.
        /// </summary>
        public static List<IdToString<long>> lstPos_CekPrinter_PauseBetweenPrints
        {
            get
            {
                return new long[] { 50, 100, 250, 500, 1000, 1500, 2000 }.Select(tek => new IdToString<long>(tek, tek.ToString())).ToList();
            }
        }
        /// <summary>
        /// Receipt printer types. The none entry uses receiptPrinterType_none, not the
        /// posDeviceType_noneExists key shared by the pole display and cash drawer lists.
        /// </summary>
        public static List<IdToString<long>> lstPos_CekPrinter_Tipler
        {
            get
            {
                return new List<IdToString<long>>
                {
                    new IdToString<long>(   YrdStrFormat.Degeri(enTip_ReceiptPrinter.NoneExists), klYazi.ToYazi(enYazilar.receiptPrinterType_none,false) ),
                    new IdToString<long>(   YrdStrFormat.Degeri(enTip_ReceiptPrinter.GenericText), klYazi.ToYazi(enYazilar.receiptPrinterType_genericText, false) ),
                    new IdToString<long>(   YrdStrFormat.Degeri(enTip_ReceiptPrinter.Network), klYazi.ToYazi(enYazilar.receiptPrinterType_Network ,false) ),
                };
            }
        }
        /// <summary>
        /// Five text encoding choices: _AsIs first, then four language-named members, each labeled
        /// with its own receiptPrinterTextEncoding text.
        /// </summary>
        public static List<IdToString<long>> lstPos_CekPrinter_TextEncodings
        {
            get
            {
                return new List<IdToString<long>>
                {
                    new IdToString<long>(   YrdStrFormat.Degeri(enTip_TextEncoding._AsIs), klYazi.ToYazi(enYazilar.other_asIs ,false)),
                    new IdToString<long>(   YrdStrFormat.Degeri(enTip_TextEncoding.English_ASCII), klYazi.ToYazi(enYazilar.receiptPrinterTextEncoding_English,false) ),
                    new IdToString<long>(   YrdStrFormat.Degeri(enTip_TextEncoding.Russian_866), klYazi.ToYazi(enYazilar.receiptPrinterTextEncoding_Russian ,false) ),
                    new IdToString<long>(   YrdStrFormat.Degeri(enTip_TextEncoding.Turkish_857), klYazi.ToYazi(enYazilar.receiptPrinterTextEncoding_Turkish ,false) ),
                    new IdToString<long>(   YrdStrFormat.Degeri(enTip_TextEncoding.Turkmen_852), klYazi.ToYazi(enYazilar.receiptPrinterTextEncoding_Turkmen ,false) ),
                };
            }
        }
        /// <summary>
        /// Three letter casing choices for printed text, AsIs first. Labels are fetched with the
        /// false flag like the other POS lists.
        /// </summary>
        public static List<IdToString<long>> lstPos_CekPrinter_LetterCasing
        {
            get
            {
                return new List<IdToString<long>>
                {
                    new IdToString<long>(   YrdStrFormat.Degeri(enTip_CharacterCasing.AsIs), klYazi.ToYazi(enYazilar.other_asIs,false) ),
                    new IdToString<long>(   YrdStrFormat.Degeri(enTip_CharacterCasing.LowerCase), klYazi.ToYazi(enYazilar.receiptPrinterLetterCasing_lowerCase ,false) ),
                    new IdToString<long>(   YrdStrFormat.Degeri(enTip_CharacterCasing.UpperCase), klYazi.ToYazi(enYazilar.receiptPrinterLetterCasing_upperCase ,false) ),
                };
            }
        }

        /// <summary>
        /// Two sources for the lowest allowed sale price, going by the label keys: the last
        /// purchase invoice, or the purchase price on the product card.
        /// </summary>
        public static List<IdToString<long>> lstDahaUcuzSatilmasin
        {
            get
            {
                return new List<IdToString<long>>
                {
                    new IdToString<long>( YrdStrFormat.Degeri(_enDahaUcuzSatylmasyn.enSonGirishFaturadan),klYazi.ToYazi(enYazilar.notToBeSoldCheaperThan_priceInTheLastPurchaseInvoice)),
                    new IdToString<long>( YrdStrFormat.Degeri(_enDahaUcuzSatylmasyn.urunKartiAlishFiyatindan),klYazi.ToYazi(enYazilar.notToBeSoldCheaperThan_mainPurchasePriceInTheSkuDefinitionDirectory)),
                };
            }
        }

        /// <summary>
        /// Three print targets, with GetFromTerminalSettings first under the auto-select text.
        /// </summary>
        public static List<IdToString<long>> lstPrintTo
        {
            get
            {
                return new List<IdToString<long>>
                {
                    new IdToString<long>( YrdStrFormat.Degeri(_enPrintTo.GetFromTerminalSettings),klYazi.ToYazi(enYazilar.printTo_printer_autoselect)),
                    new IdToString<long>( YrdStrFormat.Degeri(_enPrintTo.ReceiptPrinter),klYazi.ToYazi(enYazilar.printTo_printer_receiptPrinter)),
                    new IdToString<long>( YrdStrFormat.Degeri(_enPrintTo.StandartWindowsPrinter),klYazi.ToYazi(enYazilar.printTo_printer_standardPrinter)),
                };
            }
        }

        /// <summary>
        /// Three orientation choices. AsIs shares the generic as-is label with the grouping,
        /// encoding and casing lists.
        /// </summary>
        public static List<IdToString<long>> lstPrintOrientation
        {
            get
            {
                return new List<IdToString<long>>
                {
                    new IdToString<long>( YrdStrFormat.Degeri(_enPrintOrientation.AsIs),klYazi.ToYazi(enYazilar.other_asIs)),
                    new IdToString<long>( YrdStrFormat.Degeri(_enPrintOrientation.Horizontal),klYazi.ToYazi(enYazilar.other_print_horizontally)),
                    new IdToString<long>( YrdStrFormat.Degeri(_enPrintOrientation.Vertical),klYazi.ToYazi(enYazilar.other_print_vertically)),
                };
            }
        }

        /// <summary>
        /// Enumerable.Range(1, 99) takes a start and a count, so this yields the 99 values 1
        /// through 99 inclusive, never 0 or 100. Each int widens to long for the id, and the label
        /// is the same number.
        /// </summary>
        public static List<IdToString<long>> lstBlackThreshold
        {
            get
            {
                return Enumerable.Range(1, 99).Select(rkm => new IdToString<long>(rkm, rkm.ToString())).ToList();
            }
        }
        /// <summary>
        /// Two options, going by the label keys: none or all of the single-customer movements in
        /// the multi-customer Excel export.
        /// </summary>
        public static List<IdToString<long>> lstExportMustCokTekMustHangiHerekets
        {
            get
            {
                return new List<IdToString<long>>
                {
                    new IdToString<long>( YrdStrFormat.Degeri(_enExportCokMustTekMustHangiHerekets.none),klYazi.ToYazi(enYazilar.rpr_mustCok_excelExportda_tekMustHerekets_noExport)),
                    new IdToString<long>( YrdStrFormat.Degeri(_enExportCokMustTekMustHangiHerekets.all),klYazi.ToYazi(enYazilar.rpr_mustCok_excelExportda_tekMustHerekets_hemmeHereketlerini)),
                };
            }
        }
        /// <summary>
        /// One entry per command type in descKomutTipi.lstKomutlar, kept in that list's order. Each
        /// entry carries the command's keyboard shortcut as a third value next to id and label.
        /// </summary>
        public static List<IdToString<long>> lstKomutlarGlobal
        {
            get
            {
                return descKomutTipi.lstKomutlar.Select(tip =>
                    {
                        // The description supplies the id (des.KomutTipi) and the text key
                        // (des.NAME), not the loop variable itself. Each entry therefore follows
                        // whatever KomutIslet returns for tip.
                        var des = GiveDescription.KomutIslet(tip);
                        // The three-argument constructor stores des.KeyboardShortcut alongside the
                        // id and the label. The label is localized through ToYazi on the
                        // description's name.
                        return new IdToString<long>(YrdStrFormat.Degeri(des.KomutTipi), klYazi.ToYazi(des.NAME), des.KeyboardShortcut);
                    }).ToList();
            }
        }
        /// <summary>
        /// Copy counts 1 and 2 only. Id and label are the same number.
        /// </summary>
        public static List<IdToString<long>> lstTopardaPrintKopyaSayisi
        {
            get
            {
                return new List<IdToString<long>>
                {
                    new IdToString<long>(1,1.ToString()),
                    new IdToString<long>(2,2.ToString()),
                };
            }
        }
        /// <summary>
        /// The first entry's id is OrtElz.LongNoId rather than a count, and it carries the as-is
        /// text. The remaining ids are the literal character counts 0 to 3, e.g. id 2 pairs with
        /// the two-characters text.
        /// </summary>
        public static List<IdToString<long>> lstTopardaOlcuHarfSayisi
        {
            get
            {
                return new List<IdToString<long>>
                {
                    new IdToString<long>(OrtElz.LongNoId, klYazi.ToYazi(enYazilar.other_asIs)),
                    new IdToString<long>(0, klYazi.ToYazi(enYazilar.measurename_length_none)),
                    new IdToString<long>(1, klYazi.ToYazi(enYazilar.measurename_length_1char)),
                    new IdToString<long>(2, klYazi.ToYazi(enYazilar.measurename_length_2chars)),
                    new IdToString<long>(3, klYazi.ToYazi(enYazilar.measurename_length_3chars)),
                };
            }
        }
        public static List<IdToString<long>> lstTerminalTipleri
        {
            get
            {
                // Built from the enTerminalTipi members that have a name (fnTerminalTipi2Str,
                // terminal_Tip*): the types after DepoIscisi, named only by the permission presets,
                // have none. Enum.GetValues returns the members sorted by their underlying value.
                return Enum.GetValues<enTerminalTipi>().Where(tek => tek <= enTerminalTipi.DepoIscisi).Select(tek => new IdToString<long>(YrdStrFormat.Degeri(tek), klYazi.fnTerminalTipi2Str(tek))).ToList();
            }
        }
        /// <summary>
        /// Lists every enOlcuTipleri member, labeled by klYazi.OlcuTipi, in the order
        /// Enum.GetValues returns. A member added to that enum appears here with no change to this
        /// getter.
        /// </summary>
        public static List<IdToString<long>> lstOlcuSiraNo
        {
            get
            {
                return Enum.GetValues<enOlcuTipleri>().Select(tek => new IdToString<long>(YrdStrFormat.Degeri(tek), klYazi.OlcuTipi(tek))).ToList();
            }
        }
        /// <summary>
        /// Ids are literal rather than enum-based: 1 selects invoices and 0 selects cash movements.
        /// Invoices come first in the list.
        /// </summary>
        public static List<IdToString<long>> lstRaporIcinFatYaKasaYanlisi
        {
            get
            {
                return new List<IdToString<long>>
                {
                    new IdToString<long>( 1,klYazi.ToYazi(enYazilar.UI_Rpr_Yanlislar_Faturalar)),
                    new IdToString<long>( 0,klYazi.ToYazi(enYazilar.UI_Rpr_Yanlislar_KasaHareketleri)),
                };
            }
        }
        /// <summary>
        /// Four valuation bases from enHarytGymmatlygy, labeled with goodsInMoney texts.
        /// lstHarytSummada draws from the same enum with a different subset, order and labels.
        /// </summary>
        public static List<IdToString<long>> lstHarytGymmatlygy
        {
            get
            {
                return new List<IdToString<long>>
                {
                    new IdToString<long>( YrdStrFormat.Degeri(enHarytGymmatlygy.EsasyGirisBahaGora),klYazi.ToYazi(enYazilar.goodsInMoney_by_skuDefinitionMainBuyingPrice)),
                    new IdToString<long>( YrdStrFormat.Degeri(enHarytGymmatlygy.EsasyCykysBahaGora),klYazi.ToYazi(enYazilar.goodsInMoney_by_skuDefinitionMainSalePrice)),
                    new IdToString<long>( YrdStrFormat.Degeri(enHarytGymmatlygy.MinimumSatysbahaGora),klYazi.ToYazi(enYazilar.goodsInMoney_by_skuDefinitionMinimumSalePrice)),
                    new IdToString<long>( YrdStrFormat.Degeri(enHarytGymmatlygy.HakykyPrihodaGora),klYazi.ToYazi(enYazilar.goodsInMoney_by_realinboundinvoicePrice)),
                };
            }
        }
        public static List<IdToString<long>> lstDepderTertibi
        {
            get
            {
                return new List<IdToString<long>>
                {
                    new IdToString<long>(YrdStrFormat.Degeri(enDepderTertibi.AsIs),klYazi.ToYazi(enYazilar.other_asIs)),
                    new IdToString<long>(YrdStrFormat.Degeri(enDepderTertibi.ByName),klYazi.ToYazi(enYazilar.UI_Rpr_SimdikiDurum_defterlerIsimBazliSiralansin)),
                    new IdToString<long>(YrdStrFormat.Degeri(enDepderTertibi.ByCurrency),klYazi.ToYazi(enYazilar.UI_Rpr_SimdikiDurum_defterlerDovuzBazliSiralansin)),
                };
            }
        }
        /// <summary>
        /// FakturaGora comes first, then EsasyCykysBahaGora and EsasyGirisBahaGora. Those two carry
        /// MalAkisi texts instead of the goodsInMoney texts that lstHarytGymmatlygy gives the same
        /// ids. MinimumSatysbahaGora and HakykyPrihodaGora are left out.
        /// </summary>
        public static List<IdToString<long>> lstHarytSummada
        {
            get
            {
                return new List<IdToString<long>>
                {
                    new IdToString<long>( YrdStrFormat.Degeri(enHarytGymmatlygy.FakturaGora),klYazi.ToYazi(enYazilar.goodsInMoney_by_invoicePrice)),
                    new IdToString<long>( YrdStrFormat.Degeri(enHarytGymmatlygy.EsasyCykysBahaGora),klYazi.ToYazi(enYazilar.UI_Rpr_MalAkisi_shoWagtkySatysBaha)),
                    new IdToString<long>( YrdStrFormat.Degeri(enHarytGymmatlygy.EsasyGirisBahaGora),klYazi.ToYazi(enYazilar.UI_Rpr_MalAkisi_shoWagtkyAlysBaha)),
                };
            }
        }
        /// <summary>
        /// Five balance filters for counteragents: All first, then not equal to, greater than, less
        /// than and equal to zero, going by the label keys. lstDurumFiltresi_Urun uses the same ids
        /// in the same order with product texts.
        /// </summary>
        public static List<IdToString<long>> lstDurumFiltresi_KAg
        {
            get
            {
                return new List<IdToString<long>>
                {
                    new IdToString<long>( YrdStrFormat.Degeri(_enDurumTipiFiltre.Hepsi), klYazi.ToYazi(enYazilar.common_allnone_all)),
                    new IdToString<long>( YrdStrFormat.Degeri(_enDurumTipiFiltre.FarkliOlanlarSifirdan), klYazi.ToYazi(enYazilar.remainder_filter_counterAgent_notEqualTo0)),
                    new IdToString<long>( YrdStrFormat.Degeri(_enDurumTipiFiltre.BuyukOlanlarSifirdan), klYazi.ToYazi(enYazilar.remainder_filter_counterAgent_greaterThan0)),
                    new IdToString<long>( YrdStrFormat.Degeri(_enDurumTipiFiltre.KucukOlanlarSifirdan), klYazi.ToYazi(enYazilar.remainder_filter_counterAgent_lessThan0)),
                    new IdToString<long>( YrdStrFormat.Degeri(_enDurumTipiFiltre.SifirOlanlar), klYazi.ToYazi(enYazilar.remainder_filter_counterAgent_equalTo0)),
                };
            }
        }
        /// <summary>
        /// Same _enDurumTipiFiltre ids and order as the counteragent filter; only the sku text keys
        /// differ. A stored filter id therefore picks the same condition in both lists.
        /// </summary>
        public static List<IdToString<long>> lstDurumFiltresi_Urun
        {
            get
            {
                return new List<IdToString<long>>
                {
                    new IdToString<long>( YrdStrFormat.Degeri(_enDurumTipiFiltre.Hepsi), klYazi.ToYazi(enYazilar.common_allnone_all)),
                    new IdToString<long>( YrdStrFormat.Degeri(_enDurumTipiFiltre.FarkliOlanlarSifirdan), klYazi.ToYazi(enYazilar.remainder_filter_sku_notEqualTo0)),
                    new IdToString<long>( YrdStrFormat.Degeri(_enDurumTipiFiltre.BuyukOlanlarSifirdan), klYazi.ToYazi(enYazilar.remainder_filter_sku_greaterThan0)),
                    new IdToString<long>( YrdStrFormat.Degeri(_enDurumTipiFiltre.KucukOlanlarSifirdan), klYazi.ToYazi(enYazilar.remainder_filter_sku_lessThan0)),
                    new IdToString<long>( YrdStrFormat.Degeri(_enDurumTipiFiltre.SifirOlanlar), klYazi.ToYazi(enYazilar.remainder_filter_sku_equalTo0)),
                };
            }
        }
        /// <summary>
        /// Add, then subtract, with full localized texts. lstAddSubtract_Minimal gives the same two
        /// ids with symbol-only labels.
        /// </summary>
        public static List<IdToString<long>> lstAddSubtract
        {
            get
            {
                return new List<IdToString<long>>
                {
                    new IdToString<long>( YrdStrFormat.Degeri(enAddSubtract.add),klYazi.ToYazi(enYazilar.common_addSubtract_addThis)),
                    new IdToString<long>( YrdStrFormat.Degeri(enAddSubtract.subtract),klYazi.ToYazi(enYazilar.common_addSubtract_subtractThis)),
                };
            }
        }
        public static List<IdToString<long>> lstAddSubtract_Minimal
        {
            get
            {
                // sAlAlt is OrtElz.ALTCIZGI repeated twice by fnRepeat. It pads the sign on both
                // sides, so each label is the pad, the sign, then the pad again.
                var sAlAlt = UzantilarOrtak.fnRepeat(OrtElz.ALTCIZGI, 2);
                // These labels come from OrtElz constants and do not pass through klYazi, so they
                // stay the same in every language, unlike lstAddSubtract.
                return new List<IdToString<long>>
                {
                    new IdToString<long>( YrdStrFormat.Degeri(enAddSubtract.add),   $"{sAlAlt}{OrtElz.PLUS}{sAlAlt}" ),
                    new IdToString<long>( YrdStrFormat.Degeri(enAddSubtract.subtract),   $"{sAlAlt}{OrtElz.MINUS}{sAlAlt}"),
                };
            }
        }
        /// <summary>
        /// Every enUrunTipi member, labeled by klYazi.UrunTipi, in the order Enum.GetValues
        /// returns.
        /// </summary>
        public static List<IdToString<long>> lstUrunTipleri
        {
            get
            {
                return Enum.GetValues<enUrunTipi>().Select(uno => new IdToString<long>(YrdStrFormat.Degeri(uno), klYazi.UrunTipi(uno))).ToList();
            }
        }
        /// <summary>
        /// Three condition kinds with ALL, the no-condition entry, first, followed by In and NotIn.
        /// </summary>
        public static List<IdToString<long>> lstShartTipleri
        {
            get
            {
                return new List<IdToString<long>>
                {
                    new IdToString<long>( YrdStrFormat.Degeri(enShartTipi.ALL), klYazi.ToYazi(enYazilar.shart_0_NoCondition)),
                    new IdToString<long>( YrdStrFormat.Degeri(enShartTipi.In), klYazi.ToYazi(enYazilar.shart_In)),
                    new IdToString<long>( YrdStrFormat.Degeri(enShartTipi.NotIn), klYazi.ToYazi(enYazilar.shart_NotIn)),
                };
            }
        }
        /// <summary>
        /// Three additional-price types, in this order going by the label keys: subtract from base,
        /// manual price, add to base.
        /// </summary>
        public static List<IdToString<long>> lstIskoGenel_FiyatTipleri
        {
            get
            {
                return new List<IdToString<long>>
                {
                    new IdToString<long>( YrdStrFormat.Degeri(enEkFiyatTipleri.TemeldenAyir), klYazi.ToYazi(enYazilar.auxPrices_priceType_subtractFromBase)),
                    new IdToString<long>( YrdStrFormat.Degeri(enEkFiyatTipleri.BerlenBaha),  klYazi.ToYazi(enYazilar.auxPrices_priceType_manualPrice)),
                    new IdToString<long>( YrdStrFormat.Degeri(enEkFiyatTipleri.TemeleEkle), klYazi.ToYazi(enYazilar.auxPrices_priceType_addToBase)),
                };
            }
        }
        /// <summary>
        /// Five counteragent barcode schemes: none first, then 13- and 8-digit forms starting with
        /// 0, then the same two lengths starting with 2.
        /// </summary>
        public static List<IdToString<long>> lstKagentBarkodTipleri
        {
            get
            {
                return new List<IdToString<long>>
                {
                    new IdToString<long>(YrdStrFormat.Degeri(_enKAgBarkdou._KontragentlerdeBarkodYok), klYazi.ToYazi(enYazilar.counteragent_barcode_type_noBarcode)),
                    new IdToString<long>(YrdStrFormat.Degeri(_enKAgBarkdou.StartsWith_0_13_hanelik), klYazi.ToYazi(enYazilar.counteragent_barcode_type_13digits_startswith0)),
                    new IdToString<long>(YrdStrFormat.Degeri(_enKAgBarkdou.StartsWith_0_8_hanelik), klYazi.ToYazi(enYazilar.counteragent_barcode_type_8digits_startswith0)),
                    new IdToString<long>(YrdStrFormat.Degeri(_enKAgBarkdou.StartsWith_2_13_hanelik), klYazi.ToYazi(enYazilar.counteragent_barcode_type_13digits_startswith2)),
                    new IdToString<long>(YrdStrFormat.Degeri(_enKAgBarkdou.StartsWith_2_8_hanelik), klYazi.ToYazi(enYazilar.counteragent_barcode_type_8digits_startswith2)),
                };
            }
        }
        /// <summary>
        /// Five date-period splits, from none up to year-quarter-month-week.
        /// lstDatePeriodDivisionWithDay repeats these five in the same order and appends the day
        /// level.
        /// </summary>
        public static List<IdToString<long>> lstDatePeriodDivision
        {
            get
            {
                return new List<IdToString<long>>
                {
                    new IdToString<long>(YrdStrFormat.Degeri(_enDatePeriodDivision._doNotDivide), klYazi.ToYazi(enYazilar.pivot_datePeriodDivision_none)),
                    new IdToString<long>(YrdStrFormat.Degeri(_enDatePeriodDivision.year), klYazi.ToYazi(enYazilar.pivot_datePeriodDivision_year)),
                    new IdToString<long>(YrdStrFormat.Degeri(_enDatePeriodDivision.yearQuarter), klYazi.ToYazi(enYazilar.pivot_datePeriodDivision_yearQuarter)),
                    new IdToString<long>(YrdStrFormat.Degeri(_enDatePeriodDivision.yearQuarterMonth), klYazi.ToYazi(enYazilar.pivot_datePeriodDivision_yearQuarterMonth)),
                    new IdToString<long>(YrdStrFormat.Degeri(_enDatePeriodDivision.yearQuarterMonthWeek), klYazi.ToYazi(enYazilar.pivot_datePeriodDivision_yearQuarterMonthWeek)),
                };
            }
        }
        /// <summary>
        /// Same first five entries as lstDatePeriodDivision, plus yearQuarterMonthDay as the sixth.
        /// The five are written out again here, so a change to one list has to be mirrored in the
        /// other for them to stay aligned.
        /// </summary>
        public static List<IdToString<long>> lstDatePeriodDivisionWithDay
        {
            get
            {
                return new List<IdToString<long>>
                {
                    new IdToString<long>(YrdStrFormat.Degeri(_enDatePeriodDivision._doNotDivide), klYazi.ToYazi(enYazilar.pivot_datePeriodDivision_none)),
                    new IdToString<long>(YrdStrFormat.Degeri(_enDatePeriodDivision.year), klYazi.ToYazi(enYazilar.pivot_datePeriodDivision_year)),
                    new IdToString<long>(YrdStrFormat.Degeri(_enDatePeriodDivision.yearQuarter), klYazi.ToYazi(enYazilar.pivot_datePeriodDivision_yearQuarter)),
                    new IdToString<long>(YrdStrFormat.Degeri(_enDatePeriodDivision.yearQuarterMonth), klYazi.ToYazi(enYazilar.pivot_datePeriodDivision_yearQuarterMonth)),
                    new IdToString<long>(YrdStrFormat.Degeri(_enDatePeriodDivision.yearQuarterMonthWeek), klYazi.ToYazi(enYazilar.pivot_datePeriodDivision_yearQuarterMonthWeek)),
                    new IdToString<long>(YrdStrFormat.Degeri(_enDatePeriodDivision.yearQuarterMonthDay), klYazi.ToYazi(enYazilar.pivot_datePeriodDivision_yearQuarterMonthDay)),
                };
            }
        }
        /// <summary>
        /// Six top-N sizes from 3 to 100, ascending. Each number is its own id and label.
        /// </summary>
        public static List<IdToString<long>> lstTopHowMany
        {
            get
            {
                return new List<long>{3,5,10,25,50,100}.Select(uno=>new IdToString<long>(uno,uno.ToString())).ToList();
            }
        }
        /// <summary>
        /// Two groupings for the customer sales top list: by book (neAraniyor.Hesap) or by customer
        /// (neAraniyor.Musteri).
        /// </summary>
        public static List<IdToString<long>> lstMustTop10satishByBookOrCustomer
        {
            get
            {
                return new List<IdToString<long>>
                {
                    new IdToString<long>( YrdStrFormat.Degeri(neAraniyor.Hesap), klYazi.ToYazi(enYazilar.common_bookSingular)),
                    new IdToString<long>( YrdStrFormat.Degeri(neAraniyor.Musteri), klYazi.ToYazi(enYazilar.common_customerSingular)),
                };
            }
        }
        /// <summary>
        /// Same Hesap and Musteri entries as lstMustTop10satishByBookOrCustomer. xSLuj_kasaTipleri
        /// is inserted between them under the general type text.
        /// </summary>
        public static List<IdToString<long>> lstParaTop10akishByBookOrTxTypeOrCustomer
        {
            get
            {
                return new List<IdToString<long>>
                {
                    new IdToString<long>( YrdStrFormat.Degeri(neAraniyor.Hesap), klYazi.ToYazi(enYazilar.common_bookSingular)),
                    new IdToString<long>( YrdStrFormat.Degeri(neAraniyor.xSLuj_kasaTipleri), klYazi.ToYazi(enYazilar.common_type_generally)),
                    new IdToString<long>( YrdStrFormat.Degeri(neAraniyor.Musteri), klYazi.ToYazi(enYazilar.common_customerSingular)),
                };
            }
        }
        public static List<IdToString<long>> lstParaTop10akishTxTypes
        {
            get
            {
                    List<IdToString<long>> result = new List<IdToString<long>>();

                    // Walks descKasaIslemi.tipler_Olusturulabilen in its own order and fills
                    // result. If every type is skipped, the list comes back empty.
                    OrtElz.DoForEach(descKasaIslemi.tipler_Olusturulabilen, uno =>
                    {
                        descKasaIslemi des = GiveDescription.fnDescKasa(uno);
                        // A type whose description has musteriYe or hesabA set is skipped. Only
                        // types with both null reach the list. The return inside the DoForEach
                        // lambda ends just the current item, and the walk goes on to the next
                        // type.
                        if (des.musteriYe != null) return;
                        if (des.hesabA != null) return;

                        // Unlike most lists here, the id is the type value uno itself rather than
                        // a YrdStrFormat.Degeri result. The label comes from klYazi.KasaIslTipi.
                        result.Add(new IdToString<long>(uno, klYazi.KasaIslTipi(uno)));
                    });
                return result;
            }
        }
        /// <summary>
        /// Two measures for product top lists, reusing neAraniyor members as ids. Urun carries the
        /// quantity text and Walyuta carries the sum text.
        /// </summary>
        public static List<IdToString<long>> lstUrunTop10satishBySumOrCount
        {
            get
            {
                return new List<IdToString<long>>
                {
                    new IdToString<long>( YrdStrFormat.Degeri(neAraniyor.Urun), klYazi.ToYazi(enYazilar.common_quantity_generally)),
                    new IdToString<long>( YrdStrFormat.Degeri(neAraniyor.Walyuta), klYazi.ToYazi(enYazilar.common_sum)),
                };
            }
        }
        /// <summary>
        /// Four invoice types for product top lists, each labeled by klYazi.FatTipi with true as
        /// its second argument. lsMustTop10invoiceType has the same entries minus CIKAN_MASRAF.
        /// </summary>
        public static List<IdToString<long>> lstUrunTop10invoiceType
        {
            get
            {
                return new List<IdToString<long>>
                {
                    new IdToString<long>( YrdStrFormat.Degeri(enFatTipi.CIKAN_SATILAN), klYazi.FatTipi(enFatTipi.CIKAN_SATILAN,true)),
                    new IdToString<long>( YrdStrFormat.Degeri(enFatTipi.GIREN_IADEEDILEN), klYazi.FatTipi(enFatTipi.GIREN_IADEEDILEN,true)),
                    new IdToString<long>( YrdStrFormat.Degeri(enFatTipi.CIKAN_MASRAF), klYazi.FatTipi(enFatTipi.CIKAN_MASRAF,true)),
                    new IdToString<long>( YrdStrFormat.Degeri(enFatTipi.GIREN_SATINALINAN), klYazi.FatTipi(enFatTipi.GIREN_SATINALINAN,true)),
                };
            }
        }
        /// <summary>
        /// Three invoice types with the same labels and relative order as lstUrunTop10invoiceType,
        /// without the CIKAN_MASRAF entry.
        /// </summary>
        public static List<IdToString<long>> lsMustTop10invoiceType
        {
            get
            {
                return new List<IdToString<long>>
                {
                    new IdToString<long>( YrdStrFormat.Degeri(enFatTipi.CIKAN_SATILAN), klYazi.FatTipi(enFatTipi.CIKAN_SATILAN,true)),
                    new IdToString<long>( YrdStrFormat.Degeri(enFatTipi.GIREN_IADEEDILEN), klYazi.FatTipi(enFatTipi.GIREN_IADEEDILEN,true)),
                    new IdToString<long>( YrdStrFormat.Degeri(enFatTipi.GIREN_SATINALINAN), klYazi.FatTipi(enFatTipi.GIREN_SATINALINAN,true)),
                };
            }
        }
        /// <summary>
        /// Four grouping keys from neAraniyor: product, customer, book, and Isci. Isci is labeled
        /// with the common_customerSecondSingular text.
        /// </summary>
        public static List<IdToString<long>> lstGelirGiderTop10GroupByWhat
        {
            get
            {
                return new List<IdToString<long>>
                {
                    new IdToString<long>( YrdStrFormat.Degeri(neAraniyor.Urun), klYazi.ToYazi(enYazilar.common_skuProductSingular)),
                    new IdToString<long>( YrdStrFormat.Degeri(neAraniyor.Musteri), klYazi.ToYazi(enYazilar.common_customerSingular)),
                    new IdToString<long>( YrdStrFormat.Degeri(neAraniyor.Hesap), klYazi.ToYazi(enYazilar.common_bookSingular)),
                    new IdToString<long>( YrdStrFormat.Degeri(neAraniyor.Isci), klYazi.ToYazi(enYazilar.common_customerSecondSingular)),
                };
            }
        }
        public static List<IdToString<long>> lstRpr_MalAkisi_Saatler
        {
            get
            {
                // Enumerable.Range(0, 24) yields 0 through 23, so there are 24 entries and none
                // labeled 24. Each int widens to long for the id.
                return new List<int>(Enumerable.Range(0, 24)).Select(tek => new IdToString<long>(tek, tek.ToString())).ToList();
            }
        }
        public static List<IdToString<long>> lstRpr_GelirGider_FatTipleri_Giren
        {
            get
            {
                // oc starts empty and is filled by scanning the shared
                // TiplerCols.oc_Fatura_Tipleri_Hepsi in its own order. If no entry matches, an
                // empty list is returned.
                List<IdToString<long>> oc = new();
                foreach (var uno in TiplerCols.oc_Fatura_Tipleri_Hepsi)
                {
                    var degeri = YrdStrFormat.Degeri(uno.Id);
                    // An entry is kept when its Degeri value is in Isl_Fatura.lstTipler_Giren or
                    // equals GIREN_HEPSI. The separate GIREN_HEPSI test keeps that entry whether
                    // or not lstTipler_Giren contains it. Kept entries are added through
                    // DerinKopyaJson rather than as the collection's own instances.
                    if (Isl_Fatura.lstTipler_Giren.Contains(degeri) || degeri == YrdStrFormat.Degeri(enFatTipi.GIREN_HEPSI))
                        oc.Add(uno.DerinKopyaJson());
                }
                return oc;
            }
        }
        /// <summary>
        /// Same scan of oc_Fatura_Tipleri_Hepsi as the incoming-invoice getter above, but matched
        /// against lstTipler_Cikan and CIKAN_HEPSI.
        /// </summary>
        public static List<IdToString<long>> lstRprGelir_Gider_FatTipleri_Cikan
        {
            get
            {
                List<IdToString<long>> oc = new();
                foreach (var uno in TiplerCols.oc_Fatura_Tipleri_Hepsi)
                {
                    var degeri = YrdStrFormat.Degeri(uno.Id);
                    // CIKAN_HEPSI is tested on its own, so that entry stays whether or not
                    // lstTipler_Cikan contains it. Order follows the source collection.
                    if (Isl_Fatura.lstTipler_Cikan.Contains(degeri) || degeri == YrdStrFormat.Degeri(enFatTipi.CIKAN_HEPSI))
                        oc.Add(uno.DerinKopyaJson());
                }
                return oc;
            }
        }
        /// <summary>
        /// Two map tile sources taken from GMap.NET provider singletons, OpenStreetMap first, then
        /// Bing. Ids are each provider's DbId and labels its Name, neither passed through klYazi.
        /// </summary>
        public static List<IdToString<long>> lstMapTileSource
        {
            get
            {
                return new List<IdToString<long>>
                {
                    new IdToString<long>(GMap.NET.MapProviders.OpenStreetMapProvider.Instance.DbId, GMap.NET.MapProviders.OpenStreetMapProvider.Instance.Name),
                    new IdToString<long>(GMap.NET.MapProviders.BingMapProvider.Instance.DbId, GMap.NET.MapProviders.BingMapProvider.Instance.Name),
                };
            }
        }
    }
}
