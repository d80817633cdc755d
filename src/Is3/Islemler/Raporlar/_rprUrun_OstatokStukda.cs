/*
 * Builds per-product stock report rows and the carry-over documents made from them.
 * fnHesapla_UIden is the entry point: it reads the report parameters and gets depot balances from
 * fnHesapla_Sin_Harekets. When the selected options need them, it instead uses
 * fnHesapla_With_Harekets, which also matches the current stock to the newest incoming movements.
 * Each row is then valued by sluj_fnHesaplaHarytGymmatlygyny and filtered. The _fnDevirIcin_
 * methods turn balances and covered incoming movements into y_Zarf envelopes of cash operations
 * and invoices. The incoming invoices are moved onto OrtElz.IdSluj.Depo, and generated transfers
 * move stock between that depot and the real ones.
 */
using Is3.Dil;
using Is3.EkObjeler;
using Is3.Tipler;
using Is3.VMler;
using Obnero.Ortak;
using SQLite;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Is3.Islemler.Raporlar
{
    /// <summary>
    /// One row per product. It holds quantities per depot and in total, money values, the display
    /// unit and the incoming movements that still cover the stock. Its display properties read the
    /// cached Urun lazily.
    /// </summary>
    public class _rprUrun_OstatokStukda
    {
        public string Id_Urun { get; private set; }
        /// <summary>
        /// Total quantity over all depots in the base unit. It decides the valuation branch, the
        /// carry-over branch and how far incoming movements are allocated.
        /// </summary>
        public decimal jemiAmbarlarda { get; set; }

        /// <summary>
        /// Value per depot id, with negative products clamped to zero. It is filled only by
        /// sluj_fnHesaplaHarytGymmatlygyny.
        /// </summary>
        private Dictionary<string, decimal> dicHarytGymmatlygySkladaGora;
        /// <summary>
        /// Value per depot id that keeps negative products, so a depot holding -2 at price 5 stores
        /// -10 here but 0 in the clamped dictionary.
        /// </summary>
        private Dictionary<string, decimal> dicHarytGymmatlygySkladaGoraHakyky;

        /// <summary>
        /// Backing field for the unit id used for display. Write it through
        /// hangiOlcuyeGoreGosterilsin so the cached unit is dropped.
        /// </summary>
        private long _hangiOlcuyeGoreGosterilsin;

        private EkOlcu _olcBu;
        private Urun _urnBu;

        public string _Id_SeciliDepo { get; set; }


        public decimal toplam_parayla { get; set; }
        public decimal toplam_parayla_hakiki { get; set; }

        /// <summary>
        /// Signed quantity per depot id in the base unit. A depot without an entry reads as zero in
        /// sluj_fnVerStokDurumunu.
        /// </summary>
        public Dictionary<string, decimal> dcAyriStoklarda { get; private set; } = new Dictionary<string, decimal>();
        /// <summary>
        /// Cache of _UrunSayisi objects per depot id. sluj_fnVerStokDurumunu_YeniUsul rebuilds an
        /// entry when the unit ratio or the quantity changes.
        /// </summary>
        public Dictionary<string, _UrunSayisi> dcAyriStoklarda_YeniUsul { get; private set; }

        /// <summary>
        /// Incoming movements that cover the current stock, newest first. Each has
        /// sluj_raporActualMiktar set to the part of the stock it covers.
        /// </summary>
        public List<vwHarytHereketi> lstPrihodlarVarOlan { get; private set; }
        /// <summary>
        /// Every matching incoming movement, newest first, whether or not it covers stock.
        /// dicHemmePrihodlar indexes the same items by MalAkisiId.
        /// </summary>
        public List<vwHarytHereketi> lstHemmePrihodlar { get; private set; }
        public Dictionary<string, vwHarytHereketi> dicHemmePrihodlar { get; private set; }

        public _rprUrun_OstatokStukda(string urun) : this(urun, YrdStrFormat.Degeri(enOlcuTipleri.AnaOlcu)) { }
        /// <summary>
        /// Starts every collection empty and the totals at zero. The selected depot starts as
        /// OrtElz.CouchNoId, so the selected-depot value properties give zero until it is changed.
        /// </summary>
        public _rprUrun_OstatokStukda(string urun, long olcuId)
        {
            Id_Urun = urun;
            toplam_parayla = decimal.Zero;
            toplam_parayla_hakiki = decimal.Zero;
            dcAyriStoklarda_YeniUsul = new Dictionary<string, _UrunSayisi>();
            lstPrihodlarVarOlan = new List<vwHarytHereketi>();
            sluj_isAyriHareket = false;
            // Set through the property rather than the field, so _olcBu is cleared as well.
            hangiOlcuyeGoreGosterilsin = olcuId;

            lstHemmePrihodlar = new List<vwHarytHereketi>();
            dicHemmePrihodlar = new Dictionary<string, vwHarytHereketi>();
            dicHarytGymmatlygySkladaGora = new Dictionary<string, decimal>();
            dicHarytGymmatlygySkladaGoraHakyky = new Dictionary<string, decimal>();

            _Id_SeciliDepo = OrtElz.CouchNoId;
        }

        public long hangiOlcuyeGoreGosterilsin
        {
            get => _hangiOlcuyeGoreGosterilsin;
            // Clears _olcBu so that olcBu picks the unit again for the new id on its next read.
            set
            {
                _hangiOlcuyeGoreGosterilsin = value;

                _olcBu = null;
            }
        }
        /// <summary>
        /// Rows made for a single incoming movement show OrtElz.YILDIZ before the product name.
        /// </summary>
        public string sluj_urunAdi => sluj_isAyriHareket ? OrtElz.YILDIZ + urnBu.Adi.SafeString() : urnBu.Adi.SafeString();
        /// <summary>
        /// Resolved lazily and cached in _olcBu: the product unit closest to
        /// hangiOlcuyeGoreGosterilsin, as picked by Isl_Urun.
        /// </summary>
        public EkOlcu olcBu => OrtElz.IfNull_New(ref _olcBu, () =>
    {
        EkOlcu ttt = Isl_Urun.sluj_EkOlcuyuVer_BunaEnYakinOlani(urnBu, hangiOlcuyeGoreGosterilsin);

        return ttt;
    });
        /// <summary>
        /// Reads the product through the Kesh cache, keyed by Id_Urun and held in _urnBu.
        /// </summary>
        public Urun urnBu => Kesh.Get.FreshObjeTek(ref _urnBu, Id_Urun);
        public string sluj_kodutxt => urnBu.KoduTxt;
        public string sluj_barkodu => urnBu.sluj_Barkod_Bir;

        public string sluj_openKartockany { get; } = OrtElz.inProbel(UzantilarOrtak.fnRepeat(OrtElz.NOKTA, 3));


        /// <summary>
        /// Base-unit prices are multiplied by the display unit's ratio to the base unit. With a
        /// base price of 2 and a unit ratio of 12, the unit price is 24.
        /// </summary>
        public decimal sluj_sluj_Fiyat_Satish => urnBu.slujFytStsTemelAnaDovuzde * olcBu.temeleOrani;
        public decimal sluj_sluj_Fiyat_Alish => urnBu.slujFytAlsTemelAnaDovuzde * olcBu.temeleOrani;
        public decimal sluj_sluj_Fiyat_MinimumSatish => urnBu.slujFytMinimumStsAnaDovuzde * olcBu.temeleOrani;

        public string sluj_Fiyati => YrdStrFormat.ParayiFormatla(sluj_sluj_Fiyat_Satish);
        public string sluj_Fiyat_Alis => YrdStrFormat.ParayiFormatla(sluj_sluj_Fiyat_Alish);
        public string sluj_Fiyat_MinimumSatish => YrdStrFormat.ParayiFormatla(sluj_sluj_Fiyat_MinimumSatish);
        public string sluj_toplam_Parayla => YrdStrFormat.ParayiFormatla(toplam_parayla);

        public string sluj_ostatokTapawudy { get; set; } = OrtElz.MINUS;

        /// <summary>
        /// Formatted quantity for one depot, in the display unit, built from the cached
        /// _UrunSayisi.
        /// </summary>
        public string this[string idDepo] => sluj_fnVerStokDurumunu_YeniUsul(idDepo).fnFormatla_EskiUsulde(false);

        /// <summary>
        /// Uses OrtElz.CouchNoId as the depot key, the same id the constructor uses as its default
        /// selected depot.
        /// </summary>
        public string sluj_toplam_Sayiyla => sluj_fnVerStokDurumunu_YeniUsul(OrtElz.CouchNoId).fnFormatla_EskiUsulde(false);

        public bool sluj_isAyriHareket { get; private set; }
        /// <summary>
        /// Only rows from fnOlusturAyriHareket have a movement at index 0, so the invoice text and
        /// id are read only when sluj_isAyriHareket is true. Other rows show OrtElz.YILDIZ or the
        /// no-id value.
        /// </summary>
        public string sluj_fatura_TarihVeKoduTxt => sluj_isAyriHareket ?
           (lstPrihodlarVarOlan[0].FaturaTarihi.FormatlaTarihi(true) + OrtElz.inProbel(OrtElz.MINUS) + lstPrihodlarVarOlan[0].FaturaKoduTxt).SafeString() :
           OrtElz.YILDIZ;

        public string sluj_fatura_Id => sluj_isAyriHareket ? lstPrihodlarVarOlan[0].FaturaId : OrtElz.CouchNoId;

        public string oz1 => urnBu.OzelKod1;
        public string oz2 => urnBu.OzelKod2;
        public string oz3 => urnBu.OzelKod3;
        public string oz4 => urnBu.OzelKod4;
        public string oz5 => urnBu.OzelKod5;

        /// <summary>
        /// Value of the stock in _Id_SeciliDepo, read from the per-depot dictionaries. It is zero
        /// while no depot is selected.
        /// </summary>
        public decimal slujParaylaSeciliDepo => OrtElz.isNoId(_Id_SeciliDepo) ? decimal.Zero : sluj_fnVerHarytGymmatlygyny(_Id_SeciliDepo);

        public decimal slujParaylaSeciliDepoHakyky => OrtElz.isNoId(_Id_SeciliDepo) ? decimal.Zero : sluj_fnVerHarytGymmatlygyny(_Id_SeciliDepo, true);

        public string slujParaylaSeciliDepoYaziyla => YrdStrFormat.ParayiFormatla(slujParaylaSeciliDepo);

        /// <summary>
        /// A no-id depot returns the total over all depots. A known depot returns its own balance,
        /// and any other depot returns zero.
        /// </summary>
        public decimal sluj_fnVerStokDurumunu(string depoId)
        {
            if (OrtElz.isNoId(depoId))
            {
                return jemiAmbarlarda;
            }
            if (dcAyriStoklarda.ContainsKey(depoId))
            {
                return dcAyriStoklarda[depoId];
            }
            return decimal.Zero;
        }

        /// <summary>
        /// Takes the raw quantity first, then returns a cached _UrunSayisi for the depot. A missing
        /// entry is created.
        /// </summary>
        public _UrunSayisi sluj_fnVerStokDurumunu_YeniUsul(string depoId)
        {
            var cemi = sluj_fnVerStokDurumunu(depoId);

            if (!dcAyriStoklarda_YeniUsul.ContainsKey(depoId))
            {
                dcAyriStoklarda_YeniUsul.Add(depoId, _UrunSayisi.ver_bundan(cemi, this));
            }
            _UrunSayisi yarisa = dcAyriStoklarda_YeniUsul[depoId];
            // Rebuilt when the display unit ratio or the quantity no longer matches, for example
            // after hangiOlcuyeGoreGosterilsin changed or the balance was recomputed.
            if (yarisa.Olc_Ek_TemeleOrani != olcBu.temeleOrani || yarisa.ToplamSayiAnaOlcde != cemi)
            {
                dcAyriStoklarda_YeniUsul[depoId] = _UrunSayisi.ver_bundan(cemi, this);
            }

            return dcAyriStoklarda_YeniUsul[depoId];
        }

        /// <summary>
        /// A no-id depot returns the totals. Otherwise the depot's entry is read from the real or
        /// the clamped dictionary, chosen by hakykysymy. A depot with no entry gives zero.
        /// </summary>
        public decimal sluj_fnVerHarytGymmatlygyny(string depoId, bool hakykysymy = false)
        {
            if (OrtElz.isNoId(depoId))
            {
                if (hakykysymy)
                {
                    return toplam_parayla_hakiki;
                }
                return toplam_parayla;
            }
            else if (hakykysymy && dicHarytGymmatlygySkladaGoraHakyky.ContainsKey(depoId))
            {
                return dicHarytGymmatlygySkladaGoraHakyky[depoId];
            }
            else if (!hakykysymy && dicHarytGymmatlygySkladaGora.ContainsKey(depoId))
            {
                return dicHarytGymmatlygySkladaGora[depoId];
            }
            return decimal.Zero;
        }
        /// <summary>
        /// Sets toplam_parayla and toplam_parayla_hakiki and fills both per-depot value
        /// dictionaries. Dictionary.Add throws on a depot already present, so this runs once per
        /// row object.
        /// </summary>
        public static void sluj_fnHesaplaHarytGymmatlygyny(_rprUrun_OstatokStukda tekSnc, enHarytGymmatlygy gymmatlyk)
        {
            Urun tekUrun = Kesh.Get.Tek<Urun>(tekSnc.Id_Urun);
            decimal esasOlcuBaha = default;
            if (tekUrun != null)
            {
                // Chooses the base-unit price from the valuation option, and the enum's zero value
                // selects the purchase price. HakykyPrihodaGora sets no price, so esasOlcuBaha
                // stays zero and the per-depot values below come out zero for that option.
                if (gymmatlyk == enHarytGymmatlygy.EsasyCykysBahaGora)
                {
                    esasOlcuBaha = tekUrun.slujFytStsTemelAnaDovuzde;
                }
                else if (gymmatlyk == enHarytGymmatlygy.MinimumSatysbahaGora)
                {
                    esasOlcuBaha = tekUrun.slujFytMinimumStsAnaDovuzde;
                }
                else if (gymmatlyk == 0)
                {
                    esasOlcuBaha = tekUrun.slujFytAlsTemelAnaDovuzde;
                }
            }

            // With zero or negative total stock the shown value is zero, but the real value keeps
            // the sign. A stock of -3 at price 4 gives 0 and -12.
            if (tekSnc.jemiAmbarlarda <= decimal.Zero)
            {
                tekSnc.toplam_parayla = decimal.Zero;
                tekSnc.toplam_parayla_hakiki = tekSnc.jemiAmbarlarda * esasOlcuBaha;
            }
            else
            {
                // Values each covering incoming movement at its own unit price, so a stock of 7
                // covered by 5 at 10 and 2 at 12 is worth 74.
                if (gymmatlyk == enHarytGymmatlygy.HakykyPrihodaGora)
                {
                    tekSnc.toplam_parayla = tekSnc.lstPrihodlarVarOlan.Sum(bir => bir.esasOlcu_FiyatBiri * bir.sluj_raporActualMiktar);
                }
                else
                {
                    tekSnc.toplam_parayla = esasOlcuBaha * tekSnc.jemiAmbarlarda;
                }

                tekSnc.toplam_parayla_hakiki = tekSnc.toplam_parayla;
            }


            // Goes through every cached depot, not only the selected ones. Depots without a
            // balance get zero entries.
            foreach (var ts in Kesh.Core.ver_LST_yi<Depo>().Select(bir => bir.Id))
            {
                var depoDaky = tekSnc.sluj_fnVerStokDurumunu(ts);
                var cykaryjygar = esasOlcuBaha * depoDaky;
                tekSnc.dicHarytGymmatlygySkladaGoraHakyky.Add(ts, cykaryjygar);

                // Only the clamped dictionary drops negative values. The real one was filled
                // before this check.
                if (cykaryjygar < decimal.Zero)
                {
                    cykaryjygar = decimal.Zero;
                }
                tekSnc.dicHarytGymmatlygySkladaGora.Add(ts, cykaryjygar);
            }
        }

        /// <summary>
        /// Builds a child row for one covering incoming movement. Its quantity is the covered
        /// amount, its value is that amount times the movement's unit price, and it shows the
        /// parent's unit.
        /// </summary>
        public static _rprUrun_OstatokStukda fnOlusturAyriHareket(_rprUrun_OstatokStukda baba, vwHarytHereketi yekeGiris)
        {
            // The one-argument constructor sets the default unit first. The initializer then
            // overwrites it through the property, which also clears the cached unit.
            return new _rprUrun_OstatokStukda(baba.Id_Urun)
            {
                sluj_isAyriHareket = true,
                jemiAmbarlarda = yekeGiris.sluj_raporActualMiktar,
                toplam_parayla = yekeGiris.sluj_raporActualMiktar * yekeGiris.esasOlcu_FiyatBiri,
                lstPrihodlarVarOlan = { yekeGiris },
                hangiOlcuyeGoreGosterilsin = baba.hangiOlcuyeGoreGosterilsin,
            };
        }

        /// <summary>
        /// Transfer movement between two depots with the sign dropped from the quantity. The
        /// direction is carried by depoDAN and depoYA.
        /// </summary>
        private static vwHarytHereketi _fnDevirIcin_VerDepolarArasiHereketi(string urunId, string depoDAN, string depoYA, decimal miktar)
        {
            return new vwHarytHereketi()
            {
                FaturaTipi = YrdStrFormat.Degeri(enFatTipi.DEPOLARARASI),
                depoDAN = depoDAN,
                depoYA = depoYA,
                hesapId = OrtElz.IdSluj.Defter,
                UrunId = urunId,
                esasOlcu_SayisiToplam = System.Math.Abs(miktar),

            };
        }
        /// <summary>
        /// Outgoing expense movement from one depot, with the quantity made positive.
        /// </summary>
        private static vwHarytHereketi _fnDevirIcin_VerCykysCykdajyHereketi(string urunId, string depoDAN, decimal miktar)
        {
            return new vwHarytHereketi()
            {
                FaturaTipi = YrdStrFormat.Degeri(enFatTipi.CIKAN_MASRAF),
                depoDAN = depoDAN,
                hesapId = OrtElz.IdSluj.Defter,
                UrunId = urunId,
                esasOlcu_SayisiToplam = System.Math.Abs(miktar),

            };
        }
        /// <summary>
        /// Wraps each cash operation in its own envelope. Terminal info, change info and the id are
        /// assigned in that order before the envelope is collected.
        /// </summary>
        private static List<y_Zarf> _fnDevirIcin_Cevir2Zarf(List<KassaHerekedi> liste, Terminal ulanyjy)
        {
            List<y_Zarf> netije = new List<y_Zarf>();

            foreach (var tek in liste)
            {
                var yeni = new y_Zarf()
                {
                    lst_kasa = new List<KassaHerekedi>() { tek },
                };
                clsPreAssignZarf.doAssignTerminalInfo(yeni, ulanyjy);
                BazDbInfo.EntityInfo._Atamalar_UytgemeInfo(yeni);
                yeni.fnSet_Id();
                netije.Add(yeni);
            }
            return netije;
        }
        /// <summary>
        /// Turns each non-zero balance of each customer, per ledger key in dicDurumu, into an
        /// opening cash operation. The amount is always positive.
        /// </summary>
        public static List<y_Zarf> _fnDevirIcin_OlusturKasaBasdakyYagdaylaryny(Dictionary<string, _rprMust_Kop> _dic_MustOstatoklar, Terminal ulanyjy)
        {
            List<KassaHerekedi> liste = new List<KassaHerekedi>();

            foreach (var tek in _dic_MustOstatoklar.Values)
            {
                foreach (var par in tek.dicDurumu)
                {
                    if (par.Value == decimal.Zero)
                    {
                        continue;
                    }
                    var te = Isl_KasaIslemi._fnYeniIslem();
                    te.Miktari = System.Math.Abs(par.Value);
                    te.id_defter1 = par.Key;
                    te.id_must1 = tek.mustId;
                    // The sign selects the operation type: -150 becomes basDurum_Borc with 150,
                    // and +150 becomes basDurum_Alacak with 150.
                    if (par.Value < decimal.Zero)
                    {
                        te.Tipi = YrdStrFormat.Degeri(enKasIslTipi.basDurum_Borc);
                    }
                    else
                    {
                        te.Tipi = YrdStrFormat.Degeri(enKasIslTipi.basDurum_Alacak);
                    }
                    liste.Add(te);
                }
            }

            return _fnDevirIcin_Cevir2Zarf(liste, ulanyjy);
        }
        /// <summary>
        /// Makes a capital input cash operation for every positive ledger balance, with
        /// OrtElz.IdSluj.Kontragent as the counterpart.
        /// </summary>
        public static List<y_Zarf> _fnDevirIcin_OlusturParaMayaGoyumlarini(Dictionary<string, decimal> _dic_ParaOstatoklar, Terminal ulanyjy)
        {
            List<KassaHerekedi> liste = new List<KassaHerekedi>();

            foreach (var tek in _dic_ParaOstatoklar)
            {
                // Zero and negative balances are skipped, as are keys that OrtElz.isNoId reports
                // as no id.
                if (tek.Value <= decimal.Zero)
                {
                    continue;
                }
                if (OrtElz.isNoId(tek.Key))
                {
                    continue;
                }
                var te = Isl_KasaIslemi._fnYeniIslem();
                te.Miktari = tek.Value;
                te.Tipi = YrdStrFormat.Degeri(enKasIslTipi.giren_MayaGoyum);
                te.id_must1 = OrtElz.IdSluj.Kontragent;
                te.id_defter1 = tek.Key;
                liste.Add(te);
            }

            return _fnDevirIcin_Cevir2Zarf(liste, ulanyjy);
        }

        /// <summary>
        /// Builds invoices that reproduce each product's depot balances. The incoming stock is
        /// placed on OrtElz.IdSluj.Depo by _fnDevirIcin_OlusturPrihodFaturalari, and these invoices
        /// move it between depots or write it off.
        /// </summary>
        public static List<y_Zarf> _fnDevirIcin_OlusturuDepolariDenlemekFaturalari(Dictionary<string, _rprUrun_OstatokStukda> dicOstatoklarPrihodlarlar, Terminal ulanyjy)
        {
            List<vwHarytHereketi> hereketler = new List<vwHarytHereketi>();

            foreach (var tek in dicOstatoklarPrihodlarlar)
            {
                var pidky = tek.Key;
                var daky = tek.Value;
                // Only depots with a non-zero balance take part.
                var getir = daky.dcAyriStoklarda.Where(bir => bir.Value != decimal.Zero);
                // With a non-negative total, each real depot (service ids filtered out) is reached
                // by a transfer from the service depot, or sends one back when its own balance is
                // negative.
                if (daky.jemiAmbarlarda >= decimal.Zero)
                {

                    getir = getir.Where(bir => OrtElz.notSlujId(bir.Key));
                    foreach (var ter in getir)
                    {
                        var har1 = default(vwHarytHereketi);
                        var depoId = ter.Key;
                        var miktar = ter.Value;
                        if (miktar > decimal.Zero)
                        {
                            har1 = _fnDevirIcin_VerDepolarArasiHereketi(pidky, OrtElz.IdSluj.Depo, depoId, miktar);
                        }
                        else
                        {
                            har1 = _fnDevirIcin_VerDepolarArasiHereketi(pidky, depoId, OrtElz.IdSluj.Depo, miktar);
                        }

                        hereketler.Add(har1);
                    }
                }
                else
                {

                    // With a negative total there is nothing to draw from the service depot. Each
                    // negative depot first gets an expense movement for its full shortfall.
                    List<vwHarytHereketi> cykaryjyRovuzda = new List<vwHarytHereketi>();
                    foreach (var ter in getir.Where(bir => bir.Value < decimal.Zero))
                    {
                        var cykan1 = _fnDevirIcin_VerCykysCykdajyHereketi(pidky, ter.Key, ter.Value);
                        cykaryjyRovuzda.Add(cykan1);
                    }

                    // Each positive depot is covered by transfers taken from the shortfall
                    // movements in list order. For A at -5 and B at +3: A's expense of 5 becomes a
                    // transfer A to B of 3 plus an expense of 2, which nets A to -5 and B to +3.
                    foreach (var ter in getir.Where(bir => bir.Value > decimal.Zero))
                    {
                        var depoYA = ter.Key;
                        var miktar = ter.Value;

                        // bahsi is the smaller of the remaining need and the first shortfall. A
                        // shortfall used up completely is removed; otherwise it is reduced by the
                        // need, which in that case equals bahsi.
                        while (miktar > decimal.Zero)
                        {
                            var birinji = cykaryjyRovuzda.First();
                            decimal bahsi = miktar;
                            if (birinji.esasOlcu_SayisiToplam < miktar)
                            {
                                bahsi = birinji.esasOlcu_SayisiToplam;
                            }
                            var har1 = _fnDevirIcin_VerDepolarArasiHereketi(pidky, birinji.depoDAN, depoYA, bahsi);

                            hereketler.Add(har1);
                            if (miktar >= birinji.esasOlcu_SayisiToplam)
                            {
                                cykaryjyRovuzda.Remove(birinji);
                            }
                            else
                            {
                                birinji.esasOlcu_SayisiToplam -= miktar;
                            }
                            miktar -= bahsi;
                        }
                    }

                    // Whatever shortfall is left after covering the positive depots stays as an
                    // expense.
                    hereketler.AddRange(cykaryjyRovuzda);
                }
            }

            // Expense movements are grouped into one invoice per source depot, and transfers into
            // one invoice per source and target pair. fatEle always points at the invoice for the
            // current movement.
            Dictionary<(string, string), Fatura> _diyanamky = new Dictionary<(string, string), Fatura>();
            Dictionary<string, Fatura> _statik = new Dictionary<string, Fatura>();
            Fatura fatEle = null;
            foreach (var bir in hereketler)
            {
                FaturaKalemi k = new FaturaKalemi();
                k.sluj_fSuppressCascadingChanges = false;

                k.Id_Urun = bir.UrunId;
                k.Id_ekOlcu = k.Id_EsasOlcu;
                // Each line is in the product's base unit, with the quantity set forcibly and a
                // zero price.
                k.sluj_Fn_EsasOlceGoreSayi_SET_Forcibly(bir.esasOlcu_SayisiToplam);
                k.ekOlcu_FiyatBiri_Iskosuz = decimal.Zero;

                if (bir.FaturaTipi == YrdStrFormat.Degeri(enFatTipi.CIKAN_MASRAF))
                {
                    if (!_statik.ContainsKey(bir.depoDAN))
                    {
                        fatEle = new Fatura();
                        fatEle.Tipi = bir.FaturaTipi;
                        fatEle.id_depo1 = bir.depoDAN;
                        fatEle.Tarihi = System.DateTime.Now;
                        fatEle.id_must1 = OrtElz.IdSluj.Kontragent;
                        _statik.Add(bir.depoDAN, fatEle);
                    }
                    fatEle = _statik[bir.depoDAN];
                }
                else if (bir.FaturaTipi == YrdStrFormat.Degeri(enFatTipi.DEPOLARARASI))
                {
                    var key1 = (bir.depoDAN, bir.depoYA);
                    if (!_diyanamky.ContainsKey(key1))
                    {
                        fatEle = new Fatura();
                        fatEle.Tipi = bir.FaturaTipi;
                        fatEle.id_depo1 = bir.depoDAN;
                        fatEle.id_depo2 = bir.depoYA;
                        fatEle.Tarihi = System.DateTime.Now;
                        fatEle.id_must1 = OrtElz.IdSluj.Kontragent;
                        _diyanamky.Add(key1, fatEle);
                    }
                    fatEle = _diyanamky[key1];
                }
                else
                {
                    throw new System.Exception(klYazi.Anx_SPC(nameof(_fnDevirIcin_OlusturuDepolariDenlemekFaturalari)) + "beklenmeyen fatura tipi");
                }

                fatEle.lstKalems.Add(k);
            }

            // Expense invoices come first, then transfer invoices. This order also sets the time
            // order below.
            List<Fatura> faturalar = new List<Fatura>();
            faturalar.AddRange(_statik.Values);
            faturalar.AddRange(_diyanamky.Values);

            if (faturalar.Count > 0)
            {
                // The invoices get times starting at the last server time read, each one second
                // after the previous. Each code joins a prefix, the formatted time and a new Guid.
                var dt = Kesh.LastServerTimeRead;
                foreach (var tek1 in faturalar)
                {
                    tek1.Tarihi = dt;
                    dt = dt.AddSeconds(1);

                    tek1.KoduTxt = "DeViR-" + UzantilarOrtak.FormatlaTarihi(dt, false) + OrtElz.MINUS + System.Guid.NewGuid().ToString();
                }
            }

            var netije = new List<y_Zarf>();
            foreach (var tek in faturalar)
            {
                // Each invoice is marked as outside any group and wrapped in its own envelope,
                // prepared like the cash envelopes.
                tek.isGrupParcasi = false;
                tek.isGruptaIlk = false;

                var neTekle = new y_Zarf()
                {
                    lst_fatura = new List<Fatura>() { tek },
                };
                clsPreAssignZarf.doAssignTerminalInfo(neTekle, ulanyjy);

                BazDbInfo.EntityInfo._Atamalar_UytgemeInfo(neTekle);
                neTekle.fnSet_Id();
                netije.Add(neTekle);

            }

            return netije;
        }

        /// <summary>
        /// Reloads the stored envelopes behind the covering incoming movements of every product
        /// with positive stock. It keeps only their covering lines, with quantities cut to the
        /// covered amounts.
        /// </summary>
        public static List<y_Zarf> _fnDevirIcin_OlusturPrihodFaturalari(SQLiteConnection ses, Dictionary<string, _rprUrun_OstatokStukda> dicOstatoklarPrihodlarla)
        {
            List<y_Zarf> _lstRelatedZarfler = new List<y_Zarf>();

            // Products with zero or negative stock have no covering movements, so when none is
            // positive the result is an empty list.
            var lstEleman = dicOstatoklarPrihodlarla.Values.Where(bir => bir.jemiAmbarlarda > decimal.Zero).ToList();
            if (lstEleman.Count == 0)
            {
                return new List<y_Zarf>();
            }

            List<string> idler_zarf = new List<string>();
            var hs_idler_kalems = new HashSet<string>();
            Dictionary<string, vwHarytHereketi> dicKalems_Etkili = new Dictionary<string, vwHarytHereketi>();
            foreach (var tek in lstEleman)
            {
                // The same envelope id can be added more than once. Movement ids go into a
                // dictionary whose Add throws on a repeat, so each movement must appear in only
                // one row.
                tek.lstPrihodlarVarOlan.ForEach(girisBir =>
                {
                    idler_zarf.Add(girisBir.sluj_ZarfId);
                    hs_idler_kalems.Add(girisBir.MalAkisiId);
                    dicKalems_Etkili.Add(girisBir.MalAkisiId, girisBir);
                });
            }

            var relatedZarfler = y_Zarf.fnReadFromLocalDb(ses, idler_zarf);

            foreach (var zarfEle in relatedZarfler)
            {
                List<Fatura> _lstRelatedFaturalar = new List<Fatura>();

                foreach (var faturaEle in zarfEle.lst_fatura)
                {
                    Fatura yeniFatura = faturaEle;
                    // Every reloaded invoice is moved onto the service depot. The carry-over
                    // transfers take the stock from there.
                    yeniFatura.id_depo1 = OrtElz.IdSluj.Depo;
                    List<FaturaKalemi> _lstRelatedKalemler = new List<FaturaKalemi>();

                    foreach (var kalemEle in faturaEle.lstKalems)
                    {
                        if (dicKalems_Etkili.ContainsKey(kalemEle.Id))
                        {
                            kalemEle.sluj_fSuppressCascadingChanges = false;
                            var korun = dicKalems_Etkili[kalemEle.Id];
                            // A negative unit quantity is made positive before the base quantity
                            // is compared.
                            if (kalemEle.ekOlcu_Sayisi < decimal.Zero)
                            {
                                kalemEle.ekOlcu_Sayisi = System.Math.Abs(kalemEle.ekOlcu_Sayisi);
                            }
                            // A line partly covering the stock is cut to the covered amount. For a
                            // received 10 with 4 covered, the line becomes 4.
                            if (korun.sluj_raporActualMiktar != kalemEle.esasOlc_SayisiToplam)
                            {
                                kalemEle.sluj_Fn_EsasOlceGoreSayi_SET(korun.sluj_raporActualMiktar);
                            }
                            _lstRelatedKalemler.Add(kalemEle);
                        }
                    }
                    // An invoice that kept at least one line gets only those lines and its total
                    // recomputed. Envelopes with at least one such invoice are returned, sorted by
                    // change time.
                    if (_lstRelatedKalemler.Count != 0)
                    {
                        yeniFatura.lstKalems.Clear();
                        yeniFatura.lstKalems.fnAddList(_lstRelatedKalemler);
                        clsCalcZarf.fnInvoiceSum(yeniFatura);
                        _lstRelatedFaturalar.Add(yeniFatura);
                    }
                }
                if (_lstRelatedFaturalar.isVarElemanBunda())
                {
                    _lstRelatedZarfler.Add(zarfEle);
                }
            }

            return _lstRelatedZarfler.OrderBy(bir => bir.uytgeme_tarih).ToList();
        }
        /// <summary>
        /// Runs the product stock report for the UI parameters and returns the rows in product
        /// order. A row for one incoming movement follows its product's row when separate movements
        /// are requested.
        /// </summary>
        public static List<_rprUrun_OstatokStukda> fnHesapla_UIden(vmRapor_TEK_Par_Urun_Ostatok par)
        {
            List<_rprUrun_OstatokStukda> netije = new List<_rprUrun_OstatokStukda>();
            if (par.Urunler == null)
            {
                return netije;
            }
            // Repeated product ids are removed. Depots default to the terminal's allowed depots
            // unless the parameters list them.
            List<string> lstUrunler = par.Urunler.GenelSonucListesi.Distinct().ToList();
            List<string> lstDepolar = Terminal.sluj_lst_izinli_depolar();
            if (par.Depolar != null)
            {
                lstDepolar = par.Depolar.GenelSonucListesi;
            }

            if (lstUrunler.isYokElemanBunda())
            {
                return netije;
            }
            var hsUrunler = new HashSet<string>(lstUrunler);

            var daHaxtDynUrznme = par.Tarih.toTarihSon();
            // fSonDurumuHesapla replaces the date with DateTime.MaxValue, which makes
            // fnHesapla_Sin_Harekets use the latest-state calculation instead of the query.
            if (par.fSonDurumuHesapla)
            {
                daHaxtDynUrznme = System.DateTime.MaxValue;
            }
            // Incoming movements are loaded only when every cached depot is selected and either
            // the value by actual incoming or separate movement rows are requested.
            var helli = lstDepolar.Count == Kesh.Core.ver_LST_yi<Depo>().Count
                && (par.HarytGymmatySecenegi == YrdStrFormat.Degeri(enHarytGymmatlygy.HakykyPrihodaGora)
                    || par.isAyriHareketlerOlsun);

            var araSonuc = default(Dictionary<string, _rprUrun_OstatokStukda>);
            var ostatokDiffDy = default(Dictionary<string, _rprUrun_OstatokStukda>);
            if (helli)
            {
                araSonuc = fnHesapla_With_Harekets(daHaxtDynUrznme, true, lstUrunler, lstDepolar);

            }
            else
            {
                araSonuc = fnHesapla_Sin_Harekets(daHaxtDynUrznme, true, lstUrunler, lstDepolar);
            }
            // The comparison balance at TarihForOstatokDiff is computed only for reports without
            // separate movement rows.
            if (!par.isAyriHareketlerOlsun && par.fOstatokDiffOlsun)
            {
                ostatokDiffDy = fnHesapla_Sin_Harekets(par.TarihForOstatokDiff.toTarihSon(), true, lstUrunler, lstDepolar);
            }

            // Rows for products not asked for are dropped, and empty rows are added for asked
            // products with no balance, so every listed product has a row below.
            araSonuc.Keys.ToList().ForEach(acar =>
            {
                if (!hsUrunler.Contains(acar))
                {
                    araSonuc.Remove(acar);
                }
            });
            foreach (var tek in lstUrunler)
            {
                if (!araSonuc.ContainsKey(tek))
                {
                    araSonuc.Add(tek, new _rprUrun_OstatokStukda(tek));
                }
            }

            foreach (var ts in lstUrunler)
            {
                var urnOst = araSonuc[ts];
                urnOst.hangiOlcuyeGoreGosterilsin = par.Id_Olcu;
                // The unit is set before valuation, so the cached unit and quantity objects follow
                // the requested unit.
                sluj_fnHesaplaHarytGymmatlygyny(urnOst, (enHarytGymmatlygy)par.HarytGymmatySecenegi);
                decimal depodakyGorulzeDurum = urnOst.jemiAmbarlarda;
                // When a depot is chosen, filtering and comparison use that depot's balance
                // instead of the total.
                if (OrtElz.notNoId(par._sluj_id_depo))
                {
                    depodakyGorulzeDurum = urnOst.sluj_fnVerStokDurumunu(par._sluj_id_depo);
                }
                // Only rows whose stock passes the state filter are returned, together with their
                // difference text and child rows.
                if (_rprBase.fnIsDurumFiltreyeUyuyor(depodakyGorulzeDurum, (_enDurumTipiFiltre)par.IdDurumFiltresi))
                {
                    netije.Add(urnOst);

                    if (!par.isAyriHareketlerOlsun && ostatokDiffDy != null)
                    {
                        decimal ostatokDiffDyda = default;
                        if (ostatokDiffDy.ContainsKey(ts))
                        {
                            var se = ostatokDiffDy[ts];
                            ostatokDiffDyda = se.jemiAmbarlarda;
                            if (OrtElz.notNoId(par._sluj_id_depo))
                            {
                                ostatokDiffDyda = se.sluj_fnVerStokDurumunu(par._sluj_id_depo);
                            }
                        }
                        // The difference is the current balance minus the comparison balance,
                        // shown in the row's unit. A stock of 10 against 7 then shows 3.
                        if (ostatokDiffDyda != depodakyGorulzeDurum)
                        {
                            var some = _UrunSayisi.ver_bundan((depodakyGorulzeDurum - ostatokDiffDyda), urnOst.Id_Urun, urnOst.olcBu);
                            urnOst.sluj_ostatokTapawudy = some.fnFormatla_EskiUsulde(false);

                        }
                    }

                    // Child rows for single movements are added only when no single depot is
                    // chosen.
                    if (par.isAyriHareketlerOlsun && OrtElz.isNoId(par._sluj_id_depo))
                    {
                        foreach (var gob in urnOst.lstPrihodlarVarOlan)
                        {
                            netije.Add(fnOlusturAyriHareket(urnOst, gob));
                        }
                    }


                }

            }
            return netije;
        }
        /// <summary>
        /// Returns product rows with per-depot balances at the end of the given date. Balances come
        /// from grouped movement sums, or from YerliDbEnSon when the date is DateTime.MaxValue or
        /// MinValue.
        /// </summary>
        public static Dictionary<string, _rprUrun_OstatokStukda> fnHesapla_Sin_Harekets(System.DateTime hangiTarihSonunda,
            bool isTarihInclusive = true,
            List<string> lstUrunler = null,
            List<string> lstDepolar = null)
        {
            Dictionary<string, _rprUrun_OstatokStukda> netije = new Dictionary<string, _rprUrun_OstatokStukda>();

            if (UzantilarOrtak.isMaxOrMinDateTime(hangiTarihSonunda))
            {
                netije = YerliDbEnSon.fnHesapla_UrunOstatok(lstUrunler);
            }
            else
            {
                YerliDb.DoDatabaseJob(dCon =>
                {
                    Dictionary<string, _rprUrun_OstatokStukda> _yeni_netije = new Dictionary<string, _rprUrun_OstatokStukda>();
                    // Only movements with isYanlis equal to zero are counted, filtered by product
                    // and by date, with the cut-off date included or excluded as asked.
                    var te = dCon.Table<vwHarytHereketi>().Where(birAdet => birAdet.isYanlis == 0L);
                    te = Helper_Sqlite._fn_vwMalAkishi_Filtre_Urun(dCon, te, lstUrunler);
                    if (!UzantilarOrtak.isMaxOrMinDateTime(hangiTarihSonunda))
                    {

                        if (isTarihInclusive)
                        {
                            te = te.Where(bir => bir.FaturaTarihi <= hangiTarihSonunda);
                        }
                        else
                        {
                            te = te.Where(bir => bir.FaturaTarihi < hangiTarihSonunda);
                        }
                    }

                    Helper_Sqlite.QueryString_ForOstatokUrun(dCon, out var stz1, out var stz2);

                    // The grouped rows carry long sums divided by 10000, so a sum of 25000 adds
                    // 2.5.
                    var lst1 = te.GenerateCommand_GroupBy(stz1, stz2)
                        .ExecuteQuery<_YrdStok2>();

                    lst1.ForEach(bir =>
                    {
                        // Outgoing amounts reduce the source depot and incoming amounts raise it.
                        // A transfer is taken from depoDAN and added to depoYA.
                        OrtRpr._fnDegistir_Durum_Deponun(_yeni_netije, bir.Id_Urun, bir.Id_depoDAN, -bir.depodan_cikan / 10000m);
                        OrtRpr._fnDegistir_Durum_Deponun(_yeni_netije, bir.Id_Urun, bir.Id_depoDAN, +bir.depodan_giren / 10000m);
                        OrtRpr._fnDegistir_Durum_Deponun(_yeni_netije, bir.Id_Urun, bir.Id_depoDAN, -bir.depolarArasi / 10000m);
                        OrtRpr._fnDegistir_Durum_Deponun(_yeni_netije, bir.Id_Urun, bir.Id_depoYA, +bir.depolarArasi / 10000m);
                    });

                    netije = _yeni_netije;

                });
            }

            // With no product list, every cached product gets a row, empty when it has no
            // movements.
            if (lstUrunler == null)
            {
                lstUrunler = Kesh.Core.ver_LST_yi<Urun>().Select(bir => bir.Id).Distinct().ToList();
            }
            lstUrunler.ForEach(bir =>
            {
                if (!netije.ContainsKey(bir))
                {
                    netije.Add(bir, new _rprUrun_OstatokStukda(bir));
                }
            });

            // With a depot list, the result is rebuilt from only those depots' balances. Products
            // with no balance in them drop out of this result.
            if (lstDepolar.isVarElemanBunda())
            {
                Dictionary<string, _rprUrun_OstatokStukda> _yeni_netije = new Dictionary<string, _rprUrun_OstatokStukda>();
                foreach (var tek in netije.Values)
                {
                    foreach (var depodaky in lstDepolar)
                    {
                        if (tek.dcAyriStoklarda.ContainsKey(depodaky))
                        {
                            OrtRpr._fnDegistir_Durum_Deponun(_yeni_netije, tek.Id_Urun, depodaky, tek.dcAyriStoklarda[depodaky]);
                        }
                    }
                }
                netije = _yeni_netije;
            }

            return netije;
        }
        /// <summary>
        /// Adds incoming movements to balances from forThisOstatok, or computes them when it is
        /// empty. The current stock of each product is then allocated over its newest incoming
        /// movements.
        /// </summary>
        public static Dictionary<string, _rprUrun_OstatokStukda> fnHesapla_With_Harekets(System.DateTime hangiTarihSonunda,
            bool isTarihInclusive = true,
            List<string> lstUrunler = null,
            List<string> lstDepolar = null,
            Dictionary<string, _rprUrun_OstatokStukda> forThisOstatok = null)
        {

            Dictionary<string, _rprUrun_OstatokStukda> netije = forThisOstatok;
            // An empty or null forThisOstatok falls back to fnHesapla_Sin_Harekets with the same
            // filters.
            if (forThisOstatok.isYokElemanBunda())
            {
                netije = fnHesapla_Sin_Harekets(hangiTarihSonunda, isTarihInclusive, lstUrunler, lstDepolar);
            }

            // The product list is sorted through Kesh._Sirala. Without a list, it is taken from
            // the balance keys.
            if (lstUrunler.isYokElemanBunda())
            {
                lstUrunler = Kesh._Sirala(netije.Keys.Distinct(), neAraniyor.Urun);
            }
            else
            {
                lstUrunler = Kesh._Sirala(lstUrunler.Distinct(), neAraniyor.Urun).ToList();
            }


            var _tipler_giris = Isl_Fatura.lstTipler_Giren;

            YerliDb.DoDatabaseJob(dCon =>
            {
                // Only incoming invoice types count. The temporary id table is emptied before the
                // product filter runs, and only movements whose source depot is in the depot list
                // count.
                var te = dCon.Table<vwHarytHereketi>().Where(birAdet => birAdet.isYanlis == 0L && _tipler_giris.Contains(birAdet.FaturaTipi));
                YerliDb.tbl_IdlerTmp.fnDeleteAll(dCon);

                if (lstDepolar.isVarElemanBunda())
                {
                    te = te.Where(bir => lstDepolar.Contains(bir.depoDAN));
                }


                te = Helper_Sqlite._fn_vwMalAkishi_Filtre_Urun(dCon, te, lstUrunler);
                if (!UzantilarOrtak.isMaxOrMinDateTime(hangiTarihSonunda))
                {

                    if (isTarihInclusive)
                    {
                        te = te.Where(bir => bir.FaturaTarihi <= hangiTarihSonunda);
                    }
                    else
                    {
                        te = te.Where(bir => bir.FaturaTarihi < hangiTarihSonunda);
                    }
                }

                // Newest first, so the allocation below matches stock to the latest receipts
                // first.
                var hamhy = te.OrderByDescending(bir => bir.FaturaTarihi).ToList();


                foreach (var tek in lstUrunler)
                {
                    if (!netije.ContainsKey(tek))
                    {
                        netije.Add(tek, new _rprUrun_OstatokStukda(tek));
                    }
                    // Adds to any movements already in the list. ToDictionary throws if the same
                    // MalAkisiId appears twice.
                    netije[tek].lstHemmePrihodlar.AddRange(hamhy.Where(bir => bir.UrunId == tek));
                    netije[tek].dicHemmePrihodlar = netije[tek].lstHemmePrihodlar.ToDictionary(bir => bir.MalAkisiId);
                }

                // Rows with zero or negative stock get no covering movements. For a stock of 12
                // with receipts of 5, 4 and 10, the first two are covered fully and the 10 gets 3.
                foreach (var tek in netije.Values)
                {
                    var stok = tek.jemiAmbarlarda;
                    if (stok <= decimal.Zero)
                    {
                        continue;
                    }
                    foreach (var cakdanOSom in tek.lstHemmePrihodlar)
                    {
                        // A receipt equal to the remaining stock takes the else branch, covers
                        // exactly that amount and ends the loop. Stock beyond all receipts stays
                        // uncovered.
                        if (stok > cakdanOSom.esasOlcu_SayisiToplam)
                        {
                            cakdanOSom.sluj_raporActualMiktar = cakdanOSom.esasOlcu_SayisiToplam;
                            tek.lstPrihodlarVarOlan.Add(cakdanOSom);
                            stok -= cakdanOSom.esasOlcu_SayisiToplam;
                        }
                        else
                        {
                            cakdanOSom.sluj_raporActualMiktar = stok;
                            tek.lstPrihodlarVarOlan.Add(cakdanOSom);
                            break;
                        }
                    }
                }

            });
            return netije;
        }

        /// <summary>
        /// Row shape for the grouped movement query: product, both depot ids and the long sums for
        /// outgoing, incoming and transfer movements, which are divided by 10000 when applied.
        /// </summary>
        public class _YrdStok2
        {
            public string Id_Urun { get; set; } = OrtElz.BOSH;
            public string Id_depoDAN { get; set; } = OrtElz.BOSH;
            public string Id_depoYA { get; set; } = OrtElz.BOSH;

            public long depodan_cikan { get; set; }
            public long depodan_giren { get; set; }
            public long depolarArasi { get; set; }
        }
    }
}
