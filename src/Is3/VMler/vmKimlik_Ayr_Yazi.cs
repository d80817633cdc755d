/*
 * Keeps the formatting of one TextBlock in a serializable form and mirrors it onto that control:
 * weight, style, strike and underline, alignment, colour, font, size and text. Each styling setter
 * raises a notification and, when tbNusgawy is set, writes the same change to that TextBlock
 * through the matching _fnBilgiYaz_ helper. fnBilgileri_Oku pulls the state from an existing
 * TextBlock, fnBilgileri_Yaz pushes all of it onto any TextBlock, and YansitGUIye re-raises
 * notifications. Alignment and colour are stored as a number and a hex string, and Hiza and Renk
 * convert them to the Avalonia types.
 */
using Avalonia.Controls;
using Avalonia.Media;
using Is3.Desc;
using Is3.Islemler;
using Is3.Kimlik;
using Is3.Kimlik.Visual_Content;
using Is3.Tipler;
using Obnero.Ortak;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Is3.VMler
{
    [JsonObject(MemberSerialization.OptIn)]
    public class vmKimlik_Ayr_Yazi : _TemelObje
    {
        /// <summary>
        /// This value is serialized under the name Hiza, and changing it also notifies Hiza, which
        /// is computed from it.
        /// </summary>
        [JsonProperty(PropertyName = "Hiza")]
        public long ReelHiza { get { return _ReelHiza; } set { _ReelHiza = value; OnPropertyChanged("ReelHiza"); OnPropertyChanged("Hiza"); } }
        /// <summary>
        /// This value is serialized as Renk; an empty string reads back as black through the Renk
        /// getter.
        /// </summary>
        [JsonProperty(PropertyName = "Renk")]
        public string ReelRenk { get { return _ReelRenk; } set { _ReelRenk = value; OnPropertyChanged("ReelRenk"); } }
        /// <summary>
        /// Like the other styling setters, this one applies the value to tbNusgawy at once; with no
        /// TextBlock attached, the helper does nothing.
        /// </summary>
        [JsonProperty()]
        public bool isKoyu { get { return _isKoyu; } set { _isKoyu = value; OnPropertyChanged("isKoyu");_fnBilgiYaz_Koyu(tbNusgawy, value); } }
        [JsonProperty()]
        public bool isCizgili { get { return _isCizgili; } set { _isCizgili= value; OnPropertyChanged("isCizgili");_fnBilgiYaz_Cizgili(tbNusgawy, value); } }
        [JsonProperty()]
        public bool isItalik { get { return _isItalik; } set { _isItalik = value; OnPropertyChanged("isItalik");_fnBilgiYaz_Italik(tbNusgawy, value); } }
        [JsonProperty()]
        public bool isAltCizgili { get { return _isAltCizgili; } set { _isAltCizgili = value; OnPropertyChanged("isAltCizgili");_fnBilgiYaz_AltCizgi(tbNusgawy, value); } }
        [JsonProperty()]
        public string FontAilesi { get { return _FontAilesi; } set { _FontAilesi = value; OnPropertyChanged("FontAilesi");_fnBilgiYaz_FontAile(tbNusgawy, value); } }
        [JsonProperty()]
        public int FontBoyutu { get { return _FontBoyutu; } set { _FontBoyutu = value; OnPropertyChanged("FontBoyutu");_fnBilgiYaz_FontBoyutu(tbNusgawy, value); } }
        [JsonProperty()]
        public string Yazi { get { return _Yazi; } set { _Yazi = value; OnPropertyChanged("Yazi");_fnBilgiYaz_Yazi(tbNusgawy, value); } }

        private bool _isKoyu;
        private bool _isCizgili;
        private bool _isItalik;
        private bool _isAltCizgili;
        private string _FontAilesi;
        /// <summary>
        /// A new instance starts at size 18 with empty text; FontAilesi starts null, and the font
        /// helper skips null.
        /// </summary>
        private int _FontBoyutu = 18;
        private string _Yazi = OrtElz.BOSH;
        
        private long _ReelHiza;
        private string _ReelRenk;

        /// <summary>
        /// The list is filled from the system fonts once per instance, at construction, and is not
        /// refreshed afterwards.
        /// </summary>
        [JsonIgnore()]
        public List<string> lstFontFamilyNames { get; } = FontManager.Current.SystemFonts.Select(bir => bir.Name).ToList();
        /// <summary>
        /// The decoration helpers add and remove exactly these two instances, so each object
        /// manages its own strike and underline entries.
        /// </summary>
        [JsonIgnore()]
        TextDecoration decCizgi = new TextDecoration { Location = TextDecorationLocation.Strikethrough };
        [JsonIgnore()]
        TextDecoration decAltCizgi = new TextDecoration { Location = TextDecorationLocation.Underline };

        public vmKimlik_Ayr_Yazi ()
        {
            // The alignment is stored as the numeric value of enZalsafenTextAlign, which is what
            // gets serialized as "Hiza".
            ReelHiza = YrdStrFormat.Degeri(Tipler.enZalsafenTextAlign.Left);
            ReelRenk = OrtElz.BOSH;
        }
        /// <summary>
        /// Raises change notifications for the styling properties so bound controls read them
        /// again; Yazi, ReelHiza and ReelRenk are not raised here.
        /// </summary>
        public void YansitGUIye()
        {
            OnPropertyChanged("isKoyu"); OnPropertyChanged("isCizgili"); OnPropertyChanged("isItalik"); OnPropertyChanged("isAltCizgili");
            OnPropertyChanged("Hiza");
            OnPropertyChanged("FontAilesi"); OnPropertyChanged("FontBoyutu");
            OnPropertyChanged("Renk");
        }

       
        [JsonIgnore()]
        public Avalonia.Media.TextAlignment Hiza
        {
            get
            {
                // Maps the stored number back to Avalonia; any number that is not Center, Justify
                // or Right reads as Left.
                if (ReelHiza == YrdStrFormat.Degeri(Tipler.enZalsafenTextAlign.Center)) return TextAlignment.Center;
                if (ReelHiza == YrdStrFormat.Degeri(Tipler.enZalsafenTextAlign.Justify)) return TextAlignment.Justify;
                if (ReelHiza == YrdStrFormat.Degeri(Tipler.enZalsafenTextAlign.Right)) return TextAlignment.Right;
                return TextAlignment.Left;
            }
            set
            {
                // Mirrors the getter, so any alignment other than Center, Justify or Right is
                // stored as Left.
                long asil = YrdStrFormat.Degeri(Tipler.enZalsafenTextAlign.Left);
                if (value == TextAlignment.Center) asil = YrdStrFormat.Degeri(Tipler.enZalsafenTextAlign.Center);
                else if (value == TextAlignment.Justify) asil = YrdStrFormat.Degeri(Tipler.enZalsafenTextAlign.Justify);
                else if (value == TextAlignment.Right) asil = YrdStrFormat.Degeri(Tipler.enZalsafenTextAlign.Right);

                // ReelHiza's setter already notifies Hiza, so Hiza is raised twice before the
                // TextBlock is updated.
                ReelHiza = asil;
                OnPropertyChanged("Hiza");
                _fnBilgiYaz_Hiza(tbNusgawy, value);
            }
        }
        /// <summary>
        /// An empty ReelRenk gives black; otherwise the color parsed from ReelRenk is returned.
        /// Setting a colour stores hex text built from R, G, B and A, so the alpha channel is kept.
        /// </summary>
        [JsonIgnore]
        public Color Renk { get { Color snc = Colors.Black;if (ReelRenk != OrtElz.BOSH) Color.TryParse(ReelRenk, out snc);return snc; } set { ReelRenk = Is3.Islemler.Renk.Color2Hex(value.R, value.G, value.B, value.A); OnPropertyChanged("Renk"); _fnBilgiYaz_Renk(tbNusgawy, value); } }

        /// <summary>
        /// This is the live TextBlock that the setters write through to; when it is null, changes
        /// only update this object.
        /// </summary>
        [JsonIgnore()]
        public TextBlock tbNusgawy { get; set; }
        /// <summary>
        /// Each setter also writes to tbNusgawy, so reading from one TextBlock while another is
        /// attached copies the style across. Strike and underline are re-read only when the block
        /// has decorations; otherwise they keep their previous values. The size is truncated, so
        /// 14.7 becomes 14, and the colour is taken only from a SolidColorBrush foreground.
        /// </summary>
        public void fnBilgileri_Oku(TextBlock bundan)
        {
            isKoyu = bundan.FontWeight == FontWeight.Bold;
            isItalik = bundan.FontStyle == FontStyle.Italic;
            if (bundan.TextDecorations.isVarElemanBunda()) 
            { isCizgili = bundan.TextDecorations.Any(d => d.Location == TextDecorationLocation.Strikethrough); isAltCizgili = bundan.TextDecorations.Any(d => d.Location == TextDecorationLocation.Underline); }
            Hiza = bundan.TextAlignment;
            FontAilesi = bundan.FontFamily.Name;
            FontBoyutu = (int)bundan.FontSize;
            Yazi = bundan.Text;
            if (bundan.Foreground is SolidColorBrush snc_fc) Renk = snc_fc.Color;
        }
        /// <summary>
        /// Applies every stored setting to tb whether or not tbNusgawy is set; pass false for
        /// yazisiniHemSetYap to keep the TextBlock's current text.
        /// </summary>
        public void fnBilgileri_Yaz(TextBlock tb, bool yazisiniHemSetYap = true)
        {
            _fnBilgiYaz_AltCizgi(tb, this.isAltCizgili);
            _fnBilgiYaz_Cizgili(tb, this.isCizgili);
            _fnBilgiYaz_FontAile(tb, this.FontAilesi);
            _fnBilgiYaz_FontBoyutu(tb, this.FontBoyutu);
            _fnBilgiYaz_Hiza(tb, this.Hiza);
            _fnBilgiYaz_Italik(tb, this.isItalik);
            _fnBilgiYaz_Koyu(tb, this.isKoyu);
            _fnBilgiYaz_Renk(tb, this.Renk);
            if (yazisiniHemSetYap) _fnBilgiYaz_Yazi(tb, this.Yazi);
        }


        #region BİLGİLERİ YAZ
        void _fnBilgiYaz_Koyu(TextBlock tb, bool koyu)
        {
            if (tb != null) { if (koyu) tb.FontWeight = FontWeight.Bold; else tb.FontWeight = FontWeight.Normal; }
        }
        void _fnBilgiYaz_Italik(TextBlock tb, bool italik)
        {
            if (tb != null) { if (italik) tb.FontStyle = FontStyle.Italic; else tb.FontStyle = FontStyle.Normal; }
        }
        void _fnBilgiYaz_Cizgili(TextBlock tb, bool cizgili)
        {
            if (tb != null)
            {
                // A TextBlock with no collection gets an empty one, so Contains and Add have
                // something to work on.
                if (tb.TextDecorations == null) tb.TextDecorations = new TextDecorationCollection();
                // The decoration is added only when absent and removed only when present, so
                // repeated calls leave at most one entry.
                if (cizgili) { if (!tb.TextDecorations.Contains(decCizgi)) tb.TextDecorations.Add(decCizgi); }
                else { if (tb.TextDecorations.Contains(decCizgi)) tb.TextDecorations.Remove(decCizgi); }
                // Assigning the same collection again would not count as a property change, so it
                // is set to null and then back to make the TextBlock pick up the in-place edit.
                TextDecorationCollection kop = tb.TextDecorations;
                tb.TextDecorations = null;
                tb.TextDecorations = kop;
            }
        }
        void _fnBilgiYaz_AltCizgi(TextBlock tb, bool altCizgili)
        {
            if (tb != null)
            {
                // This follows the same steps as the strikethrough helper, using decAltCizgi.
                if (tb.TextDecorations == null) tb.TextDecorations = new TextDecorationCollection();
                if (altCizgili) { if (!tb.TextDecorations.Contains(decAltCizgi)) tb.TextDecorations.Add(decAltCizgi); }
                else { if (tb.TextDecorations.Contains(decAltCizgi)) tb.TextDecorations.Remove(decAltCizgi); }
                TextDecorationCollection kop = tb.TextDecorations;
                tb.TextDecorations = null;
                tb.TextDecorations = kop;
            }
        }
        void _fnBilgiYaz_Hiza(TextBlock tb, Avalonia.Media.TextAlignment buHiza)
        {
            if (tb != null) { tb.TextAlignment = buHiza; }
        }
        void _fnBilgiYaz_FontAile(TextBlock tb, string buAile)
        {
            // A null or empty family name is skipped, and the current font stays in place.
            if (tb != null && !string.IsNullOrEmpty(buAile)) { tb.FontFamily = FontFamily.Parse(buAile); }
        }
        void _fnBilgiYaz_FontBoyutu(TextBlock tb, int buBoyut)
        {
            if (tb != null) { tb.FontSize = buBoyut; }
        }
        void _fnBilgiYaz_Yazi(TextBlock tb, string buYazi)
        {
            if (tb != null) { tb.Text = buYazi; }
        }
        void _fnBilgiYaz_Renk(TextBlock tb, Color buRenk)
        {
            // Each call creates a new SolidColorBrush.
            if (tb != null) { tb.Foreground = new SolidColorBrush(buRenk); }
        }
        #endregion BİLGİLERİ YAZ



    }
}
