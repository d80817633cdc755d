/*
 * Two-member long-backed enum with implicit values 0 and 1, in declaration order.
 */
using Is3.Islemler;






namespace Is3.Tipler
{
    public enum _enDahaUcuzSatylmasyn : long { enSonGirishFaturadan, urunKartiAlishFiyatindan }

}
