/*
 * View model for the Kart_OlcuGenel card: it holds one Olcu_Birimi and routes commands to search,
 * clear, insert and update through the base insert and update helpers. A selection arrives as an
 * Id, is fetched from Kesh and replaces gecerliObje. After a save that does not halt, the form is
 * cleared after an insert and reloaded from the cache after an update.
 */
using Is3.Islemler;
using Obnero.Ortak;
namespace Is3.VMler;

public class vmOlcuGenel : vmBase
{
    #region Alanlar

    #endregion

    #region Özellikler
    Islemler.Olcu_Birimi _gecerliObje;
    public Islemler.Olcu_Birimi gecerliObje
    {
        // The getter passes the backing field by reference to OrtElz.IfNull_New and returns its
        // result.
        get => OrtElz.IfNull_New(ref _gecerliObje);
        set
        {
            _gecerliObje = value;

            OnPropertyChanged(nameof(gecerliObje));
        }
    }
    #endregion

    #region Oluşturucular
    public vmOlcuGenel() => fnTemizle();
    #endregion

    #region Yordamlar
    private void fnTemizle()
    => gecerliObje = new();

    private async Task fnEkle()
    {
        // A halted insert returns early and keeps the user's input; only a successful one clears
        // the form.
        if (await (await _fnBaseEKD_Ekle(enAppPart.Kart_OlcuGenel, gecerliObje)).isHaltProcessingNeeded(true))
            return;

        fnTemizle();
    }

    private async Task fnDegistir()
    {
        #region Evləmələr
        // Ids for which _isSlujOrNoId is true are never sent for update, and no message is shown.
        if (OrtElz._isSlujOrNoId(gecerliObje.Id))
            return;
        #endregion

        if (await (await _fnBaseEKD_Degistir(enAppPart.Kart_OlcuGenel, gecerliObje)).isHaltProcessingNeeded(true))
            return;

        // Reloading through onIdSecilince shows the unit as it now sits in the cache.
        await onIdSecilince(gecerliObje.Id);
    }

    public override async Task onIdSecilince(string _id)
        => await onObjeSecilince(Kesh.Get.Kopyasi<Olcu_Birimi>(_id));

    public override async Task onObjeSecilince(_TemelObje_02_Id obj)
    {
        // Null, or an object of another type, leaves the current record in place.
        if (obj is not Olcu_Birimi __objem)
            return;

        gecerliObje = __objem.DerinKopyaJson<Olcu_Birimi>();
    }


    public override async Task I_KomutIslet_Islet(enKomutIslet hangiKomut)
    {
        switch (hangiKomut)
        {
            case enKomutIslet._Ara_Generic:
                {
                    I_Bulunanlar mustBul = await Helper_Arama.fnBasitAramaYap(neAraniyor.OlcuBirimi);

                    if (mustBul != null)
                        await onIdSecilince(mustBul.TekSonuc_Yen);
                }
                break;
            case enKomutIslet.Baska_Temizle:
                {
                    fnTemizle();
                }
                break;
            case enKomutIslet.EKD_Ekle:
                {
                    await fnEkle();
                }
                break;
            case enKomutIslet.EKD_Degistir:
                {
                    await fnDegistir();
                }
                break;
        }
    }
    #endregion
}
