/*
 * Handles the invoice editor's file and pending-invoice work: it exports the current invoice into
 * an Excel template, loads stored or file-based pending invoices into the editor, and sends the
 * edited invoice off as a pending invoice. The user commands share one pattern. They start the
 * busy window, refresh the cache, build an insert copy with clsCalcZarf.fnMake_invoiceForInsert
 * and pre-check it with clsPreCheckZarf.fnConstructEnvelope, then call the insert routine, and
 * call fnTemizle when the result does not halt processing. The state they share is gecerliObje.
 * Its setter moves the PropertyChanged handler and rebuilds lcv_FaturaUrunleri, so whole invoices
 * are swapped by assigning that property.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using FlexCel.Core;
using FlexCel.Report;
using FlexCel.XlsAdapter;
using Is3.Desc;
using Is3.Dil;
using Is3.ImportExport;
using Is3.Islemler;
using Is3.Islemler.Raporlar;
using Is3.POS;
using Is3.Tipler;
using Obnero.Ortak;
using static Is3.myPosYrd;
using AvaCommon;

namespace Is3.VMler
{
    public partial class vmFatura : vmBase
    {
        /// <summary>
        /// Builds the export in memory. It fills the report's data table with
        /// fnExcel_BilgileriTabloyaYaz, adds both customers' arbitrary properties as template
        /// values, opens the template chosen by invoice type and payment type, runs the report into
        /// it and returns the workbook bytes.
        /// </summary>
        private static byte[] fnExcele_Inner(CekIcin_Fatura fatCekIcin, long fatTipi, long odemeTipi)
        {
            using (FlexCelReport flexCelReport = OrtRpr.verNewTemplate())
            {
                System.Data.DataTable dt = fnExcel_BilgileriTabloyaYaz(flexCelReport, fatCekIcin);
                // Both customers start as new Kontragent objects, so every template variable still
                // gets a value when a customer cannot be read.
                Kontragent musteri1 = new Kontragent();
                Kontragent musteri2 = new Kontragent();
                // A customer is read only when the terminal does not forbid that id, the id is a
                // real one and the cache holds it.
                if (!OrtElz.terminalCur.sluj_isYasak(fatCekIcin.buFat.id_must1, neAraniyor.Musteri) && !OrtElz._isSlujOrNoId(fatCekIcin.buFat.id_must1) && Kesh.Get.IsVar<Kontragent>(fatCekIcin.buFat.id_must1))
                {
                    musteri1 = Kesh.Get.Kopyasi<Kontragent>(fatCekIcin.buFat.id_must1);
                }
                if (!OrtElz.terminalCur.sluj_isYasak(fatCekIcin.buFat.id_must2, neAraniyor.Musteri) && !OrtElz._isSlujOrNoId(fatCekIcin.buFat.id_must2) && Kesh.Get.IsVar<Kontragent>(fatCekIcin.buFat.id_must2))
                {
                    musteri2 = Kesh.Get.Kopyasi<Kontragent>(fatCekIcin.buFat.id_must2);
                }
                // The keys are made unique and sorted, so each template variable is set once, in a
                // stable order.
                List<string> anahtarlar = Kesh.Core.ver_DIC_ArbitraryProps<Kontragent>().Keys._fnMakeUniqueAndSort(true, false);
                if (anahtarlar.isVarElemanBunda())
                {
                    foreach (string anahtar in anahtarlar)
                    {
                        // Only keys made entirely of ASCII letters and digits become template
                        // variables. For example, a key "Tax1" becomes arbitraryClient_1 +
                        // ALTCIZGI + "Tax1" and the matching _2 name, while a key containing a
                        // space or a dash is skipped for both customers.
                        if (!anahtar.Any((char karakter) => !OrtElz.Alphabets.ascii_letters_and_digits.Contains(karakter)))
                        {
                            // A customer without the key gets OrtElz.BOSH.
                            flexCelReport.SetValue(DescInfoMust.arbitraryClient_1 + OrtElz.ALTCIZGI + anahtar, musteri1.sluj_dic_arbitraryProps.fnGetVal(anahtar, OrtElz.BOSH));
                            flexCelReport.SetValue(DescInfoMust.arbitraryClient_2 + OrtElz.ALTCIZGI + anahtar, musteri2.sluj_dic_arbitraryProps.fnGetVal(anahtar, OrtElz.BOSH));
                        }
                    }
                }
                // The data table is registered under OrtElz.Baska.tForTableName, and the
                // template's table ranges must use that name.
                flexCelReport.AddTable(OrtElz.Baska.tForTableName, dt);
                XlsFile xlsFile = new XlsFile();
                string path = Yollar.fnVerYolFaturaSablonu(fatTipi, odemeTipi);
                // The template path depends on the same invoice type and payment type that the
                // caller passes in.
                xlsFile.Open(Yollar.fnVerSablonu_MemoryStream(path));
                flexCelReport.Run(xlsFile);
                return Helper_Epp.GetAsByteArray(xlsFile);
            }
        }

        /// <summary>
        /// Exports the saved invoice to an .xlsx file. It asks for the target file first, then
        /// refreshes the cache, reloads the invoice from the database and recalculates it off the
        /// UI thread before building and writing the workbook.
        /// </summary>
        private async Task fnExcele()
        {
            Fatura buObje = null;
            CekIcin_Fatura fatCekIcin = null;
            // An invoice that has no real id has never been saved, so there is nothing to load and
            // the user only sees an error.
            if (OrtElz._isSlujOrNoId(gecerliObje.Id))
            {
                await _IslemSonucu.fnCiktiHata(enYazilar.rpr_Excele_KayitEdilecekBilgiYok).isHaltProcessingNeeded(inCaseUpdatesExists: true);
                return;
            }
            lantafenStorageItem dosya_adi = await Helper_Excel.VerDosyaAdini_SaveIcin_XLSX();
            // A null file item ends the command before the busy window is started.
            if (dosya_adi == null)
            {
                return;
            }
            await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Start();
            if (await (await Kesh.doRefreshCache()).isHaltProcessingNeeded(inCaseUpdatesExists: false))
            {
                return;
            }
            // The database load and calculation run on the thread pool. Their results come back
            // through the captured locals buObje and fatCekIcin.
            await Task.Run(async delegate
            {
                buObje = await Isl_Fatura._fnDbdenYukle(gecerliObje.Id);
                if (buObje != null)
                {
                    fatCekIcin = await CekIcin_Fatura.fnHesapla(buObje, true);
                }
            });
            // The busy window is stopped on both paths; on the cache-refresh halt above,
            // isHaltProcessingNeeded stops it.
            if (buObje == null)
            {
                HataBelirsiz.fnMesajEkle(klYazi.dbDenOkunamadi(enYazilar.UI_Frm_Fat_exceleExportEtmeliFakturany));
                await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Stop();
                return;
            }
            await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Stop();
            // Failures while building the workbook or writing the file are shown in a message box.
            // The busy window is already stopped by this point.
            try
            {
                byte[] icerik = fnExcele_Inner(fatCekIcin, buObje.Tipi, buObje.odemeTipi);
                OrtRpr.fnDosyayiKaydet(icerik, await dosya_adi.OpenWriteAsync());
            }
            catch (Exception ex)
            {
                await OrtElz.OnZalsafenPlatform.MsgBox_Hata(ex.Message);
            }
        }

        /// <summary>
        /// The busy window covers only the load. It is stopped before fnGaralamaFaktura_Yansit
        /// runs, so a null result is reported by that method.
        /// </summary>
        public async Task fnGaralamaFaktura_Yansit_ById(string garalamaId, bool isSilmedenVerilsin = false)
        {
            await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Start();
            Fatura bu = await Isl_Garalama.verFromId<Fatura>(garalamaId, isSilmedenVerilsin);
            await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Stop();
            fnGaralamaFaktura_Yansit(bu);
        }

        /// <summary>
        /// Puts a loaded invoice into the editor as a new document. It clears the id, takes the
        /// next automatic code and stamps the current time, so saving creates a new record rather
        /// than overwriting the source.
        /// </summary>
        public void fnGaralamaFaktura_Yansit(Fatura bu)
        {
            if (bu == null)
            {
                HataBelirsiz.fnMesajEkle(klYazi.dbDenOkunamadi(neAraniyor.Fatura));
                return;
            }
            bu.Id = OrtElz.CouchNoId;
            bu.KoduTxt = Isl_Fatura.OtoKoduTxt.fnGet_NextFaturaKoduOtomatikIcin();
            bu.Tarihi = DateTime.Now;
            // When the terminal is not permitted to use the invoice's account, the first permitted
            // account is used instead. This happens only if that account exists in the cache;
            // otherwise the original account stays.
            if (!OrtElz.terminalCur.ayrIzin_Hesap.isVarIzinBuna(bu.id_defter))
            {
                string hesapId = Terminal.sluj_izinVerilenIlk_Hesap;
                if (OrtElz.notNoId(hesapId) && Kesh.Get.IsVar<Hesap>(hesapId))
                {
                    bu.id_defter = hesapId;
                }
            }
            // Assigning through the property rewires the change handler and the line-item totals.
            gecerliObje = bu;
            ui_fnRebindInvoiceItems?.Invoke();
            // Prices are recalculated only when the setting for prices that follow price type and
            // customer is on.
            if (OrtElzNonStatic.Instance.FakturaUmumy_isFiyatTipeVeMusteriyeGoreDegissin)
            {
                fnFiyatlariDegistir();
            }
        }

        /// <summary>
        /// In full app mode it opens a search over stored pending invoices and loads the chosen
        /// one, unless the editor is in preview. In other modes it searches the locally kept
        /// invoices.
        /// </summary>
        public async Task fnGaralamaFaktura_Gozle()
        {
            if (OrtElz.IsAppMode_Full)
            {
                if (!base.isPreviewMode)
                {
                    await OrtElz.NetijeyleDo(Helper_Arama.fnBasitAramaYap(neAraniyor.Fatura_Garalama), async delegate(I_Bulunanlar gzl)
                    {
                        await fnGaralamaFaktura_Yansit_ById(gzl.TekSonuc_Yen);
                    });
                }
            }
            else
            {
                await vmFatura.LocalSlujFat.fnSearch(this, neAraniyor.localsluj_fat_yatdaky);
            }
        }

        /// <summary>
        /// Refreshes the cache, builds the insert copy and pre-checks it as an envelope. On success
        /// the returned result carries the insert copy in its tag, for fnLocalSlujFatYatdaSakla to
        /// read back with fnGetTag.
        /// </summary>
        private async Task<_IslemSonucu> fnLocalSlujFatCanItBeSend()
        {
            await Kesh.doRefreshCache();
            Fatura toEkle = clsCalcZarf.fnMake_invoiceForInsert(gecerliObje);
            _IslemSonucu sonuc = await clsPreCheckZarf.fnConstructEnvelope(toEkle.fnTekObjeListeHalinde(), false, true, new List<string>());
            if (sonuc.IsSuccess)
            {
                return sonuc.fnSetTag(toEkle);
            }
            return sonuc;
        }

        /// <summary>
        /// Stores the checked invoice in the local temporary database with kind yatdaky, and clears
        /// the editor only when the store result does not halt processing.
        /// </summary>
        public async Task<_IslemSonucu> fnLocalSlujFatYatdaSakla()
        {
            _IslemSonucu sonuc = await fnLocalSlujFatCanItBeSend();
            if (sonuc.IsFailure)
            {
                return sonuc;
            }
            await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Start();
            sonuc = await YerliDb.fnSluj_LocalTempFatura_Ekle(sonuc.fnGetTag<Fatura>(), enLocalFatKasaTipi.yatdaky);
            if (!await sonuc.isHaltProcessingNeeded(inCaseUpdatesExists: true))
            {
                fnTemizle();
            }
            return sonuc;
        }

        /// <summary>
        /// Sends the current invoice as a pending invoice to another terminal. In full mode it does
        /// this through the server insert. In connected mode it uses the local pending-invoice
        /// path. Offline it only reports that server changes are not allowed.
        /// </summary>
        public async Task fnGaralamaFaktura_Upload(enAppPart command_origin)
        {
            if (OrtElz.IsAppMode_Full)
            {
                if (base.isPreviewMode)
                {
                    return;
                }
                await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Start();
                await Kesh.doRefreshCache();
                Fatura toEkle = clsCalcZarf.fnMake_invoiceForInsert(gecerliObje);
                // The date is overwritten with now, so the pending invoice carries its send time
                // and not the time it was edited.
                toEkle.Tarihi = DateTime.Now;
                if (await (await clsPreCheckZarf.fnConstructEnvelope(toEkle.fnTekObjeListeHalinde(), false, true, new List<string>())).isHaltProcessingNeeded(inCaseUpdatesExists: true))
                {
                    return;
                }
                // When no destination terminal can be derived from the invoice, the user picks
                // one. Hyperlinks are turned off in that search window, and a cancelled search
                // ends the command.
                string terminalId = GaralamaShert.verDestinationTerminal(toEkle);
                if (OrtElz.isNoId(terminalId))
                {
                    Action<vmArama> act = delegate(vmArama pencere)
                    {
                        pencere.SECENEK_AllowHyperlink = false;
                    };
                    I_Bulunanlar bulunan = await Helper_Arama.fnBasitAramaYap(neAraniyor.Terminal, false, null, null, act);
                    if (bulunan == null)
                    {
                        return;
                    }
                    terminalId = bulunan.TekSonuc_Yen;
                }
                _IslemSonucu sonuc = await Isl_Fatura.Ekle_GaralamaFaktura(command_origin, toEkle, terminalId, yapPreEkleKontrolunu: true);
                // The result is reported against the GaralamaFaktura that the insert returns in
                // its tag.
                HataBelirsiz.DmlResultOf_Ekle(sonuc.Tag as GaralamaFaktura, sonuc);
                if (!await sonuc.isHaltProcessingNeeded(inCaseUpdatesExists: true))
                {
                    fnTemizle();
                }
            }
            else if (OrtElz.isAppRun_Connected)
            {
                // The pre-check is the same as in full mode. Only when it passes is a fresh insert
                // copy handed to LocalSlujFat.UgratGaralama.
                if (!await (await fnLocalSlujFatCanItBeSend()).isHaltProcessingNeeded(inCaseUpdatesExists: true))
                {
                    await vmFatura.LocalSlujFat.UgratGaralama(clsCalcZarf.fnMake_invoiceForInsert(gecerliObje), true, true);
                }
            }
            else
            {
                await _IslemSonucu.fnCiktiHata(enYazilar.common_error_noCrudOnServerInOfflineModeOfTheApp).isHaltProcessingNeeded(inCaseUpdatesExists: true);
            }
        }

        /// <summary>
        /// Loads a pending invoice into the editor from the database, a JSON file or an Excel file.
        /// In draft mode only the Excel and Json sources are accepted, and any other source returns
        /// at once.
        /// </summary>
        public async Task fnBekleyenFatura_Yansit(_enBekleyenFaturaMediaTipi typeOfMedia)
        {
            if (OrtElz.IsAppMode_Draft && typeOfMedia != _enBekleyenFaturaMediaTipi.Excel && typeOfMedia != _enBekleyenFaturaMediaTipi.Json)
            {
                return;
            }
            if (typeOfMedia == _enBekleyenFaturaMediaTipi._Database)
            {
                await OrtElz.NetijeyleDo(Helper_Arama.fnBasitAramaYap(neAraniyor.Fatura_BekleyenFatura), async delegate(I_Bulunanlar gzl)
                {
                    await fnGaralamaFaktura_Yansit_ById(gzl.TekSonuc_Yen);
                });
                return;
            }
            if (typeOfMedia == _enBekleyenFaturaMediaTipi.Json)
            {
                lantafenStorageItem dosya_adi = await Helper_Excel.VerDosyaAdini_OpenIcin_JSON();
                if (dosya_adi == null)
                {
                    return;
                }
                string icerikDosyanin = OrtElz.BOSH;
                await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Start();
                try
                {
                    icerikDosyanin = await Helper_File.fnReadAllText(dosya_adi);
                    // The busy window is stopped here on a successful read; on a failed one the
                    // error's isHaltProcessingNeeded stops it.
                    await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Stop();
                }
                catch (Exception ex)
                {
                    await _IslemSonucu.fnCiktiHata(ex).isHaltProcessingNeeded(inCaseUpdatesExists: true);
                }
                // Content still equal to OrtElz.BOSH means the read failed, so nothing is applied.
                if (!(icerikDosyanin == OrtElz.BOSH))
                {
                    // The JSON holds a GaralamaFaktura. It is converted to a Fatura and applied as
                    // a new document, with a new id, code and date.
                    GaralamaFaktura obje = HelperJson.Deserialize<GaralamaFaktura>(icerikDosyanin, true);
                    fnGaralamaFaktura_Yansit(Isl_Garalama.verFromGaralama<Fatura>(obje, true, true));
                }
            }
            else
            {
                if (typeOfMedia != _enBekleyenFaturaMediaTipi.Excel)
                {
                    return;
                }
                lantafenStorageItem dosya_adi2 = await Helper_Excel.VerDosyaAdini_OpenIcin();
                if (dosya_adi2 == null)
                {
                    return;
                }
                await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Start();
                List<BekleyenFatura_Excel._FaturaUrunuExcelden> veriListesi;
                _IslemSonucu araSonuc;
                try
                {
                    Stream stream_icerik = await dosya_adi2.OpenReadAsync();
                    // The import runs on the thread pool. On success the result's tag carries the
                    // parsed rows.
                    araSonuc = await Task.Run(() => BekleyenFatura_Excel.fnDoImport(stream_icerik));
                    if (await araSonuc.isHaltProcessingNeeded(inCaseUpdatesExists: true))
                    {
                        return;
                    }
                }
                catch (Exception ex2)
                {
                    await _IslemSonucu.fnCiktiHata(ex2).isHaltProcessingNeeded(inCaseUpdatesExists: true);
                    return;
                }
                veriListesi = araSonuc.fnGetTag<List<BekleyenFatura_Excel._FaturaUrunuExcelden>>();
                // The editor is cleared first, so the imported rows go into a blank invoice that
                // is set to a sale on credit payment.
                fnTemizle();
                gecerliObje.Tipi = YrdStrFormat.Degeri(enFatTipi.CIKAN_SATILAN);
                gecerliObje.odemeTipi = YrdStrFormat.Degeri(enFatTipi_Odemenin.Veresiye);
                // The depot, account and customer come from the first row only, and each is
                // applied only when it holds a real id.
                BekleyenFatura_Excel._FaturaUrunuExcelden faturaUrunuExcelden = veriListesi.First();
                if (OrtElz.notNoId(faturaUrunuExcelden.depo_id))
                {
                    gecerliObje.id_depo1 = faturaUrunuExcelden.depo_id;
                }
                if (OrtElz.notNoId(faturaUrunuExcelden.defter_id))
                {
                    gecerliObje.id_defter = faturaUrunuExcelden.defter_id;
                }
                if (OrtElz.notNoId(faturaUrunuExcelden.must_id))
                {
                    gecerliObje.id_must1 = faturaUrunuExcelden.must_id;
                }
                // The message starts with the import notice and collects one line per value that
                // the invoice line did not take as given.
                string name_text = klYazi.Anx_NL(klYazi.Anx_NL(enYazilar.UI_Frm_Fat_fakturaExceldenOkaldy));
                foreach (BekleyenFatura_Excel._FaturaUrunuExcelden eachUrunExceldeki in veriListesi)
                {
                    // Quantity and price are rounded to 4 decimals before they are assigned. The
                    // comparisons below then flag only values that the line item stored
                    // differently. For example, 2.345678 becomes 2.3457, and if the line keeps
                    // something else a warning line is added for that product.
                    eachUrunExceldeki.sayisi = YrdStrFormat.fnRoundTheNumber(eachUrunExceldeki.sayisi, 4L);
                    eachUrunExceldeki.fiyatBiri = YrdStrFormat.fnRoundTheNumber(eachUrunExceldeki.fiyatBiri, 4L);
                    FaturaKalemi faturaKalemi = await UrunEkle_Aramadan(eachUrunExceldeki.id_urun, true, false);
                    // Rows whose product cannot be added are skipped without any entry in the
                    // message.
                    if (faturaKalemi == null)
                    {
                        continue;
                    }
                    faturaKalemi.Id_ekOlcu = eachUrunExceldeki.id_ekOlcu;
                    faturaKalemi.ekOlcu_Sayisi = eachUrunExceldeki.sayisi;
                    faturaKalemi.ekOlcu_FiyatBiri_Iskosuz = eachUrunExceldeki.fiyatBiri;
                    if (eachUrunExceldeki.sayisi != faturaKalemi.ekOlcu_Sayisi)
                    {
                        name_text = string.Concat(name_text, klYazi.Anx_CLN(faturaKalemi.slujUrunBu.I_sluj_Adi), klYazi.Anx_NL(enYazilar.UI_Frm_Fat_exceldakiSanyDogryGecmedi));
                    }
                    if (eachUrunExceldeki.fiyatBiri != faturaKalemi.ekOlcu_FiyatBiri_Iskosuz)
                    {
                        name_text = string.Concat(name_text, klYazi.Anx_CLN(faturaKalemi.slujUrunBu.I_sluj_Adi), klYazi.Anx_NL(enYazilar.UI_Frm_Fat_exceldakiBahasyDogryGecmedi));
                    }
                }
                ui_fnRebindInvoiceItems?.Invoke();
                // The summary is shown after the grid is rebound, even when no warning lines were
                // added.
                await OrtElz.OnZalsafenPlatform.MsgBox_Basit(name_text);
            }
        }

        /// <summary>
        /// Saves the current invoice as a pending invoice to the database, a JSON file or an Excel
        /// file. Preview mode is blocked, and draft mode accepts only the file sources.
        /// </summary>
        public async Task fnBekleyenFatura_Ekle(_enBekleyenFaturaMediaTipi typeOfMedia, enAppPart command_origin)
        {
            if (base.isPreviewMode || (OrtElz.IsAppMode_Draft && typeOfMedia != _enBekleyenFaturaMediaTipi.Excel && typeOfMedia != _enBekleyenFaturaMediaTipi.Json))
            {
                return;
            }
            lantafenStorageItem dosya_adi = null;
            await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Start();
            await Kesh.doRefreshCache();
            Fatura toEkle = clsCalcZarf.fnMake_invoiceForInsert(gecerliObje);
            toEkle.Tarihi = DateTime.Now;
            // The id and the parent envelope id are cleared, so the pending copy is inserted as a
            // new record.
            toEkle.Id = OrtElz.CouchNoId;
            toEkle.sluj_babaZarfId = OrtElz.CouchNoId;
            if (await (await clsPreCheckZarf.fnConstructEnvelope(toEkle.fnTekObjeListeHalinde(), false, true, new List<string>())).isHaltProcessingNeeded(inCaseUpdatesExists: true))
            {
                return;
            }
            // Only the JSON and Excel sources ask for a file. For _Database, dosya_adi stays null
            // when it is passed to Ekle_BekleyenFatura.
            if (typeOfMedia == _enBekleyenFaturaMediaTipi.Json)
            {
                dosya_adi = await Helper_Excel.VerDosyaAdini_SaveIcin_JSON();
                if (dosya_adi == null)
                {
                    await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Stop();
                    return;
                }
            }
            else if (typeOfMedia == _enBekleyenFaturaMediaTipi.Excel)
            {
                dosya_adi = await Helper_Excel.VerDosyaAdini_SaveIcin_XLSX();
                if (dosya_adi == null)
                {
                    await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Stop();
                    return;
                }
            }
            _IslemSonucu sonuc = await Isl_Fatura.Ekle_BekleyenFatura(command_origin, toEkle, typeOfMedia, dosya_adi);
            // A placeholder GaralamaFaktura that only carries the Faktura_Bekleyen type is used to
            // word the result message.
            HataBelirsiz.DmlResultOf_Ekle(new GaralamaFaktura
            {
                tipGaralamanyn = YrdStrFormat.Degeri(enTipGaralamanyn.Faktura_Bekleyen)
            }, sonuc);
            if (!await sonuc.isHaltProcessingNeeded(inCaseUpdatesExists: true))
            {
                fnTemizle();
            }
        }

        /// <summary>
        /// The current invoice. Every assignment resets lastProduct, raises the change
        /// notifications and, when the instance actually changes, moves the PropertyChanged handler
        /// and rebuilds the item totals view.
        /// </summary>
        public Fatura gecerliObje
        {
            get
            {
                return _gecerliObje;
            }
            set
            {
                lastProduct = OrtElz.BOSH;
                bool isDegisti = true;
                // isDegisti is false only when both the old and new values are non-null and are
                // the same instance. Reassigning the same object therefore still notifies the UI
                // but does not rewire anything.
                if (_gecerliObje != null && value != null)
                {
                    isDegisti = !ReferenceEquals(_gecerliObje, value);
                }
                Fatura eskisi = _gecerliObje;
                // Cascading changes on the new invoice are suppressed only while the field is
                // being replaced.
                Isl_Fatura._fnDoSuppressCascadingChanges(value, doSuppressCascadingChanges: true);
                _gecerliObje = value;
                Isl_Fatura._fnDoSuppressCascadingChanges(value, doSuppressCascadingChanges: false);
                OnPropertyChanged("gecerliObje");
                OnPropertyChanged("isVisibleDateToCloseBy");
                ui_fnNotifyFaturaTipiDegisti?.Invoke();
                if (isDegisti)
                {
                    // The new value must be non-null here, because the handler is attached to it.
                    _fnSetup_AddRemovePropertyChangedHandler(_gecerliObje, eskisi);
                    _fnSetup_lcvGerek(_gecerliObje);
                }
            }
        }

        public descFatura verDesc => GiveDescription.fnDescFat(gecerliObje.Tipi);

        /// <summary>
        /// Sends the invoice total to the pole display and wraps the normal line items in a totals
        /// view keyed on Fiyat_Toplam. Its ToplamDegisti callback keeps the invoice's totals in
        /// step with the lines.
        /// </summary>
        private void _fnSetup_lcvGerek(Fatura bundan)
        {
            if (!base.isPreviewMode)
            {
                Ayar_PoleDisplay.fnGonderPoleDisplaye(OrtElz.NOKTA, bundan.ToplamPara);
            }
            lcv_FaturaUrunleri = new bnmLCV_Temel<FaturaKalemi>(bundan.sluj_kalems_normal, "Fiyat_Toplam", (FaturaKalemi bir) => bir.Fiyat_Toplam)
            {
                ToplamDegisti = delegate
                {
                    // Promo lines are excluded from both invoice totals. For example, lines of 10,
                    // 5 (promo) and 3 give ToplamPara = 13.
                    gecerliObje.ToplamPara = gecerliObje.sluj_kalems_normal.Where((FaturaKalemi bir) => !bir.IsPromo).Sum((FaturaKalemi bir) => bir.Fiyat_Toplam);
                    gecerliObje.ToplamPara_Iskosuz = gecerliObje.sluj_kalems_normal.Where((FaturaKalemi bir) => !bir.IsPromo).Sum((FaturaKalemi bir) => bir.Fiyat_Toplam_Iskosuz);
                    if (!base.isPreviewMode)
                    {
                        // The pole display shows the last product text together with the view's
                        // own total.
                        Ayar_PoleDisplay.fnGonderPoleDisplaye(lastProduct, lcv_FaturaUrunleri.Toplam);
                    }
                }
            };
            OnPropertyChanged("lcv_FaturaUrunleri");
            ui_fnRefreshSiraNoBinding?.Invoke();
        }

        /// <summary>
        /// The handler is removed from the old invoice before it is added to the new one, so edits
        /// to a replaced invoice no longer reach this view model. Any exception from the removal is
        /// swallowed.
        /// </summary>
        private void _fnSetup_AddRemovePropertyChangedHandler(Fatura yenisi, Fatura eskisi)
        {
            if (eskisi != null)
            {
                try
                {
                    eskisi.PropertyChanged -= _handlerDegistiPropertyOfGecerliObje;
                }
                catch (Exception)
                {
                }
            }
            yenisi.PropertyChanged += _handlerDegistiPropertyOfGecerliObje;
        }

        /// <summary>
        /// Resets the account to the service default and marks the currencies as differing. The
        /// conversion rate is set to 1, and only when it differs, so no change notification is
        /// raised for an equal value.
        /// </summary>
        public void Tiklandi_DefterSil()
        {
            gecerliObje.id_defter = OrtElz.IdSluj.Defter;
            gecerliObje.sluj_isFarkliWalyutalar = true;
            decimal conversionRate = 1m;
            if (conversionRate != gecerliObje.conversionRateWalyuta)
            {
                gecerliObje.conversionRateWalyuta = conversionRate;
            }
        }

        public async Task Tiklandi_DefterSec()
        {
            I_Bulunanlar bulunan = await Helper_Arama.fnBasitAramaYap(neAraniyor.Hesap, cokluAramaYapilsin: false, null, null, null, null, null, null, IsSmartphoneMode);
            // Nothing changes when the search is cancelled or the same account is chosen again.
            if (!(bulunan == null || bulunan.TekSonuc_Yen == gecerliObje.id_defter))
            {
                gecerliObje.id_defter = bulunan.TekSonuc_Yen;
                gecerliObje.sluj_isFarkliWalyutalar = true;
                // The rate converts between the base currency id and the currency of the newly set
                // account.
                decimal conversionRate = Kesh.walyuta_baska.verConversionRate(OrtElz.IdSluj.Walyuta, gecerliObje.sluj_id_walyuta_defter);
                if (conversionRate != gecerliObje.conversionRateWalyuta)
                {
                    gecerliObje.conversionRateWalyuta = conversionRate;
                }
            }
        }

        /// <summary>
        /// Replaces the editor's invoice with a new one that has the next automatic code. When the
        /// terminal's setting asks for it, the new invoice is prefilled with permitted products at
        /// quantity zero.
        /// </summary>
        private void fnTemizle()
        {
            gecerliObje = Isl_Fatura._fnYeniFatura();
            gecerliObje.KoduTxt = Isl_Fatura.OtoKoduTxt.fnGet_NextFaturaKoduOtomatikIcin();
            PrintKopyaSayisi = OrtElz.LongNoId;
            // Prefilling applies only to an invoice without a real id. After _fnYeniFatura that is
            // the expected case.
            if (OrtElz.isNoId(gecerliObje.Id) && OrtElz.terminalCur.izinler_Fatura.oto_IzinVerilenUrunlerFaturaOtomatik0sayiylaEklensin)
            {
                List<string> urunIdleri = Terminal.fnVer_izinliListeyi(neAraniyor.Urun);
                // A null permission list means no restriction. In that case every active product
                // that is not a product group is taken, in the cache's sort order for products.
                if (urunIdleri == null)
                {
                    urunIdleri = Kesh._Sirala((from bir in Kesh.Core.ver_LST_yi<Urun>()
                                               where bir.fnStatus_IsActive() && bir.gornusi != YrdStrFormat.Degeri(enUrunTipi.UrunGrubu)
                                               select bir.Id).ToList(), neAraniyor.Urun);
                }
                if (urunIdleri.isVarElemanBunda())
                {
                    // At most 33 products are added. For example, 50 permitted ids are cut down to
                    // the first 33.
                    int enFazla = 33;
                    if (urunIdleri.Count > enFazla)
                    {
                        urunIdleri = urunIdleri.Take(enFazla).ToList();
                    }
                    foreach (string urunId in urunIdleri)
                    {
                        // Ids that are missing from the cache are skipped, so fewer than 33 lines
                        // may be added.
                        if (Kesh.Get.IsVar<Urun>(urunId))
                        {
                            UrunEkle_NonSkuGroup(urunId).ekOlcu_Sayisi = 0m;
                        }
                    }
                    ui_fnRefreshSiraNoBinding?.Invoke();
                }
            }
            ui_fnRebindInvoiceItems?.Invoke();
        }
    }
}
