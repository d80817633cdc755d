/*
 * Lets the user enter an unlock key for one year and month period and store it against this
 * machine's instance identity. On the first Loaded event it fetches that identity, shows its
 * identifiers, and, when a period was given, loads any key already stored for it. The OK button or
 * Enter rejects a second key for the period, checks the entered key's signature against the year
 * and month, then stores a copy of the identity carrying the key. The key can be typed, pasted
 * from the clipboard or read from a QR code image, and the synthetic id can be copied or shown as
 * a QR code.
 */
using Avalonia.Input;
using Avalonia.Interactivity;
using System;
using ZXing.ImageSharp;
using ZXing;

using Is3;
using Is3.Dil;
using Is3.Islemler;
using static Is3.Islemler.LisansYerli;

using Obnero.Ortak;

using static Obnero.Ortak.UzantilarOrtak;
using static Obnero.Ortak.OrtElz;
using cyrivio;

namespace Is3;


public partial class bskWnd_AylikLisans : MyDialogPresenter
{

    /// <summary>
    /// Key holds the year and Value the month, as the load handler copies them into grk; null from
    /// the parameterless constructor, so no stored key is looked up and OK does nothing.
    /// </summary>
    private Ikili<int, int> bu_ay_yil;
    /// <summary>
    /// Null until the load handler's first await completes.
    /// </summary>
    KisaLisans grk;
    /// <summary>
    /// When set, OK refuses to add another key for the period.
    /// </summary>
    KisaLisans kayitliAnahtar = null;
    /// <summary>
    /// Keeps the load handler's body to a single run even if Loaded fires again.
    /// </summary>
    private bool _wasUcInitalized;

    public bskWnd_AylikLisans() : this(null) { }
    public bskWnd_AylikLisans(Ikili<int, int> hangi_ay_yil)
    {
        bu_ay_yil = hangi_ay_yil;
        InitializeComponent();
        DoCloseOnEscape = true;

        async void fnYuklendi(object x, RoutedEventArgs y)
        {
            if (_wasUcInitalized) { return; }
            _wasUcInitalized = true;
            grk = await fnGetInstanceId();
            tb_hdd_serial.Text = grk.Id_Local;
            tb_info_onemli_dbid.Text = Islemler.Kesh.nfoDbUniqueId.dbIdentity.SafeString(); // 17.03.2024
            tb_sistem_disk.Text = grk.SystemDiskLetter;
            tb_instance_sentetik_id.Text = grk.Id_Sintetik;

            if (bu_ay_yil != null)
            {
                kayitliAnahtar = await Islemler.LisansYerli.ver_lisansi(bu_ay_yil.Key, bu_ay_yil.Value);
                lbl_hangiAyIcin.Text = Dil.klYazi.Anx_SPC(bu_ay_yil.Key.ToString()) + inSqBrackets(Dil.klYazi.Ay_Adi(bu_ay_yil.Value).inProbel());

                // Writing the period onto grk makes the copy saved by OK carry the year and month.
                this.grk.Tarih_Yil = bu_ay_yil.Key;
                this.grk.Tarih_Ay = bu_ay_yil.Value;


                if (kayitliAnahtar != null) // 18.11.2024
                {
                    txt_received_key.Text = kayitliAnahtar.SignatureForLisans;
                }

            }

            // Focusing the key box lets a pasted key be confirmed at once with Enter.
            txt_received_key.Focus(); // 07.06.2024
        }

        Loaded += fnYuklendi;

        if (kayitliAnahtar != null)
        { // 18.11.2024 
            txt_received_key.Text = kayitliAnahtar.SignatureForLisans;
        }
    }

    protected override void OnKeyDown(KeyEventArgs e)
    {
        if (e.Key == Key.Enter)
        { // 06.11.2024
            // Enter takes the same path as the OK button and is marked handled before the base
            // class sees it.
            this.tiklandi_ok(null, null);
            e.Handled = true;
        }
        base.OnKeyDown(e);
    }

    private async void tiklandi_ok(object sender, RoutedEventArgs e)
    {
        if (kayitliAnahtar != null) // 18.11.2024
        {
            await isHaltProcessingNeeded(_IslemSonucu.fnCiktiHata(enYazilar.licensekey_error_unlockKeyForThisPeriodAlreadyExists));
            return;
        }

        if (this.bu_ay_yil == null) { return; }
        string achar = this.txt_received_key.Text.SafeString();
        // Empty key text is ignored without a message.
        if (achar == BOSH) { return; }
        // The signature is checked against the period's year and month, so a key issued for
        // another month is rejected as a mismatch.
        if (await OrtElz.Lisans.ValidateSignature(bu_ay_yil.Key, bu_ay_yil.Value, achar) == false)
        {
            await isHaltProcessingNeeded(_IslemSonucu.fnCiktiHata(enYazilar.licensekey_error_unlockKeyMismatch));
            return;
        }
        // Only the deep copy gets the signature, so grk stays unchanged if adding fails and a
        // retry starts from the same identity.
        var kopya = grk.DerinKopyaJson();
        kopya.SignatureForLisans = achar;

        // The dialog stays open when adding reports a halt; only success shows the message and
        // closes.
        if (await isHaltProcessingNeeded(fnEkleLisans(kopya)))
        {
            return;
        }

        await OnZalsafenPlatform.MsgBox_Basit(enYazilar.licensekey_msg_keyWasAdded.ToYazi());
        this.Close();
    }

    async private void Tiklandi_SentetikIdToQrCode(object sender, RoutedEventArgs e)
    {
        string allac = this.tb_instance_sentetik_id.Text.SafeString();
        if (allac.isBosh()) return;
        await OnZalsafenPlatform.fnShowQrCodeFromInput(allac);
    }


    async private void Tiklandi_CopySentetikId(object sender, RoutedEventArgs e)
    {
        string allac = this.tb_instance_sentetik_id.Text.SafeString();
        if (allac.isBosh()) return;
        await OnZalsafenPlatform.Clipboard_SetText(allac);
        HataBelirsiz.fnMesajEkle(Dil.klYazi.Anx(Dil.klYazi.Anx_CLN(enYazilar.action_copypaste_copy), enYazilar.licensekey_uilabel_yourSyntheticIDtoBeSentUs));
    }


    async private void TiklandiReadFromFile(object sender, RoutedEventArgs e)
    {
        var f = await Helper_Excel.VerDosyaAdini_OpenIcin_Resim();
        if (f == null) { return; }
        var qr = new ZXing.ImageSharp.BarcodeReader<SixLabors.ImageSharp.PixelFormats.Rgba32>();
        try
        {
            var readableStream = await f.OpenReadAsync();
            // The image is converted to Rgba32 to match the reader's pixel type; errors while
            // opening or decoding are reported as messages, not thrown.
            var result = qr.Decode(SixLabors.ImageSharp.Image.Load(readableStream).CloneAs<SixLabors.ImageSharp.PixelFormats.Rgba32>());
            if (result != null && result.Text.isNotBoshOrMinus())
            {
                this.txt_received_key.Text = result.Text.SafeString();
                return;
            }
            // Reached when no code is found or its text fails isNotBoshOrMinus.
            await isHaltProcessingNeeded(_IslemSonucu.fnCiktiHata(enYazilar.other_category_undefined));
        }
        catch (Exception ex)
        {
            HataBelirsiz.fnMesajEkle(ex);
        }
    }


    async private void Tiklandi_PasteUnlockKey(object sender, RoutedEventArgs e)
    {
        string allac = (await OnZalsafenPlatform.Clipboard_GetText()).SafeString();
        // An empty clipboard leaves the current key text as it is.
        if (allac.isBosh()) return;
        this.txt_received_key.Text = allac;
    }




}
