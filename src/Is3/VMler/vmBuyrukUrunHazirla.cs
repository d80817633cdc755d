/*
 * Shows the orders addressed to the current terminal, read from the local SQLite store. It reloads
 * incrementally using the highest Id seen. Clicking an order sends it for update with a
 * mark-invalid hint, reports completion and reloads the list.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Is3.Dil;
using Is3.Islemler;
using Obnero.Ortak;
using static Is3.Islemler.YerliDb;
using static Obnero.Ortak.OrtElz;

namespace Is3.VMler
{
	public class vmBuyrukUrunHazirla : vmBase
	{
		/// <summary>
		/// 0 means nothing loaded yet: the next load takes all active rows. After a load whose last
		/// row has Id 42, the next load queries only Id &gt; 42.
		/// </summary>
		long id_en_son;

		ObservableCollection<KayitliBuyrukUrunHazirla> _oc_buyruklar = new ObservableCollection<KayitliBuyrukUrunHazirla>();
		public ObservableCollection<KayitliBuyrukUrunHazirla> oc_buyruklar
		{
			get => _oc_buyruklar;
			private set
			{
				_oc_buyruklar = value;
				OnPropertyChanged(nameof(oc_buyruklar));
			}
		}

		public vmBuyrukUrunHazirla()
		{
			id_en_son = 0;
			fnYenileBuyruklari();
		}

		public async Task fnTiklandiBuyruk(KayitliBuyrukUrunHazirla grk)
		{
			await OnZalsafenPlatform.fnBeklePenceresi_Start();

			var _cmds = new List<string>();
			_cmds.Add(LorvoZo.Cmds.Hint.Other_doMarkAsInvalid);
			// The hint list travels with the update. The pause and cache refresh run whether or
			// not it succeeded, and the completion message appears only when it did.
			var barlag = await Isl_Ortak.Degistir(enAppPart.Basga_BuyrukUrunHazirla, grk.sluj_Buyruk, true, _cmds);

			await vmBase._fnAzajykGarash(500);
			await Kesh.doRefreshCache(false);

			if (!await barlag.isHaltProcessingNeeded(true))
			{
				HataBelirsiz.fnMesajEkle(
					klYazi.Anx(
						klYazi.Anx_SPC(
							klYazi.Anx(
								klYazi.Anx(
									klYazi.Anx_CLN(enYazilar.orderToPrepareSku_orderWasCompleted),
									inSqBrackets(grk.sluj_Buyruk.Fat_KoduTxt)),
								NOKTA)),
						grk.sluj_Buyruk.kalemBuyrugun.urun_Adi));
			}

			fnYenileBuyruklari();
		}

		public bool fnYenileBuyruklari()
		{
			bool isVarYeniBuyruk = false;

			YerliDb.DoDatabaseJob(dCon =>
			{
				var tableQuery = dCon.Table<KayitliBuyrukUrunHazirla>().Where(bir => bir.destTerminal == terminalCur.Id);
				if (id_en_son == 0)
				{
					tableQuery = tableQuery.Where(bir => bir.StatusIsAktif == 1);
				}
				else
				{
					tableQuery = tableQuery.Where(bir => bir.Id > id_en_son);
				}

				var lstDbler = tableQuery.ToList();

				bool isVarYeni = lstDbler.isVarElemanBunda();
				if (isVarYeni)
				{
					// The stored mark is the Id of the last row in query order.
					id_en_son = tableQuery.Last().Id;

					// eskileri sil
					var _lst_inaktif = lstDbler.Where(bir => bir.StatusIsAktif != 1)
									.Select(bir => bir.IdInCouchdb).ToList();
					var _lstAktifUrunler = lstDbler.Where(bir => bir.StatusIsAktif == 1).ToList();

					// Rows that arrived inactive remove their already-shown entries by
					// IdInCouchdb.
					_oc_buyruklar.Where(c => _lst_inaktif.Contains(c.IdInCouchdb)).DoForEach(e => oc_buyruklar.Remove(e));

					// yeniler geliyor
					isVarYeniBuyruk = _lstAktifUrunler.isVarElemanBunda();

					// Each active row's JSON is deserialized, and only non-null results are
					// inserted at index 0, so newer orders show on top. The return value is still
					// true if active rows came in but none deserialized.
					foreach (var tek in _lstAktifUrunler)
					{
						tek.sluj_Buyruk = HelperJson.Deserialize<BuyrukUrunuHazirla>(tek.objeJson);
						tek.sluj_Buyruk.DoIfNotNull(byrk =>
						{
							oc_buyruklar.Insert(0, tek);
						});
					}
				}
			});
			return isVarYeniBuyruk;
		}
	}
}
