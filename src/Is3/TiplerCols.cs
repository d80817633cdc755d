/*
 * Builds the id-and-text lists and file-extension filters that selection controls bind to, mostly
 * as UtilsTorrizo.IdToString pairs whose text comes from klYazi. Seven oc_ lists are filled by
 * fnReInitializeTypes, which the static constructor runs before the class is first used; they hold
 * the fatura, payment and kasa types, with subsets chosen by each type's descriptor from
 * GiveDescription. The other properties build a fresh list on each read from enum values and
 * klYazi text, or pass through code lists from Isl_Urunler and Kesh.kagent_baska. Calling
 * fnReInitializeTypes again swaps in new list objects, so references taken before the call keep
 * the old entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Is3.Desc;
using Obnero.Ortak;
using Is3.Dil;
using Is3.Islemler;
using Is3.Tipler;

namespace Is3
{


    /// <summary>
    /// Being static and non-generic lets the class hold the _fnIdlerAsString extension method, and
    /// since every member is static there is a single shared set of oc_ lists.
    /// </summary>
    public static class TiplerCols
    {
        /// <summary>
        /// 
        /// ,yyi STATIK CONSTRUCTOR YAPILDI. PROGRAM BASLANGICINDA TiplerCols.fnReInitializeTypes() CAGIRILDI!
        /// 
        /// </summary>
        public static List<UtilsTorrizo.IdToString<long>> oc_Fatura_Tipleri_Hepsi { get; private set; }

        /// <summary>
        /// 
        /// ,yyi STATIK CONSTRUCTOR YAPILDI. PROGRAM BASLANGICINDA TiplerCols.fnReInitializeTypes() CAGIRILDI!
        /// 
        /// </summary>
        public static List<UtilsTorrizo.IdToString<long>> oc_Fatura_Tipleri_Olusturulabilen { get; private set; }

        /// <summary>
        /// 
        /// ,yyi STATIK CONSTRUCTOR YAPILDI. PROGRAM BASLANGICINDA TiplerCols.fnReInitializeTypes() CAGIRILDI!
        /// 
        /// </summary>
        public static List<UtilsTorrizo.IdToString<long>> oc_KasaIslemi_Tipleri_Hepsi { get; private set; }

        /// <summary>
        /// 
        /// ,yyi STATIK CONSTRUCTOR YAPILDI. PROGRAM BASLANGICINDA TiplerCols.fnReInitializeTypes() CAGIRILDI!
        /// 
        /// </summary>
        public static List<UtilsTorrizo.IdToString<long>> oc_KasaIslemi_Tipleri_Olusturulabilen { get; private set; }

        /// <summary>
        /// 
        /// ,yyi STATIK CONSTRUCTOR YAPILDI. PROGRAM BASLANGICINDA TiplerCols.fnReInitializeTypes() CAGIRILDI!
        /// 
        /// </summary>
        public static List<UtilsTorrizo.IdToString<long>> oc_KasaIslemi_Tipleri_ToparUcin { get; private set; }

        /// <summary>
        /// 
        /// ,yyi STATIK CONSTRUCTOR YAPILDI. PROGRAM BASLANGICINDA TiplerCols.fnReInitializeTypes() CAGIRILDI!
        /// 
        /// </summary>
        public static List<UtilsTorrizo.IdToString<long>> oc_OdemeTipleri_Hepsi { get; private set; }

        /// <summary>
        /// 
        /// ,yyi STATIK CONSTRUCTOR YAPILDI. PROGRAM BASLANGICINDA TiplerCols.fnReInitializeTypes() CAGIRILDI!
        /// 
        /// </summary>
        public static List<UtilsTorrizo.IdToString<long>> oc_OdemeTipleri_Olusturulabilen { get; private set; }


        /// <summary>
        /// Rebuilds the oc_ lists in three passes: fatura types, then payment types, then kasa
        /// types. Each pass assigns new List instances before adding, so entries from an earlier
        /// call never carry over, and an empty source list still leaves an empty list rather than
        /// null.
        /// </summary>
        public static void fnReInitializeTypes()
        {
            oc_Fatura_Tipleri_Hepsi = new List<UtilsTorrizo.IdToString<long>>();
            oc_Fatura_Tipleri_Olusturulabilen = new List<UtilsTorrizo.IdToString<long>>();
            // Entries keep the order of descFatura.tipler_Hepsi, and each id must resolve through
            // GiveDescription.fnDescFat, because descFat is used without a null check for both its
            // FaturaTipi and its isOlusturulabilenTip flag.
            foreach (long kId in descFatura.tipler_Hepsi)
            {
                descFatura descFat = GiveDescription.fnDescFat(kId);
                // The same FatTipi call runs twice, with the flag false and then true; the first
                // result becomes Yazi and the second Yazi2 on the entry.
                string asama1text = klYazi.FatTipi(descFat.FaturaTipi, false);
                string asama2text = klYazi.FatTipi(descFat.FaturaTipi, true);
                UtilsTorrizo.IdToString<long> kom = new UtilsTorrizo.IdToString<long>() { Id = kId, Yazi = asama1text, Yazi2 = asama2text };
                oc_Fatura_Tipleri_Hepsi.Add(kom);
                // One IdToString object goes into both lists, so a change to its Yazi or Yazi2
                // through one list shows in the other; the Olusturulabilen list is a subset of the
                // Hepsi list in the same relative order.
                if (descFat.isOlusturulabilenTip)
                {
                    oc_Fatura_Tipleri_Olusturulabilen.Add(kom);
                }
            }


            // Payment types come from four fixed enFatTipi_Odemenin values rather than a
            // descriptor list: Hepsi goes only into oc_OdemeTipleri_Hepsi, while Nakit, Parca and
            // Veresiye go into both lists, giving four and three entries.
            oc_OdemeTipleri_Hepsi = new List<UtilsTorrizo.IdToString<long>>();
            oc_OdemeTipleri_Olusturulabilen = new List<UtilsTorrizo.IdToString<long>>();
            {
                // kId is the enum cast to long and then cast back for klYazi.FatOdemeTipi, while
                // the stored Id comes from Degeri(); Yazi2 is not assigned for payment entries,
                // unlike the fatura and kasa entries.
                long kId = (long)enFatTipi_Odemenin.Hepsi; string asama1text = klYazi.FatOdemeTipi((enFatTipi_Odemenin)kId, false); UtilsTorrizo.IdToString<long> kom = new UtilsTorrizo.IdToString<long>(((enFatTipi_Odemenin)kId).Degeri(), asama1text);
                oc_OdemeTipleri_Hepsi.Add(kom);
            }
            {
                // Each value sits in its own brace block so the locals kId, asama1text and kom can
                // be declared again without name clashes.
                long kId = (long)enFatTipi_Odemenin.Nakit; string asama1text = klYazi.FatOdemeTipi((enFatTipi_Odemenin)kId, false); UtilsTorrizo.IdToString<long> kom = new UtilsTorrizo.IdToString<long>(((enFatTipi_Odemenin)kId).Degeri(), asama1text);
                oc_OdemeTipleri_Hepsi.Add(kom);
                oc_OdemeTipleri_Olusturulabilen.Add(kom);
            }
            {
                long kId = (long)enFatTipi_Odemenin.Parca; string asama1text = klYazi.FatOdemeTipi((enFatTipi_Odemenin)kId, false); UtilsTorrizo.IdToString<long> kom = new UtilsTorrizo.IdToString<long>(((enFatTipi_Odemenin)kId).Degeri(), asama1text);
                oc_OdemeTipleri_Hepsi.Add(kom);
                oc_OdemeTipleri_Olusturulabilen.Add(kom);
            }
            {
                long kId = (long)enFatTipi_Odemenin.Veresiye; string asama1text = klYazi.FatOdemeTipi((enFatTipi_Odemenin)kId, false); UtilsTorrizo.IdToString<long> kom = new UtilsTorrizo.IdToString<long>(((enFatTipi_Odemenin)kId).Degeri(), asama1text);
                oc_OdemeTipleri_Hepsi.Add(kom);
                oc_OdemeTipleri_Olusturulabilen.Add(kom);
            }

            // Kasa types produce three nested lists: every id in descKasaIslemi.tipler_Hepsi goes
            // into _Hepsi, those whose descriptor has IsOlusturulabilenTip also go into
            // _Olusturulabilen, and only some of those also go into _ToparUcin.
            oc_KasaIslemi_Tipleri_Hepsi = new List<UtilsTorrizo.IdToString<long>>();
            oc_KasaIslemi_Tipleri_Olusturulabilen = new List<UtilsTorrizo.IdToString<long>>();
            oc_KasaIslemi_Tipleri_ToparUcin = new List<UtilsTorrizo.IdToString<long>>();
            foreach (long kId in descKasaIslemi.tipler_Hepsi)
            {
                descKasaIslemi descKsa = GiveDescription.fnDescKasa(kId);
                // Yazi and Yazi2 come from KasaIslTipi with the flag false and then true, matching
                // the fatura entries, but here the id itself is passed rather than a type read
                // from the descriptor.
                UtilsTorrizo.IdToString<long> kom = new UtilsTorrizo.IdToString<long>(kId, klYazi.KasaIslTipi(kId, false));
                kom.Yazi2 = klYazi.KasaIslTipi(kId, true);
                oc_KasaIslemi_Tipleri_Hepsi.Add(kom);
                if (descKsa.IsOlusturulabilenTip)
                {
                    oc_KasaIslemi_Tipleri_Olusturulabilen.Add(kom);
                    // The ToparUcin test needs hesabA and musteriYe both null and hesapDan and
                    // musteriDen both set; for example, a descriptor with only hesapDan and
                    // musteriDen filled passes, and one with hesabA set fails whatever its other
                    // fields hold.
                    if (descKsa.hesabA == null && descKsa.musteriYe == null && descKsa.hesapDan != null && descKsa.musteriDen != null)
                    {
                        // A descriptor that passes the field test still stays out when its
                        // sluj_Etkisi_HesapDAN is enEtki.NoChange.
                        if (descKsa.sluj_Etkisi_HesapDAN != enEtki.NoChange)
                        {
                            oc_KasaIslemi_Tipleri_ToparUcin.Add(kom);
                        }
                    }
                }
            }

        }


        /// <summary>
        /// Runs before the first access to any member of the class; if fnReInitializeTypes throws
        /// here, the runtime wraps it in a TypeInitializationException and later uses of TiplerCols
        /// fail the same way.
        /// </summary>
        static TiplerCols()
        {
            fnReInitializeTypes();
        }

     




        /// <summary>
        /// Builds a new list on every read; ids 0 through 11 are cast to enOlcuTipleri only to get
        /// their text, so there are 12 entries whatever values the enum declares, and casting an
        /// undeclared number does not throw.
        /// </summary>
        public static List<UtilsTorrizo.IdToString<long>> lst_siranolu_olcu
        {
            get
            {
                List<UtilsTorrizo.IdToString<long>> jogap = new List<UtilsTorrizo.IdToString<long>>();
                // The bound 12 is fixed here, so an enOlcuTipleri value past 11 gets no entry
                // unless the bound is raised.
                for (long kId = 0; kId < 12; kId++)
                {
                    enOlcuTipleri olcuTip = (enOlcuTipleri)(kId);
                    UtilsTorrizo.IdToString<long> kom = new UtilsTorrizo.IdToString<long>(kId, klYazi.OlcuTipi(olcuTip));
                    jogap.Add(kom);
                }
                return jogap;
            }
        }

        /// <summary>
        /// Each read returns a new list, so a caller can sort or edit it without changing what the
        /// next caller gets; the order is Fill, None, Uniform, UniformToFill, with ids from
        /// Degeri().
        /// </summary>
        public static List<UtilsTorrizo.IdToString<long>> lst_stretchTipleri
        {
            get
            {

                return new List<UtilsTorrizo.IdToString<long>> {
                    new UtilsTorrizo.IdToString<long>(enStretch.Fill.Degeri(), klYazi.ToYazi(enYazilar.priceLabel_stretch_fill, false)),
                    new UtilsTorrizo.IdToString<long>(enStretch.None.Degeri(), klYazi.ToYazi(enYazilar.priceLabel_stretch_none, false)),
                    new UtilsTorrizo.IdToString<long>(enStretch.Uniform.Degeri(), klYazi.ToYazi(enYazilar.priceLabel_stretch_uniformNormal, false)),
                    new UtilsTorrizo.IdToString<long>(enStretch.UniformToFill.Degeri(), klYazi.ToYazi(enYazilar.priceLabel_stretch_uniformToFill, false))
                };
            }
        }


        /// <summary>
        /// Four filter choices; the first uses enFiltreKarZarar.Hepsi and has the same
        /// common_allnone_all text as the first entry of lst_barkodAramaIcin.
        /// </summary>
        public static List<UtilsTorrizo.IdToString<long>> lst_filtreKarZarar
        {
            get
            {

                return new List<UtilsTorrizo.IdToString<long>> {
                    new UtilsTorrizo.IdToString<long>(enFiltreKarZarar.Hepsi.Degeri(), klYazi.ToYazi(enYazilar.common_allnone_all, false)),
                    new UtilsTorrizo.IdToString<long>(enFiltreKarZarar.Kar.Degeri(), klYazi.ToYazi(enYazilar.profitloss_profit, false)),
                    new UtilsTorrizo.IdToString<long>(enFiltreKarZarar.Zarar.Degeri(), klYazi.ToYazi(enYazilar.profitloss_loss, false)),
                    new UtilsTorrizo.IdToString<long>(enFiltreKarZarar.YokKarYaZarar.Degeri(), klYazi.ToYazi(enYazilar.profitloss_noLossOrProfit, false))
                };

            }
        }


        /// <summary>
        /// Three choices, Left, Center and Right, each id taken from Degeri() on
        /// enZalsafenTextAlign.
        /// </summary>
        public static List<UtilsTorrizo.IdToString<long>> lst_zalsafenTextAlignment
        {
            get
            {
                return new List<UtilsTorrizo.IdToString<long>> {
                new UtilsTorrizo.IdToString<long>( enZalsafenTextAlign.Left.Degeri() , klYazi.ToYazi( enYazilar.priceLabel_ui_font_align_left,false)),
                new UtilsTorrizo.IdToString<long>( enZalsafenTextAlign.Center.Degeri() , klYazi.ToYazi( enYazilar.priceLabel_ui_font_align_center,false)),
                new UtilsTorrizo.IdToString<long>( enZalsafenTextAlign.Right.Degeri() , klYazi.ToYazi( enYazilar.priceLabel_ui_font_align_right,false))
            };
            }
        }



        /// <summary>
        /// The ids are the literals 0 and 1, not enum values, so code reading the selection must
        /// compare against 0 for the common_label_name entry and 1 for the common_label_codeOf
        /// entry.
        /// </summary>
        public static List<UtilsTorrizo.IdToString<long>> lst_adiVeyaKodu
        {
            get
            {
                return new List<UtilsTorrizo.IdToString<long>> {
                new UtilsTorrizo.IdToString<long>( (0) , klYazi.ToYazi( enYazilar.common_label_name,false)),
                new UtilsTorrizo.IdToString<long>( (1) , klYazi.ToYazi( enYazilar.common_label_codeOf,false))
            };
            }
        }


        /// <summary>
        /// The ids here are strings: the first is OrtElz.BOSH with empty display text, and each of
        /// the other four uses the same letter as both id and text.
        /// </summary>
        public static List<UtilsTorrizo.IdToString<string>> lst_FaturaSubtypes
        {
            get
            {
                return new List<UtilsTorrizo.IdToString<string>> {
                new UtilsTorrizo.IdToString<string>( (OrtElz.BOSH) , ""),
                new UtilsTorrizo.IdToString<string>( ("A") , "A"),
                new UtilsTorrizo.IdToString<string>( ("B") , "B"),
                new UtilsTorrizo.IdToString<string>( ("E") , "E"),
                new UtilsTorrizo.IdToString<string>( ("F") , "F")
            };
            }
        }






        /// <summary>
        /// The combined entry's text is the common_customerSingular text and the
        /// common_employeeSingular text joined by OrtElz.inProbel(OrtElz.PLUS), and it sits between
        /// the two single entries.
        /// </summary>
        public static List<UtilsTorrizo.IdToString<long>> lst_kagentTipleri
        {
            get
            {
                List<UtilsTorrizo.IdToString<long>> jogap = new List<UtilsTorrizo.IdToString<long>>();
                string bir = klYazi.ToYazi(enYazilar.common_customerSingular, false);
                string iki = klYazi.ToYazi(enYazilar.common_employeeSingular, false);
                string uc = bir + OrtElz.inProbel(OrtElz.PLUS) + iki;
                UtilsTorrizo.IdToString<long> kom;
                kom = new UtilsTorrizo.IdToString<long>(enAgentTipi.Musteri.Degeri(), bir); jogap.Add(kom);
                kom = new UtilsTorrizo.IdToString<long>(enAgentTipi.IsciMusteriBeraber.Degeri(), uc); jogap.Add(kom);
                kom = new UtilsTorrizo.IdToString<long>(enAgentTipi.Isci.Degeri(), iki); jogap.Add(kom);

                return jogap;
            }
        }


        /// <summary>
        /// The first entry's id is OrtElz.LongNoId, not a _enAramaBarkodObjenin value, so the ids
        /// in this list mix one OrtElz constant with two enum values.
        /// </summary>
        public static List<UtilsTorrizo.IdToString<long>> lst_barkodAramaIcin
        {
            get
            {
                return new List<UtilsTorrizo.IdToString<long>> {
                new UtilsTorrizo.IdToString<long>( OrtElz.LongNoId , klYazi.ToYazi(enYazilar.common_allnone_all ,false)),
                new UtilsTorrizo.IdToString<long>( _enAramaBarkodObjenin.var_barkod.Degeri() , klYazi.ToYazi(enYazilar.UI_Frm_Aramak_BarkoduOlanlar ,false)),
                new UtilsTorrizo.IdToString<long>( _enAramaBarkodObjenin.yok_barkod.Degeri() , klYazi.ToYazi(enYazilar.UI_Frm_Aramak_BarkoduYoklar,false))
            };
            }
        }



        /// <summary>
        /// // SLUJ_KagentMustSdsr
        /// </summary>
        public static List<UtilsTorrizo.IdToString<long>> lst_ObjeStatuslariAramaIcin
        {
            // Six enYanlisDogruSoftDelete choices in a fixed order, each with text from
            // klYazi.fnObjeStatusuTipiAramaIcin2Str and id from Degeri(); each block scopes its
            // own enum2Sec and kom so the pattern repeats unchanged.
            get
            {
                List<UtilsTorrizo.IdToString<long>> jogap = new List<UtilsTorrizo.IdToString<long>>();
                {
                    enYanlisDogruSoftDelete enum2Sec = enYanlisDogruSoftDelete.aktifler;
                    UtilsTorrizo.IdToString<long> kom = new UtilsTorrizo.IdToString<long>(enum2Sec.Degeri(), klYazi.fnObjeStatusuTipiAramaIcin2Str(enum2Sec));
                    jogap.Add(kom);
                }
                {
                    enYanlisDogruSoftDelete enum2Sec = enYanlisDogruSoftDelete.inaktifler;
                    UtilsTorrizo.IdToString<long> kom = new UtilsTorrizo.IdToString<long>(enum2Sec.Degeri(), klYazi.fnObjeStatusuTipiAramaIcin2Str(enum2Sec));
                    jogap.Add(kom);
                }
                {
                    enYanlisDogruSoftDelete enum2Sec = enYanlisDogruSoftDelete.yanlislar;
                    UtilsTorrizo.IdToString<long> kom = new UtilsTorrizo.IdToString<long>(enum2Sec.Degeri(), klYazi.fnObjeStatusuTipiAramaIcin2Str(enum2Sec));
                    jogap.Add(kom);
                }
                {
                    enYanlisDogruSoftDelete enum2Sec = enYanlisDogruSoftDelete.silinenler;
                    UtilsTorrizo.IdToString<long> kom = new UtilsTorrizo.IdToString<long>(enum2Sec.Degeri(), klYazi.fnObjeStatusuTipiAramaIcin2Str(enum2Sec));
                    jogap.Add(kom);
                }
                {
                    enYanlisDogruSoftDelete enum2Sec = enYanlisDogruSoftDelete.beraber_aktif_inaktif;
                    UtilsTorrizo.IdToString<long> kom = new UtilsTorrizo.IdToString<long>(enum2Sec.Degeri(), klYazi.fnObjeStatusuTipiAramaIcin2Str(enum2Sec));
                    jogap.Add(kom);
                }
                {
                    enYanlisDogruSoftDelete enum2Sec = enYanlisDogruSoftDelete.beraber_aktif_inaktif_yanlis;
                    UtilsTorrizo.IdToString<long> kom = new UtilsTorrizo.IdToString<long>(enum2Sec.Degeri(), klYazi.fnObjeStatusuTipiAramaIcin2Str(enum2Sec));
                    jogap.Add(kom);
                }

                return jogap;
            }
        }




        /// <summary>
        /// // SLUJ_KagentMustSdsr
        /// </summary>
        public static List<desc_tip_objeStatusu> lst_ObjeStatuslari
        {
            // Returns desc_tip_objeStatusu objects, not IdToString pairs: four of them, built new
            // on each read from Aktif, InAktif_Temporarily, Yanlis and Deleted in that order.
            get
            {
                List<desc_tip_objeStatusu> jogap = new List<desc_tip_objeStatusu>();
                {
                    desc_tip_objeStatusu deger = new desc_tip_objeStatusu(enObjeStatusu.Aktif);
                    jogap.Add(deger);
                }
                {
                    desc_tip_objeStatusu deger = new desc_tip_objeStatusu(enObjeStatusu.InAktif_Temporarily);
                    jogap.Add(deger);
                }
                {
                    desc_tip_objeStatusu deger = new desc_tip_objeStatusu(enObjeStatusu.Yanlis);
                    jogap.Add(deger);
                }
                {
                    desc_tip_objeStatusu deger = new desc_tip_objeStatusu(enObjeStatusu.Deleted);
                    jogap.Add(deger);
                }

                return jogap;
            }
        }

        /// <summary>
        /// //ozel yeni arakesiti
        /// </summary>
        public static List<UtilsTorrizo.IdToString<long>> lst_GaralamaYygnalanStatuslary
        {
            // Holds only aktifler and silinenler from the six choices in
            // lst_ObjeStatuslariAramaIcin, built with the same id and text calls, so an id maps to
            // the same entry in either list.
            get
            {
                List<UtilsTorrizo.IdToString<long>> jogap = new List<UtilsTorrizo.IdToString<long>>();
                {
                    enYanlisDogruSoftDelete enum2Sec = enYanlisDogruSoftDelete.aktifler;
                    UtilsTorrizo.IdToString<long> kom = new UtilsTorrizo.IdToString<long>(enum2Sec.Degeri(), klYazi.fnObjeStatusuTipiAramaIcin2Str(enum2Sec));
                    jogap.Add(kom);
                }
                {
                    enYanlisDogruSoftDelete enum2Sec = enYanlisDogruSoftDelete.silinenler;
                    UtilsTorrizo.IdToString<long> kom = new UtilsTorrizo.IdToString<long>(enum2Sec.Degeri(), klYazi.fnObjeStatusuTipiAramaIcin2Str(enum2Sec));
                    jogap.Add(kom);
                }

                return jogap;
            }
        }


        /// <summary>
        /// A plain list of three enFatTipi values in fixed order, with no display text attached.
        /// </summary>
        public static List<enFatTipi> lst_fatAsgBinoAkislar
        {
            get
            {
                return new List<enFatTipi> {
                enFatTipi.CIKAN_SATILAN,
                enFatTipi.GIREN_IADEEDILEN,
                enFatTipi.CIKAN_MASRAF
            };
            }
        }




        /// <summary>
        /// SLUJ_KasaFatMust
        /// </summary>
        public static List<UtilsTorrizo.IdToString<long>> lst_FatKasaStatuslariAramaIcin
        {
            // Three enYanlisDogru choices, sadeceDogrular, sadeceYanlislar and beraber, with text
            // from klYazi.fnFatKasaYanlisTipiAramaIcin2Str.
            get
            {
                List<UtilsTorrizo.IdToString<long>> jogap = new List<UtilsTorrizo.IdToString<long>>();
                {
                    enYanlisDogru enum2Sec = enYanlisDogru.sadeceDogrular;
                    UtilsTorrizo.IdToString<long> kom = new UtilsTorrizo.IdToString<long>(enum2Sec.Degeri(), klYazi.fnFatKasaYanlisTipiAramaIcin2Str(enum2Sec));
                    jogap.Add(kom);
                }
                {
                    enYanlisDogru enum2Sec = enYanlisDogru.sadeceYanlislar;
                    UtilsTorrizo.IdToString<long> kom = new UtilsTorrizo.IdToString<long>(enum2Sec.Degeri(), klYazi.fnFatKasaYanlisTipiAramaIcin2Str(enum2Sec));
                    jogap.Add(kom);
                }
                {
                    enYanlisDogru enum2Sec = enYanlisDogru.beraber;
                    UtilsTorrizo.IdToString<long> kom = new UtilsTorrizo.IdToString<long>(enum2Sec.Degeri(), klYazi.fnFatKasaYanlisTipiAramaIcin2Str(enum2Sec));
                    jogap.Add(kom);
                }

                return jogap;
            }
        }



        #region fnAylikAnahtar

        /// <summary>
        /// The start year is today's year from the local clock, raised to 2023 when it is lower,
        /// and Enumerable.Range then yields four consecutive years: for a start year Y the entries
        /// are Y, Y+1, Y+2 and Y+3, each with the number as both id and text.
        /// </summary>
        public static List<UtilsTorrizo.IdToString<long>> lstAylikAnahtar_Yillar
        {
            get
            {
                int yaziletabitas = DateTime.Today.Year;
                if (yaziletabitas < 2023) { yaziletabitas = 2023; }
                List<UtilsTorrizo.IdToString<long>> jogap = Enumerable.Range(yaziletabitas, 4).Select(tek => new UtilsTorrizo.IdToString<long>(tek, tek.ToString())).ToList();
                return jogap;
            }
        }

        /// <summary>
        /// Property form of fnAylikAnahtar_Aylar(true), so it yields 17 entries: the 12 base
        /// entries followed by the five extra ones.
        /// </summary>
        public static List<UtilsTorrizo.IdToString<long>> fnAylikAnahtar_Aylar_WithYearAndQuarters
        {
            get
            {
                return fnAylikAnahtar_Aylar(true);
            }
        }

        /// <summary>
        /// Always begins with 12 entries, ids 1 through 12 with klYazi.Ay_Adi(id, false) text; when
        /// the flag is set it appends OrtElz.LongNoId and quarter1 to quarter4 in that order, with
        /// Ay_Adi(id, true) text, so the list grows from 12 to 17.
        /// </summary>
        public static List<UtilsTorrizo.IdToString<long>> fnAylikAnahtar_Aylar(bool doAddLongNodIdForFullYear = false)
        {
            List<UtilsTorrizo.IdToString<long>> jogap = new List<UtilsTorrizo.IdToString<long>>();
            jogap.AddRange(Enumerable.Range(1, 12).Select(tek => new UtilsTorrizo.IdToString<long>(tek, klYazi.Ay_Adi(tek, false))));
            if (doAddLongNodIdForFullYear)
            {
                List<long> lstDoAdd = new List<long>() { OrtElz.LongNoId, OrtElz.quarter1, OrtElz.quarter2, OrtElz.quarter3, OrtElz.quarter4 };
                lstDoAdd.ForEach(tek =>
                {
                    jogap.Add(new UtilsTorrizo.IdToString<long>(tek, klYazi.Ay_Adi(tek, true)));
                });

            }




            return jogap;
        }

        #endregion



        /// <summary>
        /// Extension on any sequence of long-keyed IdToString items that turns each Id into its
        /// string form, keeping order and duplicates; an empty sequence gives an empty list, and a
        /// null source makes Select throw ArgumentNullException.
        /// </summary>
        public static List<string> _fnIdlerAsString(this IEnumerable<UtilsTorrizo.IdToString<long>> bundan)
        {
            return bundan.Select(bir => bir.Id.ToString()).ToList();
        }


        /// <summary>
        /// The six product code properties each call Isl_Urunler.fnOzelKodlarListesi_Distinct on
        /// every read, with 0 for _all and 1 to 5 for the numbered ones; nothing is cached in this
        /// class.
        /// </summary>
        public static List<string> lstOzelKodUrun_all
        {
            get
            {
                return Isl_Urunler.fnOzelKodlarListesi_Distinct(0);
            }
        }
        public static List<string> lstOzelKodUrun_1
        {
            get
            {
                return Isl_Urunler.fnOzelKodlarListesi_Distinct(1);
            }
        }
        public static List<string> lstOzelKodUrun_2
        {
            get
            {
                return Isl_Urunler.fnOzelKodlarListesi_Distinct(2);
            }
        }
        public static List<string> lstOzelKodUrun_3
        {
            get
            {
                return Isl_Urunler.fnOzelKodlarListesi_Distinct(3);
            }
        }
        public static List<string> lstOzelKodUrun_4
        {
            get
            {
                return Isl_Urunler.fnOzelKodlarListesi_Distinct(4);
            }
        }
        public static List<string> lstOzelKodUrun_5
        {
            get
            {
                return Isl_Urunler.fnOzelKodlarListesi_Distinct(5);
            }
        }





        /// <summary>
        /// The customer code properties read Kesh.kagent_baska.dic_ozler with keys 0 to 5 in the
        /// same pattern as the product ones and return that entry directly, with no copy made in
        /// the getter.
        /// </summary>
        public static List<string> lstOzelKodMust_all
        {
            get
            {
                return Kesh.kagent_baska.dic_ozler[0];
            }
        }
        public static List<string> lstOzelKodMust_1
        {
            get
            {
                return Kesh.kagent_baska.dic_ozler[1];
            }
        }
        public static List<string> lstOzelKodMust_2
        {
            get
            {
                return Kesh.kagent_baska.dic_ozler[2];
            }
        }
        public static List<string> lstOzelKodMust_3
        {
            get
            {
                return Kesh.kagent_baska.dic_ozler[3];
            }
        }
        public static List<string> lstOzelKodMust_4
        {
            get
            {
                return Kesh.kagent_baska.dic_ozler[4];
            }
        }
        public static List<string> lstOzelKodMust_5
        {
            get
            {
                return Kesh.kagent_baska.dic_ozler[5];
            }
        }








        /// <summary>
        /// Passes Kesh.kagent_baska.lst_Rayonlar through as is.
        /// </summary>
        public static List<string> lstRayonlarMust
        {
            get
            {
                return Kesh.kagent_baska.lst_Rayonlar;
            }
        }






        /// <summary>
        /// Each FileFilter property returns a new one-item list pairing a klYazi label with its
        /// extension constants; this one keeps EXTEN_XLSX and EXTEN_XLS together under a single
        /// label.
        /// </summary>
        public static List<Ikili<string, List<string>>> FileFilter_ExcelFiles
        {
            get
            {
                List<Ikili<string, List<string>>> jogap = new List<Ikili<string, List<string>>>()
            {
                new Ikili<string, List<string>>(klYazi.ToYazi(enYazilar.common_filetypes_excel2007, false), new List<string>() {OrtElz.EXTEN_XLSX, OrtElz.EXTEN_XLS })
            };
                return jogap;
            }
        }
        /// <summary>
        /// The JSON and zip filters each hold just one extension under their own label.
        /// </summary>
        public static List<Ikili<string, List<string>>> FileFilter_JsonFiles
        {
            get
            {
                List<Ikili<string, List<string>>> jogap = new List<Ikili<string, List<string>>>()
            {
                new Ikili<string, List<string>>(klYazi.ToYazi(enYazilar.common_filetypes_json, false), new List<string>() {OrtElz.EXTEN_JSON})
            };
                return jogap;
            }
        }
        public static List<Ikili<string, List<string>>> FileFilter_ZipFiles
        {
            get
            {
                List<Ikili<string, List<string>>> jogap = new List<Ikili<string, List<string>>>()
            {
                new Ikili<string, List<string>>(klYazi.ToYazi(enYazilar.common_filetypes_zip, false), new List<string>() {OrtElz.EXTEN_ZIP})
            };
                return jogap;
            }
        }
        /// <summary>
        /// Accepts four extensions, PDF, PNG, JPG and JPEG, under the generic_fileattachment label.
        /// </summary>
        public static List<Ikili<string, List<string>>> FileFilter_AttachmentFiles
        {
            get
            {
                List<Ikili<string, List<string>>> jogap = new List<Ikili<string, List<string>>>()
            {
                new Ikili<string, List<string>>(klYazi.ToYazi(enYazilar.generic_fileattachment, false), new List<string>() {
                    OrtElz.EXTEN_PDF , OrtElz.EXTEN_PNG ,
                    OrtElz.EXTEN_JPG , OrtElz.EXTEN_JPEG })
            };
                return jogap;
            }
        }
        /// <summary>
        /// Lists PNG, BMP, JPG and JPEG; unlike the attachment filter it includes BMP and leaves
        /// out PDF.
        /// </summary>
        public static List<Ikili<string, List<string>>> FileFilter_ImageFiles
        {
            get
            {
                List<Ikili<string, List<string>>> jogap = new List<Ikili<string, List<string>>>()
            {
                new Ikili<string, List<string>>(klYazi.ToYazi(enYazilar.common_filetypes_images, false), new List<string>() {OrtElz.EXTEN_PNG, OrtElz.EXTEN_BMP, OrtElz.EXTEN_JPG, OrtElz.EXTEN_JPEG})
            };
                return jogap;
            }
        }
        /// <summary>
        /// A single extension, OrtElz.EXTEN_TsennikOsenTemplate, under the
        /// UI_Frm_Kimlik_harytSablonlaryDosyaTipi label.
        /// </summary>
        public static List<Ikili<string, List<string>>> FileFilter_TsennikOsenTemplate
        {
            get
            {
                List<Ikili<string, List<string>>> jogap = new List<Ikili<string, List<string>>>()
            {
                new Ikili<string, List<string>>(klYazi.ToYazi(enYazilar.UI_Frm_Kimlik_harytSablonlaryDosyaTipi, false), new List<string>() {OrtElz.EXTEN_TsennikOsenTemplate})
            };
                return jogap;
            }
        }


    }
}
