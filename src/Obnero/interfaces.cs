/*
 * Declares the contracts between shared code and each host platform, plus small helper contracts.
 * I_MyGlobalFns and I_PlatformZalsafen expose host services as members, most of them returning
 * Task so callers await dialogs, printing, device access and storage. UI objects cross the
 * boundary typed as object. The remaining interfaces describe id and name pairs, paged item
 * providers, serialization, view holders and marking of search results.
 */
using System;
using System.Collections.Generic;
using AvaCommon;

namespace Obnero
{
    public interface I_MyGlobalFns
    {
        /// <summary>
        /// This is a settable delegate, unlike the Task-returning method of the same name on
        /// I_PlatformZalsafen; the two are separate members with different shapes.
        /// </summary>
        System.Action fnForceCloseTheApp { get; set; }
        Obnero.Ortak._IslemSonucu fnNetOffice_print_excel_file(string file_name, long copies);
        Obnero.Ortak._IslemSonucu fnPrintPdfOnMacAndLinux(string pdf_file_path);
        void fnSetUpSqliteProvider();
        void fnSetUpSqlitePragmas(SQLite.SQLiteConnection dcon);
        System.Threading.Tasks.Task fnToggleAppMode_FullOrDraft();
        System.Threading.Tasks.Task<Obnero.Ortak._IslemSonucu> fnSendSms(string mesaj, string recipient);
        System.Threading.Tasks.Task<System.Collections.Generic.List<UtilsTorrizo.IdToString<string>>> fnFindBluetoothDevices();
        System.Threading.Tasks.Task<System.Collections.Generic.List<UtilsTorrizo.IdToString<string>>> fnFindUsbDevices();
        /// <summary>
        /// Each byte array in the list is a separate buffer, passed along with the printer settings
        /// in ayr.
        /// </summary>
        System.Threading.Tasks.Task<Obnero.Ortak._IslemSonucu> SendToGenericReceiptPrinter(Is3.POS.Ayar_ReceiptPrinter ayr, System.Collections.Generic.List<byte[]> lstGonderIcinBytes);
        string fnGetUniqueId();
        /// <summary>
        /// doShowPleaseWait defaults to true, so a caller that wants a silent read must pass false.
        /// </summary>
        System.Threading.Tasks.Task<Obnero.Ortak._IslemSonucu> fnReadGpsCoordinatesFromDevice(bool doShowPleaseWait = true);
        /// <summary>
        /// Returns object, so the caller casts it to the host's view type.
        /// </summary>
        object fnCreateWebView(string html);
        System.Threading.Tasks.Task fnPlayAudio(string file_path);
        System.Threading.Tasks.Task OpenFileUsingLauncher(string file);
        System.Threading.Tasks.Task<string> fnTakePhoto();
        string fnPhotoCacheDirectory();
        System.Threading.Tasks.Task fnOpenUrlNative(string uri);
        System.Threading.Tasks.Task<string> fnSecureStorage_Get(string key);
        System.Threading.Tasks.Task fnSecureStorage_Set(string key, string value);
        /// <summary>
        /// deleteFilesAfterJob tells the host whether to remove the listed files once the print job
        /// is done.
        /// </summary>
        System.Threading.Tasks.Task<Obnero.Ortak._IslemSonucu> fnPrintImages(
            System.Collections.Generic.List<string> lst_files, bool deleteFilesAfterJob);
        System.Threading.Tasks.Task<bool> fnDisplayImageWithDownloadOption(string file_name);
    }
}





namespace Obnero.Ortak
{
    public interface _I_Id<TipiID>
    {
        TipiID Id { get; set; }

    }
    public interface _I_IdAdi<TipiID>
    {
        TipiID I_sluj_Id { get; }

        string I_sluj_Adi { get; }
    }
    /// <summary>
    /// Unlike _I_Id&lt;T&gt;, whose Id is settable and generic, this Id is a read-only string; Adi
    /// and KoduTxt come from _I_AdiVeKoduTxt.
    /// </summary>
    public interface _I_IdVeAdiVeKoduTxt : _I_AdiVeKoduTxt
    {
        string Id { get; }



    }
    public interface _I_AdiVeKoduTxt
    {
        string Adi { get; }


        string KoduTxt { get; }
    }


    public interface I_UniqueId
    {
        Guid UniqueId { get; }
    }


    /// <summary>
    /// A consumer reads the total, then asks for slices; with a page size of 50, the third page is
    /// FetchRange(100, 50).
    /// </summary>
    public interface IItemsProvider<T>
    {
        int FetchCount();

        IList<T> FetchRange(int startIndex, int count);
    }
}






namespace Obnero.Ortak
{
    public interface ISerializerOrtak
    {
        string Serialize(object thisObject, bool doFormatOutput = true);
        /// <summary>
        /// The class constraint rules out value types; NonJenerikDeSeri covers types known only at
        /// run time.
        /// </summary>
        T DeSerialize<T>(string input) where T : class;

        object NonJenerikDeSeri(string input, Type tip);
        bool AreObjectsSame(object first, object second, bool useChangeDetectionAttribute);
    }





    public interface I_IcerikGorselTutucu
    {
        object IcerikGorselHali { get; set; }

        object DataContext { get; set; }

        Is3.VMler.vmTekIcerik modelBu { get; }
    }
}






namespace Obnero.Ortak.Arama
{
    /// <summary>
    /// Toggling takes a whole result row, but the check takes only an id string, so an
    /// implementation must map a row to the id it uses for lookup.
    /// </summary>
    public interface _IArama_IsMarked
    {
        void fnToggle_IsMarked(AramaNetije_TekSatir idBu);

        bool fnGet_IsMarked(string idBu);

        Func<string, object> fnTagGetter { get; set; }
    }
}






namespace Obnero.Ortak
{
    public interface I_PlatformZalsafen : I_InnerPlatform
    {

        System.Action AfterCacheInitiliazeCustom { get; set; }

        System.Collections.Generic.List<string> lstHddKeysLegit { get; }

        System.Threading.Tasks.Task fnPlaySound(string sound_name);

        System.Threading.Tasks.Task fnForceCloseTheApp();

        System.Threading.Tasks.Task fnOynatSesBarkodTapylmady();

        System.Threading.Tasks.Task fnOynatSesBarkodBulundu();

        System.Threading.Tasks.Task fnOynatSesShipBell();

        System.Threading.Tasks.Task fnOynatSesGaralamaGeldi();

        System.Threading.Tasks.Task fnOynatSetModalError();

        /// <summary>
        /// The Func&lt;Task&gt; overload takes async work and the Action overload takes synchronous
        /// work; both return Task, so callers can await the switch to the main thread.
        /// </summary>
        System.Threading.Tasks.Task InvokeOnMainThread(Func<System.Threading.Tasks.Task> bunu);

        System.Threading.Tasks.Task InvokeOnMainThread(Action bunu);

        System.Threading.Tasks.Task<_IslemSonucu> AnahtarKontrolu_HDD2016();


        /// <summary>
        /// withSerialNumbersOnly defaults to true.
        /// </summary>
        System.Threading.Tasks.Task<System.Collections.Generic.List<Is3.Lisans.Utils.HardDrive>> fnGetHddDrives(bool withSerialNumbersOnly = true);

        /// <summary>
        /// A Task method that sits beside the settable AfterCacheInitiliazeCustom delegate declared
        /// above.
        /// </summary>
        System.Threading.Tasks.Task AfterCacheInitiliaze();

        string fnGetDeviceName();

        System.Threading.Tasks.Task<_IslemSonucu> fnSendSms(string mesaj, string recipient);

        System.Threading.Tasks.Task<Ikili<string, string>> fnGetIdForSystemDisk();

        System.Threading.Tasks.Task fnRunExternalApp(string appPath);

        System.Threading.Tasks.Task fnSetBackground();

        /// <summary>
        /// Each message box comes in a plain-string form and an enYazilar form; baslik defaults to
        /// null.
        /// </summary>
        System.Threading.Tasks.Task MsgBox_Hata(string mesaj, string baslik = null);
        System.Threading.Tasks.Task MsgBox_Hata(Is3.enYazilar mesaj, string baslik = null);


        System.Threading.Tasks.Task MsgBox_Basit(string msj, string baslik = null);
        System.Threading.Tasks.Task MsgBox_Basit(Is3.enYazilar msj, string baslik = null);

        /// <summary>
        /// Resolves to whether Yes was chosen.
        /// </summary>
        System.Threading.Tasks.Task<bool> MsgBox_WasYesClicked(string msj, string baslik = null);
        System.Threading.Tasks.Task<bool> MsgBox_WasYesClicked(Is3.enYazilar msj, string baslik = null);


        System.Threading.Tasks.Task<string> fn_PromptInput(string title);
        /// <summary>
        /// data_default is the text the prompt starts with.
        /// </summary>
        System.Threading.Tasks.Task<string> fn_PromptInput(string title, string data_default);


        System.Threading.Tasks.Task<string> fn_PromptPassword(string title);


        System.Threading.Tasks.Task<string> Clipboard_GetText();


        System.Threading.Tasks.Task Clipboard_SetText(string text);


        object ToPlatformColor(Is3.Tipler.enRenk myColor);


        /// <summary>
        /// lstFilters defaults to null; each filter pairs a string with a list of strings.
        /// </summary>
        System.Threading.Tasks.Task<lantafenStorageItem> VerDosyaAdini_OpenIcin_Generic(System.Collections.Generic.List<Ikili<string, System.Collections.Generic.List<string>>> lstFilters = null);


        System.Threading.Tasks.Task<lantafenStorageItem> VerDosyaAdini_SaveIcin_Generic(string filtre = null, string defaultFileName = null);

        System.Threading.Tasks.Task<string> fn_GetProposedCouchdbDabaseLocation();

        /// <summary>
        /// Paired with fnBeklePenceresi_Stop; the string overload's text defaults to null.
        /// </summary>
        System.Threading.Tasks.Task fnBeklePenceresi_Start(string yazi = null);
        System.Threading.Tasks.Task fnBeklePenceresi_Start(Is3.enYazilar yazi);


        System.Threading.Tasks.Task fnBeklePenceresi_Stop();


        System.Threading.Tasks.Task fnRefreshTitle();


        System.Threading.Tasks.Task fnAboutProgram();

        System.Threading.Tasks.Task fnChangeLanguageOfUI();
        System.Threading.Tasks.Task fnShowChangeLog();

        System.Threading.Tasks.Task fnShowQrCodeFromInput(string withThisData);


        System.Threading.Tasks.Task fnRunGlobalCommand(Is3.VMler.vmBase komutHedefi, Is3.Islemler.enKomutIslet _hangi_komut);

        System.Threading.Tasks.Task<bool> fnHasOpenWndArama();

        /// <summary>
        /// Typed as enAppPart, the numbered section tree.
        /// </summary>
        enAppPart CurrentAppPart { get; }

        _IslemSonucu CanThisVmBeClosed(object datacontext);

        object fnMenuItem_ShowIds();


        object fnMenuItem_QrCodeFromInput();

        object fnMenuItem_KopyalaUrunleri(System.Collections.Generic.List<string> urunIdleri);

        void fnBeforeEkdKomutlari(Is3.Islemler.enKomutIslet komut);
    }
}
