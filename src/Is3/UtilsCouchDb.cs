using LorvoZo;
using Is3.Dil;
using Is3.Islemler;
using static Is3.Islemler.YerliAyar;
using Obnero.Ortak;
using MyCouch;
using MyCouch.Requests;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using static Obnero.Ortak.ForCouchDb;
using static Obnero.Ortak.OrtElz;

namespace Is3
{
    public static class UtilsCouchDb
    {
        #region Kontroller Ayriksi

        /// <summary>
        /// The only failure this returns is when the database info can't be read. A count mismatch
        /// just adds a message and still returns success.
        /// </summary>
        public static async Task<_IslemSonucu> fnKontrolEt_Yerli_ve_Remote_DokumanSayilarini(Islemler.YerliAyar.UnifiedBag bag, string enSonUpdateSekans)
        {
            long toplam_satir_yerlidb = 0;
            long remote_doc_count = 0;
            YerliDb.DoDatabaseJob((dCon) =>
            {
                toplam_satir_yerlidb = dCon.Table<YerliDb.CouchdbObjeKayitli>().Count();
            });

            var _barlag = await bag.getServerBu().tryGetDbInfo();

            if (_barlag.IsFailure) return _barlag;

            var r = _barlag.fnGetTag<DbInfo>();
            // Deleted documents count too, so 90 live plus 10 deleted gives 100, compared against
            // all local rows.
            remote_doc_count = r.doc_count + r.doc_del_count;

            // Counts are compared only when the remote update_seq equals the last sequence seen
            // locally. Otherwise the local copy may simply be behind.
            if (r.update_seq == enSonUpdateSekans.SafeString() &&
                    toplam_satir_yerlidb != remote_doc_count)
            {
                HataBelirsiz.fnMesajEkle(enYazilar.other_serverVeYerliDocSayilariDenkGelmiyor);
            }


            return _IslemSonucu.verOlumluCevap();
        }
        /// <summary>
        /// Documents are always included in the response.
        /// </summary>
        public static GetChangesRequest _olustur_requestGetChanges(string bundanSonrakiler, int batch_size, ChangesFeed feedType = ChangesFeed.Normal)
        {
            GetChangesRequest hys = new GetChangesRequest()
            {
                Feed = feedType,
                IncludeDocs = true,
            };

            // The batch limit applies only to the normal feed. Other feed types get no limit.
            if (feedType == ChangesFeed.Normal) hys.Limit = batch_size;
            // Without a since value the feed starts from the beginning.
            if (bundanSonrakiler.SafeString() != OrtElz.BOSH) hys.Since = bundanSonrakiler.SafeString();
            return hys;
        }
        /// <summary>
        /// In draft mode the changes are filtered through the design document's view. In every
        /// other mode the request comes back unchanged.
        /// </summary>
        public static GetChangesRequest fnApplyViewFilterIfNoFullMode(GetChangesRequest hys)
        {
            if (OrtElz.IsAppMode_Draft)
            {
                //Filter: is used to determine which Documents are to be sent in the next Batch from Subscriber to the Publisher(Note: Occurring anywhere between the Start and End).
                //View: is Filter function that uses an existing View to determine which Documents are to be sent in the next Batch from Subscriber to the Publisher(Note: An existing View that you specify as a Filter for a Replication must be created for each Source DB).
                hys.Filter = "_view";
                // The _view filter reads the view name from the "view" parameter in design/view
                // form.
                hys.Custom = new Dictionary<string, string>()
                {
                    { "view", aish_designDoc_name + "/" + aish_designDoc_view }
                };
            }

            return hys;
        }

        #endregion
    }
}
