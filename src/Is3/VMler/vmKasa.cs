using AvaCommon;
using Evletec;
using FlexCel.Report;
using Is3.Desc;
using Is3.Dil;
using Is3.Islemler;
using Is3.Islemler.Raporlar;
using Is3.POS;
using Is3.Tipler;
using Obnero.Ortak;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using static LorvoZo.Cmds;

namespace Is3.VMler
{
    /// <summary>
    /// View model of one cash transaction (receipt, payment, transfer). Saving wraps each
    /// transaction in its own envelope, like the invoice screen does for an invoice.
    /// </summary>
    public class vmKasa : vmBase
    {
        private KassaHerekedi _gecerliObje;

        public KassaHerekedi gecerliObje
        {
            get => _gecerliObje;
            set
            {
                _gecerliObje = value;
                OnPropertyChanged(nameof(gecerliObje));
                // CurrentItem has no field of its own, so both names are raised on every change.
                OnPropertyChanged(nameof(CurrentItem));
            }
        }

        /// <summary>
        /// The name the code-built layout binds to.
        /// </summary>
        public KassaHerekedi CurrentItem => gecerliObje;

        public bool IsEditable => isEditMode;

        public vmKasa()
        {
            // A new view model starts on a fresh transaction.
            fnTemizle();
        }

        public override async Task _IsPreviewModeDegisti()
        {
            // IsEditable reads isEditMode, so its bindings are refreshed whenever preview mode
            // changes.
            OnPropertyChanged(nameof(IsEditable));
        }

        void fnTemizle()
        {
            gecerliObje = Isl_KasaIslemi._fnYeniIslem();
        }

        public void Tiklandi_TarihShimdi()
        {
            gecerliObje.Tarihi = DateTime.Now;
        }

        /// <summary>
        /// Saves every transaction in its own envelope. Those that fail carry their error in
        /// ylnBellik and come back as the failed result's tag.
        /// </summary>
        public static async Task<_IslemSonucu> fnEkle_Inner(enAppPart command_origin, IEnumerable<KassaHerekedi> lstKasalar, Terminal ulanyjy, List<string> hints = null)
        {
            if (hints == null)
            {
                hints = new();
            }

            List<KassaHerekedi> lst_notOk = new List<KassaHerekedi>();
            _IslemSonucu barlag = _IslemSonucu.verOlumluCevap();

            // Only one batch at a time holds Isl_Zrf._semaphore. The finally releases it even when
            // an add throws, and the follow-up steps below run after the release.
            await Isl_Zrf._semaphore.WaitAsync();
            try
            {
                // ToList enumerates the input once, before any envelope is built.
                foreach (var bir in lstKasalar.ToList())
                {
                    y_Zarf zrf = clsPreCheckZarf.fnConstructEnvelope(bir);
                    _IslemSonucu tekNetije = await Isl_Zrf.Ekle(command_origin, zrf, ulanyjy, hints);
                    HataBelirsiz.DmlResultOf_Ekle(bir, tekNetije);
                    if (tekNetije.IsFailure)
                    {
                        bir.ylnBellik = tekNetije.fnVerHataMesajini();
                        lst_notOk.Add(bir);
                        // barlag keeps only the last failure. Its message becomes the returned
                        // error, while every failed transaction goes in the tag.
                        barlag = tekNetije;
                    }
                }
            }
            finally { Isl_Zrf._semaphore.Release(); }

            // These run whether or not any transaction failed.
            await _fnAzajykGarash_ForZarf();
            await Kesh.doRefreshCache();

            if (lst_notOk.isVarElemanBunda())
            {
                return _IslemSonucu.fnCiktiHata(barlag.fnVerHataMesajini()).fnSetTag(lst_notOk);
            }
            return barlag;
        }

        async Task fnEkle()
        {
            if (isPreviewMode) return;

            // A second add within 2 seconds is taken for a double click.
            if (!OrtElz.isGectiSaniyeler(neAraniyor.Kasa, enDbIslemi.Ekle, 2)) return;

            // If the cache refresh or the session check fails, nothing is checked or saved.
            var barlag = await Kesh.doRefreshCache(true);
            if (await barlag.isHaltProcessingNeeded()) return;

            barlag = await clSessionControl.fnSessionCheck();
            if (await barlag.isHaltProcessingNeeded()) return;

            // With this terminal permission, the date on screen is overwritten by the last server
            // time read.
            if (OrtElz.terminalCur.izinler_Kasa.oto_TarihOtomatik) gecerliObje.Tarihi = Kesh.LastServerTimeRead;

            // It is toEkle, not gecerliObje, that is checked and saved. The screen is cleared only
            // on success, so after a failure the transaction stays there for correction.
            var toEkle = HelperJson.DerinKopyaJson(gecerliObje);

            barlag = Isl_Zrf.fnKasa_EkleOncesiKontrol(toEkle, true);
            if (await barlag.isHaltProcessingNeeded(true)) return;

            if (OrtElz.terminalCur.izinler_Kasa.baska_kasaIslemiEkledenOnceTasdikIstenilsin)
            {
                if (!await OrtElz.OnZalsafenPlatform.MsgBox_WasYesClicked(klYazi.ToYazi(enYazilar.UI_Frm_Kasa_BuIslemEklensinmiSorusu)))
                    return;
            }

            await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Start();
            barlag = await fnEkle_Inner(enAppPart.KassaHereketi_Normal, toEkle.fnTekObjeListeHalinde(), OrtElz.terminalCur);
            await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Stop();

            if (!await barlag.isHaltProcessingNeeded(true))
            {
                await OrtElz.AfterEkdFatKasa_UpdateVmKagent();
                fnTemizle();
            }
        }

        public override async Task onIdSecilince(string _id)
        {
            KassaHerekedi bu = await YerliDb.GetBy.Id_Zarfdan_Kasayi(_id);
            if (bu != null)
            {
                await onObjeSecilince(bu);
            }
        }

        public override async Task onObjeSecilince(_TemelObje_02_Id obj)
        {
            // Any other object type is ignored.
            if (!(obj is KassaHerekedi bu)) { return; }
            gecerliObje = bu;
        }

        /// <summary>
        /// Puts a draft or tucked-away cash transaction on the screen as a new one.
        /// </summary>
        public async Task fnGaralamaFaktura_Yansit_ById(string garalamaId, bool isSilmedenVerilsin = false)
        {
            await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Start();
            KassaHerekedi bu = await Isl_Garalama.verFromId<KassaHerekedi>(garalamaId, isSilmedenVerilsin);
            await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Stop();
            // A failed read reports through HataBelirsiz and leaves the screen unchanged.
            if (bu == null)
            {
                HataBelirsiz.fnMesajEkle(klYazi.dbDenOkunamadi(neAraniyor.Kasa));
                return;
            }
            gecerliObje = bu;
        }

        async Task fnGaralamaKasa_Upload(enAppPart command_origin, enTipGaralamanyn tipGaralama)
        {
            if (isPreviewMode) return;
            // Nothing is uploaded in draft app mode or in preview.
            if (OrtElz.IsAppMode_Draft) return;

            string terminalId = OrtElz.terminalCur.Id;
            // Only Kassa_Garalama asks for a destination terminal, and other kinds go to the
            // current one. A cancelled terminal search uploads nothing.
            if (tipGaralama == enTipGaralamanyn.Kassa_Garalama)
            {
                I_Bulunanlar bulunan = await Helper_Arama.fnBasitAramaYap(neAraniyor.Terminal);
                if (bulunan == null) return;
                terminalId = bulunan.TekSonuc_Yen;
            }

            var sonuc = await Ekle_GaralamaKassa(HelperJson.DerinKopyaJson(gecerliObje), tipGaralama, terminalId, command_origin);
            // The tag is the GaralamaFaktura set by Ekle_GaralamaKassa. When its pre-check fails
            // no tag is set, and the cast gives null.
            HataBelirsiz.DmlResultOf_Ekle(sonuc.Tag as GaralamaFaktura, sonuc);
            if (!await sonuc.isHaltProcessingNeeded(true))
            {
                fnTemizle();
            }
        }

        async Task fnGaralamaKasa_Gozle(neAraniyor neGaralama)
        {
            if (isPreviewMode) return;
            await OrtElz.NetijeyleDo(Helper_Arama.fnBasitAramaYap(neGaralama), async gzl =>
            {
                await fnGaralamaFaktura_Yansit_ById(gzl.TekSonuc_Yen);
            });
        }

        /// <summary>
        /// Stores a cash transaction as a draft (or tucked away) for the given terminal.
        /// </summary>
        public static async Task<_IslemSonucu> Ekle_GaralamaKassa(KassaHerekedi yen, enTipGaralamanyn tipGaralama, string destinationTerminal, enAppPart command_origin)
        {
            // This is the same pre-check as a normal add, but with false. A failure returns before
            // anything is stored.
            _IslemSonucu isSonuc = Isl_Zrf.fnKasa_EkleOncesiKontrol(yen, false);
            if (isSonuc.IsFailure) return isSonuc;

            GaralamaFaktura gf = new GaralamaFaktura()
            {
                tipGaralamanyn = tipGaralama.Degeri(),
                KabulEdici = destinationTerminal,
                fakturaJson = HelperJson.Serialize(yen, true),
            };
            var pra = await Isl_Ortak.Ekle(command_origin, gf, true, null);
            return pra.fnSetTag(gf);
        }

        public static async Task<string> fnGozleSubType(long tipAnaKasanin)
        {
            string jogap = null;
            // With no subtypes, an error box is shown and null is returned. A cancelled pick also
            // leaves null.
            List<string> lstSubtypes = Helper_Sqlite.Query_KassaSubtypes(tipAnaKasanin);
            if (lstSubtypes.isVarElemanBunda())
            {
                await OrtElz.NetijeyleDo(Helper_Arama.fnBasitArama_ValsString(lstSubtypes, null, null), (gzl) =>
                {
                    jogap = gzl.TekSonuc_Yen.SafeString();
                });
            }
            else
            {
                await OrtElz.OnZalsafenPlatform.MsgBox_Hata(enYazilar.search_common_nothingWasFound, null);
            }
            return jogap;
        }

        /// <summary>
        /// Ties the transaction to an invoice of its customer that has a date to close by, so it
        /// counts as that invoice's payment.
        /// </summary>
        public static async Task<_IslemSonucu> fnGozleFaktura_FakturaTolegiUcin(KassaHerekedi kasa)
        {
            I_Bulunanlar bulunan = await Helper_Arama.fnBasitAramaYap(neAraniyor.Fatura, false, fnModifyParams: (objPar) =>
            {
                var par = objPar as AraPar_Fatura;
                par.sadeceKapatilacakTarihiBelirtilenler = true;
                // The search is limited to that customer's invoices only when the transaction has
                // a customer.
                if (!OrtElz._isSlujOrNoId(kasa.id_must1)) par.lstMusteri_DEN = kasa.id_must1.fnTekObjeListeHalinde();
            });
            if (bulunan == null) return _IslemSonucu.fnCiktiHata_OzelDurumDevamEdilmesin();

            Fatura fat = await Isl_Fatura._fnDbdenYukle(bulunan.TekSonuc_Yen);
            if (fat == null) return _IslemSonucu.fnCiktiHata(klYazi.dbDenOkunamadi(neAraniyor.Fatura));

            // The invoice's specialCode goes into both fields, not its Id.
            // fnDeleteFaktura_FakturaTolegiUcin clears the same three fields.
            kasa.sluj_IdHangiFaturayaAit = fat.specialCode.SafeString();
            kasa.zalsafenTag = kasa.sluj_IdHangiFaturayaAit;
            kasa.sluj_AitOlduguFaturaKoduTxt = fat.KoduTxt.SafeString();
            return _IslemSonucu.verOlumluCevap();
        }

        public static void fnDeleteFaktura_FakturaTolegiUcin(KassaHerekedi kasa)
        {
            kasa.sluj_IdHangiFaturayaAit = OrtElz.BOSH;
            kasa.zalsafenTag = OrtElz.BOSH;
            kasa.sluj_AitOlduguFaturaKoduTxt = OrtElz.BOSH;
        }

        /// <summary>
        /// Marks the loaded transaction's envelope invalid, as the invoice screen marks an invoice
        /// (vmFatura.fnEKD_YanlisOlarakIsaretle): the reason comes from its box or is asked for,
        /// and the user confirms. An invoice's own cash or part payment goes only with its invoice.
        /// </summary>
        async Task fnEKD_YanlisOlarakIsaretle(bool forceMarkAsInvalid)
        {
            if (OrtElz.IsAppMode_Draft || isPreviewMode) return;
            if (!OrtElz.isGectiSaniyeler(neAraniyor.Kasa, enDbIslemi.Degistir, 2)) return;

            var barlag = _IslemSonucu.verOlumluCevap();
            // A transaction without an envelope id cannot be marked. An invoice's cash or part
            // payment is refused here.
            if (OrtElz.isNoId(gecerliObje.sluj_babaZarfId)) barlag = _IslemSonucu.fnCiktiHata(klYazi.ilkBilenSaylan(neAraniyor.Kasa));
            else if (gecerliObje.sluj_isNakitYaParcaOdeme) barlag = _IslemSonucu.fnCiktiHata(PriroTo.clWritingTorrizo.ToYazi(enTorrizoWriting.ui_frm_cashTx_error_partialOrFullPaymentOfInvoiceCanNotBeMarkedAsInvoidIndependentlyOfIt, klYazi.CurrentLang));
            if (await barlag.isHaltProcessingNeeded(true)) return;

            // The reason is asked for only when the box is empty. A null answer cancels, and an
            // empty answer is caught by the check below.
            if (gecerliObje.ylnBellik.isBosh())
            {
                var txtCevabi = await OrtElz.OnZalsafenPlatform.fn_PromptInput(klYazi.ToYazi(enYazilar.common_qst_whyTransactionIsBeingMarkedAsInvalid));
                if (txtCevabi == null) return;
                gecerliObje.ylnBellik = txtCevabi.SafeString();
            }
            if (gecerliObje.ylnBellik.isBosh())
            {
                await _IslemSonucu.fnCiktiHata(enYazilar.common_error_provideReasonWhyTransactionIsBeingMarkedAsInvalid).isHaltProcessingNeeded(true);
                return;
            }
            if (!await OrtElz.OnZalsafenPlatform.MsgBox_WasYesClicked(klYazi.ToYazi(enYazilar.cashtx_pleaseConfirmMarkingAsInvalid))) return;

            await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Start();
            List<string> hints = [];
            // Only the forced command sends Tx_ForceMarkAsInvalid.
            if (forceMarkAsInvalid) hints.Add(Hint.Tx_ForceMarkAsInvalid);
            barlag = await Kesh.doRefreshCache(false);
            // The session is checked only when the refresh succeeded.
            if (barlag.IsSuccess) barlag = await clSessionControl.fnSessionCheck();
            if (await barlag.isHaltProcessingNeeded(false)) return;

            barlag = await Isl_Zrf.YanlisOlarakIsaretle(enAppPart.KassaHereketi_Normal, gecerliObje.sluj_babaZarfId, gecerliObje.ylnBellik, hints);
            HataBelirsiz.DmlResultOf_YanlisOlarakIsaretle(gecerliObje, barlag);
            // These follow the attempt whether it succeeded or not.
            await _fnAzajykGarash_ForZarf();
            await Kesh.doRefreshCache(false);
            if (!await barlag.isHaltProcessingNeeded(true))
            {
                // Loading again by id shows the transaction as it is now stored.
                await onIdSecilince(gecerliObje.Id);
                await OrtElz.AfterEkdFatKasa_UpdateVmKagent();
            }
        }

        /// <summary>
        /// Writes the saved transaction, read again from the database, to an .xlsx of the receipt
        /// template (Yollar.fnGetPath_Makbuz), with the values its printed receipt shows
        /// (myPosYrd.CekIcin_Makbuz), as the invoice screen fills its own template (vmFatura.fnExcele).
        /// </summary>
        async Task fnExcele()
        {
            if (OrtElz._isSlujOrNoId(gecerliObje.Id))
            {
                await _IslemSonucu.fnCiktiHata(enYazilar.rpr_Excele_KayitEdilecekBilgiYok).isHaltProcessingNeeded(true);
                return;
            }
            lantafenStorageItem dosya_adi = await Helper_Excel.VerDosyaAdini_SaveIcin_XLSX();
            if (dosya_adi == null) return;

            // The export uses the stored transaction, so edits on screen that are not yet saved
            // never reach the file.
            KassaHerekedi bu = await YerliDb.GetBy.Id_Zarfdan_Kasayi(gecerliObje.Id);
            if (bu == null)
            {
                HataBelirsiz.fnMesajEkle(klYazi.dbDenOkunamadi(neAraniyor.Kasa));
                return;
            }
            var mkbz = await myPosYrd.CekIcin_Makbuz.fnHesapla(bu);
            // A balance is written only where the receipt prints it: for a customer the type affects.
            string Durumu(EntityDescription kim, decimal? durum) => kim == null || kim.NasilEtkileniyor == enEtki.NoChange || durum == null ? OrtElz.BOSH : klYazi.toKAgDurumuYaziyla(durum.Value, bu.id_defter1);
            using FlexCelReport rpr = OrtRpr.verNewTemplate();
            rpr.SetValue("code", bu.FaturaKoduTxt.SafeString());
            rpr.SetValue("type", bu.sluj_tipi);
            rpr.SetValue("date", bu.Tarihi);
            rpr.SetValue("book", Kesh.From_To_Defter(bu));
            // Each customer cell is filled only when the receipt describes that side.
            rpr.SetValue("customer", mkbz.desc.musteriDen == null ? OrtElz.BOSH : SablonMustCekIcin.fnFormatla(bu.id_must1));
            rpr.SetValue("customer_2", mkbz.desc.musteriYe == null ? OrtElz.BOSH : SablonMustCekIcin.fnFormatla(bu.id_must2));
            rpr.SetValue("note", bu.Bellik.SafeString());
            // Both balances of the first customer depend on musteriDen. The second customer's
            // balance depends only on musteriYe.
            rpr.SetValue("oncekiDurumu", Durumu(mkbz.desc.musteriDen, mkbz.oncekiDurumu));
            rpr.SetValue("sum", UzantilarOrtak.ParayiTmParayaCevir(bu.Miktari, bu.id_defter1));
            rpr.SetValue("sonDurumu", Durumu(mkbz.desc.musteriDen, mkbz.sonDurumu));
            rpr.SetValue("sonDurumu_musteriYE", Durumu(mkbz.desc.musteriYe, mkbz.sonDurumu_musteriYE));
            rpr.SetValue("wagtyGecenToleg", mkbz.wagtyGecenToleg == null ? OrtElz.BOSH : UzantilarOrtak.ParayiTmParayaCevir(mkbz.wagtyGecenToleg.Value, bu.id_defter1));
            await OrtRpr.fnDosyayiKaydet(rpr, Yollar.fnVerSablonu(Yollar.fnGetPath_Makbuz()), await dosya_adi.OpenWriteAsync());
        }

        public override async Task I_KomutIslet_Islet(enKomutIslet hangiKomut)
        {
            switch (hangiKomut)
            {
                case enKomutIslet.EKD_Ekle: await fnEkle(); break;
                case enKomutIslet.EKD_YanlisOlaraIsaretle: await fnEKD_YanlisOlarakIsaretle(false); break;
                case enKomutIslet.EKD_YanlisOlaraIsaretleZorla: await fnEKD_YanlisOlarakIsaretle(true); break;
                case enKomutIslet.Baska_Temizle: fnTemizle(); break;
                case enKomutIslet.Baska_Print:
                    if (!Isl_Terminal.canPrintOrToExcel_kasa(isPreviewMode)) break;
                    // Printing uses gecerliObje as shown on screen, unlike the Excel export, which
                    // reads the database.
                    await Ayar_ReceiptPrinter.GonderReceiptPrintere(new YekePosPrinterIshi(_YrdPos.nfo_ReceiptPrinter, myPosYrd.fnKasa2strlst(await myPosYrd.CekIcin_Makbuz.fnHesapla(gecerliObje), _YrdPos.nfo_ReceiptPrinter)));
                    break;
                case enKomutIslet.Baska_ExceleExport: if (Isl_Terminal.canPrintOrToExcel_kasa(isPreviewMode)) await fnExcele(); break;
                case enKomutIslet.Baska_LoadAllTheHistoryOfTheDoc: YerliDb.Misc.loadAndShowAllTheHistory(gecerliObje.sluj_babaZarfId); break;
                case enKomutIslet.Fatura_BekleyenFatura_Upload: await fnGaralamaKasa_Upload(enAppPart.KassaHereketi_Normal, enTipGaralamanyn.Kassa_Bekleyen); break;
                case enKomutIslet.Fatura_BekleyenFatura_Download: await fnGaralamaKasa_Gozle(neAraniyor.Kasa_BekleyenKasa); break;
                case enKomutIslet.Fatura_GaralamaFatura_Upload: await fnGaralamaKasa_Upload(enAppPart.KassaHereketi_Normal, enTipGaralamanyn.Kassa_Garalama); break;
                case enKomutIslet.Fatura_GaralamaFatura_Download: await fnGaralamaKasa_Gozle(neAraniyor.Kasa_Garalama); break;
                // The generic search command searches cash transactions here.
                case enKomutIslet._Ara_Generic:
                case enKomutIslet.Ara_KasaIslemi:
                    await OrtElz.NetijeyleDo(Helper_Arama.fnBasitAramaYap(neAraniyor.Kasa), async gzl =>
                    {
                        await onIdSecilince(gzl.TekSonuc_Yen);
                    });
                    break;
                default: break;
            }
        }
    }
}
