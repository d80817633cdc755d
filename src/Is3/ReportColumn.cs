/*
 * Defines report grid columns as plain data and builds the whole column list for each report
 * screen. A ReportColumn holds a header function, the bound row property, alignment, initial
 * width, filter and sort flags, optional custom cell content and an optional click handler. Its
 * set_ methods change the instance and return it, so settings chain after creation. The static
 * fnAdd helpers create one column, append it to the caller's list and return it, which is how a
 * later column reaches an earlier column's id for merging. fnConstruct starts a fresh list and
 * passes it through one builder per report family, and each builder adds columns only for the
 * report types it checks. Click handlers read the row from the clicked control and open a record,
 * a pick list or another report.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Documents;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Layout;
using Avalonia.Media;
using Is3.Converters;
using Is3.Dil;
using Is3.Islemler;
using Is3.Islemler.Raporlar;
using Is3.Tipler;
using Is3.VMler;
using Obnero.Ortak;
using AvaCommon;
using Obnero.Ortak.Arama;
using static Obnero.Ortak.SqlMap;
using MyCouch;
using MyCouch.Requests;
using MyCouch.Responses;
using Newtonsoft.Json;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Is3
{
    /// <summary>
    /// Each column is configured while the list is being built. After that only
    /// CanHyperlinkBeClicked has a public setter, and every other property changes only through the
    /// factories or the set_ methods. UniqueId is the one member assigned in the constructor, and
    /// the rest start from their initializers or type defaults.
    /// </summary>
    public class ReportColumn : I_UniqueId
    {
        #region def
        /// <summary>
        /// The header is a function so localized text is evaluated at display time.
        /// </summary>
        public Func<string> ColumnHeader { get; private set; }
        /// <summary>
        /// Property path read from each row. Most columns pass a member name through nameof and
        /// some pass a literal string. Per-book and per-warehouse columns pass an id in square
        /// brackets, which the binding treats as an indexer. It holds OrtElz.BOSH until a factory
        /// sets it, and every factory here does set it from its argument.
        /// </summary>
        public string BindToProperty { get; private set; } = OrtElz.BOSH;
        /// <summary>
        /// Cell alignment. The text factories take it as an argument, the overloads without one
        /// pass _enAlign._belirsiz, and set_align_center or set_align_right later in a chain
        /// overwrite whatever the factory stored.
        /// </summary>
        public _enAlign Align { get; private set; }

        /// <summary>
        /// Column id used for merging and for the special-code columns, which get ids such as
        /// "specialcode_1". Columns built without set_attachedProps_columnId keep OrtElz.BOSH here,
        /// for example the per-book columns of the customer report, the per-warehouse columns of
        /// the stock report and the currency column merged into the cash amount.
        /// </summary>
        public string AttachedProp_columnId { get; private set; } = OrtElz.BOSH;

        /// <summary>
        /// Optional builder for a cell's own content, called with the bound row. It stays null
        /// unless set_customContent is called. The helpers at the end of the class return functions
        /// that create a new control on every call, so no control instance is shared between cells.
        /// </summary>
        public Func<object, object> CustomContent { get; private set; } = null;
        /// <summary>
        /// Optional test on the bound row that says whether the link in a cell can be clicked, and
        /// null when not set. For the invoice columns of the profit report the tests use the same
        /// null checks as the click handlers, so a cell counts as clickable exactly when its
        /// handler would open something.
        /// </summary>
        public Func<object, bool> CanHyperlinkBeClicked { get; set; } = null;
        /// <summary>
        /// Whether the user may hide this column. Defaults to true. The builders set it to false
        /// for the columns that the customer report adds from the calculating view model: the
        /// breakdown column, the salary column and each per-book column.
        /// </summary>
        public bool AllowShowHide { get; private set; } = true;
        /// <summary>
        /// Holds the name of a row property, not a color. That property supplies the background for
        /// each cell, so one column can show a different color on every row. Columns that never
        /// call set_background leave it null.
        /// </summary>
        public string BackgroundHexColorProperty { get; private set; }
        /// <summary>
        /// Typed as object, so any converter can be stored. The builders here pass new
        /// TarihUzunCevirici, TarihKisaCevirici or FiyatCevirici instances, and each column gets
        /// its own converter instance rather than a shared one.
        /// </summary>
        public object Converter { get; private set; }
        /// <summary>
        /// Requested position on screen. It stays null unless set_displayIndex received a positive
        /// number, so a column that asks for nothing keeps the place given by its order in the
        /// list.
        /// </summary>
        public int? DisplayIndex { get; private set; }
        /// <summary>
        /// Click handler for link columns. Every handler built here takes the row from the sender
        /// through FromDataContext, so the sender passed in must be a control whose data context is
        /// the row of the clicked cell.
        /// </summary>
        public EventHandler OnHyperlinkClick { get; private set; }
        /// <summary>
        /// Holds the column id of another column. The value is read when this setter is called, so
        /// the target column must already have its id set.
        /// </summary>
        public string MergeToColumn { get; private set; } = null;
        /// <summary>
        /// Only the hyperlink factory sets this to true. Text columns keep false, including those
        /// that carry custom content such as the stock total cell with its own invoice button.
        /// </summary>
        public bool IsHyperlinkColumn { get; private set; } = false;
        /// <summary>
        /// Set to true for the icon columns built with an empty header, whose custom content is the
        /// link itself. Every other column keeps false.
        /// </summary>
        public bool DoesHyperlinkFillColumn { get; private set; } = false;
        /// <summary>
        /// Tooltip text comes from a function, like the header, so it is read when needed and
        /// follows the current language. Only the icon columns set it in this class.
        /// </summary>
        public Func<string> fnToolTip { get; private set; } = null;
        /// <summary>
        /// Sorting must be turned on explicitly. Only the invoice list and the cash list call
        /// set_attachedProps_allowSort, and only on a few of their columns, so every other column
        /// keeps false.
        /// </summary>
        public bool AttachedProp_allowSort { get; private set; } = false;
        /// <summary>
        /// Filtering is switched on together with its path in set_attachedProps_allowFilter, so a
        /// column with this flag set always has a filter path assigned in the same call.
        /// </summary>
        public bool AttachedProp_allowFilter { get; private set; } = false;
        /// <summary>
        /// Path used for filtering, which may differ from BindToProperty. The profit report's date
        /// column shows sluj_Tarihi but filters on sluj_realTarihi, and the invoice list's total
        /// shows GUI_ToplamPara but filters on ToplamPara.
        /// </summary>
        public string AttachedProp_bindingPath { get; private set; } = OrtElz.BOSH;
        /// <summary>
        /// Starting width. Columns that never call set_initialWidth keep 0, as in the currency rate
        /// report, the goods movement report and the draft invoice report, where no widths are
        /// given at all.
        /// </summary>
        public double InitialWidth { get; private set; }
        public Guid UniqueId { get; private set; }
        #endregion def
        #region factory
        public ReportColumn()
        {
            // Every instance gets a fresh id, so two columns with the same bound property still
            // differ.
            UniqueId = Guid.NewGuid();
        }
        /// <summary>
        /// Each set_ method assigns one setting on this instance and returns the same instance, so
        /// calls chain straight after a factory. Calling the same setter twice keeps the last
        /// value.
        /// </summary>
        public ReportColumn set_converter(object converter)
        {
            Converter = converter;
            return this;
        }
        /// <summary>
        /// Takes the name of a row property that supplies a background color, not a color value.
        /// The day result, returned sales, invoice list and goods movement reports use it.
        /// </summary>
        public ReportColumn set_background(string propertyForBackgroundHtmlHexColor)
        {
            BackgroundHexColorProperty = propertyForBackgroundHtmlHexColor;
            return this;
        }
        /// <summary>
        /// Replaces the normal cell content with whatever the function returns for the row. Passing
        /// null puts the property back to its unset state.
        /// </summary>
        public ReportColumn set_customContent(Func<object, object> customContent)
        {
            CustomContent = customContent;
            return this;
        }
        /// <summary>
        /// Lets the clickability test be set inside a factory chain. The property also has a public
        /// setter, so it can be assigned directly as well.
        /// </summary>
        public ReportColumn set_canHyperlinkBeClicked(Func<object, bool> canHyperlinkBeClicked)
        {
            CanHyperlinkBeClicked = canHyperlinkBeClicked;
            return this;
        }
        /// <summary>
        /// Used together with set_customContent on the icon columns, which also get an empty header
        /// and a tooltip.
        /// </summary>
        public ReportColumn set_doesHyperlinkFillColumn(bool doesHyperlinkFillColumn)
        {
            DoesHyperlinkFillColumn = doesHyperlinkFillColumn;
            return this;
        }
        /// <summary>
        /// Only positive values are stored. A display index asked for by the stock report's
        /// warehouse loop is either -1, which is ignored, or i + 2, which starts at 2.
        /// </summary>
        public ReportColumn set_displayIndex(int displayIndex)
        {
            // Zero and negative values are ignored and leave DisplayIndex null. Callers pass -1 to
            // mean "no fixed position", and 0 can never be set through this method.
            if (displayIndex > 0)
            {
                DisplayIndex = displayIndex;
            }

            return this;
        }
        /// <summary>
        /// Passing false keeps the column out of show/hide choices. The builders do this only for
        /// columns that depend on the calculation options of the customer report.
        /// </summary>
        public ReportColumn set_allowShowHide(bool allowShowHide)
        {
            AllowShowHide = allowShowHide;
            return this;
        }

        /// <summary>
        /// Stored as given. No check is made for an empty id or for an id already used by another
        /// column in the same list.
        /// </summary>
        public ReportColumn set_attachedProps_columnId(string columnId)
        {
            AttachedProp_columnId = columnId;
            return this;
        }
        /// <summary>
        /// Enables filtering and records its path in one step, so a column can't have filtering
        /// switched on without a path. No setter turns filtering off again once it is on.
        /// </summary>
        public ReportColumn set_attachedProps_allowFilter(string bindingPath)
        {
            AttachedProp_allowFilter = true;
            AttachedProp_bindingPath = bindingPath;
            return this;
        }
        /// <summary>
        /// Sets only the flag. Sorting has no path of its own here, and there is no way to clear
        /// the flag later.
        /// </summary>
        public ReportColumn set_attachedProps_allowSort()
        {
            AttachedProp_allowSort = true;
            return this;
        }
        public ReportColumn set_align_center()
        {
            Align = _enAlign.center;
            return this;
        }
        /// <summary>
        /// Right alignment maps to _enAlign.end, the same value builders pass directly when they
        /// give _enAlign.end to a text factory.
        /// </summary>
        public ReportColumn set_align_right()
        {
            Align = _enAlign.end;
            return this;
        }
        /// <summary>
        /// Stored as given. No minimum or maximum is applied, and columns that never call this keep
        /// 0.
        /// </summary>
        public ReportColumn set_initialWidth(double width)
        {
            InitialWidth = width;
            return this;
        }
        public ReportColumn set_ToolTip(Func<string> toolTipFn)
        {
            fnToolTip = toolTipFn;
            return this;
        }
        /// <summary>
        /// Worked cases: the cash list's currency column passes "amount_source" from the amount
        /// column, the customer report's icon column passes "customer", and the stock reports'
        /// product card icon passes "product_name".
        /// </summary>
        public ReportColumn set_mergeToColumn(string column_id)
        {
            MergeToColumn = column_id;
            return this;
        }
        #endregion factory
        #region static
        /// <summary>
        /// The overloads only adapt the header and the alignment, and all of them end in the
        /// Func&lt;string&gt; overload. An enYazilar header is wrapped in a lambda that calls
        /// ToYazi, so the translation is looked up each time the header is read.
        /// </summary>
        public static ReportColumn fnAddTextColumn(List<ReportColumn> myGrid, enYazilar baslik, string bindToProperty)
        {
            // Without an alignment argument the column gets _enAlign._belirsiz, which later
            // setters in the chain can replace.
            return fnAddTextColumn(myGrid, baslik, bindToProperty, _enAlign._belirsiz);
        }
        /// <summary>
        /// A plain string header is captured in a lambda that always returns the same text. Such a
        /// header does not follow a language change, unlike an enYazilar header.
        /// </summary>
        public static ReportColumn fnAddTextColumn(List<ReportColumn> myGrid, string baslik, string bindToProperty)
        {
            return fnAddTextColumn(myGrid, () => baslik, bindToProperty, _enAlign._belirsiz);
        }
        public static ReportColumn fnAddTextColumn(List<ReportColumn> myGrid, enYazilar baslik, string bindToProperty, _enAlign hiza)
        {
            return fnAddTextColumn(myGrid, () => baslik.ToYazi(), bindToProperty, hiza);
        }
        /// <summary>
        /// All text-column overloads end here. The header is stored as a function so it is read
        /// when shown rather than fixed at creation.
        /// </summary>
        public static ReportColumn fnAddTextColumn(List<ReportColumn> myGrid, Func<string> baslik, string bindToProperty, _enAlign hiza)
        {
            // The object initializer sets the header, the path and the alignment. Every other
            // property keeps its default until the chain that follows changes it.
            var nevi = new ReportColumn()
            {
                ColumnHeader = baslik,
                BindToProperty = bindToProperty,
                Align = hiza
            };

            // Appends to the caller's list before returning the column. List order is column
            // order, and nothing here checks for a duplicate path or id.
            myGrid.Add(nevi);
            return nevi;
        }
        /// <summary>
        /// Same header and alignment adaptation as the text overloads, also ending in the
        /// Func&lt;string&gt; overload, with the click handler passed through unchanged.
        /// </summary>
        public static ReportColumn fnAddHyperlinkColumn(List<ReportColumn> myGrid, enYazilar baslik, string bindToProperty, EventHandler tiklaninca)
        {
            return fnAddHyperlinkColumn(myGrid, baslik, bindToProperty, tiklaninca, _enAlign._belirsiz);
        }
        public static ReportColumn fnAddHyperlinkColumn(List<ReportColumn> myGrid, enYazilar baslik, string bindToProperty, EventHandler tiklaninca, _enAlign hiza)
        {
            return fnAddHyperlinkColumn(myGrid, () => baslik.ToYazi(), bindToProperty, tiklaninca, hiza);
        }
        /// <summary>
        /// Like the text column, but it also marks the cell as a link and stores the click handler.
        /// </summary>
        public static ReportColumn fnAddHyperlinkColumn(List<ReportColumn> myGrid, Func<string> baslik, string bindToProperty, EventHandler tiklaninca, _enAlign hiza)
        {
            // Only this factory sets IsHyperlinkColumn and OnHyperlinkClick. Both have private
            // setters and no set_ method, so a text column can't be turned into a link later.
            var nevi = new ReportColumn()
            {
                IsHyperlinkColumn = true,
                ColumnHeader = baslik,
                BindToProperty = bindToProperty,
                OnHyperlinkClick = tiklaninca,
                Align = hiza
            };

            myGrid.Add(nevi);
            return nevi;
        }
        /// <summary>
        /// A special-code column for slot ozSiraNo. The header comes from the configured code name,
        /// the filter uses the bound property, and the id is "specialcode_" plus the number, for
        /// example "specialcode_3".
        /// </summary>
        public static ReportColumn fnAddOzelKodSutunu(List<ReportColumn> myGrid, int ozSiraNo, string bindToProperty)
        {
            // Built on the text factory with centered alignment, then chained to switch on
            // filtering on the same property, set width 125 and assign the id.
            return fnAddTextColumn(myGrid, () => Dil.klYazi.fnOzelKodAdi(ozSiraNo), bindToProperty, _enAlign.center)
                .set_attachedProps_allowFilter(bindToProperty)
                .set_initialWidth(125)
                .set_attachedProps_columnId("specialcode_" + ozSiraNo)
                ;
        }
        #endregion static
        /// <summary>
        /// Builds the column list for one report. Every helper below checks the report type itself
        /// and adds nothing when it doesn't match, so a type no block handles gives an empty list.
        /// Columns appear in the order they are added, so the order of these calls sets the
        /// on-screen order unless a column has its own display index.
        /// </summary>
        public static List<ReportColumn> fnConstruct(enAppPart tip, VMler.vmRapor_Base parBununlaHesaplandi = null)
        {
            // A new list on every call, filled with new column objects, so two reports never share
            // columns or column state.
            List<ReportColumn> myGrid = new List<ReportColumn>();

            // The four family builders run for every report type. Each one adds nothing when the
            // type is not one it checks, so their order only matters for types that more than one
            // of them would handle.
            _fnConstruct_Musteri(myGrid, tip, parBununlaHesaplandi);
            _fnConstruct_Urun(myGrid, tip, parBununlaHesaplandi);
            _fnConstruct_GelirGider(myGrid, tip, parBununlaHesaplandi);
            _fnConstruct_Para(myGrid, tip, parBununlaHesaplandi);

            // The invoice and cash list builders take no report type, so the type check is made
            // here before calling them.
            if (tip == enAppPart.Hasabat_Haryt_FakturalarynSanawy)
            {
                _fnConstruct_List_Fatura(myGrid, parBununlaHesaplandi);
            }

            if (tip == enAppPart.Hasabat_PullarynHereketleri)
            {
                _fnConstruct_List_Kasa(myGrid, parBununlaHesaplandi);
            }

            // Error report. Each row is an _rprYanlislar holding either an invoice error or a cash
            // error, and its type cell is the link to the record behind the error.
            if (tip == enAppPart.Hasabat_Yalnyslar)
            {
                fnAddHyperlinkColumn(myGrid, enYazilar.common_type_generally, nameof(_rprYanlislar.sluj_Tipi), async (x, y) =>
                {
                    // The row comes from the clicked control's data context and is read as
                    // _rprYanlislar.
                    var bu = x.FromDataContext<_rprYanlislar>();

                    // The row holds either an invoice error or a cash error, and this flag picks
                    // which record to open.
                    if (bu.isFaturaYanlisi)
                    {
                        // The id is read from fatBu, so an invoice error row needs fatBu set. The
                        // cash branch reads kasaBu in the same way.
                        await _HyperlinkTiklandi.JenerikTiklama(typeof(Fatura), bu.fatBu.Id, true);
                    }
                    else
                    {
                        await _HyperlinkTiklandi.JenerikTiklama(typeof(KassaHerekedi), bu.kasaBu.Id, true);
                    }
                })
               .set_attachedProps_allowFilter(nameof(_rprYanlislar.sluj_Tipi))
               .set_attachedProps_columnId("type");

                // The date is shown through TarihUzunCevirici, and the filter uses the same
                // property as the display.
                fnAddTextColumn(myGrid, enYazilar.date_dateOfEvent_generally, nameof(_rprYanlislar.sluj_Tarihi), _enAlign.center)
                    .set_converter(new TarihUzunCevirici())
                    .set_attachedProps_allowFilter(nameof(_rprYanlislar.sluj_Tarihi))
                    .set_attachedProps_columnId("date");

                fnAddTextColumn(myGrid, enYazilar.common_label_codeOf, nameof(_rprYanlislar.sluj_KoduTxt), _enAlign.center)
                    .set_attachedProps_allowFilter(nameof(_rprYanlislar.sluj_KoduTxt))
                    .set_attachedProps_columnId("invoice_code");

                // Opens the terminal stored on the error itself through yln_terminal, not a
                // terminal taken from the invoice or the cash entry.
                fnAddHyperlinkColumn(myGrid, enYazilar.rpr_Yanlislar_TerminalYanlisOlarakIsaretleyen, nameof(_rprYanlislar.sluj_Terminal), async (x, y) =>
                {
                    var bu = x.FromDataContext<_rprYanlislar>();

                    await _HyperlinkTiklandi.JenerikTiklama(typeof(Terminal), bu.sluj_kendisiYanlisin.yln_terminal, false);
                })
             .set_attachedProps_allowFilter(nameof(_rprYanlislar.sluj_Terminal))
             .set_attachedProps_columnId("terminal");

                // Note column, centered and filtered on the same property it shows.
                fnAddTextColumn(myGrid, enYazilar.common_noteSingular_generally, nameof(_rprYanlislar.sluj_Bellik), _enAlign.center)
                    .set_attachedProps_allowFilter(nameof(_rprYanlislar.sluj_Bellik))
                    .set_attachedProps_columnId("note");
            }

            // Audit report. Rows are AramaNetije_TekSatir, whose generic fields Ek1 to Ek8 each
            // feed one column in order after the link column on Adi.
            if (tip == enAppPart.Hasabat_Audit)
            {
                // The handler is synchronous: it calls fnTiklandiWakaMenusu with the row's Id and
                // returns without awaiting anything.
                fnAddHyperlinkColumn(myGrid, enYazilar.waka_haysyWaka, nameof(AramaNetije_TekSatir.Adi), (x, y) =>
                {
                    BazDbInfo.neAraniyorDesc.fnTiklandiWakaMenusu(x.FromDataContext<AramaNetije_TekSatir>().Id);
                })
             .set_align_center()
             .set_attachedProps_allowFilter(nameof(AramaNetije_TekSatir.Adi))
             .set_attachedProps_columnId("whichevent");

                // The row number column is centered but has no filter path, so filtering is not
                // switched on for it.
                fnAddTextColumn(myGrid, enYazilar.common_rowNumber_generally, nameof(AramaNetije_TekSatir.Ek1))
                    .set_align_center()
                     .set_attachedProps_columnId("ordinal");
                fnAddTextColumn(myGrid, enYazilar.waka_namaninWakasy, nameof(AramaNetije_TekSatir.Ek2))
                    .set_align_center()
                    .set_attachedProps_allowFilter(nameof(AramaNetije_TekSatir.Ek2))
                    .set_attachedProps_columnId("eventofwhat");
                fnAddTextColumn(myGrid, enYazilar.common_label_name, nameof(AramaNetije_TekSatir.Ek3))
                     .set_attachedProps_allowFilter(nameof(AramaNetije_TekSatir.Ek3))
                     .set_attachedProps_columnId("name");
                fnAddTextColumn(myGrid, enYazilar.common_noteSingular_generally, nameof(AramaNetije_TekSatir.Ek4))
                     .set_attachedProps_allowFilter(nameof(AramaNetije_TekSatir.Ek4))
                     .set_attachedProps_columnId("note");
                fnAddTextColumn(myGrid, enYazilar.uytgeme_db_uniqueid, nameof(AramaNetije_TekSatir.Ek5))
                    .set_align_center()
                    .set_attachedProps_allowFilter(nameof(AramaNetije_TekSatir.Ek5))
                    .set_attachedProps_columnId("dbid");
                fnAddTextColumn(myGrid, enYazilar.uytgeme_device, nameof(AramaNetije_TekSatir.Ek6))
                    .set_align_center()
                    .set_attachedProps_allowFilter(nameof(AramaNetije_TekSatir.Ek6))
                    .set_attachedProps_columnId("device");
                fnAddTextColumn(myGrid, enYazilar.uytgeme_terminal, nameof(AramaNetije_TekSatir.Ek7))
                    .set_align_center()
                    .set_attachedProps_allowFilter(nameof(AramaNetije_TekSatir.Ek7))
                    .set_attachedProps_columnId("terminal");
                // The modification date keeps the default alignment and sets no filter.
                fnAddTextColumn(myGrid, enYazilar.uytgeme_tarih, nameof(AramaNetije_TekSatir.Ek8))
                  .set_attachedProps_columnId("modifydate");
            }

            // Day result report. Each row is one _rprGunSonucu.BirGrup holding a group of invoices
            // or cash entries, together with the date range, group type, books and voided flag
            // that the group link reuses.
            if (tip == enAppPart.Hasabat_BirGununNetijesi)
            {
                // The first column is colored per row through sluj_fon_rengi and starts at width
                // 226.
                fnAddTextColumn(myGrid, enYazilar.common_qstWhatIsThis, nameof(_rprGunSonucu.BirGrup.sluj_fatKasaYazisi), _enAlign.begin)
                         .set_attachedProps_columnId("whichone")
                         .set_attachedProps_allowFilter(nameof(_rprGunSonucu.BirGrup.sluj_fatKasaYazisi))
                         .set_background(nameof(_rprGunSonucu.BirGrup.sluj_fon_rengi))
                         .set_initialWidth(226).set_attachedProps_columnId("whichone");

                // Shows whether the group holds voided transactions, read from GUI_IsYanlis and
                // filtered on the same property.
                fnAddTextColumn(myGrid, enYazilar.common_qstIsVoidedTransactionTitle, nameof(_rprGunSonucu.BirGrup.GUI_IsYanlis), _enAlign.center)
                         .set_attachedProps_columnId("isinvalid")
                         .set_attachedProps_allowFilter(nameof(_rprGunSonucu.BirGrup.GUI_IsYanlis))
                         .set_initialWidth(95);

                // The group name is the link. A click offers a short choice list, then either
                // opens a full report or runs a simple search, and in both cases the search is
                // narrowed to this group.
                fnAddHyperlinkColumn(myGrid, enYazilar.common_type_generally, nameof(_rprGunSonucu.BirGrup.groupName), async (x, y) =>
                {
                    // The row is read as a BirGrup from the clicked control's data context.
                    var rowData = x.FromDataContext<_rprGunSonucu.BirGrup>();

                    // The plain list is always the first choice. Its text is compared again below
                    // to tell which choice was picked.
                    var comboItems = new List<string>() {
                        enYazilar.action_do_displayTheList.ToYazi(),
                    };
                    // neyinAramasi decides which full report may be offered. The second choice
                    // text joins a generic report label with that report's name.
                    if (rowData.neyinAramasi == neAraniyor.Fatura)
                    {
                        comboItems.Add(enYazilar.other_reportGeneric.Anx_CLN().Anx(enYazilar.UI_EnUst_Raporlar_Urun_FaturaListesi));
                    }
                    else if (rowData.neyinAramasi == neAraniyor.Kasa)
                    {
                        comboItems.Add(enYazilar.other_reportGeneric.Anx_CLN().Anx(enYazilar.UI_EnUst_Raporlar_ParaAkishlari));
                    }

                    // The first item always shows the plain list. A second item opens the full
                    // report and is offered only for invoice and cash groups. For any other group
                    // only the first item exists, so the simple-search branch runs.
                    await OrtElz.NetijeyleDo(Helper_Arama.fnBasitArama_ValsString(comboItems), async (gzl) =>
                    {
                        // The choice is matched by its localized text. Both sides call ToYazi on
                        // the same enum, so they match as long as the language doesn't change
                        // between them.
                        if (gzl.TekSonuc_Yen != enYazilar.action_do_displayTheList.ToYazi())
                        {
                            // Opening the invoice report also needs the terminal's permission.
                            // Without it the selection does nothing.
                            if (rowData.neyinAramasi == neAraniyor.Fatura && OrtElz.terminalCur.izinler_Genel.Rapor_Urun_FaturaListesi)
                            {
                                // The waiting window is started before the report opens and
                                // stopped after the awaited open returns.
                                await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Start();

                                // Opens the invoice list report and hands its document to the
                                // callback, which fills the report's search and passes it to the
                                // report's view model.
                                await LANTAFEN.AppParts.fnOpenThisPart(enAppPart.Hasabat_Haryt_FakturalarynSanawy, null,
                                    async dok =>
                                    {
                                        // The document's data context is read as the invoice
                                        // report view model, which receives the prepared search at
                                        // the end of the callback.
                                        var vm = OrtElz.VerDataContextAsVM<vmRapor_Faturalar>(dok);
                                        // The "as" cast yields null if the default search
                                        // parameters are not of the invoice type.
                                        var z = BazDbInfo.verDescNeAraniyor(rowData.neyinAramasi).fn_default_params_for_search() as AraPar_Fatura;

                                        // The date range and group type come straight from the
                                        // row, so the report covers the same period and kind of
                                        // record as the group that was clicked.
                                        z.tarihBas = rowData.tarihBas;
                                        z.tarihSon = rowData.tarihSon;
                                        z.fatKasaTipi = rowData.groupType;

                                        // LongNoId means the group has no payment subtype, so the
                                        // default subtype filter is left alone.
                                        if (rowData.subGrupType != OrtElz.LongNoId)
                                        {
                                            // Only a real subtype id narrows the payment subtype;
                                            // the LongNoId case leaves the default in place.
                                            z.fatTipi_Odemenin = rowData.subGrupType;
                                        }

                                        if (rowData.parHesaps != null)
                                        {
                                            // Each search gets a deep copy of the row's book list,
                                            // so changing the search doesn't alter the row's data.
                                            z.tapylan_depder = rowData.parHesaps.DerinKopyaJson();
                                        }

                                        if (rowData.isYanlislar)
                                        {
                                            // Marks a voided-transaction group, so only voided
                                            // records are searched.
                                            z.gostYanl = YrdStrFormat.Degeri(enYanlisDogru.sadeceYanlislar);
                                        }

                                        // Results are passed as "all selected" with the prepared
                                        // parameters, so the opened report starts with this row's
                                        // narrowed search.
                                        await vm.fnBulunduFaturalar(new Bulunanlar<AraPar_Fatura>()
                                        {
                                            sonucTipi = enAramaSonucu.hepsiSecildi,
                                            ParamsArama = z
                                        });
                                    });

                                // Runs after the report has opened. If the permission check above
                                // failed, neither this stop nor the matching start runs.
                                await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Stop();
                            }
                            else if (rowData.neyinAramasi == neAraniyor.Kasa && OrtElz.terminalCur.izinler_Genel.Rapor_ParaAkishlari)
                            {
                                // Cash branch: the same steps against the money flow report, its
                                // view model and the cash search parameters.
                                await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Start();

                                await LANTAFEN.AppParts.fnOpenThisPart(enAppPart.Hasabat_PullarynHereketleri, null,
                                    async dok =>
                                    {
                                        var vm = OrtElz.VerDataContextAsVM<vmRapor_ParaAkishi>(dok);
                                        // Default search parameters for cash, cast with as to
                                        // AraPar_Kasa in the same way as the invoice branch.
                                        var z = BazDbInfo.verDescNeAraniyor(rowData.neyinAramasi).fn_default_params_for_search() as AraPar_Kasa;

                                        z.tarihBas = rowData.tarihBas;
                                        z.tarihSon = rowData.tarihSon;
                                        // Unlike the invoice branch, no payment subtype is copied
                                        // for cash groups, so only dates, group type, books and
                                        // the voided flag narrow the search.
                                        z.fatKasaTipi = rowData.groupType;
                                        if (rowData.parHesaps != null)
                                        {
                                            z.tapylan_depder = rowData.parHesaps.DerinKopyaJson();
                                        }

                                        if (rowData.isYanlislar)
                                        {
                                            z.gostYanl = YrdStrFormat.Degeri(enYanlisDogru.sadeceYanlislar);
                                        }

                                        // The results are handed over as all-selected with the
                                        // prepared parameters, like the invoice branch.
                                        await vm.fnBulunduKasaIslemleri(new Bulunanlar<AraPar_Kasa>()
                                        {
                                            sonucTipi = enAramaSonucu.hepsiSecildi,
                                            ParamsArama = z
                                        });
                                    });

                                await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Stop();
                            }
                        }
                        else
                        {
                            //basit arama
                            var neyinAramasi = rowData.neyinAramasi;
                            // Passed unchanged to the simple search as its second argument.
                            var guidPacgasy = false;

                            // The callback fills whichever parameter type the search created, with
                            // the same narrowing as the report branches.
                            await Helper_Arama.fnBasitAramaYap(neyinAramasi, guidPacgasy, default, jenPar =>
                            {
                                // The simple search hands back a generic parameter object, and the
                                // pattern match decides which fields can be set. A parameter of
                                // any other type is left as the search created it.
                                if (jenPar is AraPar_Fatura z)
                                {
                                    z.tarihBas = rowData.tarihBas;
                                    z.tarihSon = rowData.tarihSon;
                                    z.fatKasaTipi = rowData.groupType;

                                    // Same LongNoId rule as the report branch: only a real subtype
                                    // narrows the payment subtype.
                                    if (rowData.subGrupType != OrtElz.LongNoId)
                                    {
                                        z.fatTipi_Odemenin = rowData.subGrupType;
                                    }

                                    if (rowData.parHesaps != null)
                                    {
                                        z.tapylan_depder = rowData.parHesaps.DerinKopyaJson();
                                    }

                                    if (rowData.isYanlislar)
                                    {
                                        z.gostYanl = YrdStrFormat.Degeri(enYanlisDogru.sadeceYanlislar);
                                    }
                                }
                                else if (jenPar is AraPar_Kasa z2)
                                {
                                    // Cash parameters get the dates, the group type, the books and
                                    // the voided flag, with no subtype, matching the cash report
                                    // branch.
                                    z2.tarihBas = rowData.tarihBas;
                                    z2.tarihSon = rowData.tarihSon;
                                    z2.fatKasaTipi = rowData.groupType;
                                    if (rowData.parHesaps != null)
                                    {
                                        z2.tapylan_depder = rowData.parHesaps.DerinKopyaJson();
                                    }

                                    if (rowData.isYanlislar)
                                    {
                                        z2.gostYanl = YrdStrFormat.Degeri(enYanlisDogru.sadeceYanlislar);
                                    }
                                }
                            });
                        }
                    });
                }, _enAlign.begin)
            .set_attachedProps_columnId("groupname")
            .set_attachedProps_allowFilter(nameof(_rprGunSonucu.BirGrup.groupName))
            .set_initialWidth(300);

                // Item count, aligned to the end through _enAlign.end, with width 82.
                fnAddTextColumn(myGrid, enYazilar.common_quantity_generally, nameof(_rprGunSonucu.BirGrup.itemCount), _enAlign.end)
             .set_attachedProps_columnId("itemscount")
             .set_attachedProps_allowFilter(nameof(_rprGunSonucu.BirGrup.itemCount))
             .set_initialWidth(82);

                // Group total, centered, with width 182 and a filter on the same property.
                fnAddTextColumn(myGrid, enYazilar.total_generally, nameof(_rprGunSonucu.BirGrup.toplamGrubun), _enAlign.center)
                         .set_attachedProps_columnId("grouptotal")
                         .set_attachedProps_allowFilter(nameof(_rprGunSonucu.BirGrup.toplamGrubun))
                         .set_initialWidth(182);
            }



            // The list may be empty when no builder handled the given type.
            return myGrid;
        }

        /// <summary>
        /// Profit and loss builder. The per-product and per-invoice views share one set of columns,
        /// with the stock column added only in the per-product view. The returned sales report and
        /// the returns-without-sales report each have their own set.
        /// </summary>
        private static void _fnConstruct_GelirGider(List<ReportColumn> myGrid, enAppPart tip, VMler.vmRapor_Base parBununlaHesaplandi = null)
        {
            if (tip == enAppPart.Hasabat_GirdejiCykdajy_HarydaGora || tip == enAppPart.Hasabat_GirdejiCykdajy_FakturaGora)
            {
                // The product name opens the product card by the row's UrunId.
                fnAddHyperlinkColumn(myGrid, enYazilar.common_skuProductSingular, nameof(_rprKarZarar_CikisTek.sluj_UrunAdi), async (x, y) =>
            {
                var rprGiris = x.FromDataContext<_rprKarZarar_CikisTek>();

                await _HyperlinkTiklandi.JenerikTiklama(typeof(Urun), rprGiris.UrunId, false);
            })
                .set_attachedProps_columnId("product_name")
                .set_attachedProps_allowFilter(nameof(_rprKarZarar_CikisTek.sluj_UrunAdi))
                .set_initialWidth(255);

                // Incoming invoice cell: opens the invoice of the incoming goods flow when the row
                // has one.
                fnAddHyperlinkColumn(myGrid, enYazilar.UI_Rpr_GelirGider_UruneGore_Fat_Giren, nameof(_rprKarZarar_CikisTek.sluj_FatGiren), async (x, y) =>
                {
                    var rprGiris = x.FromDataContext<_rprKarZarar_CikisTek>();

                    // Rows with no incoming flow stop here, which matches the clickability test
                    // set just below.
                    if (rprGiris.MalAkisi_Giris == null)
                    {
                        return;
                    }

                    await _HyperlinkTiklandi.JenerikTiklama(typeof(Fatura), rprGiris.MalAkisi_Giris.FaturaId, true);
                })
           .set_canHyperlinkBeClicked(bound_item =>
           {
               // This test matches the null check in the click handler, so the link looks
               // clickable only when an incoming flow exists.
               return bound_item is _rprKarZarar_CikisTek z && z.MalAkisi_Giris != null;
           })
                .set_align_center()
                .set_attachedProps_columnId("invoice_in")
                .set_attachedProps_allowFilter(nameof(_rprKarZarar_CikisTek.sluj_FatGiren))
                .set_initialWidth(122);

                // Outgoing invoice cell: same handling as the incoming one, using MalAkisi_Cikis.
                fnAddHyperlinkColumn(myGrid, enYazilar.UI_Rpr_GelirGider_UruneGore_Fat_Cikan, nameof(_rprKarZarar_CikisTek.sluj_FatCikan), async (x, y) =>
            {
                var rprGiris = x.FromDataContext<_rprKarZarar_CikisTek>();

                if (rprGiris.MalAkisi_Cikis == null)
                {
                    return;
                }

                await _HyperlinkTiklandi.JenerikTiklama(typeof(Fatura), rprGiris.MalAkisi_Cikis.FaturaId, true);
            })
           .set_canHyperlinkBeClicked(bound_item =>
           {
               // Same rule as the incoming invoice column, applied to the outgoing flow.
               return bound_item is _rprKarZarar_CikisTek z && z.MalAkisi_Cikis != null;
           })
                .set_align_center()
                .set_attachedProps_columnId("invoice_out")
                .set_attachedProps_allowFilter(nameof(_rprKarZarar_CikisTek.sluj_FatCikan))
                .set_initialWidth(122);

                // Quantity, aligned to the end, with width 105.
                fnAddTextColumn(myGrid, enYazilar.generic_amount_amountCount, nameof(_rprKarZarar_CikisTek.sluj_Miktar), _enAlign.end)
                         .set_attachedProps_columnId("count")
                         .set_attachedProps_allowFilter(nameof(_rprKarZarar_CikisTek.sluj_Miktar))
                         .set_initialWidth(105);

                // The displayed and filtered properties differ: sluj_Tarihi is shown while
                // sluj_realTarihi is filtered.
                fnAddTextColumn(myGrid, enYazilar.date_dateOfEvent_generally, nameof(_rprKarZarar_CikisTek.sluj_Tarihi), _enAlign.center)
                         .set_attachedProps_columnId("dateoftransaction")
                         .set_attachedProps_allowFilter(nameof(_rprKarZarar_CikisTek.sluj_realTarihi)) //realTarihi
                         .set_initialWidth(125);

                // The customer link opens sluj_must_id as a Kontragent.
                fnAddHyperlinkColumn(myGrid, enYazilar.common_customerSingular, nameof(_rprKarZarar_CikisTek.sluj_must_adi), async (x, y) =>
               {
                   var bu = x.FromDataContext<_rprKarZarar_CikisTek>();

                   await _HyperlinkTiklandi.JenerikTiklama(typeof(Kontragent), bu.sluj_must_id, false);
               })
           .set_canHyperlinkBeClicked(bound_item =>
           {
               // Placeholder and NoId customers give a non-clickable cell. The click handler
               // itself doesn't check again.
               return bound_item is _rprKarZarar_CikisTek z && !OrtElz._isSlujOrNoId(z.sluj_must_id);
           })
                .set_attachedProps_columnId("customer_1")
                .set_attachedProps_allowFilter(nameof(_rprKarZarar_CikisTek.sluj_must_adi))
                .set_initialWidth(132);
                // The second customer follows the same rule, using sluj_must2_id in both the
                // handler and the test.
                fnAddHyperlinkColumn(myGrid, enYazilar.common_customerSecondSingular, nameof(_rprKarZarar_CikisTek.sluj_must2_adi), async (x, y) =>
                {
                    var bu = x.FromDataContext<_rprKarZarar_CikisTek>();

                    await _HyperlinkTiklandi.JenerikTiklama(typeof(Kontragent), bu.sluj_must2_id, false);
                })
           .set_canHyperlinkBeClicked(bound_item =>
           {
               return bound_item is _rprKarZarar_CikisTek z && !OrtElz._isSlujOrNoId(z.sluj_must2_id);
           })
                .set_attachedProps_columnId("customer_2")
                .set_attachedProps_allowFilter(nameof(_rprKarZarar_CikisTek.sluj_must2_adi))
                .set_initialWidth(135);
                // The seller column shows the row's terminal name, centered, with width 90.
                fnAddTextColumn(myGrid, enYazilar.common_sellerSingular, nameof(_rprKarZarar_CikisTek.sluj_terminal_adi), _enAlign.center)
                         .set_attachedProps_columnId("terminal")
                         .set_attachedProps_allowFilter(nameof(_rprKarZarar_CikisTek.sluj_terminal_adi))
                         .set_initialWidth(90);


                // This concatenation produces a plain string, so the string overload is used. The
                // header is then fixed at the time of construction and does not follow a later
                // language change.
                fnAddTextColumn(myGrid,
                    enYazilar.price_priceSingular_inboundPrice.Anx_SPC() + enYazilar.each_single_one.inBrackets(), nameof(_rprKarZarar_CikisTek.sluj_FiyatGelen_Biri))
                         .set_align_center()
                         .set_attachedProps_columnId("price_in_single")
                         .set_attachedProps_allowFilter("birimFiyat_Gelen")
                         .set_initialWidth(158);

                // The filter paths of the price columns are literal strings rather than nameof, so
                // the compiler does not tie them to a member of the row type.
                fnAddTextColumn(myGrid,
                    enYazilar.price_priceSingular_inboundPrice, nameof(_rprKarZarar_CikisTek.sluj_FiyatGelen), _enAlign.end)
                         .set_attachedProps_columnId("price_in_total")
                         .set_attachedProps_allowFilter("toplamFiyat_Gelen")
                         .set_initialWidth(122);

                // The outbound unit price also uses the string overload, so its header is fixed at
                // construction as well. set_align_right then gives it end alignment.
                fnAddTextColumn(myGrid,
                    enYazilar.price_priceSingular_outboundPrice.Anx_SPC() + enYazilar.each_single_one.inBrackets(), nameof(_rprKarZarar_CikisTek.sluj_FiyatCikan_Biri))
                         .set_attachedProps_columnId("price_out_single")
                         .set_align_right()
                         .set_initialWidth(158)
                         .set_attachedProps_allowFilter("birimFiyat_Cikan");

                // Outbound total price, aligned to the end and filtered on its literal path.
                fnAddTextColumn(myGrid,
                    enYazilar.price_priceSingular_outboundPrice, nameof(_rprKarZarar_CikisTek.sluj_FiyatCikan), _enAlign.end)
                         .set_attachedProps_columnId("price_out_total")
                         .set_attachedProps_allowFilter("toplamFiyat_Cikan")
                         .set_initialWidth(122);

                // Difference shows sluj_Tapawut and filters on sluj_TapawutDecimal.
                fnAddTextColumn(myGrid,
                    enYazilar.difference_generally, nameof(_rprKarZarar_CikisTek.sluj_Tapawut), _enAlign.end)
                         .set_attachedProps_columnId("difference")
                         .set_attachedProps_allowFilter(nameof(_rprKarZarar_CikisTek.sluj_TapawutDecimal))
                         .set_initialWidth(103);

                // Profit or loss, centered, filtered on the same property it shows.
                fnAddTextColumn(myGrid,
                    enYazilar.profitloss_generally, nameof(_rprKarZarar_CikisTek.sluj_GirdejiCykdajy), _enAlign.center)
                         .set_attachedProps_columnId("profit_or_loss")
                         .set_attachedProps_allowFilter(nameof(_rprKarZarar_CikisTek.sluj_GirdejiCykdajy))
                         .set_initialWidth(150);

                // The stock-on-hand column exists only in the per-product view.
                if (tip == enAppPart.Hasabat_GirdejiCykdajy_HarydaGora)
                {
                    // Shows sluj_ostatok_yazi and filters on sluj_ostatok_sayi.
                    fnAddTextColumn(myGrid,
                enYazilar.common_qtyOfProductInStock_generally, nameof(_rprKarZarar_CikisTek.sluj_ostatok_yazi), _enAlign.center)
                     .set_attachedProps_columnId("instock")
                     .set_attachedProps_allowFilter(nameof(_rprKarZarar_CikisTek.sluj_ostatok_sayi))
                     .set_initialWidth(150);
                }

                // No alignment argument, so _belirsiz is stored first and set_align_center
                // replaces it in the chain.
                fnAddTextColumn(myGrid,
                      enYazilar.common_warehouse_inBound, nameof(_rprKarZarar_CikisTek.sluj_depo_gelen))
                      .set_attachedProps_columnId("warehouse_in")
                         .set_align_center()
                         .set_attachedProps_allowFilter(nameof(_rprKarZarar_CikisTek.sluj_depo_gelen))
                         .set_initialWidth(142);

                fnAddTextColumn(myGrid,
                      enYazilar.common_warehouse_outBound, nameof(_rprKarZarar_CikisTek.sluj_depo_giden))
                      .set_attachedProps_columnId("warehouse_out")
                         .set_align_center()
                         .set_attachedProps_allowFilter(nameof(_rprKarZarar_CikisTek.sluj_depo_giden))
                         .set_initialWidth(142);

                // Five special-code columns close the set, with ids specialcode_1 to specialcode_5
                // and headers from the configured code names.
                fnAddOzelKodSutunu(myGrid, 1, nameof(_rprKarZarar_CikisTek.sluj_oz1));
                fnAddOzelKodSutunu(myGrid, 2, nameof(_rprKarZarar_CikisTek.sluj_oz2));
                fnAddOzelKodSutunu(myGrid, 3, nameof(_rprKarZarar_CikisTek.sluj_oz3));
                fnAddOzelKodSutunu(myGrid, 4, nameof(_rprKarZarar_CikisTek.sluj_oz4));
                fnAddOzelKodSutunu(myGrid, 5, nameof(_rprKarZarar_CikisTek.sluj_oz5));
            }

            // Returned sales report. Rows are _rprKarZarar_AyrilanSatisTek, and the first column
            // links to the invoices involved in the return.
            if (tip == enAppPart.Hasabat_GirdejiCykdajy_GaytarylanSatyslar)
            {
                fnAddHyperlinkColumn(myGrid, enYazilar.UI_Rpr_GelirGider_ayrilanSatislar_wasFullyEliminated, nameof(_rprKarZarar_AyrilanSatisTek.sluj_isDolyWozwrat), async (x, y) =>
                {
                    // The row is read as _rprKarZarar_AyrilanSatisTek, and its lstDetaylarAyiran
                    // list feeds the pick list.
                    var kop = x.FromDataContext<_rprKarZarar_AyrilanSatisTek>();

                    // The user picks one of the related invoices. A null result means the user
                    // cancelled, and nothing opens.
                    var kayitBulunan = await Helper_Arama.fnBasitArama_ValsGeneric(kop.lstDetaylarAyiran, bir => bir.Value, default, x);

                    if (kayitBulunan != null)
                    {
                        // The pair's Key is passed as the invoice id, while its Value is the text
                        // shown in the pick list, as the selector bir => bir.Value shows.
                        await _HyperlinkTiklandi.JenerikTiklama(typeof(Fatura), kayitBulunan.Key, false);
                    }
                })
           .set_align_center()
                .set_attachedProps_columnId("isfullreturn")
                .set_attachedProps_allowFilter(nameof(_rprKarZarar_AyrilanSatisTek.sluj_isDolyWozwrat))
                .set_initialWidth(85);

                // The product name opens the product card by urunId.
                fnAddHyperlinkColumn(myGrid, enYazilar.common_skuProductSingular, nameof(_rprKarZarar_AyrilanSatisTek.sluj_UrunAdi), async (x, y) =>
                {
                    var rprGiris = x.FromDataContext<_rprKarZarar_AyrilanSatisTek>();

                    await _HyperlinkTiklandi.JenerikTiklama(typeof(Urun), rprGiris.urunId, false);
                })
                .set_attachedProps_columnId("product_name")
                .set_attachedProps_allowFilter(nameof(_rprKarZarar_AyrilanSatisTek.sluj_UrunAdi))
                .set_initialWidth(210);

                // The date is shown through TarihUzunCevirici and filtered on the same Tarihi
                // property.
                fnAddTextColumn(myGrid, enYazilar.date_dateOfEvent_generally, nameof(_rprKarZarar_AyrilanSatisTek.Tarihi), _enAlign.center)
                    .set_converter(new TarihUzunCevirici())
                    .set_attachedProps_columnId("dateoftransaction")
                    .set_attachedProps_allowFilter(nameof(_rprKarZarar_AyrilanSatisTek.Tarihi))
                    .set_initialWidth(106);

                // The invoice type cell is colored per row through sluj_fon_rengi.
                fnAddTextColumn(myGrid, enYazilar.common_type_generally, nameof(_rprKarZarar_AyrilanSatisTek.sluj_FaturaTipi), _enAlign.center)
                    .set_background(nameof(_rprKarZarar_AyrilanSatisTek.sluj_fon_rengi))
                    .set_attachedProps_columnId("invoice_type")
                    .set_attachedProps_allowFilter(nameof(_rprKarZarar_AyrilanSatisTek.sluj_FaturaTipi))
                    .set_initialWidth(100);

                // The invoice link opens the row's fatId.
                fnAddHyperlinkColumn(myGrid, enYazilar.common_invoiceSingular_generally, nameof(_rprKarZarar_AyrilanSatisTek.sluj_Fatura), async (x, y) =>
                {
                    var rprGiris = x.FromDataContext<_rprKarZarar_AyrilanSatisTek>();

                    await _HyperlinkTiklandi.JenerikTiklama(typeof(Fatura), rprGiris.fatId, true);
                })
                .set_align_center()
                .set_attachedProps_columnId("invoice_code")
                .set_attachedProps_allowFilter(nameof(_rprKarZarar_AyrilanSatisTek.sluj_Fatura))
                .set_initialWidth(100);

                // Warehouse and book columns are centered, each at width 100.
                fnAddTextColumn(myGrid, enYazilar.common_warehouseSingular, nameof(_rprKarZarar_AyrilanSatisTek.sluj_Depo), _enAlign.center)
                    .set_attachedProps_columnId("warehouse")
                    .set_attachedProps_allowFilter(nameof(_rprKarZarar_AyrilanSatisTek.sluj_Depo))
                .set_initialWidth(100);
                fnAddTextColumn(myGrid, enYazilar.common_bookSingular, nameof(_rprKarZarar_AyrilanSatisTek.sluj_Hesap), _enAlign.center)
                    .set_attachedProps_columnId("book")
                    .set_attachedProps_allowFilter(nameof(_rprKarZarar_AyrilanSatisTek.sluj_Hesap))
                    .set_initialWidth(100);
                // Customer links use mustId and must2Id, with the same placeholder and NoId test
                // as the profit report.
                fnAddHyperlinkColumn(myGrid, enYazilar.common_customerSingular, nameof(_rprKarZarar_AyrilanSatisTek.sluj_Musteri), async (x, y) =>
                {
                    var bu = x.FromDataContext<_rprKarZarar_AyrilanSatisTek>();

                    await _HyperlinkTiklandi.JenerikTiklama(typeof(Kontragent), bu.mustId, false);
                })
                .set_canHyperlinkBeClicked(bound_item =>
                {
                    return bound_item is _rprKarZarar_AyrilanSatisTek z && !OrtElz._isSlujOrNoId(z.mustId);
                })
                .set_attachedProps_columnId("customer_1")
                .set_attachedProps_allowFilter(nameof(_rprKarZarar_AyrilanSatisTek.sluj_Musteri))
                .set_initialWidth(162);

                fnAddHyperlinkColumn(myGrid, enYazilar.common_customerSecondSingular, nameof(_rprKarZarar_AyrilanSatisTek.sluj_Musteri_2), async (x, y) =>
                {
                    var bu = x.FromDataContext<_rprKarZarar_AyrilanSatisTek>();

                    await _HyperlinkTiklandi.JenerikTiklama(typeof(Kontragent), bu.must2Id, false);
                })
                .set_canHyperlinkBeClicked(bound_item =>
                {
                    return bound_item is _rprKarZarar_AyrilanSatisTek z && !OrtElz._isSlujOrNoId(z.must2Id);
                })
                .set_attachedProps_columnId("customer_2")
                .set_attachedProps_allowFilter(nameof(_rprKarZarar_AyrilanSatisTek.sluj_Musteri_2))
                .set_initialWidth(135);

                // The user link opens the terminal by terminalId, and no clickability test is set
                // for it.
                fnAddHyperlinkColumn(myGrid, enYazilar.common_userSingular, nameof(_rprKarZarar_AyrilanSatisTek.sluj_Terminal), async (x, y) =>
                {
                    var rprGiris = x.FromDataContext<_rprKarZarar_AyrilanSatisTek>();

                    await _HyperlinkTiklandi.JenerikTiklama(typeof(Terminal), rprGiris.terminalId, false);
                })
                    .set_align_center()
                    .set_attachedProps_columnId("terminal")
                    .set_attachedProps_allowFilter(nameof(_rprKarZarar_AyrilanSatisTek.sluj_Terminal))
                     .set_initialWidth(100);

                // Quantity, returned quantity and their difference follow as three centered
                // columns.
                fnAddTextColumn(myGrid, enYazilar.common_quantity_generally, nameof(_rprKarZarar_AyrilanSatisTek.sluj_Sayisi), _enAlign.center)
                    .set_attachedProps_columnId("count")
                    .set_attachedProps_allowFilter(nameof(_rprKarZarar_AyrilanSatisTek.sluj_Sayisi))
                    .set_initialWidth(80);

                fnAddTextColumn(myGrid, enYazilar.UI_Rpr_GelirGider_ayrilanSatislar_wozwratSany, nameof(_rprKarZarar_AyrilanSatisTek.sluj_SayisiWozwratEdilen), _enAlign.center)
                    .set_attachedProps_columnId("return_count")
                    .set_attachedProps_allowFilter(nameof(_rprKarZarar_AyrilanSatisTek.sluj_SayisiWozwratEdilen))
                    .set_initialWidth(152);

                fnAddTextColumn(myGrid, enYazilar.difference_generally, nameof(_rprKarZarar_AyrilanSatisTek.sluj_SayisiFark), _enAlign.center)
                    .set_attachedProps_columnId("difference")
                    .set_attachedProps_allowFilter(nameof(_rprKarZarar_AyrilanSatisTek.sluj_SayisiFark))
                    .set_initialWidth(104);


                // Unit price and total price, each centered at width 140.
                fnAddTextColumn(myGrid, enYazilar.price_priceSingular_unitPrice, nameof(_rprKarZarar_AyrilanSatisTek.sluj_Fiyat_Biri), _enAlign.center)
                    .set_attachedProps_columnId("price_single")
                    .set_attachedProps_allowFilter(nameof(_rprKarZarar_AyrilanSatisTek.sluj_Fiyat_Biri))
                    .set_initialWidth(140);

                fnAddTextColumn(myGrid, enYazilar.price_totalPrice_generally, nameof(_rprKarZarar_AyrilanSatisTek.sluj_Fiyat_Toplam), _enAlign.center)
                    .set_attachedProps_columnId("price_total")
                    .set_attachedProps_allowFilter(nameof(_rprKarZarar_AyrilanSatisTek.sluj_Fiyat_Toplam))
                    .set_initialWidth(140);

                // The row note and the invoice note appear as separate columns.
                fnAddTextColumn(myGrid, enYazilar.common_noteSingular_generally, nameof(_rprKarZarar_AyrilanSatisTek.Bellik), _enAlign.center)
                    .set_attachedProps_columnId("note")
                    .set_attachedProps_allowFilter(nameof(_rprKarZarar_AyrilanSatisTek.Bellik))
                    .set_initialWidth(168);

                fnAddTextColumn(myGrid, enYazilar.UI_Rpr_MalAkisi_bellikFaturanin, nameof(_rprKarZarar_AyrilanSatisTek.BellikFat), _enAlign.center)
                       .set_attachedProps_columnId("invoice_note")
                           .set_attachedProps_allowFilter(nameof(_rprKarZarar_AyrilanSatisTek.BellikFat))
                           .set_initialWidth(168);

                // Shows whether the line was a promotion, through sluj_isPromo.
                fnAddTextColumn(myGrid, enYazilar.productFlow_title_isApromotion, nameof(_rprKarZarar_AyrilanSatisTek.sluj_isPromo), _enAlign.center)
                    .set_attachedProps_columnId("ispromo")
                    .set_attachedProps_allowFilter(nameof(_rprKarZarar_AyrilanSatisTek.sluj_isPromo))
                    .set_initialWidth(128);

                // nameof yields only the member name, so these paths are the plain names sluj_oz1
                // to sluj_oz5, looked up on whatever row object the grid shows.
                fnAddOzelKodSutunu(myGrid, 1, nameof(_rprKarZarar_CikisTek.sluj_oz1));
                fnAddOzelKodSutunu(myGrid, 2, nameof(_rprKarZarar_CikisTek.sluj_oz2));
                fnAddOzelKodSutunu(myGrid, 3, nameof(_rprKarZarar_CikisTek.sluj_oz3));
                fnAddOzelKodSutunu(myGrid, 4, nameof(_rprKarZarar_CikisTek.sluj_oz4));
                fnAddOzelKodSutunu(myGrid, 5, nameof(_rprKarZarar_CikisTek.sluj_oz5));
            }

            // Returns-without-sales report. Same layout as the returned sales report, bound to
            // _rprKarZarar_SatyssyzWozwratTek.
            if (tip == enAppPart.Hasabat_GirdejiCykdajy_SatyssyzWozwratlar)
            {
                fnAddHyperlinkColumn(myGrid, enYazilar.UI_Rpr_GelirGider_ayrilanSatislar_wasFullyEliminated, nameof(_rprKarZarar_SatyssyzWozwratTek.sluj_isDolyWozwrat), async (x, y) =>
                {
                    var kop = x.FromDataContext<_rprKarZarar_SatyssyzWozwratTek>();

                    // Same pick-list step as the returned sales report. The sender x goes in as
                    // the last argument.
                    var kayitBulunan = await Helper_Arama.fnBasitArama_ValsGeneric(kop.lstDetaylarAyiran, bir => bir.Value, default, x);

                    if (kayitBulunan != null)
                    {
                        await _HyperlinkTiklandi.JenerikTiklama(typeof(Fatura), kayitBulunan.Key, true);
                    }
                })
           .set_align_center()
                .set_attachedProps_columnId("isfullreturn")
                .set_attachedProps_allowFilter(nameof(_rprKarZarar_SatyssyzWozwratTek.sluj_isDolyWozwrat))
                .set_initialWidth(88);

                fnAddHyperlinkColumn(myGrid, enYazilar.common_skuProductSingular, nameof(_rprKarZarar_SatyssyzWozwratTek.sluj_UrunAdi), async (x, y) =>
                {
                    var rprGiris = x.FromDataContext<_rprKarZarar_SatyssyzWozwratTek>();

                    // The product name opens the product card by urunId.
                    await _HyperlinkTiklandi.JenerikTiklama(typeof(Urun), rprGiris.urunId, false);
                })
                .set_attachedProps_columnId("product_name")
                .set_attachedProps_allowFilter(nameof(_rprKarZarar_SatyssyzWozwratTek.sluj_UrunAdi))
                .set_initialWidth(254);

                fnAddTextColumn(myGrid, enYazilar.date_dateOfEvent_generally, nameof(_rprKarZarar_SatyssyzWozwratTek.Tarihi), _enAlign.center)
                         .set_attachedProps_columnId("date")
                    .set_converter(new TarihUzunCevirici())
                    .set_attachedProps_allowFilter(nameof(_rprKarZarar_SatyssyzWozwratTek.Tarihi))
                    .set_initialWidth(106);

                // The invoice type cell is colored per row through sluj_fon_rengi.
                fnAddTextColumn(myGrid, enYazilar.common_type_generally, nameof(_rprKarZarar_SatyssyzWozwratTek.sluj_FaturaTipi), _enAlign.center)
                    .set_attachedProps_columnId("invoice_type")
                    .set_background(nameof(_rprKarZarar_SatyssyzWozwratTek.sluj_fon_rengi))
                    .set_attachedProps_allowFilter(nameof(_rprKarZarar_SatyssyzWozwratTek.sluj_FaturaTipi))
                    .set_initialWidth(120);

                fnAddHyperlinkColumn(myGrid, enYazilar.common_invoiceSingular_generally, nameof(_rprKarZarar_SatyssyzWozwratTek.sluj_Fatura), async (x, y) =>
                {
                    var rprGiris = x.FromDataContext<_rprKarZarar_SatyssyzWozwratTek>();

                    // The invoice link opens the row's fatId.
                    await _HyperlinkTiklandi.JenerikTiklama(typeof(Fatura), rprGiris.fatId, true);
                })
                .set_attachedProps_columnId("invoice")
                .set_attachedProps_allowFilter(nameof(_rprKarZarar_SatyssyzWozwratTek.sluj_Fatura))
                .set_initialWidth(98);

                fnAddTextColumn(myGrid, enYazilar.common_warehouseSingular, nameof(_rprKarZarar_SatyssyzWozwratTek.sluj_Depo), _enAlign.center)
                    .set_attachedProps_columnId("warehouse")
                    .set_attachedProps_allowFilter(nameof(_rprKarZarar_SatyssyzWozwratTek.sluj_Depo))
                .set_initialWidth(92);
                fnAddTextColumn(myGrid, enYazilar.common_bookSingular, nameof(_rprKarZarar_SatyssyzWozwratTek.sluj_Hesap), _enAlign.center)
                    .set_attachedProps_columnId("book")
                    .set_attachedProps_allowFilter(nameof(_rprKarZarar_SatyssyzWozwratTek.sluj_Hesap))
                    .set_initialWidth(98);
                // Customer links use mustId and must2Id with the placeholder and NoId test.
                fnAddHyperlinkColumn(myGrid, enYazilar.common_customerSingular, nameof(_rprKarZarar_SatyssyzWozwratTek.sluj_Musteri), async (x, y) =>
                {
                    var bu = x.FromDataContext<_rprKarZarar_SatyssyzWozwratTek>();

                    await _HyperlinkTiklandi.JenerikTiklama(typeof(Kontragent), bu.mustId, false);
                })
                .set_canHyperlinkBeClicked(bound_item =>
                {
                    return bound_item is _rprKarZarar_SatyssyzWozwratTek z && !OrtElz._isSlujOrNoId(z.mustId);
                })
                .set_attachedProps_columnId("customer_1")
                .set_attachedProps_allowFilter(nameof(_rprKarZarar_SatyssyzWozwratTek.sluj_Musteri))
                .set_initialWidth(172);

                fnAddHyperlinkColumn(myGrid, enYazilar.common_customerSecondSingular, nameof(_rprKarZarar_SatyssyzWozwratTek.sluj_Musteri_2), async (x, y) =>
                {
                    var bu = x.FromDataContext<_rprKarZarar_SatyssyzWozwratTek>();

                    await _HyperlinkTiklandi.JenerikTiklama(typeof(Kontragent), bu.must2Id, false);
                })
                .set_canHyperlinkBeClicked(bound_item =>
                {
                    return bound_item is _rprKarZarar_SatyssyzWozwratTek z && !OrtElz._isSlujOrNoId(z.must2Id);
                })
                .set_attachedProps_columnId("customer_2")
                .set_attachedProps_allowFilter(nameof(_rprKarZarar_SatyssyzWozwratTek.sluj_Musteri_2))
                .set_initialWidth(140);

                fnAddHyperlinkColumn(myGrid, enYazilar.common_userSingular, nameof(_rprKarZarar_SatyssyzWozwratTek.sluj_Terminal), async (x, y) =>
                {
                    var rprGiris = x.FromDataContext<_rprKarZarar_SatyssyzWozwratTek>();

                    // The user link opens the terminal by terminalId.
                    await _HyperlinkTiklandi.JenerikTiklama(typeof(Terminal), rprGiris.terminalId, false);
                })
                    .set_align_center()
                    .set_attachedProps_columnId("terminal")
                    .set_attachedProps_allowFilter(nameof(_rprKarZarar_SatyssyzWozwratTek.sluj_Terminal))
                     .set_initialWidth(98);

                fnAddTextColumn(myGrid, enYazilar.common_quantity_generally, nameof(_rprKarZarar_SatyssyzWozwratTek.sluj_Sayisi), _enAlign.center)
                    .set_attachedProps_columnId("count")
                    .set_attachedProps_allowFilter(nameof(_rprKarZarar_SatyssyzWozwratTek.sluj_Sayisi))
                    .set_initialWidth(80);

                // The count column starts with the default alignment and is then centered, at
                // width 172.
                fnAddTextColumn(myGrid, enYazilar.UI_Rpr_GelirGider_ayrilanSatislar_ayrylanSatysSany, nameof(_rprKarZarar_SatyssyzWozwratTek.sluj_SayisiWozwratEdilen))
                    .set_align_center()
                    .set_attachedProps_columnId("return_count")
                    .set_attachedProps_allowFilter(nameof(_rprKarZarar_SatyssyzWozwratTek.sluj_SayisiWozwratEdilen))
                    .set_initialWidth(172);

                fnAddTextColumn(myGrid, enYazilar.difference_generally, nameof(_rprKarZarar_SatyssyzWozwratTek.sluj_SayisiFark), _enAlign.center)
                    .set_attachedProps_columnId("difference")
                    .set_attachedProps_allowFilter(nameof(_rprKarZarar_SatyssyzWozwratTek.sluj_SayisiFark))
                    .set_initialWidth(104);

                fnAddTextColumn(myGrid, enYazilar.price_priceSingular_unitPrice, nameof(_rprKarZarar_SatyssyzWozwratTek.sluj_Fiyat_Biri), _enAlign.center)
                    .set_attachedProps_columnId("price_single")
                    .set_attachedProps_allowFilter(nameof(_rprKarZarar_SatyssyzWozwratTek.sluj_Fiyat_Biri))
                    .set_initialWidth(142);

                fnAddTextColumn(myGrid, enYazilar.price_totalPrice_generally, nameof(_rprKarZarar_SatyssyzWozwratTek.sluj_Fiyat_Toplam), _enAlign.center)
                    .set_attachedProps_columnId("price_total")
                    .set_attachedProps_allowFilter(nameof(_rprKarZarar_SatyssyzWozwratTek.sluj_Fiyat_Toplam))
                    .set_initialWidth(142);

                fnAddTextColumn(myGrid, enYazilar.common_noteSingular_generally, nameof(_rprKarZarar_SatyssyzWozwratTek.Bellik), _enAlign.center)
                    .set_attachedProps_columnId("note")
                    .set_attachedProps_allowFilter(nameof(_rprKarZarar_SatyssyzWozwratTek.Bellik))
                    .set_initialWidth(172);

                fnAddTextColumn(myGrid, enYazilar.UI_Rpr_MalAkisi_bellikFaturanin, nameof(_rprKarZarar_SatyssyzWozwratTek.BellikFat), _enAlign.center)
                           .set_attachedProps_columnId("invoice_note")
                           .set_attachedProps_allowFilter(nameof(_rprKarZarar_SatyssyzWozwratTek.BellikFat))
                           .set_initialWidth(172);

                fnAddTextColumn(myGrid, enYazilar.productFlow_title_isApromotion, nameof(_rprKarZarar_SatyssyzWozwratTek.sluj_isPromo), _enAlign.center)
                    .set_attachedProps_columnId("ispromo")
                    .set_attachedProps_allowFilter(nameof(_rprKarZarar_SatyssyzWozwratTek.sluj_isPromo))
                    .set_initialWidth(142);

                // Five special-code columns. As above, nameof contributes only the member names
                // sluj_oz1 to sluj_oz5.
                fnAddOzelKodSutunu(myGrid, 1, nameof(_rprKarZarar_AyrilanSatisTek.sluj_oz1));
                fnAddOzelKodSutunu(myGrid, 2, nameof(_rprKarZarar_AyrilanSatisTek.sluj_oz2));
                fnAddOzelKodSutunu(myGrid, 3, nameof(_rprKarZarar_AyrilanSatisTek.sluj_oz3));
                fnAddOzelKodSutunu(myGrid, 4, nameof(_rprKarZarar_AyrilanSatisTek.sluj_oz4));
                fnAddOzelKodSutunu(myGrid, 5, nameof(_rprKarZarar_AyrilanSatisTek.sluj_oz5));
            }
        }
        /// <summary>
        /// Invoice list columns, added only for the invoice list report. Several closing columns
        /// show a display string but filter on a numeric property, and the closing columns share
        /// background properties, so each group of cells is colored alike.
        /// </summary>
        private static void _fnConstruct_List_Fatura(List<ReportColumn> myGrid, VMler.vmRapor_Base parBununlaHesaplandi = null)
        {
            // The type column is one of the few that allow sorting.
            fnAddTextColumn(myGrid, enYazilar.common_type_generally, nameof(Fatura.GUI_Tipi))
                            .set_align_center()
                            .set_attachedProps_allowSort()
                            .set_attachedProps_allowFilter(nameof(Fatura.GUI_Tipi))
                            .set_attachedProps_columnId("clmn_type")
                            .set_initialWidth(113);

            // Subtype, centered and narrow at width 70.
            fnAddTextColumn(myGrid, enYazilar.common_subtype, nameof(Fatura.subType))
                    .set_align_center()
                    .set_attachedProps_allowFilter(nameof(Fatura.subType))
                    .set_attachedProps_columnId("subtype")
                    .set_initialWidth(70);

            // Payment type, filtered on the same display property.
            fnAddTextColumn(myGrid, enYazilar.common_invoicePaymentTypeTitle, nameof(Fatura.GUI_OdemeTipi))
                            .set_align_center()
                            .set_attachedProps_allowFilter(nameof(Fatura.GUI_OdemeTipi))
                            .set_attachedProps_columnId("clmn_payment_type")
                            .set_initialWidth(155);

            // The invoice code opens the invoice itself by its own Id.
            fnAddHyperlinkColumn(myGrid, enYazilar.common_invoiceSingular_generally, nameof(Fatura.KoduTxt), async (x, y) =>
            {
                var fat = x.FromDataContext<Fatura>();

                await _HyperlinkTiklandi.JenerikTiklama(typeof(Fatura), fat.Id, true);
            })
             .set_align_center()
            .set_attachedProps_allowSort()
            .set_attachedProps_allowFilter(nameof(Fatura.KoduTxt))
            .set_attachedProps_columnId("clmn_code")
            .set_initialWidth(134);

            // The date is shown through TarihUzunCevirici and filtered on Tarihi.
            fnAddTextColumn(myGrid, enYazilar.date_dateOfEvent_generally, nameof(Fatura.Tarihi))
                            .set_converter(new TarihUzunCevirici())
                            .set_align_center()
                            .set_attachedProps_allowFilter(nameof(Fatura.Tarihi))
                            .set_attachedProps_columnId("clmn_date")
                            .set_initialWidth(141);

            // Book and warehouse show the invoice's common values through GUI_HesapOrtak and
            // GUI_DepoOrtak.
            fnAddTextColumn(myGrid, enYazilar.common_bookSingular, nameof(Fatura.GUI_HesapOrtak))
                            .set_align_center()
                            .set_attachedProps_allowFilter(nameof(Fatura.GUI_HesapOrtak))
                            .set_attachedProps_columnId("clmn_book")
                            .set_initialWidth(100);

            fnAddTextColumn(myGrid, enYazilar.common_warehouseSingular, nameof(Fatura.GUI_DepoOrtak))
                            .set_align_center()
                            .set_attachedProps_allowFilter(nameof(Fatura.GUI_DepoOrtak))
                            .set_attachedProps_columnId("clmn_warehouse")
                            .set_initialWidth(98);

            // Customer links check id_must1 and id_must2 for a placeholder or NoId before a cell
            // counts as clickable. The handler opens the id without checking again.
            fnAddHyperlinkColumn(myGrid, enYazilar.common_customerSingular, nameof(Fatura.GUI_KimeDegisli), async (x, y) =>
            {
                var fat = x.FromDataContext<Fatura>();

                await _HyperlinkTiklandi.JenerikTiklama(typeof(Kontragent), fat.id_must1, false);
            })
            .set_canHyperlinkBeClicked(bound_item =>
            {
                return bound_item is Fatura z && !OrtElz._isSlujOrNoId(z.id_must1);
            })
            .set_attachedProps_allowFilter(nameof(Fatura.GUI_KimeDegisli))
            .set_attachedProps_allowSort()
            .set_attachedProps_columnId("clmn_customer_1")
            .set_initialWidth(188);

            fnAddHyperlinkColumn(myGrid, enYazilar.common_customerSecondSingular, nameof(Fatura.GUI_Musteri_2), async (x, y) =>
            {
                var fat = x.FromDataContext<Fatura>();

                await _HyperlinkTiklandi.JenerikTiklama(typeof(Kontragent), fat.id_must2, false);
            })
            .set_canHyperlinkBeClicked(bound_item =>
            {
                return bound_item is Fatura z && !OrtElz._isSlujOrNoId(z.id_must2);
            })
            .set_attachedProps_allowFilter(nameof(Fatura.GUI_Musteri_2))
            .set_attachedProps_allowSort()
            .set_attachedProps_columnId("clmn_customer_2")
            .set_initialWidth(118);


            // The total shows GUI_ToplamPara and filters on ToplamPara.
            fnAddTextColumn(myGrid, enYazilar.total_generally, nameof(Fatura.GUI_ToplamPara))
                            .set_align_right()
                            .set_attachedProps_allowFilter(nameof(Fatura.ToplamPara))
                            .set_attachedProps_columnId("clmn_total_sum")
                            .set_initialWidth(118);

            // Shows whether the invoice has a close-by date at all.
            fnAddTextColumn(myGrid, enYazilar.invoice_label_hasLastDateToCloseBy, nameof(Fatura.GUI_IsVarKapatmaTarihi))
                            .set_align_center()
                            .set_attachedProps_allowFilter(nameof(Fatura.GUI_IsVarKapatmaTarihi))
                            .set_attachedProps_columnId("clmn_has_date_to_close_by")
                            .set_initialWidth(114);

            // The close-by date and the days-left column share GUI_KapatmaGecikdirildiRengi, so
            // both cells of a row get the same color.
            fnAddTextColumn(myGrid, enYazilar.invoice_dateToCloseBy, nameof(Fatura.GUI_KapatmaTarihi))
                            .set_align_center()
                            .set_attachedProps_allowFilter(nameof(Fatura.GUI_KapatmaTarihi))
                            .set_attachedProps_columnId("clmn_date_to_close_by")
                            .set_background(nameof(Fatura.GUI_KapatmaGecikdirildiRengi))
                            .set_initialWidth(92);

            fnAddTextColumn(myGrid, enYazilar.generic_days_leftOrOver, nameof(Fatura.GUI_KapatmayaKacGunKaldi))
                            .set_align_center()
                            .set_attachedProps_allowFilter(nameof(Fatura.GUI_KapatmayaKacGunKaldi))
                            .set_attachedProps_columnId("clmn_days_left_or_over")
                            .set_background(nameof(Fatura.GUI_KapatmaGecikdirildiRengi))
                            .set_initialWidth(92);

            // The percentage closed is a link to the cash entries that closed this invoice, found
            // through its special code.
            fnAddHyperlinkColumn(myGrid, enYazilar.generic_percentage_closed, nameof(Fatura.GUI_KapatmaYuzdesi), async (x, s) =>
            {
                var dinde = x.FromDataContext<Fatura>();

                // The invoice's special code links it to its closing cash entries. With no code
                // there is nothing to look up, and the click returns before querying.
                var ozelKod = dinde.specialCode.SafeString();

                if (ozelKod.isBosh())
                {
                    return;
                }

                // Starts as an empty list, so it stays non-null when the query finds nothing.
                List<KassaHerekedi> lstIslemler = new();

                // The lambda assigns lstIslemler in the enclosing handler, and the value is read
                // after DoDatabaseJob returns.
                YerliDb.DoDatabaseJob(dCon =>
                {
                    // The WHERE clause comes from the special code. The table name comes from the
                    // SQL map.
                    var computedCondition = Helper_Sqlite.KasaIcin.fnKapatmaTarihliFatura_Kasa_WhereQuery(ozelKod);

                    // The table name and the WHERE text are both placed into the SQL string, and
                    // sqlite-net maps each result row to a KassaHerekedi.
                    var lstTemp = dCon.Query<KassaHerekedi>($"SELECT * FROM {SqlMap.Kasa.TABLE_NAME} {computedCondition}");

                    // The comparison with true covers a null result from ?., which counts as "no
                    // rows".
                    if (true == lstTemp?.isVarElemanBunda())
                    {
                        // Newest first, so the most recent payment is at the top of the pick list.
                        lstIslemler = lstTemp.OrderByDescending(bir => bir.Tarihi).ToList();
                    }
                });

                // The null-conditional test treats a null list like an empty one. No pick list
                // appears when no entries were found.
                if (true == lstIslemler?.isVarElemanBunda())
                {
                    // The user picks one entry from the list. Cancelling gives null and nothing
                    // opens.
                    var kayitBulunan = await Helper_Arama.fnBasitArama_ValsGeneric(lstIslemler, bir => bir.fnFormatla(), default, default);
                    if (kayitBulunan != null)
                    {
                        // Opens the picked cash entry by its Id.
                        await _HyperlinkTiklandi.JenerikTiklama(typeof(KassaHerekedi), kayitBulunan.Id);
                    }
                }
            })
            .set_align_center()
            .set_attachedProps_allowFilter(nameof(Fatura.GUI_KapatmaYuzdesi))
            .set_attachedProps_allowSort()
            .set_attachedProps_columnId("clmn_percent_closed")
            .set_background(nameof(Fatura.GUI_KapatmaRengi))
            .set_initialWidth(80);

            fnAddHyperlinkColumn(myGrid, enYazilar.generic_amount_closed, nameof(Fatura.GUI_KapatmaMiktariStr), async (x, s) =>
            {
                // Same lookup as the "percentage closed" column, so both cells lead to the same
                // list.
                var dinde = x.FromDataContext<Fatura>();

                var ozelKod = dinde.specialCode.SafeString();

                if (ozelKod.isBosh())
                {
                    return;
                }

                List<KassaHerekedi> lstIslemler = new();

                YerliDb.DoDatabaseJob(dCon =>
                {
                    var computedCondition = Helper_Sqlite.KasaIcin.fnKapatmaTarihliFatura_Kasa_WhereQuery(ozelKod);

                    var lstTemp = dCon.Query<KassaHerekedi>($"SELECT * FROM {SqlMap.Kasa.TABLE_NAME} {computedCondition}");

                    if (true == lstTemp?.isVarElemanBunda())
                    {
                        lstIslemler = lstTemp.OrderByDescending(bir => bir.Tarihi).ToList();
                    }
                });

                if (true == lstIslemler?.isVarElemanBunda())
                {
                    var kayitBulunan = await Helper_Arama.fnBasitArama_ValsGeneric(lstIslemler, bir => bir.fnFormatla(), default, default);
                    if (kayitBulunan != null)
                    {
                        await _HyperlinkTiklandi.JenerikTiklama(typeof(KassaHerekedi), kayitBulunan.Id);
                    }
                }
            })
            .set_align_center()
            .set_attachedProps_allowFilter(nameof(Fatura.GUI_KapatmaMiktari))
            .set_attachedProps_allowSort()
            .set_attachedProps_columnId("clmn_amount_closed")
            .set_background(nameof(Fatura.GUI_KapatmaRengi))
            .set_initialWidth(150);

            // The remaining percentage and amount use GUI_KapatmaRengi too, matching the closed
            // columns.
            fnAddTextColumn(myGrid, enYazilar.generic_percentage_remaining, nameof(Fatura.GUI_KapatmaKalanYuzdesi))
                             .set_align_center()
                             .set_attachedProps_allowFilter(nameof(Fatura.GUI_KapatmaKalanYuzdesi))
                             .set_attachedProps_allowSort()
                             .set_attachedProps_columnId("clmn_percent_left")
                             .set_background(nameof(Fatura.GUI_KapatmaRengi))
                             .set_initialWidth(70);
            // Shows GUI_KapatmaKalanMiktariStr but filters on GUI_KapatmaKalanMiktari.
            fnAddTextColumn(myGrid, enYazilar.generic_amount_remaining, nameof(Fatura.GUI_KapatmaKalanMiktariStr))
                             .set_align_center()
                             .set_attachedProps_allowFilter(nameof(Fatura.GUI_KapatmaKalanMiktari))
                             .set_attachedProps_allowSort()
                             .set_attachedProps_columnId("clmn_amount_left")
                             .set_background(nameof(Fatura.GUI_KapatmaRengi))
                             .set_initialWidth(95);

            // Expected monthly payment from the invoice's payment schedule.
            fnAddTextColumn(myGrid, enYazilar.UI_Frm_Fat_paymentSchedule, nameof(Fatura.GUI_KapatmaExpectedMonthlyPayment))
                            .set_align_center()
                            .set_attachedProps_allowFilter(nameof(Fatura.GUI_KapatmaExpectedMonthlyPayment))
                            .set_attachedProps_columnId("clmn_expected_monthly_payment")
                            .set_initialWidth(112);

            // Voided flag, read from GUI_IsYanlis.
            fnAddTextColumn(myGrid, enYazilar.common_invoiceSingular_invalidOne, nameof(Fatura.GUI_IsYanlis))
                            .set_align_center()
                            .set_attachedProps_allowFilter(nameof(Fatura.GUI_IsYanlis))
                            .set_attachedProps_columnId("clmn_is_invalid")
                            .set_initialWidth(95);

            fnAddTextColumn(myGrid, enYazilar.common_noteSingular_generally, nameof(Fatura.Bellik))
                            .set_align_center()
                            .set_attachedProps_allowFilter(nameof(Fatura.Bellik))
                            .set_attachedProps_columnId("clmn_note")
                            .set_initialWidth(70);

            // Number of receipts set for automatic printing.
            fnAddTextColumn(myGrid, enYazilar.transaction_numberOfReceiptsForAutoPrint, nameof(Fatura.autoChekPrintSayisi))
                            .set_align_center()
                            .set_attachedProps_allowFilter(nameof(Fatura.autoChekPrintSayisi))
                            .set_attachedProps_columnId("clmn_auto_print_count")
                            .set_initialWidth(70);
        }
        /// <summary>
        /// Cash movement list, added only for the money flow report. The amount and currency
        /// columns are paired through a merge, and the counterparty links open customers by
        /// id_must1 and id_must2.
        /// </summary>
        private static void _fnConstruct_List_Kasa(List<ReportColumn> myGrid, VMler.vmRapor_Base parBununlaHesaplandi = null)
        {
            // Type and subtype come first, both centered.
            fnAddTextColumn(myGrid, enYazilar.common_type_generally, nameof(KassaHerekedi.sluj_tipi), _enAlign.center)
               .set_attachedProps_allowFilter(nameof(KassaHerekedi.sluj_tipi))
               .set_attachedProps_columnId("type")
               .set_initialWidth(127);

            fnAddTextColumn(myGrid, enYazilar.common_subtype, nameof(KassaHerekedi.subType), _enAlign.center)
                .set_attachedProps_allowFilter(nameof(KassaHerekedi.subType))
                .set_attachedProps_columnId("subtype")
                .set_initialWidth(109);

            // The date cell is the link to the cash entry itself, and it can be sorted.
            fnAddHyperlinkColumn(myGrid, enYazilar.date_dateOfEvent_generally, nameof(KassaHerekedi.Tarihi), async (x, s) =>
            {
                var bu = x.FromDataContext<KassaHerekedi>();

                await _HyperlinkTiklandi.JenerikTiklama(typeof(KassaHerekedi), bu.Id);
            })
             .set_align_center()
                .set_converter(new TarihUzunCevirici())
                .set_attachedProps_allowFilter(nameof(KassaHerekedi.Tarihi))
                .set_attachedProps_allowSort()
                .set_attachedProps_columnId("dateoftransaction")
                .set_initialWidth(116);

            // The reference is kept so the currency column below can merge into this amount column
            // by its id.
            var bir = fnAddTextColumn(myGrid, enYazilar.generic_amount_amountCount, nameof(KassaHerekedi.Miktari))
               .set_align_right()
               .set_converter(new FiyatCevirici())
               .set_attachedProps_allowFilter(nameof(KassaHerekedi.Miktari))
               .set_attachedProps_columnId("amount_source")
               .set_initialWidth(93);


            // This column has no column id of its own. It is identified only by merging into
            // "amount_source".
            fnAddTextColumn(myGrid, enYazilar.common_money_generally, "sluj_walyuta_from_to")
               .set_align_center()
               .set_attachedProps_allowFilter("sluj_walyuta_from_to")
               .set_mergeToColumn(bir.AttachedProp_columnId);

            // Exchange rate binds and filters different literal paths: sluj_conversion_rate is
            // shown and Conversion_Rate is filtered.
            fnAddTextColumn(myGrid, enYazilar.UI_Frm_KursWalyuta_Kurs_ExchangeRate, "sluj_conversion_rate")
                .set_attachedProps_columnId("conversionrate")
                .set_align_center()
                .set_attachedProps_allowFilter("Conversion_Rate")
                .set_initialWidth(120);

            // The target amount uses FiyatCevirici, like the source amount.
            fnAddTextColumn(myGrid, enYazilar.UI_Frm_Kasa_baryanMukdar, nameof(KassaHerekedi.Miktar_VaranHesabA))
              .set_align_right()
              .set_converter(new FiyatCevirici())
              .set_attachedProps_allowFilter(nameof(KassaHerekedi.Miktar_VaranHesabA))
              .set_attachedProps_columnId("amount_target")
              .set_initialWidth(93);

            // The counterparty links set no clickability test, and the handler passes id_must1 as
            // it is.
            fnAddHyperlinkColumn(myGrid, enYazilar.UI_Frm_Kasa_MusteriDEN, nameof(KassaHerekedi.KimeDegisli_Adi), async (x, y) =>
            {
                var bu = x.FromDataContext<KassaHerekedi>();

                await _HyperlinkTiklandi.JenerikTiklama(typeof(Kontragent), bu.id_must1, false);
            }).set_align_center()
               .set_attachedProps_allowFilter(nameof(KassaHerekedi.KimeDegisli_Adi))
               .set_attachedProps_columnId("customer_1")
               .set_initialWidth(180);

            fnAddHyperlinkColumn(myGrid, enYazilar.UI_Frm_Kasa_MusteriYE, nameof(KassaHerekedi.txt_MusteriYE), async (x, y) =>
            {
                var bu = x.FromDataContext<KassaHerekedi>();

                await _HyperlinkTiklandi.JenerikTiklama(typeof(Kontragent), bu.id_must2, false);
            }).set_align_center()
               .set_attachedProps_allowFilter(nameof(KassaHerekedi.txt_MusteriYE))
               .set_attachedProps_columnId("customer_2")
               .set_initialWidth(135);

            // The invoice code cell opens the invoice linked through zalsafenTag.
            fnAddHyperlinkColumn(myGrid, enYazilar.common_invoiceSingular_generally, nameof(KassaHerekedi.FaturaKoduTxt), async (x, s) =>
            {
                var bu = x.FromDataContext<KassaHerekedi>();

                var aishtag = bu.zalsafenTag.SafeString();

                // zalsafenTag holds the linked invoice id. An empty or NoId tag means no invoice is
                // linked, so the click returns.
                if (aishtag.isNoId())
                {
                    return;
                }

                // The tag string itself is passed as the invoice id.
                await _HyperlinkTiklandi.JenerikTiklama(typeof(Fatura), aishtag);
            })
               .set_attachedProps_allowFilter(nameof(KassaHerekedi.FaturaKoduTxt))
               .set_attachedProps_columnId("invoice_code")
               .set_initialWidth(253);

            // Source and target books, both centered.
            fnAddTextColumn(myGrid, enYazilar.UI_Frm_Kasa_HesabDan, nameof(KassaHerekedi.txt_hesapDan))
               .set_align_center()
               .set_attachedProps_allowFilter(nameof(KassaHerekedi.txt_hesapDan))
               .set_attachedProps_columnId("book_1")
               .set_initialWidth(122);

            fnAddTextColumn(myGrid, enYazilar.UI_Frm_Kasa_HesabA, nameof(KassaHerekedi.txt_hesabA))
               .set_align_center()
               .set_attachedProps_allowFilter(nameof(KassaHerekedi.txt_hesabA))
               .set_attachedProps_columnId("book_2")
               .set_initialWidth(132);

            // The user link opens the terminal that made the entry, through
            // hangiTerminaldenYapildi.
            fnAddHyperlinkColumn(myGrid, enYazilar.common_userSingular, nameof(KassaHerekedi.txt_terminal), async (x, y) =>
            {
                var bu = x.FromDataContext<KassaHerekedi>();

                await _HyperlinkTiklandi.JenerikTiklama(typeof(Terminal), bu.hangiTerminaldenYapildi, false);
            }).set_attachedProps_allowFilter(nameof(KassaHerekedi.txt_terminal))
               .set_attachedProps_columnId("terminal")
               .set_initialWidth(124);

            // Note column, filtered on Bellik.
            fnAddTextColumn(myGrid, enYazilar.common_noteSingular_generally, nameof(KassaHerekedi.Bellik))
               .set_attachedProps_allowFilter(nameof(KassaHerekedi.Bellik))
               .set_attachedProps_columnId("note")
               .set_initialWidth(161);
        }
        /// <summary>
        /// Customer report builder. One customer's movements, the all-customers balance report,
        /// overdue payments and birthdays each get their own block.
        /// </summary>
        private static void _fnConstruct_Musteri(List<ReportColumn> myGrid, enAppPart tip, VMler.vmRapor_Base parBununlaHesaplandi = null)
        {
            if (tip == enAppPart.Hasabat_Musderi_BirMusderininHereketleri)
            {
                #region colMustHar;
                // Lock status columns show the global lock and the per-customer lock, and neither
                // can be filtered.
                fnAddTextColumn(myGrid, enYazilar.reviseLock_globalLockOfTheDb, nameof(_rprMust_HareketTek.KilitDurumu_Genel), _enAlign.center)
                    .set_attachedProps_columnId("lock_global")
                     .set_initialWidth(88);
                fnAddTextColumn(myGrid, enYazilar.reviseLock_ofTheCounteragent, nameof(_rprMust_HareketTek.KilitDurumu_MustBu), _enAlign.center)
                     .set_attachedProps_columnId("lock_customer")
                     .set_initialWidth(88);
                // The type text is the link to the movement's record, at width 300.
                fnAddHyperlinkColumn(myGrid, enYazilar.common_type_generally, nameof(_rprMust_HareketTek.Tipi_Txt), async (x, y) =>
                {
                    var rprGiris = x.FromDataContext<_rprMust_HareketTek>();

                    // The same id is opened as an invoice or as a cash entry, depending on the row
                    // kind.
                    if (rprGiris.IsFatura)
                    {
                        await _HyperlinkTiklandi.JenerikTiklama(typeof(Fatura), rprGiris.Id, true);
                    }
                    else
                    {
                        await _HyperlinkTiklandi.JenerikTiklama(typeof(KassaHerekedi), rprGiris.Id, true);
                    }
                })
               .set_attachedProps_allowFilter(nameof(_rprMust_HareketTek.Tipi_Txt))
               .set_attachedProps_columnId("type")
               .set_initialWidth(300);

                // The date is shown through TarihUzunCevirici and filtered on Tarihi.
                fnAddTextColumn(myGrid, enYazilar.date_dateOfEvent_generally, nameof(_rprMust_HareketTek.Tarihi), _enAlign.center)
                        .set_converter(new TarihUzunCevirici())
                         .set_attachedProps_allowFilter(nameof(_rprMust_HareketTek.Tarihi))
                .set_attachedProps_columnId("date")
                .set_initialWidth(116);

                // Book column, centered, filtered on sluj_Defter.
                fnAddTextColumn(myGrid, enYazilar.common_bookSingular, nameof(_rprMust_HareketTek.sluj_Defter), _enAlign.center)
                 .set_attachedProps_allowFilter(nameof(_rprMust_HareketTek.sluj_Defter))
                .set_attachedProps_columnId("book")
                .set_initialWidth(104);

                // Debit, credit and the resulting balance are aligned to the end and have no
                // filter path.
                fnAddTextColumn(myGrid, enYazilar.creditdebt_debt, nameof(_rprMust_HareketTek.sluj_Debit_Borc), _enAlign.end)
                             .set_attachedProps_columnId("debit")
                             .set_initialWidth(132);

                fnAddTextColumn(myGrid, enYazilar.creditdebt_credit, nameof(_rprMust_HareketTek.sluj_Credit_Alacak), _enAlign.end)
                             .set_attachedProps_columnId("credit")
                             .set_initialWidth(132);

                fnAddTextColumn(myGrid, enYazilar.rpr_MustIslems_DurumHarekettenSonra, nameof(_rprMust_HareketTek.sluj_HereketdenSonkyYagdayy), _enAlign.end)
                             .set_attachedProps_columnId("result_balance")
                             .set_initialWidth(224);


                // The note column takes the widest width in this block, 260.
                fnAddTextColumn(myGrid, enYazilar.common_noteSingular_generally, nameof(_rprMust_HareketTek.Bellik))
                    .set_attachedProps_allowFilter(nameof(_rprMust_HareketTek.Bellik))
                    .set_attachedProps_columnId("note")
                     .set_initialWidth(260);
                #endregion colMustHar;

            }

            // All-customers balance report. Besides its fixed columns it can add a breakdown link,
            // a salary column and one column per book, all driven by the calculating view model.
            if (tip == enAppPart.Hasabat_Musderi_KopMusderininYagdaylary)
            {
                // Kept so the icon column below can merge into this column through its column id.
                // That id is already set in this chain, so it is not empty when read.
                var hypCo = fnAddHyperlinkColumn(myGrid, enYazilar.common_customerSingular, nameof(_rprMust_Kop.slj_Agent), async (x, y) =>
                {
                    var rowData = x.FromDataContext<_rprMust_Kop>();

                    await _HyperlinkTiklandi.JenerikTiklama(typeof(Kontragent), rowData.mustId, false);
                })
                .set_attachedProps_allowFilter(nameof(_rprMust_Kop.slj_Agent))
                    .set_attachedProps_columnId("customer")
                    .set_initialWidth(282);

                #region linkMulMustar

                // The header is empty and the cell shows only an icon. The column is merged into
                // the customer column, so it needs no header text of its own.
                fnAddHyperlinkColumn(myGrid, () => OrtElz.BOSH, nameof(_rprMust_Kop.sluj_HesaplaTekMustHareketleri), async (x, y) =>
    {
        var rowData = x.FromDataContext<_rprMust_Kop>();
        // Requires both the report permission and a bound row. Without permission the click does
        // nothing.
        if (OrtElz.terminalCur.izinler_Genel.Rapor_Must_TekMustHareketleri && rowData != null)
        {
            // The wait window is started before the awaited open and stopped after it.
            await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Start();

            // Opens the single customer transactions report for this row's customer and book.
            await ucRprTek.fnOpenTekMustHarekets(rowData.mustId, rowData.hesapId, true);

            await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Stop();
        }
    }, _enAlign.center)
        .set_customContent(fnCustomContent_mustCokOpenTekMustHarekets())
        .set_doesHyperlinkFillColumn(true)
        .set_attachedProps_columnId("_open_report_single_customer_transactions_")
        .set_ToolTip(() => enYazilar.UI_EnUst_Raporlar_Must_TekMusteriHareketleri.ToYazi())
        .set_mergeToColumn(hypCo.AttachedProp_columnId);
                #endregion linkMulMustar

                // Debt from invoices with a close-by date.
                fnAddTextColumn(myGrid, enYazilar.UI_Rpr_MustCok_YapylmalyWagtlyFakturalardanBergisi, nameof(_rprMust_Kop.sluj_yapylmalyWagtlyFatlardanBergisi), _enAlign.center)
                             .set_attachedProps_allowFilter(nameof(_rprMust_Kop.sluj_yapylmalyWagtlyFatlardanBergisi))
                             .set_attachedProps_columnId("debtfromclosebythisdateinvoice")
                             .set_initialWidth(120);

                // Extra columns are added only when the calculating view model is of this type.
                // Without it the report keeps just its fixed columns.
                if (parBununlaHesaplandi is vmRapor_TEK_Par_Must_Cok myPar)
                {
                    // The ordered book ids come from the calculation, and their order becomes the
                    // order of the per-book columns.
                    var lstColumns = myPar.HesaplamaSonucu.siraliHesapIdleri_ForHeaders;

                    // The breakdown column appears only when the option to show how each balance
                    // was formed is on.
                    if (myPar.fEkSutundaMustDurumunNeleredenOlusmusOldugunuGoster)
                    {
                        #region sadeceCOK
                        // The link opens a pick list of the entries that formed the balance, then
                        // the chosen invoice or cash entry.
                        fnAddHyperlinkColumn(myGrid, enYazilar.UI_Rpr_MustCok_durumuNeleredenOlusmus, nameof(_rprMust_Kop.sluj_DurumuNelerdenOlushmush), async (x, y) =>
                        {
                            var rowData = x.FromDataContext<_rprMust_Kop>();

                            // An empty list means there is nothing to show, so the pick list is
                            // skipped.
                            if (rowData.lstDurumuNelerdenOlushmush.isYokElemanBunda())
                            {
                                return;
                            }

                            // Entries are listed by their combined date and type text.
                            var bulunan = await Helper_Arama.fnBasitArama_ValsGeneric(
                                rowData.lstDurumuNelerdenOlushmush,
                                bir => bir.sluj_TarihVeTipBeraber
                                , default,
                                default);

                            // The callback runs only when the user picked an entry.
                            OrtElz.DoIfNotNull(bulunan, async beh =>
                            {
                                // IsFatura on the picked entry decides whether its Id opens an
                                // invoice or a cash entry.
                                if (beh.IsFatura)
                                {
                                    await _HyperlinkTiklandi.JenerikTiklama(typeof(Fatura), beh.Id);
                                }
                                else
                                {
                                    await _HyperlinkTiklandi.JenerikTiklama(typeof(KassaHerekedi), beh.Id);
                                }
                            });
                        }
                            , _enAlign.center)
                            .set_canHyperlinkBeClicked(bound_item =>
                {
                    // Clickable only for rows with a non-empty breakdown list, the same condition
                    // under which the handler shows its list.
                    if (bound_item is _rprMust_Kop z && z.lstDurumuNelerdenOlushmush.isVarElemanBunda())
                    {
                        return true;
                    }

                    return false;
                })
                             .set_attachedProps_columnId("debtisformedfrom")
                             .set_allowShowHide(false)
                             .set_initialWidth(120);
                        #endregion sadeceCOK
                    }

                    // The salary column is added only when the view model asks for employee
                    // salaries.
                    if (myPar.doAddSalaryColumnForEmployees)
                    {
                        #region addForEmployees

                        fnAddTextColumn(myGrid, enYazilar.UI_Frm_Isci_Maasi, nameof(_rprMust_Kop.sluj_salary_string),
                            _enAlign.center)
                            .set_attachedProps_allowFilter(nameof(_rprMust_Kop.sluj_salary_string))
                             .set_attachedProps_columnId("salary")
                            .set_allowShowHide(false)
                             .set_initialWidth(120);
                        #endregion addForEmployees
                    }

                    // One column per book id, in lstColumns order. For example, books A and B plus
                    // a NoId entry give paths "[A]", "[B]" and androidIcinNoIdToplamDurumu.
                    foreach (var hesapId in lstColumns)
                    {
                        // The header text is worked out once here, and the lambda below returns
                        // that fixed string.
                        var zeHeder = myPar.HesaplamaSonucu.sluj_ver_header(hesapId);

                        // Each book id becomes an indexer path such as "[id]" on the row. A NoId
                        // book has no indexer entry and binds to its own total property instead.
                        var zeRowData = OrtElz.inSqBrackets(hesapId);

                        if (OrtElz.isNoId(hesapId))
                        {
                            zeRowData = nameof(_rprMust_Kop.androidIcinNoIdToplamDurumu);
                        }

                        // These columns are built from the calculation result at run time, so they
                        // are excluded from show/hide.
                        fnAddTextColumn(myGrid, () => zeHeder, zeRowData, _enAlign.center)
                            .set_allowShowHide(false);
                    }
                }
            }

            // Overdue payments report: customer, source document, book, date, total overdue and
            // days overdue.
            if (tip == enAppPart.Hasabat_Musderi_WagtyGecenTolegler)
            {
                fnAddHyperlinkColumn(myGrid, enYazilar.common_customerSingular,
                    nameof(_rprMust_WagtyGecenTolegler.sluj_Agent), async (x, y) =>
                    {
                        var rowData = x.FromDataContext<_rprMust_WagtyGecenTolegler>();

                        await _HyperlinkTiklandi.JenerikTiklama(typeof(Kontragent), rowData.mustId, false);
                    })
                    .set_attachedProps_allowFilter(nameof(_rprMust_WagtyGecenTolegler.sluj_Agent))
                    .set_attachedProps_columnId("customer")
                     .set_initialWidth(306);

                // The source cell links to the invoice or cash entry behind the overdue amount.
                fnAddHyperlinkColumn(myGrid, enYazilar.UI_Rpr_Must_WagtyGecenTolegler_namaninBergisi, nameof(_rprMust_WagtyGecenTolegler.sluj_Fatura), async (x, y) =>
    {
        var rprGiris = x.FromDataContext<_rprMust_WagtyGecenTolegler>();

        // The row points at an invoice or a cash entry. The flag tells which type the id belongs
        // to.
        if (rprGiris.sluj_Is_Fatura)
        {
            await _HyperlinkTiklandi.JenerikTiklama(typeof(Fatura), rprGiris.sluj_Id, true);
        }
        else
        {
            await _HyperlinkTiklandi.JenerikTiklama(typeof(KassaHerekedi), rprGiris.sluj_Id, true);
        }
    })
    .set_align_center()
    .set_attachedProps_allowFilter(nameof(_rprMust_WagtyGecenTolegler.sluj_Fatura))
     .set_attachedProps_columnId("fromwhat")
     .set_initialWidth(286);

                fnAddTextColumn(myGrid, enYazilar.common_bookSingular, nameof(_rprMust_WagtyGecenTolegler.sluj_Hesap))
                    .set_align_center()
                    .set_attachedProps_allowFilter(nameof(_rprMust_WagtyGecenTolegler.sluj_Hesap))
                    .set_attachedProps_columnId("book")
                     .set_initialWidth(116);

                // Shows sluj_Tarihi and filters on sluj_Tarihi_ForFilter.
                fnAddTextColumn(myGrid, enYazilar.date_dateOfEvent_generally, nameof(_rprMust_WagtyGecenTolegler.sluj_Tarihi), _enAlign.center)
                    .set_attachedProps_allowFilter(nameof(_rprMust_WagtyGecenTolegler.sluj_Tarihi_ForFilter))
                    .set_attachedProps_columnId("date")
                    .set_initialWidth(116);

                // Shows sluJ_ToplamGecKalan and filters on JemiWagtyGecenToleg.
                fnAddTextColumn(myGrid, enYazilar.UI_Rpr_Must_WagtyGecenTolegler_ToplamGecKalan, nameof(_rprMust_WagtyGecenTolegler.sluJ_ToplamGecKalan), _enAlign.end)
                             .set_attachedProps_allowFilter(nameof(_rprMust_WagtyGecenTolegler.JemiWagtyGecenToleg))
                             .set_attachedProps_columnId("totaldelayed")
                             .set_initialWidth(176);

                fnAddTextColumn(myGrid, enYazilar.UI_Rpr_Must_WagtyGecenTolegler_ToplamGunGecKalan, nameof(_rprMust_WagtyGecenTolegler.daysOverdue), _enAlign.end)
                            .set_attachedProps_allowFilter(nameof(_rprMust_WagtyGecenTolegler.daysOverdue))
                            .set_attachedProps_columnId("totaldaysdelayed")
                            .set_initialWidth(176);
            }

            // Birthday report. Both the name cell and the code cell open the same customer.
            if (tip == enAppPart.Hasabat_Musderi_DoglanGunler)
            {
                fnAddHyperlinkColumn(myGrid, enYazilar.common_label_name, nameof(_rprMust_DogumGunuTek.Name)
                    , async (x, y) =>
                    {
                        var rowData = x.FromDataContext<_rprMust_DogumGunuTek>();

                        await _HyperlinkTiklandi.JenerikTiklama(typeof(Kontragent), rowData.mustId, false);
                    })
                   .set_attachedProps_allowFilter(nameof(_rprMust_DogumGunuTek.Name))
                   .set_attachedProps_columnId("name")
                    .set_initialWidth(256);

                fnAddHyperlinkColumn(myGrid, enYazilar.common_label_codeOf, nameof(_rprMust_DogumGunuTek.Code)
                    , async (x, y) =>
                    {
                        var rowData = x.FromDataContext<_rprMust_DogumGunuTek>();

                        await _HyperlinkTiklandi.JenerikTiklama(typeof(Kontragent), rowData.mustId, false);
                    })
                   .set_attachedProps_allowFilter(nameof(_rprMust_DogumGunuTek.Code))
                   .set_attachedProps_columnId("code")
                   .set_initialWidth(174);

                // Days until the birthday, then the birthday itself.
                fnAddTextColumn(myGrid, enYazilar.rpr_mustDogumGunu_kacGunKaldiDogumGunune, nameof(_rprMust_DogumGunuTek.slujDaysToBirthday), _enAlign.center)
                             .set_attachedProps_allowFilter(nameof(_rprMust_DogumGunuTek.slujDaysToBirthday))
                             .set_attachedProps_columnId("daystobirthday")
                             .set_initialWidth(168);

                fnAddTextColumn(myGrid, enYazilar.common_birthdaySingular, nameof(_rprMust_DogumGunuTek.slujBirthday), _enAlign.center)
                             .set_attachedProps_allowFilter(nameof(_rprMust_DogumGunuTek.slujBirthday))
                             .set_attachedProps_columnId("birthday")
                             .set_initialWidth(140);
            }
        }
        /// <summary>
        /// Money builder: currency rate changes and one book's movements. Most columns here set no
        /// width.
        /// </summary>
        private static void _fnConstruct_Para(List<ReportColumn> myGrid, enAppPart tip, VMler.vmRapor_Base parBununlaHesaplandi = null)
        {
            // Currency rate history. Rows are Kurs_Walyuta records.
            if (tip == enAppPart.Hasabat_Pul_WalyutaKurslarynUytgemegi)
            {
                fnAddHyperlinkColumn(myGrid, enYazilar.common_label_name, nameof(Kurs_Walyuta.I_sluj_Adi), async (x, y) =>
                {
                    var bu = x.FromDataContext<Kurs_Walyuta>();

                    // Rows without a saved id, such as the current rate, don't open anything.
                    if (bu.Id.isNoId())
                    {
                        return;
                    }

                    await _HyperlinkTiklandi.JenerikTiklama(typeof(Kurs_Walyuta), bu.Id);
                   })
                .set_attachedProps_allowFilter(nameof(Kurs_Walyuta.I_sluj_Adi))
                .set_attachedProps_columnId("name");

                // The current rate is aligned to the end.
                fnAddTextColumn(myGrid, enYazilar.UI_Frm_KursWalyuta_Kurs_ExchangeRate, nameof(Kurs_Walyuta.RateCurrent), _enAlign.end)
                    .set_attachedProps_allowFilter(nameof(Kurs_Walyuta.RateCurrent))
                    .set_attachedProps_columnId("conversionrate")
                    ;

                // The note binds and filters the literal path "bellik".
                fnAddTextColumn(myGrid, enYazilar.common_noteSingular_generally, "bellik")
                    .set_attachedProps_allowFilter("bellik")
                    .set_attachedProps_columnId("note")
                     ;

                // The modification fields follow: database id, device, date and user.
                fnAddTextColumn(myGrid, enYazilar.uytgeme_db_uniqueid, nameof(Kurs_Walyuta.uytgeme_db_uniqueid))
                              .set_align_center()
                              .set_attachedProps_allowFilter(nameof(Kurs_Walyuta.uytgeme_db_uniqueid))
                              .set_attachedProps_columnId("dbid")
                            ;

                fnAddTextColumn(myGrid, enYazilar.uytgeme_device, nameof(Kurs_Walyuta.uytgeme_device))
                              .set_attachedProps_allowFilter(nameof(Kurs_Walyuta.uytgeme_device))
                             ;

                fnAddTextColumn(myGrid, enYazilar.uytgeme_tarih, nameof(Kurs_Walyuta.uytgeme_tarih))
                    .set_align_center()
                    .set_attachedProps_allowFilter(nameof(Kurs_Walyuta.uytgeme_tarih))
                    .set_attachedProps_columnId("modifydate")
                     ;

                fnAddTextColumn(myGrid, enYazilar.uytgeme_terminal, nameof(Kurs_Walyuta.sluj_uytgeme_terminal))
                    .set_attachedProps_allowFilter(nameof(Kurs_Walyuta.sluj_uytgeme_terminal))
                    .set_attachedProps_columnId("user")
                    ;
            }
            // One book's money movements. Rows are _rpr1DepderinPulHereketleri wrapping a cash
            // entry in IslemBu.
            if (tip == enAppPart.Hasabat_PulBirDepderinHereketleri)
            {
                fnAddTextColumn(myGrid, enYazilar.date_dateOfEvent_generally, nameof(_rpr1DepderinPulHereketleri.sluj_Tarihi))
                             .set_align_center()
                             .set_attachedProps_allowFilter(nameof(_rpr1DepderinPulHereketleri.sluj_Tarihi))
                             .set_attachedProps_columnId("date")
                            ;

                // The type cell opens the wrapped cash entry.
                fnAddHyperlinkColumn(myGrid, enYazilar.common_type_generally, nameof(_rpr1DepderinPulHereketleri.sluj_Tipi), async (x, y) =>
                {
                    var rowData = x.FromDataContext<_rpr1DepderinPulHereketleri>();

                    // A NoId operation has no record to open.
                    if (rowData.IslemBu.Id.isNoId())
                    {
                        return;
                    }

                    await _HyperlinkTiklandi.JenerikTiklama(typeof(KassaHerekedi), rowData.IslemBu.Id);
                })
                .set_attachedProps_allowFilter(nameof(_rpr1DepderinPulHereketleri.sluj_Tipi))
                .set_attachedProps_columnId("type")
                 ;

                fnAddTextColumn(myGrid, enYazilar.common_subtype, nameof(_rpr1DepderinPulHereketleri.sluj_Subtype), _enAlign.center)
                            .set_attachedProps_allowFilter(nameof(_rpr1DepderinPulHereketleri.sluj_Subtype))
                            .set_attachedProps_columnId("subtype")
                            ;

                // The customer link checks the id inside the handler and sets no clickability
                // test.
                fnAddHyperlinkColumn(myGrid, enYazilar.common_customerSingular, nameof(_rpr1DepderinPulHereketleri.sluj_Musteri), async (x, y) =>
                {
                    var rowData = x.FromDataContext<_rpr1DepderinPulHereketleri>();

                    // Placeholder and NoId customers are not opened.
                    if (OrtElz._isSlujOrNoId(rowData.IslemBu.id_must1))
                    {
                        return;
                    }

                    await _HyperlinkTiklandi.JenerikTiklama(typeof(Kontragent), rowData.IslemBu.id_must1, false);
                })
                             .set_attachedProps_allowFilter(nameof(_rpr1DepderinPulHereketleri.sluj_Musteri))
                             .set_attachedProps_columnId("customer")
                            ;

                // Decrease, increase and balance after the movement are aligned to the end.
                fnAddTextColumn(myGrid, enYazilar.common_decreased, nameof(_rpr1DepderinPulHereketleri.sluj_Uytgan_Azaldy), _enAlign.end)
                            .set_attachedProps_allowFilter(nameof(_rpr1DepderinPulHereketleri.sluj_Uytgan_Azaldy))
                            .set_attachedProps_columnId("decrease");

                fnAddTextColumn(myGrid, enYazilar.common_increased, nameof(_rpr1DepderinPulHereketleri.sluj_Uytgan_Kopeldi), _enAlign.end)
                            .set_attachedProps_allowFilter(nameof(_rpr1DepderinPulHereketleri.sluj_Uytgan_Kopeldi))
                            .set_attachedProps_columnId("increase");

                fnAddTextColumn(myGrid, enYazilar.common_balanceOfBookAfterTransaction, nameof(_rpr1DepderinPulHereketleri.sluj_DurumHarekettenSonra), _enAlign.end)
                             .set_attachedProps_allowFilter(nameof(_rpr1DepderinPulHereketleri.sluj_DurumHarekettenSonra))
                             .set_attachedProps_columnId("balanceaftertransaction")
                            ;

                fnAddTextColumn(myGrid, enYazilar.common_noteSingular_generally, nameof(_rpr1DepderinPulHereketleri.sluj_Bellik))
                            .set_attachedProps_allowFilter(nameof(_rpr1DepderinPulHereketleri.sluj_Bellik))
                            .set_attachedProps_columnId("note")
                            ;
            }
        }
        /// <summary>
        /// Product builder. The stock report changes shape with the calculating view model: a
        /// selected warehouse, the allowed warehouses and the column order option decide which
        /// total and warehouse columns appear. Other product reports have fixed sets, apart from
        /// price columns that need permissions.
        /// </summary>
        private static void _fnConstruct_Urun(List<ReportColumn> myGrid, enAppPart tip, VMler.vmRapor_Base parBununlaHesaplandi = null)
        {
            if (tip == enAppPart.Hasabat_Haryt_Ostatok)
            {
                // A null or different view model leaves isWThoutDepo true. The total column is
                // then added and no per-warehouse columns are built.
                var myPar = parBununlaHesaplandi as vmRapor_TEK_Par_Urun_Ostatok;

                bool isWThoutDepo = true;
                if (myPar != null)
                {
                    // The total column is shown only when no single warehouse is selected.
                    isWThoutDepo = myPar._sluj_id_depo.isNoId();
                }

                // Kept so the product-card icon column can merge into this product name column.
                var linkForProdCard = fnAddHyperlinkColumn(myGrid, enYazilar.common_skuProductSingular, nameof(_rprUrun_OstatokStukda.sluj_urunAdi), async (x, y) =>
    {
        var rprGiris = x.FromDataContext<_rprUrun_OstatokStukda>();

        if (rprGiris != null)
        {
            await _HyperlinkTiklandi.JenerikTiklama(typeof(Urun), rprGiris.Id_Urun, false);
        }
    })
    .set_attachedProps_allowFilter(nameof(_rprUrun_OstatokStukda.sluj_urunAdi))
    .set_attachedProps_columnId("product_name");

                // The product code is centered and filtered on sluj_kodutxt.
                fnAddTextColumn(myGrid, enYazilar.common_label_codeOf, nameof(_rprUrun_OstatokStukda.sluj_kodutxt), _enAlign.center)
                    .set_attachedProps_allowFilter(nameof(_rprUrun_OstatokStukda.sluj_kodutxt))
                    .set_attachedProps_columnId("product_code")
                    ;

                // Purchase price columns are added only for terminals allowed to see them. Reports
                // built for other terminals simply lack the column.
                if (OrtElz.terminalCur.izinler_Genel.izin_Hyperlnik_Urun_GorunsinEsasyAlysBahasy)
                {
                    // Display path sluj_Fiyat_Alis, filter path sluj_sluj_Fiyat_Alish.
                    fnAddTextColumn(myGrid, enYazilar.price_priceSingular_purchasePriceGenerally, nameof(_rprUrun_OstatokStukda.sluj_Fiyat_Alis), _enAlign.end)
                               .set_attachedProps_allowFilter(nameof(_rprUrun_OstatokStukda.sluj_sluj_Fiyat_Alish))
                               .set_attachedProps_columnId("price_main_purchase")
                               ;
                }

                // Sale price, always added, shows sluj_Fiyati and filters on
                // sluj_sluj_Fiyat_Satish.
                fnAddTextColumn(myGrid, enYazilar.price_priceSingular_salePriceGenerally, nameof(_rprUrun_OstatokStukda.sluj_Fiyati), _enAlign.end)
                           .set_attachedProps_allowFilter(nameof(_rprUrun_OstatokStukda.sluj_sluj_Fiyat_Satish))
                           .set_attachedProps_columnId("price_main_sale")
                           ;

                // The minimum sale price column follows the same permission rule as the purchase
                // price column.
                if (OrtElz.terminalCur.izinler_Genel.izin_Hyperlnik_Urun_GorunsinMinimumSatysBahasy)
                {
                    fnAddTextColumn(myGrid, enYazilar.price_skuCard_type_minimumSalePrice, nameof(_rprUrun_OstatokStukda.sluj_Fiyat_MinimumSatish), _enAlign.end)
                               .set_attachedProps_allowFilter(nameof(_rprUrun_OstatokStukda.sluj_sluj_Fiyat_MinimumSatish))
                               .set_attachedProps_columnId("price_minimum_sale")
                               ;
                }

                // The header is empty. The icon fills the cell and is merged into the product name
                // column.
                fnAddHyperlinkColumn(myGrid, () => OrtElz.BOSH, nameof(_rprUrun_OstatokStukda.sluj_openKartockany), async (x, y) =>
                {
                    // Returns without opening the card when the current terminal lacks the product
                    // card permission.
                    if (!OrtElz.terminalCur.izinler_Genel.Kart_Urunler)
                        return;

                    // The row is checked after the permission, so a terminal without it never
                    // reads the row.
                    var rprGiris = x.FromDataContext<_rprUrun_OstatokStukda>();
                    if (rprGiris == null) return;

                    var guidMGuji_urn = rprGiris.Id_Urun;

                    // Opens the product card by the row's product id.
                    await Helper_Wpf.fnOpenUrunKartini(guidMGuji_urn);
                }, _enAlign.center)
                  .set_customContent(fnCustomContent_harytOstatokKartiniAc())
                  .set_doesHyperlinkFillColumn(true)
                  .set_attachedProps_columnId("_open_product_card_")
                  .set_ToolTip(() => enYazilar.action_do_openTheDefinitionCardDirectory.ToYazi())
                  .set_mergeToColumn(linkForProdCard.AttachedProp_columnId);

                // Barcode, centered.
                fnAddTextColumn(myGrid, enYazilar.common_barcode_barcodeOfSelf, nameof(_rprUrun_OstatokStukda.sluj_barkodu), _enAlign.center)
                               .set_attachedProps_allowFilter(nameof(_rprUrun_OstatokStukda.sluj_barkodu))
                               .set_attachedProps_columnId("barcode")
                               ;

                // With a single warehouse selected this block is skipped, and the worth column
                // below is added instead.
                if (isWThoutDepo)
                {
                    // The cell shows the custom count/amount content and is pinned to display
                    // index 1. Warehouse columns are placed relative to it.
                    fnAddTextColumn(myGrid, enYazilar.UI_Rpr_UrunOstatok_hemmesiSanda, nameof(_rprUrun_OstatokStukda.sluj_toplam_Sayiyla), _enAlign.center)
                    .set_customContent(fnCustomContent_harytOstatokGirishFaturaVeToplamlar())
                        .set_attachedProps_allowFilter(nameof(_rprUrun_OstatokStukda.sluj_toplam_Sayiyla))
                        .set_displayIndex(1)
                        .set_attachedProps_columnId("totalcount")
                        ;
                }

                // Stock difference, centered.
                fnAddTextColumn(myGrid, enYazilar.difference_generally, nameof(_rprUrun_OstatokStukda.sluj_ostatokTapawudy), _enAlign.center)
                            .set_attachedProps_allowFilter(nameof(_rprUrun_OstatokStukda.sluj_ostatokTapawudy))
                            .set_attachedProps_columnId("difference")
                            ;

                // Warehouse columns need the view model; without it only the fixed columns exist.
                if (myPar != null)
                {
                    // Warehouses this terminal may use. The cached warehouses are filtered against
                    // this list and sorted by name.
                    List<string> lstIzinliDepolar = Terminal.sluj_lst_izinli_depolar();
                    List<Depo> lstHemmeDepolar = Kesh.Core.ver_LST_yi<Depo>().Where(dpo => lstIzinliDepolar.Contains(dpo.Id)).OrderBy(bir => bir.I_sluj_Adi).ToList();

                    // An explicit warehouse list on the view model replaces the permitted list.
                    // For example, with A, B and C permitted and B and D selected, the columns are
                    // built from B and D if both are cached.
                    if (myPar.Depolar != null)
                    {
                        lstHemmeDepolar = Kesh.Core.ver_LST_yi<Depo>().Where(dpo => myPar.Depolar.CachedGenelSonucListesi.Contains(dpo.Id)).OrderBy(bir => bir.I_sluj_Adi).ToList();
                    }

                    // A selected warehouse narrows the list to at most one column. If its id isn't
                    // in the list, no warehouse column is added.
                    if (myPar._sluj_id_depo.notNoId())
                    {
                        // For example, with A and B remaining and B selected, one column for B is
                        // built.
                        lstHemmeDepolar = lstHemmeDepolar.Where(bir => bir.Id == myPar._sluj_id_depo).ToList();
                    }

                    // Column order follows the name-sorted list.
                    for (var i = 0; i < lstHemmeDepolar.Count; i++)
                    {
                        var tek = lstHemmeDepolar[i];

                        // -1 is dropped by set_displayIndex, so these warehouse columns keep their
                        // natural order unless stock columns are asked to come first.
                        var displayIndex = -1;
                        if (myPar.isOstatokSutunleriOnceGelecek)
                        {
                            // Index 1 is taken by the "totalcount" column, so warehouse columns
                            // start at 2. For example, the third warehouse (i = 2) gets display
                            // index 4.
                            displayIndex = i + 2;
                        }

                        // tek is declared inside the loop, so each header lambda captures its own
                        // warehouse. The binding path is the warehouse id in square brackets,
                        // which makes it an indexer lookup on the row.
                        fnAddTextColumn(myGrid, () => tek.Adi.SafeString(), tek.Id.inSqBrackets(), _enAlign.center)
                            .set_displayIndex(displayIndex);
                    }


                    // The money worth column is added only when one warehouse is selected, bound
                    // to slujParaylaSeciliDepoYaziyla.
                    if (myPar._sluj_id_depo.notNoId())
                    {
                        var displayIndex = -1;

                        if (myPar.isOstatokSutunleriOnceGelecek)
                        {
                            // This takes the same slot as the first warehouse column. Only one
                            // warehouse is left once a single warehouse is selected, so both ask
                            // for index 2.
                            displayIndex = 2;
                        }
                        fnAddTextColumn(myGrid, enYazilar.common_worthInMoney,
                            nameof(_rprUrun_OstatokStukda.slujParaylaSeciliDepoYaziyla), _enAlign.end)
                            .set_attachedProps_allowFilter(nameof(_rprUrun_OstatokStukda.slujParaylaSeciliDepoYaziyla))
                            .set_displayIndex(displayIndex);
                    }
                }

                // Five special-code columns, specialcode_1 to specialcode_5.
                fnAddOzelKodSutunu(myGrid, 1, nameof(_rprUrun_OstatokStukda.oz1));
                fnAddOzelKodSutunu(myGrid, 2, nameof(_rprUrun_OstatokStukda.oz2));
                fnAddOzelKodSutunu(myGrid, 3, nameof(_rprUrun_OstatokStukda.oz3));
                fnAddOzelKodSutunu(myGrid, 4, nameof(_rprUrun_OstatokStukda.oz4));
                fnAddOzelKodSutunu(myGrid, 5, nameof(_rprUrun_OstatokStukda.oz5));
            }

            // Goods from customers report. Same product columns as the stock report, but with no
            // warehouse columns and with the total column always added.
            if (tip == enAppPart.Hasabat_Musderi_MusderidenGelenHarytlarynGalany)
            {
                var linkForProdCard = fnAddHyperlinkColumn(myGrid, enYazilar.common_skuProductSingular, nameof(_rprUrun_OstatokStukda.sluj_urunAdi), async (x, y) =>
                {
                    var rprGiris = x.FromDataContext<_rprUrun_OstatokStukda>();

                    if (rprGiris != null)
                    {
                        await _HyperlinkTiklandi.JenerikTiklama(typeof(Urun), rprGiris.Id_Urun, false);
                    }
                })
                 .set_attachedProps_allowFilter(nameof(_rprUrun_OstatokStukda.sluj_urunAdi))
                 .set_attachedProps_columnId("product_name");

                fnAddTextColumn(myGrid, enYazilar.common_label_codeOf, nameof(_rprUrun_OstatokStukda.sluj_kodutxt), _enAlign.center)
                    .set_attachedProps_allowFilter(nameof(_rprUrun_OstatokStukda.sluj_kodutxt))
                        .set_attachedProps_columnId("product_code")
                    ;

                if (OrtElz.terminalCur.izinler_Genel.izin_Hyperlnik_Urun_GorunsinEsasyAlysBahasy)
                {
                    fnAddTextColumn(myGrid, enYazilar.price_priceSingular_purchasePriceGenerally, nameof(_rprUrun_OstatokStukda.sluj_Fiyat_Alis), _enAlign.end)
                               .set_attachedProps_allowFilter(nameof(_rprUrun_OstatokStukda.sluj_sluj_Fiyat_Alish))
                               .set_attachedProps_columnId("price_main_purchase")
                               ;
                }

                fnAddTextColumn(myGrid, enYazilar.price_priceSingular_salePriceGenerally, nameof(_rprUrun_OstatokStukda.sluj_Fiyati), _enAlign.end)
                    .set_attachedProps_allowFilter(nameof(_rprUrun_OstatokStukda.sluj_sluj_Fiyat_Satish))
                    .set_attachedProps_columnId("price_main_sale")
                                             ;

                if (OrtElz.terminalCur.izinler_Genel.izin_Hyperlnik_Urun_GorunsinMinimumSatysBahasy)
                {
                    fnAddTextColumn(myGrid, enYazilar.price_skuCard_type_minimumSalePrice, nameof(_rprUrun_OstatokStukda.sluj_Fiyat_MinimumSatish), _enAlign.end)
                               .set_attachedProps_allowFilter(nameof(_rprUrun_OstatokStukda.sluj_sluj_Fiyat_MinimumSatish))
                               .set_attachedProps_columnId("price_minimum_sale")
                               ;
                }

                fnAddHyperlinkColumn(myGrid, () => OrtElz.BOSH, nameof(_rprUrun_OstatokStukda.sluj_openKartockany), async (x, y) =>
                {
                    if (!OrtElz.terminalCur.izinler_Genel.Kart_Urunler)
                        return;

                    var rprGiris = x.FromDataContext<_rprUrun_OstatokStukda>();
                    if (rprGiris == null) return;

                    var guidMGuji_urn = rprGiris.Id_Urun;

                    await Helper_Wpf.fnOpenUrunKartini(guidMGuji_urn);
                }, _enAlign.center)
                  .set_customContent(fnCustomContent_harytOstatokKartiniAc())
                  .set_doesHyperlinkFillColumn(true)
                  .set_attachedProps_columnId("_open_product_card_")
                  .set_ToolTip(() => enYazilar.action_do_openTheDefinitionCardDirectory.ToYazi())
                  .set_mergeToColumn(linkForProdCard.AttachedProp_columnId);

                fnAddTextColumn(myGrid, enYazilar.common_barcode_barcodeOfSelf, nameof(_rprUrun_OstatokStukda.sluj_barkodu), _enAlign.center)
                    .set_attachedProps_allowFilter(nameof(_rprUrun_OstatokStukda.sluj_barkodu))
                        .set_attachedProps_columnId("barcode")
                    ;

                // Always added here and pinned to display index 1, like the stock report's total
                // column.
                fnAddTextColumn(myGrid, enYazilar.UI_Rpr_UrunOstatok_hemmesiSanda, nameof(_rprUrun_OstatokStukda.sluj_toplam_Sayiyla), _enAlign.center)
                    .set_customContent(fnCustomContent_harytOstatokGirishFaturaVeToplamlar())
                        .set_attachedProps_allowFilter(nameof(_rprUrun_OstatokStukda.sluj_toplam_Sayiyla))
                        .set_displayIndex(1)
                        .set_attachedProps_columnId("totalcount")
                        ;
            }

            // Stock comparison: expected count, actual count and their difference per product and
            // warehouse, plus the price values.
            if (tip == enAppPart.Hasabat_Haryt_OstatokDenesdir)
            {
                fnAddHyperlinkColumn(myGrid, enYazilar.common_skuProductSingular, nameof(_rprUrun_OstatokKarsilastirTekUrun.sluj_urunAdi), async (x, y) =>
                {
                    var rprGiris = x.FromDataContext<_rprUrun_OstatokKarsilastirTekUrun>();

                    if (rprGiris != null)
                    {
                        await _HyperlinkTiklandi.JenerikTiklama(typeof(Urun), rprGiris.Id_Urun, false);
                    }
                })
                 .set_attachedProps_allowFilter(nameof(_rprUrun_OstatokKarsilastirTekUrun.sluj_urunAdi))
                     .set_attachedProps_columnId("product_id")
                     ;

                fnAddTextColumn(myGrid, enYazilar.common_warehouseSingular, nameof(_rprUrun_OstatokKarsilastirTekUrun.sluj_Depo), _enAlign.center)
                    .set_attachedProps_allowFilter(nameof(_rprUrun_OstatokKarsilastirTekUrun.sluj_Depo))
                    .set_attachedProps_columnId("warehouse")
                    ;

                fnAddTextColumn(myGrid, enYazilar.price_priceSingular_generally, nameof(_rprUrun_OstatokKarsilastirTekUrun.AnaSatisFiayti_yaziyla), _enAlign.end)
                    .set_attachedProps_allowFilter(nameof(_rprUrun_OstatokKarsilastirTekUrun.AnaSatisFiayti_yaziyla))
                        .set_attachedProps_columnId("price_main_sale")
                        ;

                fnAddTextColumn(myGrid, enYazilar.UI_Rpr_UrunOstatokDenesdir_bolmalySany, nameof(_rprUrun_OstatokKarsilastirTekUrun.sluj_Sayi_OlmasiGereken), _enAlign.center)
                    .set_attachedProps_allowFilter(nameof(_rprUrun_OstatokKarsilastirTekUrun.sluj_Sayi_OlmasiGereken))
                        .set_attachedProps_columnId("count_shouldbe")
                        ;

                fnAddTextColumn(myGrid, enYazilar.UI_Rpr_UrunOstatokDenesdir_nacesiBar, nameof(_rprUrun_OstatokKarsilastirTekUrun.sluj_Sayi_VarOlan), _enAlign.center)
                    .set_attachedProps_allowFilter(nameof(_rprUrun_OstatokKarsilastirTekUrun.sluj_Sayi_VarOlan))
                        .set_attachedProps_columnId("count_real")
                        ;

                fnAddTextColumn(myGrid, enYazilar.difference_generally, nameof(_rprUrun_OstatokKarsilastirTekUrun.sluj_Sayi_Fark), _enAlign.center)
                    .set_attachedProps_allowFilter(nameof(_rprUrun_OstatokKarsilastirTekUrun.sluj_Sayi_Fark))
                        .set_attachedProps_columnId("count_difference")
                        ;

                fnAddTextColumn(myGrid, enYazilar.UI_Rpr_UrunOstatokDenesdir_bahaTapawudy, nameof(_rprUrun_OstatokKarsilastirTekUrun.FiyatFark_yaziyla), _enAlign.end)
                    .set_attachedProps_allowFilter(nameof(_rprUrun_OstatokKarsilastirTekUrun.FiyatFark_yaziyla))
                        .set_attachedProps_columnId("price_difference")
                        ;
            }

            // Goods movement report. Rows are _rprUrun_MalAkisi, and the price reference columns
            // depend on the same permissions as the stock report.
            if (tip == enAppPart.Hasabat_Haryt_HarytlarynHereketi)
            {
                fnAddHyperlinkColumn(myGrid, enYazilar.common_skuProductSingular, nameof(_rprUrun_MalAkisi.sluj_UrunAdi), async (x, s) =>
                {
                    var rowData = x.FromDataContext<_rprUrun_MalAkisi>();

                    await _HyperlinkTiklandi.JenerikTiklama(typeof(Urun), rowData.urunId, false);
                })
                    .set_attachedProps_allowFilter(nameof(_rprUrun_MalAkisi.sluj_UrunAdi))
                        .set_attachedProps_columnId("product_name")
                ;


                fnAddTextColumn(myGrid, enYazilar.date_dateOfEvent_generally, nameof(_rprUrun_MalAkisi.Tarihi), _enAlign.center)
                    .set_converter(new TarihUzunCevirici())
                    .set_attachedProps_allowFilter(nameof(_rprUrun_MalAkisi.Tarihi))
                    .set_attachedProps_columnId("product_id");

                // Invoice type, centered.
                fnAddTextColumn(myGrid, enYazilar.common_type_generally, nameof(_rprUrun_MalAkisi.sluj_FaturaTipi), _enAlign.center)
                    .set_attachedProps_allowFilter(nameof(_rprUrun_MalAkisi.sluj_FaturaTipi))
                    .set_attachedProps_columnId("type");

                // Passed as a lambda, so the header is rebuilt each time it is read.
                fnAddTextColumn(myGrid, () => enYazilar.difference_generally.Anx_SPC() + OrtElz.inBrackets(OrtElz.YUZDE), nameof(_rprUrun_MalAkisi.sluj_YuzdeFark), _enAlign.center)
                    .set_attachedProps_allowFilter(nameof(_rprUrun_MalAkisi.temelSatisFiyataGoreFark_Yuzde))
                    .set_attachedProps_columnId("difference_percent")
                    .set_background(nameof(_rprUrun_MalAkisi.sluj_fon_rengi))
                    ;

                // The sum difference is also colored by sluj_fon_rengi, so both difference columns
                // share the row color.
                fnAddTextColumn(myGrid, () => enYazilar.difference_generally.Anx_SPC() + enYazilar.common_sum.inBrackets(), nameof(_rprUrun_MalAkisi.sluj_SummaFark), _enAlign.center)
                    .set_attachedProps_allowFilter(nameof(_rprUrun_MalAkisi.temelSatisFiyataGoreFark_Toplam))
                    .set_attachedProps_columnId("difference_sum")
                    .set_background(nameof(_rprUrun_MalAkisi.sluj_fon_rengi))
                    ;

                fnAddHyperlinkColumn(myGrid, enYazilar.common_invoiceSingular_generally, nameof(_rprUrun_MalAkisi.sluj_Fatura), async (x, y) =>
                {
                    var rowData = x.FromDataContext<_rprUrun_MalAkisi>();

                    await _HyperlinkTiklandi.JenerikTiklama(typeof(Fatura), rowData.fatId, true);
                })
                    .set_attachedProps_allowFilter(nameof(_rprUrun_MalAkisi.sluj_Fatura))
                        .set_attachedProps_columnId("invoice");

                fnAddTextColumn(myGrid, enYazilar.common_warehouseSingular, nameof(_rprUrun_MalAkisi.sluj_Depo), _enAlign.center)
                    .set_attachedProps_allowFilter(nameof(_rprUrun_MalAkisi.sluj_Depo))
                    .set_attachedProps_columnId("warehouse");

                fnAddTextColumn(myGrid, enYazilar.common_bookSingular, nameof(_rprUrun_MalAkisi.sluj_Hesap), _enAlign.center)
                    .set_attachedProps_allowFilter(nameof(_rprUrun_MalAkisi.sluj_Hesap))
                    .set_attachedProps_columnId("book");

                fnAddHyperlinkColumn(myGrid, enYazilar.common_customerSingular, nameof(_rprUrun_MalAkisi.sluj_Musteri), async (x, s) =>
                {
                    var rowData = x.FromDataContext<_rprUrun_MalAkisi>();

                    await _HyperlinkTiklandi.JenerikTiklama(typeof(Kontragent), rowData.mustId, false);
                })
                    .set_attachedProps_allowFilter(nameof(_rprUrun_MalAkisi.sluj_Musteri))
                    .set_attachedProps_columnId("customer_1")
                ;


                fnAddHyperlinkColumn(myGrid, enYazilar.common_customerSecondSingular, nameof(_rprUrun_MalAkisi.sluj_Musteri_2), async (x, y) =>
                {
                    var rowData = x.FromDataContext<_rprUrun_MalAkisi>();

                    await _HyperlinkTiklandi.JenerikTiklama(typeof(Kontragent), rowData.must2Id, false);
                })
                    .set_attachedProps_allowFilter(nameof(_rprUrun_MalAkisi.sluj_Musteri_2))
                    .set_attachedProps_columnId("customer_2");

                fnAddHyperlinkColumn(myGrid, enYazilar.common_userSingular, nameof(_rprUrun_MalAkisi.sluj_Terminal), async (x, y) =>
                {
                    var rowData = x.FromDataContext<_rprUrun_MalAkisi>();

                    await _HyperlinkTiklandi.JenerikTiklama(typeof(Terminal), rowData.terminalId, false);
                })
                .set_attachedProps_allowFilter(nameof(_rprUrun_MalAkisi.sluj_Terminal))
                .set_attachedProps_columnId("terminal");

                // Shows sluj_Sayisi and filters on sluj_Sayisi_ForFilter. Several columns below
                // also pair a display property with a separate filter property.
                fnAddTextColumn(myGrid, enYazilar.common_quantity_generally, nameof(_rprUrun_MalAkisi.sluj_Sayisi), _enAlign.center)
                    .set_attachedProps_allowFilter(nameof(_rprUrun_MalAkisi.sluj_Sayisi_ForFilter))
                    .set_attachedProps_columnId("count");

                fnAddTextColumn(myGrid, enYazilar.UI_Rpr_MalAkisi_birininBahasy_medianUnitPrice, nameof(_rprUrun_MalAkisi.sluj_medianUnitPrice), _enAlign.center)
                    .set_attachedProps_allowFilter(nameof(_rprUrun_MalAkisi.sluj_medianUnitPriceForFilter))
                    .set_attachedProps_columnId("price_unit_median");

                fnAddTextColumn(myGrid, enYazilar.UI_Rpr_MalAkisi_ortalamaPurchasePriceTitle, nameof(_rprUrun_MalAkisi.sluj_averagePurchasePriceStr), _enAlign.center)
                    .set_attachedProps_allowFilter(nameof(_rprUrun_MalAkisi.sluj_averagePurchasePriceStr))
                    .set_attachedProps_columnId("price_purchase_average");

                fnAddTextColumn(myGrid, enYazilar.price_priceSingular_unitPrice, nameof(_rprUrun_MalAkisi.sluj_Fiyat_Biri), _enAlign.center)
                    .set_attachedProps_allowFilter(nameof(_rprUrun_MalAkisi.fiyat_Biri))
                    .set_attachedProps_columnId("price_single");

                fnAddTextColumn(myGrid, enYazilar.UI_Rpr_MalAkisi_shoWagtkySatysBaha, nameof(_rprUrun_MalAkisi.sluj_fiyat_kart_satish), _enAlign.center)
                    .set_attachedProps_allowFilter(nameof(_rprUrun_MalAkisi.kart_satish_fiayti))
                    .set_attachedProps_columnId("price_reference_sale");

                // The minimum sale reference needs its permission.
                if (OrtElz.terminalCur.izinler_Genel.izin_Hyperlnik_Urun_GorunsinMinimumSatysBahasy)
                {
                    fnAddTextColumn(myGrid, enYazilar.UI_Rpr_MalAkisi_shoWagtkyMinimumSatysBaha, nameof(_rprUrun_MalAkisi.sluj_fiyat_kart_minimumsatish), _enAlign.center)
                        .set_attachedProps_allowFilter(nameof(_rprUrun_MalAkisi.kart_mimium_satish_fiyati))
                        .set_attachedProps_columnId("price_reference_minimumsale");
                }

                if (OrtElz.terminalCur.izinler_Genel.izin_Hyperlnik_Urun_GorunsinEsasyAlysBahasy)
                {
                    fnAddTextColumn(myGrid, enYazilar.UI_Rpr_MalAkisi_shoWagtkyAlysBaha, nameof(_rprUrun_MalAkisi.sluj_fiyat_kart_alish), _enAlign.center)
                        .set_attachedProps_allowFilter(nameof(_rprUrun_MalAkisi.kart_alish_fiyati))
                        .set_attachedProps_columnId("price_reference_purchase");
                }

                fnAddTextColumn(myGrid, enYazilar.price_totalPrice_generally, nameof(_rprUrun_MalAkisi.sluj_Fiyat_Toplam), _enAlign.center)
                    .set_attachedProps_allowFilter(nameof(_rprUrun_MalAkisi.fiyat_Toplam))
                    .set_attachedProps_columnId("price_total");

                fnAddTextColumn(myGrid, enYazilar.common_percent_generally, nameof(_rprUrun_MalAkisi.sluj_prosent), _enAlign.center)
                    .set_attachedProps_allowFilter(nameof(_rprUrun_MalAkisi.sluj_prosent))
                    .set_attachedProps_columnId("percent");

                fnAddTextColumn(myGrid, enYazilar.UI_Rpr_MalAkisi_prosentSummada, nameof(_rprUrun_MalAkisi.sluj_prosentSumma), _enAlign.center)
                    .set_attachedProps_allowFilter(nameof(_rprUrun_MalAkisi.prosentSumma))
                    .set_attachedProps_columnId("percent_sum");

                fnAddTextColumn(myGrid, enYazilar.common_noteSingular_generally, nameof(_rprUrun_MalAkisi.Bellik), _enAlign.center)
                    .set_attachedProps_allowFilter(nameof(_rprUrun_MalAkisi.Bellik))
                    .set_attachedProps_columnId("note");

                fnAddTextColumn(myGrid, enYazilar.UI_Rpr_MalAkisi_bellikFaturanin, nameof(_rprUrun_MalAkisi.BellikFat), _enAlign.center)
                       .set_attachedProps_allowFilter(nameof(_rprUrun_MalAkisi.BellikFat))
                       .set_attachedProps_columnId("invoice_note");

                fnAddTextColumn(myGrid, enYazilar.UI_Frm_Urun_AgramyGramda1esasyOlcegin, nameof(_rprUrun_MalAkisi.gramdaAgramy1esasyOlcegin), _enAlign.center)
                       .set_attachedProps_allowFilter(nameof(_rprUrun_MalAkisi.gramdaAgramy1esasyOlcegin))
                       .set_attachedProps_columnId("weight_uni_ingrams");

                fnAddTextColumn(myGrid, enYazilar.productFlow_title_isApromotion, nameof(_rprUrun_MalAkisi.sluj_isPromo), _enAlign.center)
                    .set_attachedProps_allowFilter(nameof(_rprUrun_MalAkisi.sluj_isPromo))
                    .set_attachedProps_columnId("ispromo");



                fnAddOzelKodSutunu(myGrid, 1, nameof(_rprUrun_MalAkisi.sluj_oz1));
                fnAddOzelKodSutunu(myGrid, 2, nameof(_rprUrun_MalAkisi.sluj_oz2));
                fnAddOzelKodSutunu(myGrid, 3, nameof(_rprUrun_MalAkisi.sluj_oz3));
                fnAddOzelKodSutunu(myGrid, 4, nameof(_rprUrun_MalAkisi.sluj_oz4));
                fnAddOzelKodSutunu(myGrid, 5, nameof(_rprUrun_MalAkisi.sluj_oz5));
            }

            // Price list: three columns with ids and no filter paths.
            if (tip == enAppPart.Hasabat_Haryt_PraysList)
            {
                fnAddHyperlinkColumn(myGrid, enYazilar.common_skuProductSingular, nameof(_rprUrun_PriceList.sluj_UrunAdi), async (x, y) =>
                {
                    var rprGiris = x.FromDataContext<_rprUrun_PriceList>();

                    await _HyperlinkTiklandi.JenerikTiklama(typeof(Urun), rprGiris.Id_Urun, false);
                })
                    .set_attachedProps_columnId("product_name")
                    ;

                fnAddTextColumn(myGrid, enYazilar.common_measureUnitSingular, nameof(_rprUrun_PriceList.sluj_Olcu), _enAlign.center)
                    .set_attachedProps_columnId("measure")
                    ;

                fnAddTextColumn(myGrid, enYazilar.price_priceSingular_generally, nameof(_rprUrun_PriceList.sluj_Fiyati), _enAlign.end)
                    .set_attachedProps_columnId("price_single")
                    ;
            }
            // Price tag list: a single product column on IdToString rows, using I_sluj_Adi for the
            // text and I_sluj_Id for the product.
            if (tip == enAppPart.Hasabat_Haryt_PraysListTsennik)
            {
                fnAddHyperlinkColumn(myGrid, enYazilar.common_skuProductSingular, nameof(UtilsTorrizo.IdToString<string>.I_sluj_Adi), async (x, y) =>
                {
                    var rprGiris = x.FromDataContext<UtilsTorrizo.IdToString<string>>();

                    await _HyperlinkTiklandi.JenerikTiklama(typeof(Urun), rprGiris.I_sluj_Id, false);
                })
                .set_attachedProps_columnId("product")
                ;
            }

            // Products running low: product, quantity and difference.
            if (tip == enAppPart.Hasabat_Haryt_AzalanHarytlar)
            {
                fnAddHyperlinkColumn(myGrid, enYazilar.common_skuProductSingular, nameof(_rprUrun_AzalanUrunler.sluj_UrunAdi), async (x, s) =>
                {
                    var rowData = x.FromDataContext<_rprUrun_AzalanUrunler>();

                    await _HyperlinkTiklandi.JenerikTiklama(typeof(Urun), rowData.Id_Urun, false);
                })
                .set_attachedProps_allowFilter(nameof(_rprUrun_AzalanUrunler.sluj_UrunAdi))
                .set_attachedProps_columnId("product")
                    ;

                fnAddTextColumn(myGrid, enYazilar.common_quantity_generally, nameof(_rprUrun_AzalanUrunler.sluj_Sayisi), _enAlign.end)
                    .set_attachedProps_allowFilter(nameof(_rprUrun_AzalanUrunler.sluj_Sayisi))
                    .set_attachedProps_columnId("count")
                    ;

                fnAddTextColumn(myGrid, enYazilar.difference_generally, nameof(_rprUrun_AzalanUrunler.sluj_fark), _enAlign.center)
                    .set_attachedProps_allowFilter(nameof(_rprUrun_AzalanUrunler.sluj_fark))
                    .set_attachedProps_columnId("difference")
                    ;
            }

            // Draft invoices with location data. Rows are Fatura objects carrying location fields.
            if (tip == enAppPart.Hasabat_Haryt_GaralamaFakturalarynSanawy)
            {
                fnAddHyperlinkColumn(myGrid, enYazilar.common_type_generally, nameof(Fatura.GUI_Tipi), async (x, y) =>
                {
                    var bu = x.FromDataContext<Fatura>();

                    // The type cell opens the saved draft (KayitliGaralama) by the id in
                    // slujLocation_garalamaFaktura.
                    await _HyperlinkTiklandi.JenerikTiklama(typeof(YerliDb.KayitliGaralama), bu.slujLocation_garalamaFaktura.Id, false);
                })
                    .set_attachedProps_allowFilter(nameof(Fatura.GUI_Tipi))
                    .set_attachedProps_columnId("type");

                fnAddTextColumn(myGrid, enYazilar.date_dateOfEvent_generally, nameof(Fatura.Tarihi), _enAlign.center)
                    .set_converter(new TarihUzunCevirici())
                    .set_attachedProps_allowFilter(nameof(Fatura.Tarihi))
                    .set_attachedProps_columnId("date")
                    ;

                fnAddTextColumn(myGrid, enYazilar.common_bookSingular, nameof(Fatura.GUI_HesapOrtak), _enAlign.center)
                    .set_attachedProps_allowFilter(nameof(Fatura.GUI_HesapOrtak))
                    .set_attachedProps_columnId("book");

                fnAddTextColumn(myGrid, enYazilar.common_warehouseSingular, nameof(Fatura.GUI_DepoOrtak), _enAlign.center)
                    .set_attachedProps_allowFilter(nameof(Fatura.GUI_DepoOrtak))
                    .set_attachedProps_columnId("warehouse");

                fnAddHyperlinkColumn(myGrid, enYazilar.common_customerSingular, nameof(Fatura.GUI_KimeDegisli), async (x, s) =>
                {
                    var bu = x.FromDataContext<Fatura>();

                    await _HyperlinkTiklandi.JenerikTiklama(typeof(Kontragent), bu.id_must1, false);
                })
                    .set_attachedProps_allowFilter(nameof(Fatura.GUI_KimeDegisli))
                    .set_attachedProps_columnId("customer");

                fnAddTextColumn(myGrid, enYazilar.total_generally, nameof(Fatura.GUI_ToplamPara), _enAlign.end)
                    .set_attachedProps_allowFilter(nameof(Fatura.GUI_ToplamPara))
                    .set_attachedProps_columnId("total_money");

                // The distance shows as text, and the explanation column next to it uses the
                // distance color property as its background.
                fnAddTextColumn(myGrid, enYazilar.gps_distanceInMeters, nameof(Fatura.slujLocation_distanceDiffInMeters_str), _enAlign.center)
                    .set_attachedProps_allowFilter(nameof(Fatura.slujLocation_distanceDiffInMeters_str))
                    .set_attachedProps_columnId("distance_inmeters")
                    ;

                fnAddTextColumn(myGrid, enYazilar.common_explanation_generally, nameof(Fatura.slujLocation_explanation), _enAlign.begin)
                   .set_background(nameof(Fatura.slujLocation_distanceDiffInMeters_fonRengi))
                    .set_attachedProps_allowFilter(nameof(Fatura.slujLocation_explanation))
                   .set_attachedProps_columnId("gps_explanation")

                    ;

                fnAddTextColumn(myGrid, enYazilar.common_noteSingular_generally, nameof(Fatura.Bellik), _enAlign.center)
                    .set_attachedProps_allowFilter(nameof(Fatura.Bellik))
                        .set_attachedProps_columnId("note")
                    ;

                fnAddTextColumn(myGrid, enYazilar.gps_date, nameof(Fatura.slujLocation_date), _enAlign.center)
                    .set_attachedProps_allowFilter(nameof(Fatura.slujLocation_date))
                        .set_attachedProps_columnId("gps_date")
                    ;

                // Coordinate headers are lambdas joining two texts through Anx_NL, rebuilt on each
                // read. These two columns have no filter.
                fnAddTextColumn(myGrid, () => enYazilar.gps_coordinateSingular.Anx_NL().Anx(enYazilar.common_draft_invoice_generally), nameof(Fatura.GpsLocation), _enAlign.center)
                            .set_attachedProps_columnId("gps_location")
                            ;

                fnAddTextColumn(myGrid, () => enYazilar.gps_coordinateSingular.Anx_NL().Anx(enYazilar.common_customerSingular), nameof(Fatura.slujLocation_must), _enAlign.center)
                             .set_attachedProps_columnId("gps_customer")
                             ;

                // Draft creation date, shown through TarihUzunCevirici.
                fnAddTextColumn(myGrid, enYazilar.dateCreated, nameof(Fatura.DraftCreationDate), _enAlign.center)
                    .set_converter(new TarihUzunCevirici())
                    .set_attachedProps_allowFilter(nameof(Fatura.DraftCreationDate))
                    .set_attachedProps_columnId("date_ondevice");
            }

            // Expiry report. Rows are vwHarytHereketi entries.
            if (tip == enAppPart.Hasabat_Haryt_YaramlylykMohletleri)
            {
                fnAddHyperlinkColumn(myGrid, enYazilar.common_skuProductSingular, nameof(vwHarytHereketi.sluj_UrunAdi), async (x, s) =>
                {
                    var rowData = x.FromDataContext<vwHarytHereketi>();

                    await _HyperlinkTiklandi.JenerikTiklama(typeof(Urun), rowData.UrunId, false);
                })
                .set_attachedProps_allowFilter(nameof(vwHarytHereketi.sluj_UrunAdi))
                        .set_attachedProps_columnId("product");

                fnAddHyperlinkColumn(myGrid, enYazilar.UI_Rpr_GelirGider_UruneGore_Fat_Giren, nameof(vwHarytHereketi.FaturaKoduTxt), async (x, s) =>
                {
                    var rowData = x.FromDataContext<vwHarytHereketi>();

                    await _HyperlinkTiklandi.JenerikTiklama(typeof(Fatura), rowData.FaturaId, true);
                })
                    .set_attachedProps_allowFilter(nameof(vwHarytHereketi.FaturaKoduTxt))
                        .set_attachedProps_columnId("invoice_in");

                fnAddTextColumn(myGrid, enYazilar.date_dateOfEvent_generally, nameof(vwHarytHereketi.FaturaTarihi), _enAlign.center)
                    .set_converter(new TarihUzunCevirici())
                    .set_attachedProps_allowFilter(nameof(vwHarytHereketi.FaturaTarihi))
                        .set_attachedProps_columnId("invoice_date");

                // The expiry date uses the short date converter, while the invoice date above uses
                // the long one.
                fnAddTextColumn(myGrid, enYazilar.UI_Rpr_SonKulTarihi_BitisTarihi, nameof(vwHarytHereketi.yaramlylykMohleti), _enAlign.center)
                    .set_converter(new TarihKisaCevirici())
                    .set_attachedProps_allowFilter(nameof(vwHarytHereketi.yaramlylykMohleti))
                        .set_attachedProps_columnId("invoice_goodbefore");

                fnAddTextColumn(myGrid, enYazilar.UI_Rpr_SonKulTarihi_DepodaKalanMiktar, nameof(vwHarytHereketi.sluj_raporActualMiktarYaziyla), _enAlign.end)
                    .set_attachedProps_allowFilter(nameof(vwHarytHereketi.sluj_raporActualMiktarYaziyla))
                        .set_attachedProps_columnId("warehouse_remainder");
            }

            // One product's movements. Rows wrap a goods flow in AkisBu.
            if (tip == enAppPart.Hasabat_Haryt_1HarydynHereketleri)
            {
                fnAddHyperlinkColumn(myGrid, enYazilar.common_invoiceSingular_generally, nameof(_rpr1HarydynHereketleri.sluj_Fatura), async (x, s) =>
                {
                    var rowData = x.FromDataContext<_rpr1HarydynHereketleri>();

                    await _HyperlinkTiklandi.JenerikTiklama(typeof(Fatura), rowData.AkisBu.FaturaId, true);
                })
                    .set_attachedProps_allowFilter(nameof(_rpr1HarydynHereketleri.sluj_Fatura))
                        .set_attachedProps_columnId("invoice")
                    ;

                fnAddTextColumn(myGrid, enYazilar.date_dateOfEvent_generally, nameof(_rpr1HarydynHereketleri.sluj_Tarihi), _enAlign.center)
                            .set_attachedProps_allowFilter(nameof(_rpr1HarydynHereketleri.sluj_Tarihi))
                        .set_attachedProps_columnId("inovice_date")
                            ;

                fnAddHyperlinkColumn(myGrid, enYazilar.common_customerSingular, nameof(_rpr1HarydynHereketleri.sluj_Musteri), async (x, y) =>
                {
                    var rowData = x.FromDataContext<_rpr1HarydynHereketleri>();

                    // Opens only when the customer id is not a placeholder id.
                    if (rowData.AkisBu.MustId.notSlujId())
                    {
                        await _HyperlinkTiklandi.JenerikTiklama(typeof(Kontragent), rowData.AkisBu.MustId, false);
                    }
                })
                            .set_attachedProps_allowFilter(nameof(_rpr1HarydynHereketleri.sluj_Musteri))
                        .set_attachedProps_columnId("customer")
                            ;

                fnAddTextColumn(myGrid, enYazilar.common_decreased, nameof(_rpr1HarydynHereketleri.sluj_Azaldy), _enAlign.end)
                            .set_attachedProps_allowFilter(nameof(_rpr1HarydynHereketleri.sluj_Azaldy))
                        .set_attachedProps_columnId("count_decreased")
                            ;

                fnAddTextColumn(myGrid, enYazilar.common_increased, nameof(_rpr1HarydynHereketleri.sluj_Kopeldi), _enAlign.end)
                            .set_attachedProps_allowFilter(nameof(_rpr1HarydynHereketleri.sluj_Kopeldi))
                        .set_attachedProps_columnId("count_increased")
                            ;

                // Stock after the movement has no filter path.
                fnAddTextColumn(myGrid, enYazilar.common_remainderInWarehouseAfterTransaction, nameof(_rpr1HarydynHereketleri.sluj_HereketdenSonkyYagdayAmbarda), _enAlign.end)
                    .set_attachedProps_columnId("count_after_invoice")
                    ;

                fnAddTextColumn(myGrid, enYazilar.common_noteSingular_generally, nameof(_rpr1HarydynHereketleri.sluj_Bellik))
                        .set_attachedProps_allowFilter(nameof(_rpr1HarydynHereketleri.sluj_Bellik))
                        .set_attachedProps_columnId("note");
            }
        }

        /// <summary>
        /// Icon content for the single-customer transactions link. The bound row is not used, so
        /// every cell shows the same glyph.
        /// </summary>
        public static Func<object, object> fnCustomContent_mustCokOpenTekMustHarekets()
        {
            // A new TextBlock is made for each call, since one visual can't sit in two cells.
            return (bound_item) =>
            {
                var txt = new TextBlock()
                {
                    Text = IkonFont.ep_swap,
                    FontFamily = IkonFont.FONT_ENTYPO,
                    VerticalAlignment = Avalonia.Layout.VerticalAlignment.Center,
                    HorizontalAlignment = Avalonia.Layout.HorizontalAlignment.Center
                };

                return txt;
            };
        }
        /// <summary>
        /// Same pattern with a different glyph, for the product card link. Each call creates a new
        /// TextBlock.
        /// </summary>
        public static Func<object, object> fnCustomContent_harytOstatokKartiniAc()
        {
            return (bound_item) =>
            {
                var txt = new TextBlock()
                {
                    Text = IkonFont.ep_dropbox,
                    FontFamily = IkonFont.FONT_ENTYPO,
                    VerticalAlignment = Avalonia.Layout.VerticalAlignment.Center,
                    HorizontalAlignment = Avalonia.Layout.HorizontalAlignment.Center
                };

                return txt;
            };
        }
        /// <summary>
        /// Builds the "total" cell. A link to the source invoice sits above the text "count =
        /// amount".
        /// </summary>
        public static Func<object, object> fnCustomContent_harytOstatokGirishFaturaVeToplamlar()
        {
            // Each call builds a new grid with its own button and text. The values come from
            // bindings on the row, and bound_item itself is not read.
            return (bound_item) =>
            {
                #region btnOpenInvoice;
                // The invoice link is shown only for rows that stand for a separate movement. Both
                // bindings are one-way, from the row.
                var btnOpenInvoice = new Button()
                {
                    [!Button.IsVisibleProperty] = new Avalonia.Data.Binding(nameof(_rprUrun_OstatokStukda.sluj_isAyriHareket)) { Mode = Avalonia.Data.BindingMode.OneWay },
                    [!ContentControl.ContentProperty] = new Avalonia.Data.Binding(nameof(_rprUrun_OstatokStukda.sluj_fatura_TarihVeKoduTxt)) { Mode = Avalonia.Data.BindingMode.OneWay },
                    Margin = new Thickness(0, 0, 3, 0),
                    Foreground = Brushes.Blue,
                    HorizontalAlignment = Avalonia.Layout.HorizontalAlignment.Left,
                };
                // Adds a style class, so class selectors can style the button as a link.
                btnOpenInvoice.Classes.Add("aishhyperlink");
                // On mobile the link opens on a long press (Holding) instead of Click.
                if (OrtElz.isMobileApp)
                {
                    // Holding is the long-press gesture event. The handler checks the row and the
                    // invoice id before opening anything.
                    btnOpenInvoice.Holding += async (x, e) =>
                    {
                        var rprGiris = x.FromDataContext<_rprUrun_OstatokStukda>();
                        if (rprGiris == null) return;

                        var guidFatura = rprGiris.sluj_fatura_Id;
                        // Rows with no invoice id show the link but open nothing.
                        if (guidFatura.isNoId()) return;

                        await _HyperlinkTiklandi.JenerikTiklama(typeof(Fatura), guidFatura, true);
                    };
                }
                else
                {
                    // On desktop the same checks run on Click.
                    btnOpenInvoice.Click += async (x, e) =>
                    {
                        var rprGiris = x.FromDataContext<_rprUrun_OstatokStukda>();

                        if (rprGiris == null) return;

                        var guidFatura = rprGiris.sluj_fatura_Id;

                        if (guidFatura.isNoId()) return;

                        await _HyperlinkTiklandi.JenerikTiklama(typeof(Fatura), guidFatura, true);
                    };
                }
                #endregion btnOpenInvoice; 

                // Right-aligned text made of three runs.
                var txtPrice = new TextBlock()
                {
                    VerticalAlignment = Avalonia.Layout.VerticalAlignment.Center,
                    HorizontalAlignment = Avalonia.Layout.HorizontalAlignment.Right,
                    TextAlignment = TextAlignment.Right,

                };
                // The three runs give the text "count", the equals sign, then "amount", all bound
                // to the row.
                txtPrice.Inlines.Add(new Run()
                {
                    [!Run.TextProperty] = new Avalonia.Data.Binding(nameof(_rprUrun_OstatokStukda.sluj_toplam_Sayiyla)) { Mode = Avalonia.Data.BindingMode.OneWay }
                });
                // A fixed separator from OrtElz.EQUAL sits between the count and the amount.
                txtPrice.Inlines.Add(new Run()
                {
                    Text = OrtElz.EQUAL,
                });
                txtPrice.Inlines.Add(new Run()
                {
                    [!Run.TextProperty] = new Avalonia.Data.Binding(nameof(_rprUrun_OstatokStukda.sluj_toplam_Parayla)) { Mode = Avalonia.Data.BindingMode.OneWay }
                });

                // A TorrizoVerticalGrid holds both the text and the link button.
                var grid = new TorrizoVerticalGrid
                {
                    VerticalAlignment = Avalonia.Layout.VerticalAlignment.Center,
                    Margin = new Thickness(3, 0, 3, 0),
                };

                // The price text is added before the invoice link, so it comes first in the grid.
                grid.Children.Add(txtPrice);
                grid.Children.Add(btnOpenInvoice);

                // The grid is returned as the cell content.
                return grid;
            };
        }
    }
}
