/*
 * Gathers static UI helpers for an Avalonia app. They check whether an app part may open given the
 * HTTP-server part's exclusivity, open a product card after cache and permission checks, build
 * font-icon text blocks and a random icon background image, pop up global command menus, and run
 * product searches. The icon helpers share one rule: a name prefix picks the font family through
 * fnGetFontName. Both search helpers narrow the parameters before handing off to Helper_Arama,
 * then run an optional caller callback last.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Net.NetworkInformation;
using System.Reactive;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Input;
using Avalonia;
using Avalonia.Animation;
using Avalonia.Animation.Animators;
using Avalonia.Animation.Easings;
using Avalonia.Collections;
using Avalonia.Controls;
using Avalonia.Controls.Metadata;
using Avalonia.Controls.Notifications;
using Avalonia.Controls.Presenters;
using Avalonia.Controls.Primitives;
using Avalonia.Controls.Templates;
using Avalonia.Data;
using Avalonia.Data.Converters;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Layout;
using Avalonia.Media;
using Avalonia.Media.Imaging;
using Avalonia.Media.Transformation;
using Avalonia.Rendering;
using Avalonia.Rendering.Composition;
using Avalonia.Rendering.SceneGraph;
using Avalonia.Styling;
using Avalonia.Threading;
using DeviceId;
using Flurl;
using Flurl.Http;
using Is3.Desc;
using Is3.Dil;
using Is3.Tipler;
using Obnero;
using Obnero.Ortak;
using MyCouch;
using MyCouch.Requests;
using MyCouch.Responses;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using LANTAFEN;
using Is3.Converters;
using Serilog;
using SixLabors.ImageSharp.Diagnostics;

namespace Is3.Islemler
{
    public static class Helper_Wpf
    {
        /// <summary>
        /// Enforces mutual exclusion between parts. The HTTP-server part may open only when no tab
        /// is open, and any other part only while no HTTP-server part is open. Otherwise an error
        /// result carrying the matching text is returned.
        /// </summary>
        public static Obnero.Ortak._IslemSonucu fnAnaMenu_IsAcilabilirBuParca_HttpServereGore(Obnero.Ortak.enAppPart hangiParca)
        {
            if (hangiParca == Obnero.Ortak.enAppPart.Basga_HttpServer)
            {
                return UiUtils.TabsOfTheApp.isVarElemanBunda() == true ? Obnero.Ortak._IslemSonucu.fnCiktiHata(enYazilar.httpserver_httpServerPartCantBeOpenedWhenOtherAppPartIsOpen) : Obnero.Ortak._IslemSonucu.verOlumluCevap();
            }
            else
            {
                return _fn_isVarAcykDuranHttpServer() ? Obnero.Ortak._IslemSonucu.fnCiktiHata(enYazilar.httpserver_noAppPartCanBeOpenedWhenHttpServerPartIsOpen) : Obnero.Ortak._IslemSonucu.verOlumluCevap();
            }
        }

        /// <summary>
        /// Looks up an open part by the view-model type registered for the HTTP-server part; a
        /// non-null match means one is open.
        /// </summary>
        public static bool _fn_isVarAcykDuranHttpServer()
        {
            return AppParts.fnWithThisVM_Get(BazDbInfo.descParcaProgramin.verDesc(enAppPart.Basga_HttpServer).vmTypeToUniquelyIdentify) != null;
        }

        /// <summary>
        /// Returns silently when the product is not in the cache or the terminal lacks the general
        /// product-card permission. A product barred for this terminal instead shows an error and
        /// stops before the card is opened.
        /// </summary>
        public static async Task fnOpenUrunKartini(string idBu)
        {
            if (Kesh.Get.IsYok<Urun>(idBu) || !OrtElz.terminalCur.izinler_Genel.Kart_Urunler)
                return;
            if (OrtElz.terminalCur.sluj_isYasak(idBu, neAraniyor.Urun))
            {
                await _IslemSonucu.fnCiktiHata(klYazi.izinTermYok(neAraniyor.Urun)).isHaltProcessingNeeded(true);
                return;
            }

            await AppParts.fnOpenThisPart(enAppPart.Kart_Haryt, idBu);
        }

        public static void fnSetTip(this Control control, enYazilar value)
        {
            ToolTip.SetTip(control, value.ToYazi());
        }
        /// <summary>
        /// Skips null or hidden elements. Focusing runs on the main thread. EndInit on the grid is
        /// attempted first, and any exception from it is swallowed so focusing still happens. Text
        /// boxes also get their whole content selected.
        /// </summary>
        public static void fnSetFocus(this DataGrid babaGrid, InputElement? eleman)
        {
            if (eleman == null)
                return;
            if (!eleman.IsVisible)
                return;
            OrtElz.OnZalsafenPlatform.InvokeOnMainThread(() =>
            {
                try
                {
                    babaGrid.EndInit();
                }
                catch (Exception e)
                {
                }

                eleman.Focus();
                (eleman as TextBox)?.SelectAll();
            });
        }

        /// <summary>
        /// Maps an icon name by prefix: "fas_" to Font Awesome, "ep_" to Entypo, "mdi_" to
        /// Material. Any other prefix, or null, yields null, which leaves the default font in
        /// place.
        /// </summary>
        public static FontFamily? fnGetFontName(string fontIkonuadi)
        {
            FontFamily? fontName = null;
            if (fontIkonuadi?.StartsWith("fas_") == true)
            {
                fontName = IkonFont.FONT_AWESOME;
            }
            else if (fontIkonuadi?.StartsWith("ep_") == true)
            {
                fontName = IkonFont.FONT_ENTYPO;
            }
            else if (fontIkonuadi?.StartsWith("mdi_") == true)
            {
                fontName = IkonFont.FONT_MATERIAL;
            }

            return fontName;
        }

        public static TextBlock _Olustur_MenuItem_FontIkonunu(string? fontIkonuadi, string? fontikonudegeri, enRenk renk = Tipler.enRenk.Default, bool isSmallSizeFont = false)
        {
            FontFamily fontName = fnGetFontName(fontIkonuadi);

            // Size is chosen with later rules winning. It starts large, becomes Large2 when the
            // glyph text has more than one character, and becomes small when no icon name is given
            // or isSmallSizeFont is set. For example, a null name with value "ab" goes large, then
            // Large2, then ends small.
            double fontSize = OrtElzNonStatic.Instance.FontSize_MenuFontIcon_Large;
            if (fontikonudegeri?.Length > 1)
                fontSize = OrtElzNonStatic.Instance.FontSize_MenuFontIcon_Large2;
            ;
            if (fontIkonuadi == null)
                fontSize = OrtElzNonStatic.Instance.FontSize_MenuFontIcon_Small;
            ;

            if (isSmallSizeFont)
            {
                fontSize = OrtElzNonStatic.Instance.FontSize_MenuFontIcon_Small;
            }

            var tb = new TextBlock
            {
                Text = fontikonudegeri,
                VerticalAlignment = VerticalAlignment.Center,
                HorizontalAlignment = HorizontalAlignment.Center,
                TextAlignment = TextAlignment.Center,
                Margin = new Thickness(3),
                FontSize = fontSize
            };


            // With a recognised icon font, a multi-character value has every OrtElz.PROBEL
            // occurrence replaced by OrtElz.BOSH and gets letter spacing 3.
            if (fontName != null)
            {
                tb.FontFamily = fontName;
                if (fontikonudegeri != null && fontikonudegeri.Length > 1)
                {
                    string nasifs = fontikonudegeri.Replace(OrtElz.PROBEL, OrtElz.BOSH);
                    tb.Text = nasifs;
                    tb.LetterSpacing = 3;
                }
            }


            {
                // Foreground is set only when the platform conversion of renk yields a Color;
                // otherwise the text keeps its inherited brush.
                var color1 = OrtElz.OnZalsafenPlatform.ToPlatformColor(renk);
                if (color1 is Color color)
                {
                    tb.Foreground = RenkCevirici.VerBrush(color);
                }
            }
            return tb;
        }

        /// <summary>
        /// Describes every global command, keeps only those in the search category and shows them
        /// as a context menu. fnMnu_KomutlarGlobal_Other below shows the complement: every command
        /// outside that category.
        /// </summary>
        public static async Task fnMnu_KomutlarGlobal_Search()
        {
            await Helper_AnaMenu.fnPopup_ContextMenu((Is3.Desc.descKomutTipi.lstKomutlar.Select(bir => Is3.Desc.GiveDescription.KomutIslet(bir)).ToList().Where(bir => bir.Kategorisi == descKomutTipi.enKategoriKomutun.search).ToList()).Select(Helper_AnaMenu.fromKomutGlobal).ToList());
        }

        public static async Task fnMnu_KomutlarGlobal_Other()
        {
            await Helper_AnaMenu.fnPopup_ContextMenu((descKomutTipi.lstKomutlar.Select(bir => GiveDescription.KomutIslet(bir)).ToList().Where(bir => bir.Kategorisi != descKomutTipi.enKategoriKomutun.search).ToList()).Select(Helper_AnaMenu.fromKomutGlobal).ToList());
        }

        /// <summary>
        /// Builds an 8x8 grid of 64 cells over the background brush, each holding a randomly chosen
        /// icon turned by a random 0–359 degrees. It renders the grid to a 300x300 bitmap and
        /// returns the stream's bytes. Each foreground is picked with random.Next(3), so my_brushes
        /// needs at least three entries. No await occurs, so the work runs synchronously on the
        /// caller's thread.
        /// </summary>
        public static async Task<byte[]> fnGenerateRandomBackground(SolidColorBrush renk_fon, List<SolidColorBrush> my_brushes, double opacity)
        {
            Random random = new Random();

            int gridSize = 8;
            var grid = new UniformGrid()
            {
                Columns = gridSize, Rows = gridSize, Background = renk_fon
            };
            // Collects public static string properties of IkonFont whose names start with "fas_"
            // or "ep_", as name/glyph pairs. Sorting by name makes the list order independent of
            // reflection order.
            List<Ikili<string, string>> propValues = typeof(IkonFont)
                .GetProperties(BindingFlags.Public | BindingFlags.Static)
                .Where(prop =>
                    prop.PropertyType == typeof(string) && (prop.Name.StartsWith("fas_") || prop.Name.StartsWith("ep_")))
                .Select(prop =>
                    new Ikili<string, string>(prop.Name, (string)prop.GetValue(null)!))
                .OrderBy(bir => bir.Key)
                .ToList();

            for (int i = 0; i < gridSize * gridSize; i++)
            {
                var selectedProp = propValues[random.Next(propValues.Count)];
                var textBlock = new TextBlock
                {
                    FontFamily = fnGetFontName(selectedProp.Key),
                    Text = selectedProp.Value,
                    Foreground = my_brushes[random.Next(3)],
                    Opacity = opacity
                };
                var viewBox = new Viewbox
                {
                    Child = textBlock,
                    StretchDirection = StretchDirection.Both,
                    Margin = new Thickness(3)
                };
                // A relative origin of (0.5, 0.5) makes each rotation turn around the glyph's
                // centre rather than its top-left corner.
                textBlock.RenderTransformOrigin = new RelativePoint(0.5, 0.5, RelativeUnit.Relative);
                textBlock.RenderTransform = new RotateTransform(random.Next(360));

                grid.Children.Add(viewBox);
            }

            Bitmap? rtb = ResimIsle.ver_BmpImg(grid, 300, 300);
            var stream = ResimIsle.ver_memStreamHalini(rtb);
            byte[]? allBytes = stream.ToArray();
            return allBytes;
        }

        /// <summary>
        /// Searches products restricted to concrete SKUs. It looks up each hit in Kesh and maps it
        /// to its parent SKU when one is set, otherwise to its own Id. Duplicates are then removed
        /// and the list sorted through Kesh._Sirala. Returns null when the search result is null.
        /// </summary>
        public static async Task<List<string>> fnSearchForSku_Concrete(bool isMultipleResults, Action<AraPar_Urun>? doModifyParams = null)
        {
            List<string> sonuc = null;
            var adsf = await Helper_Arama.fnBasitAramaYap(neAraniyor.Urun,
                isMultipleResults,
                fnModifyParams: innerPar =>
                {
                    var pprList = innerPar.fnConvertTo<AraPar_Urun>();
                    pprList.nonUser_skuVirtualOrConcrete = YrdStrFormat.Degeri(_enSkuSearch_VirtualConcrete.Concrete);
                    // The caller's callback runs after the built-in setting, so it can override
                    // the concrete-SKU filter.
                    doModifyParams?.Invoke(pprList);
                }
            );
            if (adsf != null)
            {
                var bpx = adsf.GenelSonucListesi;
                var lsts = new List<string>();
                foreach (var kvp in bpx)
                {
                    var bpxVrnt = Kesh.Get.Tek<Urun>(kvp);
                    if (OrtElz.isNoId(bpxVrnt.parentSku))
                    {
                        lsts.Add(bpxVrnt.Id);
                    }
                    else
                    {
                        lsts.Add(bpxVrnt.parentSku);
                    }
                }

                // Example: variants A1 and A2 of parent A plus a standalone product B give [A, A,
                // B], which Distinct reduces to A and B before sorting.
                sonuc = Kesh._Sirala(lsts.Distinct(), neAraniyor.Urun);
            }

            return sonuc;
        }

        /// <summary>
        /// Follows the same search flow but adds the Normal type to the allowed SKU-type list
        /// instead of forcing concrete SKUs. It returns the raw search result, which may be null.
        /// </summary>
        public static async Task<I_Bulunanlar> fnSearchForSku_BySkuType_Normal(bool isMultipleResults, Action<AraPar_Urun>? doModifyParams = null)
        {
            var adsf = await Helper_Arama.fnBasitAramaYap(neAraniyor.Urun,
                isMultipleResults,
                fnModifyParams: innerPar =>
                {
                    var pprList = innerPar.fnConvertTo<AraPar_Urun>();
                    pprList.nonUser_lstSkuTypes.Add(YrdStrFormat.Degeri(enUrunTipi.Normal));
                    doModifyParams?.Invoke(pprList);
                }
            );

            return adsf;
        }
    }
}
