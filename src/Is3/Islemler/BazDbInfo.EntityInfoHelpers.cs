/*
 * Builds Couch document ids, checks an entity's document type against the registered entity infos,
 * and stamps modification metadata (device, server time, database identity, terminal, document
 * type, schema version) onto entities. The overload that takes a Terminal runs the plain overload
 * first and then sets the terminal id, so the explicit terminal replaces any id taken from the
 * current session. The last helper gives objects with fixed service ids a localized name prefixed
 * with PROBEL.
 */
namespace Is3.Islemler
{
    using System.Collections.Generic;
    using System.Reflection;
    using System.Reflection.Metadata.Ecma335;
    using Dil; //klYazi
    using Obnero.Ortak;
    using static Obnero.Ortak.OrtElz;

    public static partial class BazDbInfo
    {
        public partial class EntityInfo
        {
            /// <summary>
            /// The id is passed through SafeString first; any id that isNoId flags becomes
            /// CouchNoId rather than being prefixed. Otherwise the result is the prefix plus the
            /// id, so prefix "p:" with id "5" gives "p:5".
            /// </summary>
            public static string verIdForCouch(EntityInfo nfo, string idBu)
            {
                idBu = idBu.SafeString();
                if (idBu.isNoId())
                    return CouchNoId;
                return nfo.slujIdPrefixOnEk + idBu;
            }


            public static Obnero.Ortak._IslemSonucu _fnKontrolEtIsVarDokumanTipi<T>(T bunu) where T : _TemelObje_02_Id
            {
                var s = bunu.dokuman_tipi.SafeString();
                // An empty type fails before the lookup is tried.
                if (s == BOSH)
                    return _IslemSonucu.fnCiktiHata(klYazi.bosOlmamali("$" + nameof(bunu.dokuman_tipi)));
                // A type with no registered EntityInfo is rejected as well.
                if (BazDbInfo.verEntityInfo(s) == null)
                    return _IslemSonucu.fnCiktiHata($"${nameof(bunu.dokuman_tipi)} {s}. {nameof(verEntityInfo)}(cloudType) is null");

                return _IslemSonucu.verOlumluCevap();
            }


            public static void _Atamalar_UytgemeInfo<T>(T objeBu, Terminal birTer) where T : _TemelObje_02_Id
            {
                _Atamalar_UytgemeInfo(objeBu);
                objeBu.uytgeme_terminal = birTer.Id;
            }


            public static void _Atamalar_UytgemeInfo<T>(T objeBu) where T : _TemelObje_02_Id
            {
                objeBu.uytgeme_device = OnZalsafenPlatform.fnGetDeviceName();
                objeBu.uytgeme_tarih = Kesh.LastServerTimeRead;
                objeBu.uytgeme_db_uniqueid = Kesh.nfoDbUniqueId.dbIdentity.SafeString();

                // Without a session the terminal field keeps its earlier value.
                if (sessionCur != null)
                    objeBu.uytgeme_terminal = terminalCur.Id;

                // The document type and schema version come from T's info and replace whatever the
                // object carried.
                var nfo = verEntityInfo<T>();
                objeBu.dokuman_tipi = nfo.CloudType;
                objeBu.schema_versiyonu = nfo.ExpectedJsonVersion;
            }


            public static void _Atamalar_SlujObjeAdi<T>(T objeBu) where T : _TemelObje_02_Id
            {
                if (objeBu != null)
                {
                    // Each branch casts through object, so the object holding a fixed id must be
                    // of the matching concrete type.
                    if (objeBu.Id == IdSluj.Defter)
                        ((Hesap)(object)objeBu).Adi = PROBEL + Dil.klYazi.ToYazi(enYazilar.serviceObjectTitle_book);
                    else
                    if (objeBu.Id == IdSluj.Depo)
                        ((Depo)(object)objeBu).Adi = PROBEL + Dil.klYazi.ToYazi(enYazilar.serviceObjectTitle_warehouse);
                    else
                    if (objeBu.Id == IdSluj.Olcu)
                        ((Olcu_Birimi)(object)objeBu).Adi = PROBEL + Dil.klYazi.ToYazi(enYazilar.serviceObjectTitle_measureUnit);
                    else
                    if (objeBu.Id == IdSluj.UmumyPrinter)
                        ((UmumyPrinter)(object)objeBu).Name = PROBEL + Dil.klYazi.ToYazi(enYazilar.serviceObjectTitle_printer);
                }
            }
        }


        public partial class descParcaProgramin
        {
            static Dictionary<enAppPart, PropertyInfo> dic_attrib_izinler;
            static Dictionary<enAppPart, descParcaProgramin> _dic;
        }
    }
}
