/*
 * Base for view models: title resolution, a preview/edit switch, UI attach and property hooks, and
 * add/update wrappers. The wrappers deep-copy the object and route it through Isl_Ortak with cache
 * refresh. Every UI-facing property is excluded from both Newtonsoft and System.Text.Json
 * serialization. Virtual hooks default to no-ops for subclasses to override.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Is3.Islemler;
using Obnero.Ortak;
using Newtonsoft.Json;
using static Obnero.Ortak.enAppPart;
using static Obnero.Ortak.OrtElz;
using static Is3.Islemler.enKomutIslet;

namespace Is3.VMler
{
	public class vmBase : _TemelObje
	{
		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public enAppPart AppPartGecerli { get; set; }

		string _TitleGecerli = BOSH;

		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public string TitleGecerli
		{
			// A non-null fnGetTitle always wins. The stored value is returned only when no
			// delegate is set, but setting it still raises the notice, which also refreshes a
			// delegate-based title.
			get
			{
				if (fnGetTitle != null)
				{
					return fnGetTitle();
				}
				return _TitleGecerli;
			}
			set
			{
				_TitleGecerli = value;
				OnPropertyChanged(nameof(TitleGecerli));
			}
		}

		/// <summary>
		/// Starts as true, so both CRUD wrappers refuse until a subclass or view turns preview off.
		/// </summary>
		bool _isPreviewMode = true;


		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public bool isPreviewMode
		{
			get => _isPreviewMode;
			// Order is: notify isPreviewMode, start the _IsPreviewModeDegisti hook, then notify
			// isEditMode. The hook's task is not awaited, so an override's work after its first
			// await can finish later.
			set
			{
				_isPreviewMode = value;
				OnPropertyChanged(nameof(isPreviewMode));
				_IsPreviewModeDegisti();
				OnPropertyChanged(nameof(isEditMode));
			}
		}

		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public bool isEditMode
		{
			get => !isPreviewMode;
		}

		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public Action ui_onBeforeDetachingFromUI { get; set; }

		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public Action ui_onAfterAttachingToUI { get; set; }

		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public Action<object, PropertyChangedEventArgs> ui_onAfterPropertyChanged { get; set; }

		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public Func<string> fnGetTitle { get; set; }

		object _CurrentItemMine;

		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public object CurrentItemMine
		{
			get => _CurrentItemMine;
			set
			{
				_CurrentItemMine = value;
				OnPropertyChanged(nameof(CurrentItemMine));
			}
		}

		double? _CurrentVertScrollMine;
		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public double? CurrentVertScrollMine
		{
			get => _CurrentVertScrollMine;
			set
			{
				_CurrentVertScrollMine = value;
				OnPropertyChanged(nameof(CurrentVertScrollMine));
			}
		}

		/// <summary>
		/// The handler reads ui_onAfterPropertyChanged at each raise, so the view can assign it
		/// after construction.
		/// </summary>
		public vmBase() : base()
		{
			PropertyChanged += (s, e) =>
			{
				ui_onAfterPropertyChanged?.Invoke(s, e);
			};
		}

		/// <summary>
		/// Returns an error at once in preview mode. Otherwise a wait window is shown and the
		/// object is deep-copied, and doAfterDerinKopya edits that copy, not the caller's object.
		/// The copy goes to Isl_Ortak.Ekle with cache refresh before and after. By default the
		/// result is recorded in HataBelirsiz.
		/// </summary>
		public async Task<_IslemSonucu> _fnBaseEKD_Ekle<T>
		(
			enAppPart command_origin, T bunu,
			Action<T> doAfterDerinKopya = null, // OBJE KENDI KDEGIL
			bool doYaz_EKD_NetijeyiToHataBelirsiz = true
		) where T : _TemelObje_02_Id
		{

			if (isPreviewMode)
			{
				return _IslemSonucu.fnCiktiHata(enYazilar.common_error_notCrudWhenPreviewing);
			}

			await OnZalsafenPlatform.fnBeklePenceresi_Start();

			var toEkle = HelperJson.DerinKopyaJson(bunu);
			doAfterDerinKopya?.Invoke(toEkle);

			var netije = await Isl_Ortak.Ekle
			(
				command_origin,
				toEkle,
				doRefreshCacheBeforeAndAfter: true
			);

			if (doYaz_EKD_NetijeyiToHataBelirsiz)
			{
				HataBelirsiz.DmlResultOf_Ekle(toEkle, netije);
			}

			await OnZalsafenPlatform.fnBeklePenceresi_Stop();

			return netije;
		}

		/// <summary>
		/// Same sequence as _fnBaseEKD_Ekle, but it calls Isl_Ortak.Degistir and records through
		/// DmlResultOf_Degistir.
		/// </summary>
		public async Task<_IslemSonucu> _fnBaseEKD_Degistir<T>
		(
			enAppPart command_origin, T bunu,
			Action<T> doAfterDerinKopya = null, // OBJE KENDI KDEGIL
			bool doYaz_EKD_NetijeyiToHataBelirsiz = true
		) where T : _TemelObje_02_Id
		{
			if (isPreviewMode)
			{
				return _IslemSonucu.fnCiktiHata(enYazilar.common_error_notCrudWhenPreviewing);
			}

			await OnZalsafenPlatform.fnBeklePenceresi_Start();

			var toEkle = HelperJson.DerinKopyaJson(bunu);
			doAfterDerinKopya?.Invoke(toEkle);

			var netije = await Isl_Ortak.Degistir
			(
				command_origin,
				toEkle,
				doRefreshCacheBeforeAndAfter: true
			);

			if (doYaz_EKD_NetijeyiToHataBelirsiz)
			{
				HataBelirsiz.DmlResultOf_Degistir(toEkle, netije);
			}

			await OnZalsafenPlatform.fnBeklePenceresi_Stop();

			return netije;
		}

		/// <summary>
		/// Default hooks complete immediately. Subclasses override only the ones they use.
		/// </summary>
		public virtual Task onIdSecilince(string _id)
		{
			return Task.CompletedTask;
		}

		public virtual Task onObjeSecilince(_TemelObje_02_Id obj)
		{
			return Task.CompletedTask;
		}

		public virtual Task I_KomutIslet_Islet(enKomutIslet hangiKomut)
		{
			return Task.CompletedTask;
		}

		public virtual Task _IsPreviewModeDegisti()
		{
			return Task.CompletedTask;
		}

		public static async Task _fnAzajykGarash(int delayMs = 100)
		{
			// Zero or negative returns without yielding. The default waits 100 ms.
			if (delayMs <= 0)
			{
				return;
			}

			await Task.Delay(delayMs);
		}

		/// <summary>
		/// Fixed 500 ms wait with no parameter.
		/// </summary>
		public static async Task _fnAzajykGarash_ForZarf()
		{
			await Task.Delay(500);
		}
	}
}
