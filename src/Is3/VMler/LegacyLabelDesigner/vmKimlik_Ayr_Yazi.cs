/*
 * Stores a text item of the older label designer for JSON serialization: alignment and colour are
 * written under the JSON names Hiza and Renk, and the other properties are included through
 * JsonInclude.
 */
using velleza;
using UtilsTorrizo.Serialization;
using UtilsTorrizo.Misc;
using System.Text.Json.Serialization;
using UtilsTorrizo;

namespace Is3.VMler.LegacyLabelDesigner
{
    [OptInSerialize]
    class vmKimlik_Ayr_Yazi : BaseNotifyChanged
    {
        [JsonPropertyName("Hiza")]
        public long ReelHiza { get; set; }
        [JsonPropertyName("Renk")]
        public string ReelRenk { get; set; }

        [JsonInclude]
        public bool isKoyu { get; set; }
        [JsonInclude]
        public bool isCizgili { get; set; }
        [JsonInclude]
        public bool isItalik { get; set; }
        [JsonInclude]
        public bool isAltCizgili { get; set; }
        [JsonInclude]
        public string FontAilesi { get; set; }
        [JsonInclude]
        public int FontBoyutu { get; set; }
        [JsonInclude]
        public string Yazi { get; set; }

        public vmKimlik_Ayr_Yazi() : base()
        {
            // Alignment defaults to Left, stored as its long value from Degeri(); colour and text
            // start as ConstantsTorrizo.Symb.BOSH and font size as 18, while FontAilesi stays null
            // and every flag is false.
            ReelHiza = enTorrizoTextAlign.Left.Degeri();
            ReelRenk = ConstantsTorrizo.Symb.BOSH;

            Yazi = ConstantsTorrizo.Symb.BOSH;
            FontBoyutu = 18;
        }
    }
}
