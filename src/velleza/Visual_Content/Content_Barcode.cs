/*
 * Turns a bound or typed value into a barcode drawn as an Avalonia Path, for a label layout
 * element. Each Content_Barcode instance holds one BarcodeFormat and resolves its BarcodeMeta
 * through a static registry that the nested class fills once in its static constructor. When
 * rendering, the string is checked and normalised by BarcodeMeta.fnValidate, then handed to
 * Helper_ZXing for geometry, and finally styled by doSetProperties from the element's property
 * bag. Failures become a red auto-fitting text block instead of a barcode. A failed value falls
 * back to the format's sample on screen, but not when printing.
 */
using System.Text.RegularExpressions;
using AvaCommon;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Shapes;
using Avalonia.Layout;
using Avalonia.Media;
using Is3;
using UtilsTorrizo;
using ZXing;
using Path = Avalonia.Controls.Shapes.Path;
using Evletec;

namespace velleza.Visual_Content;

public partial class Content_Barcode : _ContentCommon_Base
{
    /// <summary>
    /// Format this instance was created for. It is the key into the BarcodeMeta registry, and every
    /// meta-driven property below reads it.
    /// </summary>
    private BarcodeFormat _ProposedFormatOfBarcode = ZXing.BarcodeFormat.QR_CODE;

    public Content_Barcode()
    {
    }

    /// <summary>
    /// Used to create one content element per registered format. fnGet must be able to resolve the
    /// format later, or every meta access fails.
    /// </summary>
    public Content_Barcode(BarcodeFormat format)
    {
        _ProposedFormatOfBarcode = format;
    }

    /// <summary>
    /// Looked up again on every access rather than cached. A requested EAN_13 resolves to the
    /// shared EAN_8 entry through fnGet's fallback.
    /// </summary>
    private BarcodeMeta meta => BarcodeMeta.fnGet(_ProposedFormatOfBarcode);

    public override bool IsEditOf_PropertiesSupported => true;
    public override bool IsData_BindingSupported => true;
    public override bool IsData_Static_ManualStringSupported => true;
    public override bool AllowDataPreprocessingScript => true;

    /// <summary>
    /// Preferred size comes from the registry. It is 60x60 for the square matrix codes and 60x30
    /// for PDF417 and the 1D codes.
    /// </summary>
    public override double PreferredHeight => meta.ProposedIconHeight;

    public override double PreferredWidth => meta.ProposedIconWidth;


    public override string ContentDescription_Short => meta.fnGetName();


    public override string ContentDescription_Group => meta.fnGetGroup();

    public override string ContentId => meta.Id;

    /// <summary>
    /// Draws the palette icon from the format's raw sample at the preferred size, without running
    /// it through validation. fnGetRealFormat is still applied, so the 7-character EAN sample is
    /// drawn as EAN_8.
    /// </summary>
    public override object? ContentDescription_Icon
    {
        get
        {
            var path = Helper_ZXing.fnPathControlFromBarcode(meta.fnGetRealFormat(meta.Sample),
                (int) PreferredWidth,
                (int) PreferredHeight,
                meta.Sample);
            var ret = new Border {Child = path};
            return Helper_Content.fnSetDefaultSize(this, ret);
        }
    }

    /// <summary>
    /// Returns either a Path with the barcode geometry or an AutoFitTextBlock carrying the error.
    /// On a brand-new blank item it also seeds margins and styling into model.arbitrary_props.
    /// </summary>
    public override object fnRender(vmSingleContent model, bool is_blank_new_item, object? data, double width,
        double height, bool forPrinting = false)
    {
        string str = data.SafeString();

        // A newly placed element with no data shows the format's sample, so it never starts out as
        // an error box.
        if (str.isBosh(true) && is_blank_new_item)
            str = meta.Sample.SafeString();

        bool isValid = false;

        // On success the tag holds the normalised string, which may include an appended check
        // digit. For example, EAN "0000011" becomes "00000116", and that is what gets encoded.
        var result = ValidateData(str);
        if (result.IsSuccess) str = result.doGet_Tag<string>();
        else
        {
            // When printing, a failed value sets the flag so no barcode is drawn and the error
            // text is output. On screen, the sample is drawn instead, so the designer still shows
            // a placeholder barcode.
            if (forPrinting)
                isValid = true;
            else
                str = meta.Sample;
        }

        // Reached on success, or on screen after the sample substitution. The geometry call can
        // still throw, for instance when the encoder rejects the value, which the catch below
        // turns into an error result.
        if (!isValid)
        {
            try
            {
                string requestedContentStr = str;
                // The format is resolved again from the final string, because the EAN family
                // switches between EAN_8 and EAN_13 by length.
                var format = meta.fnGetRealFormat(requestedContentStr);
                var geom = Helper_ZXing.fnGeometryFromBarcode(format, (int) width, (int) height, requestedContentStr);
                var path = new Path {Data = geom};

                // edit properties
                if (is_blank_new_item)
                {
                    // default_margins
                    model.arbitrary_props.doTorrizoSet<decimal>(LabelConstants.field_margin_left, 0.25m);
                    model.arbitrary_props.doTorrizoSet<decimal>(LabelConstants.field_margin_top, 0.25m);
                    model.arbitrary_props.doTorrizoSet<decimal>(LabelConstants.field_margin_right, 0.25m);
                    model.arbitrary_props.doTorrizoSet<decimal>(LabelConstants.field_margin_bottom, 0.25m);


                    // Default 0.25 margins are written to the bag first. The common props are then
                    // read off the fresh Path into the bag, and only after that does
                    // doSetProperties apply the bag back. That way, a new item's stored properties
                    // start out consistent with what is drawn.
                    Helper_Content.toBag_commonProps(path, model.arbitrary_props);

                    // set other props
                    doSetProperties(model, null, path);
                }

                // The Path is returned unstyled for existing items. For those, styling is expected
                // through doSetProperties being called with the holder.
                return path;
            }
            catch (Exception exception)
            {
                // Replaces the validation result, so the text block below reports the encoder's
                // exception instead.
                result = ProcRsltTorrizo.fnError(exception);
            }
        }

        // Shared error display for a printing failure and for an encoder exception. The message is
        // prefixed with "???" and shrinks to fit the element's box.
        return new AutoFitTextBlock
        {
            TargetFontSize = 30m,
            VerticalAlignment = VerticalAlignment.Center,
            HorizontalAlignment = HorizontalAlignment.Center,
            TextAlignment = TextAlignment.Center,
            Margin = new Thickness(3),
            Text = "??? " + HelperUi.doGet_FullErrorMessage(result),
            ShrinkToFit = true,
            Foreground = Brushes.Red
        };
    }

    /// <summary>
    /// Applies fill colour, stretch and common bag properties to the barcode Path. The control
    /// inside the holder is preferred over object_itself. If neither is a Path, nothing happens.
    /// </summary>
    public override void doSetProperties(vmSingleContent parent, I_VisualContentHolder? holder,
        Control? object_itself)
    {
        Path? p = null;
        if (holder != null && holder.ContentAsAvaControl is Path path1) p = path1;
        else if (object_itself is Path path2) p = path2;

        if (p != null)
        {
            var model = new vmConfigContent_Barcode();
            vmConfigContent_Barcode.fromDictionary(parent.arbitrary_props, model);

            // Aliased edges keep bar and module boundaries hard instead of anti-aliased. This
            // matters for scanners reading thin bars.
            RenderOptions.SetEdgeMode(p, EdgeMode.Aliased);

            // 1D bars may be stretched non-uniformly to fill the box, because only the horizontal
            // bar widths carry data. 2D symbols use Uniform so their modules stay square.
            if (meta.Is1D)
            {
                p.Stretch = Stretch.Fill;
            }
            else
            {
                p.Stretch = Stretch.Uniform;
            }

            // Fill comes from the config model's fill_brush string. The common bag properties are
            // applied afterwards, so they take precedence where they overlap.
            p.Fill = Color.Parse(model.fill_brush).Color2Brush();

            // set properties from container
            Helper_Content.fromBag_commonProps(parent.arbitrary_props, p);
        }
    }

    /// <summary>
    /// Entry point used by fnRender. It calls fnValidate with calculate_gs1 left at false, so the
    /// GS1 branches there are not taken through this path.
    /// </summary>
    public override ProcRsltTorrizo ValidateData(object? data)
    {
        var content = data.SafeString();
        var actual_format = meta.fnGetRealFormat(content);

        // The error names the length-resolved format. For the EAN pair that means EAN_8 or EAN_13,
        // not the shared entry.
        if (content == ConstantsTorrizo.Symb.BOSH)
            return ProcRsltTorrizo.fnError(
                $"{actual_format.ToString().Anx_CLN(true)}{HelperUi.cantBeEmpty(enTorrizoWriting.Barcode)}");

        // The result's tag carries the normalised content that fnRender encodes.
        return BarcodeMeta.fnValidate(meta, content);
    }

    /// <summary>
    /// EAN-13 accepts 12 digits (the check digit is appended) or 13 digits (the check digit is
    /// verified). The EAN-8 and UPC-A patterns follow the same "without or with check digit"
    /// pairing: 7/8 and 11/12 digits.
    /// </summary>
    [GeneratedRegex("^\\d{12,13}$")]
    private static partial Regex regex_ean13();

    [GeneratedRegex("^\\d{7,8}$")]
    private static partial Regex regex_ean8();

    [GeneratedRegex("^\\d{11,12}$")]
    private static partial Regex regex_upc_a();

    /// <summary>
    /// UPC-E accepts a 0 or 1 followed by 6 or 7 digits (7 or 8 characters), or a bare 6 digits
    /// that are later prefixed with "0".
    /// </summary>
    [GeneratedRegex("^([01]\\d{6,7}|\\d{6})$")]
    private static partial Regex regex_upc_e();

    [GeneratedRegex("^\\d+$")]
    private static partial Regex regex_numeric();

    /// <summary>
    /// Code 39 allows only uppercase letters, digits, space and - . $ / + %. Lowercase input fails
    /// here rather than being uppercased.
    /// </summary>
    [GeneratedRegex("^[0-9A-Z\\-\\. \\$\\/\\+\\%]+$")]
    private static partial Regex regex_code_39();

    /// <summary>
    /// Codabar needs an A–D start and stop character in either case. Between them it allows digits
    /// and - $ : / . + only, and at least one such character must be present.
    /// </summary>
    [GeneratedRegex("^[A-Da-d][0-9\\-\\$\\:\\/\\.\\+]+[A-Da-d]$")]
    private static partial Regex regex_codabar();

    /// <summary>
    /// Plessey accepts hex digits in either case. fnValidate uppercases the result.
    /// </summary>
    [GeneratedRegex("^[0-9A-Fa-f]+$")]
    private static partial Regex regex_plessey();

    /// <summary>
    /// Character set allowed inside a GS1 element value. A "(" is absent from it, and the parser
    /// uses that character to split elements anyway.
    /// </summary>
    [GeneratedRegex("^[0-9A-Za-z!\"%&'\\(\\)\\*\\+,\\-\\./:;<=>?_ ]+$")]
    private static partial Regex regex_gs1_chars();

    /// <summary>
    /// Per-format description: sample text, icon size, 1D flag, GS1/ECI/ZPL flags and the offered
    /// character encodings. It also holds the static registry of all formats and the validation and
    /// check-digit logic.
    /// </summary>
    public class BarcodeMeta
    {
        /// <summary>
        /// Every registered entry, as filled by the static constructor.
        /// </summary>
        public static IList<BarcodeMeta> AllOptions => _meta.Values;

        /// <summary>
        /// A non-throwing lookup. Unlike fnGet, it has no EAN_13-to-EAN_8 fallback, so asking for
        /// EAN_13 returns null.
        /// </summary>
        public static BarcodeMeta? tryGetBarcodeMeta(BarcodeFormat format)
        {
            if (_meta.IsVar(format) is false) return null;
            return _meta[format];
        }

        public string Id { get; private set; }
        public string Sample { get; private set; }
        public BarcodeFormat Format { get; private set; }
        public List<string> EncodingOptions { get; private set; } = new();
        public bool ZplHasThis { get; private set; }
        public bool Is1D { get; private set; }
        public bool HasECIOption { get; private set; }
        public bool HasGS1Option { get; private set; }

        /// <summary>
        /// Registry keyed by BarcodeFormat. It is written only by AddOption during static
        /// construction.
        /// </summary>
        private static OrderedDictionaryTorrizo<BarcodeFormat, BarcodeMeta> _meta = new();

        public string fnGetGroup()
        {
            if (Is1D)
                return $"{HelperUi.ToYazi(enTorrizoWriting.Barcode)}{"1D".inSqBrackets().inSpace()}";
            return $"{HelperUi.ToYazi(enTorrizoWriting.Barcode)}{"2D".inSqBrackets().inSpace()}";
        }

        /// <summary>
        /// The shared EAN entry is listed as "EAN-8/13". When is_direct_counterpart is true, the
        /// enum name is returned with underscores turned into spaces, e.g. DATA_MATRIX gives "DATA
        /// MATRIX".
        /// </summary>
        public string fnGetName(bool is_direct_counterpart = false)
        {
            if (!is_direct_counterpart)
                if (Format == BarcodeFormat.EAN_8 || Format == BarcodeFormat.EAN_13)
                    return "EAN-8/13";

            return Format.ToString().Replace("_", " ");
        }

        /// <summary>
        /// Only the EAN pair changes by content. Fewer than 9 characters selects EAN_8, so
        /// "0000011" gives EAN_8 and "400638133393" gives EAN_13. Blank content keeps the
        /// registered Format.
        /// </summary>
        public BarcodeFormat fnGetRealFormat(string content)
        {
            var actual_format = Format;
            if (actual_format == BarcodeFormat.EAN_13 || actual_format == BarcodeFormat.EAN_8)
                if (content.isBosh(true) is false)
                {
                    if (content.Length < 9) actual_format = BarcodeFormat.EAN_8;
                    else actual_format = BarcodeFormat.EAN_13;
                }

            return actual_format;
        }

        /// <summary>
        /// Fluent helper: skips blank names and names already present when compared
        /// case-insensitively, then returns this so calls can be chained.
        /// </summary>
        private BarcodeMeta fnAddCharEncodings(params string[] encodings)
        {
            if (encodings.isVarElemanBunda())
            {
                foreach (var encoding in encodings)
                {
                    if (string.IsNullOrWhiteSpace(encoding)) continue;
                    if (EncodingOptions.Contains(encoding, StringComparer.OrdinalIgnoreCase)) continue;
                    EncodingOptions.Add(encoding);
                }
            }

            return this;
        }

        private BarcodeMeta fnFlagZPL()
        {
            ZplHasThis = true;
            return this;
        }

        private BarcodeMeta fnFlag1D()
        {
            Is1D = true;
            return this;
        }

        private BarcodeMeta fnFlagGS1()
        {
            HasGS1Option = true;
            return this;
        }

        private BarcodeMeta fnFlagECI()
        {
            HasECIOption = true;
            return this;
        }

        /// <summary>
        /// EAN_13 has no registry entry of its own, so it is served by the EAN_8 entry when that
        /// exists. Any other format goes straight to the indexer with no fallback.
        /// </summary>
        public static BarcodeMeta fnGet(BarcodeFormat format)
        {
            if (format == BarcodeFormat.EAN_13 &&
                _meta.IsVar(format) is false &&
                _meta.IsVar(BarcodeFormat.EAN_8))
                return _meta[BarcodeFormat.EAN_8];

            return _meta[format];
        }

        public int ProposedIconWidth { get; private set; }
        public int ProposedIconHeight { get; private set; }

        /// <summary>
        /// Creates an entry, stores it under its format and returns it so the flag helpers can be
        /// chained. Icon size defaults to 60x30.
        /// </summary>
        private static BarcodeMeta AddOption(string id,
            BarcodeFormat format,
            string sample,
            int proposedIconWidth = 60,
            int proposedIconHeight = 30)
        {
            var barcodeMeta = new BarcodeMeta();
            barcodeMeta.Id = id;
            barcodeMeta.Format = format;
            barcodeMeta.Sample = sample;
            barcodeMeta.ProposedIconWidth = proposedIconWidth;
            barcodeMeta.ProposedIconHeight = proposedIconHeight;
            _meta.Ekle(barcodeMeta.Format, barcodeMeta);
            return barcodeMeta;
        }

        /// <summary>
        /// Registers the four 2D formats with encoding lists and the ten 1D formats. All fourteen
        /// are flagged ZPL. Only QR, Data Matrix, Code 128 and ITF get the GS1 flag.
        /// </summary>
        static BarcodeMeta()
        {
            string[] matrix_standart_encodings =
                {"UTF-8", "ISO-8859-1", "Windows-1252", "Shift_JIS"};
            string[] pdf417_standart_encodings =
                {"UTF-8", "ISO-8859-1", "Windows-1252", "Shift_JIS", "CP437"};

            // QR, Aztec and Data Matrix get a square 60x60 icon and the four-entry encoding list.
            AddOption("barcode_matrix_qrcode", BarcodeFormat.QR_CODE, "olabel default", 60, 60)
                .fnFlagECI()
                .fnFlagGS1()
                .fnFlagZPL()
                .fnAddCharEncodings(matrix_standart_encodings);

            AddOption("barcode_matrix_aztec", BarcodeFormat.AZTEC, "olabel default", 60, 60)
                .fnFlagECI()
                .fnFlagZPL()
                .fnAddCharEncodings(matrix_standart_encodings);

            AddOption("barcode_matrix_datamatrix", BarcodeFormat.DATA_MATRIX, "olabel default", 60, 60)
                .fnFlagECI()
                .fnFlagGS1()
                .fnFlagZPL()
                .fnAddCharEncodings(matrix_standart_encodings);

            // PDF417 is 2D but gets a wide 60x30 icon, and its encoding list adds CP437.
            AddOption("barcode_matrix_pdf417", BarcodeFormat.PDF_417, "olabel default", 60, 30)
                .fnFlagECI()
                .fnFlagZPL()
                .fnAddCharEncodings(pdf417_standart_encodings);

            // One entry serves both EAN lengths. It is keyed as EAN_8, and fnGetRealFormat and
            // fnGet map EAN_13 content and requests onto it.
            AddOption("barcode_ean_8_13", BarcodeFormat.EAN_8, "0000011", 60, 30)
                .fnFlag1D()
                .fnFlagZPL();

            AddOption("barcode_upc_a", BarcodeFormat.UPC_A, "00000000011", 60, 30)
                .fnFlag1D()
                .fnFlagZPL();

            AddOption("barcode_upc_e", BarcodeFormat.UPC_E, "0000011", 60, 30)
                .fnFlag1D()
                .fnFlagZPL();

            AddOption("barcode_codabar", BarcodeFormat.CODABAR, "A0000011A", 60, 30)
                .fnFlag1D()
                .fnFlagZPL();

            AddOption("barcode_code39", BarcodeFormat.CODE_39, "OLABEL DEFAULT", 60, 30)
                .fnFlag1D()
                .fnFlagZPL();

            AddOption("barcode_code93", BarcodeFormat.CODE_93, "olabel default", 60, 30)
                .fnFlag1D()
                .fnFlagZPL();

            AddOption("barcode_code128", BarcodeFormat.CODE_128, "olabel default", 60, 30)
                .fnFlag1D()
                .fnFlagGS1()
                .fnFlagZPL();

            AddOption("barcode_itf", BarcodeFormat.ITF, "00000011", 60, 30)
                .fnFlag1D()
                .fnFlagGS1()
                .fnFlagZPL();

            AddOption("barcode_msi", BarcodeFormat.MSI, "00000011", 60, 30)
                .fnFlag1D()
                .fnFlagZPL();

            AddOption("barcode_plessey", BarcodeFormat.PLESSEY, "00000011", 60, 30)
                .fnFlag1D()
                .fnFlagZPL();
        }

        /// <summary>
        /// Validates content for the length-resolved format and returns a success whose tag is the
        /// normalised string. Normalising can mean an appended check digit, an uppercased value or
        /// rebuilt GS1 text. Returns the first error found.
        /// </summary>
        public static ProcRsltTorrizo fnValidate(BarcodeMeta meta, string content, bool calculate_gs1 = false)
        {
            if (string.IsNullOrEmpty(content)) return ProcRsltTorrizo.fnError(HelperUi.cantBeEmpty(meta.fnGetName(true)));
            // GS1 handling is only honoured for formats registered with HasGS1Option. A true
            // argument is turned off for everything else.
            if (calculate_gs1) calculate_gs1 = meta.HasGS1Option;

            string processedContent = content;
            var actual_format = meta.fnGetRealFormat(content);

            switch (actual_format)
            {
                case BarcodeFormat.EAN_13:
                    if (!regex_ean13().IsMatch(content))
                        return ProcRsltTorrizo.fnError(HelperUi.ToYazi(enTorrizoWriting.Barcode_Ean13_Digits));

                    // A 12-digit input gets its check digit appended. A 13-digit input must
                    // already carry the correct one.
                    if (content.Length == 12)
                        processedContent = content + CalculateMod10(content);
                    else if (!ValidateMod10(content))
                        return ProcRsltTorrizo.fnError(HelperUi.ToYazi(enTorrizoWriting.Barcode_Ean13_Checksum));
                    break;

                case BarcodeFormat.EAN_8:
                    if (!regex_ean8().IsMatch(content))
                        return ProcRsltTorrizo.fnError(HelperUi.ToYazi(enTorrizoWriting.Barcode_Ean8_Digits));

                    if (content.Length == 7)
                        processedContent = content + CalculateMod10(content);
                    else if (!ValidateMod10(content))
                        return ProcRsltTorrizo.fnError(HelperUi.ToYazi(enTorrizoWriting.Barcode_Ean8_Checksum));
                    break;

                case BarcodeFormat.UPC_A:
                    if (!regex_upc_a().IsMatch(content))
                        return ProcRsltTorrizo.fnError(HelperUi.ToYazi(enTorrizoWriting.Barcode_UpcA_Digits));

                    if (content.Length == 11)
                        processedContent = content + CalculateMod10(content);
                    else if (!ValidateMod10(content))
                        return ProcRsltTorrizo.fnError(HelperUi.ToYazi(enTorrizoWriting.Barcode_UpcA_Checksum));
                    break;

                case BarcodeFormat.UPC_E:
                    if (!regex_upc_e().IsMatch(content))
                        return ProcRsltTorrizo.fnError(HelperUi.ToYazi(enTorrizoWriting.Barcode_UpcE_Digits));

                    // The 6-digit form is assumed to use number system 0. For the 8-digit form,
                    // the trailing check digit is dropped here and compared below.
                    string upce7 = content.Length == 6 ? "0" + content : content.Substring(0, 7);
                    // The UPC-E check digit is computed over the 11-digit UPC-A expansion. The
                    // sample "0000011" expands to "00010000001", whose check digit is 6, giving
                    // "00000116".
                    int checkDigit = CalculateMod10(ExpandUpceToUpca(upce7));

                    // Only the 8-character form carries a check digit to verify. The 6- and
                    // 7-character forms get the computed one appended.
                    if (content.Length == 8)
                    {
                        int providedCheckDigit = content[^1] - '0';
                        if (providedCheckDigit != checkDigit)
                            return ProcRsltTorrizo.fnError(HelperUi.ToYazi(enTorrizoWriting.Barcode_UpcE_Checksum));
                        processedContent = content;
                    }
                    else processedContent = upce7 + checkDigit;

                    break;

                case BarcodeFormat.ITF:
                    if (!regex_numeric().IsMatch(content))
                        return ProcRsltTorrizo.fnError(HelperUi.ToYazi(enTorrizoWriting.Barcode_Itf_Numeric));
                    // With GS1 on, ITF is treated as a 14-digit code with check digit: 13 digits
                    // get one appended and 14 digits are verified. Without GS1, any even digit
                    // count passes, because ITF encodes digits in pairs.
                    if (calculate_gs1)
                    {
                        if (content.Length != 13 && content.Length != 14)
                            return ProcRsltTorrizo.fnError(HelperUi.ToYazi(enTorrizoWriting.Barcode_Itf_Gs1Length));
                        if (content.Length == 13)
                            processedContent = content + CalculateMod10(content);
                        else if (!ValidateMod10(content))
                            return ProcRsltTorrizo.fnError(HelperUi.ToYazi(enTorrizoWriting.Barcode_Itf_Checksum));
                    }
                    else
                    {
                        if (content.Length % 2 != 0)
                            return ProcRsltTorrizo.fnError(HelperUi.ToYazi(enTorrizoWriting.Barcode_Itf_EvenDigits));
                    }

                    break;

                // The 80-character GS1-128 limit is checked against the raw input, not the
                // normalised string. Without GS1, any character above code 127 is rejected.
                case BarcodeFormat.CODE_128:
                    if (calculate_gs1)
                    {
                        var gs1res = ValidateAndNormalizeGs1(content);
                        if (gs1res.IsFailure) return gs1res;
                        if (content.Length > 80)
                            return ProcRsltTorrizo.fnError(HelperUi.ToYazi(enTorrizoWriting.Barcode_Gs1_128_MaxLength));
                        processedContent = gs1res.doGet_Tag<string>();
                    }
                    else if (content.Any(c => c > 127))
                        return ProcRsltTorrizo.fnError(HelperUi.ToYazi(enTorrizoWriting.Barcode_Code128_Ascii));

                    break;

                case BarcodeFormat.CODABAR:
                    if (!regex_codabar().IsMatch(content))
                        return ProcRsltTorrizo.fnError(HelperUi.ToYazi(enTorrizoWriting.Barcode_Codabar_Format));
                    break;

                case BarcodeFormat.CODE_39:
                    if (!regex_code_39().IsMatch(content))
                        return ProcRsltTorrizo.fnError(HelperUi.ToYazi(enTorrizoWriting.Barcode_Code39_Chars));
                    break;

                case BarcodeFormat.CODE_93:
                    if (content.Any(c => c > 127))
                        return ProcRsltTorrizo.fnError(HelperUi.ToYazi(enTorrizoWriting.Barcode_Code93_Chars));
                    break;

                case BarcodeFormat.MSI:
                    if (!regex_numeric().IsMatch(content))
                        return ProcRsltTorrizo.fnError(HelperUi.ToYazi(enTorrizoWriting.Barcode_Msi_Digits));
                    break;

                case BarcodeFormat.PLESSEY:
                    if (!regex_plessey().IsMatch(content))
                        return ProcRsltTorrizo.fnError(HelperUi.ToYazi(enTorrizoWriting.Barcode_Plessey_Hex));
                    // Plessey is normalised to uppercase hex, so "0a1b" is encoded as "0A1B".
                    processedContent = content.ToUpperInvariant();
                    break;

                case BarcodeFormat.QR_CODE:
                    // The 2D formats only get a string-length ceiling here: QR 7089, Data Matrix
                    // 3116, Aztec 3832, PDF417 2710. Content that fits still depends on the
                    // encoder accepting it.
                    if (content.Length > 7089)
                        return ProcRsltTorrizo.fnError(HelperUi.ToYazi(enTorrizoWriting.Barcode_QrCode_MaxLength));
                    if (calculate_gs1)
                    {
                        var gs1res = ValidateAndNormalizeGs1(content);
                        if (gs1res.IsFailure) return gs1res;
                        processedContent = gs1res.doGet_Tag<string>();
                    }

                    break;

                case BarcodeFormat.DATA_MATRIX:
                    if (content.Length > 3116)
                        return ProcRsltTorrizo.fnError(HelperUi.ToYazi(enTorrizoWriting.Barcode_DataMatrix_MaxLength));
                    if (calculate_gs1)
                    {
                        var gs1res = ValidateAndNormalizeGs1(content);
                        if (gs1res.IsFailure) return gs1res;
                        processedContent = gs1res.doGet_Tag<string>();
                    }

                    break;

                case BarcodeFormat.AZTEC:
                    if (content.Length > 3832)
                        return ProcRsltTorrizo.fnError(HelperUi.ToYazi(enTorrizoWriting.Barcode_Aztec_MaxLength));
                    break;

                case BarcodeFormat.PDF_417:
                    if (content.Length > 2710)
                        return ProcRsltTorrizo.fnError(HelperUi.ToYazi(enTorrizoWriting.Barcode_Pdf417_MaxLength));
                    break;

                default:
                    return ProcRsltTorrizo.fnError(HelperUi.doFormat(enTorrizoWriting.Barcode_NoValidation, actual_format));
            }

            // Reached by every passing case. processedContent equals the input unless a branch
            // above replaced it.
            return ProcRsltTorrizo.fnSuccess().doSet_Tag(processedContent);
        }

        /// <summary>
        /// Parses "(AI)value(AI)value…" text element by element. It checks each application
        /// identifier's value and rebuilds the string with any GTIN/SSCC check digits added. On
        /// failure, the tag still holds the input.
        /// </summary>
        private static ProcRsltTorrizo ValidateAndNormalizeGs1(string content)
        {
            if (string.IsNullOrWhiteSpace(content))
                return ProcRsltTorrizo.fnError(HelperUi.ToYazi(enTorrizoWriting.Gs1_Empty)).doSet_Tag(content);

            content = content.SafeString();
            // Text that does not open with an AI in parentheses is rejected outright, so plain
            // data cannot pass as GS1.
            if (!content.StartsWith('('))
                return ProcRsltTorrizo
                    .fnError(HelperUi.ToYazi(enTorrizoWriting.Gs1_MustStartWithParenthesis))
                    .doSet_Tag(content);

            System.Text.StringBuilder sb = new();

            int i = 0;
            var everything_is_gs1_syntax = false;
            // Each pass consumes one "(AI)" and its value, then leaves i on the next "(" or at the
            // end.
            while (i < content.Length)
            {
                if (content[i] != '(')
                    return ProcRsltTorrizo.fnError(HelperUi.doFormat(enTorrizoWriting.Gs1_SyntaxErrorAt, i))
                        .doSet_Tag(content);

                var close_idx = content.IndexOf(')', i);
                if (close_idx == -1)
                    return ProcRsltTorrizo.fnError(HelperUi.doFormat(enTorrizoWriting.Gs1_MissingClosingParenthesis, i))
                        .doSet_Tag(content);

                // An AI must be 2 to 4 digits. "()" and "(1)" fail, and so does "(AB)".
                var ai = content.Substring(i + 1, close_idx - i - 1);
                if (ai.Length < 2 || ai.Length > 4 || !ai.All(char.IsDigit))
                    return ProcRsltTorrizo.fnError(HelperUi.doFormat(enTorrizoWriting.Gs1_InvalidAi, ai)).doSet_Tag(content);

                i = close_idx + 1;
                // An AI followed directly by the end of the text or by another "(" has no data and
                // is rejected.
                if (i >= content.Length || content[i] == '(')
                    return ProcRsltTorrizo.fnError(HelperUi.doFormat(enTorrizoWriting.Gs1_MissingData, ai))
                        .doSet_Tag(content);

                var next_paren = content.IndexOf('(', i);
                // A value runs until the next "(", so a value can never contain "(".
                var element_value = next_paren == -1 ? content.Substring(i) : content.Substring(i, next_paren - i);
                i = next_paren == -1 ? content.Length : next_paren;

                if (!regex_gs1_chars().IsMatch(element_value))
                    return ProcRsltTorrizo
                        .fnError(HelperUi.doFormat(enTorrizoWriting.Gs1_InvalidCharacter, ai))
                        .doSet_Tag(content);

                switch (ai)
                {
                    case "01": // GTIN (14) -> 13 olursa checksum ekle
                    case "02": // CONTENT GTIN (14) -> 13 olursa checksum ekle
                        // AIs 01 and 02 take 13 or 14 digits. For example, "(01)0400638133393"
                        // gets check digit 1 appended, giving "(01)04006381333931".
                        if (!element_value.All(char.IsDigit) ||
                            (element_value.Length != 13 && element_value.Length != 14))
                            return ProcRsltTorrizo.fnError(HelperUi.doFormat(enTorrizoWriting.Gs1_Gtin_Digits, ai))
                                .doSet_Tag(content);
                        if (element_value.Length == 13) element_value += CalculateMod10(element_value);
                        else if (!ValidateMod10(element_value))
                            return ProcRsltTorrizo.fnError(HelperUi.doFormat(enTorrizoWriting.Gs1_Gtin_Checksum, ai))
                                .doSet_Tag(content);
                        break;

                    case "00": // SSCC (18) -> 17 olursa checksum ekle
                        if (!element_value.All(char.IsDigit) ||
                            (element_value.Length != 17 && element_value.Length != 18))
                            return ProcRsltTorrizo.fnError(HelperUi.ToYazi(enTorrizoWriting.Gs1_Sscc_Digits))
                                .doSet_Tag(content);
                        if (element_value.Length == 17) element_value += CalculateMod10(element_value);
                        else if (!ValidateMod10(element_value))
                            return ProcRsltTorrizo.fnError(HelperUi.ToYazi(enTorrizoWriting.Gs1_Sscc_Checksum))
                                .doSet_Tag(content);
                        break;

                    case "11": // PROD DATE
                    case "12": // DUE DATE
                    case "13": // PACK DATE
                    case "15": // BEST FOR
                    case "16": // SELL BY
                    case "17": // EXP
                        // Date AIs take six digits read as YYMMDD. Only the month and day fields
                        // are range-checked; the year is not checked at all.
                        if (element_value.Length != 6 || !element_value.All(char.IsDigit))
                            return ProcRsltTorrizo.fnError(HelperUi.doFormat(enTorrizoWriting.Gs1_InvalidDate, ai))
                                .doSet_Tag(content);
                        int month = int.Parse(element_value.Substring(2, 2));
                        int day = int.Parse(element_value.Substring(4, 2));
                        if (month is < 1 or > 12)
                            return ProcRsltTorrizo
                                .fnError(HelperUi.doFormat(enTorrizoWriting.Gs1_InvalidMonth, ai, month.ToString("D2")))
                                .doSet_Tag(content);
                        // A day of 00 passes this range check.
                        if (day is < 0 or > 31)
                            return ProcRsltTorrizo
                                .fnError(HelperUi.doFormat(enTorrizoWriting.Gs1_InvalidDay, ai, day.ToString("D2")))
                                .doSet_Tag(content);
                        break;

                    case "10": // LOT NO (20)
                    case "21": // SERIAL (20)
                        if (element_value.Length > 20)
                            return ProcRsltTorrizo.fnError(HelperUi.doFormat(enTorrizoWriting.Gs1_MaxLength20, ai))
                                .doSet_Tag(content);
                        break;

                    case "30":
                    case "37": // COUNT (8)
                        if (!element_value.All(char.IsDigit) || element_value.Length > 8)
                            return ProcRsltTorrizo.fnError(HelperUi.doFormat(enTorrizoWriting.Gs1_MaxLength8Digits, ai))
                                .doSet_Tag(content);
                        break;

                    default:
                        // Four-digit AIs starting 31–36 must carry exactly six digits. Any other
                        // AI not listed above is only limited to 70 characters.
                        if (ai.Length == 4 &&
                            (ai.StartsWith("31") || ai.StartsWith("32") || ai.StartsWith("33") ||
                             ai.StartsWith("34") || ai.StartsWith("35") || ai.StartsWith("36")))
                        {
                            if (element_value.Length != 6 || !element_value.All(char.IsDigit))
                                return ProcRsltTorrizo.fnError(HelperUi.doFormat(enTorrizoWriting.Gs1_Requires6Digits, ai))
                                    .doSet_Tag(content);
                        }
                        else if (element_value.Length > 70)
                            return ProcRsltTorrizo.fnError(HelperUi.doFormat(enTorrizoWriting.Gs1_MaxLength70, ai))
                                .doSet_Tag(content);

                        break;
                }

                // The element is re-emitted in the same "(AI)value" form, carrying any check digit
                // added above.
                sb.Append($"({ai}){element_value}");
                everything_is_gs1_syntax = true;
            }

            if (everything_is_gs1_syntax is false)
                return ProcRsltTorrizo
                    .fnError(HelperUi.ToYazi(enTorrizoWriting.Gs1_NotSupported))
                    .doSet_Tag(content);
            return ProcRsltTorrizo.fnSuccess().doSet_Tag(sb.ToString());
        }

        /// <summary>
        /// GS1-style mod-10 check digit. Weights alternate 3,1 starting from the rightmost digit,
        /// and the result is the amount needed to reach the next multiple of 10.
        /// </summary>
        private static int CalculateMod10(string dataWithoutCheck)
        {
            int sum = 0;
            for (int i = dataWithoutCheck.Length - 1; i >= 0; i--)
            {
                int digit = dataWithoutCheck[i] - '0';
                // The rightmost digit is weighted 3. For "0000011" the sum is 1×3 + 1×1 = 4, so
                // the check digit is (10 − 4) % 10 = 6.
                int weight = ((dataWithoutCheck.Length - 1 - i) % 2 == 0) ? 3 : 1;
                sum += digit * weight;
            }

            // The outer % 10 turns a sum already divisible by 10 into check digit 0 instead of 10.
            return (10 - (sum % 10)) % 10;
        }

        /// <summary>
        /// Recomputes the check digit over all but the last character and compares it with the
        /// last. "00000116" passes; "00000117" does not.
        /// </summary>
        private static bool ValidateMod10(string fullBarcode)
        {
            int expectedCheckDigit = CalculateMod10(fullBarcode[..^1]);
            return (fullBarcode[^1] - '0') == expectedCheckDigit;
        }

        /// <summary>
        /// Expands a 7-character UPC-E (number system + 6 digits, no check digit) into the 11-digit
        /// UPC-A body that its check digit is computed over.
        /// </summary>
        private static string ExpandUpceToUpca(string upce7)
        {
            char ns = upce7[0];
            string d = upce7.Substring(1, 6);
            char lastDigit = d[5];
            string upca;

            // The last of the six digits chooses where the zeros go. 0–2 keep it as the third
            // manufacturer digit and put "0000" before the item digits. 3 and 4 insert five zeros
            // after three or four manufacturer digits. 5–9 place four zeros before that digit at
            // the end.
            switch (lastDigit)
            {
                case '0':
                case '1':
                case '2':
                    upca = $"{ns}{d[0]}{d[1]}{lastDigit}0000{d[2]}{d[3]}{d[4]}";
                    break;
                case '3':
                    upca = $"{ns}{d[0]}{d[1]}{d[2]}00000{d[3]}{d[4]}";
                    break;
                case '4':
                    upca = $"{ns}{d[0]}{d[1]}{d[2]}{d[3]}00000{d[4]}";
                    break;
                default:
                    upca = $"{ns}{d[0]}{d[1]}{d[2]}{d[3]}{d[4]}0000{lastDigit}";
                    break;
            }

            return upca;
        }
    }
}
