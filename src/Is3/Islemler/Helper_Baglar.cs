/*
 * Shows database details reported by a server for a saved connection. fnTekBag_DbInfo asks the
 * server for the info and stops if the result calls for halting; otherwise fnMsgBox_forDbInfo
 * formats it.
 */
using System.Threading.Tasks;
using static Is3.Islemler.YerliAyar;
using Is3.VMler;
using Obnero.Ortak;
using Is3.Dil;
using static Obnero.Ortak.OrtElz;
using LorvoZo;

namespace Is3.Islemler
{
    public static class Helper_Baglar
    {
        public static async Task fnMsgBox_forDbInfo(DbInfo nfo)
        {
            // Four labelled values; size is appended last with no trailing newline.
            var mesaj = klYazi.Anx_CLN("doc_count") + klYazi.Anx_NL(nfo.doc_count.ToString()) +
                klYazi.Anx_CLN("doc_del_count") + klYazi.Anx_NL(nfo.doc_del_count.ToString()) +
                klYazi.Anx_CLN("update_seq") + klYazi.Anx_NL(nfo.update_seq.ToString()) +
                klYazi.Anx_CLN("size") + nfo.size;
            // A database that does not exist is reported as an error, followed by its name.
            if (!nfo.isAnExistingDb)
            {
                await _IslemSonucu.fnCiktiHata(mesaj, klYazi.Anx_CLN(enYazilar.yerliServer_nonExistentDb) + nfo.db_name).isHaltProcessingNeeded(true);
            }
            else
            { 
                await OnZalsafenPlatform.MsgBox_Basit(mesaj, nfo.db_name);
            }
        }

        public static async Task fnTekBag_DbInfo(kayitli_CouchBag buBag)
        {
            var jogap = await LantafenServer.getServerBu(buBag.fnVerUnifiedBagi()).tryGetDbInfo();

            if (await jogap.isHaltProcessingNeeded(true)) return;
            await fnMsgBox_forDbInfo(jogap.fnGetTag<DbInfo>());
        }
    }
}
