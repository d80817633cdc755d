/*
 * Serves search results page by page from one of two sources chosen at construction: an id list
 * from the search descriptor, or a saved table query. Both the count and range methods check the
 * id list first and fall back to the query. Id pages become rows through the descriptor's name
 * function or id converter. Query pages go through a generic helper, invoked by reflection with
 * the descriptor's result type. Each returned page is then wired to the inherited marking logic.
 */
using System;
using System.Collections.Generic;
using System.Linq;


using SQLite;
using Is3;
namespace Obnero.Ortak.Arama
{




    public class providerOrtak : _SearchProviderInner, IItemsProvider<AramaNetije_TekSatir>
    {
        private BaseTableQuery? savedObjectQuery;


        public providerOrtak()
        {
            savedObjectQuery = null;
        }

        /// <summary>
        /// The marking list is kept by reference, so marks toggled here show up in the caller's
        /// list.
        /// </summary>
        public providerOrtak(Is3.Islemler.neAraniyor arananShey, List<string> lstIsaretli, object aramaIcinParlar) : this()
        {
            searchParameters = aramaIcinParlar;

            _lstIsaretli = lstIsaretli;

            gozlenyanZat = arananShey;


            // When the descriptor can produce ids, the query is never built and stays null.
            if (_desc.fn_arama_idlerFromAraPar != null)
            {
                _tapylanlar = _desc.fn_arama_idlerFromAraPar(searchParameters);
                return;
            }



            savedObjectQuery = _desc.fn_arama_SearchQueryFromAraPar(searchParameters);
        }



        public int FetchCount()
        {
            int _bulunanSayisi = 0;


            if (_tapylanlar != null)
            {
                _bulunanSayisi = _tapylanlar.Count();
            }
            else
            {
                // This counts by enumerating the whole query. With neither ids nor a query, the
                // count stays 0.
                OrtElz.DoIfNotNull(savedObjectQuery, srg => _bulunanSayisi = ((System.Collections.IEnumerable)srg).Cast<object>().Count());
            }



            return _bulunanSayisi;
        }


        public IList<AramaNetije_TekSatir> FetchRange(int startIndex, int count)
        {
            List<AramaNetije_TekSatir> _gelkenlerSourceListe = null;


            IEnumerable<string> _idsCekilkenler = null;

            if (_tapylanlar != null)
            {
                // For startIndex 20 and count 10, this yields the 21st to 30th ids, or fewer near
                // the end of the list.
                _idsCekilkenler = _tapylanlar.Skip(startIndex).Take(count);
            }


            // With an id list but neither an id converter nor an id name function, this falls through to the query branch.
            if ((_desc.fnAramaNetije_fromId != null || _desc.fn_arama_adi_from_id_WithSearchParams != null) && _idsCekilkenler != null)
            {
                // The name function takes priority over the id converter when both are set.
                if (_desc.fn_arama_adi_from_id_WithSearchParams != null)
                {
                    _gelkenlerSourceListe = _idsCekilkenler.Select(birId => new AramaNetije_TekSatir { Id = birId, Adi = _desc.fn_arama_adi_from_id_WithSearchParams(birId, searchParameters) }).ToList();
                }
                else
                {
                    _gelkenlerSourceListe = _idsCekilkenler.Select(birId => _desc.fnAramaNetije_fromId(birId)).ToList();
                }

            }
            else
            {
                // Runs verNetijeyiFromTableQuery with the descriptor's result type as its type
                // argument, because the saved query is only known here as a BaseTableQuery.
                _gelkenlerSourceListe = (List<AramaNetije_TekSatir>)Is3.Islemler.MyRefl.Islet_GenStatMtd_CokPar(typeof(providerOrtak), _desc.NetijeTipAramanin, nameof(verNetijeyiFromTableQuery), [savedObjectQuery, _desc, startIndex, count]);
            }


            fnPrepareForIsMarked(_gelkenlerSourceListe);

            return _gelkenlerSourceListe;

        }


        private static List<AramaNetije_TekSatir> verNetijeyiFromTableQuery<TNetije>(BaseTableQuery tmlSrg, Is3.Islemler.BazDbInfo.neAraniyorDesc _desc, int skip, int take) where TNetije : new()
        {


            TableQuery<TNetije>? qery = tmlSrg as TableQuery<TNetije>;
            // Throws when the query is null or holds a different row type from the one requested.
            if (tmlSrg is not TableQuery<TNetije>)
            {
                throw new ArgumentNullException(nameof(tmlSrg));
            }


            List<TNetije> gelkenler = qery.Skip(skip).Take(take).ToList();

            if (_desc.fnAramaNetije_fromListe != null)
            {
                return _desc.fnAramaNetije_fromListe(gelkenler);
            }

            return gelkenler.ToList().Select(bir => _desc.fnAramaNetije_fromObje(bir)).ToList();
        }

    }

}
