/*
 * Wraps one value of type TKey in a settable Deger property.
 */
namespace Obnero.Ortak
{
    public class Tekli<TKey>
    {

        public TKey Deger { get; set; }

        public Tekli()
        {

        }

    }
}
