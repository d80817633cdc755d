/*
 * Nested AkisNesne subtype; each new instance gets Degeri "co" and is registered through
 * Kesh.Ekle.
 */
using System.Dynamic;
using Obnero.Ortak;

namespace Is3.Dil
{
    public partial class kiYaz
    {
        public partial class jCo : AkisNesne
        {
            public jCo()
            {
                Degeri = "co";
                Kesh.Ekle(this, false);
            }
        }
    }
}
