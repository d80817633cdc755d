/*
 * Builds a period summary report of invoices, cash transactions and goods-movement rows. fnHesapla
 * orders the requested dates and loads the three record kinds for that range from the local
 * database. It narrows them by the current terminal's ownership permissions, the permitted ledgers
 * and the chosen types, then splits each kind into valid rows and, if requested, invalid rows. The
 * invoice and cash lists are then grouped by type into BirGrup sections that carry per-currency
 * totals and a page name. If the terminal's permission allows it, a profit and loss report for the
 * same period is attached in gelirGider.
 */
using Obnero.Ortak;
using Is3.Tipler;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Is3.Islemler.Raporlar
{
    /// <summary>
    /// Result object filled by fnHesapla. The parameterless constructor only gives empty lists and
    /// today's dates; the static helpers write into these lists.
    /// </summary>
    public class _rprGunSonucu
    {
        public List<Fatura> lstFatlar { get; private set; }
        public List<KassaHerekedi> lstKasalar { get; private set; }

        /// <summary>
        /// Invoices whose isYanlis differs from the valid status. Filled only when invalid rows
        /// were requested; otherwise it stays empty.
        /// </summary>
        public List<Fatura> lstFatlar_Yanlis { get; private set; }
        public List<KassaHerekedi> lstKasalar_Yanlis { get; private set; }

        /// <summary>
        /// Goods-movement view rows use the same date, ledger and invoice-type filters as invoices.
        /// The own-terminal restriction is not applied to them, and they are never grouped into
        /// sections.
        /// </summary>
        public List<vwHarytHereketi> lstMalAkisi { get; private set; }
        public List<vwHarytHereketi> lstMalAkisi_Yanlis { get; private set; }

        /// <summary>
        /// Holds the sections in the order fnHesapla appends them: valid invoice groups, valid cash
        /// groups, invalid invoice groups, then invalid cash groups.
        /// </summary>
        public List<BirGrup> grupluFatlarKasalar { get; private set; }

        public DateTime TarihBas { get; private set; }
        public DateTime TarihSon { get; private set; }

        /// <summary>
        /// Stays null unless the terminal has permission to see the profit and loss totals.
        /// </summary>
        public _rprKarZarar_Kendisi gelirGider { get; private set; }

        public _rprGunSonucu()
        {
            lstFatlar = new List<Fatura>();
            lstFatlar_Yanlis = new List<Fatura>();
            lstKasalar = new List<KassaHerekedi>();
            lstKasalar_Yanlis = new List<KassaHerekedi>();
            lstMalAkisi = new List<vwHarytHereketi>();
            lstMalAkisi_Yanlis = new List<vwHarytHereketi>();

            TarihBas = DateTime.Today;
            TarihSon = DateTime.Today;

            grupluFatlarKasalar = new List<BirGrup>();

            gelirGider = null;
        }

        /// <summary>
        /// Picks the label text for a section. It starts from the unknown-category text, switches
        /// to the invoice or cash-transaction text for those two types, and uses the invalid
        /// variant when yanlislarIsleniyor is true. Any other T keeps the unknown text.
        /// </summary>
        static string _make_group_name<T>(bool yanlislarIsleniyor) where T:_OrtakFatKasa
        {
            string gName = Dil.klYazi.ToYazi(enYazilar.other_category_qstMarksUnknown);
            if (typeof(T) == typeof(Fatura))
            {
                gName = Dil.klYazi.ToYazi(enYazilar.common_invoiceSingular_generally);
                if (yanlislarIsleniyor)
                {
                    gName = Dil.klYazi.ToYazi(enYazilar.common_invoiceSingular_invalidOne);
                }
            }
            else if (typeof(T) == typeof(KassaHerekedi))
            {
                gName = Dil.klYazi.ToYazi(enYazilar.common_cashtxSingular_generally);
                if (yanlislarIsleniyor)
                {
                    gName = Dil.klYazi.ToYazi(enYazilar.common_cashtxSingular_invalidOne);
                }
            }

            return gName;
        }

        /// <summary>
        /// Appends one section per invoice type to netije. Types are ordered by their position in
        /// the list of creatable invoice types. List.IndexOf returns -1 for a type that is not in
        /// that list, so such a group sorts ahead of all listed types. Items inside each section
        /// are sorted by date.
        /// </summary>
        static void _fngrupla_fatlari(_rprGunSonucu netije, List<Fatura> liste, bool yanlislarIsleniyor)
        {
            // Ledger ids sorted by ledger name. BirGrup uses the position of a ledger in this list
            // to order its per-currency totals.
            var indices_of_defters = Kesh.Core.ver_LST_yi<Hesap>()
                .OrderBy(bir => bir.Adi.SafeString())
                .Select(bir => bir.Id).ToList();

            var indices_of_fatTipleri = TiplerCols.oc_Fatura_Tipleri_Olusturulabilen.Select(bir => bir.Id).ToList();
            // Fixed order for the payment-type sub-sections: Nakit, then Parca, then Veresiye.
            var indices_of_odemeTipleri = new List<long>()
            { 
                YrdStrFormat.Degeri(Tipler.enFatTipi_Odemenin.Nakit),
                YrdStrFormat.Degeri(Tipler.enFatTipi_Odemenin.Parca),
                YrdStrFormat.Degeri(Tipler.enFatTipi_Odemenin.Veresiye)
            };

            var grp_lst = liste.GroupBy(bir => bir.Tipi)
                .OrderBy(grp => indices_of_fatTipleri.IndexOf(grp.Key));

            grp_lst.DoForEach(grp =>
            {
                var desc = Is3.Desc.GiveDescription.fnDescFat(grp.Key);
                var grpBir = new BirGrup()
                {
                    groupType = grp.Key,
                    groupName = Dil.klYazi.FatTipi(grp.Key, false),
                    lstGroupItems = grp.OrderBy(bir => bir.Tarihi).Cast<_OrtakFatKasa>().ToList(),
                    sluj_fatKasaYazisi = _make_group_name<Fatura>(yanlislarIsleniyor),
                    tarihBas = netije.TarihBas,
                    tarihSon = netije.TarihSon,
                    neyinAramasi = neAraniyor.Fatura,
                    isYanlislar = yanlislarIsleniyor,
                };
                {
                    // Totals and the page name are computed before the section is added, because
                    // the list holds the finished object.
                    grpBir.fnCalc_ToplamVeSayfaAdi<Fatura>(indices_of_defters);
                }
                netije.grupluFatlarKasalar.Add(grpBir);

                // Only the CIKAN_SATILAN type is split further by payment type. Each sub-section
                // is added right after its parent section and keeps the parent's type in
                // groupType.
                if (grp.Key == YrdStrFormat.Degeri(Tipler.enFatTipi.CIKAN_SATILAN))
                {
                    grp.GroupBy(bir => bir.odemeTipi)
                        .OrderBy(altGrup => indices_of_odemeTipleri.IndexOf(altGrup.Key))
                        .DoForEach(altGrup =>
                    {
                        var altBir = new BirGrup()
                        {
                            groupType = grp.Key,
                            subGrupType = altGrup.Key,
                            groupName = UzantilarOrtak.fnRepeat(OrtElz.PROBEL, 3) + OrtElz.YILDIZ + Dil.klYazi.FatTipi(grp.Key, false) + OrtElz.SLASH + Dil.klYazi.FatOdemeTipi(altGrup.Key),
                            lstGroupItems = altGrup.OrderBy(bir => bir.Tarihi).Cast<_OrtakFatKasa>().ToList(),
                            sluj_fatKasaYazisi = _make_group_name<Fatura>(yanlislarIsleniyor),
                            tarihBas = netije.TarihBas,
                            tarihSon = netije.TarihSon,
                            neyinAramasi = neAraniyor.Fatura,
                            isYanlislar = yanlislarIsleniyor,
                        };
                        {
                            altBir.fnCalc_ToplamVeSayfaAdi<Fatura>(indices_of_defters);
                        }
                        netije.grupluFatlarKasalar.Add(altBir);
                    });
                }
            });
        }

        /// <summary>
        /// Works like the invoice grouping but for cash transactions. Types are ordered by the list
        /// of creatable cash-operation types, and no sub-sections are made.
        /// </summary>
        static void _fngrupla_kasalari(_rprGunSonucu netije, List<KassaHerekedi> liste, bool yanlislarIsleniyor)
        {
            var indices_of_defters = Kesh.Core.ver_LST_yi<Hesap>()
                .OrderBy(bir => bir.Adi.SafeString())
                .Select(bir => bir.Id).ToList();
            var indices_of_kasaTipleri = TiplerCols.oc_KasaIslemi_Tipleri_Olusturulabilen.Select(bir => bir.Id).ToList();

            var grp_lst = liste.GroupBy(bir => bir.Tipi)
                .OrderBy(grp => indices_of_kasaTipleri.IndexOf(grp.Key));

            grp_lst.DoForEach(grp =>
            {
                var grpBir = new BirGrup()
                {
                    groupType = grp.Key,
                    groupName = Dil.klYazi.KasaIslTipi(grp.Key),
                    lstGroupItems = grp.OrderBy(bir => bir.Tarihi).Cast<_OrtakFatKasa>().ToList(),
                    sluj_fatKasaYazisi = _make_group_name<KassaHerekedi>(yanlislarIsleniyor),
                    tarihBas = netije.TarihBas,
                    tarihSon = netije.TarihSon,
                    neyinAramasi = neAraniyor.Kasa,
                    isYanlislar = yanlislarIsleniyor,
                };
                {
                    grpBir.fnCalc_ToplamVeSayfaAdi<KassaHerekedi>(indices_of_defters);
                }
                netije.grupluFatlarKasalar.Add(grpBir);
            });
        }

        /// <summary>
        /// Entry point for the report. The database job must finish before grouping, because the
        /// grouping reads the lists that the query callbacks fill.
        /// </summary>
        public static _rprGunSonucu fnHesapla(VMler.vmRapor_TEK_Par_GununNetijesi par)
        {
            // The returned pair is used as inclusive bounds (>= and <=) in every query and is
            // stored on the result.
            var dts = OrtElz.TarihleriSirala(par.TarihBas, par.TarihSon, true);

            var defters = Terminal.fnVer_izinliListeyi(neAraniyor.Hesap, par.parDepder);

            var netije = new _rprGunSonucu()
            {
                TarihBas = dts.Item1,
                TarihSon = dts.Item2,
            };

            DateTime tarih_bas = dts.Item1;
            DateTime tarih_son = dts.Item2;

            var status_dogry = YrdStrFormat.Degeri(Tipler.enStatusFatKasa.Dogry);

            // Permission flags of the current terminal. When a flag is set, only records made from
            // this terminal (buTerm) are kept for that record kind.
            var isSadeceKendineAitFatlar = OrtElz.terminalCur.izinler_Fatura.izin_SadeceKendineAitFaturalariAratabilir;
            var isSadeceKendineAitKasalar = OrtElz.terminalCur.izinler_Kasa.izin_SadeceKendineAitKasaIslemleriniAratabilir;
            var buTerm = OrtElz.terminalCur.Id;

            var tipler_fatura = new List<long>();
            var tipler_kasa = new List<long>();

            // Type selections arrive as strings. long.Parse throws a FormatException if any entry
            // is not numeric, and a null selection leaves the list empty, which means no type
            // filter.
            if (par.parTiplerFatura != null)
            {
                tipler_fatura = par.parTiplerFatura.GenelSonucListesi.Select(uno => long.Parse(uno)).ToList();
            }
            if (par.parTiplerKasa != null)
            {
                tipler_kasa = par.parTiplerKasa.GenelSonucListesi.Select(uno => long.Parse(uno)).ToList();
            }

            YerliDb.DoDatabaseJob(dCon =>
            {
                // x1, x2 and x3 are the shared base queries. The valid and invalid reads below
                // each add their own status condition on top of them.
                var x1 = dCon.Table<Fatura>()
                .Where(bir =>
                     bir.Tarihi >= tarih_bas
                    && bir.Tarihi <= tarih_son
                );

                var x2 = dCon.Table<KassaHerekedi>()
                .Where(bir =>
                    bir.Tarihi >= tarih_bas
                    && bir.Tarihi <= tarih_son
                );

                var x3 = dCon.Table<vwHarytHereketi>()
                .Where(bir =>
                    bir.FaturaTarihi >= tarih_bas
                    && bir.FaturaTarihi <= tarih_son
                );

                if (isSadeceKendineAitFatlar)
                {
                    x1 = x1.Where(fat => fat.hangiTerminaldenYapildi == buTerm);
                }
                if (isSadeceKendineAitKasalar)
                {
                    x2 = x2.Where(kasa => kasa.hangiTerminaldenYapildi == buTerm);
                }

                // The ledger filter applies only when the permitted list has elements. A
                // between-ledgers cash transfer also matches when only its second ledger is
                // permitted, so a transfer into a permitted ledger is included.
                if (defters.isVarElemanBunda())
                {
                    long tip_defterarasi = YrdStrFormat.Degeri(Tipler.enKasIslTipi.hesaplarArasi);
                    x1 = x1.Where(bir => defters.Contains(bir.id_defter));

                    x2 = x2.Where(bir => defters.Contains(bir.id_defter1)
                    || (bir.Tipi == tip_defterarasi
                        && defters.Contains(bir.id_defter2)
                        )
                    );

                    x3 = x3.Where(bir => defters.Contains(bir.hesapId));
                }

                // The invoice-type selection also narrows goods-movement rows, through their
                // FaturaTipi.
                if (tipler_fatura.isVarElemanBunda())
                {
                    x1 = x1.Where(uno => tipler_fatura.Contains(uno.Tipi));
                    x3 = x3.Where(uno => tipler_fatura.Contains(uno.FaturaTipi));
                }
                if (tipler_kasa.isVarElemanBunda())
                {
                    x2 = x2.Where(uno => tipler_kasa.Contains(uno.Tipi));
                }

                // Valid rows are those whose isYanlis equals the Dogry status. Each result list is
                // appended through the callback in date order.
                dCon._fnDoRunOnQuery_list<Fatura>(x1
                    .Where(bir => bir.isYanlis == status_dogry)
                    .OrderBy(bir => bir.Tarihi)
                    , liste => netije.lstFatlar.AddRange(liste)
                    );

                dCon._fnDoRunOnQuery_list(x2
                    .Where(bir => bir.isYanlis == status_dogry)
                    .OrderBy(bir => bir.Tarihi)
                    , liste => netije.lstKasalar.AddRange(liste));

                dCon._fnDoRunOnQuery_list(x3
                    .Where(bir => bir.isYanlis == status_dogry)
                    .OrderBy(bir => bir.FaturaTarihi)
                    , liste => netije.lstMalAkisi.AddRange(liste));

                // Invalid rows are everything with a status other than Dogry. They are read only
                // when the caller asked for them; otherwise the _Yanlis lists stay empty and
                // produce no sections.
                if (par.isYanlislarHemHesaplansin)
                {
                    dCon._fnDoRunOnQuery_list<Fatura>(x1
                        .Where(bir => bir.isYanlis != status_dogry)
                        .OrderBy(bir => bir.Tarihi)
                        , liste => netije.lstFatlar_Yanlis.AddRange(liste)
                        );

                    dCon._fnDoRunOnQuery_list(x2
                        .Where(bir => bir.isYanlis != status_dogry)
                        .OrderBy(bir => bir.Tarihi)
                        , liste => netije.lstKasalar_Yanlis.AddRange(liste));

                    dCon._fnDoRunOnQuery_list(x3
                        .Where(bir => bir.isYanlis != status_dogry)
                        .OrderBy(bir => bir.FaturaTarihi)
                        , liste => netije.lstMalAkisi_Yanlis.AddRange(liste));
                }
            });

            // Valid groups are built before invalid ones, which fixes the order of the sections in
            // grupluFatlarKasalar.
            _fngrupla_fatlari(netije, netije.lstFatlar, false);
            _fngrupla_kasalari(netije, netije.lstKasalar, false);

            _fngrupla_fatlari(netije, netije.lstFatlar_Yanlis, true);
            _fngrupla_kasalari(netije, netije.lstKasalar_Yanlis, true);

            // DerinKopyaJson is called separately for each section, so each section gets its own
            // value from its own call rather than one shared result.
            netije.grupluFatlarKasalar.ForEach(grp =>
            {
                grp.parHesaps = par.parDepder.DerinKopyaJson();
            });

            // Profit and loss uses the caller's original TarihBas and TarihSon, not the ordered
            // pair. It covers all products, with gostYanl set to the combined active, inactive and
            // invalid option.
            if (OrtElz.terminalCur.izinler_Genel.izin_baska_RaporGunSonucuToplamlarGorunsun)
            {
                var par_KarZarar = new VMler.vmRapor_TEK_Par_GelirGider_UrunBazinda()
                {
                    TarihBas = par.TarihBas,
                    TarihSon = par.TarihSon,
                    Defterler = par.parDepder.DerinKopyaJson(),
                    Urunler = new Bulunanlar<AraPar_Urun>()
                    {
                        sonucTipi = enAramaSonucu.hepsiSecildi,
                        ParamsArama = new AraPar_Urun()
                        {
                            gostYanl = YrdStrFormat.Degeri(Tipler.enYanlisDogruSoftDelete.beraber_aktif_inaktif_yanlis)
                        },
                    },
                };

                netije.gelirGider = _rprKarZarar_Kendisi.fnHesapla(par_KarZarar, true);
            }


            return netije;
        }

        /// <summary>
        /// One report section: a set of invoices or cash transactions of one type (and, for sales,
        /// one payment type), with labels, a date range and per-currency totals.
        /// </summary>
        public class BirGrup
        {
            public DateTime tarihBas { get; set; }
            public DateTime tarihSon { get; set; }

            public long groupType { get; set; }
            public long subGrupType { get; set; }
            public string groupName { get; set; }
            public List<_OrtakFatKasa> lstGroupItems { get; set; }
            public string toplamGrubun { get; set; }
            public string sayfaAdi { get; set; }
            /// <summary>
            /// Pairs of currency or ledger key and summed amount, in ledger-name order. It stays
            /// empty when the type's effect rules skip the totals.
            /// </summary>
            public List<Ikili<string, decimal>> lstToplamlarWalyutada { get; set; }

            /// <summary>
            /// Reads lstGroupItems directly. The constructor sets it to an empty list, so a null
            /// value only comes from an explicit assignment.
            /// </summary>
            public int itemCount { get => lstGroupItems.Count; }
            public neAraniyor neyinAramasi { get; set; }
            public bool isYanlislar { get; set; }
            public Bulunanlar<AraPar_Depder> parHesaps { get; set; }
            private string _sluj_fatKasaYazisi;
            /// <summary>
            /// Converts the invalid flag through the Excel helper for display.
            /// </summary>
            public string GUI_IsYanlis { get => Helper_Excel.Bool_To_Excel(isYanlislar); }

            public BirGrup()
            {
                groupType = OrtElz.LongNoId;
                subGrupType = OrtElz.LongNoId;
                lstGroupItems = new List<_OrtakFatKasa>();
                toplamGrubun = OrtElz.BOSH;
                groupName = OrtElz.BOSH;
                sayfaAdi = OrtElz.BOSH;
                lstToplamlarWalyutada = new List<Ikili<string, decimal>>();

                sluj_fatKasaYazisi = OrtElz.BOSH;

                tarihBas = DateTime.Today;
                tarihSon = DateTime.Today;

                neyinAramasi = neAraniyor.Belirsiz;
                isYanlislar = false;
                parHesaps = null;
            }

            public string sluj_fatKasaYazisi { get => _sluj_fatKasaYazisi; set => _sluj_fatKasaYazisi = value; }
            /// <summary>
            /// Invalid sections get the red background value; valid ones get the empty string.
            /// </summary>
            public string sluj_fon_rengi { get => isYanlislar ? OrtElz.renk_kirmizi : OrtElz.BOSH; }

            /// <summary>
            /// Fills the totals and the page name. For invoices, totals are computed only when the
            /// type has no warehouse effect (depoYa is null) and has a customer effect other than
            /// NoChange. For cash, totals are computed only when the type has neither a customer
            /// nor an account effect. In every other case the totals list and toplamGrubun keep
            /// their constructor values.
            /// </summary>
            public void fnCalc_ToplamVeSayfaAdi<T>(List<string> indices_of_defters)
            {
                if (typeof(T) == typeof(Fatura))
                {
                    var desc = Is3.Desc.GiveDescription.fnDescFat(this.groupType);

                    if (desc.depoYa == null && desc.musteri != null && desc.musteri.NasilEtkileniyor() != Is3.Desc.enEtki.NoChange)
                    {
                        // Example: items with key A and amounts 100 and 50, plus one item with key
                        // B and amount 20, give (A,150) and (B,20), ordered by each key's position
                        // in indices_of_defters. A key that is not in that list gets -1 and comes
                        // first.
                        this.lstToplamlarWalyutada = this.lstGroupItems.Cast<Fatura>()
                            .GroupBy(bir => bir.sluj_id_walyuta_defter)
                            .OrderBy(tpr => indices_of_defters.IndexOf(tpr.Key))
                            .Select(tpr => new Ikili<string, decimal>(tpr.Key, tpr.Sum(hrkt => hrkt.ToplamPara))

                            ).ToList();
                        // Each currency total is formatted on its own line, so the example above
                        // becomes two lines: the formatted 150, then the formatted 20.
                        this.toplamGrubun = lstToplamlarWalyutada.Select(bir => YrdStrFormat.WalyutanyFormatla(bir.Value, bir.Key)).BirlestirToString(OrtElz.NEWLINE);
                    }
                    // The page name is the generic invoice text followed by the section name in
                    // brackets. It is set even when the totals were skipped.
                    sayfaAdi = Dil.klYazi.Anx_SPC(enYazilar.common_invoiceSingular_generally) + OrtElz.inBrackets(groupName);
                }
                else if (typeof(T) == typeof(KassaHerekedi))
                {
                    var desc = Is3.Desc.GiveDescription.fnDescKasa(this.groupType);

                    if (desc.musteriYe == null && desc.hesabA == null)
                    {
                        // Cash sections sum Miktari grouped by the first-side ledger key,
                        // sluj_id_walyuta_defter1, and are ordered the same way as invoice totals.
                        this.lstToplamlarWalyutada = this.lstGroupItems.Cast<KassaHerekedi>()
                            .GroupBy(bir => bir.sluj_id_walyuta_defter1)
                            .OrderBy(tpr => indices_of_defters.IndexOf(tpr.Key))
                            .Select(tpr => new Ikili<string, decimal>(tpr.Key, tpr.Sum(hrkt => hrkt.Miktari))

                            ).ToList();
                        this.toplamGrubun = lstToplamlarWalyutada.Select(bir => YrdStrFormat.WalyutanyFormatla(bir.Value, bir.Key)).BirlestirToString(OrtElz.NEWLINE);
                    }

                    sayfaAdi = Dil.klYazi.Anx_SPC(enYazilar.common_cashtxSingular_generally) + OrtElz.inBrackets(groupName);
                }
            }
        }

    }
}
