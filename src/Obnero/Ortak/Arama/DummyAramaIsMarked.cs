/*
 * Implements _IArama_IsMarked with fixed behavior: every id reports as marked, toggling does
 * nothing and tags are null.
 */
using System;

namespace Obnero.Ortak.Arama
{
    public class DummyAramaIsMarked : _IArama_IsMarked
    {
        public Func<string, object> fnTagGetter { get; set; } = (string id) => { return null; };
        public bool fnGet_IsMarked(string idBu) 
        {
            return true;
        }
        public void fnToggle_IsMarked(AramaNetije_TekSatir idBu)
        {

        }
    }
}
