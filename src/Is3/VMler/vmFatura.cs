using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Threading;
using Is3.AramaIslemleri;
using Is3.Dil;
using Is3.Islemler;
using Is3.Tipler;
using Obnero.Ortak;
using Swan;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.Metrics;
using System.Linq;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Threading.Tasks;

namespace Is3.VMler
{
	public partial class vmFatura : vmBase
	{
		public static async Task<_IslemSonucu> fnEkle_Inner(enAppPart command_origin, Islemler.y_Zarf zrf, List<string> hints)
		{
			_IslemSonucu barlag = _IslemSonucu.fnCiktiHata(klYazi.ToYazi(enYazilar.other_category_qstMarksUnknown));

			await Isl_Zrf._semaphore.WaitAsync();
			try
			{

				HashSet<string> hs_kodlartxt = new(zrf.lst_fatura.Select(bir => bir.KoduTxt.SafeString()));
				if (hs_kodlartxt.Any(bir => hs_fat_bizimEkledigimiz_koduTxt.Contains(bir)))
				{
					barlag = _IslemSonucu.fnCiktiHata(enYazilar.uniq_olmali_fat_koduTxt);
				}
				else
				{
					if (hints == null)
					{
						hints = new();
					}


					await Kesh.doRefreshCache();
					barlag = await Isl_Zrf.Ekle(command_origin, zrf, OrtElz.terminalCur, hints);
					await Kesh.doRefreshCache();
					HataBelirsiz.DmlResultOf_Ekle(zrf.lst_fatura[0], barlag);
					if (barlag.IsSuccess)
					{
						hs_kodlartxt.DoForEach(bir =>
							hs_fat_bizimEkledigimiz_koduTxt.Add(bir));
					}
				}
			}
			finally { Isl_Zrf._semaphore.Release(); }

			await _fnAzajykGarash_ForZarf();
			await Kesh.doRefreshCache();
			return barlag;
		}

		private PropertyChangedEventHandler _handlerDegistiPropertyOfGecerliObje;
		private Dictionary<string, FaturaKalemi> _dicUrunlerIsaretliSmartphone;
		private Fatura _gecerliObje;

		#region Obje Secme

		public async Task fnGaralamaFaktura_BirinjisiniAc()
		{
			if (this.isPreviewMode)
			{ return; }
			if (OrtElz.IsAppMode_Draft || OrtElz.isAppRun_Offline)
			{ return; }

			var srg = Aramalar.fnSrg_searchGaralama(new AraPar_GaralamaFaktura
			{
				tipGaralama = YrdStrFormat.Degeri(enTipGaralamanyn.Faktura_Garalama),
				isTariheBagimsiz = true,
				gostYanl = YrdStrFormat.Degeri(enObjeStatusu.Aktif),
			});

			YerliDb.KayitliGaralama? ilk = null;
			YerliDb.DoDatabaseJob(dCon =>
			{
				ilk = srg.FirstOrDefault();
			});
			if (ilk == null) { return; }
			await this.fnGaralamaFaktura_Yansit_ById(ilk.IdInCouchdb);

		}

		#endregion

		#region ui fns
		/// <summary>
		/// Ui will set this function. This function makes a row as current ang gorunesi. Best use of this function is if 
		/// invoice was paster and cascaded updates may occur. In such case users shall see the row updated.
		/// </summary>
		public Action<FaturaKalemi> ui_fnBuSatiriCurrentYapmayaCalis
		{ get; set; }

		/// <summary>
		/// Ui should set this. When invoice is anulled, invoice type is gotto be changed in such a way that print aint done. (Kesh owesn't know ui)
		/// also typechanged event may occur.
		/// </summary>
		public Action ui_fnNotifyFaturaTipiDegisti { get; set; }


		/// <summary>
		/// Saving data uni wraps items with in cargonector, so not normal databinding, so ye data source and ui be different
		/// </summary>
		public Action ui_fnPut_UI_intoEditMode
		{ get; set; }

		/// <summary>
		/// Saving data uni wraps items with in cargonector, so not normal databinding, so ye data source and ui be different
		/// </summary>
		public Action ui_fnRebindInvoiceItems
		{ get; set; }


		public Action ui_fnRefreshSiraNoBinding
		{ get; set; }


		public Action ui_fnSetFocusToBarkodInput
		{ get; set; }


		public Action ui_fnSetFocusToUrunAramaInput
		{ get; set; }

		public bnmLCV_Temel<FaturaKalemi> lcv_FaturaUrunleri { get; private set; }

		public Islemler.Izin_Fatura _izFat
		{
			get
			{
				return OrtElz.terminalCur.izinler_Fatura;
			}
		}

		public bool IsGuiBasit
		{
			get
			{
				if (this.isPreviewMode) { return false; }

				return OrtElz.izFat.baska_FaturaGUIbasitOlsun;
			}
		}
		#endregion

		#region toLook (not backing fields but others)
		long _PrintKopyaSayisi = OrtElz.terminalCur.izinler_Fatura.baska_PrintIcinKopyaSayisi;
		public long PrintKopyaSayisi
		{
			get { return _PrintKopyaSayisi; }
			set
			{
				if (value < 0)
				{
					_PrintKopyaSayisi = OrtElz.terminalCur.izinler_Fatura.baska_PrintIcinKopyaSayisi;
				}
				else
				{
					_PrintKopyaSayisi = value;
				}
				OnPropertyChanged(nameof(PrintKopyaSayisi));

			}
		}
		private bool _IsDokunmatikMod;
		public bool IsDokunmatikMod
		{
			get
			{
				return _IsDokunmatikMod;
			}
			set
			{
				_IsDokunmatikMod = value;
				OnPropertyChanged(nameof(IsDokunmatikMod));
			}
		}
		private bool _IsSmartphoneMode;
		public bool IsSmartphoneMode
		{
			get
			{
				return _IsSmartphoneMode;
			}
			set
			{
				_IsSmartphoneMode = value;
				OnPropertyChanged(nameof(IsSmartphoneMode));
			}
		}

		private bool _isVisibleFatInfo = true;
		public bool isVisibleFatInfo
		{
			get
			{
				return _isVisibleFatInfo;
			}
			set
			{
				_isVisibleFatInfo = value;
				OnPropertyChanged(nameof(isVisibleFatInfo));

			}
		}
		private bool _isVisibleDokunmatikUrunler = true;
		public bool isVisibleDokunmatikUrunler
		{
			get
			{
				if (OrtElz.IsAppMode_Draft) { return false; }

				if (!IsDokunmatikMod) { return false; }

				if (IsSmartphoneMode) { return false; }

				return _isVisibleDokunmatikUrunler;
			}
			set
			{
				_isVisibleDokunmatikUrunler = value;
				OnPropertyChanged(nameof(isVisibleDokunmatikUrunler));

			}
		}


		public bool isVisibleDateToCloseBy
		{
			get
			{
				return gecerliObje.Tipi == YrdStrFormat.Degeri(enFatTipi.CIKAN_SATILAN) && (gecerliObje.odemeTipi == YrdStrFormat.Degeri(enFatTipi_Odemenin.Veresiye) || gecerliObje.odemeTipi == YrdStrFormat.Degeri(enFatTipi_Odemenin.Parca));
			}
			set
			{
				OnPropertyChanged(nameof(isVisibleDateToCloseBy));

			}
		}


		YerliAyar.kayitli_baskaAyars _bskAyar;
		public YerliAyar.kayitli_baskaAyars bskAyar
		{
			get
			{
				return _bskAyar;
			}
			set
			{
				_bskAyar = YerliAyar.AyarlarBaska.get_AyarBaska();
				OnPropertyChanged(nameof(bskAyar));

			}
		}

		public override async Task _IsPreviewModeDegisti()
		{
			OnPropertyChanged(nameof(IsGuiBasit));
		}
		#endregion

		#region zalsafen

		string _slujAutoBoxGirdisi = OrtElz.BOSH;
		public string slujAutoBoxGirdisi
		{
			get
			{
				return _slujAutoBoxGirdisi;
			}
			set
			{
				_slujAutoBoxGirdisi = value;
				OnPropertyChanged(nameof(slujAutoBoxGirdisi));
			}
		}


		private List<string> _slujAutoBoxSuggestions;
		public List<string> slujAutoBoxSuggestions
		{
			get
			{
				return _slujAutoBoxSuggestions;
			}
			set
			{
				_slujAutoBoxSuggestions = value;
				OnPropertyChanged(nameof(slujAutoBoxSuggestions));
			}
		}

		public string IdAutoBoxdan_KAgent
		{
			get
			{
				return OrtElz.BOSH;
			}
			set
			{
				if (value.SafeString() == OrtElz.BOSH){return;}

				if (!OrtElz.izFat.izin_MusteriyiManualSecebilir)
				{
					return;
				}
				this.gecerliObje.id_must1 = value;
			}
		}

		private string lastProduct = OrtElz.BOSH;

		#endregion

		public vmFatura()
		{
			this._handlerDegistiPropertyOfGecerliObje = (s, e) =>
			{
				switch (e.PropertyName)
				{
					case nameof(Fatura.Tipi):
						{
							this.isVisibleDateToCloseBy = false;
							fnFiyatlariDegistir();
							ui_fnNotifyFaturaTipiDegisti?.Invoke();
							break;
						}
					case nameof(Fatura.id_must1):
						{
							fnFiyatlariDegistir();
							break;
						}
					case nameof(Fatura.odemeTipi):
						{
							this.isVisibleDateToCloseBy = false;
							break;
						}
					case nameof(Fatura.iskonto):
						{
							this.gecerliObje.sluj_kalems_normal.DoForEach(bir =>
							{
								bir.iskonto = this.gecerliObje.iskonto;
							});
							break;
						}
					case nameof(Fatura.iskontoAyirEkleFiyatdan):
						{
							this.gecerliObje.sluj_kalems_normal.DoForEach(bir =>
							{
								bir.iskontoAyirEkleFiyatdan = this.gecerliObje.iskontoAyirEkleFiyatdan;
								bir.iskonto = bir.iskonto;
							});
							break;
						}
					case nameof(Fatura.conversionRateWalyuta):
						{
							this.gecerliObje.sluj_kalems_normal.DoForEach(tek =>
							{
								tek.fnSetNewConversionRateWalyuta(gecerliObje.conversionRateWalyuta);
							});
							break;
						}
				}
			};

			this.ui_fnRefreshSiraNoBinding = () =>
			{
				var lst = lcv_FaturaUrunleri.kaynak;
				int sira = 0;
				foreach (var bir in lst)
				{
					sira++;
					bir.sluj_sira_no = sira;
				}
			};
			fnTemizle();
			this.bskAyar = null;
		}

		private void fnFiyatlariDegistir()
		{
			if (!OrtElzNonStatic.Instance.FakturaUmumy_isFiyatTipeVeMusteriyeGoreDegissin) { return; }

			if (OrtElz.terminalCur.izinler_Genel.izin_Hyperlnik_Urun_GorunsinEsasyAlysBahasy == false
				&&
				Desc.GiveDescription.fnDescFat((enFatTipi)gecerliObje.Tipi).HangiTemelFiyat == enUrunHangiFiyati.temel_alis_fiyati
				)
			{
				return;
			}

			foreach (var tek in gecerliObje.sluj_kalems_normal)
			{
				decimal? fiyat = null;

				if (tek.iskonto != decimal.Zero)
				{
					fiyat = Isl_Urunler.verTemelFiyati_anaDovuzde(
						(enFatTipi)gecerliObje.Tipi,
						tek.Id_Urun);
				}

				if (fiyat == null)
				{
					fiyat = Isl_Urunler.verUrunFiyatini_Iskosuz((enFatTipi)gecerliObje.Tipi, gecerliObje.id_must1, tek.Id_Urun, out bool _okDefPriceSet);
				}

				if (fiyat == null)
				{
					fiyat = decimal.Zero;
				}

				if (fiyat != null)
				{
					tek.esasOlc_FiyatBiri_Iskosuz = Isl_Urunler.verWalyutadakyBahasyny(
						fiyat
						,gecerliObje.conversionRateWalyuta);

					tek.anaOlcuAnaDovizFiyatBiriIskosuz = fiyat;
				}
			}
		}

		public override async Task onIdSecilince(string _id)
		{
			Fatura? fat = await Isl_Fatura._fnDbdenYukle(_id);

			if (fat == null)
			{
				fat = Isl_Fatura._fnYeniFatura();

				fat.KoduTxt = Isl_Fatura.OtoKoduTxt.fnGet_NextFaturaKoduOtomatikIcin();
			}

			await this.onObjeSecilince(fat);
		}

		public override async Task onObjeSecilince(_TemelObje_02_Id obj)
		{
			var x = (obj as Fatura);
			if (x == null) { return; }

#if ANDROID || IOS
			x.selected_numpadobj_sayi = OrtElz.iniCNV_MasaId_or_sonrakiFatAyari_02fvn;
#endif

			if (x.lastDateToCloseThisTransaction.HasValue)
			{
				x.sluj_isOutOfOrderKapatma = true;
			}
			else
			{
				x.sluj_isOutOfOrderKapatma = false;
			}

			this.gecerliObje = x;

			ui_fnRebindInvoiceItems?.Invoke();
		}

		public static async Task<string> Tiklandi_GozleBellikHashtag(long tipAnaFaturanin)
		{
			string jogap = null;
			List<string> lstBellikler = Helper_Sqlite.Query_FaturaHashBelliks(tipAnaFaturanin, enYanlisDogru.sadeceDogrular);
			if (lstBellikler.isVarElemanBunda())
			{
				await OrtElz.NetijeyleDo(Helper_Arama.fnBasitArama_ValsString(lstBellikler, null, null), (gzl) =>
				{
					jogap = gzl.TekSonuc_Yen.SafeString();
				});
			}
			else
			{
				await OrtElz.OnZalsafenPlatform.MsgBox_Hata(enYazilar.search_common_nothingWasFound, null);
			}
			return jogap;
		}


		public async Task _fnKomut_UrunAra(
			List<string>? bunlarinIcindenAramaYap = null,
			//True durumunda, ilk acildiginda bunlar isharetli olarak haberolsun.
			Dictionary<string, FaturaKalemi>? dicIsharetliKalemler = null,
			List<string>? lst_eskiden_isharetli_olanlar = null)
		{
			_dicUrunlerIsaretliSmartphone = new Dictionary<string, FaturaKalemi>();

			if(dicIsharetliKalemler != null) { _dicUrunlerIsaretliSmartphone = dicIsharetliKalemler; }

			Func<string, object?> fnGetFatKalemi = null;
			Action<vmArama?>? fnHandleObjForEachDataGridRow = null;
			Action<vmArama?>? fnHandleObjSearchStart = null;
			Action<vmArama?>? fnHandleObjSearchEnd = null;

			if (IsSmartphoneMode)
			{

				fnGetFatKalemi = (idbu) =>
				{
					if (!_dicUrunlerIsaretliSmartphone.ContainsKey(idbu))
					{
						var fkbir = Isl_Fatura.verUrunuDefOlcuyle(Kesh.Get.Tek<Urun>(idbu));
						fkbir.sluj_fSuppressCascadingChanges = false;
						_dicUrunlerIsaretliSmartphone.Add(idbu, fkbir);
					}

					return _dicUrunlerIsaretliSmartphone[idbu];
				};

				fnHandleObjForEachDataGridRow = (aramaModeli) =>
				{
					if (lst_eskiden_isharetli_olanlar.isVarElemanBunda())
					{
						aramaModeli.lst_isaretliler = HelperJson.DerinKopyaJson(lst_eskiden_isharetli_olanlar);
					}
				};


				fnHandleObjSearchStart = async (aramaModeli) =>
				{
					OrtElzNonStatic.Instance.isUrunAramaDokunmatikOzlerInMobile = !OrtElzNonStatic.Instance.isUrunAramaDokunmatikOzlerInMobile;
					aramaModeli.doCloseSearch_afterSelection?.Invoke();
					await this._fnKomut_UrunAra(
						bunlarinIcindenAramaYap, _dicUrunlerIsaretliSmartphone, aramaModeli.lst_isaretliler);
				};

				fnHandleObjSearchEnd = (aramaModeli) =>
				{
					if (aramaModeli.lst_isaretliler.isYokElemanBunda())
					{ return; }

					Urun_Ekle_Aramadan(
						aramaModeli.lst_isaretliler.Select(idBir =>
						{
							var fk = _dicUrunlerIsaretliSmartphone[idBir];

							return fk;
						}).ToList());

					aramaModeli.doCloseSearch_afterSelection?.Invoke();


				};
			}



			await OrtElz.NetijeyleDo(
				Helper_Arama.fnBasitAramaYap(
					neAraniyor.Urun,
					cokluAramaYapilsin: true,
					eskiAramaSonucu: null,
					fnModifyParams: (objPar) =>
					{
						var adbu = (objPar as AraPar_Urun);
						adbu.buUrunlerIcindeAramaYap = bunlarinIcindenAramaYap;

						adbu.nonUser_lstSkuTypes.Add(YrdStrFormat.Degeri(enUrunTipi.Normal));
					},
					fnHandleObjForEachDataGridRow,
					null,
					null,
					fnGetFatKalemi,
					isSmartphoneMode: IsSmartphoneMode,
					fnHandleObjSearchEnd,
					fnHandleObjSearchStart)
				, async (gzl) =>
			{
				if (bunlarinIcindenAramaYap.isYokElemanBunda() &&
				!OrtElz.izFat.izinUrunuManualSecebilir
				)
				{
					return;
				}

				List<string> yeni = gzl.GenelSonucListesi;

				#region improve+speed ageliyenleri cykar
				var esk = this.gecerliObje.sluj_kalems_normal.Select(bir => bir.Id_Urun).ToList();

				yeni = yeni.Where(bir => !esk.Contains(bir)).ToList();

				#endregion improve+speed 

				if (esk.Count + yeni.Count > OrtElz._MaxFatUruns)
				{
					await UzantilarOrtak.isHaltProcessingNeeded(
						_IslemSonucu.fnCiktiHata(enYazilar.UI_Frm_Fat_FaturadaMaximumUrunSayisiVar), true);
					return;
				}

				FaturaKalemi? lastAdded = null;
				for (int i = 0; i < yeni.Count; i++)
				{
					var b = yeni[i];

					bool bl_OnlyAddToList = true;
					if (yeni.Count > 1 || i + 1 < yeni.Count)
					{
						bl_OnlyAddToList = false;
					}

					var onceki = await this.UrunEkle_Aramadan(b, true, bl_OnlyAddToList);
					if (onceki != null)
					{
						lastAdded = onceki;
					}
				}

				if (yeni.Count > 1)
				{
					ui_fnRebindInvoiceItems?.Invoke();

					//Ci Cad Cikab, sonra hem currenta atsyn hem Edit gur. Yoksa edit gyrse ol onki edit alyndy, current yeni kalas
					await _fnAzajykGarash(200);

					if (lastAdded != null)
					{ ui_fnBuSatiriCurrentYapmayaCalis?.Invoke(lastAdded); }

					ui_fnPut_UI_intoEditMode?.Invoke();


				}
			});

		}

		/// <summary>
		/// Bu faturaye basga bir faturada ki kalemler degisinyan yasden
		/// artdygny alyp, bu fatura degisikler girilenden sonra Mes gurnukden daes
		/// artyk kallan tyrden artyksy suwumit de yinji fatura yazljakdy.
		/// </summary>
		public async Task fnDiff_Faturayi()
		{
			if (!this._izFat.izin_ArayabilirFaturalari)
			{ return; }

			if (!this._izFat.izin_kalemSatiriniAyirabilir)
			{ return; }


			if (this.isPreviewMode) { return; }

			if (gecerliObje.sluj_kalems_normal.isYokElemanBunda())
			{
				return;
			}



			#region birinci faturayi al

			// birinci faturayi al.

			#endregion birinci faturayi al

			Fatura _fat_bulunan = null;
			if (!await Obnero.Ortak.OrtElz.NetijeyleDo(
				Is3.Islemler.Helper_Arama.fnBasitAramaYap(
					neAraniyor.Fatura)
				, async (gzl) =>
				{
					_fat_bulunan = await Isl_Fatura._fnDbdenYukle(gzl.TekSonuc_Yen);
				}))
			{
				return;
			}

			if (_fat_bulunan == null || _fat_bulunan.lstKalems.Count == 0) { return; }

			await Obnero.Ortak.OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Start();


			//ilk faturaannky kalemlerny topa
			Dictionary<object, decimal> dic = new();
			foreach (var bir in _fat_bulunan.lstKalems)
			{
				if (!dic.ContainsKey(bir.Id_Urun))
				{
					dic.Add(bir.Id_Urun, decimal.Zero);
				}

				dic[bir.Id_Urun] += bir.esasOlc_SayisiToplam;
			}


			var lstKeys = dic.Keys.ToList();
			foreach (var bnm1 in lstKeys)
			{
				if (dic[bnm1] <= decimal.Zero)
				{
					dic.Remove(bnm1);
				}
			}

			#region diff

			// bu fatura onki faturaannky
			// sayysy dic da gorsetmesy gore onki fatyranny diger tarapy
			// alyp klon fatda arttyrar
			// dic de if sifir asdy bolsa o olceyi o urun id si yok
			// dic de otymay thei margynda mynday kalan olse sonky faturadady tden ayry toplayplan
			// sonra faturya kosnanyk? sonra dic de kalan yok bolanda,
			// birnji farurada kalan olsa eklenip barmayan urunleri eklyaszys diff faturaynky
			// dic de kalan yok bolanda

			var lstKalemsToLoop = gecerliObje.sluj_kalems_normal.ToList();
			foreach (var bir in lstKalemsToLoop)
			{

				decimal indic = decimal.Zero;
				if (dic.ContainsKey(bir.Id_Urun))
				{
					indic = dic[bir.Id_Urun];
				}
				if (indic <= decimal.Zero)
				{
					continue;
				}

				if (indic >= bir.esasOlc_SayisiToplam)
				{
					indic -= bir.esasOlc_SayisiToplam;
					dic[bir.Id_Urun] = indic;
					gecerliObje.sluj_kalems_normal.Remove(bir);
				}
				else
				{
					dic[bir.Id_Urun] = decimal.Zero;

					//oncekinden az ise ilk fatyrdaky saymayi aza al.
					bir.sluj_Fn_EsasOlceGoreSayi_SET(bir.esasOlc_SayisiToplam - indic);
				}

				if (dic[bir.Id_Urun] <= decimal.Zero)
				{
					dic.Remove(bir.Id_Urun);
				}
			}




			clsCalcZarf.fnInvoiceSum(gecerliObje);


			await Obnero.Ortak.OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Stop();
		}
		#endregion diff


		/// <summary>
		/// Eyger degispe == not sucess doenuyar.
		/// </summary>
		public async Task<_IslemSonucu> Tiklandi_DegistirKalemSirasini(FaturaKalemi bunun)
		{
			if (bunun == null) { return _IslemSonucu.fnCiktiHata_OzelDurumDevamEdilmesin(); }
			int ind_bu = gecerliObje.sluj_kalems_normal.IndexOf(bunun);
			if (ind_bu < 0) { return _IslemSonucu.fnCiktiHata_OzelDurumDevamEdilmesin(); }

			string? neSira = await OrtElz.OnZalsafenPlatform.fn_PromptInput(klYazi.ToYazi(enYazilar.UI_Frm_Fat_kalemSirasi_yeniSatirNumarasiTitle));

			neSira = neSira.SafeString();
			int ineSira;
			if (neSira.isBosh() || !int.TryParse(neSira, out ineSira) ||
				ineSira < 1 || ineSira > gecerliObje.sluj_kalems_normal.Count)
			{
				return _IslemSonucu.fnCiktiHata_OzelDurumDevamEdilmesin();
			}

			if (ind_bu + 1 == ineSira)
			{ return _IslemSonucu.fnCiktiHata_OzelDurumDevamEdilmesin(); }

			int yeni_ind = ineSira - 1;



			await OrtElz.OnZalsafenPlatform.InvokeOnMainThread(() =>
			{
				gecerliObje.sluj_kalems_normal.Move(ind_bu, yeni_ind);
			});
			return _IslemSonucu.verOlumluCevap();
		}

		public void Tiklandi_TarihShimdi()
		{
			gecerliObje.Tarihi = DateTime.Now;
		}

		public void Tiklandi_PrintKopyaSayisi()
		{
			if (!OrtElz.terminalCur.izinler_Fatura.izin_PrintIcinKopyaSayisiniDegistirebilir)
			{ return; }

			long newKod = OrtElz.terminalCur.izinler_Fatura.baska_PrintIcinKopyaSayisi;
			if (newKod < 2) { newKod = 2; }


			if (PrintKopyaSayisi < newKod)
			{
				PrintKopyaSayisi++;
			}
			else
			{ PrintKopyaSayisi = 0; }
		}
	}
}
