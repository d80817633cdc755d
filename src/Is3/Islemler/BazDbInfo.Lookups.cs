using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;
using Obnero.Ortak;
using Is3.Tipler;

namespace Is3.Islemler
{
    /// <summary>
    /// The registry itself: record types by CLR type and by cloud type, and the search
    /// descriptions by neAraniyor. Both are filled on first use by the _Initialize methods of
    /// BazDbInfo.cs and BazDbInfo.SearchDescriptions.cs.
    /// </summary>
    public static partial class BazDbInfo
    {
        static Dictionary<Type, EntityInfo> _dicTableIsimleri;
        public static Dictionary<neAraniyor, neAraniyorDesc> _dicNeAraniyor;

        static Dictionary<Type, EntityInfo> dicEntity
        {
            get { EntityInfo._Initialize(); return _dicTableIsimleri; }
        }

        public static EntityInfo verEntityInfo<T>() => verEntityInfo(typeof(T));

        public static EntityInfo verEntityInfo(Type tip) => dicEntity[tip];

        public static EntityInfo tryVerEntityInfo(Type tip)
        {
            if (tip == null) return null;
            return dicEntity.TryGetValue(tip, out var nfo) ? nfo : null;
        }

        /// <summary>
        /// The record type whose old or new cloud type is this text; null when none is.
        /// </summary>
        public static EntityInfo verEntityInfo(string cloudType)
        {
            return dicEntity.Values.FirstOrDefault(bir => bir.CloudType == cloudType || bir.YeniCloudType.ToString() == cloudType);
        }

        /// <summary>
        /// The record type with this numeric (2020) cloud type; null when none has it.
        /// </summary>
        public static EntityInfo verEntityInfo(long yeniCloudType) => dicEntity.Values.FirstOrDefault(bir => bir.YeniCloudType == yeniCloudType);

        public static neAraniyorDesc verDescNeAraniyor(neAraniyor arananShey)
        {
            neAraniyorDesc._Initialize();
            return _dicNeAraniyor[arananShey];
        }

        public static neAraniyorDesc tryVerDescNeAraniyor(neAraniyor arananShey)
        {
            neAraniyorDesc._Initialize();
            return _dicNeAraniyor.TryGetValue(arananShey, out var desc) ? desc : null;
        }

        /// <summary>
        /// Cloud types of the records kept in the runtime cache.
        /// </summary>
        public static List<string> lstCachedTypes => dicEntity.Values.Where(bir => bir.IsRuntimeCachedType).Select(bir => bir.CloudType).ToList();

        public static List<Type> lstKeshdekiTipler => dicEntity.Values.Where(bir => bir.IsRuntimeCachedType).Select(bir => bir.RealType).ToList();

        /// <summary>
        /// Record types that have a reserved service record.
        /// </summary>
        public static List<EntityInfo> lst_sluj_objeler => dicEntity.Values.Where(bir => bir.objSluj_Id != null).ToList();

        /// <summary>
        /// Record types whose writes also write an event record.
        /// </summary>
        public static List<EntityInfo> lstRaiseWakaYapanTipler => dicEntity.Values.Where(bir => bir.hasWakaCounterpart).ToList();

        /// <summary>
        /// Object type names of the local HTTP endpoint, by record type.
        /// </summary>
        public static Dictionary<Type, string> dic_http_object_types { get; } = new Dictionary<Type, string>
        {
            { typeof(Olcu_Birimi), "unit" },
            { typeof(Hesap), "book" },
            { typeof(Depo), "warehouse" },
            { typeof(Walyuta), "currency" },
            { typeof(SkuExtender), "sku_extender" },
            { typeof(Urun), "sku" },
            { typeof(Kontragent), "customer" },
            { typeof(Fatura), "invoice" },
            { typeof(KassaHerekedi), "cashtransaction" },
            { typeof(y_Zarf), "transaction" },
            { typeof(Kurs_Walyuta), "currency_rate" },
            { typeof(Edara), "department" },
            { typeof(Terminal), "terminal" },
            { typeof(AyarUmum), "settings" },
        };

        public static Dictionary<string, Type> dic_http_object_types_reversed => dic_http_object_types.ToDictionary(bir => bir.Value, bir => bir.Key);

        /// <summary>
        /// The HTTP form of each record type that has one.
        /// </summary>
        public static Dictionary<Type, Type> dic_http_type_correlations { get; } = new Dictionary<Type, Type>
        {
            { typeof(Olcu_Birimi), typeof(Obnero.toHTTPendpoint.httpOlcu) },
            { typeof(Hesap), typeof(Obnero.toHTTPendpoint.httpDefter) },
            { typeof(Depo), typeof(Obnero.toHTTPendpoint.httpAmbar) },
            { typeof(Walyuta), typeof(Obnero.toHTTPendpoint.httpWalyuta) },
            { typeof(Kurs_Walyuta), typeof(Obnero.toHTTPendpoint.httpKursWalyuta) },
            { typeof(SkuExtender), typeof(Obnero.toHTTPendpoint.httpSkuExtender) },
            { typeof(Urun), typeof(Obnero.toHTTPendpoint.httpUrun) },
            { typeof(Kontragent), typeof(Obnero.toHTTPendpoint.httpKAgent) },
            { typeof(Edara), typeof(Obnero.toHTTPendpoint.httpEdara) },
            { typeof(Terminal), typeof(Obnero.toHTTPendpoint.httpTerminal) },
            { typeof(AyarUmum), typeof(Obnero.toHTTPendpoint.httpAyarGenel) },
        };

        public static string Id_For_SwerkaGulp(string idMust) => "swerka_gulp_" + idMust.SafeString();

        public static string Id_KAgent_From_SwerkaGulp(string idGulp)
        {
            idGulp = idGulp.SafeString();
            return idGulp.StartsWith("swerka_gulp_") ? idGulp.Substring("swerka_gulp_".Length) : idGulp;
        }

        public static string Id_For_KursWalyuta(string idWalyutaFrom, string idWalyutaTo) => "kurs_walyuta_" + idWalyutaFrom.SafeString() + "_" + idWalyutaTo.SafeString();

        /// <summary>
        /// The properties of a type that carry _attrib_ObjeParcasi, with their attribute.
        /// </summary>
        public static List<Ikili<PropertyInfo, _attrib_ObjeParcasi>> fnVerObjeninParcalarini(Type tipObjenin)
        {
            return tipObjenin.GetProperties()
                .Select(bir => new Ikili<PropertyInfo, _attrib_ObjeParcasi>(bir, bir.GetCustomAttribute<_attrib_ObjeParcasi>(true)))
                .Where(bir => bir.Value != null)
                .ToList();
        }

        public static PreDML_ControlObject<T> verPreDmlControlObject<T>() where T : _TemelObje_02_Id
        {
            return verEntityInfo<T>().preDml as PreDML_ControlObject<T>;
        }

        /// <summary>
        /// Runs the type's processing step, then its uniqueness and validity checks.
        /// </summary>
        public static _IslemSonucu fnPreDmlCheck<T>(T buObjeyi, enDbIslemi islemTipi) where T : _TemelObje_02_Id
        {
            var ctrl = verPreDmlControlObject<T>();
            if (ctrl == null) return _IslemSonucu.verOlumluCevap();

            ctrl.Pre_Dml_01_Process?.Invoke(islemTipi, buObjeyi);

            var netije = ctrl._fnKontrolEtUniqueConflicts(islemTipi, buObjeyi);
            if (netije.IsFailure) return netije;

            return ctrl.Pre_Dml_02_Check?.Invoke(islemTipi, buObjeyi) ?? _IslemSonucu.verOlumluCevap();
        }

        public static string fnFriendlyWakaOlayTipi(long olayTipi)
        {
            return Enum.IsDefined(typeof(enWakaTipi), olayTipi) ? ((enWakaTipi)olayTipi).ToString() : olayTipi.ToString();
        }

        public static string fnFriendlyWakaOlayTipi(string olayTipi) => long.TryParse(olayTipi, out long tip) ? fnFriendlyWakaOlayTipi(tip) : olayTipi.SafeString();

        public static string fnFriendlyNameFromCloudType(string cloudType, bool doEmptyIfUnknown)
        {
            var nfo = verEntityInfo(cloudType);
            if (nfo == null) return doEmptyIfUnknown ? OrtElz.BOSH : cloudType.SafeString();
            return nfo.FriendlyTypeName;
        }

        static neAraniyorDesc _dicNeAraniyorByType(Type tip)
        {
            neAraniyorDesc._Initialize();
            return _dicNeAraniyor.Values.FirstOrDefault(bir => bir.NetijeTipAramanin == tip);
        }

        public partial class EntityInfo
        {
            public Type RealType { get; private set; }
            public string CloudType { get; private set; }
            public long YeniCloudType { get; private set; }
            public long ExpectedJsonVersion { get; private set; }

            public bool IsRuntimeCachedType { get; private set; }
            /// <summary>
            /// A lock record (global or per customer).
            /// </summary>
            public bool Is_Swerka => RealType == typeof(Swerka_Gulp);
            /// <summary>
            /// What an event of this type can be searched as.
            /// </summary>
            public List<neAraniyor> lstWakaNelerAranabilir { get; private set; } = new List<neAraniyor>();

            public bool IsAutoId { get; set; } = true;
            public bool hasWakaCounterpart { get; set; } = true;
            public bool doUse2020EncryptedFormat { get; set; }
            public bool IsAtansinUytgemeInfo_EKD { get; set; } = true;

            /// <summary>
            /// Text put before the ids of this type; the cloud type when not set.
            /// </summary>
            public string prefixForId { get; set; }
            public string slujIdPrefixOnEk => (prefixForId ?? CloudType) + "_";

            public string objSluj_Id { get; set; }
            public Func<string> objSluj_Name { get; set; } = () => OrtElz.BOSH;
            public bool objSluj_IsEssential { get; set; }

            /// <summary>
            /// Brings a stored record of an older schema version up to date, in place.
            /// </summary>
            public Action<JObject, long> fnUpgradeObjectSchema { get; set; }

            internal object preDml;

            /// <summary>
            /// The type's display name, from its search description.
            /// </summary>
            public string FriendlyTypeName => _dicNeAraniyorByType(RealType)?.FriendlyTypeName() ?? RealType.Name;

            public bool Is_Zarf => RealType == typeof(y_Zarf);
            public bool Is_Waka => RealType == typeof(Waka);
            public bool Is_Garalama => RealType == typeof(GaralamaFaktura);
            public bool Is_BuyrukUrunHazirla => RealType == typeof(BuyrukUrunuHazirla);

            static EntityInfo _GlobalOlustur<T>(string cloudType, long expectedJsonVersion)
            {
                var nfo = new EntityInfo
                {
                    RealType = typeof(T),
                    CloudType = cloudType,
                    ExpectedJsonVersion = expectedJsonVersion
                };
                _dicTableIsimleri[typeof(T)] = nfo;
                return nfo;
            }

            public EntityInfo fnRuntimeCachedType()
            {
                IsRuntimeCachedType = true;
                return this;
            }

            public EntityInfo fnWakaArama(params neAraniyor[] arananlar)
            {
                lstWakaNelerAranabilir = arananlar.ToList();
                return this;
            }

            public EntityInfo fnYeniCloudType(long yeniCloudType)
            {
                YeniCloudType = yeniCloudType;
                return this;
            }

            public PreDML_ControlObject<T> OlusturPreDmlObjesini<T>() where T : _TemelObje_02_Id
            {
                var ctrl = new PreDML_ControlObject<T> { Babasi = this };
                preDml = ctrl;
                return ctrl;
            }
        }
    }
}
