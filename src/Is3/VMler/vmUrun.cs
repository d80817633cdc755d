/*
 * Backs an edit form for a single Urun record. The record being edited lives in gecerliObje,
 * beside a set of bindable visibility flags and the SkuExtender children that are shown for saved
 * group-type records. Commands come in through I_KomutIslet_Islet, which dispatches to search,
 * add, change or clear. Add and change run Isl_Ortak calls inside the wait window, then either
 * reset the form or reload it from Kesh on success. Loading goes through onIdSecilince and
 * onObjeSecilince, which refuse records the current terminal is barred from. Static helpers show
 * per-Depo stock, purchase flows and sales flows behind terminal permission checks, and the
 * fnGosterSebestoimost pair prices a composition from its component prices.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using LorvoZo;
using Is3.Islemler;
using Is3.Tipler;
using Obnero.Ortak;

namespace Is3.VMler
{
    public class vmUrun : vmBase
    {
        /// <summary>
        /// Backing field for lst_skuExtenders; onObjeSecilince replaces the whole collection on
        /// every load instead of editing the existing one.
        /// </summary>
        ObservableCollection<SkuExtender> _lst_skuExtenders;
        Urun _gecerliObje;
        public Urun gecerliObje
        {
            get => _gecerliObje; set
            {
                // Every assignment, including the ones in fnTemizle and onObjeSecilince, passes
                // through DerinKopyaJson before it is stored, and then raises the change
                // notification.
                _gecerliObje = Obnero.Ortak.HelperJson.DerinKopyaJson(value);
                OnPropertyChanged(nameof(gecerliObje));
            }
        }

        /// <summary>
        /// The visibility flags start true, and _IsPreviewModeDegisti is the only code here that
        /// narrows them.
        /// </summary>
        bool _isVisible_esasyAlysBaha = true;
        public bool isVisible_esasyAlysBaha
        {
            get => _isVisible_esasyAlysBaha; set
            {
                _isVisible_esasyAlysBaha = value;
                OnPropertyChanged(nameof(isVisible_esasyAlysBaha));
            }
        }

        bool _isVisible_minimumSatysBaha = true;
        public bool isVisible_minimumSatysBaha
        {
            get => _isVisible_minimumSatysBaha; set
            {
                _isVisible_minimumSatysBaha = value;
                OnPropertyChanged(nameof(isVisible_minimumSatysBaha));
            }
        }

        bool _isVisible_prihodlarButtony = true;
        public bool isVisible_prihodlarButtony
        {
            get => _isVisible_prihodlarButtony; set
            {
                _isVisible_prihodlarButtony = value;
                OnPropertyChanged(nameof(isVisible_prihodlarButtony));
            }
        }

        bool _isVisible_satyslarButtony = true;
        public bool isVisible_satyslarButtony
        {
            get => _isVisible_satyslarButtony; set
            {
                _isVisible_satyslarButtony = value;
                OnPropertyChanged(nameof(isVisible_satyslarButtony));
            }
        }

        bool _isVisible_goterimProsent = true;
        public bool isVisible_goterimProsent
        {
            get => _isVisible_goterimProsent; set
            {
                _isVisible_goterimProsent = value;
                OnPropertyChanged(nameof(isVisible_goterimProsent));
            }
        }

        /// <summary>
        /// False until onObjeSecilince finds a saved group-type record, and fnTemizle sets it back
        /// to false.
        /// </summary>
        bool _isVisible_pageSKUs; public bool isVisible_pageSKUs { get => _isVisible_pageSKUs; set { _isVisible_pageSKUs = value; OnPropertyChanged(nameof(isVisible_pageSKUs)); } }
        public ObservableCollection<SkuExtender> lst_skuExtenders { get => _lst_skuExtenders; set { _lst_skuExtenders = value; OnPropertyChanged(nameof(lst_skuExtenders)); } }
        /// <summary>
        /// Assigned only in runtime mode, so it stays null otherwise. Its flag decides whether the
        /// refresh before numbering passes doShowBeklePencersini: false.
        /// </summary>
        public Func<bool, Task> Tiklandi_KoduTxt_Yeni { get; private set; }

        public vmUrun()
        {

            // When IsRuntimeMode is false, neither the delegate nor the initial clear runs, so
            // gecerliObje stays null.
            if (OrtElz.IsRuntimeMode)
            {
                Tiklandi_KoduTxt_Yeni = async (doShowBeklePencersini) =>
                {
                    if (doShowBeklePencersini)
                    {
                        await Kesh.doRefreshCache();
                    }
                    else
                    {
                        await Kesh.doRefreshCache(doShowBeklePencersini: false);
                    }

                    // The prefix is forced to end with OrtElz.MINUS: only the first character of
                    // MINUS is tested, but the whole MINUS string is appended. For example, prefix
                    // P becomes P followed by MINUS.
                    var _prefix = Kesh.AyarBu.sluj_codePrefixFor_haryt.SafeString();
                    if (!_prefix.EndsWith(OrtElz.MINUS.First()))
                        _prefix += OrtElz.MINUS.SafeString();

                    // Example: a normalized prefix of length 3 gives 7 + 3 - 2 = 8. PadLeft only
                    // adds zeros to shorter numbers, so 42 becomes 000042 while a seven-digit
                    // number stays as it is.
                    var _allowedDigits = 7 + _prefix.Length - 2;
                    var _nextCode = Isl_Urunler.fnGet_NextUrunNoOtomatikIcin(_prefix, _allowedDigits);
                    // Writes into the current gecerliObje object, so the gecerliObje setter and
                    // its notification are not involved.
                    this.gecerliObje.KoduTxt = _prefix + _nextCode.ToString().PadLeft(6, '0');
                };
                // Starts the form with a fresh Urun, so gecerliObje is non-null before the first
                // command arrives.
                this.fnTemizle();
            }
        }


        async Task fnEkle()
        {
            // Returns before the wait window opens, so no matching Stop call is needed on this
            // path.
            if (!OrtElz.isGectiSaniyeler(neAraniyor.Urun, enDbIslemi.Ekle, 2))
                return;

            await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Start();
            var _ismus = await Islemler.Isl_Ortak.Ekle(enAppPart.Kart_Haryt, this.gecerliObje);

            // The result is reported through HataBelirsiz first. Only a result that does not need
            // halting clears the form; otherwise the entered values stay for correction.
            HataBelirsiz.DmlResultOf_Ekle(this.gecerliObje, _ismus);
            if (!await _ismus.isHaltProcessingNeeded()) this.fnTemizle();

            await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Stop();
        }
        async Task fnDegistir()
        {
            await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Start();
            var _ismus = await Islemler.Isl_Ortak.Degistir(enAppPart.Kart_Haryt, this.gecerliObje);

            HataBelirsiz.DmlResultOf_Degistir(this.gecerliObje, _ismus);
            // After a successful change the form is reloaded from Kesh through onIdSecilince, so
            // it shows the stored record and its SKU list rather than the edited copy.
            if (!await _ismus.isHaltProcessingNeeded())
                await this.onIdSecilince(gecerliObje.Id);

            await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Stop();
        }
        private void fnTemizle()
        {
            // Goes through the gecerliObje setter. The fresh record gets its kdv from
            // Kesh.AyarBu.dowletTutumy.
            gecerliObje = new Urun { kdv = Kesh.AyarBu.dowletTutumy };
            this.isVisible_pageSKUs = false;
        }
        public override async Task onIdSecilince(string _id)
        {
            // A null result from Kopyasi ends up at the null check in onObjeSecilince, which
            // leaves the form cleared.
            await this.onObjeSecilince(Kesh.Get.Kopyasi<Urun>(_id));
        }
        /// <summary>
        /// With from_this null, gathers the SkuExtender entries whose parentSku equals urun_id from
        /// Kesh.Core. Either way, the result holds active entries first and then the rest, each
        /// group ordered by customSortOrder and then suffixfor_name. Example: active A(2), active
        /// B(1), passive C(0) gives B, A, C.
        /// </summary>
        public static List<SkuExtender> fnGetExtenders(string urun_id, List<SkuExtender> from_this = null)
        {
            List<SkuExtender> _buLst = null;
            if (from_this == null)
            {
                _buLst = Kesh.Core.ver_LST_yi<SkuExtender>()
                    .Where(uno => uno.parentSku == urun_id).ToList().DerinKopyaJson();
            }
            else
            {
                _buLst = from_this;
            }
            // An empty list is returned unchanged.
            if (_buLst.isVarElemanBunda())
            {
                var _customSort_Act = _buLst.Where(uno => uno.fnStatus_IsActive())
                    .OrderBy(uno => uno.customSortOrder)
                    .ThenBy(uno => uno.suffixfor_name).ToList();
                var _customSort_PAssive = _buLst.Where(uno => !uno.fnStatus_IsActive())
                    .OrderBy(uno => uno.customSortOrder)
                    .ThenBy(uno => uno.suffixfor_name).ToList();

                // Refills the same list object, so when from_this is passed, the caller's list is
                // reordered in place and the same reference is returned.
                _buLst.Clear();
                if (_customSort_Act.isVarElemanBunda()) _buLst.AddRange(_customSort_Act);
                if (_customSort_PAssive.isVarElemanBunda()) _buLst.AddRange(_customSort_PAssive);
            }
            return _buLst;
        }
        public override async Task onObjeSecilince(_TemelObje_02_Id obj)
        {
            // Clearing first means every early return below leaves a blank record and a hidden SKU
            // page.
            this.fnTemizle();
            var _urun = obj as Urun;
            // In edit mode a child record, one with a parentSku, is replaced by its parent, so
            // edits land on the parent.
            if (this.isEditMode && _urun != null && _urun.parentSku.notNoId())
            {
                _urun = Kesh.Get.Kopyasi<Urun>(_urun.parentSku);
            }
            if (_urun == null)
                return;

            // For a barred record only the message is added. gecerliObje stays the cleared object,
            // and the checks below run against it.
            if (OrtElz.terminalCur.sluj_isYasak(_urun.Id, neAraniyor.Urun))
            {
                HataBelirsiz.fnMesajEkle(Dil.klYazi.izinTermYok(neAraniyor.Urun));
            }
            else
            {
                this.gecerliObje = _urun.DerinKopyaJson();
            }

            // The SKU page needs all three: a non-empty Id, the record present in Kesh, and
            // gornusi equal to the UrunGrubu value.
            isVisible_pageSKUs = gecerliObje.Id.notNoId() &&
                Kesh.Get.IsVar<Urun>(gecerliObje.Id) &&
                gecerliObje.gornusi == enUrunTipi.UrunGrubu.Degeri();
            // Reset to an empty collection, not null, so the previous record's entries never stay
            // bound when the page is hidden.
            lst_skuExtenders = new ObservableCollection<SkuExtender>();

            if (isVisible_pageSKUs)
            {
                var _buLst = fnGetExtenders(gecerliObje.Id);
                lst_skuExtenders = new ObservableCollection<SkuExtender>(_buLst);
            }
        }


        public override async Task I_KomutIslet_Islet(enKomutIslet hangiKomut)
        {
            switch (hangiKomut)
            {
                case enKomutIslet.Ara_Urun:
                // An unset command value behaves like Ara_Urun.
                case default(enKomutIslet):
                    {
                        // The callback adjusts the search parameters to allow hints and to limit
                        // results to Concrete SKUs. A null search result leaves the form
                        // unchanged.
                        var _ara = await Islemler.Helper_Arama.fnBasitAramaYap(neAraniyor.Urun, false, null, (innerPar) =>
                        {
                            var _pars = innerPar.fnConvertTo<AraPar_Urun>();
                            _pars.allowHints = true;
                            _pars.nonUser_skuVirtualOrConcrete = _enSkuSearch_VirtualConcrete.Concrete.Degeri();
                        });
                        if (_ara == null) return;

                        await onIdSecilince(_ara.TekSonuc_Yen);

                    }
                    break;
                case enKomutIslet.EKD_Degistir:
                    {
                        await fnDegistir();
                    }
                    break;
                case enKomutIslet.EKD_Ekle:
                    {
                        await fnEkle();
                    }
                    break;
                case enKomutIslet.Baska_Temizle:
                    fnTemizle();
                    break;
            }
        }

        public override async Task _IsPreviewModeDegisti()
        {
            if (OrtElz.IsRuntimeMode)
            {
                // All five flags are set true first so that leaving preview mode restores them. In
                // preview mode, each flag then takes the matching terminal permission.
                this.isVisible_esasyAlysBaha =
                this.isVisible_prihodlarButtony =
                this.isVisible_satyslarButtony =
                this.isVisible_goterimProsent =
                this.isVisible_minimumSatysBaha = true;

                if (this.isPreviewMode)
                {
                    this.isVisible_esasyAlysBaha =
                        OrtElz.terminalCur.izinler_Genel.izin_Hyperlnik_Urun_GorunsinEsasyAlysBahasy;
                    this.isVisible_prihodlarButtony =
                        OrtElz.terminalCur.izinler_Genel.izin_Hyperlnik_Urun_GorunsinPrihodlarButtony;
                    this.isVisible_satyslarButtony =
                        OrtElz.terminalCur.izinler_Genel.izin_Hyperlnik_Urun_GorunsinSatyslarButtony;
                    this.isVisible_goterimProsent =
                        OrtElz.terminalCur.izinler_Genel.izin_Hyperlink_Urun_GorunsunYuzdesi;
                    this.isVisible_minimumSatysBaha =
                        OrtElz.terminalCur.izinler_Genel.izin_Hyperlnik_Urun_GorunsinMinimumSatysBahasy;
                }
            }
        }
        /// <summary>
        /// Exits quietly when the id is not in Kesh, when the refresh asks to halt, or when the
        /// terminal may not see Depo stock. The permission is checked only after the refresh.
        /// </summary>
        public static async Task fnGosterDepoDurumlarini(string urunId)
        {
            urunId = urunId.SafeString();
            if (Kesh.Get.IsYok<Urun>(urunId))
                return;

            if (await (await Kesh.doRefreshCache(doShowBeklePencersini: true)).isHaltProcessingNeeded())
                return;

            if (!OrtElz.terminalCur.izinler_Genel.izin_Gorebilir_DepoDurumlarini)
                return;

            await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Start(enYazilar.UI_Frm_Urun_ostatokHasaplanyar);
            // The calculation runs on a worker task and always yields text to show, either an
            // error message or the stock lines.
            var _gostermekIcin = await Task.Run(() =>
            {
                Dictionary<string, Islemler.Raporlar._rprUrun_OstatokStukda> _raStok;
                try
                {
                    _raStok = Islemler.Raporlar._rprUrun_OstatokStukda.fnHesapla_Sin_Harekets(DateTime.MaxValue, true, urunId.fnTekObjeListeHalinde(), null);
                }
                catch (Exception ex)
                {
                    // The exception becomes message text instead of propagating, so the Stop and
                    // the message box below still run.
                    return Dil.klYazi.ToYazi(enYazilar.UI_Frm_Urun_ostatokHasaplamakBashartmady) + OrtElz.NEWLINE_DOUBLE + ex.Message;
                }

                // No entry for the id in the result is treated as zero stock in every Depo.
                if (!_raStok.ContainsKey(urunId))
                {
                    return Dil.klYazi.ToYazi(enYazilar.UI_Frm_Urun_HemmeAmbarlarda0);
                }
                var _dcStok = _raStok[urunId].dcAyriStoklarda;
                var _orderLst = Kesh.Core.ver_LST_yi<Depo>().OrderBy(bir => bir.I_sluj_Adi);
                // True when the terminal lacks permission for some Depo. It selects the "allowed
                // ones" heading for the total.
                var _limiteliDepartHasaply = !OrtElz.terminalCur.ayrIzin_Depo.isHepsineIzinVar();

                var _afterStock = OrtElz.BOSH;

                foreach (var _dp in _orderLst)
                {
                    if (!OrtElz.terminalCur.ayrIzin_Depo.isVarIzinBuna(_dp.Id))
                    {
                        // Denied Depos are dropped from _dcStok so the total below, a sum over
                        // _dcStok.Values, counts only allowed ones.
                        _dcStok.AyirVarsa(_dp.Id);
                        continue;
                    }

                    // If not exists, it is 0.
                    decimal _qty = default;
                    var _buKey = _dp.Id;
                    if (_dcStok.ContainsKey(_buKey))
                        _qty = _dcStok[_buKey];

                    // Zero-quantity Depos get no line but stay in _dcStok, where they add nothing
                    // to the total.
                    if (_qty != 0)
                    {
                        _afterStock += _dp.Adi + OrtElz.TAB + OrtElz.TAB + Dil.klYazi.Anx_NL(EkObjeler._UrunSayisi.ver_bundan_enYakinDefOlcuyle(_qty, urunId).fnFormatla_EskiUsulde());
                    }
                }

                // No printed line means every allowed Depo is zero. The limited-permission case
                // adds the "allowed ones" label in front.
                if (_afterStock == OrtElz.BOSH)
                {
                    _afterStock = Dil.klYazi.ToYazi(enYazilar.UI_Frm_Urun_HemmeAmbarlarda0);
                    if (_limiteliDepartHasaply)
                    {
                        _afterStock = Dil.klYazi.Anx_CLN(enYazilar.common_totalOfAllowedOnes) + OrtElz.NEWLINE_DOUBLE + _afterStock;
                    }
                }
                else
                {
                    // Sums whatever remains in _dcStok, which also includes keys that match no
                    // Depo in Kesh.Core. Example: allowed A=5 and B=3 with denied C=10 removed
                    // gives 8.
                    var _totalAfterStock = EkObjeler._UrunSayisi.ver_bundan_enYakinDefOlcuyle(_dcStok.Values.Sum(), urunId).fnFormatla_EskiUsulde();
                    if (_limiteliDepartHasaply)
                    {
                        _afterStock = Dil.klYazi.Anx_CLN(enYazilar.common_totalOfAllowedOnes) + _totalAfterStock + OrtElz.NEWLINE_DOUBLE + _afterStock;
                    }
                    else
                    {
                        _afterStock = Dil.klYazi.Anx_CLN(enYazilar.total_generally) + _totalAfterStock + OrtElz.NEWLINE_DOUBLE + _afterStock;
                    }
                }

                return _afterStock;
            });
            await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Stop();
            // The wait window closes before the message box opens, and the box title is the Urun's
            // name from Kesh.
            await OrtElz.OnZalsafenPlatform.MsgBox_Basit(_gostermekIcin, Kesh.Get._iSlujAdi<Urun>(urunId));
        }
        /// <summary>
        /// Asks the user to pick buying-price or sale-price pricing. A result that matches neither
        /// text does nothing.
        /// </summary>
        public async Task fnGosterSebestoimost()
        {
            await OrtElz.NetijeyleDo(Islemler.Helper_Arama.fnBasitArama_ValsString(new List<string>()
            {
                Dil.klYazi.ToYazi(enYazilar.goodsInMoney_by_skuDefinitionMainBuyingPrice),
                Dil.klYazi.ToYazi(enYazilar.goodsInMoney_by_skuDefinitionMainSalePrice),
            }), async (gzl) =>
            {
                if (gzl.TekSonuc_Yen == Dil.klYazi.ToYazi(enYazilar.goodsInMoney_by_skuDefinitionMainBuyingPrice))
                {
                    await fnGosterSebestoimost(enHarytGymmatlygy.EsasyGirisBahaGora);
                }
                else if (gzl.TekSonuc_Yen == Dil.klYazi.ToYazi(enYazilar.goodsInMoney_by_skuDefinitionMainSalePrice))
                {
                    await fnGosterSebestoimost(enHarytGymmatlygy.EsasyCykysBahaGora);
                }
            });
        }
        /// <summary>
        /// Validations run in order, and each shows its error and returns: empty composition, a
        /// repeated component, a quantity of 0 or less, the record containing itself, and a
        /// component missing from Kesh.
        /// </summary>
        public async Task fnGosterSebestoimost(enHarytGymmatlygy tipFiyat)
        {
            var _bu = this.gecerliObje;
            if (_bu == null || _bu.lst_Duzumi.isYokElemanBunda())
            {
                await _IslemSonucu.fnCiktiHata(enYazilar.UI_Frm_Urun_sebestoimostBoshDuzumdeHasaplapBolmayar).isHaltProcessingNeeded();
                return;
            }

            // Example: keys A, B, A give 3 entries against 2 distinct keys, so this is rejected.
            if (_bu.lst_Duzumi.Count != _bu.lst_Duzumi.Select(bir => bir.Key).Distinct().Count())
            {
                await _IslemSonucu.fnCiktiHata(enYazilar.UI_Frm_Urun_duzumde1haryt1gezekBolupBilyar).isHaltProcessingNeeded();
                return;
            }
            if (_bu.lst_Duzumi.Any(bir => bir.Value <= 0))
            {
                await _IslemSonucu.fnCiktiHata(enYazilar.UI_Frm_Urun_duzumdeHarytSany0danUlyBolmaly).isHaltProcessingNeeded();
                return;
            }
            // The self-reference check applies only to a record already in Kesh; an unsaved
            // record's Id is not compared.
            if (Kesh.Get.IsVar<Urun>(_bu.Id) && _bu.lst_Duzumi.Any(bir => bir.Key == _bu.Id))
            {
                await _IslemSonucu.fnCiktiHata(enYazilar.UI_Frm_Urun_duzumdeHarydynOziBolmalyDal).isHaltProcessingNeeded();
                return;
            }
            if (_bu.lst_Duzumi.Any(bir => Kesh.Get.IsYok<Urun>(bir.Key)))
            {
                await _IslemSonucu.fnCiktiHata(enYazilar.UI_Frm_Urun_duzumdeYokHarytlarBar).isHaltProcessingNeeded();
                return;
            }

            decimal _netije;
            _netije = default;

            var hs = new HashSet<string>(_bu.lst_Duzumi.Select(bir => bir.Key));
            // These copies are used only for the price checks below. The sums read each component
            // again through Kesh.Get.Tek.
            var _buDuzumdekiUruns = Kesh.Core.ver_LST_yi<Urun>().Where(bir => hs.Contains(bir.Id))
                .ToList().DerinKopyaJson_PagedListMethod(300);
            if (tipFiyat == enHarytGymmatlygy.EsasyCykysBahaGora)
            {
                if (_buDuzumdekiUruns.Any(tek => tek.temelSatisFiyati <= 0))
                {
                    await _IslemSonucu.fnCiktiHata(enYazilar.UI_Frm_Urun_sebestoimostUcinSatysBahaYok).isHaltProcessingNeeded();
                    return;
                }

                // Example: component X with price 2 and quantity 3, plus Y with price 5 and
                // quantity 1, gives 2*3 + 5*1 = 11.
                _netije = _bu.lst_Duzumi.Sum(bir => Kesh.Get.Tek<Urun>(bir.Key).slujFytStsTemelAnaDovuzde * bir.Value);
            }
            else
            {
                if (_buDuzumdekiUruns.Any(tek => tek.temelAlisFiyati <= 0))
                {
                    await _IslemSonucu.fnCiktiHata(enYazilar.UI_Frm_Urun_sebestoimostUcinAlisBahaYok).isHaltProcessingNeeded();
                    return;
                }

                _netije = _bu.lst_Duzumi.Sum(bir => Kesh.Get.Tek<Urun>(bir.Key).slujFytAlsTemelAnaDovuzde * bir.Value);
            }

            // The message reads as 1 [name] = total, so the result is the price of one unit of the
            // composed record.
            var _mesaj = Dil.klYazi.ToYazi(enYazilar.UI_Frm_Urun_sebestoimost_ozBahasy) + OrtElz.NEWLINE_DOUBLE +
                    Dil.klYazi.Anx_SPC((1).ToString()) + OrtElz.inSqBrackets(_bu.Adi.SafeString()) + OrtElz.EQUAL + YrdStrFormat.ParayiFormatla(_netije);

            await OrtElz.OnZalsafenPlatform.MsgBox_Basit(_mesaj);
        }

        public async Task fnYeniEkOlcu()
        {
            // Returns once there are 11 or more entries, and each call adds at most one, so the
            // list tops out at 11.
            if (gecerliObje.lst_EkOlculer.Count() >= 11)
                return;

            await OrtElz.NetijeyleDo(Islemler.Helper_Arama.fnBasitAramaYap(neAraniyor.OlcuBirimi),
                (ntj) =>
                {
                    this.gecerliObje.lst_EkOlculer.Add(new EkOlcu { olcuId = ntj.TekSonuc_Yen });
                });
        }

        public async Task fnYeniDuzumEkle()
        {
            // Multi-select search. Each chosen id not already in lst_Duzumi is added with quantity
            // 0, which must be changed later because fnGosterSebestoimost rejects quantities of 0
            // or less.
            await OrtElz.NetijeyleDo(Islemler.Helper_Arama.fnBasitAramaYap(neAraniyor.Urun, true),
                (ntj) =>
                {
                    ntj.GenelSonucListesi.ForEach(tekId =>
                    {
                        var _adiGetirAly = this.gecerliObje.lst_Duzumi.FirstOrDefault(dzm => dzm.Key == tekId);
                        if (_adiGetirAly == null)
                        {
                            var _ach = new Ikili<string, decimal>(tekId, 0);
                            this.gecerliObje.lst_Duzumi.Add(_ach);
                        }
                    });
                });
        }

        /// <summary>
        /// Shared by the sales and purchase views. It stops on a halting result, takes the
        /// List&lt;vwHarytHereketi&gt; from the result's tag, and shows mesajHareketBulunmadi when
        /// that list is empty. Otherwise it offers a pick list of quantity, [date], invoice code
        /// and [Depo name].
        /// </summary>
        static async Task fnGosterGirisleriSatislari(_IslemSonucu barlag, string mesajHareketBulunmadi)
        {
            if (await barlag.isHaltProcessingNeeded())
                return;

            var _lstHrk = barlag.fnGetTag<List<vwHarytHereketi>>();
            if (_lstHrk.isYokElemanBunda())
            {
                await _IslemSonucu.fnCiktiHata(mesajHareketBulunmadi).isHaltProcessingNeeded();
                return;

            }

            var _secilen = await Helper_Arama.fnBasitArama_ValsGeneric(_lstHrk, tek =>
                 Dil.klYazi.Anx_SPC(EkObjeler._UrunSayisi.fnFormatla_Normal(tek)) +
                 Dil.klYazi.Anx_SPC(OrtElz.inSqBrackets(tek.FaturaTarihi.FormatlaTarihi())) +
                 Dil.klYazi.Anx_SPC(tek.FaturaKoduTxt) +
                 OrtElz.inSqBrackets(Kesh.Get._iSlujAdi<Depo>(tek.depoDAN))
            );

            // With nothing picked, no Fatura is opened; a pick opens the Fatura by FaturaId.
            _secilen.DoIfNotNull(async (gelen) =>
            {
                await _HyperlinkTiklandi.JenerikTiklama(typeof(Fatura), gelen.FaturaId);
            });

            return;
        }
        /// <summary>
        /// The permission check comes before any loading. transform passes straight to
        /// fnYukleMalAkislari and may be null.
        /// </summary>
        public static async Task fnTiklandiGosterSatislari(string _buId,
            clsWhichProductFlows transform = null)
        {
            if (!OrtElz.terminalCur.izinler_Genel.izin_Gorebilir_UrunSatislariniKartta)
            {
                await _IslemSonucu.fnCiktiHata(enYazilar.UI_Frm_Urun_satyslaryGormageRugsadynyzYok)
                    .isHaltProcessingNeeded();
                return;
            }

            await fnGosterGirisleriSatislari(
                    await YerliDb.GetBy.fnYukleMalAkislari(_buId, transform),
                    Dil.klYazi.ToYazi(enYazilar.UI_Frm_Urun_satysTapylmady));
        }
        /// <summary>
        /// The result is built step by step: a special failure for an id missing from Kesh, then
        /// the permission check, then loading the last purchase flows, each step only while the
        /// result is still a success. Every path ends in fnGosterGirisleriSatislari, which stops
        /// early on a halting result.
        /// </summary>
        public static async Task fnTiklandiGosterPrihodlary(string _buId)
        {
            _buId = _buId.SafeString();

            var _tmptmpne = _IslemSonucu.verOlumluCevap();
            if (Kesh.Get.IsYok<Urun>(_buId))
            {
                _tmptmpne = _IslemSonucu.fnCiktiHata_OzelDurumDevamEdilmesin();
            }

            if (_tmptmpne.IsSuccess && !OrtElz.terminalCur.izinler_Genel.izin_Gorebilir_UrunGirisleriniKartta)
            {
                _tmptmpne = _IslemSonucu.fnCiktiHata(enYazilar.UI_Frm_Urun_pirhodlaryGormageRugsadynyzYok);
            }

            if (_tmptmpne.IsSuccess)
            {
                _tmptmpne = await YerliDb.GetBy.fnYukleMalAkislari(_buId,
                new clsWhichProductFlows { FlowType = enWhichProductFlow.Purchase_Last.Degeri() });
            }

            await fnGosterGirisleriSatislari(_tmptmpne, Dil.klYazi.ToYazi(enYazilar.UI_Frm_Urun_prihodTapylmady));
        }
    }
}
