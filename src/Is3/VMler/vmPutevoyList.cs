/*
 * View models for a grid of invoice lines with one row per customer and one column per product.
 * Each row (vmPutevoyList_TekMust) keeps a cell (vmPutevoyList_Hucre) for each product id. A cell
 * builds its FaturaKalemi lazily from the column's template line (vmPutevoyList_Sutun.sampleUrn),
 * priced for the row's customer. Change events on a cell's line flow upward: a total-price change
 * recalculates the row sum and then the parent's grand total, and a quantity change recalculates
 * the product's column total. A row turns its cells with non-zero quantity and its promo lines
 * into a Fatura.
 */
#nullable enable

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Is3.Dil;
using Is3.EkObjeler;
using Is3.Islemler;
using Is3.Tipler;
using Obnero.Ortak;

namespace Is3.VMler;

public class vmPutevoyList_Hucre : _TemelObje
{
    public string	urunId { get; private set; }

    /// <summary>
    /// With this constructor _bu stays null until bu is first read, so until then the cell reports
    /// 0 for sum and quantity and IsVarUrun returns false.
    /// </summary>
    public vmPutevoyList_Hucre(string		IdUrun,
							   vmPutevoyList   babaEnUst,
							   vmPutevoyList_TekMust  babaSetir)
	{
        _babaBirSetir = babaSetir;
        _babaEnUst = babaEnUst;
        urunId = IdUrun;
    }

    public vmPutevoyList_Hucre(	vmPutevoyList   babaEnUst,
							   vmPutevoyList_TekMust  babaSetir,
								FaturaKalemi    urn)
	{
        _babaBirSetir = babaSetir;
        _babaEnUst    = babaEnUst;
        urunId   = urn.Id_Urun;
        _bu      = urn;
        _bu.sluj_fSuppressCascadingChanges = false;
        _bu.slujGrupFatura_Sablonu = sampleUrn;

        // The handler forwards total and quantity changes of this line to the row and the parent.
        _bu.PropertyChanged += onShablonKalemi_PropertyChanged;
    }

    private FaturaKalemi sampleUrn
    {
        get
        {
            // The template is looked up in the parent's sSoz_Urunler on every access, so a cell
            // always sees the current template for its product.
            return _babaEnUst.sSoz_Urunler[urunId].sampleUrn;
        }
    }
    #region General
    private vmPutevoyList          _babaEnUst;
    private vmPutevoyList_TekMust  _babaBirSetir;
    
    private Urun            _urunBu;
    public  Urun            urunBu
    {
        get
        {
            return Islemler.Kesh.Get.FreshObjeTek(ref _urunBu, urunId); 
        }
    }
    #endregion

    #region Zarf'dan Gelenler
    private FaturaKalemi    _bu;
    public FaturaKalemi     bu
    {
        get
        {
            // The line is created on first read as a deep copy of the template with its extra-unit
            // count set to 0. It is priced with the selling (CIKAN_SATILAN) price for the row's
            // customer, and a null price becomes 0.
            if (_bu == null)
            {
                _bu = sampleUrn.DerinKopyaJson();
                _bu.sluj_fSuppressCascadingChanges = false;
                
                _bu.ekOlcu_Sayisi = 0;
                // The rate is set to 1 before the price is written and switched to the template's
                // rate afterwards, so the looked-up price is entered at rate 1.
                _bu.fnSetNewConversionRateWalyuta(1m);

                decimal? myPrice = Isl_Urunler.verUrunFiyatini_Iskosuz(enFatTipi.CIKAN_SATILAN, _babaBirSetir.mustId, urunId, out _);

                _bu.esasOlc_FiyatBiri_Iskosuz = myPrice ?? 0;
                _bu.fnSetNewConversionRateWalyuta(sampleUrn.conversionRateWalyuta);
                // Registering goes through fnReplace_FaturaUrunu, which links the template and
                // subscribes the change handler.
                fnReplace_FaturaUrunu(_bu);
            }

            return _bu;
        }
    }
    public void fnReplace_FaturaUrunu(FaturaKalemi yeniBu)
    {
        _bu = yeniBu;
        _bu.sluj_fSuppressCascadingChanges = false;
        _bu.slujGrupFatura_Sablonu = sampleUrn;

        _bu.esasOlc_FiyatBiri_Iskosuz = _bu.esasOlc_FiyatBiri_Iskosuz;

        _bu.PropertyChanged += onShablonKalemi_PropertyChanged;
    }

    public decimal	verSummany
    {
        get
        {
            // The check reads _bu rather than bu so that asking for a total does not create a
            // line; a cell with no line counts as 0.
            if (_bu == null) return 0;

            return bu.Fiyat_Toplam;
        }
    }

    public decimal	verStukSany
    {
        get
        {
            if (_bu == null) return 0;

            return bu.esasOlc_SayisiToplam;
        }
    }

    /// <summary>
    /// On a Fiyat_Toplam change, the row sum is recalculated before the parent's grand total, which
    /// adds up the row sums. On a quantity change, the column total for this product is refreshed
    /// along with the quantity text. Other property names are ignored.
    /// </summary>
    private void onShablonKalemi_PropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        if (e.PropertyName == "Fiyat_Toplam")
        {
            _babaBirSetir.fnRecalcJemiSumma();
            _babaEnUst.fnRecalc_Summa_UmumyJem();

            return;
        }
        if (e.PropertyName == "esasOlc_SayisiToplam")
        {
            _babaEnUst.fnRecalc_StukSan_BirHarydynJemi(urunId);
            OnPropertyChanged(nameof(slujGrupFatura_UrunSayisi));

            return;
        }
        if (e.PropertyName == "slujGrupFatura_UrunSayisi")
        {
            OnPropertyChanged(nameof(slujGrupFatura_UrunSayisi));

            return;
        }
    }

    public string	slujGrupFatura_UrunSayisi
    {
        get
        {
            // An empty cell, or one whose quantity is zero or negative, shows OrtElz.BOSH.
            if (_bu == null || _bu.esasOlc_SayisiToplam <= 0)
            {
                return OrtElz.BOSH;
            }

            return _UrunSayisi.fnFormatla_GrupFatIcin(_bu, sampleUrn, true, _babaEnUst.IdHesap, false);
        }
    }

    public bool IsVarUrun()
    {
        if(_bu == null)
        {
            return false;
        }
        return true;
    }
    public void fnDegistirUrunSablonunu()
    {
        // A cell without a line needs nothing here, because bu copies the current template when it
        // first builds one.
        if (_bu == null) return;
        
        _bu.Id_ekOlcu = sampleUrn.Id_ekOlcu;
        _bu.slujGrupFatura_UrunSayisi = OrtElz.BOSH;
    }
    #endregion
}


public class vmPutevoyList_Sutun : vmBase
{
    public  object          colDataGrid   { get; set; } 

    public  vmPutevoyList   _baba           { get; private set; }
    public  FaturaKalemi    sampleUrn       { get; set; }

    public  long         siraNo         
    {
        get
        {
            return _siraNo;
        }
        set
        {
            _siraNo = value;
            OnPropertyChanged(nameof(siraNo));
            // The sluj_siraNo setter ignores its value and only raises a notification. Assigning
            // null here is just a way to refresh that text, and the same pattern is used for
            // sluj_FiyatBiri, isVarPromo, GUI_PaymentSchedule and mustId.
            sluj_siraNo = null;
        }
    }
    private long    _siraNo    = OrtElz.LongNoId;

    public string   sluj_HarytJemiStuk
    {
        get
        {
            // A zero total shows OrtElz.MINUS. Otherwise the base-unit quantity is split into base
            // and extra units using the template's ratio.
            if (HarytJemiStukTemelOlcude == 0)
                return OrtElz.MINUS;

            return _UrunSayisi.ver_bundan(HarytJemiStukTemelOlcude,
                                          sampleUrn.Id_EsasOlcu, 
                                          sampleUrn.Id_ekOlcu, 
                                          sampleUrn.ekOlcu_TemeleOrani)
                              .fnFormatla_EskiUsulde(true);
        }
    }
    public string	sluj_HarytJemiStuk_ToplamYazisiyla
    {
        get
        {
            return klYazi.Anx_CLN(enYazilar.total_generally) + sluj_HarytJemiStuk;
        }
    }

    public decimal	HarytJemiStukTemelOlcude
    {
        get
        {
            return _HarytJemiStukTemelOlcude;
        }
        set
        {
            _HarytJemiStukTemelOlcude = value;
            OnPropertyChanged(nameof(HarytJemiStukTemelOlcude));
            // Both text properties are derived from this value, so they are notified whenever it
            // is set.
            OnPropertyChanged(nameof(sluj_HarytJemiStuk));
            OnPropertyChanged(nameof(sluj_HarytJemiStuk_ToplamYazisiyla));
        }
    }
    private decimal  _HarytJemiStukTemelOlcude;
    
    public vmPutevoyList_Sutun(string idUrun, vmPutevoyList baba)
    {
        _baba = baba;
        // The template is built from the cached product with its default unit and priced from
        // slujFytStsTemelAnaDovuzde.
        Urun kk = Islemler.Kesh.Get.Tek<Urun>(idUrun);
        sampleUrn = Isl_Fatura.verUrunuDefOlcuyle(kk);
        sampleUrn.esasOlc_FiyatBiri_Iskosuz = kk.slujFytStsTemelAnaDovuzde;

        HarytJemiStukTemelOlcude = 0;
    }
    public vmPutevoyList_Sutun(vmPutevoyList baba, FaturaKalemi urn)
    {
        _baba    = baba;
        // The given line is used as the template directly, without copying.
        sampleUrn = urn;
        sampleUrn.sluj_fSuppressCascadingChanges = false;
        HarytJemiStukTemelOlcude = 0;
    }

    public void fnSecildi_YeniEkOlcu(EkOlcu yenOlc)
    {
        // Only the unit-id assignment runs with sluj_fSuppressCascadingChanges set. The flag is
        // cleared before the ratio and price are written.
        sampleUrn.sluj_fSuppressCascadingChanges = true;
        sampleUrn.Id_ekOlcu = yenOlc.olcuId;
        sampleUrn.sluj_fSuppressCascadingChanges = false;
        sampleUrn.ekOlcu_TemeleOrani = yenOlc.temeleOrani;
        sampleUrn.esasOlc_FiyatBiri_Iskosuz = Islemler.Kesh.Get.Tek<Urun>(sampleUrn.Id_Urun).slujFytStsTemelAnaDovuzde;
        // The parent is notified with the product id, and then the unit-price text is refreshed.
        _baba._fnBaska_DegistiUrunSablonu(sampleUrn.Id_Urun);
        sluj_FiyatBiri = OrtElz.BOSH;
    }

    public string	sluj_siraNo
    {
        get
        {
            return _siraNo.ToString();
        }
        set
        {
            OnPropertyChanged(nameof(sluj_siraNo));
        }
    }
    public string	sluj_FiyatBiri
    {
        get
        {
            return _UrunSayisi.fnFormatla_GrupFatIcin(sampleUrn, null, false, _baba.IdHesap, false);
        }
        set
        {
            OnPropertyChanged(nameof(sluj_FiyatBiri));
        }

    }
    public  string      sluj_UrunAdi
    {
        get
        {
            return Islemler.Kesh.Get._iSlujAdi_IzinBazli<Urun>(sampleUrn.Id_Urun);
        }
    }
    public  string      sluj_UrunId
    {
        get
        {
            return sampleUrn.Id_Urun;
        }
    }
}



public class vmPutevoyList_TekMust: _TemelObje
{
    private ObservableCollection<Aux_Invc_PayBy>                _lstPaymentSchedule;
    private Dictionary<string, vmPutevoyList_Hucre>             dicUrunler;

    private string              _mustId;
    public string               mustId
    {
        get
        {
            return _mustId;
        }
        set
        {
            // The setter discards its value; the stored id changes only through the constructor or
            // _ChangeKAgent.
            OnPropertyChanged(nameof(mustId));
        }
    }

    private string              _ikijiMust;
    public string ikinjiMust
    {
        get
        {
            return _ikijiMust;
        }
        set
        {
            _ikijiMust = value;
            OnPropertyChanged(nameof(ikinjiMust));
        }
    }

    public  ObservableCollection<FaturaKalemi> sluj_Promolar { get; private set; }
    public  string              BellikGaralamadanGelen
    {
        get
        {
            return _BellikGaraladanGelen;
        }
        set
        {
            _BellikGaraladanGelen = value;
            OnPropertyChanged(nameof(BellikGaralamadanGelen));
        }
    }
    public  int                 SiraNo
    {
        get
        {
            return _SiraNo;
        }
        set
        {
            _SiraNo = value;
            OnPropertyChanged(nameof(SiraNo));
        }
    }

    public  string              subType
    {
        get
        {
            return _subType;
        }
        set
        {
            _subType = value;
            OnPropertyChanged(nameof(subType));
        }
    }

    public string isVarPromo
    {
        get
        {
            // With no promo lines, OrtElz.MINUS is shown three times; otherwise the "exists" text
            // is shown.
            if(sluj_Promolar.isYokElemanBunda())
            {
                return OrtElz.MINUS.fnRepeat(3);
            }
            return klYazi.ToYazi(enYazilar.exists_sth_yes, false);
        }
        set
        {
            OnPropertyChanged(nameof(isVarPromo));
        }
    }

    public vmPutevoyList_Hucre this[string urunId]
    {
        get
        {
            // Reading any product id adds an empty cell for it. Such cells have no line and count
            // as 0 in sums and in _isVarHrktBunda.
            if (!dicUrunler.ContainsKey(urunId))
            {
                dicUrunler.Add(urunId, new vmPutevoyList_Hucre(urunId, _babasi, this));
            }
            return dicUrunler[urunId];
        }
    }

    private decimal _JemiSumma;
    public decimal	JemiSumma
    {
        get
        {
            return _JemiSumma;
        }
        private set
        {
            _JemiSumma = value;
            OnPropertyChanged(nameof(JemiSumma));
            OnPropertyChanged(nameof(slujJemiSumma));
        }
    }
    public string	slujJemiSumma
    {
        get
        {
            return JemiSumma.ParayiFormatla(_babasi.IdHesap);
        }
    }

	private vmPutevoyList	_babasi;
    public		 vmPutevoyList	babasi
	{
		get { return _babasi; }
	}

    public vmPutevoyList_TekMust(string idMust, vmPutevoyList babasi) : this(idMust, babasi, null)
    {
    }

    private int    _SiraNo = -1;
    private string _BellikGaraladanGelen = OrtElz.BOSH;
    private string _subType              = OrtElz.BOSH;
    private bool   _sluj_isOutOfOrderKapatma;

    public bool  sluj_isOutOfOrderKapatma
    {
        get
        {
            return _sluj_isOutOfOrderKapatma;
        }
        set
        {
            _sluj_isOutOfOrderKapatma = value;
            OnPropertyChanged(nameof(sluj_isOutOfOrderKapatma));
        }
    }

    private DateTime? _lastDateToCloseThisTransaction;
    public DateTime? lastDateToCloseThisTransaction
    {
        get
        {
            return _lastDateToCloseThisTransaction;
        }
        set
        {
            _lastDateToCloseThisTransaction = value;
            OnPropertyChanged(nameof(lastDateToCloseThisTransaction));
        }
    }

    public ObservableCollection<Aux_Invc_PayBy> lstPaymentSchedule 
    { 
        get
        {
            return _lstPaymentSchedule;
        }
        set
        {
            _lstPaymentSchedule = value;
            OnPropertyChanged(nameof(lstPaymentSchedule));
            GUI_PaymentSchedule = OrtElz.BOSH;
        }
    }
    public string GUI_PaymentSchedule 
    { 
        get
        {
            return Fatura.fnStrPaymentSchedule(lstPaymentSchedule);
        }
        set
        {
            OnPropertyChanged(nameof(GUI_PaymentSchedule));
        }
    }

	public	DateTime	TarihUst
	{
        get
        {
            return _babasi.Tarihi;
        }
	}

    /// <summary>
    /// With a null invoice the row starts empty. Otherwise its normal lines, promos, note, second
    /// customer and payment schedule are loaded.
    /// </summary>
    public vmPutevoyList_TekMust(string idMust, vmPutevoyList babasi, Fatura buFat)
    {
        _mustId = idMust;
        _babasi  = babasi;
        _ikijiMust = OrtElz.CouchNoId;
        dicUrunler = new Dictionary<string, vmPutevoyList_Hucre>();
        sluj_Promolar = new ObservableCollection<FaturaKalemi>();
        // JemiSumma is assigned through its setter so both the number and its formatted text are
        // notified.
        JemiSumma = 0;

        if (buFat != null)
        {
            // Passing false keeps the prices stored in the invoice instead of repricing for the
            // customer.
            fnEkleUrun(buFat.sluj_kalems_normal, false);
            buFat.sluj_kalems_promo.DoForEach(tek => {

                // Promo lines are added as the invoice's own instances, whereas normal lines are
                // deep-copied by fnEkleUrun.
                sluj_Promolar.Add(tek);
            });
            
            ikinjiMust    = buFat.id_must2;
            BellikGaralamadanGelen = buFat.Bellik.SafeString();
            sluj_isOutOfOrderKapatma = false;
            
            // Out-of-order closing is turned on only when the invoice carries a last closing date.
            lastDateToCloseThisTransaction = null;
			lstPaymentSchedule = buFat.lstPaymentSchedule;
			if(buFat.lastDateToCloseThisTransaction != null)
			{
                lastDateToCloseThisTransaction = buFat.lastDateToCloseThisTransaction;
                sluj_isOutOfOrderKapatma = true;
            }
        }
    }

    public void	_ChangeKAgent(string yeniId)
	{
		// The new id goes straight to the field, and the mustId assignment only raises the
		// notification.
		_mustId = yeniId;
		mustId = OrtElz.CouchNoId;
		// When prices depend on type and customer, each cell that already has a line is repriced
		// for the parent's invoice type. A null price leaves the old price in place, and a rate
		// other than 1 converts the price into the parent's currency.
		if(OrtElzNonStatic.Instance.FakturaUmumy_isFiyatTipeVeMusteriyeGoreDegissin)
		{
			foreach(var urun in dicUrunler.Values)
			{
				if(urun.IsVarUrun())
				{
					decimal? myPrice = Isl_Urunler.verUrunFiyatini_Iskosuz((enFatTipi)_babasi.Tipi, yeniId, urun.urunId, out bool _);
					if(myPrice != null)
					{
						if(_babasi.conversionRateWalyuta != 1)
						{
							myPrice = Isl_Urunler.verWalyutadakyBahasyny((decimal)myPrice, _babasi.conversionRateWalyuta);
						}
						urun.bu.esasOlc_FiyatBiri_Iskosuz = (decimal)myPrice;
					}
				}
			}
		}

	}
    public void fnAyirUrun(string urunId)
    {
        if (dicUrunler != null)
        {
            // An unknown id does nothing; removing a known id recalculates the row sum.
            if (dicUrunler.ContainsKey(urunId))
            {
                dicUrunler.Remove(urunId);
                fnRecalcJemiSumma();
            }
        }
    }

    public void fnEkleUrun(IEnumerable<FaturaKalemi> urns, bool isGaralamadanGosulyar = true)
    {
        // The incoming lines are deep-copied as a list, so the cells never hold the caller's
        // instances.
        List<FaturaKalemi> newUrns = urns.ToList().DerinKopyaJson();
        newUrns.ForEach(bir => bir.sluj_fSuppressCascadingChanges = false);
        foreach (FaturaKalemi urn in newUrns)
        {
            // Repricing happens only when both the argument and the setting allow it. A null price
            // becomes 0, and conversion is skipped at rate 1 or price 0.
            if (isGaralamadanGosulyar && OrtElzNonStatic.Instance.FakturaUmumy_isFiyatTipeVeMusteriyeGoreDegissin)
            {
                decimal? myPrice = Isl_Urunler.verUrunFiyatini_Iskosuz(enFatTipi.CIKAN_SATILAN, mustId, urn.Id_Urun, out bool _);
                myPrice ??= 0;
                if (_babasi.conversionRateWalyuta != 1 && myPrice != 0)
                {
                    myPrice           = Isl_Urunler.verWalyutadakyBahasyny((decimal)myPrice, _babasi.conversionRateWalyuta);
                }
                urn.esasOlc_FiyatBiri_Iskosuz = (decimal)myPrice;
            }
            
            if (dicUrunler != null)
            {
                // A product that already has a cell gets the new line swapped in. If the input
                // repeats a product id, the last line wins.
                if(dicUrunler.ContainsKey(urn.Id_Urun))
                {
                    dicUrunler[urn.Id_Urun].fnReplace_FaturaUrunu(urn);
                    continue;
                }
                dicUrunler.Add(urn.Id_Urun, new vmPutevoyList_Hucre(_babasi, this, urn)); 
            }
        }

        // The sum is recalculated once after all lines are stored, not once per line.
        fnRecalcJemiSumma();
    }

    public IEnumerable<FaturaKalemi>	lstUrunKalemsVarOlan
    {
        get
        {
            // Reading bu on each cell creates lines for cells that have none yet.
            return dicUrunler.Values.Select(bir => bir.bu);
        }
    }
    public	bool		_fnIsVar_BuUrun(string idUrun)
    {
        if (!dicUrunler.ContainsKey(idUrun))
        {
            return false;
        }
        // A cell that exists but has zero quantity counts as absent.
        if(dicUrunler[idUrun].verStukSany == 0)
        {
            return false;
        }
        return true;
    }
    public	bool		_isVarHrktBunda
    {
        get
        {
            return dicUrunler.Values.Any(bir => bir.verStukSany > 0);
        }
    }

    public	Fatura		_fnFatura()
    {
        Fatura fat = Isl_Fatura._fnYeniFatura();
        fat.KoduTxt            = OrtElz.BOSH;
        fat.id_must1           = mustId;
        fat.id_must2           = ikinjiMust;
        fat.Tipi               = _babasi.Tipi;
        fat.odemeTipi          = _babasi.odemeTipi;
        fat.id_defter          = _babasi.IdHesap;
        fat.id_depo1           = _babasi.IdDepo;
        fat.id_depo2           = OrtElz.IdSluj.Depo;
        fat.conversionRateWalyuta = _babasi.conversionRateWalyuta;
        fat.Bellik             = BellikGaralamadanGelen.SafeString();
        var myBellik           = _babasi.BellikNormal.SafeString();
		// The parent's note is added to the row's note, joined with OrtElz.VIRGUL, unless it
		// already appears there. For example, row "A" and parent "B" give "A", then VIRGUL, then
		// "B"; an empty row note takes "B" alone.
		if(myBellik != OrtElz.BOSH)
		{
			if(fat.Bellik == OrtElz.BOSH)
			{
				fat.Bellik = myBellik;
			}
			else if(!fat.Bellik.Contains(myBellik))
			{
                fat.Bellik += OrtElz.VIRGUL + myBellik;
            }
		}
        fat.sluj_isOutOfOrderKapatma = sluj_isOutOfOrderKapatma;
        fat.lastDateToCloseThisTransaction = lastDateToCloseThisTransaction;
        fat.lstPaymentSchedule = lstPaymentSchedule;

        fat.lstKalems = new ObservableCollection<FaturaKalemi>();

        // Only cells with non-zero quantity are included, and verStukSany does not create missing
        // lines. Normal and promo lines are each ordered by the product's toparFakturaSiraNo and
        // then by name. Promos need a positive quantity, while normal lines only need a non-zero
        // one.
        var lstNormal = dicUrunler.Values.Where(bir => bir.verStukSany != 0)
                                         .Select(bir => bir.bu)
                                         .OrderBy(bir => bir.slujUrunBu.toparFakturaSiraNo)
                                         .ThenBy(bir => bir.slujUrunBu.Adi);

        var lstPromo  = sluj_Promolar.Where(bir => bir.esasOlc_SayisiToplam > 0)
                                     .OrderBy(bir => bir.slujUrunBu.toparFakturaSiraNo)
                                     .ThenBy(bir => bir.slujUrunBu.Adi);

		fat.sluj_kalems_normal = new ObservableCollection<FaturaKalemi>(lstNormal);
        fat.sluj_kalems_promo  = new ObservableCollection<FaturaKalemi>(lstPromo);

        // The invoice is returned after clsCalcZarf.fnMake_invoiceForInsert has processed it.
        return Islemler.clsCalcZarf.fnMake_invoiceForInsert(fat);
    }

    public void	fnDegistirUrunSablonunu(string urunId)
    {
        if (dicUrunler.ContainsKey(urunId))
        {
            dicUrunler[urunId].fnDegistirUrunSablonunu();
        }
    }
    
    public void fnRecalcJemiSumma()
    {
        // The cell totals are added and rounded to 4 places. Cells without a line add 0.
        JemiSumma = dicUrunler.Values.Sum(bir => bir.verSummany).fnRoundTheNumber(4);
    }
}
#nullable restore
