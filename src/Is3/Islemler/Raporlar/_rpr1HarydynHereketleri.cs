/*
 * Builds one product's movement history: each stock movement with how it changed the chosen
 * warehouses and the balance left after it. fnHesapla reads the product's movement rows whose
 * isYanlis is 0 from the local database and narrows them by warehouse, date range and customer. It
 * then walks them in date order, carrying one running balance through _fnEtkileDepoyu, which
 * writes the effect and the new balance onto each row. With a date range the walk starts from the
 * stock held at the start of the range; otherwise it starts from zero. The display properties then
 * format quantities in the chosen unit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Is3.AramaIslemleri;
using Is3.Dil;
using Is3.EkObjeler;
using Is3.Tipler;
using Is3.VMler;
using Obnero.Ortak;
using static Is3.Islemler.Kesh;
using SQLite;
using static Is3.YrdStrFormat;

namespace Is3.Islemler.Raporlar
{
    /// <summary>
    /// One movement of a single product, with how it changed the chosen warehouses and the balance
    /// left after it.
    /// </summary>
    public class _rpr1HarydynHereketleri
    {
        public vwHarytHereketi AkisBu { get; private set; }
        public long OlcuSiraNo { get; private set; }
        public string IdUrun { get; private set; }

        public Is3.Desc.enEtki HareketDepoDurumunuNasilEtkiliyor { get; private set; }
        public decimal DurumDeponunHarekettenSonra { get; private set; }

        private EkOlcu _olcBu;
        /// <summary>
        /// Looked up on first use and cached. Finds the product's unit closest to OlcuSiraNo, whose
        /// ratio converts the base-unit balance for display.
        /// </summary>
        private EkOlcu olcBu { get { if (_olcBu == null) _olcBu = Isl_Urun.sluj_EkOlcuyuVer_BunaEnYakinOlani(Kesh.Get.Tek<Urun>(IdUrun), OlcuSiraNo); return _olcBu; } }

        public _rpr1HarydynHereketleri(string urunId, long siraNoOlcunun, vwHarytHereketi islm)
        {
            this.AkisBu = islm; this.OlcuSiraNo = siraNoOlcunun; IdUrun = urunId;
            // Stays 0 until fnHesapla sets a balance.
            this.DurumDeponunHarekettenSonra = 0;
        }

        public string sluj_Fatura { get { return Obnero.Ortak.OrtElz.inSqBrackets(AkisBu.FaturaKoduTxt) + Obnero.Ortak.OrtElz.inProbel(Obnero.Ortak.OrtElz.MINUS) + klYazi.FatTipi(AkisBu.FaturaTipi, false); } }
        public string sluj_Tarihi { get { return AkisBu.FaturaTarihi.FormatlaTarihi(true); } }
        public string sluj_Musteri { get { return Get._iSlujKAg(AkisBu.MustId); } }

        /// <summary>
        /// Shows the quantity only for a subtracting movement. A NoChange row gets the "did not
        /// change" text and an adding row gets an empty string, so this and sluj_Kopeldi form a
        /// pair of columns.
        /// </summary>
        public string sluj_Azaldy
        {
            get
            {
                if (HareketDepoDurumunuNasilEtkiliyor==Desc.enEtki.NoChange)
                    return klYazi.ToYazi(enYazilar.changetype_didNotChange, false);
                if (HareketDepoDurumunuNasilEtkiliyor == Desc.enEtki.Subtract)
                    return _UrunSayisi.ver_bundan(AkisBu).fnFormatla_EskiUsulde(false);
                return Obnero.Ortak.OrtElz.BOSH;
            }
        }
        public string sluj_Kopeldi
        {
            get
            {
                if (HareketDepoDurumunuNasilEtkiliyor == Desc.enEtki.NoChange)
                    return klYazi.ToYazi(enYazilar.changetype_didNotChange, false);
                if (HareketDepoDurumunuNasilEtkiliyor == Desc.enEtki.Add)
                    return _UrunSayisi.ver_bundan(AkisBu).fnFormatla_EskiUsulde(false);
                return Obnero.Ortak.OrtElz.BOSH;
            }
        }
        /// <summary>
        /// DurumDeponunHarekettenSonra is in base units and is converted to the chosen unit using
        /// olcBu's ratio.
        /// </summary>
        public string sluj_HereketdenSonkyYagdayAmbarda { get { return _UrunSayisi.ver_bundan(DurumDeponunHarekettenSonra,Get.Tek<Urun>(IdUrun).OlcuBirimi,olcBu.olcuId,olcBu.temeleOrani).fnFormatla_EskiUsulde(false); } }

        public string sluj_Bellik
        {
            get
            {
                // The invoice note goes before the movement's own note. For a transfer, a from-to
                // warehouse arrow goes before both.
                string bellik = Obnero.Ortak.Uzantilar_String.SafeString(AkisBu.Bellik);
                if(Obnero.Ortak.Uzantilar_String.SafeString(AkisBu.FaturaBellik)!=OrtElz.BOSH)
                    bellik = klYazi.Anx_SPC(Obnero.Ortak.Uzantilar_String.SafeString(AkisBu.FaturaBellik)) + bellik;
                if (AkisBu.FaturaTipi == Is3.Tipler.enFatTipi.DEPOLARARASI.Degeri())
                {
                    bellik = klYazi.from_to_strelka(Get._name<Depo>(AkisBu.depoDAN), Get._name<Depo>(AkisBu.depoYA)) + OrtElz.PROBEL + bellik;
                }

                                                       return Obnero.Ortak.Uzantilar_String.SafeString(bellik);
            }
        }

        /// <summary>
        /// Lists the product's movements oldest first to build the running balance, then reverses
        /// them so the newest comes first.
        /// </summary>
        public static async Task<List<_rpr1HarydynHereketleri>> fnHesapla(vmRapor_TEK_Par_Urun_1HarydynHereketleri par)
        {
            // Running balance in base units, shared by every row through the ref parameter of
            // _fnEtkileDepoyu.
            decimal durumIlkHarekettenOnce = 0;
            List<_rpr1HarydynHereketleri> netije = new List<_rpr1HarydynHereketleri>();
            string _IdUrun = par.Id_Urun;
            long siraNoOlc = par.par_OlcuBirimi;
            List<string> mustler = par.par_mustler?.GenelSonucListesi;
            List<string> depolar = Terminal.fnVer_izinliListeyi(neAraniyor.Depo, par.par_depolar);
            // A single permitted warehouse is used for the opening balance; otherwise the no-id
            // value is passed.
            string _IdDepo = OrtElz.CouchNoId;
            if (depolar.isVarElemanBunda() && depolar.Count == 1)
                _IdDepo = depolar[0];


            // The query and the balance walk run inside this callback, so netije is filled before
            // it is reversed below.
            YerliDb.DoDatabaseJob((dCon) =>
           {
               var v_ = dCon.Table<vwHarytHereketi>().
                        Where(bir => bir.UrunId == _IdUrun).
                        Where(bir => bir.isYanlis == 0);

           // Transfers (type 601) also count when only their receiving warehouse is among those
           // chosen.
           if (depolar.isVarElemanBunda())
               v_ = v_.Where(bir => depolar.Contains(bir.depoDAN) || (bir.FaturaTipi==(long)enFatTipi.DEPOLARARASI && depolar.Contains(bir.depoYA)));

               // With a date range, the opening balance is the stock at the start of the first
               // day, and the end bound is the start of the day after the last date, so the whole
               // last day is included.
               if (par.par_TarihlerBasSon.doNotRespectParameter == false)
               {
                   // The dates are put in order first, so the two range parameters can arrive
                   // either way round.
                   var TarihBT = OrtElz.TarihleriSirala(par.par_TarihlerBasSon.Par_1, par.par_TarihlerBasSon.Par_2,true);
                   var _tarihBas = TarihBT.Item1;
                   var _tarihSon = TarihBT.Item2.AddDays(1).toTarihBas();                 
                   v_ = v_.Where(bir => bir.FaturaTarihi >= _tarihBas && bir.FaturaTarihi < _tarihSon);

                   // Stock of this product in the permitted warehouses up to the start of the
                   // first day. A product with no stock record keeps an opening balance of 0.
                   var butunu1 = _rprUrun_OstatokStukda.fnHesapla_Sin_Harekets(_tarihBas.toTarihBas(), false, new List<string>(1) { _IdUrun }, depolar);
                   if (butunu1.ContainsKey(_IdUrun))
                       durumIlkHarekettenOnce = butunu1[_IdUrun].sluj_fnVerStokDurumunu(_IdDepo);
               }

               // Narrows to the chosen customers, if any.
               v_ = Helper_Sqlite._fn_vwMalAkishi_Filtre_Must(dCon,v_, mustler);

               // Date order is required: the running balance is only correct when movements are
               // applied oldest first.
               var vx = v_.OrderBy(bir => bir.FaturaTarihi).ToList();
               foreach (var bir in vx)
               {
                   var snc = new _rpr1HarydynHereketleri(_IdUrun, siraNoOlc, bir);
                   // The type description says how a non-transfer movement affects its source
                   // warehouse.
                   var tipTanim = Desc.GiveDescription.fnDescFat((enFatTipi)bir.FaturaTipi);
                   if (bir.FaturaTipi == enFatTipi.DEPOLARARASI.Degeri())
                   {
                       // A transfer between two chosen warehouses leaves their total unchanged, so
                       // the balance stays the same.
                       if (depolar == null || (depolar.Contains(bir.depoDAN) && depolar.Contains(bir.depoYA)))
                       {
                           snc.HareketDepoDurumunuNasilEtkiliyor = Desc.enEtki.NoChange;
                           // The balance is carried over unchanged from the previous row.
                           snc.DurumDeponunHarekettenSonra = durumIlkHarekettenOnce;
                       }
                       else
                       {
                           // When only one side is chosen, a transfer counts as an outflow or an
                           // inflow. Example: balance 20, 5 moved from a chosen warehouse to an
                           // unchosen one gives 15.
                           if(depolar.Contains(bir.depoDAN))
                               _fnEtkileDepoyu(snc, Desc.enEtki.Subtract, ref durumIlkHarekettenOnce);
                           if (depolar.Contains(bir.depoYA))
                               _fnEtkileDepoyu(snc, Desc.enEtki.Add, ref durumIlkHarekettenOnce);
                       }
                   }
                   else
                   {
                       // Movements that do not touch stock are skipped and do not appear in the
                       // list.
                       if (tipTanim.depoDan == null || tipTanim.depoDan.NasilEtkileniyor == Desc.enEtki.NoChange)
                           continue;
                       // Applies the effect that the type description gives for the source
                       // warehouse.
                       _fnEtkileDepoyu(snc, tipTanim.depoDan.NasilEtkileniyor, ref durumIlkHarekettenOnce);
                   }
                   netije.Add(snc);
               }
           });
            netije.Reverse();
            return netije;
        }

        /// <summary>
        /// Applies one movement to the running balance in base units and records the result on the
        /// row; any effect other than Add or Subtract changes nothing.
        /// </summary>
        private static void _fnEtkileDepoyu(_rpr1HarydynHereketleri snc, Desc.enEtki etki,ref decimal _durumHarekettenOnce)
        {
            // Example: a balance of 10 and an adding movement of 5 base units leaves 15 on this
            // row and in the caller's running balance.
            if (etki == Desc.enEtki.Add)
            {
                snc.HareketDepoDurumunuNasilEtkiliyor = Desc.enEtki.Add;
                _durumHarekettenOnce += snc.AkisBu.esasOlcu_SayisiToplam;
                snc.DurumDeponunHarekettenSonra = _durumHarekettenOnce;
            }
            else if (etki == Desc.enEtki.Subtract)
            {
                snc.HareketDepoDurumunuNasilEtkiliyor = Desc.enEtki.Subtract;
                _durumHarekettenOnce -= snc.AkisBu.esasOlcu_SayisiToplam;
                snc.DurumDeponunHarekettenSonra = _durumHarekettenOnce;
            }
        }
    }
}
