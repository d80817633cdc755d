/*
 * Uclu is a mutable generic triple of key, value and tag, created either empty or with all three
 * set at once.
 */
using Is3.Islemler;
using Is3.Desc;
using Is3;



namespace Obnero.Ortak
{
    public class Uclu<TKey, TValue, TTag>
    {
        public TKey Key { get; set; }
        public TValue Value { get; set; }

        public TTag Tag { get; set; }

        public Uclu() { }
        public Uclu(TKey anahtar, TValue deger, TTag tag)
        {
            Key = anahtar;
            Value = deger;
            Tag = tag;
        }
    }

} // namespace Obnero.Ortak
