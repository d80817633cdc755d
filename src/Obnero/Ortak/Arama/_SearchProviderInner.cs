/*
 * Keeps the shared state of a search result provider and tracks which result rows are marked, by
 * id. The marks live in an id list that a subclass supplies. While that list is null, toggling
 * does nothing and every row reads as unmarked. Fetched pages go through the preparation step so
 * that each row refers back to this object for its marked state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Avalonia.Controls;
using Avalonia.Threading;
using Is3;
using Is3.Islemler;
using System.Security.Policy;

using Flurl.Http;
using Newtonsoft.Json.Linq;
using System.Xml.Linq;
using Avalonia;
using SQLite;
using System.Threading.Channels;
namespace Obnero.Ortak.Arama
{
    public class _SearchProviderInner : _IArama_IsMarked
    {

        protected object searchParameters;


        protected Is3.Islemler.neAraniyor gozlenyanZat;


        protected IEnumerable<string> _tapylanlar;

        protected List<string> _lstIsaretli;
        /// <summary>
        /// This is recomputed from the searched kind on every read, so it follows any later change
        /// to that field.
        /// </summary>
        protected Is3.Islemler.BazDbInfo.neAraniyorDesc _desc => Is3.Islemler.BazDbInfo.verDescNeAraniyor(gozlenyanZat);


        public _SearchProviderInner()
        {
            _tapylanlar = null;

            this.searchParameters = null;
            gozlenyanZat = Is3.Islemler.neAraniyor.Belirsiz;

            _lstIsaretli = null;

            fnTagGetter = null;
        }


        public Func<string, object> fnTagGetter { get; set; } = null;







        public void fnToggle_IsMarked(AramaNetije_TekSatir objeBu)
        {
            if (_lstIsaretli == null)
            {
                return;
            }

            // Add runs only when the id is absent, so this method never stores an id twice and a
            // single Remove is enough to unmark it.
            if (_lstIsaretli.Contains(objeBu.Id))
            {
                _lstIsaretli.Remove(objeBu.Id);
                return;
            }

            _lstIsaretli.Add(objeBu.Id);
        }


        public bool fnGet_IsMarked(string idBu)
        {
            if (_lstIsaretli == null)
            {
                return false;
            }

            return _lstIsaretli.Contains(idBu);
        }



        protected void fnPrepareForIsMarked(List<AramaNetije_TekSatir> page)
        {
            if (Obnero.Ortak.Uzantilar_String.isVarElemanBunda(page))
            {
                page.ForEach(uno => uno.fnAramaIsMarked = this);
            }
        }


    }
}
