/*
 * Helpers for producing report output. They write byte arrays or spreadsheet workbooks to files,
 * storage items or streams, turn a collection into a DataTable through a list of per-column
 * converters, and fill FlexCel templates from template bytes. The save helpers report success or
 * failure through HataBelirsiz messages and return a bool or an _IslemSonucu instead of throwing.
 * Extension methods keep running per-product depot stock and per-customer balances in
 * dictionaries, and turn invoices and cash movements into _rprMust_HareketTek rows whose effect on
 * a customer comes from the type descriptions. _rpr_DepderinYagdayy.fnHesapla sums book balances,
 * from YerliDbEnSon when no date is given or otherwise by a grouped query over cash movements.
 */
using System.Data;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using FlexCel.Core;
using FlexCel.Report;
using FlexCel.XlsAdapter;
using Is3.Desc;
using Is3.Dil;
using Is3.EkObjeler;
using Is3.Islemler.Raporlar;
using static Is3.Islemler.Kesh;
using Is3.Tipler;
using Obnero.Ortak;
using Newtonsoft.Json;
using Syncfusion.XlsIO;
using AvaCommon;


namespace Is3.Islemler.Raporlar
{
    /// <summary>
    /// Static extension and helper methods shared by the report code; the class keeps no state of
    /// its own.
    /// </summary>
    public static class OrtRpr
    {
        /// <summary>
        /// Creates or overwrites the file at the given path with the bytes. On any exception it
        /// adds the failure message, awaits the halt check on the error result and returns false,
        /// so callers only see the bool.
        /// </summary>
        public static async Task<bool> fnDosyayiKaydet_Temel(byte[] diz, string dosya_adi)
        {
            try
            {
                System.IO.File.WriteAllBytes(dosya_adi, diz);
                HataBelirsiz.fnMesajEkle(enYazilar.common_msg_successfullySavedToFile);
                return true;
            }
            catch (Exception exc)
            {
                HataBelirsiz.fnMesajEkle(enYazilar.common_error_failedToSaveToFile);
                await _IslemSonucu.fnCiktiHata(exc).isHaltProcessingNeeded();
            }
            return false;
        }
        /// <summary>
        /// Same contract as the path overload, but writes through the stream opened by the storage
        /// item; disposing the BinaryWriter also closes that stream before the success message is
        /// added.
        /// </summary>
        public static async Task<bool> fnDosyayiKaydet_Temel(byte[] diz, lantafenStorageItem dosya_adi)
        {
            try
            {
                using (System.IO.BinaryWriter writer = new(await dosya_adi.OpenWriteAsync()))
                {
                    writer.Write(diz);
                    writer.Flush();
                }

                HataBelirsiz.fnMesajEkle(enYazilar.common_msg_successfullySavedToFile);
                return true;
            }
            catch (Exception exc)
            {
                HataBelirsiz.fnMesajEkle(enYazilar.common_error_failedToSaveToFile);
                await _IslemSonucu.fnCiktiHata(exc).isHaltProcessingNeeded();
            }
            return false;
        }

        /// <summary>
        /// Builds a table with one column per converter, named by lstColumnNames at the same index,
        /// so that list needs at least as many names as there are converters. Each converter
        /// receives the zero-based item index and the item. Column types are taken from the values
        /// made for the first item, so later values must fit those types; for example, first-item
        /// values ("A", 3m) create a string column and a decimal column. An empty collection gives
        /// a table with no columns and no rows.
        /// </summary>
        public static DataTable fnExportToDataTable<T>(this _BilgiExport<T> bundan, IEnumerable<T> kolleksiyon) where T : class
        {
            DataTable outcome = new DataTable();

            int sayac = 0;
            foreach (var dataBir in kolleksiyon)
            {
                var rowDegerleri = bundan._lstDataConverters.Select(tek => tek(sayac, dataBir)).ToList();

                // Columns can only be typed once real values exist, so they are created while
                // handling the first item and reused for every later row.
                if (sayac == 0) // Sütunları oluştur
                {
                    for (int dex = 0; dex < rowDegerleri.Count; dex++)
                    {
                        var rowDeg = rowDegerleri[dex];
                        var columnName = bundan.lstColumnNames[dex];

                        outcome.Columns.Add(columnName, rowDeg.GetType());
                    }
                }

                var row = outcome.NewRow();
                for (int dex = 0; dex < rowDegerleri.Count; dex++)
                {
                    row[bundan.lstColumnNames[dex]] = rowDegerleri[dex];
                }
                outcome.Rows.Add(row);

                sayac++;
            }

            return outcome;
        }


        /// <summary>
        /// Saves the workbook to the stream and then disposes the stream, so the caller must not
        /// use it afterwards. Failures become an error result carrying the exception message
        /// instead of being thrown.
        /// </summary>
        public static _IslemSonucu fnDosyayiKaydet(this IWorkbook kitap, Stream fs)
        {
            var netije = _IslemSonucu.verOlumluCevap();
            try
            {
                kitap.SaveAs(fs);

                fs.Flush();
                fs.Dispose();

                HataBelirsiz.fnReportDosyaKayit_OK();
            }
            catch (Exception exc)
            {
                HataBelirsiz.fnReportDosyaKayit_Failed();
                netije = _IslemSonucu.fnCiktiHata(exc.Message);
            }
            return netije;
        }
        /// <summary>
        /// The BinaryWriter is disposed at the end of the using block, which also closes the given
        /// stream; errors are returned as an _IslemSonucu, not thrown.
        /// </summary>
        public static _IslemSonucu fnDosyayiKaydet(byte[] diz, Stream stream)
        {
            var netije = _IslemSonucu.verOlumluCevap();
            try
            {
                using (var writer = new System.IO.BinaryWriter(stream))
                {
                    writer.Write(diz);
                    writer.Flush();
                }

                HataBelirsiz.fnReportDosyaKayit_OK();
            }
            catch (Exception exc)
            {
                HataBelirsiz.fnReportDosyaKayit_Failed();
                netije = _IslemSonucu.fnCiktiHata(exc.Message);
            }
            return netije;
        }


        /// <summary>
        /// Each new template gets the current time under two names and the company name from
        /// Kesh.AyarBu under two names, so a template may use either name; SafeString is applied to
        /// the company name first.
        /// </summary>
        public static FlexCelReport verNewTemplate()
        {
            var theRprTemplate = new FlexCelReport(true);
            theRprTemplate.SetValue("hasabatynSenesi", DateTime.Now);
            theRprTemplate.SetValue("reportDate", DateTime.Now);
            theRprTemplate.SetValue("edara", Kesh.AyarBu.sirketAdi.SafeString());
            theRprTemplate.SetValue("company", Kesh.AyarBu.sirketAdi.SafeString());
            return theRprTemplate;
        }
        /// <summary>
        /// Loads the template bytes into an XlsFile, runs the report over it in memory and hands
        /// the resulting bytes to the stream overload. Write failures are already turned into a
        /// result by that overload; the catch here covers opening the template and running the
        /// report, and awaits the halt check before returning the error.
        /// </summary>
        public static async Task<_IslemSonucu> fnDosyayiKaydet(FlexCelReport rpr, byte[] dizSablon, Stream stream)
        {
            try
            {
                var xls = new XlsFile();
                xls.Open(new MemoryStream(dizSablon));

                rpr.Run(xls);

                return fnDosyayiKaydet(xls.GetAsByteArray(), stream);
            }
            catch (Exception exc)
            {
                var hata = _IslemSonucu.fnCiktiHata(exc.Message);
                await hata.isHaltProcessingNeeded();
                return hata;
            }
        }


        #region yapılar

        /// <summary>
        /// Adds miktar to the product's amount in the given depot and to its total over all depots,
        /// creating missing entries with zero first. For example, +5 then -2 for the same product
        /// and depot leaves 3 in that depot and adds 3 to the total.
        /// </summary>
        public static _rprUrun_OstatokStukda _fnDegistir_Durum_Deponun(this Dictionary<string, _rprUrun_OstatokStukda> denDic, string urun, string depo, decimal miktar)
        {
            if (!denDic.ContainsKey(urun)) denDic.Add(urun, new _rprUrun_OstatokStukda(urun));
            var bu = denDic[urun];

            if (!bu.dcAyriStoklarda.ContainsKey(depo)) bu.dcAyriStoklarda.Add(depo, 0);
            bu.dcAyriStoklarda[depo] += miktar;

            bu.jemiAmbarlarda += miktar;

            return bu;
        }
        /// <summary>
        /// Creates the customer's entry if missing, then lets fnAlacakBorc_DurumDegistir apply
        /// miktar for the given book; the returned object is the one stored in the dictionary.
        /// </summary>
        public static _rprMust_Kop _fnDegistir_Durum_Musterinin(this Dictionary<string, _rprMust_Kop> dic, string must, string defter, decimal miktar)
        {
            if (!dic.ContainsKey(must)) dic.Add(must, new(must));
            var bu = dic[must];
            bu.fnAlacakBorc_DurumDegistir(defter, miktar);
            return bu;
        }
        public static _rprMust_Kop _YoksaEkle(this Dictionary<string, _rprMust_Kop> buna, string id_mustBu)
        {
            if (!buna.ContainsKey(id_mustBu))
                buna.Add(id_mustBu, new(id_mustBu));
            return buna[id_mustBu];
        }

        /// <summary>
        /// Wraps an invoice as a movement of customer kagentId. The effect stays NoChange unless
        /// the description of the invoice type marks its customer field as Hokmany, in which case
        /// its NasilEtkileniyor value is used.
        /// </summary>
        public static _rprMust_HareketTek Cevir2hareketTek(this Fatura birAdet, string kagentId)
        {
            // The field is lowercased on the passed invoice itself, so the caller's object changes
            // too.
            birAdet.sluj_fat_kodutxt_lowered = birAdet.sluj_fat_kodutxt_lowered.ToLowerInvariant();
            var yeni = new _rprMust_HareketTek()
            {
                Id = birAdet.Id,
                IsFatura = true,
                Miktar = birAdet.ToplamPara,
                Tarihi = birAdet.Tarihi,
                hspId = birAdet.id_defter,
                Tipi = birAdet.Tipi,
                buFat = birAdet,
                buKasaIslemi = null,
                IdMust = kagentId,
            };
            var oFat = GiveDescription.fnDescFat((enFatTipi)yeni.Tipi);
            yeni.etkisiMuste = enEtki.NoChange;
            if (oFat.musteri is not null && oFat.musteri.FieldGerekliligi is enGrk.Hokmany)//müşteri alanının bu faturaya bir etkisi var.
                yeni.etkisiMuste = oFat.musteri.NasilEtkileniyor;
            return yeni;
        }
        /// <summary>
        /// Wraps a cash movement as a movement of customer kagentId. The three checks run in order
        /// and a later match overwrites an earlier one: the sluj_Etkisi_MustDEN effect applies when
        /// kagentId is id_must1, and a Subtract from sluj_Etkisi_MustYE when it is id_must2.
        /// </summary>
        public static _rprMust_HareketTek Cevir2hareketTek(this KassaHerekedi birAdet, string kagentId, string par_hesap_id)
        {
            var yeni = new _rprMust_HareketTek()
            {
                Id = birAdet.Id,
                IsFatura = false,
                Miktar = birAdet.Miktari,
                Tarihi = birAdet.Tarihi,
                hspId = birAdet.id_defter1,
                Tipi = birAdet.Tipi,
                buFat = null,
                buKasaIslemi = birAdet,
                IdMust = kagentId,
                DurumHarekettenSonra = 0
            };
            var oFat = GiveDescription.fnDescKasa(yeni.Tipi);
            if (oFat.sluj_Etkisi_MustDEN is enEtki.Subtract && kagentId == yeni.buKasaIslemi.id_must1)
                yeni.etkisiMuste = enEtki.Subtract;
            if (oFat.sluj_Etkisi_MustDEN is enEtki.Add && kagentId == yeni.buKasaIslemi.id_must1)
                yeni.etkisiMuste = enEtki.Add;
            if (oFat.sluj_Etkisi_MustYE is enEtki.Subtract && kagentId == yeni.buKasaIslemi.id_must2)
                yeni.etkisiMuste = enEtki.Subtract;

            // For musterilerArasi movements the earlier result is overridden. With the same
            // customer on both sides, par_hesap_id decides: no book gives NoChange, the first book
            // gives Add, the second gives Subtract using the receiving amount and book. With
            // different customers, kagentId as the receiving customer gets Subtract with
            // Miktar_VaranHesabA against id_defter2.
            if (birAdet.Tipi == YrdStrFormat.Degeri(enKasIslTipi.musterilerArasi))
            {
                if (birAdet.id_must1 == birAdet.id_must2) //aynı müşteri
                {
                    if (par_hesap_id.isNoId()) //hangi defter seçilmemiş, bu tek kayıt ise iki kredi bir borçtur.
                        yeni.etkisiMuste = enEtki.NoChange;
                    else if (par_hesap_id == birAdet.id_defter1)
                        yeni.etkisiMuste = enEtki.Add; //buradan depodan çıkmıyor, depoya giriyo. 
                    else if (par_hesap_id == birAdet.id_defter2)
                    {
                        yeni.etkisiMuste = enEtki.Subtract;
                        yeni.Miktar = birAdet.Miktar_VaranHesabA;
                        yeni.hspId = birAdet.id_defter2;
                    }
                }
                else if (birAdet.id_must2 == kagentId)
                {
                    yeni.etkisiMuste = enEtki.Subtract;
                    yeni.Miktar = birAdet.Miktar_VaranHesabA;
                    yeni.hspId = birAdet.id_defter2;
                }
            }

            return yeni;
        }
        #endregion
    }

    /// <summary>
    /// Book balance calculation; fnHesapla puts a dictionary of book id to amount into the tag of
    /// an _IslemSonucu.
    /// </summary>
    public class _rpr_DepderinYagdayy
    {
        /// <summary>
        /// A min or max date means no cut-off, so the latest balances come from YerliDbEnSon;
        /// otherwise they are summed from cash movements up to the given date. When depderId is
        /// set, the result is narrowed to that one book. Any exception becomes an error result
        /// whose text is the localized message followed by the exception message.
        /// </summary>
        public static _IslemSonucu fnHesapla(DateTime hangiTarihSonunda, string depderId)
        {
            try
            {
                Dictionary<string, decimal> netije = new();
                if (hangiTarihSonunda.isMaxOrMinDateTime())
                {
                    netije = YerliDbEnSon.fnHesapla_DefterOstatok(depderId);
                }
                else
                {
                    Dictionary<string, decimal> _yen_netije = new();

                    YerliDb.DoDatabaseJob(dCon =>
                    {
                        // Only rows whose isYanlis is 0 are counted; the date is passed through
                        // toTarihSon before the comparison, and a given book id keeps only rows
                        // that touch it on either side.
                        var qBasi = dCon.Table<KassaHerekedi>().Where(birAdet => birAdet.isYanlis == 0);
                        if (!hangiTarihSonunda.isMaxOrMinDateTime())
                        {
                            hangiTarihSonunda = hangiTarihSonunda.toTarihSon();
                            qBasi = qBasi.Where(bir => bir.Tarihi <= hangiTarihSonunda);
                        }
                        if (depderId.notNoId())
                        {
                            qBasi = qBasi.Where(bir => bir.id_defter1 == depderId || bir.id_defter2 == depderId);
                        }

                        // Helper_Sqlite supplies the FROM/WHERE and GROUP BY texts that
                        // GenerateCommand_GroupBy joins with the filters of qBasi into one grouped
                        // command.
                        Helper_Sqlite.QueryString_ForDefterOstatokParada(dCon, out var sqlstrFromWhere, out var sqlstrGroupBy);

                        // wanted columns -------------------------------------------------------------------------------------------------------------
                        var sqlCmd1 = qBasi.GenerateCommand_GroupBy(sqlstrFromWhere, sqlstrGroupBy);

                        var fnInnerListe = sqlCmd1.ExecuteQuery<_YrdDefterDurumu2>().ToList();
                        fnInnerListe.ForEach(tek =>
                        {
                            // Amounts arrive as long values scaled by 10000: a decrease on the
                            // source book is subtracted from id_defter1, an increase there is
                            // added to it, and an increase on the target book is added to
                            // id_defter2. For example, hesapDAN_azalan 25000 subtracts 2.5 from
                            // id_defter1.
                            if (tek.hesapDAN_azalan != 0)
                                vmj(_yen_netije, tek.id_defter1, -1 * tek.hesapDAN_azalan / 10000m);

                            if (tek.hesapDAN_cogalan != 0)
                                vmj(_yen_netije, tek.id_defter1, 1 * tek.hesapDAN_cogalan / 10000m);

                            if (tek.hesaBA_cogalan != 0)
                                vmj(_yen_netije, tek.id_defter2, 1 * tek.hesaBA_cogalan / 10000m);
                        });

                        // Each sum is rounded to four decimals and books ending at zero are
                        // dropped; the loop runs over a copy of the keys so entries can be removed
                        // while it runs.
                        _yen_netije.Keys.ToList().ForEach(tek =>
                        {
                            _yen_netije[tek] = _yen_netije[tek].fnRoundTheNumber(4);
                            if (_yen_netije[tek] == decimal.Zero) _yen_netije.Remove(tek);
                        });

                        netije = _yen_netije;
                    });
                }

                // The entry for the requested book is added with 0 first, since a book with no
                // movements, or whose zero sum was dropped, would otherwise be missing when it is
                // read back.
                if (depderId.notNoId())
                {
                    netije.YoksaEkle(depderId, 0);
                    netije = new() { { depderId, netije[depderId] } };
                }

                return _IslemSonucu.verOlumluCevap().fnSetTag(netije);
            }
            catch (Exception exc)
            {
                return _IslemSonucu.fnCiktiHata($"{klYazi.ToYazi(enYazilar.common_error_couldNotCalculateMoneyInBooks)}{klYazi.Anx_SPC(OrtElz.NOKTA)}{exc.Message}");
            }
        }

        public string IdDepder { get; private set; }
        public DateTime HangiTarihSonunda { get; private set; }
        public decimal Durumu { get; private set; }

        /// <summary>
        /// Gives the book an entry through YoksaEkle and then adds miktar, so several rows for the
        /// same book accumulate.
        /// </summary>
        internal static void vmj(Dictionary<string, decimal> dic, string idHsp, decimal miktar)
        {
            dic.YoksaEkle(idHsp, 0);
            dic[idHsp] += miktar;
        }


        /// <summary>
        /// Row shape of the grouped query; property names have to match the returned column names
        /// so ExecuteQuery can fill them. The three amount columns hold the scaled long values that
        /// fnHesapla divides by 10000.
        /// </summary>
        public class _YrdDefterDurumu2
        {
            public string id_defter1 { get; set; } = OrtElz.BOSH;
            public string id_defter2 { get; set; } = OrtElz.BOSH;
            public long hesapDAN_azalan { get; set; }
            public long hesapDAN_cogalan { get; set; }
            public long hesaBA_cogalan { get; set; }
        }
    }
}
