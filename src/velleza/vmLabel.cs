/*
 * Holds a label design and turns it into printed sheets: card size in millimetres, paper setup,
 * the content items drawn on MainCanvas, free-form property bags, a font list and authoring
 * metadata. A static catalog of every content type feeds the toolbar. fnSetData_TekIcerikIcin
 * turns each item into a ucVisualContentSingle box by rendering it through its RealContentType.
 * fn_Serialize writes a JSON snapshot with an optional thumbnail, and fn_DeSerialize_Buraya reads
 * one back into a designer by attaching MainCanvas before calling fnRebuild. fnRender checks the
 * label with fnCanBePrinted, rebuilds one card per data row and copy from the snapshot, lays the
 * cards out with Print_SayfalariVer and draws each sheet as a PDF page with SkiaSharp.
 */
using Avalonia;
using Avalonia.Skia.Helpers;
using Avalonia.Controls;
using Avalonia.Markup.Xaml;
using Avalonia.Media.Imaging;
using Avalonia.Rendering;
using Is3;
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using UtilsTorrizo;
using UtilsTorrizo.Misc;
using UtilsTorrizo.Serialization;
using static UtilsTorrizo.ConstantsTorrizo;
using cyrivio.Helpers;
using Avalonia.Media;
using Avalonia.Layout;
using AvaCommon;
using velleza.Fonts;
using Evletec;

namespace velleza;

/// <summary>
/// OptInSerializeAttribute: Sadece bu sinifi serialize etmek istedigimde <para/>
/// Normalde asagida surekli belirtmem gerekecek [System.Text.Json.Serialization.JsonPropertyName("xyz")]
/// </summary>
[OptInSerialize]
public partial class vmLabel : BaseNotifyChanged {

      #region STATIC =========================================================

      /// <summary>
      /// Catalog of every content type, keyed by ContentId and filled once by the static
      /// constructor in toolbar order; lstPotentialContentSingle reads it to build the toolbar
      /// list.
      /// </summary>
      public static OrderedDictionaryTorrizo<string, Visual_Content._ContentCommon_Base> AllPossibleContents { get; private set; }
      /// <summary>
      /// Content_UnknownPlaceholder instance created at the end of the static constructor; it is
      /// not added to AllPossibleContents.
      /// </summary>
      public static Visual_Content._ContentCommon_Base PlaceholderContent { get; private set; }

      /// <summary>
      /// Undo/redo stacks, created in the constructor with 100 and a callback that makes both
      /// commands re-query CanExecute, so bound buttons follow the stack state.
      /// </summary>
      [JsonIgnore]
      public TorrizoUndoRedoController StateManager { get; private set; }
      /// <summary>
      /// Canvas holding one ucVisualContentSingle per item; _Cocuk_Ekle_Vmden and _Cocuk_Ayir need
      /// it set, and JsonIgnore keeps it out of the saved file.
      /// </summary>
      [JsonIgnore]
      public Canvas MainCanvas { get; set; }
      [JsonIgnore]
      public ucLabelDesigner MainDesigner { get; set; }
      /// <summary>
      /// Enabled only while StateManager exists, has a step to undo and DlgUtils.TopmostDlg is
      /// null; RedoCommand applies the same rule to the redo stack.
      /// </summary>
      [JsonIgnore]
      public RelayCommand UndoCommand { get; }
      [JsonIgnore]
      public RelayCommand RedoCommand { get; }

      /// <summary>
      /// Builds the catalog in a fixed order: SVG image, static image, text, one barcode per known
      /// format, the built-in shape presets and last the custom path shape. Items with a non-empty
      /// ContentDescription_Group that share it with at least one other item then get
      /// IsToolbarGroupPart = true. For example, two barcode entries with the same group are both
      /// marked, while a group with a single member stays unmarked and shows as a plain toolbar
      /// entry.
      /// </summary>
      static vmLabel() {
            List<Visual_Content._ContentCommon_Base> liste = new();
            // Add static instances of each content description (preset shape below)
            liste.Add(new Visual_Content.Content_ImageSvg());
            liste.Add(new Visual_Content.Content_ImageStatic());
            liste.Add(new Visual_Content.Content_Text());

            // One Content_Barcode per entry of BarcodeMeta.AllOptions, each built from that
            // option's Format.
            Visual_Content.Content_Barcode.BarcodeMeta.AllOptions.DoForEach(uno => liste.Add(new Visual_Content.Content_Barcode(uno.Format)));

            liste.Add(Visual_Content.Content_Shape_PathPreset.fnShape_Ellipse());
            liste.Add(Visual_Content.Content_Shape_PathPreset.fnShape_Line());
            liste.Add(Visual_Content.Content_Shape_PathPreset.fnShape_Triangle());
            liste.Add(Visual_Content.Content_Shape_PathPreset.fnShape_Rectangle());
            liste.Add(Visual_Content.Content_Shape_PathPreset.fnShape_Pentagon());
            liste.Add(Visual_Content.Content_Shape_PathPreset.fnShape_Hexagon());
            liste.Add(Visual_Content.Content_Shape_PathPreset.fnShape_Octagon());
            liste.Add(Visual_Content.Content_Shape_PathPreset.fnShape_Arrow());
            liste.Add(Visual_Content.Content_Shape_PathPreset.fnShape_Star());
            liste.Add(Visual_Content.Content_Shape_PathPreset.fnShape_Chevron());
            liste.Add(Visual_Content.Content_Shape_PathPreset.fnShape_BurstOfSale());
            liste.Add(Visual_Content.Content_Shape_PathPreset.fnShape_BarrelPlaquet());
            liste.Add(Visual_Content.Content_Shape_PathPreset.fnShape_Shield());
            liste.Add(Visual_Content.Content_Shape_PathPreset.fnShape_CrestedShield());
            liste.Add(Visual_Content.Content_Shape_PathPreset.fnShape_NotchedPricePendant());
            liste.Add(Visual_Content.Content_Shape_PathPreset.fnShape_PointedPricePendant());
            liste.Add(Visual_Content.Content_Shape_PathPreset.fnShape_CurvedBanner());
            liste.Add(Visual_Content.Content_Shape_PathPreset.fnShape_DiagonalSash());
            liste.Add(Visual_Content.Content_Shape_PathPreset.fnShape_FishtailsRibbon());
            liste.Add(Visual_Content.Content_Shape_PathPreset.fnShape_HouseBadge());
            liste.Add(Visual_Content.Content_Shape_PathPreset.fnShape_TicketStub());
            liste.Add(Visual_Content.Content_Shape_PathPreset.fnShape_SpeechBubble());
            liste.Add(Visual_Content.Content_Shape_PathPreset.fnShape_ScallopedSeal());
            liste.Add(Visual_Content.Content_Shape_PathPreset.fnShape_Diamond());
            liste.Add(Visual_Content.Content_Shape_PathPreset.fnShape_ChamferedTag());
            liste.Add(Visual_Content.Content_Shape_PathPreset.fnShape_TearDrop());
            liste.Add(Visual_Content.Content_Shape_PathPreset.fnShape_Cross());
            liste.Add(Visual_Content.Content_Shape_PathPreset.fnShape_Leaf());
            liste.Add(Visual_Content.Content_Shape_PathPreset.fnShape_Trapezoid());
            // fnSetData_TekIcerikIcin treats this custom shape specially by copying the item's
            // Data_LiteralOrAddress into its shape path property.
            liste.Add(Visual_Content.Content_Shape_PathPreset.fnShape_Custom());
            
            AllPossibleContents = new();
            liste.ForEach(bu => AllPossibleContents.Ekle(bu.ContentId, bu));
            // Groups by the group text and flags only groups with more than one member;
            // lstPotentialContentSingle uses the flag to show just the first member of each group.
            AllPossibleContents.Values.Where(uno => !uno.ContentDescription_Group.isBosh()).GroupBy(uno => uno.ContentDescription_Group.SafeString()).Where(uno => uno.Count() > 1).DoForEach(kvp => kvp.DoForEach(uno => uno.IsToolbarGroupPart = true));
            
            PlaceholderContent = new Visual_Content.Content_UnknownPlaceholder();

      }


      #endregion SSTTAATTIICC READONLY

      /// <summary>
      /// Order matters: lstFields is created first, fnClear then resets the canvas and the property
      /// bags, and the custom flag is added only after fnClear has replaced custom_props. The
      /// commands are created before StateManager so its callback can reach them; until
      /// StateManager exists, their CanExecute checks return false through the null test.
      /// </summary>
      public vmLabel() {
            lstFields = [];
            fnClear();
            custom_props.doTorrizoSet("3rdparty:example_flag", true);
            UndoCommand = new RelayCommand(() => fnGeriIleri(true), () => StateManager != null && StateManager.CanUndo && DlgUtils.TopmostDlg == null);
            RedoCommand = new RelayCommand(() => fnGeriIleri(false), () => StateManager != null && StateManager.CanRedo && DlgUtils.TopmostDlg == null);
            StateManager = new TorrizoUndoRedoController(100, () => {
                  UndoCommand?.RaiseCanExecuteChanged();
                  RedoCommand?.RaiseCanExecuteChanged();
            });
      }

      /// <summary>
      /// Undo (geri) or redo: a step is an element's copy from before a change, whose box names the
      /// element; the element's state before it is put back goes to the other stack.
      /// </summary>
      void fnGeriIleri(bool geri) {
            // Gives the controller the element's current state for the opposite stack: it reads
            // the vmSingleContent from the step's ContainerBox DataContext and returns its
            // CopyShallow() result.
            Func<vmSingleContent, vmSingleContent> suAnki = adim => ((vmSingleContent)adim.ContainerBox.DataContext).CopyShallow();
            // When the requested stack has no step, the Try call fails and nothing changes;
            // otherwise fnRevert applies the stored step to the live item and its box.
            if (geri ? StateManager.TryUndo(suAnki, out var adim) : StateManager.TryRedo(suAnki, out adim)) {
                  ((vmSingleContent)adim.ContainerBox.DataContext).fnRevert(adim, adim.ContainerBox);
            }
      }

      #region properties ------------------------------ public: ---------------

      /// <summary>
      /// Card width in mm. Values of 1 or less are dropped without notice, so setting 0.5 keeps the
      /// old width. A change also re-announces srvc_canvas_width_dip and the size summary.
      /// </summary>
      [JsonPropertyName("card_size_width_mm")]
      public decimal razmer_mm_en { get => _razmer_mm_en; set { if (value <= 1) { return; } _razmer_mm_en = value; OnPropertyChanged(); OnPropertyChanged(nameof(srvc_canvas_width_dip)); OnPropertyChanged(nameof(srvc_canvas_size_summary)); } }

      /// <summary>
      /// Same rule as the width: 1 mm or less is ignored, otherwise the height in dip and the
      /// summary are re-announced.
      /// </summary>
      [JsonPropertyName("card_size_height_mm")]
      public decimal razmer_mm_boy { get => _razmer_mm_boy; set { if (value <= 1) { return; } _razmer_mm_boy = value; OnPropertyChanged(); OnPropertyChanged(nameof(srvc_canvas_height_dip)); OnPropertyChanged(nameof(srvc_canvas_size_summary)); } }


      /// <summary>
      /// Kagyznyn icindeki etiketin ici, kisi/para-baglanti/gozlem... gibi seyler burada simgelenecek.
      /// </summary>
      [JsonPropertyName("visual_contents")]
      public List<vmSingleContent> lst_leaf_contents { get; set; }

      /// <summary>
      /// File format version; fn_Serialize writes 1 on every save and fnClear resets it to 1.
      /// </summary>
      [JsonPropertyName("olabel_version")]
      public int KimlikFileVersion { get => _KimlikFileVersion; set { _KimlikFileVersion = value; OnPropertyChanged(); } }

      /// <summary>
      /// The getter creates a default vmPaper when none is set, so assigning null (as fnClear does)
      /// gives a fresh default paper on the next read instead of null.
      /// </summary>
      [JsonPropertyName("paper_config")]
      public vmPaper Kagyz { get => _kagyz ??= new(); set { _kagyz = value; OnPropertyChanged(); } }

      /// <summary>
      /// Serialized list of LabelRowData; the constructor creates it empty and fnClear leaves it
      /// untouched.
      /// </summary>
      [JsonPropertyName("binding_fields")]
      public List<LabelRowData> lstFields { get => _lstFields; set { _lstFields = value; OnPropertyChanged(); } }

      /// <summary>
      /// Both string bags are read with RobustStringDictionaryConverter; fnClear replaces each with
      /// an empty dictionary.
      /// </summary>
      [JsonPropertyName("props_bag")]
      [JsonConverter(typeof(UtilsTorrizo.Json.RobustStringDictionaryConverter))]
      public Dictionary<string, string> arbitrary_props { get => _arbitrary_props; set { _arbitrary_props = value; OnPropertyChanged(); } }
      [JsonPropertyName("props_custom")]
      [JsonConverter(typeof(UtilsTorrizo.Json.RobustStringDictionaryConverter))]
      public Dictionary<string, string> custom_props { get => _custom_props; set { _custom_props = value; OnPropertyChanged(); } }

      /// <summary>
      /// Base64 text written only by fn_Serialize; it is the empty string when no thumbnail was
      /// captured and null after fnClear.
      /// </summary>
      [JsonPropertyName("thumbnail")]
      public string thumbnail_base64 { get; set; }

      [JsonPropertyName("fonts")]
      public List<TorrizoFontEntry> fonts { get; set; }

      /// <summary>
      /// The created_* fields are filled by fn_Serialize only while CreatedBy is empty; the
      /// last_edit_* and tool_last_edited fields are overwritten on every save.
      /// </summary>
      [JsonPropertyName("created_on")]
      public DateTime CreatedOn { get; set; }

      [JsonPropertyName("created_by")]
      public string CreatedBy { get; set; }

      [JsonPropertyName("last_edit_on")]
      public DateTime LastEditOn { get; set; }

      [JsonPropertyName("last_edit_by")]
      public string LastEditBy { get; set; }

      [JsonPropertyName("tool_created")]
      public string ToolCreated { get; set; }

      [JsonPropertyName("tool_last_edited")]
      public string ToolLastEdited { get; set; }

      /// <summary>
      /// Mirror flags read by fnSet_CardRotationAndMirror for each printed card: horizontal flips
      /// x, vertical flips y.
      /// </summary>
      [JsonInclude]
      public bool render_mirrored_vertical { get => _render_mirrored_vertical; set { _render_mirrored_vertical = value; OnPropertyChanged(); } }
      [JsonInclude]
      public bool render_mirrored_horizontal { get => _render_mirrored_horizontal; set { _render_mirrored_horizontal = value; OnPropertyChanged(); } }



      /// <summary>
      /// Display unit, stored as its name. Assigning srvc_inch_measure_display runs that setter
      /// only for its side effects: it ignores the value, raises change notices for itself and the
      /// size summary, and pushes the new unit into every item's srvc_unit.
      /// </summary>
      [JsonInclude, JsonConverter(typeof(JsonStringEnumConverter))]
      public enSizeUnit display_size_unit { get => _display_size_unit; set { _display_size_unit = value; OnPropertyChanged(); srvc_inch_measure_display = false; } }

      #endregion properties ============================ public ===============

      #region Properties ------------------------- get set: ------------------------

      int _srvc_zoom_level = 100;
      bool _render_mirrored_vertical = false;
      bool _render_mirrored_horizontal = false;

      /// <summary>
      /// The field defaults are 80 by 50 mm, but the constructor's fnClear sets 52 by 27 mm right
      /// away.
      /// </summary>
      decimal _razmer_mm_en = 80;
      decimal _razmer_mm_boy = 50;

      /// <summary>
      /// Value/label pairs for millimetres and inches; the numeric keys match what
      /// srvc_display_size_unit reads and writes.
      /// </summary>
      [JsonIgnore]
      public List<PairTorrizo<long, string>> lstSizeUnits { get; private set; } = new List<PairTorrizo<long, string>> {
                    new(enSizeUnit.millimeters.Degeri(), HelperUi.ToYazi(enTorrizoWriting.birim_siz_olculer_milimetre)),
                    new(enSizeUnit.inches.Degeri(), HelperUi.ToYazi(enTorrizoWriting.birim_siz_olculer_inc)),
              };

      enSizeUnit _display_size_unit = enSizeUnit.millimeters;


      /// <summary>
      /// Zoom as a scale factor: 150 gives 1.5, and the minimum of 5 gives 0.05.
      /// </summary>
      [JsonIgnore]
      public double srvc_scale_x_y => srvc_zoom_level / 100.0;
      /// <summary>
      /// Card width in device-independent units: millimetres times
      /// Helper_LabelDesigner.singleMM_in_wpfUnits. fnSet_CardSize sizes each printed card from it.
      /// </summary>
      [JsonIgnore]
      public double srvc_canvas_width_dip => (double)razmer_mm_en * Helper_LabelDesigner.singleMM_in_wpfUnits;
      [JsonIgnore]
      public double srvc_canvas_height_dip => (double)razmer_mm_boy * Helper_LabelDesigner.singleMM_in_wpfUnits;
      /// <summary>
      /// Shows the width without a unit, the IKS symbol and the height with the display unit, so
      /// the unit appears once, at the end. Both values are converted from dip with
      /// LabelUnits.fnDipToUnit.
      /// </summary>
      [JsonIgnore]
      public string srvc_canvas_size_summary => HelperUi.fnFormatUnitDimension(LabelUnits.fnDipToUnit(srvc_canvas_width_dip, display_size_unit), enSizeUnit.no_unit)
                                                .Anx_SPC() + Symb.IKS.Anx_SPC()
                                                + HelperUi.fnFormatUnitDimension(LabelUnits.fnDipToUnit(srvc_canvas_height_dip, display_size_unit), display_size_unit);

      /// <summary>
      /// True when inches are the display unit. The setter stores nothing, so the getter always
      /// reflects display_size_unit.
      /// </summary>
      [JsonIgnore]
      public bool srvc_inch_measure_display {
            get => display_size_unit == enSizeUnit.inches;
            set {
                  OnPropertyChanged();
                  OnPropertyChanged(nameof(srvc_canvas_size_summary));
                  // Items are updated only when the live list has any; each gets the label's
                  // current unit.
                  if (srvc_leaf_contents.isVarElemanBunda()) {
                        srvc_leaf_contents.DoForEach(uno => uno.srvc_unit = display_size_unit);
                  }
            }
      }
      

      /// <summary>
      /// Numeric bridge to display_size_unit. A number that is not a defined enSizeUnit value is
      /// ignored, but the change notice is still raised, so a bound control reads back the
      /// unchanged unit.
      /// </summary>
      [JsonIgnore]
      public long srvc_display_size_unit {
            get => display_size_unit.Degeri();
            set {
                  if (Enum.IsDefined(typeof(enSizeUnit), value)) {
                        display_size_unit = (enSizeUnit)value;
                  }
                  OnPropertyChanged();
            }
      }

      /// <summary>
      /// Zoom in percent, accepted only from 5 to 1600; values such as 3 or 2000 are dropped and
      /// the old value kept. A change also re-announces the scale factor and the percent text.
      /// </summary>
      [JsonIgnore]
      public int srvc_zoom_level { get => _srvc_zoom_level; set { if (value < 5 || value > 1600) { return; } _srvc_zoom_level = value; OnPropertyChanged(); OnPropertyChanged(nameof(srvc_scale_x_y)); OnPropertyChanged(nameof(srv_zoom_value)); } }

      /// <summary>
      /// Zoom as text; 150 becomes "150 %".
      /// </summary>
      [JsonIgnore]
      public string srv_zoom_value => srvc_zoom_level.ToString() + " %";

      #endregion Properties

      #region Properties ------------------------------ get set: ---------------

      /// <summary>
      /// Toolbar entries, built on first read and then cached. Catalog items outside a group are
      /// all added. From each group only the first member in catalog order is added, tracked by
      /// group name in hs_already. For example, if three barcode formats share one group, only the
      /// first of them appears.
      /// </summary>
      [JsonIgnore]
      public ObservableCollection<Visual_Content._ContentCommon_Base> lstPotentialContentSingle {
            get {
                  if(_lstPotentialContentSingle == null) {
                        _lstPotentialContentSingle = [];
                        HashSet<string> hs_already = [];
                        foreach(var zz in vmLabel.AllPossibleContents.Values) {
                              if (!zz.IsToolbarGroupPart) {
                                    _lstPotentialContentSingle.Add(zz);
                              } else { 
                                    // burada da o hs_already sayesinde sadece groupdaki en ilkini ekliyorum daha sonrakileri eklemiyorum
                                    if (hs_already.Contains(zz.ContentDescription_Group) == false) {
                                          hs_already.Add(zz.ContentDescription_Group);
                                          _lstPotentialContentSingle.Add(zz);
                                    } 
                              }
                        }
                  }
                  return _lstPotentialContentSingle;
            }
      }

      /// <summary>
      /// Live items on the canvas, in the order they were added; created empty on first read and
      /// replaced with a new empty collection by fnClear and fnRebuild.
      /// </summary>
      [JsonIgnore]
      public ObservableCollection<vmSingleContent> srvc_leaf_contents { get => _srvc_leaf_contents ??= []; set { _srvc_leaf_contents = value; OnPropertyChanged(); } }

      /// <summary>
      /// The setter moves the old box back to ZIndex 0 and lifts the new one to 11 so it draws
      /// above the others. It then clears IsSelected on every item, the new one included, and
      /// re-announces isVarCocuk. A null value, or an item without a ContainerBox, skips the ZIndex
      /// step.
      /// </summary>
      [JsonIgnore]
      public vmSingleContent seciliTekIcerik {
            get => _seciliTekIcerik;
            set {
                  if (_seciliTekIcerik != null && _seciliTekIcerik.ContainerBox != null) {
                        _seciliTekIcerik.ContainerBox.ZIndex = 0;
                  }
                  if (value != null && value.ContainerBox != null) {
                        value.ContainerBox.ZIndex = 11;
                  }
                  _seciliTekIcerik = value;
                  OnPropertyChanged();
                  srvc_leaf_contents.DoForEach(bir => bir.IsSelected = false);

                  // Only raises the change notice; isVarCocuk's getter reads whether
                  // srvc_leaf_contents has elements.
                  isVarCocuk = false;
            }
      }

      /// <summary>
      /// The setter ignores the value and only raises a change notice.
      /// </summary>
      [JsonIgnore]
      public bool isVarCocuk { get => srvc_leaf_contents.hasElements(); set => OnPropertyChanged(); }



      #endregion properties Always FullProp ----- get set: ------------------- 

      #region Metotlar ------------------------- public: ------------------------

      /// <summary>
      /// Resets to an empty 52 by 27 mm card at 100 % zoom with version 1, a fresh default paper,
      /// no selection, empty property bags and font list, and no thumbnail. The canvas is cleared
      /// before srvc_leaf_contents is replaced with a new collection.
      /// </summary>
      public void fnClear() {
            _Cocuk_ClearHepsini();
            razmer_mm_boy = 27;
            razmer_mm_en = 52;
            srvc_zoom_level = 100;
            KimlikFileVersion = 1;
            Kagyz = null;
            seciliTekIcerik = null;
            srvc_leaf_contents = [];
            arbitrary_props = [];
            custom_props = [];
            thumbnail_base64 = null;
            fonts = [];
      }

      /// <summary>
      /// Recreates the canvas from a list of items, as after loading. Each item goes through
      /// _Cocuk_Ekle_Vmden without selection and without default sizing, so stored positions and
      /// sizes are kept. A null or empty list gives an empty canvas, and the selection ends up
      /// cleared.
      /// </summary>
      public void fnRebuild(List<vmSingleContent> lst_kids) {
            _Cocuk_ClearHepsini();
            srvc_leaf_contents = [];
            if (lst_kids.isVarElemanBunda()) {
                  foreach (vmSingleContent zz in lst_kids) {
                        _Cocuk_Ekle_Vmden(zz, doSelectNewlyAdded: false, doEtkileBabaSize: false);
                  }
            }
            seciliTekIcerik = null;
      }

      /// <summary>
      /// Empties the live list and, when a canvas is attached, its children; unlike adding or
      /// removing a single box, this works without MainCanvas.
      /// </summary>
      public void _Cocuk_ClearHepsini() {
            srvc_leaf_contents.Clear();
            if (MainCanvas != null)
                  MainCanvas?.Children.Clear();
      }
      /// <summary>
      /// Removes one box and its item. The holder's DataContext must be a vmSingleContent and
      /// MainCanvas must be set.
      /// </summary>
      public void _Cocuk_Ayir(I_VisualContentHolder bunu) {
            srvc_leaf_contents.Remove(bunu.DataContext as vmSingleContent);
            MainCanvas.Children.Remove(bunu as Control);
      }

      /// <summary>
      /// Adds a new item of the given content id. It is rendered as empty, selected, and given the
      /// type's preferred size in mm; fnSetDefaultSize then adjusts its box once the box is on the
      /// canvas.
      /// </summary>
      public void _Cocuk_Ekle_Bosunu(string idBu) {
            vmSingleContent yeni = new() { IcerikTipi = idBu };
            _Cocuk_Ekle_Vmden(yeni, doSelectNewlyAdded: true, doEtkileBabaSize: true, is_adding_new_empty_item: true);
            Visual_Content.Helper_Content.fnSetDefaultSize(yeni.RealContentType, yeni.ContainerBox);
      }

      /// <summary>
      /// Baba is set before rendering, and the box is rendered through fnSetData_TekIcerikIcin.
      /// Only then is ContainerBox assigned, the item added to the live list and the box to
      /// MainCanvas. With doSelectNewlyAdded the item becomes seciliTekIcerik, which also lifts its
      /// box to the top.
      /// </summary>
      public void _Cocuk_Ekle_Vmden(vmSingleContent modelBu, bool doSelectNewlyAdded = true, bool doEtkileBabaSize = true, bool is_adding_new_empty_item = false) {
            modelBu.Baba = this;
            ucVisualContentSingle kutu = new() { DataContext = modelBu };
            fnSetData_TekIcerikIcin(kutu, modelBu.Data_SourceType, modelBu.Data_LiteralOrAddress, doEtkileBabaSize, null, false, null, is_adding_new_empty_item);
            modelBu.ContainerBox = kutu;
            srvc_leaf_contents.Add(modelBu);
            MainCanvas.Children.Add(kutu);
            if (doSelectNewlyAdded) {
                  modelBu.Baba.seciliTekIcerik = modelBu;
            }
      }

      /// <summary>
      /// Renders one item into its holder. The render size is the item's own pixel size, or 50 by
      /// 50 when a default box size is to be assigned. GiveRealData picks the value,
      /// RealContentType.fnRender builds the control, and the control is measured and placed into
      /// the holder. Unless the item is new and empty, the content type then applies its properties
      /// to the item and holder. fn_modify runs last.
      /// </summary>
      public static void fnSetData_TekIcerikIcin(I_VisualContentHolder buna, enFieldDataSource dataSource, string dataPathOrValue, bool assignDefaultBoundingBoxSize = false, Dictionary<string, object> row_data = null, bool forPrinting = false, Action<vmSingleContent> fn_modify = null, bool is_adding_new_empty_item = false) {
            vmSingleContent icerik = buna.DataContext as vmSingleContent;
            // Change notifications are off only while Data_SourceType is set;
            // Data_LiteralOrAddress is set afterwards with notifications on.
            icerik.doDisableChangeNotification = true;
            icerik.Data_SourceType = dataSource;
            icerik.doDisableChangeNotification = false;
            icerik.Data_LiteralOrAddress = dataPathOrValue;

            Size olcu = new Size(50, 50);
            if (!assignDefaultBoundingBoxSize) {
                  olcu = new Size((double)icerik.RazmerEn_Pixelde, (double)icerik.RazmerBoy_Pixelde);
            }

            object real_data = GiveRealData(row_data, icerik);
            Control rendered = (Control)icerik.RealContentType.fnRender(icerik, is_adding_new_empty_item, real_data, olcu.Width, olcu.Height, forPrinting);
            rendered.Measure(olcu);

            // The default box comes from the type's preferred size. Any side under 10 dip becomes
            // 50, and the result is stored in mm rounded to 2 decimals through LabelUnits.dip2mm;
            // a preferred width of 0 thus becomes 50 dip.
            if (assignDefaultBoundingBoxSize) {
                  double pref_width = icerik.RealContentType.PreferredWidth;
                  double pref_height = icerik.RealContentType.PreferredHeight;
                  if (pref_width < 10) { pref_width = 50; }
                  if (pref_height < 10) { pref_height = 50; }
                  icerik.size_width_mm = (decimal)LabelUnits.dip2mm(pref_width, 2);
                  icerik.size_height_mm = (decimal)LabelUnits.dip2mm(pref_height, 2);
            }

            buna.ContentAsAvaControl = rendered;
            if (!is_adding_new_empty_item) {
                  // For the custom path shape the literal text is the path itself, so it is copied
                  // into the shape path property before doSetProperties reads the item's
                  // properties.
                  if (icerik.RealContentType is Visual_Content.Content_Shape_PathPreset s && s.ShapeType == Visual_Content.Content_Shape_PathPreset.enShapesInBuilt.Custom) {
                        icerik.arbitrary_props.doTorrizoSet(LabelConstants.field_shape_path_data, icerik.Data_LiteralOrAddress);
                  }
                  icerik.RealContentType.doSetProperties(icerik, buna, null);
            }

            fn_modify?.Invoke(icerik);
      }

      /// <summary>
      /// A null item or source none gives null. Source value 0 treats Data_LiteralOrAddress as a
      /// key into row_data: with no row, or a key equal to Symb.BOSH, the result is null, otherwise
      /// it is the row's value for that key, or null when the key is missing. Every other source
      /// returns the literal text. For example, address "price" with a row holding price = 9.5
      /// returns 9.5.
      /// </summary>
      public static object GiveRealData(Dictionary<string, object> row_data, vmSingleContent which_data) {
            if (which_data == null) {
                  return null;
            }
            if (which_data.Data_SourceType == enFieldDataSource.none) {
                  return null;
            }
            if (which_data.Data_SourceType == 0) {
                  string address = which_data.Data_LiteralOrAddress.SafeString();
                  if (row_data == null || address == Symb.BOSH) {
                        return null;
                  }
                  return row_data.fnGetVal<string, object>(address, null);
            }
            return which_data.Data_LiteralOrAddress;
      }

      #endregion Metotlar


      #region Method: Empty Items -------------------------------------------------------------

      /// <summary>
      /// Fails with the nothing-inside message when MainCanvas has no children; MainCanvas must be
      /// set.
      /// </summary>
      public static ProcRsltTorrizo _EkleOncesiValidate(vmLabel bunu) {
            if (bunu.MainCanvas.Children.hasNoElements()) {
                  return ProcRsltTorrizo.fnError(HelperUi.ToYazi(enTorrizoWriting.card_size_is_not_ok_nothing_inside));
            }
            return ProcRsltTorrizo.fnSuccess();
      }

      /// <summary>
      /// Runs these checks in order: the canvas is not empty, every known item that accepts data
      /// has a data source, at least one card fits across and down the paper, and fewer cards are
      /// skipped than fit on a sheet. Missing sources are collected into one error text, one line
      /// per item. On success the paper resolved by verGercekAyari is attached as the result's tag,
      /// which fnRender reads back.
      /// </summary>
      private ProcRsltTorrizo fnCanBePrinted() {
            vmLabel bunu = this;
            vmPaper kagyz = null;
            ProcRsltTorrizo rslt = _EkleOncesiValidate(bunu);
            if (rslt.IsFailure) { return rslt; }

            // Placeholder items of unknown type, and types that take no data, are not checked.
            List<vmSingleContent> lst_data_capable = bunu.srvc_leaf_contents.Where(bir => !bir.RealContentType.IsPlaceholderUnknownType && bir.RealContentType.IsData_AnyTypeSupported).ToList();

            string hatalar = Symb.BOSH;
            foreach (vmSingleContent uno in lst_data_capable) {
                  if (uno.Data_SourceType == enFieldDataSource.none) {
                        hatalar = hatalar + HelperUi.Anx_CLN(enTorrizoWriting.data_source_missing_for) + uno.RealContentType.ContentDescription_Short.Anx_SPC() + uno.HintForDataValue_ERR.Anx_NL();
                  }
            }
            if (!hatalar.isBosh()) {
                  return ProcRsltTorrizo.fnError(hatalar);
            }

            kagyz = bunu.Kagyz.verGercekAyari(bunu);
            if (kagyz._sluj_sigiyor_enine < 1 || kagyz._sluj_sigiyor_boyuna < 1) {
                  return ProcRsltTorrizo.fnError(HelperUi.ToYazi(enTorrizoWriting.paper_no_card_fits_on_sheet));
            }
            // Skipping must leave at least one slot on the first sheet: with 3 across and 4 down
            // there are 12 slots, so skipping 12 fails and skipping 11 passes.
            if (kagyz.bastanBosBirakilsinKacTanesi >= kagyz._sluj_sigiyor_enine * kagyz._sluj_sigiyor_boyuna) {
                  return ProcRsltTorrizo.fnError(HelperUi.ToYazi(enTorrizoWriting.paper_too_many_skipped_at_start));
            }
            return ProcRsltTorrizo.fnSuccess().doSet_Tag(kagyz);
      }

      #endregion Method: Empty Items --------------------------------------------------------------------------

      #region Methods ------------------------------------------- static: ------------------

      /// <summary>
      /// A thumbnail is captured only when asked for, a canvas is attached and items exist. The
      /// selection is cleared during the capture and restored in finally, even if the capture
      /// throws. The text written is kpy, the result of HelperJson.DeepCopyJson, with the item
      /// list, version, thumbnail and authoring fields set on it.
      /// </summary>
      public static string fn_Serialize(vmLabel from, bool generate_thumbnail = false) {
            string ss_thumbnail = "";
            if (from.MainCanvas != null & generate_thumbnail && from.srvc_leaf_contents.isVarElemanBunda()) {
                  vmSingleContent currently_selected = from.seciliTekIcerik;
                  // We show all content, because there is box showing the borders. So if a content is outside boundary, we do see it in thumbnail
                  from.seciliTekIcerik = null;
                  try {
                        from.MainCanvas.UpdateLayout();
                        ss_thumbnail = ExtnBitmap.CaptureVisualThumbnailBase64(from.MainCanvas, 256);
                  } finally {
                        from.seciliTekIcerik = currently_selected;
                  }
            }
            var kpy = HelperJson.DeepCopyJson(from, false);
            // srvc_leaf_contents is JsonIgnore, so the saved list is lst_leaf_contents, filled
            // here from a JSON round trip of the live items.
            kpy.lst_leaf_contents = HelperJson.Deserialize<List<vmSingleContent>>(HelperJson.JsonSerialize(from.srvc_leaf_contents, true), false);
            kpy.KimlikFileVersion = 1;
            kpy.thumbnail_base64 = ss_thumbnail;

            // Creation fields are set only while CreatedBy is empty, so a label that already has a
            // creator keeps its creation data across saves.
            if (kpy.CreatedBy.isBosh()) {
                  kpy.CreatedBy = "Jane Doe";
                  kpy.CreatedOn = DateTime.UtcNow;
                  kpy.ToolCreated = Helper_LabelDesigner.AppName.Anx_SPC() + Helper_LabelDesigner.AppVersionString;
            }

            // Last-edit fields are overwritten on every save with the current UTC time and the app
            // name and version.
            kpy.LastEditBy = "Jane Doe";
            kpy.LastEditOn = DateTime.UtcNow;
            kpy.ToolLastEdited = Helper_LabelDesigner.AppName.Anx_SPC() + Helper_LabelDesigner.AppVersionString;
            if (kpy.ToolCreated.isBosh()) { kpy.ToolCreated = kpy.ToolLastEdited; }
            // A creation time before the fixed cutoff, including an unset DateTime, takes the
            // last-edit time.
            if (kpy.CreatedOn < new DateTime(1990, 1, 1)) { kpy.CreatedOn = kpy.LastEditOn; }

            if(kpy.fonts == null) {
                  kpy.fonts = [];
            }

            string JustSerialized = HelperJson.Serialize(kpy, true);
            return JustSerialized;
      }

      /// <summary>
      /// Lists fonts of text items that have no exact match. Content ids are compared
      /// case-insensitively. Each text item with a non-empty font family is looked up with
      /// HelperFont.fnMyFontName; exact matches are skipped, and any other result adds its
      /// substitute under the requested name. Keys and substitute sets ignore case, so two items
      /// asking for "Foo" that both get "Bar" yield {"Foo": ["Bar"]}. It reads lst_leaf_contents,
      /// which holds the items of a freshly deserialized label.
      /// </summary>
      public static Dictionary<string, List<string>> SanitizeFontsOfLabelAndReportSubstitutes(vmLabel olabel) {
            var sanitized_requested_fonts = new Dictionary<string, HashSet<string>>(StringComparer.OrdinalIgnoreCase);

            if (olabel.lst_leaf_contents.isVarElemanBunda()) {
                  foreach (var zz in olabel.lst_leaf_contents) {
                        if (zz.IcerikTipi.SafeString().ToUpperInvariant() != Visual_Content.Content_Text.canonic_content_id.SafeString().ToUpperInvariant()) { continue; }

                        if (zz.arbitrary_props.tryTorrizoParse(LabelConstants.field_text_font_family_name, out string req_font_name) && !string.IsNullOrEmpty(req_font_name)) {
                              var substitution_given = HelperFont.fnMyFontName(req_font_name, false);
                              if (substitution_given.Key == HelperFont.enFontSubstitute.ExactMatch) { continue; }

                              if (!sanitized_requested_fonts.ContainsKey(req_font_name)) {
                                    sanitized_requested_fonts.Add(req_font_name, new HashSet<string>(StringComparer.OrdinalIgnoreCase));
                              }
                              sanitized_requested_fonts[req_font_name].Add(substitution_given.Value);
                        }
                  }
            }
            return sanitized_requested_fonts.ToDictionary(kvp => kvp.Key, kvp => kvp.Value.ToList());
      }

      /// <summary>
      /// A null string gives a fresh empty label; otherwise the text is parsed, and a null result
      /// returns the read error. Template fonts are reset before the label's fonts are checked. The
      /// designer and its kanvaEsas are attached, and the designer's DataContext set, before
      /// fnRebuild, because rebuilding adds boxes to MainCanvas.
      /// </summary>
      public static ProcRsltTorrizo fn_DeSerialize_Buraya(ucLabelDesigner uc, string serialized_label = null) {
            vmLabel olabel = new();
            if (serialized_label != null) {
                  olabel = HelperJson.Deserialize<vmLabel>(serialized_label, true);
            }
            
            if (olabel == null) {
                  return ProcRsltTorrizo.fnError(HelperUi.ToYazi(enTorrizoWriting.parse_couldnt_read_file));
            }

            LabelFontManager.Current.ResetTemplateFonts();

            SanitizeFontsOfLabelAndReportSubstitutes(olabel);

            olabel.MainDesigner = uc;
            olabel.MainCanvas = uc.kanvaEsas;
            olabel.MainDesigner.DataContext = olabel;

            olabel.fnRebuild(olabel.lst_leaf_contents);

            return ProcRsltTorrizo.fnSuccess();
      }


      #endregion Methods --------------------------------

      /// <summary>
      /// After fnCanBePrinted passes, the label is serialized once without a thumbnail. For each
      /// row, and for each of the paper's nusgaSany copies, a fresh label is deserialized onto a
      /// new Canvas, its data items are filled from the row, and each item's control is moved into
      /// a positioned Grid. Blank cards for skipped slots go before the first card. An exception in
      /// either phase is returned as a failure. Example: 2 rows, 3 copies and 2 skipped slots give
      /// 8 cards: 2 blank, 3 for row one, 3 for row two.
      /// </summary>
      public static async Task<ProcRsltTorrizo> fnRender(Stream writeHere, vmLabel printThis, List<Dictionary<string, object>> rows) {
            ProcRsltTorrizo rslt = printThis.fnCanBePrinted();
            if (rslt.IsFailure) { return rslt; }

            var as_card = rslt.doGet_Tag<vmPaper>();
            var lst_canvasses = new List<Canvas>();
            var serialized_ref_without_data = fn_Serialize(printThis);
            try {
                  // With no rows, no cards are built and Print_SayfalariVer gets an empty list.
                  for (int i = 0; i < rows.Count; i++) {
                        var row_data = rows[i];

                        for (int no_of_same_card_on_sheet = 1; no_of_same_card_on_sheet <= as_card.nusgaSany; no_of_same_card_on_sheet++) {
                              Canvas kanva = new();
                              // Each card gets its own deserialized label, so filling one card's
                              // data leaves the others unchanged.
                              var newli_derjansayli = HelperJson.Deserialize<vmLabel>(serialized_ref_without_data, true);
                              newli_derjansayli.MainDesigner = null;
                              newli_derjansayli.MainCanvas = kanva;
                              kanva.DataContext = newli_derjansayli;
                              newli_derjansayli.fnRebuild(newli_derjansayli.lst_leaf_contents);

                              // set data for each content
                              List<Control> lstTempUcCanvas = new();
                              foreach (I_VisualContentHolder valmak_icin_ref in kanva.Children) {
                                    var olion = valmak_icin_ref.DataContext as vmSingleContent;

                                    // Only items whose source is 0 (row lookup) or manual are
                                    // re-rendered with the row and forPrinting; the others keep
                                    // what fnRebuild rendered.
                                    if (olion.Data_SourceType == 0 || olion.Data_SourceType == enFieldDataSource.manual) {
                                          fnSetData_TekIcerikIcin(valmak_icin_ref, olion.Data_SourceType, olion.Data_LiteralOrAddress, row_data: row_data, forPrinting: true);
                                    }

                                    // The wrapper takes the item's position and pixel size on the
                                    // card and, for a non-zero angle, rotates about its centre.
                                    Grid wrapper = new();
                                    Canvas.SetLeft(wrapper, (double)olion.Koordinat_Sol);
                                    Canvas.SetTop(wrapper, (double)olion.Koordinat_Ust);
                                    wrapper.Width = (double)olion.RazmerEn_Pixelde;
                                    wrapper.Height = (double)olion.RazmerBoy_Pixelde;

                                    if (olion.DonmeAcisi != 0) {
                                          wrapper.RenderTransform = new RotateTransform((double)olion.DonmeAcisi);
                                          wrapper.RenderTransformOrigin = RelativePoint.Center;
                                    }

                                    var content_box = valmak_icin_ref as ucVisualContentSingle;
                                    Control inner_content = content_box.labelContentOneBorder.Child;
                                    // The control is detached from the designer border first,
                                    // since an Avalonia control can have only one visual parent;
                                    // it keeps the border's alignment inside the wrapper.
                                    content_box.labelContentOneBorder.Child = null;
                                    inner_content.VerticalAlignment = content_box.labelContentOneBorder.VerticalAlignment;
                                    inner_content.HorizontalAlignment = content_box.labelContentOneBorder.HorizontalAlignment;
                                    wrapper.Children.Add(inner_content);
                                    // Measure and arrange run here at the item's size, so the
                                    // wrapper is laid out before it is drawn.
                                    wrapper.Measure(new Size(wrapper.Width, wrapper.Height));
                                    wrapper.Arrange(new Rect(wrapper.DesiredSize));
                                    wrapper.InvalidateVisual();
                                    lstTempUcCanvas.Add(wrapper);
                              }
                              // The card canvas now holds only the wrappers, in item order.
                              kanva.Children.Clear(); lstTempUcCanvas.ForEach(uc => kanva.Children.Add(uc));
                              Size measure_target = new Size(newli_derjansayli.srvc_canvas_width_dip, newli_derjansayli.srvc_canvas_height_dip);

                              fnSet_CardSize(kanva, newli_derjansayli, measure_target);
                              fnSet_CardRotationAndMirror(kanva, newli_derjansayli);

                              // Blanks are added only while the list is still empty, just before
                              // the first real card, so the skip applies to the first sheet only.
                              // They get the same size and transform as real cards, so they fill
                              // the same slot space.
                              if (as_card.bastanBosBirakilsinKacTanesi > 0 && lst_canvasses.isYokElemanBunda()) {
                                    for (var i_bos = 1; i_bos <= as_card.bastanBosBirakilsinKacTanesi; i_bos++) {
                                          var canvas_empty = new Canvas();
                                          fnSet_CardSize(canvas_empty, newli_derjansayli, measure_target);
                                          fnSet_CardRotationAndMirror(canvas_empty, newli_derjansayli);
                                          lst_canvasses.Add(canvas_empty);
                                    }
                              }
                              lst_canvasses.Add(kanva);
                        }
                  }
            } catch (Exception ex) {
                  return ProcRsltTorrizo.fnError(ex);
            }

            // Put cards on sheets
            try {
                  // Cards, leading blanks included, are grouped in order into sheet Grids.
                  var lstGridSayfalar = Print_SayfalariVer(as_card, lst_canvasses);

                  // The sheets are laid out in screen units (96 an inch) and a PDF page is sized in
                  // points (72 an inch), so each page and its drawing are scaled by 72/96.
                  float olcek = (float)(Helper_LabelDesigner.singleInch_in_points / Helper_LabelDesigner.singleInch_in_wpfUnits);
                  // One PDF page is begun for each sheet Grid, and the document is closed after
                  // the last page.
                  using (SKDocument doc = SKDocument.CreatePdf(writeHere)) {
                        foreach (var current_for_sheet in lstGridSayfalar) {
                              float width_of_page = (float)current_for_sheet.Width * olcek;
                              float height_of_page = (float)current_for_sheet.Height * olcek;

                              // Each page matches its sheet Grid's size (its bounds are rounded to whole screen units).
                              current_for_sheet.RenderTransform = new ScaleTransform(olcek, olcek);
                              current_for_sheet.RenderTransformOrigin = RelativePoint.TopLeft;
                              // Draws the scaled sheet into the page over its bounds, with 72 by
                              // 72 passed as the Vector argument.
                              await DrawingContextHelper.RenderAsync(doc.BeginPage(width_of_page, height_of_page), current_for_sheet, current_for_sheet.Bounds, new Vector(72, 72));
                              doc.EndPage();
                        }
                        doc.Close();
                  }
                  // The caller's stream is flushed and closed here on success, so it cannot be
                  // written to afterwards.
                  await writeHere.FlushAsync();
                  writeHere.Close();
                  return ProcRsltTorrizo.fnSuccess();
            } catch (Exception ex) {
                  return ProcRsltTorrizo.fnError(ex);
            }
            
      }
      /// <summary>
      /// Slots per sheet are across × down. Cards are split into sheets of that many, and each
      /// sheet into rows of "across" cards. A card's left offset is the left margin plus its column
      /// index times (card width + column gap); its top is the top margin plus its row index times
      /// (card height + row gap), all converted from mm to dip. With 90° rotation, Height is used
      /// horizontally and Width vertically, because the rotated card takes swapped space. Each card
      /// sits in a top-left Grid with that margin, and each sheet Grid is sized from the paper and
      /// laid out.
      /// </summary>
      private static List<Grid> Print_SayfalariVer(vmPaper _ayrKgz, List<Canvas> lstElemanlar) {
            List<Grid> retGrids = [];

            var elemanAdet = _ayrKgz._sluj_sigiyor_boyuna * _ayrKgz._sluj_sigiyor_enine;
            var lstPartitioned = lstElemanlar.DoPartition(elemanAdet);

            // Column and row gaps are converted from mm to dip once per call.
            var spaceColumns = (double)_ayrKgz.mm_space_between_columns * Helper_LabelDesigner.singleMM_in_wpfUnits;
            var spaceRows = (double)_ayrKgz.mm_space_between_rows * Helper_LabelDesigner.singleMM_in_wpfUnits;
            foreach (var current_for_sheet in lstPartitioned) {
                  Grid gdSayfa = new();
                  var currentPartitionedRows = current_for_sheet.DoPartition(_ayrKgz._sluj_sigiyor_enine);

                  int outerCounter = 0;
                  foreach (var innerSingleRowList in currentPartitionedRows) {
                        int counter = 0;
                        foreach (Canvas uc in innerSingleRowList) {
                              Control modified_set_margin = uc;

                              var target_horizontal_left_most_point = (double)_ayrKgz.mm_margin_left * Helper_LabelDesigner.singleMM_in_wpfUnits;
                              var target_vertical_top_most_point = (double)_ayrKgz.mm_margin_top * Helper_LabelDesigner.singleMM_in_wpfUnits;
                              // Example: left margin 5 mm, card width W and column gap 2 mm. The
                              // third card in a row (counter 2) starts at 5 mm + 2W + 4 mm, all in
                              // dip.
                              if (counter > 0) {
                                    if (_ayrKgz.is_rotateObjectsBy90Degrees) {
                                          target_horizontal_left_most_point = target_horizontal_left_most_point + ((uc.Height) * counter) + (spaceColumns * counter);
                                    } else {
                                          target_horizontal_left_most_point = target_horizontal_left_most_point + ((uc.Width) * counter) + (spaceColumns * counter);
                                    }
                              }

                              if (outerCounter > 0) {
                                    if (_ayrKgz.is_rotateObjectsBy90Degrees) {
                                          target_vertical_top_most_point = target_vertical_top_most_point + ((uc.Width) * outerCounter) + (spaceRows * outerCounter);
                                    } else {
                                          target_vertical_top_most_point = target_vertical_top_most_point + ((uc.Height) * outerCounter) + (spaceRows * outerCounter);
                                    }
                              }

                              modified_set_margin.VerticalAlignment = VerticalAlignment.Top;
                              modified_set_margin.HorizontalAlignment = HorizontalAlignment.Left;
                              modified_set_margin.InvalidateVisual();

                              Grid retWithPad = new() { VerticalAlignment = VerticalAlignment.Top, HorizontalAlignment = HorizontalAlignment.Left, Margin = new Thickness(target_horizontal_left_most_point, target_vertical_top_most_point, 0, 0) };
                              retWithPad.Children.Add(modified_set_margin);
                              retWithPad.InvalidateVisual();

                              gdSayfa.Children.Add(retWithPad);
                              counter++;
                        }
                        outerCounter++;
                  }

                  gdSayfa.HorizontalAlignment = HorizontalAlignment.Left;
                  gdSayfa.VerticalAlignment = VerticalAlignment.Top;
                  // Sheet size comes from the paper's mm_en by mm_boy in dip; fnRender scales this
                  // size into the PDF page size.
                  gdSayfa.Width = ((double)_ayrKgz.mm_en) * Helper_LabelDesigner.singleMM_in_wpfUnits;
                  gdSayfa.Height = ((double)_ayrKgz.mm_boy) * Helper_LabelDesigner.singleMM_in_wpfUnits;
                  gdSayfa.Measure(new Size(gdSayfa.Width, gdSayfa.Height));
                  gdSayfa.Arrange(new Rect(gdSayfa.DesiredSize));

                  retGrids.Add(gdSayfa);
            }

            return retGrids;
      }
      /// <summary>
      /// Sizes a card canvas to the label's dip size and clips anything drawn outside it. It then
      /// measures with sz, arranges at the desired size and invalidates measure for the canvas and
      /// its children.
      /// </summary>
      private static void fnSet_CardSize(Canvas eleman, vmLabel _ayr, Size sz) {
            eleman.Width = _ayr.srvc_canvas_width_dip;
            eleman.Height = _ayr.srvc_canvas_height_dip;
            eleman.ClipToBounds = true;
      
            eleman.Measure(sz);
            eleman.Arrange(new Rect(eleman.DesiredSize));
      
            eleman.InvalidateVisual();
            LayoutHelper.InvalidateSelfAndChildrenMeasure(eleman);
      }

      /// <summary>
      /// Combines the 90° rotation and the mirror flags into one matrix, then shifts the result so
      /// its bounding box starts at (0,0) and the card stays in its slot. With none of the three
      /// set, any earlier transform is removed. An element that has not been measured (NaN or
      /// non-positive size) is left untouched.
      /// </summary>
      private static void fnSet_CardRotationAndMirror(Control eleman, vmLabel vm) {
            bool rotate = vm.Kagyz.is_rotateObjectsBy90Degrees;
            bool mirrorX = vm.render_mirrored_horizontal; // Yatay Ayna
            bool mirrorY = vm.render_mirrored_vertical; // Dikey Ayna

            if (!rotate && !mirrorX && !mirrorY) {
                  eleman.RenderTransform = null;
                  return;
            }
      
            // 1. Element boyutlarını al (Bounds ölçülmüş boyut veya Width/Height fallback)
            double w = eleman.Bounds.Width > 0 ? eleman.Bounds.Width : eleman.Width;
            double h = eleman.Bounds.Height > 0 ? eleman.Bounds.Height : eleman.Height;
      
            if (double.IsNaN(w) || double.IsNaN(h) || w <= 0 || h <= 0) return; // Ölçülmemiþse dön
      
            // 2. Matris oluţtur (Scale -> Rotate -> Translate)
            double scaleX = mirrorX ? -1 : 1; // Yatay Ayna
            double scaleY = mirrorY ? -1 : 1; // Dikey Ayna
            double angle = rotate ? (Math.PI / 2) : 0;
      
            // Points are multiplied as row vectors, so the scale is applied before the rotation.
            Matrix m = Matrix.CreateScale(scaleX, scaleY) * Matrix.CreateRotation(angle);
      
            // 3. Sýnýrlarý (Bounding Box) hesapla
            var corners = new[] { new Point(0, 0) * m, new Point(w, 0) * m, new Point(w, h) * m, new Point(0, h) * m };
            // Example: w 100, h 50, rotation only. The corners map to (0,0), (0,100), (-50,100)
            // and (-50,0), so minX is -50 and minY is 0, and the shift by (50,0) puts the card at
            // 0..50 by 0..100. A horizontal mirror alone gives x from -100 to 0 and a shift of
            // 100.
            double minX = double.MaxValue, minY = double.MaxValue;
      
            foreach (var p in corners) {
                  if (p.X < minX) minX = p.X;
                  if (p.Y < minY) minY = p.Y;
            }
      
            // 4. Offset hesapla: Çýzgiyi tam sol üst köþeye (0,0) oturt
            // Negatif offset vererek çýzginin sýnýrlarý içine almasýný saðlýyoruz
            Matrix finalMatrix = m * Matrix.CreateTranslation(-minX, -minY);
      
            // 5. Dönüţümü Uygula
            eleman.RenderTransformOrigin = new RelativePoint(0, 0, RelativeUnit.Relative);
            // Origin is the top-left corner, matching the corner points, which were computed from
            // (0,0).
            eleman.RenderTransform = new MatrixTransform(finalMatrix);
            eleman.InvalidateVisual();
      }

}
