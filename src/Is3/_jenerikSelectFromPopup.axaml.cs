/*
 * A control that shows the name of the currently chosen long id from a list of id/name options.
 * Clicking the text opens a search over the option names. The chosen id is stored in
 * StatusGecerli. Setting that property raises the Avalonia change notification and immediately
 * rewrites the TextBlock, and the Loaded handler refreshes the text again once the options list
 * has been assigned.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Data;
using Avalonia.Input;
using Avalonia.Markup.Xaml;
using Is3.Converters;
using Is3.Dil;
using Is3.Islemler;
using Obnero.Ortak;

namespace Is3;
using UtilsTorrizo;

public partial class _jenerikSelectFromPopup : UserControl
{
    /// <summary>
    /// A one-way direct property whose registered default is 0, while the backing field starts at
    /// long.MinValue.
    /// </summary>
    public static readonly DirectProperty<_jenerikSelectFromPopup, long> StatusGecerliProperty =
        AvaloniaProperty.RegisterDirect<_jenerikSelectFromPopup, long>(
            nameof(StatusGecerli),
            o => o.StatusGecerli,
            (o, v) => o.StatusGecerli = v,
            0L,
            BindingMode.OneWay,
            false);
    public static readonly DirectProperty<_jenerikSelectFromPopup, bool> CanSelectFromListProperty =
        AvaloniaProperty.RegisterDirect<_jenerikSelectFromPopup, bool>(
            nameof(CanSelectFromList),
            o => o.CanSelectFromList,
            (o, v) => o.CanSelectFromList = v,
            false,
            BindingMode.OneWay,
            false);

    private long _StatusGecerli = long.MinValue;
    private bool _CanSelectFromList = true;
    public List<_I_IdAdi<long>> lstSecenekler { get; private set; }
    public long StatusGecerli
    {
        get => _StatusGecerli;
        set
        {
            // Raises the change first, then refreshes the displayed text. Because of this, any new
            // selection, whether from binding or from the popup, updates tb_yazi_hali.
            SetAndRaise(StatusGecerliProperty, ref _StatusGecerli, value);
            fnSetYazi();
        }
    }
    public bool CanSelectFromList
    {
        get => _CanSelectFromList;
        set
        {
            SetAndRaise(CanSelectFromListProperty, ref _CanSelectFromList, value);
        }
    }
    public _jenerikSelectFromPopup()
    {
        InitializeComponent(true);
        // Refreshes the text once the control is loaded, after the constructors have assigned
        // lstSecenekler.
        Loaded += (object? s, Avalonia.Interactivity.RoutedEventArgs e) =>
        {
            fnSetYazi();
        };
    }
    public _jenerikSelectFromPopup(List<_I_IdAdi<long>> _lstSecenekler) : this()
    {
        lstSecenekler = _lstSecenekler;
    }
    /// <summary>
    /// Casts each IdToString&lt;long&gt; element to _I_IdAdi&lt;long&gt; and copies the results
    /// into a new list, so later changes to the argument list do not reach this control.
    /// </summary>
    public _jenerikSelectFromPopup(List<IdToString<long>> _lstSecenekler) : this(_lstSecenekler.Cast<_I_IdAdi<long>>().ToList())
    {
    }

    /// <summary>
    /// Takes the first option whose I_sluj_Id equals secilen; with ids 3 and 5 and secilen 5, the
    /// name of the id-5 option is shown. When no option matches, the localised undefined-category
    /// text is shown instead. Subclasses may override how the text is produced.
    /// </summary>
    public virtual void fnSetYazi_ASIL(long secilen, TextBlock _tb)
    {
        _I_IdAdi<long> bul = lstSecenekler.Where(bir => bir.I_sluj_Id == secilen).FirstOrDefault();
        string yazi = klYazi.ToYazi(enYazilar.other_category_undefined);
        if (bul != null)
        {
            yazi = bul.I_sluj_Adi;
        }
        _tb.Text = yazi;
    }
    private void fnSetYazi()
    {
        fnSetYazi_ASIL(StatusGecerli, tb_yazi_hali);
    }

    private async void TextBlock_MouseUp(object sender, PointerReleasedEventArgs e)
    {
        await _fn_sec_listeden();
    }
    /// <summary>
    /// Opens the search only when CanSelectFromList is true. If the search returns nothing, the
    /// current id stays as it is; otherwise the chosen option's id is assigned through the
    /// StatusGecerli setter.
    /// </summary>
    private async Task _fn_sec_listeden()
    {
        if (CanSelectFromList)
        {
            var sec = await Helper_Arama.fnBasitArama_ValsGeneric(lstSecenekler, bir => bir.I_sluj_Adi);
            sec.DoIfNotNull(gelen =>
            {
                StatusGecerli = gelen.I_sluj_Id;
            });
        }
    }
}
