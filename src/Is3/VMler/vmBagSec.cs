/*
 * View model for picking a stored connection, then a terminal and password, and opening a session.
 * fn_00_initializeGUI either resets the connection list or, when switching terminals, jumps
 * straight to the password stage. fn_02_tiklandiStart checks the chosen connection, stores it in
 * Helper_Couch.bagBu, refreshes the cache and calls fn_03_sifreGirGosterilsin. That method swaps
 * the visible panels and preselects a terminal by system disk id. fn_04_tryToLogIn resolves the
 * final terminal and opens the session, asking before it takes over one already open. The view
 * supplies the password-box delegates and the after-login callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Is3.Dil;
using Is3.Islemler;
using Is3.Tipler;
using Obnero.Ortak;


namespace Is3.VMler
{
	public class vmBagSec : vmBase
	{
		public static vmBagSec enSonModel { get; set; }

		/// <summary>
		/// There is no backing field, so every read goes to YerliAyar.lstBaglarNormal.
		/// fn_01_degistiBaglarListesi nulls that value and raises the change so bindings read it
		/// again.
		/// </summary>
		public List<YerliAyar.kayitli_CouchBag> lstBaglar
			=> YerliAyar.lstBaglarNormal;

		public Action fnPasswordBox_Focus { get; set; }

		public Action fnPasswordBox_FocusAndSelectAll { get; set; }

		/// <summary>
		/// fn_04_tryToLogIn calls this without a null check, so the view must assign it before a
		/// login attempt, as it must fnAfterSuccessfulLogin.
		/// </summary>
		public Func<string> fnPasswordBox_GetContent { get; set; }

		public Action fnAfterSuccessfulLogin { get; set; }

		/// <summary>
		/// Set to true only at the end of fn_04_tryToLogIn, after the session has opened.
		/// </summary>
		public bool IsLoginWasSuccessful { get; set; }

		/// <summary>
		/// Fixed by the constructor. When true, the connection stage is skipped and the logging
		/// flag is not applied.
		/// </summary>
		public bool par_IsSwitchTerminalIsBeingDone { get; private set; }

		public bool par_doEnableLogging { get; set; } // default false

		bool _par_isVisibleSelectDb;
		public bool par_isVisibleSelectDb
		{
			get => _par_isVisibleSelectDb;
			private set
			{
				_par_isVisibleSelectDb = value;
				OnPropertyChanged(nameof(par_isVisibleSelectDb));
			}
		}

		bool _par_isVisibleLoginUI;
		public bool par_isVisibleLoginUI
		{
			get => _par_isVisibleLoginUI;
			private set
			{
				_par_isVisibleLoginUI = value;
				OnPropertyChanged(nameof(par_isVisibleLoginUI));
			}
		}

		/// <summary>
		/// The getter is false until the cache is initialized. The setter ignores its value and
		/// only raises the notice, which lets fn_03_sifreGirGosterilsin make bindings re-evaluate
		/// after the cache loads.
		/// </summary>
		public bool par_isVisible_YazTerminalAdini
		{
			get => Kesh.sluj_WasCacheInitialized &&
				Kesh.AyarBu.isTerminaleGirishteSelectTerminalFromListYasak;
			set
			{
				OnPropertyChanged(nameof(par_isVisible_YazTerminalAdini));
			}
		}

		Terminal _par_seciliTerminal;
		public Terminal par_seciliTerminal
		{
			get => _par_seciliTerminal;
			// A non-null terminal also copies its name into par_adiTerminalin. Null clears the
			// selection but keeps the last typed name.
			set
			{
				_par_seciliTerminal = value;
				OnPropertyChanged(nameof(par_seciliTerminal));
				if (value != null)
				{
					par_adiTerminalin = value.Adi.SafeString();
					OnPropertyChanged(nameof(par_adiTerminalin));
				}
			}
		}

		/// <summary>
		/// When the settings forbid picking from the list, fn_04_tryToLogIn reads the terminal from
		/// this typed name.
		/// </summary>
		public string par_adiTerminalin { get; set; }

		public vmBagSec()
			: this(false)
		{
		}

		/// <summary>
		/// The object starts on the connection-selection stage with its own title delegate.
		/// </summary>
		public vmBagSec(bool isTerminalDegistiriliyor)
		{
			IsLoginWasSuccessful = false;
			par_IsSwitchTerminalIsBeingDone = isTerminalDegistiriliyor;
			fnGetTitle = () => klYazi.ToYazi(enYazilar.UI_EnUst_NereyeBaglanilsin);
			par_isVisibleLoginUI = false;
			par_isVisibleSelectDb = true;
		}

		public async Task fn_00_initializeGUI()
		{
			if (par_IsSwitchTerminalIsBeingDone)
			{
				await fn_03_sifreGirGosterilsin();
			}
			else
			{
				fn_01_degistiBaglarListesi();
			}
		}

		public void fn_01_degistiBaglarListesi()
		{
			YerliAyar.lstBaglarNormal = null;
			OnPropertyChanged(nameof(lstBaglar));
		}

		public async Task<_IslemSonucu> fn_02_tiklandiStart(YerliAyar.kayitli_CouchBag buBag)
		{
			await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Start(null);

			// In draft mode a SQLite-server connection is rejected before any check or cache work.
			if (OrtElz.IsAppMode_Draft && buBag.sluj_isSqliteServer)
			{
				return _IslemSonucu.fnCiktiHata(enYazilar.tekBag_garalamaVersiyadaSqliteServerBolmalyDal);
			}

			_IslemSonucu barlag;

			if (OrtElz.isAppRun_Connected)
			{
				barlag = await IcinCouchDb._fnDb_InitialCheck(buBag, false);
				if (barlag.IsFailure)
				{
					return barlag;
				}
			}


			// The connection is assigned before the cache refresh and reset to null if the refresh
			// fails, so a failed attempt leaves no connection selected.
			Helper_Couch.bagBu = buBag;
			barlag = await Is3.Islemler.Kesh.doRefreshCache(true);
			if (barlag.IsFailure)
			{
				Helper_Couch.bagBu = null;
				return barlag;
			}

			await fn_03_sifreGirGosterilsin();
			return barlag;
		}

		public async Task fn_03_sifreGirGosterilsin()
		{
			fnGetTitle = () => klYazi.ToYazi(enYazilar.UI_Frm_BagSec_PleaseEnterYourPassword);
			par_isVisibleSelectDb = false;
			par_isVisibleLoginUI = true;
			par_isVisible_YazTerminalAdini = true;

			// A terminal switch keeps the current logging setting. Only a fresh login applies
			// par_doEnableLogging.
			if (!par_IsSwitchTerminalIsBeingDone)
			{
				OrtElzNonStatic.Instance.Genel_EnableLogging = par_doEnableLogging;
			}

			string _hdd_id = OrtElz.BOSH;
			Terminal bunuSech = null;
			_enAcilabilenYerler buradanAciliyor = _enAcilabilenYerler.Windows;
			if (OrtElz.isMobileApp)
			{
				buradanAciliyor = _enAcilabilenYerler.Android;
			}

			var _hdd_idler = await OrtElz.OnZalsafenPlatform.fnGetIdForSystemDisk();
			_hdd_id = _hdd_idler.Value.SafeString();

			var lstTerminalsOthers = await Kesh.Basga.getTerminalListForLogin(buradanAciliyor, false);
			// With no disk id the match is skipped and bunuSech stays null. fnSechBuTerminali then
			// falls back to the cached default terminal. The same fallback applies when no
			// terminal lists this id in oc_hddleri.
			if (_hdd_id != OrtElz.BOSH)
			{
				bunuSech = lstTerminalsOthers.Where(bir => bir.oc_hddleri.Contains(_hdd_id)).FirstOrDefault();
			}

			await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Stop();
			fnSechBuTerminali(bunuSech);

			await OrtElz.OnZalsafenPlatform.fnRefreshTitle();

			fnPasswordBox_Focus?.Invoke();
		}

		public async Task fn_04_tryToLogIn()
		{
			Terminal bu = par_seciliTerminal;

			// In list mode a missing selection ends the attempt silently.
			if (!Kesh.AyarBu.isTerminaleGirishteSelectTerminalFromListYasak &&
				bu == null)
			{
				return;
			}

			if (Kesh.AyarBu.isTerminaleGirishteSelectTerminalFromListYasak)
			{
				// An empty name or the localized admin label selects the cached default terminal.
				// Any other name is matched with fnIsInvariantEqual against the list, and an error
				// is shown if nothing matches.
				var yaziGelen = par_adiTerminalin.SafeString();
				if (
					(yaziGelen == OrtElz.BOSH)
					||
					(yaziGelen.fnIsInvariantEqual(klYazi.ToYazi(enYazilar.common_label_admin)))
					)
				{
					// The JSON deep copy keeps later edits off the cached object.
					bu = HelperJson.DerinKopyaJson(Kesh.Get.Tek<Terminal>(OrtElz.IdSluj.Terminal));
				}
				else
				{
					var lstTerminalsWeb = await Kesh.Basga.getTerminalListForLogin(_enAcilabilenYerler.Windows, true);
					var tekTerminalAdina = lstTerminalsWeb.Where(bir => bir.Adi.SafeString().fnIsInvariantEqual(yaziGelen)).FirstOrDefault();
					if (tekTerminalAdina == null)
					{
						await _IslemSonucu.fnCiktiHata(enYazilar.UI_Frm_BagSec_BuIsimeGoreTerminalBulunamadi)
							.isHaltProcessingNeeded(true);
						return;
					}
					bu = HelperJson.DerinKopyaJson(tekTerminalAdina);
				}
			}

			// The cache is refreshed before FreshObjeTek, so bu is replaced by the current cached
			// version with the same Id.
			if (
			await (await Kesh.doRefreshCache(true))
				.isHaltProcessingNeeded(true)
			)
			{
				return;
			}


			bu = Kesh.Get.FreshObjeTek(ref bu, bu.Id);
			par_seciliTerminal = bu;


			string sifre = fnPasswordBox_GetContent();


			// A second attempt inside the five-second window set by OrtElz.isGectiSaniyeler gets
			// the repeat-attempt error and stops.
			if (
				!OrtElz.isGectiSaniyeler(neAraniyor.localsluj_kasa_ugradylmadyk, enDbIslemi.Sil, 5)
			   )
			{
				await (_IslemSonucu.fnCiktiHata(enYazilar.UI_Frm_BagSec_ThereHasToBeAtLeastThisSecondsBeforeLoginAttemptRepeat))
					.isHaltProcessingNeeded(true);
				return;
			}


			// The first open passes false. Only ZatenAcilmis leads to the user's confirmation and
			// a second call with true. Any first result other than the three handled here counts
			// as success.
			enSessionNetije netij = await clSessionControl.fnSessionOpen(bu, sifre, false);
			if (netij == enSessionNetije.BelirsizHata)
			{
				await (_IslemSonucu.fnCiktiHata(enYazilar.generic_pleaseTryAgain))
					.isHaltProcessingNeeded(true);

				fnPasswordBox_FocusAndSelectAll?.Invoke();
				return;
			}

			if (netij == enSessionNetije.SifreYanlis)
			{
				await (_IslemSonucu.fnCiktiHata(enYazilar.common_error_wrongPassword))
					.isHaltProcessingNeeded(true);

				fnPasswordBox_FocusAndSelectAll?.Invoke();
				return;
			}

			if (netij == enSessionNetije.ZatenAcilmis)
			{
				var wasYesClicked = await OrtElz.OnZalsafenPlatform.MsgBox_WasYesClicked(enYazilar.terminal_BaskaYerdeAcilmis);
				if (!wasYesClicked)
				{
					return;
				}

				netij = await clSessionControl.fnSessionOpen(bu, sifre, true);
				if (netij != enSessionNetije.AllCorrect)
				{
					await (_IslemSonucu.fnCiktiHata
						(
							klYazi.Anx_NL(enYazilar.UI_Frm_BagSec_WasUnableToLogin) +
							(HataBelirsiz.mesajlar.FirstOrDefault()).SafeString()
						))
						.isHaltProcessingNeeded(true);
					return;
				}
			}

			IsLoginWasSuccessful = true;

			await OrtElz.OnZalsafenPlatform.fnRefreshTitle();

			fnAfterSuccessfulLogin();
		}

		/// <summary>
		/// With no argument, the terminal stored under OrtElz.IdSluj.Terminal is deep-copied and
		/// selected.
		/// </summary>
		public void fnSechBuTerminali(Terminal buTerminal = null)
		{
			if (buTerminal == null)
			{
				buTerminal = HelperJson.DerinKopyaJson(Kesh.Get.Tek<Terminal>(OrtElz.IdSluj.Terminal));
			}
			par_seciliTerminal = buTerminal;
		}
	}
}
