/*
 * Forms the common HTTP object shape with code, note and arbitrary properties, plus static helpers
 * that convert between internal and HTTP ids and build HTTP objects from cached ones.
 * doNewFromThis finds an HTTP id in the cache dictionary and builds either the mapped HTTP type or
 * a forbidden wrapper. fnParse checks incoming arbitrary properties before it writes them to the
 * target object. toHttpId and fromHttpId translate ids and check that the object exists in the
 * cache as the requested type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Is3;
using Is3.Dil;
using Is3.Islemler;
using Is3.Izinler;
using Is3.VMler;
using static Obnero.ExternalReporting.Utils;
using ChangeStatukTipleri = Obnero.ExternalReporting.Utils.SttsChangeDirection;
using Obnero.Ortak;

namespace Obnero.toHTTPendpoint
{
    public class _innerHttpClass : _innerHttpClass_00
    {
        public string code { get; set; } = OrtElz.BOSH;
        public string note { get; set; } = OrtElz.BOSH;
        public List<Ikili<string, string>> lstArbitraryProperties { get; set; } = new List<Ikili<string, string>>();        

        
        /// <summary>
        /// The arbitrary properties are deep-copied through JSON, so later edits do not reach the
        /// source object; if the source has none, the current list is kept.
        /// </summary>
        internal void doCopyFrom(_TemelObje_02_Id bundan)
        {
            doCopyFrom_Inner(bundan);

            if (bundan.lst_arbitraryPros.isVarElemanBunda())
            {
                lstArbitraryProperties = HelperJson.DerinKopyaJson(
                    bundan.lst_arbitraryPros.ToList());
            }
        }        

        public static _IslemSonucu doNewFromThis(string httpid)
        {
            // An unknown HTTP id gives a not-found error instead of an exception.
            object bundan = UzantilarOrtak.fnGetVal<string, object>(Kesh.Core.dic_http_id_to_object, httpid, null);
            object new_obj = null;

            if (bundan == null)
            {
                return vmHttpServer.fnError_NotFound(httpid);
            }

            var type = bundan.GetType();
            var islem = bundan as _TemelObje_02_Id;

            // The type must both have an HTTP counterpart and be one of the cached types.
            if (!BazDbInfo.dic_http_type_correlations.ContainsKey(type) || !BazDbInfo.lstKeshdekiTipler.Contains(type))
            {
                return vmHttpServer.fnError_OnlyCachObjectsOnThisEndpoint();
            }

            // The generic fnConstruct<T> is called through reflection because the type is known
            // only at run time.
            if (Terminal.sluj_isYasakGecerliTerminalde(type, islem.Id))
            {
                new_obj =
                    MyRefl.Islet_GenStatMtd_TekPar(typeof(_innerHttpForbidedObject), type, "fnConstruct", bundan);
            }
            else
            {
                // Uses the mapped HTTP type's constructor that takes the cached object.
                new_obj = Activator.CreateInstance(
                    BazDbInfo.dic_http_type_correlations[type], bundan);
            }

            return _IslemSonucu.verOlumluCevap().fnSetTag(new_obj);
        }  

        /// <summary>
        /// Only Kontragent and Urun get arbitrary properties; for other types this returns success
        /// and leaves to unchanged. All input is checked before assignment, so a failure leaves the
        /// target's existing list untouched.
        /// </summary>
        internal static _IslemSonucu fnParse(_innerHttpClass from, _TemelObje_02_Id to)
        {
            if (to.GetType() != typeof(Is3.Islemler.Kontragent) && to.GetType() != typeof(Is3.Islemler.Urun))
            {
                return _IslemSonucu.verOlumluCevap();
            }

            List<string> lst_reservedkeys = new List<string>() { OrtElz.KEY_Birthday, OrtElz.KEY_EndDate };
            System.Collections.ObjectModel.ObservableCollection<Ikili<string, string>> lst_prefinal = new System.Collections.ObjectModel.ObservableCollection<Ikili<string, string>>();

            if (from.lstArbitraryProperties.isVarElemanBunda())
            {
                foreach (var unx in from.lstArbitraryProperties)
                {
                    // Keys are lowercased before every check, so "Color" and "color" count as the
                    // same key.
                    string key = unx.Key.SafeString().ToLowerInvariant();
                    string rstr = unx.Value.SafeString();

                    if (key == OrtElz.BOSH)
                    {
                        return _IslemSonucu.fnCiktiHata("None of the keys in lstArbitraryProperties can be empty");
                    }

                    // The reserved keys are exempt from the prefix ban even when they begin with
                    // it.
                    if (!lst_reservedkeys.Contains(key) && key.StartsWith(OrtElz.KEY_aishBeginsWith))
                    {
                        return _IslemSonucu.fnCiktiHata("Custom keys from the API can't start with " + OrtElz.KEY_aishBeginsWith);
                    }

                    // Birthday and end-date keys are allowed only on customers and must parse as
                    // yyyy-MM-dd dates.
                    if (key == OrtElz.KEY_Birthday || key == OrtElz.KEY_EndDate)
                    {
                        if (to.GetType() != typeof(Is3.Islemler.Kontragent))
                        {
                            return _IslemSonucu.fnCiktiHata("Only customer can have this key: " + key);
                        }

                        if (!_TemelObje_02_Id._fnTryParseDateFromArbitraryKeys(rstr).HasValue)
                        {
                            return _IslemSonucu.fnCiktiHata(key + " has to have a DATE value in yyyy-MM-dd format");
                        }
                    }

                    if (lst_prefinal.Any(birtane => birtane.Key == key))
                    {
                        return _IslemSonucu.fnCiktiHata("lstArbitraryProperties can't contain duplicates");
                    }

                    lst_prefinal.Add(new Ikili<string, string>(key, rstr));
                }
            }

            // Size limits apply to the collected list: at most 1000 entries and at most 300000
            // characters of serialized JSON.
            if (lst_prefinal.Count > 1000)
            {
                return _IslemSonucu.fnCiktiHata("Number of arbitrary properties can't be more than 1000");
            }

            if (HelperJson.JsonSerialize(lst_prefinal, false).Length > 300000)
            {
                return _IslemSonucu.fnCiktiHata("JSON serialized length of the arbitrary properties can't be larger than 300 thousand symbols");
            }

            // Replaces the whole list, so an empty or missing input clears the existing
            // properties.
            to.lst_arbitraryPros = lst_prefinal;

            return _IslemSonucu.verOlumluCevap();
        }

        /// <summary>
        /// Returns the HTTP form only when the id exists in the cache as TObject; otherwise it
        /// returns id_sluj if given, else OrtElz.CouchNoId.
        /// </summary>
        internal static string toHttpId<TObject>(string from_id, string id_sluj = null)
            where TObject : _TemelObje_02_Id
        {
            from_id = from_id.SafeString();

            if (Is3.Islemler.Kesh.Get.IsVar<TObject>(from_id))
            {
                return from_id.toHttpId();
            }

            if (id_sluj != null)
            {
                return id_sluj;
            }

            return OrtElz.CouchNoId;
        }

        /// <summary>
        /// The inverse of toHttpId: on success the tag holds the internal id. The failure message
        /// names the field, e.g. "product can't be empty or invalid".
        /// </summary>
        internal static _IslemSonucu fromHttpId<TObject>(string id, string field_name)
            where TObject : _TemelObje_02_Id
        {
            var newid = Is3.Islemler.Kesh.Get.fn_HttpId_to_Id(id.SafeString());

            if (OrtElz.isNoId(newid) || Is3.Islemler.Kesh.Get.IsYok<TObject>(newid))
            {
                return _IslemSonucu.fnCiktiHata(field_name + " can't be empty or invalid");
            }

            return _IslemSonucu.verOlumluCevap().fnSetTag(newid);
        }
    }
}
