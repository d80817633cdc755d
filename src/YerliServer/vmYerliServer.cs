/*
 * View model for the local server's database list and its add, delete and compact commands.
 * lstBaglar reads a shared static list. Each command that changes the set of databases clears that
 * list to null and raises the change notification, so bindings read it again.
 */
using Avalonia.Styling;
using Is3;
using Is3.Dil;
using Is3.VMler;
using Obnero.Ortak;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using YerliServer;

namespace YerliServer {
  public class vmYerliServer : _TemelObje
  {
    #region trays

    public List<BagVirtual> lstBaglar { get { return YerliServer.lstBaglarYerliServer; } }
    public void fn_01_degistiBaglarListesi()
    {
      YerliServer.lstBaglarYerliServer = null;
      base.OnPropertyChanged(nameof(lstBaglar));
    }
    #endregion trays

    #region command
    /// <summary>
    /// Shows a wait window around the add and refreshes the list whatever the outcome, then returns
    /// the result of the add.
    /// </summary>
    public async Task<_IslemSonucu> fnEkleDb(string dbname)
    {
      await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Start();

      var jogap = await BagVirtual.ekle_single(dbname);
      fn_01_degistiBaglarListesi();
      await vmBase._fnAzajykGarash();

      await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Stop();

      return jogap;
    }
    /// <summary>
    /// Declining the confirmation returns the special failure that asks callers not to continue.
    /// The list is refreshed only when the delete succeeds.
    /// </summary>
    public async Task<_IslemSonucu> fnSilDb(BagVirtual bunu)
    {
      if (!await OrtElz.OnZalsafenPlatform.MsgBox_WasYesClicked(klYazi.Anx_CLN(bunu.dbAdi.inSqBrackets()) + klYazi.ToYazi(enYazilar.yerliServer_areYouSureToDeleteTheDb)))
      {
        return _IslemSonucu.fnCiktiHata_OzelDurumDevamEdilmesin();
      }
      var sonuc = await BagVirtual.delete_single(bunu);
      if (sonuc.IsSuccess)
      {
        fn_01_degistiBaglarListesi();
      }

      return sonuc;
    }

    /// <summary>
    /// Asks for confirmation, then compacts through Write.tryDbCompact; the database list is not
    /// refreshed.
    /// </summary>
    public async Task<_IslemSonucu> fnCompactDb(BagVirtual bunu)
    {
      if (!(await OrtElz.OnZalsafenPlatform.MsgBox_WasYesClicked(klYazi.ToYazi(enYazilar.yerliServer_areYouSureToCompactTheDb))))
      {
        return _IslemSonucu.fnCiktiHata_OzelDurumDevamEdilmesin();
      }

      // Compaction goes through its own write job (it was sent as a delete, which removed the
      // database the user asked to compact).
      var temp = await Write.tryDbCompact(bunu.dbAdi);

      return temp;
    }
    #endregion command
  }

}
