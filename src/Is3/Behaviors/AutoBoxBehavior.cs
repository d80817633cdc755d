/*
 * Attaches search-as-you-type behaviour to an AutoCompleteBox: it turns off the box's own
 * filtering, so results come only from PopulateAsync. PopulateAsync refreshes the cache, loads up
 * to toTake customers or products matching every search token, and keeps them in _myCurrentItems.
 * When the drop-down closes, the chosen item's Id is raised through OnIdSecilince. If nothing was
 * chosen, the typed text is matched exactly against those last loaded items.
 */
using Avalonia.Controls;
using Is3.Dil;
using Is3.Islemler;
using static Is3.Islemler.YerliDb;
using Is3.Tipler;
using System.Collections.ObjectModel;
using Is3.VMler;
using Obnero.Ortak;

namespace Is3.Behaviors;

public class AutoBoxBehavior
{
    AutoCompleteBox AssociatedObject;
    /// <summary>
    /// Handlers receive the chosen item's Id as the sender argument, not this behavior, and
    /// EventArgs.Empty as the arguments.
    /// </summary>
    public event EventHandler OnIdSecilince;
    ObservableCollection<UtilsTorrizo.IdToString<string>> _myCurrentItems;

    public neAraniyor ArananShey { get; set; }

    public AutoBoxBehavior(neAraniyor _gozleg)
    {
        ArananShey = _gozleg;
    }

    /// <summary>
    /// Leaves ArananShey as Belirsiz, which _fnLoadAllObjects rejects with an exception unless
    /// ArananShey is set before a search runs.
    /// </summary>
    public AutoBoxBehavior() : this(neAraniyor.Belirsiz)
    {
    }

    public int toTake => 15;

    public AutoBoxBehavior(AutoCompleteBox boxToAttachTo, neAraniyor aranan) : this(aranan)
    {
        AssociatedObject = boxToAttachTo;

        // With filtering off, the box shows exactly the list PopulateAsync returns, already
        // filtered by tokens.
        AssociatedObject.FilterMode = AutoCompleteFilterMode.None;
        AssociatedObject.AsyncPopulator = PopulateAsync;

        AssociatedObject.DropDownClosed += async (sender, e) =>
        {
            UtilsTorrizo.IdToString<string> gelen;

            gelen = AssociatedObject.SelectedItem as UtilsTorrizo.IdToString<string>;

            if (gelen is not null)
            {
                OnIdSecilince?.Invoke(gelen.Id, EventArgs.Empty);
                // Clearing the text after raising the event leaves the box empty, ready for the
                // next pick.
                AssociatedObject.Text = OrtElz.BOSH;

                return;
            }

            //Geç reaksiyon veriyorsa aguyja urulsun diye
            await vmBase._fnAzajykGarash(25);

            var autoboxYazisi = AssociatedObject.Text.SafeString();

            // Falls back to an exact, case-sensitive match of the typed text against the last
            // loaded labels. For products listed by code, this means the text must include the
            // bracketed code prefix.
            if (AssociatedObject.IsDropDownOpen == false && autoboxYazisi != OrtElz.BOSH)
            {
                if (_myCurrentItems.isVarElemanBunda())
                {
                    gelen = _myCurrentItems.FirstOrDefault(bir => bir.Yazi == autoboxYazisi);
                }

                if (gelen is not null)
                {
                    OnIdSecilince?.Invoke(gelen.Id, EventArgs.Empty);
                    AssociatedObject.Text = OrtElz.BOSH;
                }
            }
        };
    }

    /// <summary>
    /// Runs for every search the box starts and replaces _myCurrentItems with the new result, so
    /// the DropDownClosed fallback always compares against the latest list.
    /// </summary>
    async Task<IEnumerable<object>> PopulateAsync(string searchText, CancellationToken cancellationToken)
    {
        var baseVakt = SwHelper.sw.Elapsed.TotalMilliseconds;

        await Kesh.doLazyRefreshCache(false);

        var geciken = SwHelper.sw.Elapsed.TotalMilliseconds - baseVakt;

        // If the cache refresh took 100 to under 200 ms, it waits another 200 ms. For example, 150
        // ms adds the wait, while 50 ms or 250 ms does not. The token lets a newer search cancel
        // the wait, which throws.
        if (geciken < 200 && geciken >= 100)
        {
            await Task.Delay(TimeSpan.FromMilliseconds(200), cancellationToken);
        }

        _myCurrentItems = _fnLoadAllObjects(searchText.SafeString());

        return _myCurrentItems;
    }

    ObservableCollection<UtilsTorrizo.IdToString<string>>
    _fnLoadAllObjects(string gozleg)
    {
        List<UtilsTorrizo.IdToString<string>> gelecek = [];

        var gozlegl = gozleg.fnTokenizeSearchText();

        if (ArananShey == neAraniyor.Musteri)
        {
            var shimdi_aktifler = YrdStrFormat.Degeri(enObjeStatusu.Aktif);
            // Only active customers are kept, and the record with id OrtElz.IdSluj.Kontragent is
            // always left out.
            var customer_query = Kesh.MyLiteDbCache.verMustsIzinli_Sqlite().Where(bir => bir.statusAktifmi == shimdi_aktifler && bir.id != OrtElz.IdSluj.Kontragent);

            // Each token adds another Where, so a customer must contain every token in its lowered
            // name, in any order.
            foreach (var bir_bolek in gozlegl)
            {
                var birBolek = bir_bolek.ToLowerInvariant();
                customer_query = customer_query.Where(bir => bir.lowered_adi.Contains(birBolek));
            }

            var agentType = OrtElzNonStatic.Instance.FakturaAdaty_MustAutoBoxNeyeGore;

            // An agent type of Isci keeps only records that are not customers, and Musteri keeps
            // only customers. Any other value applies no filter on this.
            if (agentType == (ushort)enAgentTipi.Isci)
            {
                customer_query = customer_query.Where(bir => bir.isMust == false);
            }
            else if (agentType == (ushort)enAgentTipi.Musteri)
            {
                customer_query = customer_query.Where(bir => bir.isMust);
            }

            // ToList runs the filtered, sorted query limited to toTake rows, and the IdToString
            // labels are built afterwards in memory.
            gelecek = customer_query
                .OrderBy(bir => bir.lowered_adi)
                .Take(toTake)
                .ToList()
                .Select(bir => new UtilsTorrizo.IdToString<string>(bir.id, bir.adi))
                .ToList();
        }
        else if (ArananShey == neAraniyor.Urun)
        {
            var shimdi_aktifler = YrdStrFormat.Degeri(enObjeStatusu.Aktif);
            var sorgula_query = Kesh.MyLiteDbCache.verUrunsIzinli_Sqlite().Where(bir => bir.statusAktifmi == shimdi_aktifler);

            // A nonzero setting matches tokens against the product code instead of the name.
            // Results are still ordered by name, and each label gets the bracketed code as a
            // prefix.
            if (OrtElzNonStatic.Instance.FakturaAdaty_IsUrunAutoBoxKodunaGore != 0)
            {
                foreach (var bir_bolek in gozlegl)
                {
                    var birBolek = bir_bolek.ToLowerInvariant();
                    sorgula_query = sorgula_query.Where(bir => bir.lowered_koduTxt.Contains(birBolek));
                }
                gelecek = sorgula_query
                    .OrderBy(bir => bir.lowered_adi)
                    .Take(toTake)
                    .ToList()
                    .Select(bir => new UtilsTorrizo.IdToString<string>(bir.id, klYazi.Anx_SPC(OrtElz.inSqBrackets(bir.koduTxt)) + bir.adi))
                    .ToList();
            }
            else
            {
                foreach (var bir_bolek in gozlegl)
                {
                    var birBolek = bir_bolek.ToLowerInvariant();
                    sorgula_query = sorgula_query.Where(bir => bir.lowered_adi.Contains(birBolek));
                }
                gelecek = sorgula_query
                    .OrderBy(bir => bir.lowered_adi)
                    .Take(toTake)
                    .ToList()
                    .Select(bir => new UtilsTorrizo.IdToString<string>(bir.id, bir.adi))
                    .ToList();
            }
        }
        else
        {
            throw new Exception("unrecognized type for AutoBoxBehavior");
        }

        return new ObservableCollection<UtilsTorrizo.IdToString<string>>(gelecek);
    }
}
