/*
 * Hosts a label designer and builds a vmKimlik view model bound to that designer and to the
 * canvas. It draws millimetre rulers once when the control loads, and turns wheel, key and button
 * input into changes on that model. The designer's own import and export actions call the same
 * handlers as the buttons, so both routes share one file-handling path. Zoom lives in
 * sluj_ZoomDegeri and is changed by the wheel in steps of 10 or picked from a list.
 */
using Is3.Controls;
using Is3.Dil;
using Is3.Islemler;
using Is3.Kimlik;
using Is3.VMler;
using Obnero.Ortak; 
namespace Is3;

using Avalonia;
using Avalonia.Controls;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Layout;
using AvaCommon;
using cyrivio;

public partial class ucKimlik : UserControl {
  /// <summary>
  /// Created once in the constructor and used as the DataContext; every handler reads or changes
  /// this instance.
  /// </summary>
  vmKimlik modelBu;
  /// <summary>
  /// Set on the first ruler build, so any later call to Yuklendi_CetveliCiz returns without adding
  /// a second pair of rulers.
  /// </summary>
  bool _wasUcInitalized;

  public ucKimlik() {
    InitializeComponent();
    this.MinWidth = 360;
    this.MinHeight = 360;
    this.Padding = new Avalonia.Thickness(0d, 0d, 5d, 0d);
    this.Background = Is3.Converters.RenkCevirici.BrCornsilk;
    // The label itself is drawn and edited by the designer; this template drives it.
    modelBu = new vmKimlik() { InnerDesigner = () => labelDesigner, kanva = kanvaEsas };
    DataContext = modelBu;
    vmKimlik.fnSetAvailableBindFields(labelDesigner.FromDataContext<velleza.vmLabel>());
    // There is no real routed event here, so a fresh RoutedEventArgs is passed to the button
    // handlers.
    labelDesigner.fnLabel_Import = () => Tiklandi_Import(labelDesigner, new RoutedEventArgs());
    labelDesigner.fnLabel_Export = () => Tiklandi_Export(labelDesigner, new RoutedEventArgs());
  }

  private void Yuklendi_CetveliCiz(object s, RoutedEventArgs e) {
    if (_wasUcInitalized)
      return;
    _wasUcInitalized = true;
    // Each step of i is one millimetre, converted to screen units by pixPerMM, so the rulers span
    // 2000 mm.
    var razmer = 2000;
    var pixPerMM = Math.Round(YrdKimlik.singleMM_in_wpfUnits, 4);
    // The polyline starts at the far end and returns to the origin, drawing the baseline. Each
    // loop step then rises to the tick height, drops back to 0 and moves on one millimetre, so a
    // single line draws the baseline and every tick.
    var horzPoints = new System.Collections.Generic.List<Avalonia.Point>() {
      new Avalonia.Point(razmer * pixPerMM,0), new Avalonia.Point(0,0)
    };
    var vertPoints = new System.Collections.Generic.List<Avalonia.Point>() {
      new Avalonia.Point(0,razmer * pixPerMM), new Avalonia.Point(0,0)
    };

    for (int i = 0; i <= razmer; i++) {
      // Tick length is 2 by default, 5 on multiples of 5 and 10 on multiples of 10. For example,
      // i=7 gives 2, i=15 gives 5 and i=20 gives 10.
      int ordinat = 2;
      if (i % 5 == 0) {
        ordinat = 5;
        if (i % 10 == 0) {
          ordinat = 10;
        }
      }
      Avalonia.Point sonuc1 = new Avalonia.Point(i * pixPerMM, ordinat);
      Avalonia.Point sonuc2 = new Avalonia.Point(i * pixPerMM, 0);
      Avalonia.Point sonuc3 = new Avalonia.Point((i + 1) * pixPerMM, 0);
      // The vertical ruler uses the same points as the horizontal one with x and y swapped.
      Avalonia.Point sonuc4 = new Avalonia.Point(ordinat, i * pixPerMM);
      Avalonia.Point sonuc5 = new Avalonia.Point(0, i * pixPerMM);
      Avalonia.Point sonuc6 = new Avalonia.Point(0, (i + 1) * pixPerMM);
      horzPoints.Add(sonuc1);
      horzPoints.Add(sonuc2);
      horzPoints.Add(sonuc3);
      vertPoints.Add(sonuc4);
      vertPoints.Add(sonuc5);
      vertPoints.Add(sonuc6);
    }

    rulerHorz.Child = new Avalonia.Controls.Shapes.Polyline() {
      Points = horzPoints,
      Stroke = Is3.Converters.RenkCevirici.BrBlack,
      StrokeThickness = 1,
      VerticalAlignment = VerticalAlignment.Top,
      HorizontalAlignment = HorizontalAlignment.Left,
    };

    rulerVert.Child = new Avalonia.Controls.Shapes.Polyline() {
      Points = vertPoints,
      Stroke = Is3.Converters.RenkCevirici.BrBlack,
      StrokeThickness = 1,
      VerticalAlignment = VerticalAlignment.Top,
      HorizontalAlignment = HorizontalAlignment.Left,
    };
  }

  private void TekerlekDondu(object s, PointerWheelEventArgs e) {
    if (e.Delta.Length == 0) {
      return;
    }

    int miktar = 10;

    // Only the sign of Delta.Y picks the direction. A purely horizontal scroll, with Y equal to 0,
    // still zooms in by 10.
    if (e.Delta.Y < 0) {
      miktar = miktar * -1;
    }

    modelBu.sluj_ZoomDegeri += miktar;
  }

  private void TusaBasildi(object s, KeyEventArgs e) {
    if (e.Key == Key.Escape) {
      modelBu.seciliTekIcerik = null;
      e.Handled = true;
      return;
    }

    if (e.Key is
        Key.Left or
        Key.Right or
        Key.Down or
        Key.Up) {
      if (modelBu.seciliTekIcerik is { } tekIcerik) {
        if (tekIcerik is { } ty) {
          int dikeyArtaDusurme = 1;
          int yatayArtisGercek = 0;
          int dikeyArtisGercek = 0;

          // Left and Right move Koordinat_Sol by one unit, and Up and Down move Koordinat_Ust by
          // one unit.
          if (e.Key == Key.Left) {
            dikeyArtisGercek = dikeyArtisGercek - dikeyArtaDusurme;
          }

          if (e.Key == Key.Right) {
            dikeyArtisGercek = dikeyArtisGercek + dikeyArtaDusurme;
          }

          if (e.Key == Key.Up) {
            yatayArtisGercek = yatayArtisGercek - dikeyArtaDusurme;
          }

          if (e.Key == Key.Down) {
            yatayArtisGercek = yatayArtisGercek + dikeyArtaDusurme;
          }

          if (dikeyArtisGercek != 0) {
            ty.Koordinat_Sol = ty.Koordinat_Sol + dikeyArtisGercek;
          }

          if (yatayArtisGercek != 0) {
            ty.Koordinat_Ust = ty.Koordinat_Ust + yatayArtisGercek;
          }

          // The key is marked handled only when an item is selected; otherwise arrow keys pass on
          // to other handlers.
          e.Handled = true;
        }
      }
    }
  }

  private void Tiklandi_EkleContent(object sender, RoutedEventArgs e) {
    // The button's Tag carries the content template, and its ContentId is used to add an empty
    // child whose layout and size the model resolves.
    var visual = sender.FromTag<Kimlik.Visual_Content._Ortak_VisualContent>();
    EkleContent(visual);
  }

  void EkleContent(Kimlik.Visual_Content._Ortak_VisualContent bundan) {
    modelBu._Cocuk_Ekle_Bosunu(contentId: bundan.ContentId, cozumleYerlesimVeBoyut_: true);
  }

  private async void Tiklandi_Import(object sender, RoutedEventArgs e) {
    lantafenStorageItem adi_dosyanin = await Helper_Excel.VerDosyaAdini_OpenIcin_TsennikOsenTemplate();

    // A null file means the picker was cancelled.
    if (adi_dosyanin == null) {
      return;
    }

    await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Start();

    if (await vmKimlik.fn_DeSerialize_Buraya(
          await Helper_File.fnReadAllText(adi_dosyanin), modelBu).isHaltProcessingNeeded()) {
      return;
    }

    // The Id is reset after a successful load, so the imported object does not keep an identifier
    // taken from the file.
    modelBu.gecerliObje.Id = OrtElz.CouchNoId;
  }

  private async void Tiklandi_Export(object sender, RoutedEventArgs e) {
    lantafenStorageItem adi_dosyanin = await Helper_Excel.VerDosyaAdini_SaveIcin_TsennikOsenTemplate();

    if (adi_dosyanin == null) {
      return;
    }

    // Validation runs before serializing, so nothing is written when it asks to halt.
    if (await vmKimlik._EkleOncesiValidate(modelBu).isHaltProcessingNeeded()) {
      return;
    }

    string text = vmKimlik.fn_Serialize(modelBu);

    // The success message appears only after the write completes; any exception produces the
    // failure message plus the error output instead.
    try {
      await Helper_File.fnWriteAllText(adi_dosyanin, text);
      HataBelirsiz.fnMesajEkle(enYazilar.common_msg_successfullySavedToFile);
    }
    catch (Exception error) {
      HataBelirsiz.fnMesajEkle(enYazilar.common_error_failedToSaveToFile);
      await _IslemSonucu.fnCiktiHata(error).isHaltProcessingNeeded();
      return;
    }
  }

  private async void Tiklandi_PageSettings(object sender, RoutedEventArgs e) {
    velleza.wndPaperSettings frm = new velleza.wndPaperSettings(modelBu.InnerDesigner.Invoke().FromDataContext<velleza.vmLabel>());
    MyDialogPresenter.LastPointerReleasedCoordinates = null;
    await frm.ShowDialog();
  }

  private async void Tiklandi_ChangeSize(object sender, RoutedEventArgs e) {
    velleza.wndCardSizeSingle frm = new velleza.wndCardSizeSingle(modelBu.InnerDesigner.Invoke().FromDataContext<velleza.vmLabel>());
    await frm.ShowDialog();
  }

  private async void Tiklandi_ZoomPercentage(object sender, RoutedEventArgs e) {
    List<Ikili<int, string>> list_ = new List<Ikili<int, string>>();

    // Builds 19 choices, from 50 to 950 in steps of 50. Key holds the zoom value and Value holds
    // the text shown in the search.
    for (int i = 50; i < 1000; i += 50) {
      list_.Add(new Ikili<int, string>(i, i.ToString().Anx_SPC() + OrtElz.YUZDE));
    }

    Ikili<int, string> cevap = await Helper_Arama.fnBasitArama_ValsGeneric<Ikili<int, string>>(list_,
                                              (Ikili<int, string> bir) => {
                                                return bir.Value;
                                              }
    );

    // A null answer means nothing was chosen, so the zoom stays unchanged.
    OrtElz.DoIfNotNull<Ikili<int, string>>(cevap, (gelen) => {
      modelBu.sluj_ZoomDegeri = gelen.Key;
    });
  }

  private async void TiklandiSilBirini(object sender, RoutedEventArgs e) {
    // Acts only when the Tag holds a vmTekIcerik that has a visual; the removal is run on the main
    // thread.
    if (OrtElz.FromTag<vmTekIcerik>(sender) is { } tekIcerik &&
        tekIcerik.sluj_visualHali is { } bu) {
      await OrtElz.OnZalsafenPlatform.InvokeOnMainThread(() => { modelBu._Cocuk_Ayir(bu); });
    }
  }

  async void Tiklandi_Search_Urun(object sender, EventArgs e) {
    // Delegates the product search to the model's command handler.
    await modelBu.I_KomutIslet_Islet(enKomutIslet.Ara_Urun);
  }
}
