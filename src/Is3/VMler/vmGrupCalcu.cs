/*
 * Two view models edit a single Depo or Edara record. Selecting by id takes a copy from Kesh and
 * passes it through onObjeSecilince, which binds a JSON deep copy to gecerliObje. Commands from
 * I_KomutIslet_Islet go to the base add and change helpers. A successful add resets the form to a
 * new object, and a successful change reloads the saved record by its Id. vmDepo also checks
 * whether the terminal may use the selected Depo.
 */
#nullable enable

using Is3.Islemler;
using Is3.Tipler;
using Obnero.Ortak;
using System.Threading.Tasks;

namespace Is3.VMler;

public class vmDepo : vmBase
{
    public	Depo	gecerliObje
	{
		get
		{
            return OrtElz.IfNull_New(ref _gecerliObje);
        }
		set
		{
            _gecerliObje = value;
            OnPropertyChanged(nameof(gecerliObje));
        }
	}
    private Depo	_gecerliObje            = new Depo();

    #region Main
    public vmDepo()
	{
        // The constructor resets through the gecerliObje setter, so a change notification goes out
        // for the new empty object.
        fnTemizle();
	}
    private void fnTemizle()
    {
        gecerliObje    = new Depo();
    }

    public override async Task onIdSecilince(string _id)
    {
        // Selection by id goes through onObjeSecilince, so the terminal check and the deep copy
        // also apply to records picked from the cache.
        await onObjeSecilince(Kesh.Get.Kopyasi<Depo>(_id));
    }
    public override async Task onObjeSecilince(_TemelObje_02_Id obj)
    {
        // A null or non-Depo object fails this pattern and is ignored, so the current form stays
        // as it is.
        if (obj is Depo grp)
        {
            // If the terminal is barred from this Depo, a message is queued and the current object
            // is left unchanged.
            if (OrtElz.terminalCur.sluj_isYasak(grp.Id, neAraniyor.Depo))
            {
                HataBelirsiz.fnMesajEkle(Dil.klYazi.izinTermYok(neAraniyor.Depo));
                return;
            }

            // The form is bound to a JSON deep copy, not to the selected instance.
            gecerliObje = grp.DerinKopyaJson();
        }
    }

    private async Task fnEkle()
    {
        // The base add helper is given a callback that marks the object it receives as active.
        var rs = await _fnBaseEKD_Ekle(enAppPart.Kart_Ambar, gecerliObje, grk =>
        {
            grk.fnStatus_MakeActive();
        });
        // The form is cleared only when the result does not call for halting, so input stays on
        // screen after a failed add.
        if (!await rs.isHaltProcessingNeeded())
        {
            fnTemizle();
        }
    }
    private async Task fnDegistir()
    {
        var rs = await _fnBaseEKD_Degistir(enAppPart.Kart_Ambar, gecerliObje, grk =>
        {
            // On change, only an object whose Id passes isSlujId is marked active.
            if (grk.Id.isSlujId())
            {
                grk.fnStatus_MakeActive();
            }
        });
        if (!await rs.isHaltProcessingNeeded())
        {
            // After a successful change, the record is reloaded by Id so the form shows the saved
            // state.
            await onIdSecilince(gecerliObje.Id);
        }
    }
    #endregion

    #region I_KomutIslet_Islet

    public override async Task I_KomutIslet_Islet(enKomutIslet hangiKomut)
    {
        switch (hangiKomut)
        {
            case enKomutIslet.EKD_Ekle:
                await fnEkle();
                break;

            case enKomutIslet.EKD_Degistir:
                await fnDegistir();
                break;

            case enKomutIslet.Baska_Temizle:
                fnTemizle();
                break;

            case enKomutIslet._Ara_Generic:
                // A null search result means nothing was chosen, and the form is left untouched.
                var arama = await Helper_Arama.fnBasitAramaYap(neAraniyor.Depo);
                if(arama != null)
                {
                    await onIdSecilince(arama.TekSonuc_Yen);
                }
                break;
        }
    }
    #endregion
}

public class vmEdara : vmBase
{
    public Edara gecerliObje
    {
        get
        {
            return OrtElz.IfNull_New(ref _gecerliObje);
        }
        set
        {
            _gecerliObje = value;
            OnPropertyChanged(nameof(gecerliObje));
        }
    }
    private Edara _gecerliObje = new Edara();

    #region Main
    public vmEdara()
    {
        fnTemizle();
    }
    
    private async Task fnEkle()
    {
        // This is the same add flow as vmDepo but without a callback, so the object's status is
        // not changed here.
        if (!await (await _fnBaseEKD_Ekle(enAppPart.Kart_Edara, gecerliObje)).isHaltProcessingNeeded())
        {
            fnTemizle();
        }
    }
    private async Task fnDegistir()
    {
        if (!await (await _fnBaseEKD_Degistir(enAppPart.Kart_Edara, gecerliObje)).isHaltProcessingNeeded())
        {
            await onIdSecilince(gecerliObje.Id);
        }
    }

    private void fnTemizle()
    {
        gecerliObje = new Edara();
    }

    public override async Task onIdSecilince(string _id)
    {
        await onObjeSecilince(Kesh.Get.Kopyasi<Edara>(_id));
    }
    public override async Task onObjeSecilince(_TemelObje_02_Id obj)
    {
        // A null or non-Edara object is ignored, and unlike vmDepo no terminal permission check is
        // made.
        if (obj is not Edara grp)
        {
            return;
        }

        gecerliObje = grp.DerinKopyaJson();
    }
    #endregion

    #region I_KomutIslet_Islet

    public override async Task I_KomutIslet_Islet(enKomutIslet hangiKomut)
    {
        switch (hangiKomut)
        {
            case enKomutIslet.EKD_Ekle:
                await fnEkle();
                break;

            case enKomutIslet.EKD_Degistir:
                await fnDegistir();
                break;

            case enKomutIslet.Baska_Temizle:
                fnTemizle();
                break;

            case enKomutIslet._Ara_Generic:
                var arama = await Helper_Arama.fnBasitAramaYap(neAraniyor.Edara);
                if(arama != null)
                {
                    await onIdSecilince(arama.TekSonuc_Yen);
                }
                break;
        }
    }
    #endregion
}
#nullable restore
