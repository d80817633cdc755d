/*
 * Shows ActualText on a single line, with the parts that match the search tokens drawn in bold
 * red. A change to either ActualText or SearchText rebuilds the inlines through OnDegisince. That
 * method splits SearchText into tokens and matches them in order, searching for each token only in
 * the text left after the previous match. GetRunForText builds each plain or highlighted run.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Media;
using Avalonia.Threading;
using Is3.Islemler;
using System;
using Obnero.Ortak;
using Avalonia.Controls.Documents;

namespace Evletec;
using UtilsTorrizo;

public partial class SearchResultTextBlock : TextBlock
{
    public static readonly StyledProperty<string?> ActualTextProperty =
      AvaloniaProperty.Register<SearchResultTextBlock, string?>(nameof(ActualText));

    public static readonly StyledProperty<string?> SearchTextProperty =
       AvaloniaProperty.Register<SearchResultTextBlock, string?>(nameof(SearchText));

    public string? ActualText
    {
        get => GetValue(ActualTextProperty);
        set => SetValue(ActualTextProperty, value);
    }
    public string? SearchText
    {
        get => GetValue(SearchTextProperty);
        set => SetValue(SearchTextProperty, value);
    }

    /// <summary>
    /// Class handlers make any change to either property rebuild the runs, whichever property is
    /// set first.
    /// </summary>
    static SearchResultTextBlock()
    {
        ActualTextProperty.Changed.AddClassHandler<SearchResultTextBlock>((x, e) => { x.OnDegisince(); });
        SearchTextProperty.Changed.AddClassHandler<SearchResultTextBlock>((x, e) => { x.OnDegisince(); });
    }

    private void OnDegisince()
    {
        var etxt = ActualText.SafeString();
        var hdr = SearchText.SafeString().fnTokenizeSearchText();
        var rslt = this;

        TextWrapping textWrapping = TextWrapping.NoWrap;
        TextTrimming textTrimming = TextTrimming.CharacterEllipsis;

        rslt.TextWrapping = textWrapping;
        rslt.TextTrimming = textTrimming;
        // The width is capped at 50 units less than the screen width held by OrtElzNonStatic.
        rslt.MaxWidth = OrtElzNonStatic.Instance.currentScreenWidth - 50;
        // Old runs and the plain Text are cleared, so only the inlines built below are shown.
        rslt.Inlines.Clear();
        rslt.Text = OrtElz.BOSH;

        // When the text equals OrtElz.BOSH or the token check holds, the whole text is shown as
        // one plain run.
        if (etxt == OrtElz.BOSH || hdr.isYokElemanBunda())
        {
            rslt.Inlines.Add(
            GetRunForText(etxt));

            return;
        }
        for (int i = 0; i < hdr.Count; i++)
        {
            bool son_tur = i == hdr.Count - 1;
            var acto = hdr[i];

            // The search ignores case and covers only what is left of the text. A token that isn't
            // found is skipped, and if it is the last token the remaining text is added as plain.
            int bulunan_pos_of_current_hdr = etxt.IndexOf(acto, StringComparison.InvariantCultureIgnoreCase);

            if (bulunan_pos_of_current_hdr < 0)
            {
                if (son_tur)
                {
                    rslt.Inlines.Add(
                        GetRunForText(etxt));
                }

                continue;
            }

            string added_norm = OrtElz.BOSH;
            string added_dark = OrtElz.BOSH;

            // The text splits into the part before the match (plain) and the match itself
            // (highlighted), and etxt keeps only the rest. Example: "red apple pie" with tokens
            // apple and pie gives "red ", bold "apple", then " ", bold "pie"; the rest becomes
            // OrtElz.BOSH and the loop stops.
            if (bulunan_pos_of_current_hdr > 0)
            {
                added_norm = etxt.Substring(0, bulunan_pos_of_current_hdr);
                added_dark = etxt.Substring(bulunan_pos_of_current_hdr, acto.Length);
            }
            else if (bulunan_pos_of_current_hdr == 0)
            {
                added_dark = etxt.Substring(0, acto.Length);
            }

            if (added_norm.Length + added_dark.Length < etxt.Length)
            {
                etxt = etxt.Substring(added_norm.Length + added_dark.Length);
            }
            else if (added_norm.Length + added_dark.Length == etxt.Length)
            {
                etxt = OrtElz.BOSH;
            }

            if (added_norm != OrtElz.BOSH)
            {
                rslt.Inlines.Add(
                    GetRunForText(added_norm));
            }

            if (added_dark != OrtElz.BOSH)
            {
                rslt.Inlines.Add(
                    GetRunForText(added_dark, true));
            }

            if (etxt == OrtElz.BOSH)
            {
                break;
            }
            else if (son_tur)
            {
                rslt.Inlines.Add(
                    GetRunForText(etxt));
            }
        }
    }

    /// <summary>
    /// Highlighted runs are bold and red; other runs keep the block's inherited style.
    /// </summary>
    private Run GetRunForText(string text, bool isHighlighted = false)
    {
        var rn = new Run(text);

        if (isHighlighted)
        {
            rn.FontWeight = FontWeight.Bold;
            rn.Foreground = Brushes.Red;
        }

        return rn;
    }
}
