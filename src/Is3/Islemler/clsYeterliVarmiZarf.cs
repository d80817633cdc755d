/*
 * Checks whether stock and account balances are enough before an envelope of invoices or cash
 * movements is applied, or reversed when isYanlisOlarakIsaretleniyor is set. fnDepodaUrun sums
 * item quantities per product across every invoice in the envelope and keeps only products limited
 * against negative stock. It compares those sums with warehouse stock, checking promo lines
 * against a promo warehouse when one applies. A shortage may become a warning the terminal user
 * can override. fnHesapdaPara nets the cash movements per ledger and reads current ledger balances
 * only when a net result is negative.
 */
using Is3.Desc;
using Obnero.Ortak;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using static Obnero.Ortak.OrtElz;


namespace Is3.Islemler
{
    /// <summary>
    /// Holds no state; each call works only from the envelope, cached settings and report results.
    /// </summary>
    public static class clsYeterliVarmiZarf
    {
        /// <summary>
        /// Returns success unless some product needs more than its warehouse holds plus its allowed
        /// negative margin; the result may become success again if the user chooses to continue.
        /// </summary>
        public static async Task<_IslemSonucu> fnDepodaUrun(y_Zarf buZarf, bool isYanlisOlarakIsaretleniyor)
        {
            // A global setting turns the whole stock check off.
            if (Kesh.AyarBu.isFaturadaDepoKontroluYapilmasin)
            {
                return _IslemSonucu.verOlumluCevap();
            }

            var netice = _IslemSonucu.verOlumluCevap();

            // The first invoice decides the type and the warehouses for the whole envelope; First
            // throws if the envelope holds no invoice.
            var lstFat = buZarf.lst_fatura.First();

            var desi = Desc.GiveDescription.fnDescFat((Tipler.enFatTipi)lstFat.Tipi);
            var depoKodu = lstFat.id_depo1;
            var qnyZrfUrunToplamSayilari = new Dictionary<string, clsTekUrunToplamSayisiZarf>();
            string promoDepoId = OrtElz.BOSH;
            // Tells whether the checked warehouse is id_depo1; the promo warehouse is only
            // considered in that case.
            bool isDepo1Etkiliyor = true;


            //degerleri SINAMA
            if (!desi.isDepoyuEtkileyenTip)
            {
                return _IslemSonucu.verOlumluCevap();
            }

            var depoDanAsgariEtki = desi.depoDan.NasilEtkileniyor();
            var depoYaAsgariEtki = desi.depoYa.NasilEtkileniyor();

            //eger tersi yapiliyorsa
            if (isYanlisOlarakIsaretleniyor)
            {
                // When an entry is being marked wrong, its stock effects are undone, so both
                // effects are inverted before the checks below.
                depoDanAsgariEtki = depoDanAsgariEtki.fnVerTersini();
                depoYaAsgariEtki = depoYaAsgariEtki.fnVerTersini();
            }

            // Only a one-sided effect is checked; when both warehouses change, success is returned
            // without counting stock.
            if (depoDanAsgariEtki != Desc.enEtki.NoChange && depoYaAsgariEtki != Desc.enEtki.NoChange)
            {
                return _IslemSonucu.verOlumluCevap();
            }

            // If the receiving side has no change, stock is read from id_depo2 instead of
            // id_depo1.
            if (depoYaAsgariEtki == Desc.enEtki.NoChange)
            {
                depoKodu = lstFat.id_depo2;
                isDepo1Etkiliyor = false;
            }

            //TOPLAMLARI OLUSTUR
            buZarf.lst_fatura.ForEach(tekFat =>
            {
                tekFat.lstKalems.DoForEach(kalemBir =>
                {
                    // Lines of the same product from any invoice add into one entry; promo and
                    // normal lines also go to separate subtotals, so ToplamHepsi equals their sum.
                    var tekUrunToplam = qnyZrfUrunToplamSayilari.fnGetValMandatory(kalemBir.Id_Urun);
                    tekUrunToplam.ToplamHepsi += kalemBir.esasOlc_SayisiToplam;
                    if (kalemBir.IsPromo) tekUrunToplam.PromoToplami += kalemBir.esasOlc_SayisiToplam;
                    else tekUrunToplam.NormalKalemToplami += kalemBir.esasOlc_SayisiToplam;
                });
            });

            //sadece eksiyede bakilmasi lazim olanlasri bakiyorum
            var qryLstIlgiliUrbunler = Kesh.Core.ver_LST_yi<Urun>().Where(bir => !bir.isEksiyeGidebilir || bir.sluj_maximumNegativeStockInMainMeasure > decimal.Zero)
                .Select(bir => bir.Id).ToHashSet();
            //modeller silindi diye havuzdakilaride silteyim
            foreach (var tekel in qnyZrfUrunToplamSayilari.Keys.ToList())
            {
                // Products that may go negative with no limit are dropped, because no quantity can
                // fail for them; iterating over a copied key list lets entries be removed inside
                // the loop.
                if (!qryLstIlgiliUrbunler.Contains(tekel))
                {
                    qnyZrfUrunToplamSayilari.Remove(tekel);
                }
            }

            //TOPLAM DEPO OSTATOG ALIYORUM
            var lstUrunIdleri = qnyZrfUrunToplamSayilari.Keys.ToList();
            var hsYeterinCok = new HashSet<string>();
            var dicYetmeyeMiktarlari = new Dictionary<string, decimal>();
            // The stock report is skipped when no product needs checking, so no shortage can be
            // found.
            if (lstUrunIdleri.Any())
            {
                // DateTime.MaxValue makes the report include every recorded movement.
                var dicDepodaUrunOstatogu = Islemler.Raporlar._rprUrun_OstatokStukda.fnHesapla_Sin_Harekets(DateTime.MaxValue, true, lstUrunIdleri);

                if (isDepo1Etkiliyor && desi.isPromo_NormalOlabilir && buZarf.sluj_hasPromo)
                {
                    if (Obnero.Ortak.OrtElz.hasPromoDepo && Kesh.Get.IsVar<Depo>(Kesh.AyarBu.promoAmbaryId))
                    {
                        promoDepoId = Kesh.AyarBu.promoAmbaryId.SafeString();
                    }

                    // When enabled, the source warehouse's own promo warehouse replaces the global
                    // promo warehouse chosen above.
                    if (Kesh.AyarBu.doUsePromoWarehouseIfExists)
                    {
                        var qryEskiDepo = Kesh.Get.Kopyasi<Depo>(lstFat.id_depo1);
                        if (Kesh.Get.IsVar<Depo>(qryEskiDepo.idBununPromoDeposu))
                        {
                            promoDepoId = qryEskiDepo.idBununPromoDeposu.SafeString();
                        }
                    }
                }

                foreach (var tekUrunBilgisi in lstUrunIdleri)
                {
                    var tekUrunBilgileri = qnyZrfUrunToplamSayilari[tekUrunBilgisi];

                    //DEFAULT ONE
                    var bu_SayilmasiGerekenAdet = tekUrunBilgileri.ToplamHepsi;
                    decimal toplamDepodaAdet = decimal.Zero;
                    decimal maxEksiyeDusmeDecimalDurumu = decimal.Zero;

                    //EGER VARSA TOPLAM DEGERI AL
                    if (dicDepodaUrunOstatogu.ContainsKey(tekUrunBilgisi))
                    {
                        // A product missing from the report keeps zero stock.
                        toplamDepodaAdet = dicDepodaUrunOstatogu[tekUrunBilgisi].sluj_fnVerStokDurumunu(depoKodu);
                    }

                    var bu_Urun = Kesh.Get.Tek<Urun>(tekUrunBilgisi);

                    //URUN EKSIYE GIDERSE SOML
                    if (bu_Urun.isEksiyeGidebilir && bu_Urun.sluj_maximumNegativeStockInMainMeasure > decimal.Zero)
                    {
                        // The allowed quantity is stock plus this margin; with stock 5, margin 3
                        // and need 9, 9 > 8 marks a shortage.
                        maxEksiyeDusmeDecimalDurumu = bu_Urun.sluj_maximumNegativeStockInMainMeasure.Value;
                    }

                    //PROMOSYONLUARI BAK
                    if (tekUrunBilgileri.PromoToplami > decimal.Zero && promoDepoId.notNoId())
                    {
                        // Promo lines are checked only against the promo warehouse, so the main
                        // warehouse then only has to cover normal lines.
                        decimal promoAmbardaSayilmaAdedi = decimal.Zero;

                        //Eger varsa bu deger sayilsin
                        if (dicDepodaUrunOstatogu.ContainsKey(tekUrunBilgisi))
                        {
                            promoAmbardaSayilmaAdedi = dicDepodaUrunOstatogu[tekUrunBilgisi].sluj_fnVerStokDurumunu(promoDepoId);
                        }

                        //miktari ayarlamali
                        bu_SayilmasiGerekenAdet = tekUrunBilgileri.NormalKalemToplami;

                        //SOLUJDAN CIKT
                        if (tekUrunBilgileri.PromoToplami > promoAmbardaSayilmaAdedi)
                        {
                            // For a promo shortage, the recorded amount is the promo quantity
                            // requested.
                            hsYeterinCok.Add(tekUrunBilgisi);
                            dicYetmeyeMiktarlari.YoksaEkle(tekUrunBilgisi, tekUrunBilgileri.PromoToplami);
                        }
                    }

                    //SOLUJ SONUNDA DUZ PARAMETRE
                    if (bu_SayilmasiGerekenAdet > toplamDepodaAdet + maxEksiyeDusmeDecimalDurumu)
                    {
                        // For a main shortage, the recorded amount is the stock found in the
                        // checked warehouse.
                        hsYeterinCok.Add(tekUrunBilgisi);
                        dicYetmeyeMiktarlari.YoksaEkle(tekUrunBilgisi, toplamDepodaAdet);
                    }
                }
            }

            if (hsYeterinCok.Any())
            {
                // The failure carries the short products, sorted, and their amounts so the caller
                // can show them.
                netice = _IslemSonucu.fnCiktiHata(enYazilar.zarf_fatYetersizUrun).toFaturaIslemSonucu().fnSet_IsYetersizUrunSayisi().fnSet_HataliUrunleri(Kesh._Sirala(hsYeterinCok, neAraniyor.Urun))
                    .fnSet_dicGerekliDepodakiYetmedikHarytlar(dicYetmeyeMiktarlari);
            }

            //Eger sonucunda sorun varsa sorulsun
            if (netice.IsFailure && netice is _Fatura_IslemSonucu lclFat && lclFat.isYetersizUrunSayisi)
            {
                // With this permission, a shortage becomes a question to the user. Choosing to
                // halt returns a failure with a special code, and continuing turns the result into
                // success. Without the permission, the failure is returned.
                if (OrtElz.terminalCur.izinler_Fatura.izin_YasakDegildeUyariOlsun_Urun_YetersizStokda)
                {
                    if (await netice.wasHaltProcessingSelected())
                    {
                        netice.fnSetNetijani(enIslemSonucu.Ortak_OzelKomut_secildiDevamEdilmesin);
                        return netice;
                    }
                    else
                    {
                        netice = _IslemSonucu.verOlumluCevap();
                    }
                }
            }

            return netice;
        }

        /// <summary>
        /// Returns success unless netting the envelope's main movements would leave a ledger below
        /// zero by more than its current balance.
        /// </summary>
        public static _IslemSonucu fnHesapdaPara(y_Zarf zrf, bool isYanlisOlarakIsaretleniyor)
        {
            var lstKasaHarekeds = clsParseDiffZarf.verKasalarinHepsini(zrf);

            // An envelope without cash movements passes.
            if (lstKasaHarekeds.isYokElemanBunda()) return _IslemSonucu.verOlumluCevap();

            // Operational income or expense movements are split from the main movements because
            // they only adjust ledger1.
            var lstEsasKasaHarekedi = lstKasaHarekeds.Where(bir => !bir.isOperasyonelGelirGider).ToList();
            var lstOperasyonelGelirGiderKasaHarekedi = lstKasaHarekeds.Where(bir => bir.isOperasyonelGelirGider).ToList();

            //eger bagimsiz kasa iceriyorsa
            if (zrf.sluj_isVar_BagimsizKasalar() && lstEsasKasaHarekedi.Count != 1)
            {
                // Independent cash boxes require exactly one main movement.
                return _IslemSonucu.fnCiktiHata(enYazilar.zarf_zarftaTekBagimsizKasaOlabilir);
            }

            if (lstOperasyonelGelirGiderKasaHarekedi.isVarElemanBunda() && lstOperasyonelGelirGiderKasaHarekedi.Count != 1)
            {
                // At most one operational movement is allowed.
                return _IslemSonucu.fnCiktiHata(enYazilar.zarf_zarftaTekOperasyonelGiderOlabilir);
            }

            if (lstEsasKasaHarekedi.isYokElemanBunda() && lstOperasyonelGelirGiderKasaHarekedi.isVarElemanBunda())
            {
                // An operational movement needs a main movement to attach to.
                return _IslemSonucu.fnCiktiHata(enYazilar.zarf_zarftaTekOperasyonelGiderOlabilir);
            }

            var opGider = lstOperasyonelGelirGiderKasaHarekedi.FirstOrDefault();
            // The checks above guarantee at least one main movement here, so First cannot throw.
            var esasKasa = lstEsasKasaHarekedi.First();

            //degerleri SINAMA
            var desi = Desc.GiveDescription.fnDescKasa(lstEsasKasaHarekedi.First().Tipi);
            // Both ledgers and the effect description come from the first main movement; every
            // main movement is netted against these two ledgers starting from zero.
            var defter1 = new Ikili<string, decimal>(lstEsasKasaHarekedi.First().id_defter1, decimal.Zero);
            var defter2 = new Ikili<string, decimal>(lstEsasKasaHarekedi.First().id_defter2, decimal.Zero);
            var depoDaEtki = desi.sluj_Etkisi_HesapDAN;
            var depoYaEtki = desi.sluj_Etkisi_HesabA;

            //eger tersi yapiliyorsa
            if (isYanlisOlarakIsaretleniyor)
            {
                depoDaEtki = depoDaEtki.fnVerTersini();
                depoYaEtki = depoYaEtki.fnVerTersini();
                // The operational amount is added to ledger1 when reversing and subtracted
                // otherwise.
                opGider.DoIfNotNull(gdr => defter1.Value += opGider.Miktari);
            }
            else
            {
                opGider.DoIfNotNull(gdr => defter1.Value -= opGider.Miktari);
            }

            //COUNTER İSLEM
            foreach (var tekKasaHarekedi in lstEsasKasaHarekedi)
            {
                // Subtract counts as money leaving the account and Add as money arriving; any
                // other effect leaves the running total unchanged.
                if (depoDaEtki == Desc.enEtki.Subtract)
                {
                    defter1.Value -= tekKasaHarekedi.Miktari;
                }
                else if (depoDaEtki == Desc.enEtki.Add)
                {
                    defter1.Value += tekKasaHarekedi.Miktari;
                }

                // Ledger2 moves by the arriving amount, which can differ from Miktari; for
                // example, Subtract on ledger1 and Add on ledger2 give -100 and +95.
                if (depoYaEtki == Desc.enEtki.Subtract)
                {
                    defter2.Value -= tekKasaHarekedi.Miktar_VaranHesabA;
                }
                else if (depoYaEtki == Desc.enEtki.Add)
                {
                    defter2.Value += tekKasaHarekedi.Miktar_VaranHesabA;
                }
            }

            //DEFTERLERE YETIYOR MU DEPOLAR POZITIF MI BAK
            if (defter1.Value < decimal.Zero || defter2.Value < decimal.Zero)
            {
                // Balances are fetched only when some net is negative, and a report failure is
                // returned as is.
                var qryTumDeftBak = Islemler.Raporlar._rpr_DepderinYagdayy.fnHesapla(DateTime.MaxValue, CouchNoId);
                if (qryTumDeftBak.IsFailure) return qryTumDeftBak;
                var dicDepoDefterDurumu = qryTumDeftBak.fnGetTag<Dictionary<string, decimal>>();

                // A net of -150 against a balance of 100 fails, because 150 > 100; ledger1 is
                // tested before ledger2.
                if (defter1.Value < decimal.Zero && Math.Abs(defter1.Value) > dicDepoDefterDurumu.fnGetVal(defter1.Key))
                {
                    return _IslemSonucu.fnCiktiHata(enYazilar.zarf_kasaYetersizPara);
                }
                else if (defter2.Value < decimal.Zero && Math.Abs(defter2.Value) > dicDepoDefterDurumu.fnGetVal(defter2.Key))
                {
                    return _IslemSonucu.fnCiktiHata(enYazilar.zarf_kasaYetersizPara);
                }
            }

            return _IslemSonucu.verOlumluCevap();
        }
    }
}
