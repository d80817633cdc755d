/*
 * Turns text into a Code 128 barcode image through the shared ZXing helper and checks that text
 * first. fnRender runs ValidateData itself, so empty or rejected data is replaced by a built-in
 * sample code and a barcode is still drawn. ValidateData rejects an empty string and any character
 * outside the allowed Code 128 alphabet.
 */
using System;
using System.Linq;
using Is3.Dil;
using Obnero.Ortak;
using ZXing;
using static Obnero.Ortak.Uzantilar_String;
using static Obnero.Ortak.OrtElz;

namespace Is3.Kimlik.Visual_Content
{
    public class Icerik_Barkod_Code128 : _Ortak_VisualContent
    {
        public override bool IsData_BindingSupported { get; } = true;
        public override bool IsData_StaticStringSupported { get; } = true;
        //
        public override string ContentDescription_Short => klYazi.ToYazi(enYazilar.priceLabel_contentType_barcode128);
        public override string ContentId { get; } = "lantevia_barkod_code128";
        /// <summary>
        /// Expression-bodied, so this 60 by 30 preview barcode is rendered anew on each read of the
        /// icon.
        /// </summary>
        public override object ContentDescription_Icon => Helper_ZXing.fnRenderBarcodeQrCode(BarcodeFormat.CODE_128, 60, 30, "0000011");
        //
        public override object fnRender(object data, double width, double height, bool forPrinting = false)
        {
            var z = data.SafeString();
            if (z.isBosh() || ValidateData(data).IsFailure)
            {
                z = Baska.sampleCode128barkode;
            }
            //
            return Helper_ZXing.fnRenderBarcodeQrCode(BarcodeFormat.CODE_128, (int)width, (int)height, z);
        }
        public override _IslemSonucu ValidateData(object data)
        {
            var z = data.SafeString();
            if (z == OrtElz.BOSH)
            {
                return _IslemSonucu.fnCiktiHata(klYazi.bosOlmamali(enYazilar.common_barcode_generally));
            }
            var zPattern = UtilsTorrizo.ConstantsTorrizo.Alphabets.allowfor_barcode_code128;
            // One disallowed character anywhere fails the whole value, and the error message
            // appends the full allowed alphabet.
            if (z.Any(bir => !zPattern.Contains(bir)))
            {
                return _IslemSonucu.fnCiktiHata(klYazi.Anx_CLN(enYazilar.priceLabel_barcode128_onlyTheseSymbolsAreAllowed) + zPattern);
            }
            return _IslemSonucu.verOlumluCevap();
        }
    }
}
