/*
 * Renders any text as a QR code image through the shared ZXing helper, with no content check of
 * its own in this class. An empty string is replaced by the application name so that something is
 * still drawn.
 */
using Obnero.Ortak;
using Is3.Dil;
using ZXing;


namespace Is3.Kimlik.Visual_Content
{
    public class Icerik_Barkod_QrCode : _Ortak_Surat
    {
        public override bool IsData_BindingSupported { get; } = true;
        public override bool IsData_StaticStringSupported { get; } = true;
        //
        public override string ContentDescription_Short => klYazi.ToYazi(enYazilar.priceLabel_contentType_qrCode);
        public override string ContentId { get; } = "lantevia_barkod_qrcode";
        /// <summary>
        /// The preview icon is square, 60 by 60, unlike the 60 by 30 previews of the linear
        /// barcodes.
        /// </summary>
        public override object ContentDescription_Icon => Helper_ZXing.fnRenderBarcodeQrCode(BarcodeFormat.QR_CODE, 60, 60, OrtElz.APP_NAME);
        public override object fnRender(object data, double width, double height, bool forPrinting = false)
        {
            var z = data.SafeString();
            if (z == OrtElz.BOSH)
            {
                z = OrtElz.APP_NAME;
            }
            return Helper_ZXing.fnRenderBarcodeQrCode(BarcodeFormat.QR_CODE, (int)width, (int)height, z);
        }
    }
}
