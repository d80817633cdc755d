/*
 * Holds three decimal totals for one item: overall, promotional and normal-line sums.
 */
namespace Is3.EkObjeler
{
    public class _TekUrunToplamSayisiZarf
    {
        public decimal ToplamHepsi { get; set; }
        public decimal PromoToplami { get; set; }
        public decimal NormalKalemToplami { get; set; }
    }


}
