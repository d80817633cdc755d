/*
 * Describes a single-sheet Excel report as data: an ordered list of column readers, a list of
 * fixed-position static cells, and the row and column where the table starts. Each column turns a
 * source object into a cell value through fnAlHucreDegeriniFromKaynakObje. Its fluent setters
 * record format, alignment, visibility and a callback that receives the written Syncfusion XlsIO
 * range. Add all columns before calling fnIshleSutunHeaders, because it computes sluj_reelHeader
 * from the whole list at once. Until then sluj_reelHeader falls back to Header.
 */
using System.Collections.Generic;
using Tipler = Is3.Tipler;
using Dil = Is3.Dil;
using Is3;

namespace Evletec.JenerikExcelExport
{
    public class TekExcelRaporu_Temel
    {
        public List<TekExcelSutunu_Temel> bilgiOkuyucular { get; private set; }
        public List<TekExcel_StatikBilgi> lstStatikBilgiler { get; private set; }
        public int rowStart { get; private set; }
        public int columnStart { get; private set; }

        /// <summary>
        /// When siraNoSutunuOlsun is true the row-number column is added here, so it comes before
        /// any column appended to bilgiOkuyucular later.
        /// </summary>
        public TekExcelRaporu_Temel(int _rowStart, int _columnStart, bool siraNoSutunuOlsun)
        {
            rowStart = _rowStart;
            columnStart = _columnStart;
            bilgiOkuyucular = new List<TekExcelSutunu_Temel>();
            lstStatikBilgiler = new List<TekExcel_StatikBilgi>();
            if (siraNoSutunuOlsun)
            {
                bilgiOkuyucular.Add(new TekExcelSutunu_Ozel_SiraNo());
            }
        }

        /// <summary>
        /// Makes two passes over bilgiOkuyucular. The first counts in Key how many columns share
        /// each Header, with Value starting at 1 as the next ordinal to hand out. The second
        /// prefixes each repeated header with its ordinal through klYazi.inBrackets and Anx_SPC,
        /// then increments Value. Example: headers A, B, A give A=2 and B=1, so the first A gets a
        /// prefix built from 1, the second from 2, and B stays plain. A null Header makes the
        /// dictionary throw ArgumentNullException.
        /// </summary>
        public void fnIshleSutunHeaders()
        {
            Dictionary<string, Obnero.Ortak.Ikili<int, int>> tekrarBulucu = new Dictionary<string, Obnero.Ortak.Ikili<int, int>>();
            foreach (TekExcelSutunu_Temel bir in bilgiOkuyucular)
            {
                string idHeader = (bir.Header);
                if (!tekrarBulucu.ContainsKey(idHeader))
                {
                    tekrarBulucu.Add(idHeader, new Obnero.Ortak.Ikili<int, int>(0, 1));
                }
                tekrarBulucu[idHeader].Key++;
            }
            foreach (TekExcelSutunu_Temel bir in bilgiOkuyucular)
            {
                string id = (bir.Header);
                // A column with DoAddIndexToHeaderForSameColumns false still counts toward Key,
                // but it keeps its plain header and does not use up an ordinal.
                if (bir.DoAddIndexToHeaderForSameColumns && tekrarBulucu[id].Key > 1)
                {
                    string id2 = id;
                    id = Dil.klYazi.Anx_SPC(Dil.klYazi.inBrackets(tekrarBulucu[id2].Value)) + id;
                    tekrarBulucu[id2].Value++;
                }
                // Assigned for every column, so rerunning after adding or renaming columns
                // recomputes all headers from scratch.
                bir.sluj_reelHeader = id;
            }
        }

        /// <summary>
        /// A cell written at its own row and column rather than through a column reader;
        /// span_columns is how many columns it covers, starting at 1.
        /// </summary>
        public class TekExcel_StatikBilgi
        {
            public object Value { get; set; }
            public int row { get; set; }
            public int column { get; set; }
            public bool isBold { get; set; }
            public bool isColorBlue { get; set; }
            public double en { get; set; }
            public double boy { get; set; }
            public bool isEtrafiCerceveli { get; set; }
            public bool doWrapText { get; set; }
            public int span_columns { get; set; }
            public Tipler._enCellDataFormat dataFormat { get; set; }
            public Obnero.Ortak.HAlign hAlign { get; set; }
            public Obnero.Ortak.VAlign vAlign { get; set; }
            public bool doAutoFitThisColumn { get; set; }

            public TekExcel_StatikBilgi()
            {
                Value = null;
                row = 1;
                column = 1;
                isBold = false;
                isColorBlue = false;
                en = 0;
                boy = 0;
                isEtrafiCerceveli = false;
                doWrapText = false;
                span_columns = 1;
                dataFormat = Tipler._enCellDataFormat._Belirsiz;
                doAutoFitThisColumn = false;
                hAlign = Obnero.Ortak.HAlign.AsIs;
                vAlign = Obnero.Ortak.VAlign.AsIs;
            }

            /// <summary>
            /// Runs aksiyon on this instance and returns it, so an instance can be created and
            /// configured in one expression; a null aksiyon leaves it unchanged.
            /// </summary>
            public TekExcel_StatikBilgi _fnBununlaDo(System.Action<TekExcel_StatikBilgi> aksiyon)
            {
                if (aksiyon != null) { aksiyon(this); }
                return this;
            }
        }

        /// <summary>
        /// One report column; every formatting setter returns the same instance so calls can be
        /// chained, e.g. column.formatAsText().fnWrap(true).HideColumn().
        /// </summary>
        public class TekExcelSutunu_Temel
        {
            private string _sluj_reelHeader;

            public string IdOfColumn { get; set; }
            public string Header { get; set; }
            public bool DoHideThisColumn { get; set; }
            public System.Func<object, object> fnDegerAlici { get; set; }
            public int sutun_bunun { get; set; }

            public object birUstununYazisi { get; set; }
            public object ikiUstununYazisi { get; set; }
            public int birUstununMergeSayisi { get; set; }
            public int ikiUstununMergeSayisi { get; set; }
            public bool DoAddIndexToHeaderForSameColumns { get; set; }
            public bool WrapText { get; set; }
            public double Width { get; set; }
            public double MinWidth { get; set; }
            public Tipler._enAlign vAlign { get; set; }
            public Tipler._enAlign hAlign { get; set; }
            public Tipler._enCellDataFormat dataFormat { get; set; }
            public System.Action<Syncfusion.XlsIO.IRange, object> aksiyonDoYazilanHucreyle { get; set; }




            /// <summary>
            /// The base version ignores tertipNomer and delegates to fnDegerAlici. The constructor
            /// leaves fnDegerAlici null, so it must be assigned before any cell is read, or the
            /// call throws NullReferenceException.
            /// </summary>
            public virtual object fnAlHucreDegeriniFromKaynakObje(object bilgiObjesi, int tertipNomer)
            {
                return fnDegerAlici(bilgiObjesi);
            }

            /// <summary>
            /// Returns the header set by fnIshleSutunHeaders; otherwise it falls back to Header, or
            /// to OrtElz.BOSH when Header is null. Assigning null restores the fallback.
            /// </summary>
            public string sluj_reelHeader
            {
                get
                {
                    if (_sluj_reelHeader == null)
                    {
                        if (Header == null)
                        {
                            return Obnero.Ortak.OrtElz.BOSH;
                        }
                        return Header;
                    }
                    return _sluj_reelHeader;
                }
                set
                {
                    _sluj_reelHeader = value;
                }
            }

            /// <summary>
            /// Leaves dataFormat, both alignments, Width and MinWidth at their type defaults;
            /// duplicate-header numbering starts switched on.
            /// </summary>
            public TekExcelSutunu_Temel()
            {
                Header = Obnero.Ortak.OrtElz.BOSH;
                fnDegerAlici = null;
                sutun_bunun = 1;
                birUstununYazisi = Obnero.Ortak.OrtElz.BOSH;
                ikiUstununYazisi = Obnero.Ortak.OrtElz.BOSH;
                birUstununMergeSayisi = 1;
                ikiUstununMergeSayisi = 1;
                DoAddIndexToHeaderForSameColumns = true;
                WrapText = false;
                aksiyonDoYazilanHucreyle = null;
            }

            public TekExcelSutunu_Temel formatAsDecimal2Decimals()
            {
                dataFormat = Tipler._enCellDataFormat.Decimal_2decimals;
                return this;
            }

            public TekExcelSutunu_Temel formatAsDate_dd_MM_yyyy_HH_mm()
            {
                dataFormat = Tipler._enCellDataFormat.Date_dd_MM_yyyy_HH_mm;
                return this;
            }

            public TekExcelSutunu_Temel formatAsDate_dd_MM_yyyy()
            {
                dataFormat = Tipler._enCellDataFormat.Date_dd_MM_yyyy;
                return this;
            }

            public TekExcelSutunu_Temel formatAsText()
            {
                dataFormat = Tipler._enCellDataFormat.Text;
                return this;
            }

            public TekExcelSutunu_Temel fnHide(bool isHidden)
            {
                DoHideThisColumn = isHidden;
                return this;
            }

            public TekExcelSutunu_Temel fnAlignH(Tipler._enAlign hiza)
            {
                this.hAlign = hiza;
                return this;
            }

            public TekExcelSutunu_Temel fnAlignV(Tipler._enAlign hiza)
            {
                this.vAlign = hiza;
                return this;
            }

            public TekExcelSutunu_Temel fnWrap(bool doWrap)
            {
                WrapText = doWrap;
                return this;
            }

            public TekExcelSutunu_Temel HideColumn()
            {
                return fnHide(true);
            }
            public TekExcelSutunu_Temel UnHideColumn()
            {
                return fnHide(false);
            }

            public TekExcelSutunu_Temel DoSutunle(System.Action<TekExcelSutunu_Temel> do_this)
            {
                if (do_this != null) { do_this(this); }
                return this;
            }

            /// <summary>
            /// Replaces any earlier callback; only one per column is kept.
            /// </summary>
            public TekExcelSutunu_Temel DoYazilanHucreyle(System.Action<Syncfusion.XlsIO.IRange, object> bunuYap)
            {
                this.aksiyonDoYazilanHucreyle = bunuYap;
                return this;
            }

            /// <summary>
            /// IdOfColumn holds the fnSha256Hash result of the given text, not the text itself.
            /// </summary>
            public TekExcelSutunu_Temel fnSetId(string idforhashing)
            {
                IdOfColumn = Obnero.Ortak.Uzantilar_String.fnSha256Hash(idforhashing);
                return this;
            }
        }

        /// <summary>
        /// Row-number column: its Header is the localized common_rowNumber_generally text, and its
        /// IdOfColumn is the fixed "row_number" rather than a hash.
        /// </summary>
        public class TekExcelSutunu_Ozel_SiraNo : TekExcelSutunu_Temel
        {
            public TekExcelSutunu_Ozel_SiraNo()
            {
                this.Header = Dil.klYazi.ToYazi(enYazilar.common_rowNumber_generally);
                this.IdOfColumn = "row_number";
            }

            /// <summary>
            /// Returns the ordinal passed in by the caller as the cell value, so this column never
            /// needs fnDegerAlici.
            /// </summary>
            public override object fnAlHucreDegeriniFromKaynakObje(object bilgiObjesi, int tertipNomer)
            {
                return tertipNomer;
            }
        }



    }
}
