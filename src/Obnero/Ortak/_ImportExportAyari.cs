/*
 * Describes an Excel sheet layout as an ordered list of columns, where each column carries its
 * header text, whether the header check may skip it, and an optional function that pulls a cell
 * value out of a record together with a cell format. Import runs in two steps:
 * _01_karsilastirSutunAdlarini checks row 1 against the expected headers by position, then
 * _02_okuBilgileriFromExcel reads the data rows as strings. Two factory methods build fixed
 * layouts for Kontragent and Urun records, and fnParseArbitraryPropsJson turns a JSON cell of
 * key/value pairs into a filtered list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Is3;
using Is3.Dil;
using Syncfusion.XlsIO;
using Obnero.Ortak;
using Is3.Tipler;
using Kesh = Is3.Islemler.Kesh;
using Is3.Islemler;

namespace Obnero.Ortak
{
    public class _ImportExportAyari
    {
        /// <summary>
        /// List order is the sheet's column order: the entry at index i belongs to sheet column i +
        /// 1, both for the header check and for reading values.
        /// </summary>
        public List<Sutun> lst_sutuns { get; private set; }

        public _ImportExportAyari()
        {
            lst_sutuns = new List<Sutun>();
        }

        /// <summary>
        /// Compares row 1 of the sheet to lst_sutuns by position: entry i is checked against cell
        /// (1, i + 1). Entries marked ignorable are skipped entirely, even when their header cell
        /// is empty. A blank header or a name that differs both exactly and after
        /// fnToInvariantSinDiacritics on both sides fails the check, and the loop stops at that
        /// first failure.
        /// </summary>
        public _IslemSonucu _01_karsilastirSutunAdlarini(IWorksheet sayfa)
        {
            var netije = _IslemSonucu.verOlumluCevap();
            #region aynı şablonsa giriş yap(sütün isimleri)
            for (int i = 0; i < this.lst_sutuns.Count; i++)
            {
                if (!this.lst_sutuns[i].canBeIgnoredWhenColumnNameMatching)
                {
                    var gerdh = sayfa[1, i + 1].Value.SafeString();
                    var meyzda = this.lst_sutuns[i].Name;
                    if (gerdh == OrtElz.BOSH)
                    {
                        netije = _IslemSonucu.fnCiktiHata(enIslemSonucu.Ortak_BelirsizHata);
                        break;
                    }
                    if (gerdh != meyzda && UzantilarOrtak.fnToInvariantSinDiacritics(gerdh) != UzantilarOrtak.fnToInvariantSinDiacritics(meyzda))
                    {
                        netije = _IslemSonucu.fnCiktiHata(enIslemSonucu.Ortak_BelirsizHata);
                        break;
                    }
                }
            }
            // On failure the error code is replaced by a message that lists every expected column
            // with its 1-based position followed by a tab and its name, so the user sees the full
            // required layout rather than only the first mismatch.
            if (netije.IsFailure)
            {
                string sutunIsimleri = klYazi.Anx_NL(enYazilar.UI_Frm_ImpExp_Imp_SutunIsimleriShoyleOlacak);
                for (int i = 0; i < lst_sutuns.Count; i++)
                {
                    sutunIsimleri += klYazi.Anx_CLN((i + 1).ToString()) + OrtElz.TAB + klYazi.Anx_NL(lst_sutuns[i].Name);
                }
                netije = _IslemSonucu.fnCiktiHata(sutunIsimleri);
            }
            #endregion 
            return netije;
        }

        /// <summary>
        /// sütün isimlerini yakaladıktan sonra tekn
        /// </summary>
        public List<List<string>> _02_okuBilgileriFromExcel(IWorksheet sayfa, int rowStart)
        {
            // Reads every row from rowStart through UsedRange.LastRow, blank rows in between
            // included; if rowStart is past the last used row the result is empty. Each row holds
            // lst_sutuns.Count + 2 string cells taken from columns 1 upward, so a 24-column layout
            // yields 24 + 2 = 26 strings per row, and the two extra cells lie beyond the described
            // columns.
            var netije = new List<List<string>>();
            var satirSira_son = sayfa.UsedRange.LastRow;
            for (int satirSira = rowStart; satirSira <= satirSira_son; satirSira++)
            {
                List<string> row = new List<string>();
                var sutunSira_bit = this.lst_sutuns.Count + 2;
                for (int j = 1; j <= sutunSira_bit; j++)
                {
                    var okunan = sayfa[satirSira, j].Value.SafeString();
                    row.Add(okunan);
                }
                netije.Add(row);
            }
            return netije;
        }

        /// <summary>
        /// Turns the text key into its display text with klYazi.ToYazi, then defers to the string
        /// overload.
        /// </summary>
        public Sutun _EkleSutun(enYazilar adi, bool ignoreEdilebilir = false)
        {
            return this._EkleSutun(klYazi.ToYazi(adi), ignoreEdilebilir);
        }

        /// <summary>
        /// Appends the new column at the end of lst_sutuns and returns it, so a caller can chain
        /// _AtaBilgiExportEdici onto it.
        /// </summary>
        public Sutun _EkleSutun(string adi, bool ignoreEdilebilir = false)
        {
            var netije = new Sutun(adi, ignoreEdilebilir);
            this.lst_sutuns.Add(netije);
            return netije;
        }

        /// <summary>
        /// Builds the 24-column Kontragent layout. Column 1, the row number, gets no exporter, so
        /// its bilgiExportEdici stays null. Since import matches by position, inserting or
        /// reordering columns here changes which sheet column each value is read from; columns 16
        /// to 24 are marked ignorable for the header check only.
        /// </summary>
        public static _ImportExportAyari fnVerAyarMustIcin()
        {
            var netije = new _ImportExportAyari();
            netije._EkleSutun(enYazilar.common_rowNumber_generally);
            netije
                ._EkleSutun(enYazilar.common_label_codeOf)
                ._AtaBilgiExportEdici<Kontragent>((x) => x.KoduTxt, _enCellDataFormat.Text);
            netije
                ._EkleSutun(enYazilar.UI_Frm_Agent_Adi)
                ._AtaBilgiExportEdici<Kontragent>((x) => x.Adi, _enCellDataFormat.Text);
            netije
                 ._EkleSutun(enYazilar.UI_Frm_Agent_Telefon)
                 ._AtaBilgiExportEdici<Kontragent>((x) => x.Tel, _enCellDataFormat.Text);
            netije
                  ._EkleSutun(enYazilar.UI_Frm_Agent_CepTel)
                  ._AtaBilgiExportEdici<Kontragent>((x) => x.CepTel, _enCellDataFormat.Text);
            netije
                  ._EkleSutun(enYazilar.UI_Frm_Agent_Email)
                  ._AtaBilgiExportEdici<Kontragent>((x) => x.EMail, _enCellDataFormat.Text);
            netije
                 ._EkleSutun(enYazilar.UI_Frm_Agent_Adres)
                 ._AtaBilgiExportEdici<Kontragent>((x) => x.Adres, _enCellDataFormat.Text);
            netije
                 ._EkleSutun(enYazilar.UI_Frm_Agent_Adres_Koce)
                 ._AtaBilgiExportEdici<Kontragent>((x) => x.Adres_Koce, _enCellDataFormat.Text);
            netije
                 ._EkleSutun(enYazilar.UI_Frm_Agent_Adres_Jay)
                 ._AtaBilgiExportEdici<Kontragent>((x) => x.Adres_Jay, _enCellDataFormat.Text);
            netije
                 ._EkleSutun(enYazilar.UI_Frm_Agent_Adres_Korpus)
                 ._AtaBilgiExportEdici<Kontragent>((x) => x.Adres_Korpus, _enCellDataFormat.Text);
            netije
                 ._EkleSutun(enYazilar.UI_Frm_Agent_Adres_Kwartira)
                 ._AtaBilgiExportEdici<Kontragent>((x) => x.Adres_Kwartira, _enCellDataFormat.Text);
            // No format is passed, so this column keeps the _Belirsiz default.
            netije
               ._EkleSutun(enYazilar.UI_Frm_Urun_tertipNomeri)
               ._AtaBilgiExportEdici<Kontragent>((x) => x.toparFakturaSiraNo);
            // The balance comes from the sluj_impexp object, not from a field on the record
            // itself.
            netije
                ._EkleSutun(enYazilar.common_balance_generally)
                ._AtaBilgiExportEdici<Kontragent>((x) => x.sluj_impexp.SonDurumu, _enCellDataFormat.Text);
            // The bool is turned into sheet text through Helper_Excel.Bool_To_Excel rather than
            // written as a raw bool.
            netije
               ._EkleSutun(enYazilar.common_isAnEmployeeQst)
               ._AtaBilgiExportEdici<Kontragent>((x) => Helper_Excel.Bool_To_Excel(x.isIsgar), _enCellDataFormat.Text);
            netije
              ._EkleSutun(enYazilar.UI_Frm_Agent_rayony)
              ._AtaBilgiExportEdici<Kontragent>((x) => x.rayon_ozi.SafeString(), _enCellDataFormat.Text);
            // Ignorable means only that the header check skips this position; the value is still
            // read from its fixed column.
            netije
              ._EkleSutun(enYazilar.UI_Frm_Agent_gps_latitude, ignoreEdilebilir: true)
              ._AtaBilgiExportEdici<Kontragent>((x) => x.gps_latitude);
            netije
              ._EkleSutun(enYazilar.UI_Frm_Agent_gps_longitude, ignoreEdilebilir: true)
              ._AtaBilgiExportEdici<Kontragent>((x) => x.gps_longitude);
            // Free-form properties go into a single cell as JSON.
            netije
              ._EkleSutun(enYazilar.common_arbitrary_props, ignoreEdilebilir: true)
              ._AtaBilgiExportEdici<Kontragent>((x) => x.lst_arbitraryPros.JsonSerialize());
            netije
                ._EkleSutun(enYazilar.UI_Frm_Urun_OzelKod1, ignoreEdilebilir: true)
                ._AtaBilgiExportEdici<Kontragent>((x) => x.OzelKod1, _enCellDataFormat.Text);
            netije
                ._EkleSutun(enYazilar.UI_Frm_Urun_OzelKod2, ignoreEdilebilir: true)
                ._AtaBilgiExportEdici<Kontragent>((x) => x.OzelKod2, _enCellDataFormat.Text);
            netije
                ._EkleSutun(enYazilar.UI_Frm_Urun_OzelKod3, ignoreEdilebilir: true)
                ._AtaBilgiExportEdici<Kontragent>((x) => x.OzelKod3, _enCellDataFormat.Text);
            netije
                ._EkleSutun(enYazilar.UI_Frm_Urun_OzelKod4, ignoreEdilebilir: true)
                ._AtaBilgiExportEdici<Kontragent>((x) => x.OzelKod4, _enCellDataFormat.Text);
            netije
                ._EkleSutun(enYazilar.UI_Frm_Urun_OzelKod5, ignoreEdilebilir: true)
                ._AtaBilgiExportEdici<Kontragent>((x) => x.OzelKod5, _enCellDataFormat.Text);
            // All barcodes share one cell, joined with OrtElz.SEMICOLON.
            netije
                   ._EkleSutun(enYazilar.common_barcode_barcodeOfSelf, ignoreEdilebilir: true)
                   ._AtaBilgiExportEdici<Kontragent>((x) => string.Join(OrtElz.SEMICOLON, x.lst_Barkodlar), _enCellDataFormat.Text);
            return netije;
        }

        /// <summary>
        /// 19072024_1905
        /// </summary>
        public static _ImportExportAyari fnVerAyarUrunIcin()
        {
            // Builds the 25-column Urun layout. Columns 1 to 5 and 11 to 14 must match their
            // headers on import, while 6 to 10 and 15 to 25 are ignorable. Column 1 again has no
            // exporter, and positions fix which sheet column each value comes from.
            var netije = new _ImportExportAyari();
            netije._EkleSutun(enYazilar.common_rowNumber_generally);
            netije
                ._EkleSutun(enYazilar.common_label_codeOf)
                ._AtaBilgiExportEdici<Urun>((x) => x.KoduTxt, _enCellDataFormat.Text);
            netije
                ._EkleSutun(enYazilar.UI_Frm_Urun_Adi)
                ._AtaBilgiExportEdici<Urun>((x) => x.Adi, _enCellDataFormat.Text);
            netije
                ._EkleSutun(enYazilar.common_measureUnitSingular)
                ._AtaBilgiExportEdici<Urun>((x) => Kesh.Get._name<Olcu_Birimi>(x.OlcuBirimi), _enCellDataFormat.Text);
            netije
                ._EkleSutun(enYazilar.common_barcode_barcodeOfSelf)
                ._AtaBilgiExportEdici<Urun>((x) => string.Join(OrtElz.SEMICOLON, x.lst_Barkodlar), _enCellDataFormat.Text);
            netije
                ._EkleSutun(enYazilar.UI_Frm_Urun_OzelKod1, ignoreEdilebilir: true)
                ._AtaBilgiExportEdici<Urun>((x) => x.OzelKod1.SafeString(), _enCellDataFormat.Text);
            netije
                ._EkleSutun(enYazilar.UI_Frm_Urun_OzelKod2, ignoreEdilebilir: true)
                ._AtaBilgiExportEdici<Urun>((x) => x.OzelKod2.SafeString(), _enCellDataFormat.Text);
            netije
                ._EkleSutun(enYazilar.UI_Frm_Urun_OzelKod3, ignoreEdilebilir: true)
                ._AtaBilgiExportEdici<Urun>((x) => x.OzelKod3.SafeString(), _enCellDataFormat.Text);
            netije
                ._EkleSutun(enYazilar.UI_Frm_Urun_OzelKod4, ignoreEdilebilir: true)
                ._AtaBilgiExportEdici<Urun>((x) => x.OzelKod4.SafeString(), _enCellDataFormat.Text);
            netije
                ._EkleSutun(enYazilar.UI_Frm_Urun_OzelKod5, ignoreEdilebilir: true)
                ._AtaBilgiExportEdici<Urun>((x) => x.OzelKod5.SafeString(), _enCellDataFormat.Text);
            netije
                ._EkleSutun(enYazilar.price_skuCard_type_mainSalePrice)
                ._AtaBilgiExportEdici<Urun>((x) => x.temelSatisFiyati);
            netije
                ._EkleSutun(enYazilar.price_skuCard_type_mainPurchasePrice)
                ._AtaBilgiExportEdici<Urun>((x) => x.temelAlisFiyati);
            // Extra units are serialized from sluj_impexp into one text cell.
            netije
                ._EkleSutun(enYazilar.UI_Frm_Urun_EkOlcu_EkOlculer)
                ._AtaBilgiExportEdici<Urun>((x) => x.sluj_impexp.EkOlculer.Serialize(), _enCellDataFormat.Text);
            netije
                ._EkleSutun(enYazilar.UI_Frm_Urun_tertipNomeri)
                ._AtaBilgiExportEdici<Urun>((x) => x.toparFakturaSiraNo);
            netije
                ._EkleSutun(enYazilar.UI_Frm_Urun_IsEksiyeGidebilir, ignoreEdilebilir: true)
                ._AtaBilgiExportEdici<Urun>((x) => Helper_Excel.Bool_To_Excel(x.isEksiyeGidebilir));
            netije
                ._EkleSutun(enYazilar.UI_Frm_Urun_promoOlarakVerilenUrun, ignoreEdilebilir: true)
                ._AtaBilgiExportEdici<Urun>((x) => Helper_Excel.Bool_To_Excel(x.IsPromo));
            netije
                ._EkleSutun(enYazilar.UI_Frm_Urun_IsSonKullanimTarihiVar, ignoreEdilebilir: true)
                ._AtaBilgiExportEdici<Urun>((x) => Helper_Excel.Bool_To_Excel(x.isYaramlylykBar));
            netije
                ._EkleSutun(enYazilar.UI_Frm_Urun_AgramyGramda1esasyOlcegin, ignoreEdilebilir: true)
                ._AtaBilgiExportEdici<Urun>((x) => x.agramyGramda1esasyOlcegin);
            netije
                ._EkleSutun(enYazilar.vat_tax_percentage, ignoreEdilebilir: true)
                ._AtaBilgiExportEdici<Urun>((x) => x.kdv);
            // An id for which _isSlujOrNoId holds gives an empty cell; otherwise the currency name
            // is looked up in Kesh.walyuta_baska.
            netije
                ._EkleSutun(enYazilar.common_currencySingular, ignoreEdilebilir: true)
                ._AtaBilgiExportEdici<Urun>((x) => OrtElz._isSlujOrNoId(x.idFiyatWalyutasy) ? OrtElz.BOSH : Kesh.walyuta_baska.AdiniVer(x.idFiyatWalyutasy));
            netije
                ._EkleSutun(enYazilar.price_skuCard_type_minimumSalePrice, ignoreEdilebilir: true)
                ._AtaBilgiExportEdici<Urun>((x) => x.minimumSatisFiyati);
            netije
              ._EkleSutun(enYazilar.common_arbitrary_props, ignoreEdilebilir: true)
              ._AtaBilgiExportEdici<Urun>((x) => x.lst_arbitraryPros.JsonSerialize());
            netije
              ._EkleSutun(enYazilar.price_skuCard_type_4thPrice, ignoreEdilebilir: true)
              ._AtaBilgiExportEdici<Urun>((x) => x.price4th);
            // The numeric gornusi is cast to enUrunTipi and written as its display text.
            netije
                    ._EkleSutun(enYazilar.UI_Frm_Urun_tipiTitle, ignoreEdilebilir: true)
                    ._AtaBilgiExportEdici<Urun>((x) => klYazi.UrunTipi((enUrunTipi)x.gornusi));
            netije
                  ._EkleSutun(enYazilar.UI_Frm_Urun_tipi_skuGroup, ignoreEdilebilir: true)
                  ._AtaBilgiExportEdici<Urun>((x) =>
                  {
                      //18102024_1052 urun grubuysa bunun katsayılarını da export etmeli.
                      //Ama mmm bu kolon aslında UrunGrubu'nunkiyle aynı. O kolonda grubun kodu yazıyor.
                      if (x.gornusi == enUrunTipi.UrunGrubu.Degeri())
                      {
                          // Only group-type items export data here: their extenders are loaded by
                          // the item's Id. Every other item gets the serialized form of an empty
                          // list.
                          var lst_exten = Is3.VMler.vmUrun.fnGetExtenders(x.Id);
                          // When the helper finds no elements, a fresh empty list is used so the
                          // serialization below always has a list.
                          if (Uzantilar_String.isYokElemanBunda(lst_exten))
                          {
                              lst_exten = new List<SkuExtender>();
                          }
                          if (Uzantilar_String.isVarElemanBunda(lst_exten))
                          {
                              // The list goes through HelperJson.DerinKopyaJson_PagedListMethod,
                              // then parentSku, Id and dokuman_rev are blanked, so the exported
                              // JSON carries no parent link, id or revision.
                              lst_exten = HelperJson.DerinKopyaJson_PagedListMethod(lst_exten).ToList();
                              lst_exten.ForEach((uno) =>
                              {
                                  uno.parentSku = OrtElz.BOSH;
                                  uno.Id = OrtElz.BOSH;
                                  uno.dokuman_rev = OrtElz.BOSH;
                              });
                          }
                          return lst_exten.JsonSerialize();
                      }
                      return new List<string>().JsonSerialize();
                  });
            return netije;
        }

        /// <summary>
        /// Returns an empty list when the input passes isBoshOrMinus. Otherwise it deserializes the
        /// pairs, runs SafeString on each key and value, drops pairs whose key or value equals
        /// OrtElz.BOSH, and keeps only the first pair for each key. For example, pairs (a,1),
        /// (a,2), (b,3) give (a,1), (b,3).
        /// </summary>
        public static List<Ikili<string, string>> fnParseArbitraryPropsJson(string json)
        {
            var netije = new List<Ikili<string, string>>();
            if (!json.isBoshOrMinus())
            {
                var deserialized = json.Deserialize<List<Ikili<string, string>>>();
                if (Uzantilar_String.isVarElemanBunda(deserialized))
                {
                    deserialized.ForEach((bir) =>
                    {
                        bir.Key = bir.Key.SafeString();
                        bir.Value = bir.Value.SafeString();
                    });
                    deserialized = deserialized.Where((bir) => bir.Key != OrtElz.BOSH && bir.Value != OrtElz.BOSH).ToList();
                    // HashSet<string> with the default comparer, so duplicate detection is ordinal
                    // and case-sensitive: "A" and "a" are both kept.
                    var hs = new HashSet<string>();
                    deserialized.ForEach((kvp) =>
                    {
                        if (hs.Contains(kvp.Key))
                        {
                            return;
                        }
                        netije.Add(kvp);
                        hs.Add(kvp.Key);
                    });
                }
            }
            return netije;
        }

        public class Sutun
        {
            public string Name { get; set; } = OrtElz.BOSH;
            public bool canBeIgnoredWhenColumnNameMatching { get; set; }
            /// <summary>
            /// 19072024_1905
            /// object, object type
            /// </summary>
            public Func<object, object> bilgiExportEdici { get; set; }
            /// <summary>
            /// 19072024_1905
            /// </summary>
            public _enCellDataFormat dataFormat { get; set; }

            public Sutun() { }

            public Sutun(string adi, bool ignoreEdilebilir = false)
            {
                this.Name = adi;
                this.canBeIgnoredWhenColumnNameMatching = ignoreEdilebilir;
            }

            /// <summary>
            /// 19072024_1905
            /// </summary>
            public Sutun _AtaBilgiExportEdici<T>(Func<T, object> fn, _enCellDataFormat formatOfTheData = _enCellDataFormat._Belirsiz) where T : class
            {
                // The incoming object is cast with as T, so an object of another type reaches fn
                // as null.
                this.bilgiExportEdici = (gelenObje) => fn(gelenObje as T);
                this.dataFormat = formatOfTheData;

                // Returning the column itself lets the factory calls chain onto _EkleSutun.
                return this;
            }
        }
    }
}
