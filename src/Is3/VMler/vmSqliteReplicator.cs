/*
 * View model for editing one replicator setting row kept in the SQLite database opened by
 * verBag_Replicator. The constructor prepares the row for display, fnKaydet validates the remote
 * address and inserts or updates the row, and fnSil deletes it. Both operations return
 * _IslemSonucu and turn exceptions into failures carrying the exception message.
 */
using Is3.Islemler;
using Is3.Tipler;
using Obnero.Ortak;
using System;

namespace Is3.VMler
{
    public class vmSqliteReplicator : vmBase
    {
        private YerliServer.Ayar.tbl_ayarRplk _gecerliObje;


        public YerliServer.Ayar.tbl_ayarRplk gecerliObje
        {
            get { return _gecerliObje; }
            set
            {
                _gecerliObje = value;
                OnPropertyChanged(nameof(gecerliObje));
            }
        }


        public vmSqliteReplicator(YerliServer.Ayar.tbl_ayarRplk ayarBu)
        {
            ayarBu.db_local = ayarBu.db_local.SafeString();
            ayarBu.db_remote = ayarBu.db_remote.SafeString();

            // A remote value that passes isNotBoshOrMinus is replaced on the passed object by
            // YILDIZ repeated ten times, so the stored address is not shown.
            if (ayarBu.db_remote.isNotBoshOrMinus())
            {
                ayarBu.db_remote = OrtElz.YILDIZ.fnRepeat(10);
            }

            this.gecerliObje = ayarBu;

        }

        public _IslemSonucu fnKaydet()
        {
            this.gecerliObje.db_remote = this.gecerliObje.db_remote.SafeString();

            // The remote must start with http or https and must also parse as an absolute Uri, or
            // an error result is returned before the database is opened.
            if (!this.gecerliObje.db_remote.StartsWith(OrtElz.http)
                && !this.gecerliObje.db_remote.StartsWith(OrtElz.https))
            {
                return _IslemSonucu.fnCiktiHata(enYazilar.yerliServer_replicator_urlShouldStartWith);
            }

            if (!Uri.TryCreate(this.gecerliObje.db_remote, UriKind.Absolute, out Uri uriResult)
                || uriResult == null)
            {
                return _IslemSonucu.fnCiktiHata(enYazilar.yerliServer_replicator_incorrectURL);
            }

            try
            {
                using (SQLite.SQLiteConnection db = YerliServer.Ayar.verBag_Replicator())
                {
                    // Upsert by Id: Find decides between Update and Insert.
                    var eskiyenet = db.Find<YerliServer.Ayar.tbl_ayarRplk>(gecerliObje.Id);

                    if (eskiyenet != null)
                        db.Update(gecerliObje);
                    else
                        db.Insert(gecerliObje);
                }

            }
            catch (Exception exp)
            {
                return _IslemSonucu.fnCiktiHata(exp.Message);
            }

            // The success tag holds gecerliObje.DerinKopyaJson() rather than gecerliObje itself.
            return _IslemSonucu.verOlumluCevap().fnSetTag(gecerliObje.DerinKopyaJson());
        }

        public _IslemSonucu fnSil()
        {
            try
            {
                // Deletes the rows whose Id matches; when none matches, the call still reports
                // success.
                using (var bag = YerliServer.Ayar.verBag_Replicator())
                    bag.Table<YerliServer.Ayar.tbl_ayarRplk>().Delete(bir => bir.Id == gecerliObje.Id);

                return _IslemSonucu.verOlumluCevap();
            }
            catch (Exception exp)
            {
                return _IslemSonucu.fnCiktiHata(exp.Message);
            }
        }
    }



}
