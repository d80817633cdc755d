/*
 * Builds HTTP output for objects whose access is restricted, and turns a forbidden/allowed set
 * into plain lists of HTTP ids.
 */
using System.Collections.Generic;
using System.Linq;
using Is3;
using Is3.Islemler;
using Is3.Izinler;
using static Obnero.ExternalReporting.Utils;
using Obnero.Ortak;

namespace Obnero.toHTTPendpoint
{
    /// <summary>
    /// doNewFromThis returns this in place of the full HTTP object when the terminal forbids the
    /// object.
    /// </summary>
    public class _innerHttpForbidedObject : _innerHttpClass_00
    {
        public bool _isforbidden { get; set; } = true;

        /// <summary>
        /// Derives from _innerHttpClass_00, not _innerHttpClass, and copies only through
        /// doCopyFrom_Inner, so code, note and arbitrary properties are never included.
        /// doNewFromThis calls it by reflection with the run-time type.
        /// </summary>
        public static _innerHttpForbidedObject fnConstruct<T>(T bundan) where T : _TemelObje_02_Id
        {
            var yeni = new _innerHttpForbidedObject() { _isforbidden = true };

            yeni.doInitialize<T>();

            yeni.doCopyFrom_Inner(bundan);

            return yeni;
        }
    }

    public class _innerHttpForbidAllowPair
    {
        public bool isAllForbidded { get; set; }
        public List<string> lst_allowed { get; set; }
        public List<string> lst_forbidden { get; set; }

        /// <summary>
        /// Both lists start empty, so null input gives empty lists and isAllForbidded false rather
        /// than nulls.
        /// </summary>
        public _innerHttpForbidAllowPair()
        {
            isAllForbidded = false;

            lst_allowed = new List<string>();
            lst_forbidden = new List<string>();
        }

        public static _innerHttpForbidAllowPair fromThis(clYasakli_ve_Izinli<string> bundan)
        {
            var yeni = new _innerHttpForbidAllowPair();

            if (bundan != null)
            {
                yeni.isAllForbidded = bundan.IsHepsiYasak;

                // Each list is replaced only when its set has elements, and every id is converted
                // to its HTTP form.
                if (bundan.hs_izinli.isVarElemanBunda())
                {
                    yeni.lst_allowed = bundan.hs_izinli.Select(tek => tek.toHttpId()).ToList();
                }

                if (bundan.hs_yasakli.isVarElemanBunda())
                {
                    yeni.lst_forbidden = bundan.hs_yasakli.Select(tek => tek.toHttpId()).ToList();
                }
            }

            return yeni;
        }
    }
}
