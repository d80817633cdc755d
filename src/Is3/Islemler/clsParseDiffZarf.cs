/*
 * Prepares parsed y_Zarf envelopes and describes how two of them differ. fnAfterJsonParse rebuilds
 * the envelope's derived lists: one vwHarytHereketi row per invoice line, the invoices themselves,
 * and kasa records (invoice payments first, then standalone ones), assigning ids and lowered text
 * along the way. fnDiffOfZarfs compares an earlier and a later envelope and returns text lines. It
 * matches invoices by id_must1 and uses clsCalcZarf for recalculated copies and per-product
 * quantities. fnFarklarKalemSayisi and fnEkleNetije format each change as label, old value, new
 * value and an optional difference, and verKasalarinHepsini gathers every kasa record of an
 * envelope.
 */
using Is3.Desc;
using Is3.Dil;
using Is3.Tipler;
using Obnero.Ortak;

namespace Is3.Islemler
{
    public static class clsParseDiffZarf
    {
        /// <summary>
        /// The three derived lists are replaced rather than appended to, so calling this again on
        /// the same envelope does not duplicate rows, invoices or kasa records.
        /// </summary>
        public static void fnAfterJsonParse(y_Zarf tekZarf)
        {
            tekZarf.sluj_akislar = new();
            tekZarf.sluj_fatlar = new();
            tekZarf.sluj_kasalar = new();

            //
            // Faturalar:
            for (int t = 0; t < tekZarf.lst_fatura.Count; t++)
            {
                var _listeMust = new List<string> { };
                var _listeKalBelIcinde = new List<string> { };
                var tekFat = tekZarf.lst_fatura[t];

                // Every invoice takes the envelope's promo depot, whatever value it held before.
                tekFat.id_depoPromo = tekZarf.id_depoPromo;

                // The invoice's index is passed as text, e.g. "0" for the first, and this call
                // runs before the line ids below are built from tekFat.Id.
                tekFat.OkuFromZarf(tekZarf, OrtElz.Baska.ZarfParse_IdParcasi_fat, t.ToString());

                tekFat.sluj_fat_bellik_lowered = tekFat.Bellik.SafeString().ToLowerInvariant();
                tekFat.sluj_fat_kodutxt_lowered = tekFat.KoduTxt.SafeString().ToLowerInvariant();
                // The schedule text defaults to empty and is filled with serialized JSON only for
                // CIKAN_SATILAN invoices not paid Nakit that have both a closing date and a
                // non-empty schedule.
                tekFat.sluj_fat_paymentschedule = OrtElz.BOSH;

                if (tekFat.Tipi == YrdStrFormat.Degeri(enFatTipi.CIKAN_SATILAN)
                    && tekFat.odemeTipi != YrdStrFormat.Degeri(enFatTipi_Odemenin.Nakit))
                {
                    if(tekFat.lastDateToCloseThisTransaction != null
                        && tekFat.lstPaymentSchedule.isVarElemanBunda())
                    {
                        tekFat.sluj_fat_paymentschedule = HelperJson.JsonSerialize(tekFat.lstPaymentSchedule, true);
                    }
                }

                for (int m = 0; m < tekFat.lstKalems.Count; m++)
                {
                    FaturaKalemi _kln_Tek = tekFat.lstKalems[m];

                    // Each line id is the invoice Id, the part key and the line index joined by
                    // ALTCIZGI, so the third line ends with index 2 and ids stay unique within one
                    // invoice.
                    _kln_Tek.Id = tekFat.Id + OrtElz.ALTCIZGI + OrtElz.Baska.ZarfParse_IdParcasi_malAkisi + OrtElz.ALTCIZGI + m.ToString();

                    var _maldate = new vwHarytHereketi { MalAkisiId = _kln_Tek.Id };

                    // This is filled only when missing; e.g. an undiscounted unit price of 100 at
                    // invoice rate 4 becomes 25 after rounding.
                    if (_kln_Tek.anaOlcuAnaDovizFiyatBiriIskosuz == null)
                    {
                        _kln_Tek.anaOlcuAnaDovizFiyatBiriIskosuz = YrdStrFormat.fnRoundTheNumber(_kln_Tek.esasOlc_FiyatBiri_Iskosuz / tekFat.conversionRateWalyuta);
                    }

                    // Unlike the undiscounted value, this converted unit price is recomputed on
                    // every call and drives both the row's unit price and its total below.
                    decimal _fyt_tek = YrdStrFormat.fnRoundTheNumber(_kln_Tek.esasOlc_FiyatBiri / tekFat.conversionRateWalyuta);

                    // The line is forced to the invoice's conversion rate, so the row's
                    // orj_conversion_rate always equals the invoice rate.
                    if (_kln_Tek.conversionRateWalyuta != tekFat.conversionRateWalyuta)
                    {
                        _kln_Tek.conversionRateWalyuta = tekFat.conversionRateWalyuta;
                    }

                    // The orj_ fields keep the line's unconverted values, while esasOlcu_FiyatBiri
                    // and Fiyat_Toplam hold the converted ones.
                    _maldate.orj_conversion_rate = _kln_Tek.conversionRateWalyuta;
                    _maldate.orj_fyt_biri_anaolc = _kln_Tek.esasOlc_FiyatBiri;
                    _maldate.orj_fyt_toplam = _kln_Tek.Fiyat_Toplam;

                    _maldate.depoDAN = tekFat.id_depo1;
                    _maldate.depoYA = tekFat.id_depo2;
                    _maldate.Bellik = _kln_Tek.Bellik;
                    _maldate.ekOlcu_Id = _kln_Tek.Id_ekOlcu;
                    _maldate.ekOlcu_Sayisi = _kln_Tek.ekOlcu_Sayisi;
                    _maldate.ekOlcu_TemeleOrani = _kln_Tek.ekOlcu_TemeleOrani;
                    _maldate.esasOlcu_FiyatBiri = _fyt_tek;
                    _maldate.esasOlcu_SayisiToplam = _kln_Tek.esasOlc_SayisiToplam;
                    _maldate.FaturaBellik = tekFat.Bellik;
                    _maldate.FaturaId = tekFat.Id;
                    _maldate.FaturaKoduTxt = tekFat.KoduTxt;
                    _maldate.FaturaOdemeTipi = tekFat.odemeTipi;
                    _maldate.FaturaTarihi = tekFat.Tarihi;
                    _maldate.FaturaTipi = tekFat.Tipi;
                    // For example, unit price 40 at rate 4 with 3 base units gives 10 × 3 = 30,
                    // while orj_fyt_toplam keeps the line's own Fiyat_Toplam.
                    _maldate.Fiyat_Toplam = YrdStrFormat.fnRoundTheNumber(_fyt_tek * _kln_Tek.esasOlc_SayisiToplam);
                    _maldate.hesapId = tekFat.id_defter;
                    _maldate.IdPromo = OrtElz.CouchNoId;
                    _maldate.iskonto = _kln_Tek.iskonto;
                    _maldate.IsPromo = _kln_Tek.IsPromo;
                    _maldate.isYanlis = tekFat.isYanlis;
                    _maldate.MustId = tekFat.id_must1;
                    _maldate.id_must2 = tekFat.id_must2;
                    _maldate.TerminalId = tekFat.hangiTerminaldenYapildi;
                    _maldate.UrunId = _kln_Tek.Id_Urun;
                    _maldate.yaramlylykMohleti = _kln_Tek.yaramlylykMohleti;
                    _maldate.sluj_ZarfId = tekZarf.Id;
                    _maldate.kart_urun_alish_fiyati = _kln_Tek.kart_urun_alish_fiyati;
                    _maldate.kart_urun_satish_fiyati = _kln_Tek.kart_urun_satish_fiyati;
                    _maldate.kart_urun_minimum_satish_fiyati = _kln_Tek.kart_urun_minimum_satish_fiyati;
                    _maldate.kart_urun_4th_price = _kln_Tek.kart_urun_4th_price;

                    // A promo row draws from the envelope's promo depot only when that depot is
                    // set, Tipi is a defined enFatTipi value and its description allows
                    // isPromo_NormalOlabilir; otherwise depoDAN stays id_depo1.
                    if (_maldate.IsPromo && tekZarf.id_depoPromo.notNoId())
                    {
                        if (Enum.IsDefined(typeof(enFatTipi), tekFat.Tipi))
                        {
                            descFatura? _enm_desc = GiveDescription.fnDescFat(tekFat.Tipi);
                            if (_enm_desc != null && _enm_desc.isPromo_NormalOlabilir)
                            {
                                _maldate.depoDAN = tekZarf.id_depoPromo;
                            }
                        }
                    }

                    // Promo and non-promo lines both produce a row.
                    tekZarf.sluj_akislar.Add(_maldate);
                    _listeMust.Add(_kln_Tek.Id_Urun);
                    // Empty labels are skipped; the rest are joined with NEWLINE and lowercased,
                    // and sluj_fat_kalem_bellikleri is set only if at least one line has a label.
                    if (_kln_Tek.Bellik.SafeString() != OrtElz.BOSH)
                    {
                        _listeKalBelIcinde.Add(_kln_Tek.Bellik.SafeString());
                    }
                }
                if (_listeKalBelIcinde.isVarElemanBunda())
                {
                    tekFat.sluj_fat_kalem_bellikleri = _listeKalBelIcinde.BirlestirToString(OrtElz.NEWLINE).ToLowerInvariant();
                }
                tekZarf.sluj_fatlar.Add(tekFat);

                // An invoice's payment record is read with its own part key and the invoice index,
                // linked to the invoice's Id and KoduTxt, and flagged as an invoice payment. It is
                // added to sluj_kasalar ahead of every standalone record.
                if (tekFat.nakitYaParcaOdeme != null)
                {
                    tekFat.nakitYaParcaOdeme.OkuFromZarf(tekZarf, OrtElz.Baska.ZarfParse_IdParcasi_kasaFaturanin, t.ToString());
                    tekFat.nakitYaParcaOdeme.sluj_IdHangiFaturayaAit = tekFat.Id;
                    // The payment's tag becomes the invoice's specialCode only when a closing date
                    // exists and the code is non-empty.
                    if (tekFat.lastDateToCloseThisTransaction != null && tekFat.specialCode != OrtElz.BOSH)
                    {
                        tekFat.nakitYaParcaOdeme.aishTag = tekFat.specialCode;
                    }
                    tekFat.nakitYaParcaOdeme.sluj_AitOlduguFaturaKoduTxt = tekFat.KoduTxt;
                    tekFat.nakitYaParcaOdeme.sluj_isNakitYaParcaOdeme = true;

                    tekZarf.sluj_kasalar.Add(tekFat.nakitYaParcaOdeme);
                }
            }

            // Kassa herekelri
            for (int k = 0; k < tekZarf.lst_kasa.Count; k++)
            {
                var tekKas = tekZarf.lst_kasa[k];

                // Standalone records are indexed by their own position k, separately from the
                // invoice index t.
                tekKas.OkuFromZarf(tekZarf, OrtElz.Baska.ZarfParse_IdParcasi_kasa, k.ToString());

                tekKas.OzelKod1 = tekKas.OzelKod1.SafeString();
                tekKas.OzelKod2 = tekKas.OzelKod2.SafeString();
                tekKas.OzelKod3 = tekKas.OzelKod3.SafeString();
                tekKas.OzelKod4 = tekKas.OzelKod4.SafeString();
                tekKas.OzelKod5 = tekKas.OzelKod5.SafeString();
                tekKas.sluj_IdHangiFaturayaAit = tekKas.sluj_IdHangiFaturayaAit.SafeString();
                // A standalone record's tag is taken from its invoice link after the link has gone
                // through SafeString.
                tekKas.aishTag = tekKas.sluj_IdHangiFaturayaAit;
                tekKas.sluj_AitOlduguFaturaKoduTxt = tekKas.sluj_AitOlduguFaturaKoduTxt.SafeString();
                // False marks the record as standalone, as opposed to the invoice payments flagged
                // true above.
                tekKas.sluj_isNakitYaParcaOdeme = false;

                tekZarf.sluj_kasalar.Add(tekKas);
            }

            // This pass covers invoice payments and standalone records alike.
            foreach (var tekKas in tekZarf.sluj_kasalar)
            {
                tekKas.sluj_kasa_bellik_lowered = tekKas.Bellik.SafeString().ToLowerInvariant();
                if (tekKas.Tipi == YrdStrFormat.Degeri(enKasIslTipi.hesaplarArasi) || tekKas.Tipi == YrdStrFormat.Degeri(enKasIslTipi.musterilerArasi))
                {
                    // When a transfer has no positive received amount, it is taken to be the sent
                    // amount at rate one; e.g. Miktari 500 with Miktar_VaranHesabA 0 gives 500 at
                    // rate 1, and between customers id_defter2 is also set to id_defter1.
                    if (tekKas.Miktar_VaranHesabA <= decimal.Zero)
                    {
                        tekKas.Miktar_VaranHesabA = tekKas.Miktari;
                        tekKas.Conversion_Rate = decimal.One;

                        if (tekKas.Tipi == YrdStrFormat.Degeri(enKasIslTipi.musterilerArasi))
                        {
                            tekKas.id_defter2 = tekKas.id_defter1;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only the first matching branch runs: null envelopes, a kind mismatch, the invoice
        /// comparison, a kasa count mismatch, more than one kasa record, and otherwise a
        /// single-record comparison. An empty result means no difference was found.
        /// </summary>
        public static List<string> fnDiffOfZarfs(y_Zarf? onceki, y_Zarf? sonraki)
        {
            var _liste = new List<string>();

            if (onceki == null || sonraki == null)
            {
                // When both envelopes are null, both messages are added.
                if (onceki == null) _liste.Add(klYazi.ToYazi(enYazilar.suspicious_tx_basdaky_konwert_null));
                if (sonraki == null) _liste.Add(klYazi.ToYazi(enYazilar.suspicious_tx_sonky_konwert_null));
            }
            else if (onceki.sluj_isVar_BagimsizFatlar() != sonraki.sluj_isVar_BagimsizFatlar()
                || onceki.sluj_isVar_BagimsizKasalar() != sonraki.sluj_isVar_BagimsizKasalar())
            {
                // One envelope carrying independent invoices or kasa records while the other does
                // not is reported with a single line and no further comparison.
                _liste.Add(klYazi.ToYazi(enYazilar.suspicious_tx_bas_we_sonky_konwertlerin_biri_faktura_biri_kassa));
            }
            else if (onceki.sluj_isVar_BagimsizFatlar())
            {
                var _listeMustOnceki = onceki.lst_fatura.Select(bir => bir.id_must1).ToList();
                var _listeMustSonraki = sonraki.lst_fatura.Select(bir => bir.id_must1).ToList();

                // Duplicate customers are rejected first, because the dictionaries below are keyed
                // by id_must1 and Dictionary.Add throws ArgumentException on a repeated key.
                if (_listeMustOnceki.Count != _listeMustOnceki.Distinct().Count())
                {
                    _liste.Add(klYazi.ToYazi(enYazilar.suspicious_tx_basdaky_konwertde_gosha_mustler_bar));
                }
                else if (_listeMustSonraki.Count != _listeMustSonraki.Distinct().Count())
                {
                    _liste.Add(klYazi.ToYazi(enYazilar.suspicious_tx_sonky_konwertde_gosha_mustler_bar));
                }
                else
                {
                    // Each entry holds the earlier invoice, the later one, and a recalculated deep
                    // copy of the later one; either of the first two can be null, and the third is
                    // null whenever the later one is.
                    var _listePayda = new List<(Fatura exFat, Fatura yenFat, Fatura recalFat)>();
                    var _dicOnceki = new Dictionary<string, Fatura> { };
                    var _dicSonraki = new Dictionary<string, Fatura> { };

                    //
                    // preparing dictionaries:
                    foreach (var tek in onceki.lst_fatura)
                    {
                        _dicOnceki.Add(tek.id_must1, tek);
                    }
                    foreach (var tek in sonraki.lst_fatura)
                    {
                        _dicSonraki.Add(tek.id_must1, tek);
                    }

                    //
                    // first with ex:
                    foreach (var tek_exFileki in _dicOnceki)
                    {
                        var _exFat = tek_exFileki.Value;
                        Fatura? _yenFat = null;
                        Fatura? _recalFat = null;

                        //
                        // now if there is same must with same invoice, we're after matches;
                        if (_dicSonraki.ContainsKey(tek_exFileki.Key))
                        {
                            // Matched customers are removed from the later dictionary, so the next
                            // loop sees only invoices that exist solely in the later envelope.
                            _yenFat = _dicSonraki[tek_exFileki.Key];
                            // The recalculation runs on a deep copy, so y stays as parsed while z
                            // shows its totals after recomputing.
                            _recalFat = clsCalcZarf.fnRecalcKalemleriCascading(_yenFat.DerinKopyaJson());
                            _dicSonraki.Remove(tek_exFileki.Key);
                        }

                        _listePayda.Add((_exFat, _yenFat, _recalFat));
                    }

                    //
                    // now newcomers:
                    foreach (var tek_newFilaki in _dicSonraki)
                    {
                        var _newFat = tek_newFilaki.Value;
                        Fatura? _exFat = null;
                        // Newcomer invoices also get a recalculated copy so that every non-null
                        // later invoice has one.
                        var _recalFat = clsCalcZarf.fnRecalcKalemleriCascading(_newFat.DerinKopyaJson());

                        if (_dicOnceki.ContainsKey(tek_newFilaki.Key))
                        {
                            _exFat = _dicOnceki[tek_newFilaki.Key];
                        }

                        _listePayda.Add((_exFat, _newFat, _recalFat));
                    }

                    //
                    // iterating:
                    foreach (var (x, y, z) in _listePayda)
                    {
                        // A missing earlier invoice is reported as new and a missing later one as
                        // removed, each showing the customer only on the side where it exists.
                        if (x == null)
                        {
                            fnEkleNetije(_liste, klYazi.ToYazi(enYazilar.suspicious_tx_taze_doran_faktura),
                                OrtElz.BOSH,
                                Kesh.Get._iSlujKAg(y.id_must1)
                                );
                            continue;
                        }
                        if (y == null)
                        {
                            fnEkleNetije(_liste, klYazi.ToYazi(enYazilar.suspicious_tx_yok_edilen_faktura),
                                Kesh.Get._iSlujKAg(x.id_must1),
                                OrtElz.BOSH);
                            continue;
                        }

                        var _lst_parcaTapavutlar = new List<string>();
                        // Field-level differences come from fnCompare on the two invoices as
                        // parsed.
                        var _lst_fatTapavutlary = FarkWakanin.TekFark.fnCompare(typeof(Fatura), x, y);

                        // 2.4) Jem para tapawudy:
                        if (x.ToplamPara != y.ToplamPara || x.ToplamPara != z.ToplamPara)
                        {
                            var _exToplam = x.ToplamPara;
                            var _yenToplam = y.ToplamPara;
                            var _zToplam = z.ToplamPara;
                            var _eyenFark = _exToplam - _yenToplam;
                            var _ezFark = _exToplam - _zToplam;
                            string _es_de_fark_text = klYazi.Anx_CLN(enYazilar.common_nowTime_generally) + YrdStrFormat.FormatlaGenel(_eyenFark, 0)
                                 + OrtElz.SLASH + klYazi.Anx_CLN(enYazilar.suspicious_tx_haryda_gora_bolmalysy) + YrdStrFormat.FormatlaGenel(_ezFark, 0);
                            if (_eyenFark == _ezFark) { _es_de_fark_text = YrdStrFormat.FormatlaGenel(_eyenFark, 0); }

                            fnEkleNetije(_lst_parcaTapavutlar, OrtElz.TAB + klYazi.ToYazi(enYazilar.total_generally),
                                YrdStrFormat.FormatlaGenel(_exToplam, 0),
                                YrdStrFormat.FormatlaGenel(_yenToplam, 0),
                                _es_de_fark_text);
                        }

                        foreach (var tek_fTapa in _lst_fatTapavutlary)
                        {
                            // The total field is skipped here because the block above already
                            // reported it along with the recalculated figure.
                            if (tek_fTapa.hangiParca == _enParca_Objenin.fat_toplam_para) continue;
                            fnEkleNetije(_lst_parcaTapavutlar, OrtElz.TAB + tek_fTapa.yaziGui,
                                tek_fTapa.value_old.SafeString(),
                                tek_fTapa.value_new.SafeString()
                                );
                        }

                        // 2.5) Kalemler:
                        var _lst_precalc = fnFarklarKalemSayisi(
                            clsCalcZarf.fnUrunCountsSum(x.lstKalems, false), clsCalcZarf.fnUrunCountsSum(y.lstKalems, false),
                            false
                            );
                        {
                            // Promo lines are compared separately from normal lines, so a product
                            // moving between promo and normal shows up in both lists.
                            var _lst_promoCalc = fnFarklarKalemSayisi(
                                clsCalcZarf.fnUrunCountsSum(x.lstKalems, true), clsCalcZarf.fnUrunCountsSum(y.lstKalems, true),
                                true);

                            // The customer header is written only when something differs, followed
                            // by field changes, normal-line changes and promo-line changes in that
                            // order.
                            if (_lst_parcaTapavutlar.isVarElemanBunda() || _lst_precalc.isVarElemanBunda() || _lst_promoCalc.isVarElemanBunda())
                            {
                                _liste.Add(Kesh.Get._iSlujKAg(x.id_must1));
                                _liste.AddRange(_lst_parcaTapavutlar);
                                _liste.AddRange(_lst_precalc);
                                _liste.AddRange(_lst_promoCalc);
                            }
                        }
                    }
                }
            }
            else if (onceki.lst_kasa.Count != sonraki.lst_kasa.Count)
            {
                // This and the branches below run only when neither envelope has independent
                // invoices.
                _liste.Add(klYazi.ToYazi(enYazilar.suspicious_tx_basdaky_we_sonky_konwertlerde_kassa_sany_den_dal));
            }
            else if (onceki.lst_kasa.Count > 1)
            {
                // More than one kasa record is reported with a single message instead of being
                // compared record by record.
                _liste.Add(klYazi.ToYazi(enYazilar.suspicious_tx_kassa_sany_1den_kop));
            }
            else
            {
                foreach (var tek in FarkWakanin.TekFark.fnCompare(typeof(KassaHerekedi),
                        onceki.lst_kasa.First(),
                        sonraki.lst_kasa.First()))
                {
                    // For most fields a null value prints as empty and no difference is given.
                    var _tap = tek.value_old?.ToString() ?? OrtElz.BOSH;
                    var _tya = tek.value_new?.ToString() ?? OrtElz.BOSH;
                    var _fark = OrtElz.BOSH;
                    if (tek.hangiParca == _enParca_Objenin.kasa_miktari)
                    {
                        // For the amount, the difference is old minus new; e.g. 500 then 450 gives
                        // 50.
                        var _miktar_tap = (decimal)tek.value_old;
                        var _miktar_tya = (decimal)tek.value_new;
                        _fark = YrdStrFormat.FormatlaGenel(_miktar_tap - _miktar_tya, 0);
                        _tap = YrdStrFormat.FormatlaGenel(_miktar_tap, 0);
                        _tya = YrdStrFormat.FormatlaGenel(_miktar_tya, 0);
                    }

                    fnEkleNetije(_liste, tek.yaziGui,
                        _tap,
                        _tya,
                        _fark
                        );
                }
            }

            return _liste;
        }

        /// <summary>
        /// Compares two product-to-quantity maps. Products in both with different quantities give a
        /// difference line, products only in the old map a removed line, and products only in the
        /// new map a new line; each difference is old minus new and is valued at the product's
        /// slujFytStsTemelAnaDovuzde, or zero when the product is not found.
        /// </summary>
        private static List<string> fnFarklarKalemSayisi(Dictionary<string, decimal> dic_esk, Dictionary<string, decimal> dic_yen, bool isPromo)
        {
            var _liste = new List<string>();
            //
            // _kopyas:
            var _dicKopyasi_esk = HelperJson.DerinKopyaJson(dic_esk);
            // The maps are copied because matched keys are removed from the new one below, which
            // leaves the caller's dictionaries untouched.
            var _dicKopyasi_yen = HelperJson.DerinKopyaJson(dic_yen);

            decimal _fark;
            _fark = decimal.Zero;

            string _siIcinde = OrtElz.TAB + OrtElz.TAB;
            // Lines are indented by two tabs, and promo lines also get the promo label.
            if (isPromo) _siIcinde += klYazi.Anx_CLN(enYazilar.common_promoSingular);

            foreach (var tek in _dicKopyasi_esk)
            {
                var _enwes = tek.Value;
                decimal _nn;
                _nn = decimal.Zero;
                var _urunObj = Kesh.Get.Tek<Urun>(tek.Key);
                if (_urunObj != null)
                {
                    _nn = _urunObj.slujFytStsTemelAnaDovuzde;
                }

                if (_dicKopyasi_yen.ContainsKey(tek.Key))
                {
                    var _tene = _dicKopyasi_yen[tek.Key];
                    if (_enwes != _tene)
                    {
                        // For example, old 5 and new 3 at price 2 give a difference of 2 and a
                        // value of 4.
                        _fark = _enwes - _tene;
                        fnEkleNetije(_liste, _siIcinde + klYazi.Anx_CLN(enYazilar.difference_generally)
                             + Kesh.Get._iSlujAdi<Urun>(tek.Key),
                             YrdStrFormat.FormatlaGenel(_enwes, 0),
                             YrdStrFormat.FormatlaGenel(_tene, 0),
                             klYazi.Anx_SPC(YrdStrFormat.FormatlaGenel(_fark, 0)) + OrtElz.inBrackets(YrdStrFormat.ParayiFormatla(_fark * _nn))
                             );
                    }

                    // Removing the matched key leaves only new products for the second loop.
                    _dicKopyasi_yen.Remove(tek.Key);
                }
                else
                {
                    _fark = tek.Value - decimal.Zero;
                    fnEkleNetije(_liste, _siIcinde + klYazi.Anx_CLN(enYazilar.suspicious_tx_yok_edilen_haryt)
                         + Kesh.Get._iSlujAdi<Urun>(tek.Key),
                         YrdStrFormat.FormatlaGenel(tek.Value, 0),
                         YrdStrFormat.FormatlaGenel(decimal.Zero, 0),
                         klYazi.Anx_SPC(YrdStrFormat.FormatlaGenel(_fark, 0)) + OrtElz.inBrackets(YrdStrFormat.ParayiFormatla(_fark * _nn))
                         );
                }
            }

            foreach (var tek in _dicKopyasi_yen)
            {
                decimal _nn;
                _nn = decimal.Zero;
                var _urunObj = Kesh.Get.Tek<Urun>(tek.Key);
                if (_urunObj != null)
                {
                    _nn = _urunObj.slujFytStsTemelAnaDovuzde;
                }

                // New products yield a negative difference; e.g. 4 new units give -4.
                _fark = decimal.Zero - tek.Value;
                fnEkleNetije(_liste, _siIcinde + klYazi.Anx_CLN(enYazilar.suspicious_tx_taze_haryt)
                     + Kesh.Get._iSlujAdi<Urun>(tek.Key),
                     YrdStrFormat.FormatlaGenel(decimal.Zero, 0),
                     YrdStrFormat.FormatlaGenel(tek.Value, 0),
                     klYazi.Anx_SPC(YrdStrFormat.FormatlaGenel(_fark, 0)) + OrtElz.inBrackets(YrdStrFormat.ParayiFormatla(_fark * _nn))
                     );
            }

            return _liste;
        }

        /// <summary>
        /// Each line reads label, COLON, TAB, old, STRELKA_THEN, new, with EQUAL and the difference
        /// appended only when isBosh finds the difference non-empty.
        /// </summary>
        private static void fnEkleNetije(this List<string> buna, string yaziGui, string esk, string yen, string? fark = null)
        {
            if (fark.isBosh())
            {
                buna.Add(yaziGui + OrtElz.COLON.SafeString() + OrtElz.TAB + esk + OrtElz.STRELKA_THEN + yen);
            }
            else
            {
                buna.Add(yaziGui + OrtElz.COLON.SafeString() + OrtElz.TAB + esk + OrtElz.STRELKA_THEN + yen + OrtElz.EQUAL + fark);
            }
        }

        /// <summary>
        /// Invoice payment records come first when the envelope has independent invoices, then
        /// lst_kasa when it has independent kasa records; both can apply, and an envelope with
        /// neither yields an empty list.
        /// </summary>
        public static List<KassaHerekedi> verKasalarinHepsini(y_Zarf zrf)
        {
            var _liste = new List<KassaHerekedi>();

            if (zrf.sluj_isVar_BagimsizFatlar())
            {
                _liste.AddRange(zrf.lst_fatura.Where(bir => bir.nakitYaParcaOdeme != null).Select(bir => bir.nakitYaParcaOdeme));
            }
            if (zrf.sluj_isVar_BagimsizKasalar())
            {
                _liste.AddRange(zrf.lst_kasa);
            }

            return _liste;
        }
    }
}
