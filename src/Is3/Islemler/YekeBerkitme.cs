/*
 * Describes an attached file by its original and uploaded names, both saved under opt-in JSON
 * serialization, and picks a display icon from the original name's extension.
 */
using Obnero.Ortak;
using Newtonsoft.Json;

namespace Is3.Islemler {
    [JsonObject(MemberSerialization.OptIn)]
    public class YekeBerkitme : _TemelObje {
        [JsonProperty]
        public string originalFileName { get; set; } = OrtElz.BOSH;
        [JsonProperty]
        public string uploadedFileName { get; set; } = OrtElz.BOSH;

        public YekeBerkitme() {

        }

        public string sluj_ikon {
            get {
                // Matching is by suffix of the upper-cased name against the OrtElz extension
                // constants; anything unmatched gets the generic file icon.
                string upr = originalFileName.ToUpperInvariant().SafeString();
                if (upr.EndsWith(OrtElz.EXTEN_PDF)) {
                    return IkonFont.fas_file_pdf;
                } else if (upr.EndsWith(OrtElz.EXTEN_PNG) || upr.EndsWith(OrtElz.EXTEN_JPG) || upr.EndsWith(OrtElz.EXTEN_JPEG)) {
                    return IkonFont.fas_file_image;
                } else {
                    return IkonFont.fas_file;
                }
            }
        }

    }
}
