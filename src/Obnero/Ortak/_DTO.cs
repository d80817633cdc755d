/*
 * Packs domain objects into an encrypted envelope for storage, and turns numbers into short
 * reversible strings. toDtoThenToJObject serializes the object to JSON, encrypts that JSON with a
 * key derived from the object's Id, stores a SHA-256 hash of the same JSON, and returns the
 * envelope as a JObject. SkuExtender objects skip the envelope. Helper_Hash builds a fresh Hashids
 * generator on each call and shifts numbers by a fixed offset before encoding and after decoding.
 * The job classes carry a reply collection and a result for each entry.
 */
using HashidsNet;
using Is3.Islemler;
using Is3.Tipler;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Concurrent;
using System.Threading.Tasks;

namespace Obnero.Ortak
{

    /// <summary>
    /// With opt-in serialization only the members marked JsonProperty below are written, so any new
    /// field needs the attribute as well.
    /// </summary>
    [Newtonsoft.Json.JsonObject(MemberSerialization.OptIn)]
    public class _DTO
    {
        [Newtonsoft.Json.JsonProperty]
        public string _id { get; set; }

        [Newtonsoft.Json.JsonProperty]
        public string _rev { get; set; }

        [Newtonsoft.Json.JsonProperty]
        public long type2020 { get; set; }

        [Newtonsoft.Json.JsonProperty]
        public byte[] load { get; set; }

        [Newtonsoft.Json.JsonProperty]
        public string loadHashSha256 { get; set; }


        /// <summary>
        /// Written to JSON under the key "$dokuman_tipi" instead of the property name.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("$dokuman_tipi")]
        public string x_legacy_dokuman_tipi { get; set; }



        public _DTO()
        {
            this._id = OrtElz.BOSH;
            this._rev = OrtElz.BOSH;
            this.type2020 = OrtElz.LongNoId;
            this.load = null;
            this.loadHashSha256 = OrtElz.BOSH;
            this.x_legacy_dokuman_tipi = TipCloud.x_toProhibitUnencrypted;
        }

        public static JObject toDtoThenToJObject<T>(T bunu, enDbIslemi islemTipi) where
            T : _TemelObje_02_Id
        {
            JObject ret = null;

            {
                // SkuExtender instances are deep-copied as plain JSON, with no encryption, hash or
                // type code.
                if (typeof(T) != typeof(Is3.Islemler.SkuExtender))
                {
                    _DTO dtm = new _DTO();

                    // The JSON is built once, so the encrypted payload and its hash describe
                    // exactly the same text.
                    string json = HelperJson.JsonSerialize(bunu, true);

                    dtm._id = bunu.Id;
                    dtm._rev = bunu.dokuman_rev;
                    // The type code comes from the entity info registered for T, not from the
                    // instance.
                    dtm.type2020 = BazDbInfo.verEntityInfo<T>().YeniCloudType;
                    dtm.load =
                        Helper_Crypt.AES_Encrypt(
                            Helper_Crypt.verKeyForDto(bunu.Id),
                            json);
                    dtm.loadHashSha256 = Uzantilar_String.fnSha256Hash(json);
                    dtm.x_legacy_dokuman_tipi = TipCloud.x_toProhibitUnencrypted;
                    ret = HelperJson.DerinKopyaToJObject(dtm);
                }
                else
                {
                    ret = HelperJson.DerinKopyaToJObject(bunu);
                }
            }


            // Only inserts drop the revision field. Other operations keep the _rev taken from the
            // object.
            if (islemTipi == enDbIslemi.Ekle)
            {
                ret.AyirField_rev(); //Silerek gönder
            }

            return ret;

        }
    }

    public class JobQueueEntry<T>
    {
        /// <summary>
        /// Each entry gets a new Guid when it is constructed, and the property is read-only.
        /// </summary>
        public Guid Id { get; } = Guid.NewGuid();
        public BlockingCollection<T> replyTo { get; set; } = new();
        public _IslemSonucu Result { get; set; }
        public JobQueueEntry() { }
    }

    public class JobRefreshCache : JobQueueEntry<JobRefreshCache>
    {
        public bool doShowBusyIndicator { get; set; }
        public Task<_IslemSonucu> MainJob { get; set; }
        public JobRefreshCache() : base() { }
    }

    public static class Helper_Hash
    {
        /// <summary>
        /// For example, 5 becomes 1100105 before encoding, and DecodeNumber subtracts 1100100 to
        /// return 5.
        /// </summary>
        public static string EncodeNumber(long number)
        {
            number = number + _min_number;
            var hashids = fnUretici();
            var hashed = hashids.EncodeLong(number);
            return hashed;
        }

        public static _IslemSonucu DecodeNumber(string number_hashed)
        {
            var ret = _IslemSonucu.verOlumluCevap();

            number_hashed = number_hashed.SafeString();
            if (number_hashed == OrtElz.BOSH)
            {
                return _IslemSonucu.fnCiktiHata("Unrecognized number_hashed");
            }

            var generator = fnUretici();
            // Decoding fails unless the string yields exactly one number for this salt and
            // alphabet. That failure and blank input return the same error result.
            if (generator.TryDecodeSingleLong(number_hashed,
                out long decoded))
            {
                decoded = decoded - _min_number;
                ret.fnSetTag(decoded);
            }
            else
            {
                return _IslemSonucu.fnCiktiHata("Unrecognized number_hashed");
            }

            return ret;

        }


        private static int _min_number = 1100100;

        //**************************************************************************************
        //******************************************* Priv *************************************
        //**************************************************************************************
        private static Hashids fnUretici()
        {
            // A minimum hash length of 0 means the encoded strings are not padded.
            return new Hashids("HASHIDS_SALT_PLACEHOLDER",
                0, "abcdefghijkmnpqrstvwxyz234567890", "cfhistuCFHISTU");
        }
    }

}
