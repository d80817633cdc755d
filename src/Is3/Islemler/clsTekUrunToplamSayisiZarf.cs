/*
 * Carries three decimal totals for a single product: overall, promotion and normal items.
 */
namespace Is3.Islemler
{
    public class clsTekUrunToplamSayisiZarf
    {
        public decimal ToplamHepsi { get; set; }
        public decimal PromoToplami { get; set; }
        public decimal NormalKalemToplami { get; set; }



    }

}
