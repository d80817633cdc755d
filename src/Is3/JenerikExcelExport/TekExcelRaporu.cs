/*
 * Builds column and static-cell definitions for a generic Excel report whose rows are of type T.
 * Each column gets a header, an id and a getter. The getter receives a row and usually turns an id
 * taken from it into a name, code or field value through the Kesh cache. Columns are appended to
 * the inherited bilgiOkuyucular list in call order, and fixed cells go to lstStatikBilgiler. Every
 * helper funnels into the string fnEkleBilgiOkuyucu overload and returns the created object so
 * callers can adjust it further.
 */
using Is3.Dil;
using Evletec.JenerikExcelExport;

namespace Is3.JenerikExcelExport
{
    public class TekExcelRaporu<T> : TekExcelRaporu_Temel
    {
        /// <summary>
        /// Adds one column per customer info entry, each reading the Kontragent found by
        /// mustIdGetter. Name and code columns stay visible and the name column wraps. All other
        /// columns are added hidden. With doAddAdiVeKoduSutuns false, name and code are skipped
        /// entirely.
        /// </summary>
        public List<TekExcelSutunu_Temel> fnEkleSutuns_MustInfo(Func<T, String> mustIdGetter, bool doAddAdiVeKoduSutuns = true)
        {
            List<TekExcelSutunu_Temel> results = new List<TekExcelSutunu_Temel>();

            foreach (var infoBir in Desc.DescInfoMust.verInfos())
            {
                if (doAddAdiVeKoduSutuns || (infoBir.propertyName != nameof(Islemler.Kontragent.Adi) && infoBir.propertyName != nameof(Islemler.Kontragent.KoduTxt)))
                {
                    var eklenen = (fnEkleBilgiOkuyucu(infoBir.guiLabel(), infoBir.excelExportStatikFieldName, (grk) => infoBir.propertyValueGetter(Islemler.Kesh.Get.Tek<Islemler.Kontragent>(mustIdGetter(grk))), infoBir.preferredNumericDataFormat));

                    if (infoBir.propertyName != nameof(Islemler.Kontragent.Adi) && infoBir.propertyName != nameof(Islemler.Kontragent.KoduTxt))
                    {
                        eklenen.HideColumn();
                    }
                    else if (infoBir.propertyName == nameof(Islemler.Kontragent.Adi))
                    {
                        eklenen.fnWrap(true);
                    }

                    results.Add(eklenen);
                }
            }

            return results;
        }

        public Obnero.Ortak.Ikili<TekExcelSutunu_Temel, TekExcelSutunu_Temel> fnEkleSutun_CodeAndName(Islemler.neAraniyor neyin, Func<T, string> id_alici, string header = null, string forIdHash = null, bool doHideColumns = false)
        {
            Func<T, String> fnNameFetcher;
            Func<T, String> fnCodeFetcher;

            // Chooses the cached entity type per search kind and defaults the header and id
            // prefix. Isci and Musteri share the Kontragent lookup and differ only in these
            // defaults; any other kind throws.
            if (neyin == Islemler.neAraniyor.Depo)
            {
                if (header == null) header = klYazi.ToYazi(enYazilar.common_warehouseSingular);
                if (forIdHash == null) forIdHash = "warehouse";
                fnNameFetcher = (obje) => Islemler.Kesh.Get._name<Islemler.Depo>(id_alici(obje));
                fnCodeFetcher = (obje) => Islemler.Kesh.Get._code<Islemler.Depo>(id_alici(obje));
            }
            else if (neyin == Islemler.neAraniyor.Hesap)
            {
                if (header == null) header = klYazi.ToYazi(enYazilar.common_bookSingular);
                if (forIdHash == null) forIdHash = "book";
                fnNameFetcher = (obje) => Islemler.Kesh.Get._name<Islemler.Hesap>(id_alici(obje));
                fnCodeFetcher = (obje) => Islemler.Kesh.Get._code<Islemler.Hesap>(id_alici(obje));
            }
            else if (neyin == Islemler.neAraniyor.Isci || neyin == Islemler.neAraniyor.Musteri)
            {
                if (header == null)
                {
                    header = klYazi.ToYazi(enYazilar.common_customerSingular);
                    if (neyin == Islemler.neAraniyor.Isci) header = klYazi.ToYazi(enYazilar.common_employeeSingular);
                }
                if (forIdHash == null)
                {
                    forIdHash = "customer";
                    if (neyin == Islemler.neAraniyor.Isci) forIdHash = "employee";
                }
                fnNameFetcher = (obje) => Islemler.Kesh.Get._name<Islemler.Kontragent>(id_alici(obje));
                fnCodeFetcher = (obje) => Islemler.Kesh.Get._code<Islemler.Kontragent>(id_alici(obje));
            }
            else if (neyin == Islemler.neAraniyor.Urun)
            {
                if (header == null) header = klYazi.ToYazi(enYazilar.common_skuProductSingular);
                if (forIdHash == null) forIdHash = "product";
                fnNameFetcher = (obje) => Islemler.Kesh.Get._name<Islemler.Urun>(id_alici(obje));
                fnCodeFetcher = (obje) => Islemler.Kesh.Get._code<Islemler.Urun>(id_alici(obje));
            }
            else
            {
                throw new Exception("Invalid neAraniyor.neyin");
            }

            string gui_sut_isim = klYazi._guiLabel(header, klYazi.ToYazi(enYazilar.common_label_name));
            string gui_sut_kod = klYazi._guiLabel(header, klYazi.ToYazi(enYazilar.common_label_codeOf));

            // Ids are the prefix plus a fixed suffix, so two calls for the same kind with default
            // forIdHash produce identical ids. The code column is added before the name column,
            // which is formatted as text and wraps.
            var eklenen_kod_sutunu = fnEkleBilgiOkuyucu(gui_sut_kod, forIdHash + "common_label_codeOf", fnCodeFetcher);
            var eklenen_ad_sutunu = fnEkleBilgiOkuyucu(gui_sut_isim, forIdHash + "common_label_name", fnNameFetcher).formatAsText().fnWrap(true);

            if (doHideColumns)
            {
                eklenen_kod_sutunu.fnHide(true);
                eklenen_ad_sutunu.fnHide(true);
            }

            // The pair holds the code column first and the name column second.
            return new Obnero.Ortak.Ikili<TekExcelSutunu_Temel, TekExcelSutunu_Temel>(eklenen_kod_sutunu, eklenen_ad_sutunu);
        }

        public TekExcelRaporu(int _rowStart, int _columnStart, bool siraNoSutunuOlsun) : base(_rowStart, _columnStart, siraNoSutunuOlsun)
        {
        }

        public TekExcelSutunu_Temel fnEkleSutun_Date_TarihOnly(Func<T, DateTime> sutun_atayicisi, String header = null, String forIdHash = null)
        {
            if (header == null) header = klYazi.ToYazi(enYazilar.date_dateOfEvent_generally);
            if (forIdHash == null) forIdHash = "date_time_date";

            // Only the date part of the value is kept and it is formatted day-month-year.
            return fnEkleBilgiOkuyucu(header, forIdHash, (setir) => sutun_atayicisi(setir).Date, Tipler._enCellDataFormat.Date_dd_MM_yyyy);
        }

        public TekExcelSutunu_Temel fnEkleSutun_Date_SaatOnly(Func<T, DateTime> sutun_atayicisi, String header = null, String forIdHash = null)
        {
            if (header == null) header = klYazi.ToYazi(enYazilar.common_time_generally);
            if (forIdHash == null) forIdHash = "date_time_time";

            // The time is written as text produced by FormatlaSaati, not as an Excel time value.
            return fnEkleBilgiOkuyucu(header, forIdHash, (setir) => Obnero.Ortak.UzantilarOrtak.FormatlaSaati(sutun_atayicisi(setir)), Tipler._enCellDataFormat.Text);
        }

        public TekExcelSutunu_Temel fnEkleBilgiOkuyucu(enYazilar header, String forIdHash, Func<T, object> sutun_atayicisi, Tipler._enCellDataFormat formatOfData = Tipler._enCellDataFormat._Belirsiz)
        {
            // The header key is translated once here, when the column is added.
            return fnEkleBilgiOkuyucu(klYazi.ToYazi(header), forIdHash, sutun_atayicisi, formatOfData);
        }

        public TekExcelSutunu_Temel fnEkleBilgiOkuyucu(String header, String forIdHash, Func<T, object> sutun_atayicisi, Tipler._enCellDataFormat formatOfData = Tipler._enCellDataFormat._Belirsiz)
        {
            TekExcelSutunu_Temel ekranaYazilan = new TekExcelSutunu_Temel()
            {
                Header = header,
                dataFormat = formatOfData,
            };
            // Rows arrive as object and are cast to T when a value is read; a row of another type
            // throws InvalidCastException at that point.
            ekranaYazilan.fnDegerAlici = (birSatir) => sutun_atayicisi((T)birSatir);
            if (forIdHash == null)
            {
                // Without an explicit id, the header text doubles as the column id.
                forIdHash = header;
            }
            ekranaYazilan.fnSetId(forIdHash);
            bilgiOkuyucular.Add(ekranaYazilan);
            return ekranaYazilan;
        }

        /// <summary>
        /// Adds a fixed value at an explicit row and column, outside the per-row columns; by
        /// default it is bold and blue.
        /// </summary>
        public TekExcel_StatikBilgi fnEkleStatikBilgi(Object deger, int _row, int _column, bool _isBold = true, bool _isColorBlue = true)
        {
            var statik = new TekExcel_StatikBilgi()
            {
                Value = deger,
                row = _row,
                column = _column,
                isBold = _isBold,
                isColorBlue = _isColorBlue
            };

            lstStatikBilgiler.Add(statik);
            return statik;
        }
    }
}
