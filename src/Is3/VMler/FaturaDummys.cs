/*
 * Provides invoice view-model variants preset for normal, touch and smartphone display modes, plus
 * a selection model for applying promotions to invoices. The selection model gathers one option
 * per invoice through EkleSecenek, each holding that invoice's applicable promos. The user can
 * switch whole options and single promos off, and verNetijeyi then builds new options holding only
 * the marked promos of enabled invoices.
 */
using Is3.Islemler;
using Obnero.Ortak;
using Is3.Dil;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Is3.VMler;

namespace Is3.VMler;

public class vmFatura_Dummy_Normal : vmFatura
{
    public vmFatura_Dummy_Normal() : base()
    {
        IsDokunmatikMod = false;
        IsSmartphoneMode = false;
    }
}

public class vmFatura_Dummy_Dokunmatik : vmFatura
{
    public vmFatura_Dummy_Dokunmatik() : base()
    {
        IsDokunmatikMod = true;
        IsSmartphoneMode = false;
    }
}
public class vmFatura_Dummy_Smartphone : vmFatura
{
    public vmFatura_Dummy_Smartphone() : base()
    {
        IsDokunmatikMod = true;
        IsSmartphoneMode = true;
        // Smartphone mode also hides the invoice info area, which the touch variant leaves as the
        // base constructor sets it.
        isVisibleFatInfo = false;
    }
}

public class
vmFatura_PromoAppliableSelect : vmBase
{
    public List<SecenekBiri> lstSecenekler { get; set; }

    public vmFatura_PromoAppliableSelect() : base()
    {
        lstSecenekler = new List<SecenekBiri>();
    }

    /// <summary>
    /// The setter only raises a change notification and the getter always returns null, so the
    /// bound selection never keeps an item.
    /// </summary>
    public SecenekBiri seciliObje { set { OnPropertyChanged("seciliObje"); } get { return null; } }

    public void EkleSecenek(Fatura fat, List<_PromoAppliable> lstPromolar)
    {
        // New options start enabled, so every added invoice gets its promos unless the user
        // switches it off.
        var a = new SecenekBiri() { isBuMusteriyePromoVerilsin = true, buFat = fat, lstAppliablePromos = lstPromolar };
        lstSecenekler.Add(a);
    }

    public List<SecenekBiri> verNetijeyi()
    {
        var lst = new List<SecenekBiri>();
        foreach (var sec in lstSecenekler)
        {
            if (sec.isBuMusteriyePromoVerilsin)
            {
                var lstReal = sec.lstAppliablePromos.Where(bir => bir.sluj_IsVerilsinBuPromo).ToList();
                // Invoices whose promos are all unmarked are dropped; for example, an enabled
                // option with three promos, one marked, yields one result holding that single
                // promo.
                if (lstReal.Count > 0)
                {
                    // Result options keep the default false for isBuMusteriyePromoVerilsin and
                    // hold a filtered new list, so the source options are not changed.
                    var netijeli = new SecenekBiri() { buFat = sec.buFat, lstAppliablePromos = lstReal };
                    lst.Add(netijeli);
                }
            }
        }
        return lst;
    }

    public class SecenekBiri : _TemelObje
    {
        private bool _isBuMusteriyePromoVerilsin;
        public bool isBuMusteriyePromoVerilsin
        {
            get { return _isBuMusteriyePromoVerilsin; }
            set
            {
                _isBuMusteriyePromoVerilsin = value;
                OnPropertyChanged("isBuMusteriyePromoVerilsin");
            }
        }
        public _PromoAppliable seciliObje { set { OnPropertyChanged("seciliObje"); } get { return null; } }
        public List<_PromoAppliable> lstAppliablePromos { get; set; }
        public Fatura buFat { get; set; }
        public string AdiMust
        {
            get
            {
                // Falls back to the unknown-text unless the invoice's id_must1 is a real id whose
                // customer is in the cache.
                var idMust = OrtElz.CouchNoId;
                if (buFat != null && Kesh.Get.IsVar<Kontragent>(buFat.id_must1) && OrtElz.notNoId(buFat.id_must1))
                    idMust = buFat.id_must1;

                if (Kesh.Get.IsVar<Kontragent>(idMust) && OrtElz.notNoId(idMust))
                    return Kesh.Get._iSlujKAg(idMust);
                else
                    return klYazi.ToYazi(enYazilar.other_category_qstMarksUnknown, false);
            }
        }



        public SecenekBiri() : base() { }
    }
}
