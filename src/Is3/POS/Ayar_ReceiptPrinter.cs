/*
 * Holds receipt printer settings and sends receipts to the printer. The settings are serialized to
 * XML through YAXLib and to JSON through Newtonsoft; for XML, only attributed fields are written.
 * Each setter raises a property-changed notification. Some setters clamp or reject values outside
 * a range. The static GonderReceiptPrintere overloads tidy the receipt lines and add the
 * configured commands and feed lines. They join the lines into one or more text blocks and apply
 * letter casing and character conversion through CevirTmHarflere. The blocks are encoded to bytes,
 * the logo and feed-back bytes are put in front, and the result goes to the generic sender and to
 * _GonderTo_NetworkPrinter.
 */
#region using
using Obnero.Ortak;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Text;
using System.Threading.Tasks;
using YAXLib;
using YAXLib.Attributes;
using YAXLib.Enums;

#endregion

namespace Is3.POS
{
  [YAXSerializableType(FieldsToSerialize = YAXSerializationFields.AttributedFieldsOnly)]
  [JsonObject(MemberSerialization = MemberSerialization.OptIn)]
  public class Ayar_ReceiptPrinter : AyarPOS_Base
  {
    public static string DefaultFileName { get { return OrtElz.POS_Baska.fileName_receiptPrinter; } }
    string _bellik = OrtElz.BOSH;
    /// <summary>
    /// Printer type as a long. It starts as GenericText, and the setter maps 0 back to GenericText.
    /// </summary>
    long _EnjamynGornusi = YrdStrFormat.Degeri(enTip_ReceiptPrinter.GenericText);
    long _TextEncoding = YrdStrFormat.Degeri(enTip_TextEncoding.English_ASCII);
    long _HarfCasing = YrdStrFormat.Degeri(Is3.Tipler.enTip_CharacterCasing.AsIs);
    string _cmdBeforePrint;
    string _cmdAfterPrint;
    string _ceginSonundakyHat;
    string _printerNameOrIp;
    int _inineHarpSany_Jemi;
    int _inineHarpSany_Haryt;
    int _sonundanBosSetirSany;
    int _port;
    int _cepdenBosHarpSany;
    /// <summary>
    /// Raw pause value. The PauseBetweenPrintInMs getter replaces any value outside 50..2000 with
    /// 50.
    /// </summary>
    long _PauseBetweenPrintInMs = 50L;

    string _cmd_bold_on;
    string _cmd_bold_off;

    int _PrintInBlocksOfNumberOfLines;

    #region Properties
    [YAXSerializableField]
    [JsonProperty]
    public override long EnjamynGornusi
    {
      get { return _EnjamynGornusi; }
      set
      {
        // A zero value, for example from deserialization with the element missing, falls back to
        // GenericText rather than storing 0.
        if (value == 0l)
        {
          _EnjamynGornusi = YrdStrFormat.Degeri(enTip_ReceiptPrinter.GenericText);
        }
        else
        {
          _EnjamynGornusi = value;
        }
        OnPropertyChanged(nameof(EnjamynGornusi));
        // The IsPortVisible, IsVisibleBlokOfNumberOfLines and IsSearchForBluetoothPrintersVisible
        // setters ignore the assigned value and only raise notifications. Bound views then re-read
        // getters that depend on the new printer type.
        IsPortVisible = false;
        IsVisibleBlokOfNumberOfLines = false;
        IsSearchForBluetoothPrintersVisible = false;
      }
    }
    /// <summary>
    /// If the XML element is missing, YAXLib keeps going and uses 1 as the value. The value is cast
    /// to enTip_TextEncoding in CevirTmHarflere and GonderReceiptPrintere.
    /// </summary>
    [YAXErrorIfMissed(YAXExceptionTypes.Ignore, DefaultValue = 1L)]
    [YAXSerializableField]
    [JsonProperty]
    public long TextEncoding
    {
      get { return _TextEncoding; }
      set
      {
        _TextEncoding = value;
        OnPropertyChanged(nameof(TextEncoding));
      }
    }
    [YAXSerializableField]
    [JsonProperty]
    public string komutBeforePrint
    {
      set
      {
        _cmdBeforePrint = value.SafeString();
        OnPropertyChanged(nameof(komutBeforePrint));
      }
      get { return _cmdBeforePrint; }
    }
    [YAXSerializableField]
    [JsonProperty]
    public string komutAfterPrint
    {
      set
      {
        _cmdAfterPrint = value.SafeString();
        OnPropertyChanged(nameof(komutAfterPrint));
      }
      get { return _cmdAfterPrint; }
    }
    [YAXSerializableField]
    [JsonProperty]
    public string printerNameOrIp
    {
      set
      {
        _printerNameOrIp = value.SafeString();
        OnPropertyChanged(nameof(printerNameOrIp));
      }
      get { return _printerNameOrIp; }
    }
    [YAXSerializableField]
    [JsonProperty]
    public int sondanBosSatirSayisi
    {
      get { return _sonundanBosSetirSany; }
      set
      {
        // Values outside 0..99 are dropped without a notification, so the previous count stays.
        // The count sets how many OrtElz.NOKTA lines are appended and how many lines the feed-back
        // command uses.
        if (value < 0 || value > 99) return;
        _sonundanBosSetirSany = value;
        OnPropertyChanged(nameof(sondanBosSatirSayisi));
      }
    }
    [YAXSerializableField]
    [YAXErrorIfMissed(YAXExceptionTypes.Ignore, DefaultValue = 0)]
    [JsonProperty]
    public int cepdenBosHarpSany
    {
      get { return _cepdenBosHarpSany; }
      set
      {
        // Out-of-range values (below 0 or above 10) are ignored and the old value is kept.
        if (value < 0 || value > 10) return;
        _cepdenBosHarpSany = value;
        OnPropertyChanged(nameof(cepdenBosHarpSany));
      }
    }
    [YAXSerializableField]
    [JsonProperty]
    public int inineHarpSany_Jemi
    {
      get
      {
        int ss = _inineHarpSany_Jemi;
        return ss;
      }
      set
      {
        // Values below 15 are ignored. The field stays 0 until a valid value is assigned; the
        // constructor sets 38.
        if (value < 15) return;
        _inineHarpSany_Jemi = value;
        OnPropertyChanged(nameof(inineHarpSany_Jemi));
      }
    }
    [YAXSerializableField]
    [JsonProperty]
    public int inineHarpSany_Haryt
    {
      get
      {
        // The getter never reports less than 5, even if the field holds a smaller value.
        if (_inineHarpSany_Haryt < 5) return 5;
        return _inineHarpSany_Haryt;
      }
      set
      {
        if (value < 5) return;
        _inineHarpSany_Haryt = value;
        OnPropertyChanged(nameof(inineHarpSany_Haryt));
      }
    }
    [YAXSerializableField]
    [YAXErrorIfMissed(YAXExceptionTypes.Ignore, DefaultValue = 0L)]
    [JsonProperty]
    public long HarfCasing
    {
      get { return _HarfCasing; }
      set
      {
        _HarfCasing = value;
        OnPropertyChanged(nameof(HarfCasing));
      }
    }
    [YAXSerializableField]
    [YAXErrorIfMissed(YAXExceptionTypes.Ignore)]
    [JsonProperty]
    public string ceginSonundakyHat
    {
      get { return _ceginSonundakyHat; }
      set
      {
        _ceginSonundakyHat = value.SafeString();
        OnPropertyChanged(nameof(ceginSonundakyHat));
      }
    }
    [YAXSerializableField]
    [YAXErrorIfMissed(YAXExceptionTypes.Ignore)]
    [JsonProperty]
    public string bellik
    {
      get { return _bellik; }
      set
      {
        _bellik = value.SafeString();
        OnPropertyChanged(nameof(bellik));
      }
    }
    [YAXSerializableField]
    [YAXErrorIfMissed(YAXExceptionTypes.Ignore, DefaultValue = true)]
    [JsonProperty]
    public bool doPrintLogoIfExists
    {
      get { return _doPrintLogoIfExists; }
      set
      {
        _doPrintLogoIfExists = value;
        OnPropertyChanged(nameof(doPrintLogoIfExists));
      }
    }
    bool _doPrintLogoIfExists = true;

    [YAXSerializableField]
    [YAXErrorIfMissed(YAXExceptionTypes.Ignore, DefaultValue = false)]
    [JsonProperty]
    public bool doUseFeedLinesBackFunction
    {
      get { return _doUseFeedLinesBackFunction; }
      set
      {
        _doUseFeedLinesBackFunction = value;
        OnPropertyChanged(nameof(doUseFeedLinesBackFunction));
      }
    }
    bool _doUseFeedLinesBackFunction;

    [YAXSerializableField]
    [JsonProperty]
    public int port
    {
      get { return _port; }
      set
      {
        // Negative ports are ignored. The constructor sets 9100, and _GonderTo_NetworkPrinter
        // passes the port to NetworkPrinter.Print.
        if (value < 0) return;
        _port = value;
        OnPropertyChanged(nameof(port));
      }
    }
    [YAXSerializableField]
    [YAXErrorIfMissed(YAXExceptionTypes.Ignore, DefaultValue = 0)]
    [JsonProperty]
    public int PrintInBlocksOfNumberOfLines
    {
      get { return _PrintInBlocksOfNumberOfLines; }
      set
      {
        // Unlike the other range checks, out-of-range input resets the value to 0 instead of being
        // ignored. GonderReceiptPrintere only splits text into blocks when the value is above 5,
        // so 1..5 act like 0.
        if (value < 0 || value > 100)
        {
          _PrintInBlocksOfNumberOfLines = 0;
        }
        else
        {
          _PrintInBlocksOfNumberOfLines = value;
        }
        OnPropertyChanged(nameof(PrintInBlocksOfNumberOfLines));
      }
    }
    [YAXSerializableField]
    [YAXErrorIfMissed(YAXExceptionTypes.Ignore, DefaultValue = 50l)]
    [JsonProperty]
    public long PauseBetweenPrintInMs
    {
      get
      {
        // Clamp on read. For example, a stored 3000 or 20 is reported as 50, while 500 is reported
        // unchanged.
        if (_PauseBetweenPrintInMs < 50 || _PauseBetweenPrintInMs > 2000)
        {
          return 50L;
        }
        return _PauseBetweenPrintInMs;
      }
      set
      {
        _PauseBetweenPrintInMs = value;
        OnPropertyChanged(nameof(PauseBetweenPrintInMs));
      }
    }

    [YAXSerializableField]
    [YAXErrorIfMissed(YAXExceptionTypes.Ignore)]
    [JsonProperty] public string cmd_bold_on { get; set; }
    [YAXSerializableField]
    [YAXErrorIfMissed(YAXExceptionTypes.Ignore)]
    [JsonProperty] public string cmd_bold_off { get; set; }

    #endregion

    #region Constructor
    /// <summary>
    /// Every default is assigned through its property setter, so notifications fire and the setter
    /// rules apply. The footer line comes from the localized text resource.
    /// </summary>
    public Ayar_ReceiptPrinter()
    {
      EnjamynGornusi = YrdStrFormat.Degeri(enTip_ReceiptPrinter.GenericText);
      TextEncoding = YrdStrFormat.Degeri(enTip_TextEncoding.English_ASCII);
      HarfCasing = YrdStrFormat.Degeri(Is3.Tipler.enTip_CharacterCasing.AsIs);
      PrintInBlocksOfNumberOfLines = 0;
      komutAfterPrint = OrtElz.BOSH;
      komutBeforePrint = OrtElz.BOSH;
      printerNameOrIp = OrtElz.POS_Baska.defaultPrinterName;
      sondanBosSatirSayisi = 5;
      inineHarpSany_Jemi = 38;
      inineHarpSany_Haryt = 22;
      bellik = OrtElz.BOSH;
      port = 9100;
      doPrintLogoIfExists = true;
      doUseFeedLinesBackFunction = false;
      cmd_bold_off = OrtElz.POS_Baska.defaultCmdBoldOff;
      cmd_bold_on = OrtElz.POS_Baska.defaultCmdBoldOn;
      ceginSonundakyHat = Dil.klYazi.ToYazi(enYazilar.receiptPrinter_footNote_bizdenSowdanyzaSagBolun, false);
      PauseBetweenPrintInMs = 50;
    }
    #endregion

    #region Methods

    /// <summary>
    /// The object initializer runs after the constructor and overrides its defaults. _AsIs encoding
    /// means CevirTmHarflere leaves characters unchanged and GonderReceiptPrintere encodes as
    /// UTF-8. The line widths are 128 and 72.
    /// </summary>
    public static Ayar_ReceiptPrinter fnAyarForSms()
    {
      return new Ayar_ReceiptPrinter
      {
        EnjamynGornusi = YrdStrFormat.Degeri(enTip_ReceiptPrinter.GenericText),
        HarfCasing = YrdStrFormat.Degeri(Is3.Tipler.enTip_CharacterCasing.AsIs),
        TextEncoding = YrdStrFormat.Degeri(enTip_TextEncoding._AsIs),
        inineHarpSany_Jemi = 128,
        inineHarpSany_Haryt = 72
      };
    }

    /// <summary>
    /// Applies letter casing first, then character conversion. AsIs casing, or any value other than
    /// LowerCase or UpperCase, leaves the case unchanged.
    /// </summary>
    public string CevirTmHarflere(string girdi)
    {
      var ayr = this;
      if (ayr.HarfCasing != YrdStrFormat.Degeri(Tipler.enTip_CharacterCasing.AsIs))
      {
        if (ayr.HarfCasing == YrdStrFormat.Degeri(Tipler.enTip_CharacterCasing.LowerCase))
        {
          girdi = girdi.ToLower();
        }
        else if (ayr.HarfCasing == YrdStrFormat.Degeri(Tipler.enTip_CharacterCasing.UpperCase))
        {
          girdi = girdi.ToUpper();
        }
      }

      // Each supported encoding calls TmKarakterleriCevir with its own pair of flags; Turkmen_852
      // and Turkish_857 share the same flags. Any other encoding, including _AsIs, returns the
      // text after casing only.
      var tec = (enTip_TextEncoding)ayr.TextEncoding;
      if (tec == enTip_TextEncoding.English_ASCII) return UzantilarOrtak.TmKarakterleriCevir(girdi, true, true);
      if (tec == enTip_TextEncoding.Russian_866) return UzantilarOrtak.TmKarakterleriCevir(girdi, false, true);
      if (tec == enTip_TextEncoding.Turkmen_852) return UzantilarOrtak.TmKarakterleriCevir(girdi, true, false);
      if (tec == enTip_TextEncoding.Turkish_857) return UzantilarOrtak.TmKarakterleriCevir(girdi, true, false);
      return girdi;
    }

    #endregion

    #region Computed Properties
    public bool IsRealPrinter
    {
      // True for every printer type except NoneExists.
      get { return (this.EnjamynGornusi != YrdStrFormat.Degeri(enTip_ReceiptPrinter.NoneExists)); }
    }
    public bool IsPortVisible
    {
      get => this.EnjamynGornusi == YrdStrFormat.Degeri(enTip_ReceiptPrinter.Network);
      set { OnPropertyChanged(nameof(IsPortVisible)); }
    }
    public bool IsVisibleBlokOfNumberOfLines
    {
      get => this.EnjamynGornusi == YrdStrFormat.Degeri(enTip_ReceiptPrinter.GenericText) || this.EnjamynGornusi == YrdStrFormat.Degeri(enTip_ReceiptPrinter.Network);
      set { OnPropertyChanged(nameof(IsVisibleBlokOfNumberOfLines)); }
    }
    public bool IsSearchForBluetoothPrintersVisible
    {
      get => this.EnjamynGornusi == YrdStrFormat.Degeri(enTip_ReceiptPrinter.GenericText) && OrtElz.isMobileApp;
      set { OnPropertyChanged(nameof(IsSearchForBluetoothPrintersVisible)); }
    }
    public bool IsEscPosPrinter
    {
      // The same test as IsVisibleBlokOfNumberOfLines: GenericText or Network counts as ESC/POS.
      get => this.EnjamynGornusi == YrdStrFormat.Degeri(enTip_ReceiptPrinter.GenericText) || this.EnjamynGornusi == YrdStrFormat.Degeri(enTip_ReceiptPrinter.Network);
    }
    #endregion

    #region Static methods

    public static string _olushtur_usb_device_ismini(int vendor_id, int product_id)
    {
      // Fills OrtElz.Baska.isimUsbDeviceTemplate with the vendor id as argument 0 and the product
      // id as argument 1.
      string r = string.Format(OrtElz.Baska.isimUsbDeviceTemplate, vendor_id, product_id);
      return r;
    }

    /// <summary>
    /// Sends the jobs one at a time, in order, awaiting each send before the next. The pause
    /// between jobs applies only when the logo-pause setting is on and a logo exists.
    /// </summary>
    public static async Task GonderReceiptPrintere(IEnumerable<YekePosPrinterIshi> ishler)
    {
      foreach (var ishi in ishler)
      {
        await GonderReceiptPrintere(ishi);

        if (Is3.Islemler.Kesh.AyarBu.whenLogoExistsUsePauseBetweenReceiptPrints)
        {
          if (Is3.Islemler.Kesh.AyarBu.Logo != null)
          {
            // PauseSecondsBetweenPrints is converted to milliseconds and truncated to int, so 1.5
            // waits 1500 ms; a value of 0 falls back to 2000 ms. The wait also follows the last
            // job.
            if(Is3.Islemler.Kesh.PauseSecondsBetweenPrints != 0)
            {
              await Is3.VMler.vmBase._fnAzajykGarash((int)(Is3.Islemler.Kesh.PauseSecondsBetweenPrints * 1000));
            }
            else
            {
              await Is3.VMler.vmBase._fnAzajykGarash(2000);
            }
          }
        }
      }
    }

    public static async Task GonderReceiptPrintere(YekePosPrinterIshi ishBu)
    {
      await GonderReceiptPrintere(ishBu.printer, ishBu.lstSatirlar, ishBu.lstBytes_printBeforeAll);
    }

    public static async Task GonderReceiptPrintere(Ayar_ReceiptPrinter ayr, List<string> hemmeSetirler, List<byte> lstBytesToPrintBeforeAll)
    {
      // Nothing is sent when the printer name or IP is empty or a minus, as decided by
      // isBoshOrMinus.
      if (ayr.printerNameOrIp.isBoshOrMinus()) return;

      List<string> lstGonder = new List<string>();
      List<byte[]> lstGonderIcinBytes = new List<byte[]>();
      // Caller-supplied raw bytes become the first byte array, ahead of all text blocks.
      if (lstBytesToPrintBeforeAll.isVarElemanBunda())
      {
        lstGonderIcinBytes.Add(lstBytesToPrintBeforeAll.ToArray());
      }

      // Collapses runs of empty lines into one. A line counts as empty when SafeString() equals
      // OrtElz.BOSH. The seed entry only serves as the previous line for the first input line, and
      // it is removed afterwards. For example, A, empty, empty, B becomes A, empty, B.
      var needReset = new List<string>() { OrtElz.NOKTA, };
      foreach (var setir1 in hemmeSetirler)
      {
        if (setir1.SafeString() != OrtElz.BOSH)
        {
          needReset.Add(setir1);
        }
        else if (needReset.Last().SafeString() != OrtElz.BOSH)
        {
          needReset.Add(setir1);
        }

      }
      needReset.RemoveAt(0);

      // The caller's list is replaced by the new list, so the inserts and appends below never
      // change the list that was passed in.
      hemmeSetirler = needReset;

      if (ayr.komutBeforePrint.SafeString() != OrtElz.BOSH)
      {
        // The before-print command is converted by CevirOPOS_Stringa and placed as the first line,
        // so it travels as text within the first block.
        hemmeSetirler.Insert(0, ayr.komutBeforePrint.CevirOPOS_Stringa());
      }
      if (ayr.sondanBosSatirSayisi > 0)
      {
        // Appends sondanBosSatirSayisi copies of OrtElz.NOKTA, then the after-print command, so
        // the command follows the trailing lines.
        Enumerable.Repeat(OrtElz.NOKTA, ayr.sondanBosSatirSayisi)
                 .DoForEach(nokat => hemmeSetirler.Add(nokat));
      }
      if (ayr.komutAfterPrint.SafeString() != OrtElz.BOSH)
      {
        hemmeSetirler.Add(ayr.komutAfterPrint.CevirOPOS_Stringa());
      }

      // Splitting applies only for Network or GenericText printers with a block size above 5. Each
      // group from DoPartition is joined with newlines and converted on its own, giving one
      // string, and later one byte array, per group. In every other case the whole receipt becomes
      // a single string.
      if (ayr.PrintInBlocksOfNumberOfLines > 5)
      {
        if (ayr.EnjamynGornusi == YrdStrFormat.Degeri(enTip_ReceiptPrinter.Network) || ayr.EnjamynGornusi == YrdStrFormat.Degeri(enTip_ReceiptPrinter.GenericText))
        {
          var lstListler = hemmeSetirler.DoPartition(ayr.PrintInBlocksOfNumberOfLines);
          foreach (var sdr in lstListler)
          {
            var hasyla = ayr.CevirTmHarflere(string.Join(OrtElz.NEWLINE, sdr));
            lstGonder.Add(hasyla);
          }
        }
        else
        {
          var hasyla = ayr.CevirTmHarflere(string.Join(OrtElz.NEWLINE, hemmeSetirler));
          lstGonder.Add(hasyla);
        }
      }
      else
      {
        var hasyla = ayr.CevirTmHarflere(string.Join(OrtElz.NEWLINE, hemmeSetirler));
        lstGonder.Add(hasyla);
      }

      // ASCII is the default for English_ASCII and any unlisted encoding, and _AsIs uses UTF-8.
      // For the three code-page encodings, the number YrdStrFormat.Degeri returns for the enum
      // value is passed to Encoding.GetEncoding as the code page.
      Encoding akgt = Encoding.ASCII;
      var tec = (enTip_TextEncoding)ayr.TextEncoding;

      if (tec == enTip_TextEncoding._AsIs)
      {
        akgt = Encoding.UTF8;
      }
      else if (tec == enTip_TextEncoding.Russian_866
        || tec == enTip_TextEncoding.Turkmen_852
        || tec == enTip_TextEncoding.Turkish_857)
      {
        akgt = Encoding.GetEncoding((int)YrdStrFormat.Degeri(tec));
      }

      foreach (string str in lstGonder)
      {
        lstGonderIcinBytes.Add(akgt.GetBytes(str));
      }

      // Both inserts go at index 0, so the final order is: feed-back command, logo, caller bytes,
      // then the text blocks.
      if (ayr.doPrintLogoIfExists && Is3.Islemler.Kesh.AyarBu.Logo != null)
      {
        lstGonderIcinBytes.Insert(0, Is3.Islemler.Kesh.AyarBu.Logo.fnVerByteHalini());
      }

      if (ayr.doUseFeedLinesBackFunction)
      {
        // The feed-back command uses the same count as the trailing lines. fnFeedLines replaces a
        // count outside 0..255 with 5.
        lstGonderIcinBytes.Insert(0, KomutlarPOS.fnFeedLines(ayr.sondanBosSatirSayisi, true));
      }


      // Both senders get the same list. _GonderTo_NetworkPrinter returns at once unless the
      // printer type is Network.
      await OrtElz.GlobalFns.SendToGenericReceiptPrinter(ayr, lstGonderIcinBytes);
      await _GonderTo_NetworkPrinter(ayr, lstGonderIcinBytes);




    }

    /// <summary>
    /// Sends each byte array in order over NetworkPrinter.Print. It stops at the first array that
    /// reports failure, so later arrays are not sent. After each successful array, including the
    /// last, it waits PauseBetweenPrintInMs, which the getter keeps within 50..2000 ms.
    /// </summary>
    public static async Task _GonderTo_NetworkPrinter(Ayar_ReceiptPrinter ayr, List<byte[]> lstGonderIcinBytes)
    {
      if (ayr.EnjamynGornusi != YrdStrFormat.Degeri(enTip_ReceiptPrinter.Network)) return;


      foreach (var bytes in lstGonderIcinBytes)
      {
        var printed = NetworkPrinter.Print(bytes, ayr.printerNameOrIp, ayr.port);
        if (printed == false)
        {
          break;
        }

        await Is3.VMler.vmBase._fnAzajykGarash((int)ayr.PauseBetweenPrintInMs);
      }

    }

    #endregion
  }
}
