/*
 * Opens search pickers for a chosen neAraniyor kind and returns what the user picked.
 * fnBasitAramaYap is the central path: it reads the kind's BazDbInfo descriptor, may refresh the
 * cache, may turn a descriptor-supplied value list into an arbitraryIkili search, and chains
 * parameter modifiers. It then shows a context-menu popup when there are few candidate ids, and
 * opens a wndArama dialog otherwise. The list helpers send arbitrary objects or strings through
 * that same path: each item is keyed by its index as a string, and the chosen key is mapped back
 * to the item.
 */
using Is3.VMler;
using Is3.Tipler;
using Obnero;
using Obnero.Ortak;
using static Obnero.Helper_AnaMenu;
using Is3.Dil;
using static Obnero.Ortak.OrtElz;
using Flurl;

namespace Is3.Islemler
{
    public static class Helper_Arama
    {
        /// <summary>
        /// Returns false whatever the argument is.
        /// </summary>
        public static bool isSearchQryFromServer(neAraniyor aranan) { return false; }

        /// <summary>
        /// Does nothing unless the descriptor asks for a refresh. If it does, the cache refresh is
        /// skipped while a search window is already open, but the after-refresh callback still runs
        /// in both cases.
        /// </summary>
        private static async Task fnTryCacheRefresh(BazDbInfo.neAraniyorDesc desc)
        {
            if (desc.doRefreshCacheBeforeArama)
            {
                if (!await OnZalsafenPlatform.fnHasOpenWndArama())
                    await Kesh.doRefreshCache(true, null);

                desc.fn_afterCacheRefresh_beforeShowSearchWindow?.Invoke();
            }
        }

        /// <summary>
        /// Runs the generic picker with the strings themselves as titles. A picked string is
        /// wrapped as a single-item tekSecildi result, and cancelling or passing an empty list
        /// gives null.
        /// </summary>
        public static async Task<I_Bulunanlar?> fnBasitArama_ValsString(List<string> kaynak, object? calling_window = null, object? calling_control = null)
        {
            string? tekSonuc  = await fnBasitArama_ValsGeneric(kaynak);
            if (tekSonuc == null) return null;

            return new Bulunanlar<AraPar_JenerikFromIkiliList>{ sonucTipi = enAramaSonucu.tekSecildi, lstSonuc = tekSonuc.fnTekObjeListeHalinde() };
        }

        public static async Task<T?> fnBasitArama_ValsGeneric<T>(IEnumerable<T> liste, Func<T, string>? titleGetter = null, object? calling_window = null, object? calling_control = null) where T : class
        {

            if (liste.isYokElemanBunda()) return null;

            // With no title getter, each item's ToString becomes its row text.
            if(titleGetter == null) { titleGetter = bir => bir.ToString()!; }

            // Each row's key is the item's position. For example, [a, b, c] becomes ("0","a"),
            // ("1","b"), ("2","c").
            var jogap2 = await _fnBasitAramaFromIkiliList_Inner(liste.Select((ozi, ind) 
                => new Ikili<string, string>(ind.ToString(), titleGetter.Invoke(ozi)) ).ToList(),
                calling_window, calling_control);

            if (jogap2 == null) return null;

            // Picking "b" returns key "1", which parses to 1, and ElementAt(1) returns b. liste is
            // enumerated again here, so it must yield the same items in the same order both times.
            int iP2 = int.Parse(jogap2.TekSonuc_Yen);

            return liste.ElementAt(iP2);
        }

        /// <summary>
        /// Injects the given pairs as lstPossibleVals of an arbitraryIkili search through the
        /// parameter modifier.
        /// </summary>
        private static async Task<I_Bulunanlar?> _fnBasitAramaFromIkiliList_Inner(List<Ikili<string,string>> kaynak, object? calling_window =null, object? calling_control = null)
        {
            if (kaynak.isYokElemanBunda()) return null;
            return await fnBasitAramaYap(neAraniyor.arbitraryIkili, fnModifyParams: (par) =>
            {
                if (kaynak.isYokElemanBunda()) kaynak = new List<Ikili<string, string>>();
                par.fnConvertTo<AraPar_JenerikFromIkiliList>().lstPossibleVals = kaynak;
            }, calling_window: calling_window, calling_control: calling_control);
        }

        public static async Task fnSonkyWakalar(object? calling_window = null, object? calling_control = null)
        {
            await fnBasitArama_ValsString(HataBelirsiz.mesajlar, calling_window, calling_control);
        }

        public static async Task<I_Bulunanlar?> fnBasitAramaYap(this neAraniyor gozlenyanZat, bool cokluAramaYapilsin = false, I_Bulunanlar? eskiAramaSonucu = null,
            Action<object>? fnModifyParams = null, Action<vmArama>? fnModifySecenekleri = null, object? calling_window = null, object? calling_control = null, Func<string, object?>? fnGetterForTag = null,
            bool? isSmartphoneMode = null, Action<vmArama>? onCustomOk = null, Action<vmArama>? onExtrasClick = null)
        {
            // The descriptor is fetched twice because desc may be swapped for the arbitraryIkili
            // one below. original_desc keeps the caller's kind for the click-handler check and for
            // the dialog.
            var desc = BazDbInfo.verDescNeAraniyor(gozlenyanZat);
            var original_desc = BazDbInfo.verDescNeAraniyor(gozlenyanZat);

            await fnTryCacheRefresh(desc);

            // With no caller modifier and a descriptor value list, the search becomes
            // arbitraryIkili. The list is fetched once, here, and injected into the parameters.
            if (fnModifyParams == null && desc.fn_getAllPossibleValues != null)
            {
                gozlenyanZat = neAraniyor.arbitraryIkili;
                var liste = desc.fn_getAllPossibleValues();
                fnModifyParams = (par) =>
                {
                    par.fnConvertTo<AraPar_JenerikFromIkiliList>().lstPossibleVals = liste;
                };
                desc = BazDbInfo.verDescNeAraniyor(gozlenyanZat);
            }

            // Wraps the modifier so that kind-specific defaults apply after the caller's changes.
            fnModifyParams = _preProprocessAramayi(gozlenyanZat, cokluAramaYapilsin, eskiAramaSonucu, fnModifyParams);

            // The popup path needs all of these: no custom window click handler on the original
            // descriptor, a descriptor that allows list selection or a constant row count, and
            // single selection.
            if (original_desc.fn_wndAramaClick == null && (desc.IsSelectFromListCanBeUsed || desc.IsAlwaysConstantRowCount) && !cokluAramaYapilsin)
            {
                // Builds the default parameters and applies the modifiers, so the ids reflect the
                // same filters the dialog would use.
                var all_params = desc.fn_default_params_for_search();
                fnModifyParams?.Invoke(all_params);
                var iesi = desc.fn_arama_idlerFromAraPar(all_params).ToList();
                // With 11 or fewer ids, a context menu replaces the dialog. With 12 or more,
                // control falls through to wndArama.
                if (iesi.Count <= 11)
                {
                    var jsNetije = new List<ItemTek>();
                    Bulunanlar<string>? jogap = null;

                    foreach (var iP1 in iesi)
                    {
                        // The row title comes from the id, and a parameter-aware title getter
                        // replaces it when the descriptor has one.
                        var hat = desc.fn_arama_adi_from_id(iP1);
                        if (desc.fn_arama_adi_from_id_WithSearchParams != null)
                            hat = desc.fn_arama_adi_from_id_WithSearchParams.Invoke(iP1, all_params);

                        var itNewTek = new ItemTek { hat = hat, Tag = iP1 };
                        // Clicking a row stores its id, as a string, as the single result. If no
                        // row is clicked, jogap stays null and null is returned.
                        itNewTek.OnClick = grk =>
                        {
                            jogap = new Bulunanlar<string>
                            {
                                sonucTipi = enAramaSonucu.tekSecildi,
                                lstSonuc = grk.Tag.ToString().fnTekObjeListeHalinde()
                            };
                        };
                        jsNetije.Add(itNewTek);
                    }

                    await Helper_AnaMenu.fnPopup_ContextMenu(jsNetije);

                    await vmBase._fnAzajykGarash(20);

                    return jogap;
                }
            }

            // The dialog gets the original descriptor. The modifiers are applied before uz_Gozle
            // runs the search in single or multiple mode.
            var dlg = new wndArama(gozlenyanZat, eskiAramaSonucu, fnGetterForTag, isSmartphoneMode, onCustomOk, onExtrasClick, original_desc);
            var rNetije = await dlg
                .uz_ModifyParamsSinType(fnModifyParams)
                .uz_ModifySecenekleri(fnModifySecenekleri)
                .uz_Gozle(cokluAramaYapilsin);
            OrtElz.fnGcCollect();
            return rNetije;
        }

        /// <summary>
        /// Refreshes the cache when the kind's descriptor asks for it, shows _wndSayla over the
        /// current items, and returns its NETIJE after the dialog closes.
        /// </summary>
        public static async Task<List<string>?> fnWndSaylaBasitArama(this neAraniyor gozlenyanZat, IEnumerable<object> simdikiListe, object? calling_window = null, object? calling_control = null)
        {
            await fnTryCacheRefresh(BazDbInfo.verDescNeAraniyor(gozlenyanZat));
            var dlg = new _wndSayla(simdikiListe, gozlenyanZat);
            await dlg.ShowDialog();
            return dlg.NETIJE;
        }

        private static Action<object>? _preProprocessAramayi(this neAraniyor gozlenyanZat, bool cokluAramaYapilsin = false, I_Bulunanlar? eskiAramaSonucu = null,
            Action<object>? fnModifyParams = null)
        {
            // Applies only to Musteri searches that have no previous result, after a successful
            // login, when the terminal permission is set. The caller's modifier runs first, so
            // agentTipiLong is overwritten with IsciMusteriBeraber whatever the caller set.
            if (gozlenyanZat == neAraniyor.Musteri && OrtElz.wasLoggedInSuccessfully && OrtElz.terminalCur.izinler_Genel.izin_baska_mustAramaOlsunMustVeIsciByDefault && eskiAramaSonucu == null)
            {
                var gelenModify = fnModifyParams;
                fnModifyParams = (objPar) =>
                {
                    gelenModify?.Invoke(objPar);
                    objPar.fnConvertTo<AraPar_KAgent>().agentTipiLong = YrdStrFormat.Degeri(enAgentTipi.IsciMusteriBeraber);
                };
            }

            return fnModifyParams;
        }

        /// <summary>
        /// Fixed groupings of search kinds and app parts, exposed as read-only properties over
        /// mutable lists.
        /// </summary>
        public static List<neAraniyor> lst_types_transactions { get; } = new List<neAraniyor> { neAraniyor.Kasa, neAraniyor.Fatura, neAraniyor.Fatura_Topar };
        public static List<neAraniyor> lst_types_draft { get; } = new List<neAraniyor> { neAraniyor.Fatura_BekleyenFatura, neAraniyor.Fatura_Garalama, neAraniyor.Kasa_BekleyenKasa, neAraniyor.Kasa_Garalama };
        public static List<enAppPart> lst_types_serverqry { get; } = new List<enAppPart> { enAppPart.Faktura_Dokunmatik, enAppPart.Faktura_Normal, 
            enAppPart.Faktura_Smartphone, enAppPart.Faktura_PutevoyList, enAppPart.KassaHereketi_Normal, enAppPart.KassaHereketi_Topar };
    }
}
