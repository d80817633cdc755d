namespace velleza
{
    using AvaCommon;
    using cyrivio;
    using cyrivio.Helpers;
    using velleza.Fonts;
    using velleza.Visual_Content;
    using Avalonia.Controls;
    using Avalonia.Input;
    using Avalonia.Interactivity;
    using Avalonia.VisualTree;
    using Evletec;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using UtilsTorrizo;

    /// <summary>
    /// Bu user control, etiket tasarımcısının ana kullanıcı kontroludür.
    /// </summary>
    public partial class ucLabelDesigner : UserControl
    {
        private bool _wasUcInitalized = false;

        /// <summary>
        /// Bu view'a bind edilmiş modeli bu properti üzerinden edinebiliriz.
        /// </summary>
        private vmLabel modelBu => UtilsAvaTorrizo.FromDataContext<vmLabel>(this);

        public Action? fnLabel_Export { get; set; }
        public Action? fnLabel_Import { get; set; }

        public ucLabelDesigner()
        {
            InitializeComponent();

            var link= LabelFontManager.Current;

            // Çok çok önemli! Hiç bir içeriğe ait işaretçisi null olmamalı
            vmLabel.fn_DeSerialize_Buraya(this, null);

            this.Loaded += (s, e) =>
            {
                // The flag makes this Loaded body run only the first time the control is loaded.
                if (_wasUcInitalized)
                    return;

                _wasUcInitalized = true;
            };

            this.PointerWheelChanged += (s, e) => onParentMouseWheelChanged(s, e);

            this.KeyUp += (s, e) => onParentKeyDown(s, e);

            // A double tap on an element opens its menu: its data and its editor.
            kanvaEsas.AddHandler(DoubleTappedEvent, (s, e) =>
            {
                if ((e.Source as Avalonia.Visual)?.FindAncestorOfType<ucVisualContentSingle>(true) is { } kutu)
                    Tiklandi_IcerikMenusu(kutu);
            });
        }

        /// <summary>
        /// The element's menu, offering what its content type supports: data typed by hand, a field
        /// of the printed row (lstFields) bound to it, and its editor (wndConfigContent_*), which
        /// writes to the element as its values change.
        /// </summary>
        private async void Tiklandi_IcerikMenusu(ucVisualContentSingle kutu)
        {
            var icerik = (vmSingleContent)kutu.DataContext;
            var tipi = icerik.RealContentType;
            var lst = new List<MenuEntry>();

            if (tipi.IsData_Static_ManualStringSupported)
            {
                lst.Add(new MenuEntry()
                {
                    HeaderText = HelperUi.ToYazi(enTorrizoWriting.other_data_manual_input),
                    OnClick = async (tmp) =>
                    {
                        var yazi = await Helper_LabelDesigner.fnGetInnerPlatform().fn_PromptInput(HelperUi.ToYazi(enTorrizoWriting.other_data_manual_input),
                            icerik.Data_SourceType == enFieldDataSource.manual ? icerik.Data_LiteralOrAddress : null);
                        // A cancelled prompt keeps the data; a value the element can't show is refused with its reason.
                        if (yazi == null || await HelperUi.isHaltProcessingNeeded(tipi.ValidateData(yazi), false))
                            return;
                        vmLabel.fnSetData_TekIcerikIcin(kutu, enFieldDataSource.manual, yazi);
                    }
                });
            }

            if (tipi.IsData_BindingSupported && modelBu.lstFields.isVarElemanBunda())
            {
                var baglama = new MenuEntry() { HeaderText = HelperUi.ToYazi(enTorrizoWriting.other_data_dynamic_binding), lstCocuklari = new List<MenuEntry>() };
                foreach (var alan in modelBu.lstFields)
                {
                    baglama.lstCocuklari.Add(new MenuEntry()
                    {
                        HeaderText = alan.Title,
                        OnClick = (tmp) => vmLabel.fnSetData_TekIcerikIcin(kutu, enFieldDataSource.row, alan.Id)
                    });
                }
                lst.Add(baglama);
            }

            if (tipi.IsData_Static_RasterImageBytesSupported || tipi.IsData_Static_SvgImageBytesSupported)
            {
                lst.Add(new MenuEntry()
                {
                    HeaderText = HelperUi.ToYazi(enTorrizoWriting.action_do_readFromFile),
                    OnClick = async (tmp) =>
                    {
                        // A picture is kept as its file's bytes in base64, an SVG as the vector document its parser makes of it.
                        bool svg_mi = tipi.IsData_Static_SvgImageBytesSupported;
                        var dosya = svg_mi
                            ? await Obnero.Ortak.OrtElz.OnZalsafenPlatform.VerDosyaAdini_OpenIcin_Generic([new(HelperUi.ToYazi(enTorrizoWriting.common_filetypes_svg), [ConstantsTorrizo.Extn.EXTEN_SVG])])
                            : await Is3.Islemler.Helper_Excel.VerDosyaAdini_OpenIcin_Resim();
                        if (dosya == null)
                            return;
                        var baytlar = await dosya.fnReadAllBytes();
                        string veri;
                        try
                        {
                            veri = svg_mi ? AvaCommon.SVG.FastSvgParser.Parse(System.Text.Encoding.UTF8.GetString(baytlar)).Document.ToJson() : Convert.ToBase64String(baytlar);
                        }
                        catch (System.Xml.XmlException)
                        {
                            // A file that is not an SVG is refused and the element keeps its data.
                            await HelperUi.isHaltProcessingNeeded(ProcRsltTorrizo.fnError(HelperUi.ToYazi(enTorrizoWriting.parse_couldnt_read_file)), false);
                            return;
                        }
                        vmLabel.fnSetData_TekIcerikIcin(kutu, enFieldDataSource.manual, veri);
                    }
                });
            }

            if (tipi.IsEditOf_ContentStretchSupported)
            {
                var uzatma = new MenuEntry() { HeaderText = HelperUi.ToYazi(enTorrizoWriting.labelDesigner_stretch_titleItself), lstCocuklari = new List<MenuEntry>() };
                foreach (var secenek in HelperPresets.fnLstPreset(LabelConstants.field_shape_stretch).Options)
                {
                    // The element's editing model writes the stretch to the element and redraws it.
                    uzatma.lstCocuklari.Add(new MenuEntry() { HeaderText = secenek.srvc_title, OnClick = (tmp) => new vmConfigContent_Base(icerik, kutu).stretch_type = secenek.Key });
                }
                lst.Add(uzatma);
            }

            lst.Add(new MenuEntry() { HeaderText = HelperUi.ToYazi(enTorrizoWriting.BoundingBox), OnClick = async (tmp) => await new wndConfigContent_BoundingBox(kutu, null).ShowDialog() });

            if (tipi.IsEditOf_PropertiesSupported)
            {
                lst.Add(new MenuEntry()
                {
                    HeaderText = HelperUi.ToYazi(enTorrizoWriting.common_arbitrary_props),
                    OnClick = async (tmp) =>
                    {
                        MyDialogPresenter wnd = tipi switch
                        {
                            Content_Text => new wndConfigContent_Text(kutu, null),
                            Content_Barcode => new wndConfigContent_Barcode(kutu, null),
                            _ => new wndConfigContent_Shape(kutu, null),
                        };
                        await wnd.ShowDialog();
                    }
                });
            }

            await vmContextMenu.fnPopup_ContextMenu(lst);
        }

        public void onParentKeyDown(object? sender, KeyEventArgs e)
        {
            // Escape clears the selection and stops here, so arrow handling never runs on the same
            // event.
            if (e.Key == Key.Escape)
            {
                modelBu.seciliTekIcerik = null;
                e.Handled = true;
                return;
            }

            // Non-short-circuit | is used, but all four comparisons are side-effect free, so the
            // result matches ||. The handler is attached to KeyUp, so one nudge happens per key
            // release, not per auto-repeat.
            bool tus_var_mi = e.Key == Key.Left | e.Key == Key.Up | e.Key == Key.Right | e.Key == Key.Down;

            if (tus_var_mi)
            {
                var grk_Sec = modelBu.seciliTekIcerik;
                if (grk_Sec == null)
                    return;

                // grk_Sec biz onu aşağıda kullanacağız
                // ona erşmek istiyoruz gerçi ama
                // ama modelBu.seciliTekIcerik artık set edilmiş
                // olmuş olabilir,

                // yeni kullanılacak nesneyi artık asla bu modelBu.seciliTekIcerik
                // üzerinden kullanmıyoruz
                // dolayısıyla invoke etmek zorunda kalmıyoruz

                if (grk_Sec != null)
                {
                    // The selection is captured once into a local; everything below works on this
                    // local, so a later change of modelBu.seciliTekIcerik does not redirect the
                    // move.
                    var grk_Selection_Obj = grk_Sec;

                    // Each arrow press moves by 0.2 mm; decimal keeps repeated steps exact, e.g.
                    // five Right presses add exactly 1.0 to coordinate_left_mm.
                    decimal step = 0.2M;
                    decimal incX = 0;
                    decimal incY = 0;

                    if (e.Key == Key.Left)
                        incX = -step;
                    if (e.Key == Key.Right)
                        incX = +step;
                    if (e.Key == Key.Up)
                        incY = -step;
                    if (e.Key == Key.Down)
                        incY = +step;

                    // Only one key is handled per event, so at most one axis changes; no snapshot
                    // is taken when nothing moves.
                    if (incX != 0 || incY != 0)
                    {
                        // The snapshot must be taken from a shallow copy before either coordinate
                        // changes, so undo restores the position the element had before this key
                        // press.
                        grk_Selection_Obj.Baba.StateManager.SnapshotBeforeChange(
                            grk_Selection_Obj.CopyShallow());

                        if (incX != 0)
                            grk_Selection_Obj.coordinate_left_mm += incX;

                        if (incY != 0)
                            grk_Selection_Obj.coordinate_top_mm += incY;

                        // NOT: Burada hiçbir şey yayınlamıyoruz. 
                        // Property Changed dinleyicileri, bütünün parçaları ile
                        // irtibatlarını kendileri halledecekler
                    }

                    // Ok (Arrow) tuşlarının işi bitti, şayet bu fonksiyonu
                    // buraya kadar geldiyse, bütün olaya müdahale editiğimizi belirtiyoruz
                    // Yoksa keyboard üzerinden scrollbar kaymaya çalışıyor!
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Bunu, ana kullanıcı kontrolü olan <see cref="ucLabelDesigner"/> 'dan çağırıyoruz.
        /// Nedeni, bu handler'ı, parantez içindeki olayı almak üzere bind edeceğiz.
        /// </summary>
        public void onParentMouseWheelChanged(object? sender, PointerWheelEventArgs e)
        {
            // A zero-length delta carries no direction and would otherwise be treated as a
            // zoom-in.
            if (e.Delta.Length == 0)
                return;

            // Each wheel notch changes zoom by 10, downward (negative Y) zooms out; limits, if
            // any, are left to srvc_zoom_level.
            int incs = 10;
            if (e.Delta.Y < 0)
                incs *= -1;

            modelBu.srvc_zoom_level += incs;
        }

        private void Tiklandi_EkleContent(object? sender, RoutedEventArgs e)
        {
            var grk = UtilsAvaTorrizo.FromTag<_ContentCommon_Base>(sender);

            modelBu._Cocuk_Ekle_Bosunu(grk.ContentId);
        }

        private async void Tiklandi_SelectFromGroup(object? sender, RoutedEventArgs e)
        {
            var current_tool = UtilsAvaTorrizo.FromTag<_ContentCommon_Base>(sender);
            if (current_tool.IsToolbarGroupPart == false)
                return;

            // Every known content sharing the clicked tool's group is offered, including the tool
            // itself.
            var list_of_all = vmLabel.AllPossibleContents.Values
                .Where(uno => uno.ContentDescription_Group == current_tool.ContentDescription_Group)
                .ToList();

            var wnd = new wndContentGroup(list_of_all, (new_current) =>
                                          {
                                              // The chosen item takes the slot of the current
                                              // toolbar item at the same index, so toolbar order
                                              // is kept; if the current item is no longer in the
                                              // list nothing is replaced or added.
                                              var indeks = modelBu.lstPotentialContentSingle.IndexOf(current_tool);
                                              if (indeks > -1)
                                              {
                                                  modelBu.lstPotentialContentSingle.Remove(current_tool);
                                                  modelBu.lstPotentialContentSingle.Insert(indeks, new_current);

                                                  modelBu._Cocuk_Ekle_Bosunu(new_current.ContentId);
                                              }
                                          });

            await wnd.ShowDialog();
        }

        private void Tiklandi_Import(object? sender, RoutedEventArgs e)
        {
            fnLabel_Import?.Invoke();
        }

        private async void Tiklandi_Export(object? sender, RoutedEventArgs e)
        {
            fnLabel_Export?.Invoke();
        }

        private async void Tiklandi_PageSettings(object? sender, RoutedEventArgs e)
        {
            var sizeWindow = new wndPaperSettings(modelBu);

            // Clearing the last pointer coordinates before showing the dialog keeps its placement
            // from relying on an earlier click position.
            DlgUtils.LastPointerReleasedCoordinates = null;
            await sizeWindow.ShowDialog();
        }

        private async void Tiklandi_ChangeSize(object? sender, RoutedEventArgs e)
        {
            var sizeWindow = new wndCardSizeSingle(modelBu);
            await sizeWindow.ShowDialog();
        }

        private async void Tiklandi_ZoomPercentage(object? sender, RoutedEventArgs e)
        {
            var lst = new List<MenuEntry>();

            // Offers 50% to 600% in steps of 50, twelve entries; each entry's Tag holds its
            // percentage and the click writes it back as the zoom level.
            for (int i = 50; i <= 600; i += 50)
            {
                var itm = new MenuEntry()
                {
                    HeaderText = i.ToString().Anx_SPC() + ConstantsTorrizo.Symb.YUZDE,
                    Tag = i
                };

                itm.OnClick = (tmp) => modelBu.srvc_zoom_level = (int)itm.Tag;

                lst.Add(itm);
            }

            // Şimdi bu öğeleri ekranda tıklanan kısımda bir context menu olarak göstereceğiz
            await vmContextMenu.fnPopup_ContextMenu(lst);
        }

        private async void TiklandiSilBirini(object? sender, RoutedEventArgs e)
        {
            // Hangi nesneyi silmek istiyoruz
            var grk = UtilsAvaTorrizo.FromTag<vmSingleContent>(sender);

            // Onun Box'ı (kalıbı) varsa, onu modelden ayır
            if (grk != null && grk.ContainerBox != null)
            {
                await ExtnAva.InvokeOnMainThread(() =>
                {
                    modelBu._Cocuk_Ayir(grk.ContainerBox);
                });
            }
        }

    }

}
