using System;
using System.Collections.Generic;
using System.Linq;
using Is3.Islemler;
using Obnero.Ortak;

namespace Is3.EkObjeler
{
    /// <summary>
    /// Groups invoices by warehouse and a rayon/customer text for display. Every text property is
    /// computed again on each read: the warehouse name from the cache, the formatted sum of
    /// ToplamPara, the warehouse/rayon name, and an info text that shows the invoice count in
    /// brackets followed by the sum.
    /// </summary>
    public class _RayonaGoraToparFaktura : _TemelObje
    {
        public int sluj_sira_no { get; set; }
        public string id_depo { get; set; }
        public string rayon_must { get; set; }
        public List<Fatura> lst_fatura { get; set; } = new List<Fatura>();

        public string sluj_depo_adi
        {
            get { return Islemler.Kesh.Get._iSlujAdi<Depo>(id_depo); }
        }
        public string sluj_summa
        {
            get { return YrdStrFormat.ParayiFormatla(lst_fatura.Sum(bir => bir.ToplamPara)); }
        }
        public string sluj_jem_adi
        {
            get { return sluj_depo_adi + OrtElz.SLASH + rayon_must; }
        }
        public string sluj_jem_info
        {
            get { return Dil.klYazi.Anx_SPC(enYazilar.common_invoiceSingular_generally) + Dil.klYazi.inBrackets(lst_fatura.Count) + OrtElz.SLASH + sluj_summa; }
        }
    }
}
