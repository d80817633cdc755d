/*
 * Renders digit strings as EAN-8 or EAN-13 barcodes through the shared ZXing helper. ValidateData
 * accepts only non-empty strings of exactly 8 or 13 digits whose last digit matches what the
 * checksum helper returns for the preceding digits. fnRender calls ValidateData, swaps failing
 * data for a sample code completed by the same checksum helper, and then picks the barcode format
 * from the final length.
 */
using Obnero.Ortak;
using Is3.Dil;
using ZXing;

namespace Is3.Kimlik.Visual_Content
{
    public class Icerik_Barkod_EAN_8_13 : _Ortak_VisualContent
    {
        public override bool IsData_BindingSupported { get; } = true;
        public override bool IsData_StaticStringSupported { get; } = true;
        //
        public override string ContentDescription_Short => klYazi.ToYazi(enYazilar.priceLabel_contentType_barcodeEAN_8_13);
        public override string ContentId { get; } = "lantevia_barkod_ean_8_13";
        public override object ContentDescription_Icon => Helper_ZXing.fnRenderBarcodeQrCode(BarcodeFormat.EAN_8, 60, 30, UzantilarOrtak.fnBarkodWithChecksum_EAN_8_13("0000011").Item2);
        public override object fnRender(object data, double width, double height, bool forPrinting = false)
        {
            var z = data.SafeString();
            if (z.isBosh() || ValidateData(data).IsFailure)
            {
                z = UzantilarOrtak.fnBarkodWithChecksum_EAN_8_13(OrtElz.Baska.sampleEAN8ve13barkode).Item2;
            }
            // 
            var zBcFormat = BarcodeFormat.EAN_13;
            // Length alone picks the format: 8 characters give EAN-8, and anything else, including
            // a 13-digit value, stays EAN-13.
            if (z.Length == 8)
            {
                zBcFormat = BarcodeFormat.EAN_8;
            }
            //
            return Helper_ZXing.fnRenderBarcodeQrCode(zBcFormat, (int)width, (int)height, z);
        }
        public override _IslemSonucu ValidateData(object data)
        {
            var z = data.SafeString();
            //
            if (z == OrtElz.BOSH)
            {
                return _IslemSonucu.fnCiktiHata(klYazi.bosOlmamali(enYazilar.common_barcode_generally));
            }
            //
            if (z.Length != 8 && z.Length != 13)
            {
                return _IslemSonucu.fnCiktiHata(enYazilar.priceLabel_barcodeEAN_8_13_shouldOnlyBe8or13digits);
            }
            if (!z.fnAreNumbersOnly())
            {
                return _IslemSonucu.fnCiktiHata(enYazilar.priceLabel_barcodeEAN_8_13_shouldOnlyContainDigits);
            }
            // The last digit is dropped and recomputed. For a 13-digit input, the 12-digit prefix
            // goes to the helper, and its returned string must equal the whole input, so a wrong
            // check digit fails here.
            var chk = z.Substring(0, z.Length - 1).fnBarkodWithChecksum_EAN_8_13();
            if (!chk.Item1 || z != chk.Item2)
            {
                return _IslemSonucu.fnCiktiHata(enYazilar.priceLabel_failedToConvertThisNumberToBarcodeEAN_8_13);
            }
            return _IslemSonucu.verOlumluCevap();
        }
    }
}
