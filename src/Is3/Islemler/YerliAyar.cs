/*
 * Keeps the app's local settings in one SQLite file: saved connection entries for CouchDB or
 * SQLite-server databases, stored window dimensions per key, a settings row and auto-update
 * download rows. verBag opens that file and makes sure each table exists, and every reader or
 * writer here gets its own connection through it. Connection entries flow through normalBag:
 * fnVerifyBilgileri encrypts the typed credentials and checks the name, set_single inserts or
 * updates by UniqueSlujId, and get_all reads and orders the entries. lstBaglarNormal caches
 * get_all's result until it is reset, and fnVerUnifiedBagi turns one entry into a live client.
 * Settings change by read-modify-write through AyarlarBaska.
 */
using Obnero.Ortak;
using MyCouch;
using MyCouch.Requests;
using Newtonsoft.Json;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ortak = Obnero.Ortak;
namespace Is3.Islemler
{
    public static class YerliAyar
    {
        /// <summary>
        /// Cache behind lstBaglarNormal; null means the next read goes to the database.
        /// </summary>
        static List<kayitli_CouchBag> _lstBaglarNormal;
        public static List<kayitli_CouchBag> lstBaglarNormal
        {
            // Loads lazily on the first read and then returns the same list object until the
            // setter clears it, so rows saved later through set_single or delete_single show up
            // only after a reset.
            get
            {
                if (_lstBaglarNormal == null)
                {
                    _lstBaglarNormal = normalBag.get_all();
                }

                return _lstBaglarNormal;
            }
            // The assigned value is never stored: any assignment, even null, drops the cache and
            // reads it again at once through the getter, which calls get_all.
            set
            {
                _lstBaglarNormal = null;
                _ = lstBaglarNormal;
            }
        }
        /// <summary>
        /// Runs three checks in order and returns the first failure. A name that is BOSH after
        /// SafeString fails as empty. Otherwise the first character must be in ascii_letters_lower
        /// and every character must be in kuralDbAdi_icerebilir. The empty check comes first, so
        /// First() is reached only after it has passed.
        /// </summary>
        public static Ortak._IslemSonucu isValidDbAdi(string db_adi)
        {
            db_adi = db_adi.SafeString();
            if (db_adi == OrtElz.BOSH)
            {
                return _IslemSonucu.fnCiktiHata(Dil.klYazi.bosOlmamali(enYazilar.generic_databaseName));
            }
            // A name whose characters are all permitted still fails when its first character is
            // missing from the lower-letter set.
            if (OrtElz.Alphabets.ascii_letters_lower.Contains(db_adi.First()) == false || db_adi.ToArray().Any(tekChar =>
            OrtElz.Baska.kuralDbAdi_icerebilir.Contains(tekChar) == false))
            {
                return _IslemSonucu.fnCiktiHata(Dil.klYazi.Anx_NL(enYazilar.generic_databaseName) + Dil.klYazi.ToYazi(enYazilar.couchdb_databaseNamingRulesAreThese));
            }

            return _IslemSonucu.verOlumluCevap();
        }

        /// <summary>
        /// Each call opens a new connection to the settings file, and the caller owns and disposes
        /// it. sqlite-net's CreateTable creates a table that is missing and adds columns newly
        /// mapped on the class, so older files gain new fields on the next open.
        /// </summary>
        public static SQLiteConnection verBag()
        {
            SQLiteConnection bag = new SQLiteConnection(System.IO.Path.Combine(OrtElz.YolDataStorage, OrtElz.Baska.dbAdi_ayarYerli));
            bag.CreateTable<kayitli_CouchBag>();
            bag.CreateTable<kayitli_sizesWndArama>();
            bag.CreateTable<kayitli_sizesHyperlinkTiklandi>();
            bag.CreateTable<kayitli_baskaAyars>();
            bag.CreateTable<kayitli_AutoUpdateDownloadParcalari>();
            return bag;
        }
        /// <summary>
        /// Reads every row of T's table into memory through a fresh connection.
        /// </summary>
        public static List<T> _fnReadAll<T>() where T : class, new()
        {
            SQLiteConnection bagData = verBag();

            return bagData.Table<T>().ToList();
        }
        public static class normalBag
        {
            /// <summary>
            /// Changes buModel in place and returns whether its database name is valid. The
            /// encrypted fields are filled before validation, so the model is already changed even
            /// when the result is a failure.
            /// </summary>
            public static _IslemSonucu fnVerifyBilgileri(kayitli_CouchBag buModel)
            {
                // A freshly built entry, used only as the source of constructor-default encrypted
                // values when nothing was typed.
                kayitli_CouchBag once = new kayitli_CouchBag();

                // Only the database name, host and plain user pass through SafeString here; the
                // password is kept as typed.
                buModel.DbName = buModel.DbName.SafeString();//REQ//DON'T trim password!
                buModel.HostComputer = buModel.HostComputer.SafeString();

                buModel.sluj_Password = buModel.sluj_Password ?? OrtElz.BOSH;
                buModel.sluj_User = buModel.sluj_User.SafeString();

                // A typed value replaces the stored encrypted one. An empty value puts back the
                // constructor default rather than keeping what buModel held.
                if (buModel.sluj_Password != OrtElz.BOSH)
                {
                    buModel.Encrypted_Password = Helper_Crypt.EncryptString(buModel.sluj_Password);
                }
                else
                {
                    buModel.Encrypted_Password = once.Encrypted_Password;
                }


                if (buModel.sluj_User != OrtElz.BOSH)
                {
                    buModel.Encrypted_User = Helper_Crypt.EncryptString(buModel.sluj_User);
                }
                else
                {
                    buModel.Encrypted_User = once.Encrypted_User;
                }

                if (buModel.DbName == OrtElz.BOSH)
                {
                    return _IslemSonucu.fnCiktiHata(Dil.klYazi.bosOlmamali(enYazilar.generic_databaseName));
                }

                return YerliAyar.isValidDbAdi(buModel.DbName);
            }

            /// <summary>
            /// Asks the user to confirm, then deletes. afterDelete runs only when the confirmation
            /// was yes and the delete result needs no halt; a null callback is skipped.
            /// </summary>
            public static async Task delete_single(kayitli_CouchBag buBag, Action afterDelete)
            {
                if ((await OrtElz.OnZalsafenPlatform.MsgBox_WasYesClicked(Dil.klYazi.ToYazi(enYazilar.connectionStringEditor_ui_qst_deleteThisConnectionString), null)) == false) return;

                // isHaltProcessingNeeded(true) decides from the synchronous result whether to
                // stop, and afterDelete is skipped when it returns true.
                if ((await delete_single(buBag).isHaltProcessingNeeded(true)) == false)
                {
                    if (afterDelete != default) afterDelete();
                }

            }
            /// <summary>
            /// Removes the local database tied to the entry first and deletes the stored row only
            /// when that succeeds, so a failed local delete leaves the entry in place. Any
            /// exception becomes a failure result carrying its message.
            /// </summary>
            public static _IslemSonucu delete_single(kayitli_CouchBag bunu)
            {
                try
                {
                    Ortak._IslemSonucu bilgiDbSilindi = YerliDb.Misc.deleteTheLocalDatabase(bunu.DbFingerPrint);

                    if (bilgiDbSilindi.IsFailure)
                    {
                        return bilgiDbSilindi;
                    }

                    using (SQLiteConnection bag = verBag())
                    {
                        // sqlite-net deletes by primary key, so the row with this UniqueSlujId is
                        // removed.
                        bag.Delete(bunu);
                    }
                }
                catch (Exception exc)
                {
                    return _IslemSonucu.fnCiktiHata(Dil.klYazi.Anx_CLN(enYazilar.connectionStringEditor_ui_failedToDeleteTheConnectionString) + exc.Message);
                }

                return _IslemSonucu.verOlumluCevap();
            }
            /// <summary>
            /// Saves one connection entry after normalizing and checking its name. In draft mode a
            /// SQLite-server entry is refused before any database access. An entry is new when no
            /// stored row has its UniqueSlujId; new entries are inserted and existing ones updated.
            /// </summary>
            public static Ortak._IslemSonucu set_single(kayitli_CouchBag bunu)
            {
                bunu.DbName = bunu.DbName.SafeString();

                _IslemSonucu iss = YerliAyar.isValidDbAdi(bunu.DbName);

                if (iss.IsFailure)
                {
                    return iss;
                }

                if (OrtElz.IsAppMode_Draft && bunu.sluj_isSqliteServer)
                {
                    return _IslemSonucu.fnCiktiHata(enYazilar.tekBag_garalamaVersiyadaSqliteServerBolmalyDal);
                }

                try
                {
                    using (SQLiteConnection bag = verBag())
                    {
                        // The primary key decides between insert and update, so a copy of an entry
                        // with a new GUID is saved as a second row.
                        var varOlanBagEkiMi = bag.Table<kayitli_CouchBag>().
                                FirstOrDefault(bir => bir.UniqueSlujId == bunu.UniqueSlujId);

                        // The duplicate check applies only to new SQLite-server entries. The rows
                        // are filtered by DbName in SQL and then by sluj_isSqliteServer in memory,
                        // because that property has no column. An existing entry being updated
                        // skips this check.
                        if (varOlanBagEkiMi == null && bunu.sluj_isSqliteServer)
                        {
                            //Bir sqlite database'e iki kere bağlanamazsın
                            var varMiAyniBag = bag.Table<kayitli_CouchBag>().Where(bir => bir.DbName == bunu.DbName).
                                ToList().FirstOrDefault(varOlan => varOlan.sluj_isSqliteServer && varOlan.DbName == bunu.DbName);

                            if (varMiAyniBag != default)
                            {
                                return _IslemSonucu.fnCiktiHata(enYazilar.connectionStringEditor_ui_twoDatabasesCanNotHaveSimilarNames);
                            }
                        }

                        // Example: saving a new entry named "shop" with no host fails if a stored
                        // entry with no host is already named "shop". A CouchDB entry named "shop"
                        // does not block it.
                        if (varOlanBagEkiMi == null)
                        {
                            bag.Insert(bunu);
                        }
                        else
                        {
                            bag.Update(bunu);
                        }
                    }

                }
                catch (Exception exc)
                {
                    return _IslemSonucu.fnCiktiHata(Dil.klYazi.Anx_CLN(enYazilar.connectionStringEditor_ui_failedToSaveTheConnectionString) + exc.Message);
                }

                return _IslemSonucu.verOlumluCevap();
            }
            /// <summary>
            /// Returns every stored entry, ordered for display. When the table is empty, one
            /// unsaved default entry is returned so callers always get at least one item.
            /// </summary>
            public static List<kayitli_CouchBag> get_all()
            {
                List<kayitli_CouchBag> da = YerliAyar._fnReadAll<kayitli_CouchBag>();
                // The default entry is only added to the list, not inserted, so it reaches the
                // file only if it is later saved.
                if (da.isYokElemanBunda())
                {
                    da.Add(new kayitli_CouchBag());
                }

                {
                    // Entries with a positive customerOrder keep their numbers. Entries with null,
                    // zero or negative values are placed after them.
                    List<kayitli_CouchBag> daOrdered = da.Where(bir => bir.customerOrder != default && bir.customerOrder > 0).OrderBy(bir => bir.customerOrder).ToList();
                    List<kayitli_CouchBag> daUnOrdered = da.Where(bir => bir.customerOrder == default || bir.customerOrder <= 0).ToList();

                    // Numbering for unordered entries starts after the highest existing order, or
                    // at 1 when none has an order, since Count is then 0.
                    long siradakiBas = daOrdered.Count + 1;
                    if (daOrdered.isVarElemanBunda())
                    {
                        siradakiBas = daOrdered.Max(bir => bir.customerOrder).Value + 1;
                    }

                    // Example: stored orders 3, 7, null, 0 become 3, 7, 8, 9, with the last two
                    // numbered in read order. These numbers change only the returned objects and
                    // are not written back.
                    foreach (kayitli_CouchBag _e in daUnOrdered)
                    {
                        _e.customerOrder = siradakiBas;
                        siradakiBas++;
                        daOrdered.Add(_e);
                    }


                    // Entries sharing one customerOrder are sorted by DbName.
                    return daOrdered.OrderBy(bir => bir.customerOrder).ThenBy(bir => bir.DbName).ToList();
                }
            }
        }

        /// <summary>
        /// Runtime pairing of a stored entry with its client. Which server kind it is depends only
        /// on whether ses is set, not on the entry's host.
        /// </summary>
        public class UnifiedBag
        {
            public MyCouchClient ses { get; set; }
            public kayitli_CouchBag bagBu { get; set; }

            public bool isNormalCouchServer
            {
                get
                {
                    return ses != default;
                }
            }
            public bool isSqliteServer
            {
                get
                {
                    return ses == default;
                }
            }
            public string dbSqliteServerName { get; set; } = OrtElz.BOSH;
        }

        /// <summary>
        /// Only members with Column attributes are stored and only those with JsonProperty are
        /// serialized, so the sluj_ properties and the computed flags stay in memory only.
        /// </summary>
        [Table("BAGLAR", OnlyAttributedFields = true)]
        [JsonObject(MemberSerialization.OptIn)]
        public class kayitli_CouchBag : _TemelObje
        {
            /// <summary>
            /// Set to a new GUID in the constructor, so each new instance is its own row until it
            /// is saved over an existing one.
            /// </summary>
            [PrimaryKey]
            [JsonProperty]
            public string UniqueSlujId { get; set; }
            [Column()]
            [JsonProperty]
            public string DbFingerPrint { get; set; }

            #region HostComputer
            string _HostComputer;
            [Column("adres")]
            [JsonProperty("adres")]
            public string HostComputer
            {
                get { return _HostComputer; }
                set { _HostComputer = value; OnPropertyChanged("HostComputer"); }
            }
            #endregion

            #region DbName
            string _DbName;
            [Column("baza")]
            [JsonProperty("baza")]
            public string DbName
            {
                get { return _DbName; }
                set
                {
                    _DbName = value;
                    OnPropertyChanged("DbName");
                }
            }
            #endregion

            #region UserName
            string _User_Encrypted;
            [Column("ulanyjy_user")]
            [JsonProperty("ulanyjy_user")]
            public string Encrypted_User
            {
                get { return _User_Encrypted; }
                set { _User_Encrypted = value; OnPropertyChanged("Encrypted_User"); }
            }
            #endregion

            #region Password
            string _Password_Encrypted;

            [Column("parol_password")]
            [JsonProperty("parol_password")]
            public string Encrypted_Password
            {
                get { return _Password_Encrypted; }
                set { _Password_Encrypted = value; OnPropertyChanged("Encrypted_Password"); }
            }
            #endregion


            [Column("ayargyzyklywakalar")]
            [JsonProperty]
            public string ayarGyzyklyWakalar { get { return _ayarGyzyklyWakalar; } set { _ayarGyzyklyWakalar = value; OnPropertyChanged("ayarGyzyklyWakalar"); } }
            string _ayarGyzyklyWakalar;

            [Column]
            [JsonProperty]
            public long? customerOrder { get; set; }

            /// <summary>
            /// Defaults: a new GUID and host server_localhost. On a mobile app the host is BOSH in
            /// full mode and server_merkez otherwise. customerOrder starts at 0, so a new entry
            /// falls among get_all's unordered items until it gets a positive number.
            /// </summary>
            public kayitli_CouchBag()
            {
                UniqueSlujId = Guid.NewGuid().ToString();
                DbFingerPrint = OrtElz.BOSH;
                ayarGyzyklyWakalar = Obnero.Ortak.OrtElz.BOSH;

                HostComputer = OrtElz.Baska.server_localhost;
                customerOrder = 0;


                if (OrtElz.isMobileApp)
                {
                    if (OrtElz.IsAppMode_Full)
                    {
                        HostComputer = OrtElz.BOSH;
                    }
                    else
                    {
                        HostComputer = OrtElz.Baska.server_merkez;
                    }
                }

                DbName = OrtElz.Baska.dbAdi_default;
                Encrypted_User = "ENCRYPTED_DEFAULT_USER_PLACEHOLDER";
                Encrypted_Password = "ENCRYPTED_DEFAULT_PASSWORD_PLACEHOLDER";
                sluj_User = OrtElz.BOSH;
                sluj_Password = OrtElz.BOSH;
            }

            /// <summary>
            /// Plain user as typed in the UI. It has no column, so it is lost on save unless
            /// fnVerifyBilgileri has copied it into Encrypted_User.
            /// </summary>
            string _sluj_user;
            public string sluj_User
            {
                get
                {
                    return _sluj_user;
                }
                set
                {
                    _sluj_user = value;
                    OnPropertyChanged("sluj_User");
                }
            }


            string _sluj_password;
            public string sluj_Password
            {
                get
                {
                    return _sluj_password;
                }
                set
                {
                    _sluj_password = value;
                    OnPropertyChanged("sluj_Password");
                }
            }


            /// <summary>
            /// Both flags come only from HostComputer, through isBosh(true) and notBosh.
            /// </summary>
            public bool sluj_isSqliteServer
            {
                get
                {
                    return HostComputer.isBosh(true);
                }
            }
            public bool sluj_isNormalCouchServer
            {
                get
                {
                    return HostComputer.notBosh();
                }
            }

            /// <summary>
            /// Builds a UnifiedBag that carries this entry and its DbName. A client is created only
            /// for a CouchDB entry; otherwise ses stays null, which is what makes the result report
            /// a SQLite server.
            /// </summary>
            public UnifiedBag fnVerUnifiedBagi()
            {
                UnifiedBag busBag = new UnifiedBag { bagBu = this, dbSqliteServerName = this.DbName };
                if (this.sluj_isNormalCouchServer)
                {
                    // Helper_Couch.verKliyent builds the client from this entry and 60000L.
                    busBag.ses = Helper_Couch.verKliyent(this, 60000L);
                }
                return busBag;
            }
        }
        /// <summary>
        /// Reads and writes stored window dimensions, one row per key. The getters return an
        /// unsaved default row when none exists, so callers can change it and pass it to the
        /// matching setter.
        /// </summary>
        public static class Razmer
        {
            /// <summary>
            /// Returns null for a blank key. A key with no stored row gets a new row with zero
            /// sizes that is not yet saved.
            /// </summary>
            public static YerliAyar.kayitli_sizesHyperlinkTiklandi getRazmer_HyperlinkTiklandi(string neyinPreviewi)
            {
                if (neyinPreviewi.SafeString() == OrtElz.BOSH)
                {
                    return null;
                }

                var razmer = verBag().Table<kayitli_sizesHyperlinkTiklandi>()
                    .Where(bir => bir.neyinPreviewi == neyinPreviewi)
                    .FirstOrDefault();

                if (razmer == null)
                {
                    razmer = new kayitli_sizesHyperlinkTiklandi { neyinPreviewi = neyinPreviewi.SafeString() };
                }

                return razmer;
            }

            /// <summary>
            /// The enum value cast to long is the primary key, and a zero value returns null.
            /// </summary>
            public static YerliAyar.kayitli_sizesWndArama getRazmer_AramaWnd(neAraniyor arananShey)
            {
                if (arananShey == 0L)
                {
                    return null;
                }

                var razmer = verBag().Table<kayitli_sizesWndArama>()
                    .Where(bir => bir.ArananShey == ((long)arananShey))
                    .FirstOrDefault();

                if (razmer == null)
                {
                    razmer = new kayitli_sizesWndArama { ArananShey = ((long)arananShey) };
                }

                return razmer;
            }
            /// <summary>
            /// A zero key is ignored. The key is written into buRazmer before saving, so it
            /// overrides whatever the object held.
            /// </summary>
            public static void setRazmer_AramaWnd(neAraniyor arananShey, kayitli_sizesWndArama buRazmer)
            {
                if (arananShey == 0L)
                {
                    return;
                }

                buRazmer.ArananShey = ((long)arananShey);

                using (SQLiteConnection bag = verBag())
                {
                    try
                    {
                        // InsertOrReplace keeps one row per primary key. A failure is passed to
                        // HataBelirsiz.fnMesajEkle and not rethrown, so callers get no sign of it.
                        bag.InsertOrReplace(buRazmer);
                    }
                    catch (Exception exc)
                    {
                        HataBelirsiz.fnMesajEkle(exc);
                    }
                }

            }

            /// <summary>
            /// Same flow as setRazmer_AramaWnd, keyed by the SafeString form of the text.
            /// </summary>
            public static void setRazmer_HyperlinkTiklandi(string neyinPreviewi, kayitli_sizesHyperlinkTiklandi buRazmer)
            {
                if (neyinPreviewi.SafeString() == OrtElz.BOSH)
                {
                    return;
                }

                buRazmer.neyinPreviewi = neyinPreviewi.SafeString();
                using (SQLiteConnection bag = verBag())
                {
                    try
                    {
                        bag.InsertOrReplace(buRazmer);
                    }
                    catch (Exception exc)
                    {
                        HataBelirsiz.fnMesajEkle(exc);
                    }
                }
            }


        }
        /// <summary>
        /// Each row gets its own auto-incremented Id. This file only creates the table and reads or
        /// writes no rows.
        /// </summary>
        [Table("AutoUpdateDownloadParcalari", OnlyAttributedFields = true)]
        [JsonObject(MemberSerialization.OptIn)]
        public class kayitli_AutoUpdateDownloadParcalari
        {
            [PrimaryKey, AutoIncrement]
            [JsonProperty]
            public int Id { get; set; }

            [Column]
            [JsonProperty]
            public string source_url { get; set; } = OrtElz.BOSH;

            [Column]
            [JsonProperty]
            public int version_major { get; set; } = 0;


            [Column]
            [JsonProperty]
            public byte[] parcaninKendisi { get; set; } = null;
        }
        /// <summary>
        /// Settings stored as a single row and read as the first row. The display flags are
        /// nullable so that columns added later read as null on existing rows and fnResetDegerleri
        /// can fill in their defaults.
        /// </summary>
        [Table("ayar_baska", OnlyAttributedFields = true)]
        public class kayitli_baskaAyars
        {
            /// <summary>
            /// Starts as LongNoId, which set_AyarBaska reads as not yet saved. After sqlite-net
            /// inserts the row it fills the auto-incremented value in, so later saves become
            /// updates.
            /// </summary>
            [PrimaryKey, AutoIncrement]
            public long Id { get; set; }

            [Column]
            public decimal sqlite_busy_timeout { get; set; }

            [Column]
            public int couchdb_read_batch_size { get; set; }

            [Column]
            public bool? isVisible_FatCircularButtons_EKD_Ekle { get; set; }

            [Column]
            public bool? isVisible_FatCircularButtons_RenkBuyrugun { get; set; }

            [Column]
            public bool? isVisible_FatCircularButtons_PrintCount { get; set; }

            [Column]
            public bool? isVisible_FatCircularButtons_Bekleyen_Upload { get; set; }

            [Column]
            public bool? isVisible_FatJemlapCapEtFatlary { get; set; }

            [Column]
            public bool? isVisible_FatCircularButtons_Bekleyen_Download { get; set; }

            [Column]
            public bool? isVisible_FatCircularButtons_Garalama_Upload { get; set; }

            [Column]
            public bool? isVisible_FatCircularButtons_Garalama_Download { get; set; }

            [Column]
            public bool? isVisible_FatCircularButtons_CokKullanilanUrunler { get; set; }
            [Column]
            public bool? isVisible_FatCircularButtons_Diff { get; set; }

            [Column]
            public bool? isVisible_FatCircularButtons_VarOlanUrunlerdeSearch { get; set; }

            [Column]
            public bool? isVisible_FatCircularButtons_DuzumdenGaralama { get; set; }

            [Column]
            public bool? isVisible_FatCircularButtons_GozleMusderi { get; set; }

            [Column]
            public bool? isVisible_FatCircularButtons_GozleHaryt { get; set; }

            [Column]
            public bool? isVisible_FatCircularButtons_GozleDepder { get; set; }

            [Column]
            public bool? isVisible_FatCircularButtons_GozleGornushFaktura { get; set; }

            [Column]
            public bool? isVisible_FatCircularButtons_GozleGornushTolegiFakturanyn { get; set; }

            [Column]
            public bool? isVisible_FatBarkodGirdisi { get; set; }

            [Column]
            public bool? isVisible_AutoBoxUrun { get; set; }

            [Column]
            public int? lastSeenMajorVersion { get; set; }

            [Column]
            public int? lastSeenMinorVersion { get; set; }

            [Column]
            public bool? doNotUsePingWhenConnecting { get; set; }

            [Column]
            public bool? ekleninceFatKasaMusteriyeSmsGonder { get; set; }

            [Column, MaxLength(int.MaxValue)]
            public byte[] fonSuraty { get; set; }

            [Column]
            public string uiLanguage { get; set; }

            /// <summary>
            /// The mobile default batch size of 100 overrides 1000. Reading goes through
            /// get_couchdbRead_batchSize, which can still replace either value.
            /// </summary>
            public kayitli_baskaAyars()
            {
                sqlite_busy_timeout = 2;
                Id = OrtElz.LongNoId;
                couchdb_read_batch_size = 1000;
                uiLanguage = null;
                fonSuraty = null;

                if (OrtElz.isMobileApp)
                {
                    couchdb_read_batch_size = 100;
                }

                // On a new object every flag is null, so this sets all defaults.
                fnResetDegerleri();
            }
            /// <summary>
            /// Fills only values that are missing and leaves any stored choice as it is. The two
            /// download and upload flags for pending items default to whether the app runs in full
            /// mode.
            /// </summary>
            public void fnResetDegerleri()
            {
                if (isVisible_FatCircularButtons_EKD_Ekle.HasValue == false) isVisible_FatCircularButtons_EKD_Ekle = true;
                if (isVisible_FatCircularButtons_Bekleyen_Download.HasValue == false) isVisible_FatCircularButtons_Bekleyen_Download = OrtElz.IsAppMode_Full;
                if (isVisible_FatCircularButtons_Bekleyen_Upload.HasValue == false) isVisible_FatCircularButtons_Bekleyen_Upload = OrtElz.IsAppMode_Full;
                if (isVisible_FatCircularButtons_CokKullanilanUrunler.HasValue == false) isVisible_FatCircularButtons_CokKullanilanUrunler = false;
                if (isVisible_FatCircularButtons_Diff.HasValue == false) isVisible_FatCircularButtons_Diff = false;
                if (isVisible_FatCircularButtons_DuzumdenGaralama.HasValue == false) isVisible_FatCircularButtons_DuzumdenGaralama = false;
                if (isVisible_FatCircularButtons_GozleMusderi.HasValue == false) isVisible_FatCircularButtons_GozleMusderi = false;
                if (isVisible_FatCircularButtons_GozleHaryt.HasValue == false) isVisible_FatCircularButtons_GozleHaryt = false;
                if (isVisible_FatCircularButtons_GozleDepder.HasValue == false) isVisible_FatCircularButtons_GozleDepder = false;
                if (isVisible_FatCircularButtons_GozleGornushFaktura.HasValue == false) isVisible_FatCircularButtons_GozleGornushFaktura = false;
                if (isVisible_FatCircularButtons_GozleGornushTolegiFakturanyn.HasValue == false) isVisible_FatCircularButtons_GozleGornushTolegiFakturanyn = false;
                if (isVisible_FatCircularButtons_Garalama_Download.HasValue == false) isVisible_FatCircularButtons_Garalama_Download = true;
                if (isVisible_FatCircularButtons_Garalama_Upload.HasValue == false) isVisible_FatCircularButtons_Garalama_Upload = true;
                if (isVisible_FatCircularButtons_PrintCount.HasValue == false) isVisible_FatCircularButtons_PrintCount = true;
                if (isVisible_FatCircularButtons_RenkBuyrugun.HasValue == false) isVisible_FatCircularButtons_RenkBuyrugun = false;
                if (isVisible_FatCircularButtons_VarOlanUrunlerdeSearch.HasValue == false) isVisible_FatCircularButtons_VarOlanUrunlerdeSearch = false;
                if (isVisible_FatJemlapCapEtFatlary.HasValue == false) isVisible_FatJemlapCapEtFatlary = false;
                if (isVisible_FatBarkodGirdisi.HasValue == false) isVisible_FatBarkodGirdisi = true;
                if (isVisible_AutoBoxUrun.HasValue == false) isVisible_AutoBoxUrun = true;

                // In effect only a null value changes, and it becomes 0.
                if (lastSeenMajorVersion.HasValue == false || lastSeenMajorVersion.Value == 0) lastSeenMajorVersion = 0;
                if (lastSeenMinorVersion.HasValue == false || lastSeenMinorVersion.Value == 0) lastSeenMinorVersion = 0;
                if (doNotUsePingWhenConnecting.HasValue == false) doNotUsePingWhenConnecting = false;
                if (ekleninceFatKasaMusteriyeSmsGonder.HasValue == false) ekleninceFatKasaMusteriyeSmsGonder = false;

            }
        }
        /// <summary>
        /// One row per searched kind, keyed by the enum's long value.
        /// </summary>
        [Table("razmerWndArama", OnlyAttributedFields = true)]
        public class kayitli_sizesWndArama
        {
            [PrimaryKey]
            public long ArananShey { get; set; }

            [Column]
            public double wndEn { get; set; }

            [Column]
            public double wndBoy { get; set; }

            [Column]
            public string jsonSutunEnleri { get; set; }
            /// <summary>
            /// The list is stored as JSON text. Each read deserializes a new list, so changes made
            /// to the returned list are kept only if the list is assigned back.
            /// </summary>
            public List<double> sluj_lstEnler { get { return jsonSutunEnleri.Deserialize<List<double>>(); } set { jsonSutunEnleri = value.JsonSerialize(true); } }

            public kayitli_sizesWndArama()
            {
                ArananShey = 0L;
                wndBoy = 0;
                wndEn = 0;
                jsonSutunEnleri = OrtElz.BOSH;
            }
        }
        /// <summary>
        /// One row per text key, holding two dimensions.
        /// </summary>
        [Table("razmerHyperlinkTiklandi", OnlyAttributedFields = true)]
        public class kayitli_sizesHyperlinkTiklandi
        {
            [PrimaryKey]
            public string neyinPreviewi { get; set; }

            [Column]
            public double wndEn { get; set; }

            [Column]
            public double wndBoy { get; set; }

            public kayitli_sizesHyperlinkTiklandi()
            {
                neyinPreviewi = OrtElz.BOSH;
                wndEn = 0;
                wndBoy = 0;
            }
        }
        public static class AyarlarBaska
        {
            /// <summary>
            /// Returns the stored batch size only when it is in the range 1 to maxAllowed;
            /// otherwise it returns the mode default. Example: in client-server mode a stored 1000
            /// is above 500, so 200 is returned, and a stored 0 falls back the same way.
            /// </summary>
            public static int get_couchdbRead_batchSize()
            {
                int defaultVal = 1000;
                int maxAllowed = 5000;
                if (OrtElz.isClientServerVersion)
                {
                    defaultVal = 200;
                    maxAllowed = 500;
                }

                var ayr = get_AyarBaska();

                //sadece mantlıkı seçimler :))
                if (ayr.couchdb_read_batch_size > 0 &&  ayr.couchdb_read_batch_size <= maxAllowed)
                {
                    defaultVal = ayr.couchdb_read_batch_size;
                }

                return defaultVal;
            }
            /// <summary>
            /// Never returns null. A missing row or any exception during the read gives an unsaved
            /// default object, and the error itself is discarded.
            /// </summary>
            public static kayitli_baskaAyars get_AyarBaska()
            {
                kayitli_baskaAyars ayr = null;

                try
                {
                    ayr = verBag().Table<kayitli_baskaAyars>().FirstOrDefault();
                    if (ayr == null) ayr = new kayitli_baskaAyars();

                    // Fills defaults for null columns on a row that was loaded, such as columns
                    // added after the row was saved.
                    ayr.fnResetDegerleri();
                }
                catch (Exception)
                {

                }

                if (ayr == null) ayr = new kayitli_baskaAyars();
                return ayr;
            }
            /// <summary>
            /// Read-modify-write: loads the current settings or defaults, lets aksiyon change them,
            /// then saves. A failure in aksiyon is not caught here.
            /// </summary>
            public static Ortak._IslemSonucu set_AyarBaska(Action<kayitli_baskaAyars> aksiyon)
            {
                var iss = get_AyarBaska();

                aksiyon.Invoke(iss);

                return YerliAyar.AyarlarBaska.set_AyarBaska(iss);
            }
            /// <summary>
            /// Inserts when Id still equals LongNoId and updates otherwise. On success the saved
            /// object is attached to the result with fnSetTag, and any exception becomes a failure
            /// carrying its message.
            /// </summary>
            static Ortak._IslemSonucu set_AyarBaska(kayitli_baskaAyars bunu)
            {
                try
                {
                    using (SQLiteConnection bag = verBag())
                    {
                        if (bunu.Id == OrtElz.LongNoId)
                        {
                            bag.Insert(bunu);
                        }
                        else
                        {
                            bag.Update(bunu);
                        }

                        return Ortak._IslemSonucu.verOlumluCevap().fnSetTag(bunu);
                    }

                }
                catch (Exception exc)
                {
                    return Ortak._IslemSonucu.fnCiktiHata(exc.Message);
                }
            }

        }


    }
}
