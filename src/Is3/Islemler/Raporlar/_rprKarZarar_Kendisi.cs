/*
 * Builds a per-product profit and loss report by pairing each outbound goods movement with the
 * inbound stock it used up, taking inbound quantity in running-total order. First,
 * fnTryToAyyrSatyslardanWozwratlary resets x_effectiveSany on every movement row to its full
 * quantity. When asked to, it also nets customer returns against earlier matching sales by
 * lowering both rows' effective quantities in the database. fnHesapla then reads the chosen
 * products' movements and groups them per product in dicDbdenOkunan. It splits each outbound into
 * priced pairs with _ProcessTekUrunu, drops pairs with the private filter sets, and collects rows
 * in lstNetije.
 */
#region using
using Obnero.Ortak;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
#endregion

namespace Is3.Islemler.Raporlar 
{
    /// <summary>
    /// One instance holds a single report run: the per-product movement holders, the output rows
    /// and the filter sets that fnHesapla fills in before matching.
    /// </summary>
    public class _rprKarZarar_Kendisi
    {
        public _rprKarZarar_Kendisi() {
            dicDbdenOkunan = new Dictionary<string, _rprKarZarar_YrdTekUrun>();
            lstNetije = new List<_rprKarZarar_CikisTek>();
        }
        /// <summary>
        /// Keyed by product id. Each product that has at least one inbound or outbound movement in
        /// the read gets one holder, with its current stock passed in when it is created.
        /// </summary>
        public Dictionary<string, _rprKarZarar_YrdTekUrun> dicDbdenOkunan { get; set; }
        /// <summary>
        /// Output rows. fnHesapla can replace this list when it applies the profit/loss filter, so
        /// read it only after fnHesapla has returned.
        /// </summary>
        public List<_rprKarZarar_CikisTek> lstNetije { get; set; }
        /// <summary>
        /// Recomputed on every read as the sum of sluj_TapawutDecimal over the current lstNetije
        /// rows. An empty list gives zero.
        /// </summary>
        public decimal sluj_Netije_Parayla {
            get {
                return lstNetije.Sum((bir) => bir.sluj_TapawutDecimal);
            }
        }
        /// <summary>
        /// The same net total as sluj_Netije_Parayla, turned into text by the output row type's
        /// formatter.
        /// </summary>
        public string sluj_Netije_Yaziyla
        {
            get
            {
                return _rprKarZarar_CikisTek.verGirdejiCykdajyString(sluj_Netije_Parayla);
            }
        }
        
        #region Privates
        /// <summary>
        /// The filter sets stay null unless fnHesapla gets the matching parameter.
        /// isFiltreyeUyuyorCikisTek only rejects a pair when isVarElemanBunda passes for the set.
        /// </summary>
        private HashSet<string> _filtre_hsMust_Cikis;
        private HashSet<string> _filtre_hsMust_Giris;
        private HashSet<string> _filtre_hsMust_Cikis_Customer2;
        private HashSet<long> _filtre_hsTipler_Cikis;
        private HashSet<long> _filtre_hsTipler_Giris;
        private HashSet<string> _filtre_hsTerminals;
        private HashSet<string> _filtre_hsFaturalar;
        #endregion

        /// <summary>
        /// tryToAyyir:
        /// bayagı bir işi işlerken çok baş ağrısı çıkartıyordu bu mesele, bu metodla, bakıyoruz
        /// wozwrat olanları bir şekilde çıkışlardan ayırıyoruz, maks ileri gelen çıkışları düşürüyoruz karşılayan satıştan.
        /// sonuçta dic["id_Urun"]-> List_of<isim_Ikili<vwHarytHereketi,miktar>> -> ikili.1=wozwrat.hereketi, ikili.miktar = düştüğü/eksiltiği miktar
        /// bunu kullanıca aldığı bilgilere göre, yine  o versiondaki listeyi güzelince kısıyor -> Source/Repos/zalsafen/Zalsafen/Is3/VMler/str_Files_.cs
        /// </summary>
        public static Dictionary<string, List<Obnero.Ortak.Ikili<vwHarytHereketi, decimal>>> fnTryToAyyrSatyslardanWozwratlary(List<string> lstUruns, bool doCalculateWozwratsyz) {
            // Keyed by the MalAkisiId of each sale that was reduced. Each entry lists the return
            // movement and the amount taken from that sale. One sale can absorb several returns.
            var dic_elimine = new Dictionary<string, List<Ikili<vwHarytHereketi, decimal>>>();
            var statusDogry = YrdStrFormat.Degeri(Is3.Tipler.enStatusFatKasa.Dogry);
            var tip_wozwrat = YrdStrFormat.Degeri(Is3.Tipler.enFatTipi.GIREN_IADEEDILEN);

            YerliDb.DoDatabaseJob((dCon) =>
            {
                // Runs on every call, with no WHERE clause, so effective quantities from any
                // earlier netting are undone before netting is done again. With the flag off,
                // every row simply carries its full quantity.
                var qst = $"UPDATE {SqlMap.MalAkisi.TABLE_NAME} SET {SqlMap.MalAkisi.x_effectiveSany} = {SqlMap.MalAkisi.esasOlcu_SayisiToplam}";
                dCon.Execute(qst);
            });

            if (doCalculateWozwratsyz)
            {
                YerliDb.DoDatabaseJob((dCon) =>
                {
                    long tip_satish = YrdStrFormat.Degeri(Is3.Tipler.enFatTipi.CIKAN_SATILAN);

                    // The temporary id table is cleared first because the product filter helper is
                    // handed the same connection and the product list.
                    var qryMalAkishi = dCon.Table<vwHarytHereketi>().Where(bir => bir.isYanlis == statusDogry);
                    YerliDb.tbl_IdlerTmp.fnDeleteAll(dCon);
                    qryMalAkishi = Helper_Sqlite._fn_vwMalAkishi_Filtre_Urun(dCon, qryMalAkishi, lstUruns);

                    // The sales query is kept unexecuted. Each product later materialises its own
                    // copy, so removing used-up sales from that copy leaves the query untouched.
                    var qryCikan = qryMalAkishi.Where(bir => bir.FaturaTipi == tip_satish).OrderBy(bir => bir.FaturaTarihi);
                    // Returns are grouped per product, in date order, so each product's returns
                    // are matched against that product's sales only.
                    var dic_wozwratBul = new Dictionary<string, List<vwHarytHereketi>>();
                    var lst_wozwratlar = qryMalAkishi.Where(bir => bir.FaturaTipi == tip_wozwrat).OrderBy(bir => bir.FaturaTarihi).ToList();
                    if (lst_wozwratlar.isVarElemanBunda()) {
                        foreach (var wozwrat in lst_wozwratlar) {
                            if (!dic_wozwratBul.ContainsKey(wozwrat.UrunId))
                            {
                                dic_wozwratBul.Add(wozwrat.UrunId, new List<vwHarytHereketi>());
                            }
                            dic_wozwratBul[wozwrat.UrunId].Add(wozwrat);
                        }
                    }
                    if (dic_wozwratBul.isVarElemanBunda())
                    {
                        // The whole netting runs in one transaction. _beginned records whether any
                        // Update was issued, which decides between commit and rollback below.
                        dCon.BeginTransaction();
                        Boolean _beginned = false;
                        try
                        {
                        foreach (var kvp_wozwrat in dic_wozwratBul)
                        {
                            var lstWozwratUrun = kvp_wozwrat.Value;
                            var id_urun = kvp_wozwrat.Key;
                            var lstCikanUrun = qryCikan.Where(uno => uno.UrunId == id_urun).OrderBy(uno => uno.FaturaTarihi).ToList(); // tmpLst - copy | so we can use F & F func and not modify the full db query ! bak::: lstCikan<-tmpLst  
                            foreach (var iadeAkis in lstWozwratUrun)
                            {
                                vwHarytHereketi tmpSatisAkis;
                                // Keeps taking from sales until this return's effective quantity
                                // reaches zero, or no qualifying sale is left.
                                do
                                {
                                    // A sale qualifies only if it is strictly earlier than the
                                    // return and has the same customer, account, source depot and
                                    // unit price, with effective quantity left. The list is
                                    // date-ordered, so the earliest such sale is used first.
                                    tmpSatisAkis = lstCikanUrun.Where(bir => bir.FaturaTarihi < iadeAkis.FaturaTarihi && bir.MustId == iadeAkis.MustId && bir.hesapId == iadeAkis.hesapId && bir.depoDAN == iadeAkis.depoDAN && bir.esasOlcu_FiyatBiri == iadeAkis.esasOlcu_FiyatBiri && bir.x_effectiveSany > 0).FirstOrDefault();
                                    if (tmpSatisAkis == null)
                                    {
                                        break;
                                    }
                                    decimal? miktarDusulecek = decimal.Zero;
                                    // The amount taken is the smaller of the two effective
                                    // quantities. Example: a return of 5 against sales of 3 then 4
                                    // takes 3 from the first sale, which leaves the list. It then
                                    // takes 2 from the second, which keeps 2, and the return
                                    // reaches 0.
                                    if (iadeAkis.x_effectiveSany > tmpSatisAkis.x_effectiveSany)
                                    {
                                        miktarDusulecek = tmpSatisAkis.x_effectiveSany.Value;
                                    }
                                    else if (iadeAkis.x_effectiveSany <= tmpSatisAkis.x_effectiveSany)
                                    {
                                        miktarDusulecek = iadeAkis.x_effectiveSany.Value;
                                    }
                                    iadeAkis.x_effectiveSany = iadeAkis.x_effectiveSany - miktarDusulecek;
                                    tmpSatisAkis.x_effectiveSany = tmpSatisAkis.x_effectiveSany - miktarDusulecek;
                                    _beginned = true;
                                    // The sale row is written right away. The return rows are
                                    // written together after all of this product's returns are
                                    // processed.
                                    dCon.Update(tmpSatisAkis);

                                    if (!dic_elimine.ContainsKey(tmpSatisAkis.MalAkisiId))
                                    {
                                        dic_elimine.Add(tmpSatisAkis.MalAkisiId, new List<Ikili<vwHarytHereketi, decimal>>());
                                    }

                                    dic_elimine[tmpSatisAkis.MalAkisiId].Add(new Ikili<vwHarytHereketi, decimal>(iadeAkis, miktarDusulecek.Value));
                                    // A sale used up to zero is dropped from the working copy, so
                                    // later returns skip it without testing it again.
                                    if (tmpSatisAkis.x_effectiveSany == decimal.Zero) {
                                        lstCikanUrun.Remove(tmpSatisAkis);
                                    }
                                } while (iadeAkis.x_effectiveSany != decimal.Zero);
                            }
                            // Only returns whose effective quantity changed from their full
                            // quantity are written back.
                            lstWozwratUrun = lstWozwratUrun.Where(iade => iade.esasOlcu_SayisiToplam != iade.x_effectiveSany).ToList();
                            if (lstWozwratUrun.isVarElemanBunda()) {
                                _beginned = true;
                                dCon.UpdateAll(lstWozwratUrun);
                            }
                        }
                        // The commit runs only when something was written. A transaction opened
                        // with no changes is rolled back.
                        if (_beginned)
                        {
                            dCon.Commit();
                        }
                        else
                        {
                            dCon.Rollback();
                        }
                        }
                        catch
                        {
                            // Any exception undoes all netting writes of this call, and the
                            // exception is rethrown. The reset UPDATE above ran in its own job and
                            // is not undone.
                            dCon.Rollback();
                            throw;
                        }
                    }
                });
            }
            // The database changes to x_effectiveSany are what fnHesapla reads afterwards. The
            // dictionary only reports which sales were reduced, and by how much.
            return dic_elimine;
        }

        /// <summary>
        /// tarihleriBasVeSonYap:
        /// eğer hangi "..._bazinda" parametreleri olursa, o lazım değil, tabi standard olarak ayir_Fiyatlar = true'a getiriliyor geldiğinde.
        /// </summary>
        public static _rprKarZarar_Kendisi fnHesapla(Is3.VMler.vmRapor_TEK_Par_GelirGider_UrunBazinda par, bool tarihleriBasVeSonYap) 
        {
            var tutucuSonuc = new _rprKarZarar_Kendisi();

            // The product list fixes both which movements are read and the order of output rows in
            // the loop further down.
            var _lstUrunler = Kesh._Sirala(par.Urunler.GenelSonucListesi, neAraniyor.Urun);
            // Stock per product as of DateTime.MaxValue, with no depot limit. Each holder gets its
            // starting stock from this.
            var _dic_depoDurumlari = _rprUrun_OstatokStukda.fnHesapla_Sin_Harekets(DateTime.MaxValue, true, _lstUrunler, null);
            var _dic_RunTotalsBeforeTarihBas = new Dictionary<string, decimal>();
            (DateTime bas_tarih, DateTime son_tarih) = OrtElz.TarihleriSirala(par.TarihBas, par.TarihSon, tarihleriBasVeSonYap);
            var statusDogry = 0L;
            // Must run before the movements are read, because matching uses the x_effectiveSany
            // values it writes.
            fnTryToAyyrSatyslardanWozwratlary(_lstUrunler, par.tryToCalcGirisWozwratsyz);

            var lst_cikislar = new List<vwHarytHereketi>();
            var lst_girisler = new List<vwHarytHereketi>();
            // Permitted accounts and depots come from the terminal for the chosen ledgers and
            // warehouses. The depot list goes into isFiltreyeUyuyorCikisTek, and the account list
            // is applied after it.
            var izinli_hesaplar = Terminal.fnVer_izinliListeyi(neAraniyor.Hesap, par.Defterler);
            var depoListesi = Terminal.fnVer_izinliListeyi(neAraniyor.Depo, par.Ambarlar); 
            YerliDb.DoDatabaseJob((dCon) =>
            {
                #region PREP LST_*****S 
                YerliDb.tbl_IdlerTmp.fnDeleteAll(dCon); 

                // Inbound movements are read with no date limit, so purchases made before the
                // period can still be matched against sales inside it.
                var qryMalAkishi = dCon.Table<vwHarytHereketi>().Where(bir => bir.isYanlis == statusDogry);
                // id_s of first items, let's ternminate the duplicating at the first hand
                qryMalAkishi = Helper_Sqlite._fn_vwMalAkishi_Filtre_Urun(dCon, qryMalAkishi, _lstUrunler);

                // PART1 prepare lst_Giren/Cikan/PreDon + txtControls
                // #giren
                lst_girisler = qryMalAkishi.Where(bir => Is3.Islemler.Isl_Fatura.lstTipler_Giren.Contains(bir.FaturaTipi)).OrderBy(bir => bir.FaturaTarihi).ToList();

                // #cikan 
                var qryCik = qryMalAkishi.Where(bir => Isl_Fatura.lstTipler_Cikan.Contains(bir.FaturaTipi));
                // -> bu mesele şöyle, pre dön ürünlerini ayrıca piyasaya yeni/satilabilir/yenilebilir ürün olarak sunuyorum o virgülden sonrayımı almadan önce
                //      önceASatilmis'ı dahil ederek, ancak tapawut hesabına yaramaz satilmismalzemeoncekidönemde kısmı
                var qryCikPreDon = qryCik;

                // A start date that is the min or max DateTime means no start bound. Without a
                // start bound, no pre-period totals are gathered.
                if (!UzantilarOrtak.isMaxOrMinDateTime(bas_tarih)) {
                    #region ASatilmis
                    qryCikPreDon = qryCikPreDon.Where(bir => bir.FaturaTarihi < bas_tarih);
                    // Sums the effective outbound quantity before the start date, per product. The
                    // sum is read back as a long, which the division by 10 000 below turns into a
                    // decimal. Example: 125000 becomes 12.5.
                    string qst = $"{SqlMap.MalAkisi.UrunId} as Key , sum({Helper_Sqlite.x10kRound(SqlMap.MalAkisi.x_effectiveSany)}) as Value";
                    var lstRuns = qryCikPreDon.GenerateCommand_GroupBy(qst,SqlMap.MalAkisi.UrunId).ExecuteQuery<Ikili<string, long>>().ToList();
                    lstRuns.ForEach(tek =>
                    {
                        _dic_RunTotalsBeforeTarihBas.Add(tek.Key, tek.Value * decimal.One / new decimal(10000));
                    });
                    // Once the pre-period totals are taken, the outbound rows themselves are
                    // limited to the period.
                    qryCik = qryCik.Where(bir => bir.FaturaTarihi >= bas_tarih);
                    #endregion
                }
                if (!UzantilarOrtak.isMaxOrMinDateTime(son_tarih)) {
                    qryCik = qryCik.Where(bir => bir.FaturaTarihi <= son_tarih);
                }
                lst_cikislar = qryCik.OrderBy(bir => bir.FaturaTarihi).ToList();
                #endregion
            });
            // Outbound rows come first, so each product's holder is created with its stock and its
            // pre-period total is added to the first outbound kept.
            lst_cikislar.ForEach(tek => {
                if (!tutucuSonuc.dicDbdenOkunan.ContainsKey(tek.UrunId))
                {
                    decimal tmpStokOstatok = decimal.Zero;
                    if (_dic_depoDurumlari.ContainsKey(tek.UrunId)) {
                        tmpStokOstatok = _dic_depoDurumlari[tek.UrunId].sluj_fnVerStokDurumunu(OrtElz.CouchNoId);
                    }
                    tutucuSonuc.dicDbdenOkunan.Add(tek.UrunId, new _rprKarZarar_YrdTekUrun(tek.UrunId, tmpStokOstatok));
                }
                // Rows with null or non-positive effective quantity are skipped. This includes
                // sales fully cancelled by returns. They still leave a holder for their product.
                if (tek.x_effectiveSany == null || tek.x_effectiveSany <= 0) return;
                tutucuSonuc.dicDbdenOkunan[tek.UrunId]._fnEkleHareket_Rashod(tek);
                
                 var _tmpHolder = tutucuSonuc.dicDbdenOkunan[tek.UrunId];
                // Only the first outbound kept for the product gets the pre-period quantity added
                // to its running total. Its matching in _ProcessTekUrunu then starts past the
                // inbound quantity already shipped before the period.
                if (_tmpHolder.lstRashodlar.Count == 1) {
                    var tmpSbfre = decimal.Zero;
                    if (_dic_RunTotalsBeforeTarihBas.ContainsKey(tek.UrunId))
                    {
                        tmpSbfre = _dic_RunTotalsBeforeTarihBas[tek.UrunId];
                    }
                    _tmpHolder.lstRashodlar[0].sluj_RunTotal += tmpSbfre; // genelde boş gelir, lkn emin olmak için
                }

            });
            lst_girisler.ForEach(tek =>
            {
                if (!tutucuSonuc.dicDbdenOkunan.ContainsKey(tek.UrunId))
                {
                    decimal tmpStokOstatok = decimal.Zero;
                    if (_dic_depoDurumlari.ContainsKey(tek.UrunId))
                    {
                        tmpStokOstatok = _dic_depoDurumlari[tek.UrunId].sluj_fnVerStokDurumunu(OrtElz.CouchNoId);
                    }
                    tutucuSonuc.dicDbdenOkunan.Add(tek.UrunId, new _rprKarZarar_YrdTekUrun(tek.UrunId, tmpStokOstatok));
                }
                // Inbound rows get the same skip for null or non-positive effective quantity, so
                // returns that were fully netted against sales are not counted as inbound.
                if (tek.x_effectiveSany == null || tek.x_effectiveSany <= 0) return;
                tutucuSonuc.dicDbdenOkunan[tek.UrunId]._fnEkleHareket_Prihod(tek);
            });
            // #filtreler üretelim
            OrtElz.DoIfNotNull(par.Musderiler_CikanYeri, mustPar => tutucuSonuc._filtre_hsMust_Cikis = new HashSet<string>(mustPar.GenelSonucListesi));
            OrtElz.DoIfNotNull(par.Musderiler_CikanYeri_Customer2, mustPar => tutucuSonuc._filtre_hsMust_Cikis_Customer2 = new HashSet<string>(mustPar.GenelSonucListesi));
            OrtElz.DoIfNotNull(par.Musderiler_GirenYeri, mustPar => tutucuSonuc._filtre_hsMust_Giris = new HashSet<string>(mustPar.GenelSonucListesi));
            OrtElz.DoIfNotNull(par.Terminals, termPar => tutucuSonuc._filtre_hsTerminals = new HashSet<string>(termPar.GenelSonucListesi));
            // A single invoice type is only filtered on when the parameter is not the "all" value
            // for that direction.
            if (par.FaturaTipi_Cikan != YrdStrFormat.Degeri(Tipler.enFatTipi.CIKAN_HEPSI)) {
                tutucuSonuc._filtre_hsTipler_Cikis = new HashSet<long>() { par.FaturaTipi_Cikan };
            }
            if (par.FaturaTipi_Giren != YrdStrFormat.Degeri(Tipler.enFatTipi.GIREN_HEPSI))
            {
                tutucuSonuc._filtre_hsTipler_Giris = new HashSet<long>() { par.FaturaTipi_Giren };
            }
            if (par.Fatlar != null) {
                tutucuSonuc._filtre_hsFaturalar = new HashSet<string>(par.Fatlar.GenelSonucListesi);
            }

            foreach (var id_urun in _lstUrunler)
            {
                if (!tutucuSonuc.dicDbdenOkunan.ContainsKey(id_urun)) {
                    // A product with no movements read gets a zero row only when the parameter
                    // asks for one. Otherwise it is left out.
                    if (par.fCikisiOlmayanlari0olarakGoster) {
                        var tmpCikisTek = new _rprKarZarar_CikisTek(id_urun);
                        tmpCikisTek.MalAkisi_Cikis = null;
                        tmpCikisTek.MalAkisi_Giris = null;
                        tmpCikisTek.olcuSiraNo = par.Id_Olcu;
                        tmpCikisTek.toplamFiyat_Cikan = decimal.Zero;
                        tmpCikisTek.toplamFiyat_Gelen = decimal.Zero;
                        tmpCikisTek.ortakMiktar = decimal.Zero;
                        tutucuSonuc.lstNetije.Add(tmpCikisTek);
                    }
                    continue;
                }
                var tekUrun = tutucuSonuc.dicDbdenOkunan[id_urun];

                // With a negative final stock, the product gets one flagged row and no pairing is
                // attempted.
                if (tekUrun.Ostatok_Son < decimal.Zero)
                {
                    tutucuSonuc.lstNetije.Add(new _rprKarZarar_CikisTek(tekUrun.UrunId) { IsUrunSayisiEkside = true });
                    continue;
                }

                var lstCikisTek = _ProcessTekUrunu(tekUrun);
                if (lstCikisTek.isYokElemanBunda()) continue;
                // After the pair filter, the invoice filter and the permitted account filter each
                // check the outbound side of each pair.
                lstCikisTek = lstCikisTek.Where(cikisTek => isFiltreyeUyuyorCikisTek(tutucuSonuc, cikisTek, depoListesi)).ToList();
                if (lstCikisTek.isYokElemanBunda()) continue;

                if (tutucuSonuc._filtre_hsFaturalar.isVarElemanBunda()) {
                    lstCikisTek = lstCikisTek.Where(cikisTek => tutucuSonuc._filtre_hsFaturalar.Contains(cikisTek.MalAkisi_Cikis.FaturaId)).ToList();
                    if (lstCikisTek.isYokElemanBunda()) continue;
                }
                if (izinli_hesaplar.isVarElemanBunda()) {
                    lstCikisTek = lstCikisTek.Where(bir => izinli_hesaplar.Contains(bir.MalAkisi_Cikis.hesapId)).ToList();
                }

                if (lstCikisTek.isYokElemanBunda()) continue;

                // Three output shapes. Separate pairs each stamped with the unit. Pairs summed per
                // distinct outbound unit price, in ascending price order. Or one summed row per
                // product.
                if (par.isAyriHareketlerOlsun) {
                    // -- 2 ways
                    if (!par.fCikisFiyatlarinaGoreGruplaraAyir)
                    {
                        foreach (var tmpZdc in lstCikisTek)
                        {
                            tmpZdc.olcuSiraNo = par.Id_Olcu;
                            tutucuSonuc.lstNetije.Add(tmpZdc);
                        }
                    }
                    else
                    {
                        // Grouped rows carry no movement references, only summed outbound total,
                        // inbound total and shared quantity.
                        var lstDistinctFiyat = lstCikisTek.OrderBy(birAdet =>birAdet.MalAkisi_Cikis.esasOlcu_FiyatBiri).Select(birAdet => birAdet.MalAkisi_Cikis.esasOlcu_FiyatBiri).Distinct().ToList();
                        foreach (var tmpFiyatBir in lstDistinctFiyat)
                        {
                            var lstTmp = lstCikisTek.Where(bir => bir.MalAkisi_Cikis.esasOlcu_FiyatBiri == tmpFiyatBir);
                            var tmpCikisTek = new _rprKarZarar_CikisTek(tekUrun.UrunId);
                            tmpCikisTek.MalAkisi_Cikis = null;
                            tmpCikisTek.MalAkisi_Giris = null;
                            tmpCikisTek.olcuSiraNo = par.Id_Olcu;
                            tmpCikisTek.toplamFiyat_Cikan = lstTmp.Sum(bir => bir.toplamFiyat_Cikan);
                            tmpCikisTek.toplamFiyat_Gelen = lstTmp.Sum(bir => bir.toplamFiyat_Gelen);
                            tmpCikisTek.ortakMiktar = lstTmp.Sum(bir => bir.ortakMiktar);
                            tutucuSonuc.lstNetije.Add(tmpCikisTek);
                        }
                    }
                } else {
                    // kısk versiyon ama huuuge ! combinelenmiş sonuç geliyor !!! 
                    // üçü de aynı havuza döşenir sonuçta aslında beher, ama karmaşık
                    var tmpCikisTek = new _rprKarZarar_CikisTek(tekUrun.UrunId);
                    tmpCikisTek.MalAkisi_Cikis = null;
                    tmpCikisTek.MalAkisi_Giris = null;
                    tmpCikisTek.olcuSiraNo = par.Id_Olcu;
                    tmpCikisTek.toplamFiyat_Cikan = lstCikisTek.Sum(bir => bir.toplamFiyat_Cikan);
                    tmpCikisTek.toplamFiyat_Gelen = lstCikisTek.Sum(bir => bir.toplamFiyat_Gelen);
                    tmpCikisTek.ortakMiktar = lstCikisTek.Sum(bir => bir.ortakMiktar);
                    tutucuSonuc.lstNetije.Add(tmpCikisTek);
                }
            }

            // The profit/loss filter keeps rows with positive, negative or zero
            // sluj_TapawutDecimal as chosen. The "all" value keeps every row.
            if (tutucuSonuc.lstNetije.isVarElemanBunda())
            {
                if (par.filtreKarZararTipi != YrdStrFormat.Degeri(Tipler.enFiltreKarZarar.Hepsi))
                {
                    if (par.filtreKarZararTipi == YrdStrFormat.Degeri(Tipler.enFiltreKarZarar.Kar))
                    {
                        tutucuSonuc.lstNetije = tutucuSonuc.lstNetije.Where(cikisTek => cikisTek.sluj_TapawutDecimal > decimal.Zero).ToList();
                    }
                    else if (par.filtreKarZararTipi == YrdStrFormat.Degeri(Tipler.enFiltreKarZarar.Zarar))
                    {
                        tutucuSonuc.lstNetije = tutucuSonuc.lstNetije.Where(cikisTek => cikisTek.sluj_TapawutDecimal < decimal.Zero).ToList();
                    }
                    else if (par.filtreKarZararTipi == YrdStrFormat.Degeri(Tipler.enFiltreKarZarar.YokKarYaZarar))
                    {
                        tutucuSonuc.lstNetije = tutucuSonuc.lstNetije.Where(cikisTek => cikisTek.sluj_TapawutDecimal == decimal.Zero).ToList();
                    }
                }
                // With permission to see stock, it is computed for the permitted depots, either as
                // of the end date or with no date limit. Without permission, every row gets an
                // empty dictionary.
                if (OrtElz.terminalCur.izinler_Genel.Rapor_Urun_Ostatok)
                {
                    Dictionary<string, _rprUrun_OstatokStukda> yeni = new Dictionary<string, _rprUrun_OstatokStukda>();
                    if (par.urunStoguTarihBazliOlsun)
                    {
                        yeni = _rprUrun_OstatokStukda.fnHesapla_Sin_Harekets(son_tarih, true, _lstUrunler, Terminal.fnVer_izinliListeyi(neAraniyor.Depo, par.Ambarlar));
                    }
                    else
                    {
                        yeni = _rprUrun_OstatokStukda.fnHesapla_Sin_Harekets(DateTime.MaxValue, true, _lstUrunler, Terminal.fnVer_izinliListeyi(neAraniyor.Depo, par.Ambarlar));
                    }
                    foreach (var tekUrun in tutucuSonuc.lstNetije)
                    {
                        tekUrun.fnSetStokGostermelik(yeni);
                    }
                }
                else
                {
                    var yeni = new Dictionary<string, _rprUrun_OstatokStukda>();
                    foreach (var tekUrun in tutucuSonuc.lstNetije)
                    {
                        tekUrun.fnSetStokGostermelik(yeni);
                    }
                }
            }
            return tutucuSonuc;
        }

        #region Privates
        /// <summary>
        /// Pairs each outbound with inbound lots by running totals. An outbound's position before
        /// it ships is its running total minus its quantity. The first inbound whose running total
        /// exceeds that position supplies the rest of its lot.
        /// </summary>
        private static List<_rprKarZarar_CikisTek> _ProcessTekUrunu(_rprKarZarar_YrdTekUrun ben)
        {
            var lst_Sonuc = new List<_rprKarZarar_CikisTek>();
            for (int i = 0; i < ben.lstRashodlar.Count; i++)
            {
                var rShd = ben.lstRashodlar[i];
                var cikananMiktar = rShd.x_effectiveSany!.Value;
                // Example: inbound running totals 10 and 25, outbound running total 18, quantity
                // 12. The position is 6. The first lot has 4 left, so a pair of 4 is made and the
                // position moves to 10. The second lot then gives a pair of 8.
                var runTotalCikisinOncesi = rShd.sluj_RunTotal - cikananMiktar;
                while (true) {
                    // find where prihod where runtotal matches with our rashod !!! [bu bir taneden fazla da olabilir]
                    var prh = ben.lstPrihodlar.Where(bir => bir.sluj_RunTotal > runTotalCikisinOncesi).FirstOrDefault();
                    decimal hacimdeKalanMiktar = prh.sluj_RunTotal - runTotalCikisinOncesi;
                    var tmpTek = new _rprKarZarar_CikisTek(rShd.UrunId) { MalAkisi_Cikis = rShd, MalAkisi_Giris = prh };
                    // When the outbound needs more than the lot has left, the pair takes the rest
                    // of the lot, and the position moves to the lot's end so the next search finds
                    // the following lot.
                    if (cikananMiktar > hacimdeKalanMiktar)
                    {
                        tmpTek.ortakMiktar = hacimdeKalanMiktar;
                        _rprKarZarar_CikisTek.fnHesapla_toplamFiyat_GelenCikan(tmpTek);
                        lst_Sonuc.Add(tmpTek); // <sum> den bu satırı sayarsak tersten olmaz listeler 
                        cikananMiktar -= hacimdeKalanMiktar;
                        runTotalCikisinOncesi += hacimdeKalanMiktar;
                    }
                    else
                    {
                        // The remaining quantity fits in this lot, so the last pair takes it and
                        // the loop ends for this outbound.
                        tmpTek.ortakMiktar = cikananMiktar;
                        _rprKarZarar_CikisTek.fnHesapla_toplamFiyat_GelenCikan(tmpTek);
                        lst_Sonuc.Add(tmpTek);
                        break;
                    }
                }
            }
            return lst_Sonuc;
        }
        /// <summary>
        /// A pair is kept only if every set filter contains its value. Customer, second customer,
        /// terminal and outbound type checks use the outbound movement. Inbound customer and
        /// inbound type checks use the inbound movement.
        /// </summary>
        private static bool isFiltreyeUyuyorCikisTek(_rprKarZarar_Kendisi tutucu, _rprKarZarar_CikisTek tek, List<string> lstDepolar) {
            if (tutucu._filtre_hsMust_Cikis.isVarElemanBunda() && !tutucu._filtre_hsMust_Cikis.Contains(tek.MalAkisi_Cikis.MustId))
            {
                return false;
            }
            if (tutucu._filtre_hsMust_Cikis_Customer2.isVarElemanBunda() && !tutucu._filtre_hsMust_Cikis_Customer2.Contains(tek.MalAkisi_Cikis.id_must2))
            {
                return false;
            }
            if (tutucu._filtre_hsMust_Giris.isVarElemanBunda() && !tutucu._filtre_hsMust_Giris.Contains(tek.MalAkisi_Giris.MustId))
            {
                return false;
            }
            if (tutucu._filtre_hsTerminals.isVarElemanBunda() && !tutucu._filtre_hsTerminals.Contains(tek.MalAkisi_Cikis.TerminalId))
            {
                return false;
            }
            if (tutucu._filtre_hsTipler_Cikis.isVarElemanBunda() && !tutucu._filtre_hsTipler_Cikis.Contains(tek.MalAkisi_Cikis.FaturaTipi))
            {
                return false;
            }
            if (tutucu._filtre_hsTipler_Giris.isVarElemanBunda() && !tutucu._filtre_hsTipler_Giris.Contains(tek.MalAkisi_Giris.FaturaTipi))
            {
                return false;
            }
            // A null depot list means no depot limit. A non-null list rejects every pair whose
            // outbound source depot string is not in it, even when the list is empty.
            if (lstDepolar != null && !lstDepolar.Contains(tek.MalAkisi_Cikis.depoDAN.SafeString())) {
                return false;
            }
            return true;
        }
        #endregion
    }
}
