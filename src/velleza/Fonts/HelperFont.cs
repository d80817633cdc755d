using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Buffers.Binary;
using System.Buffers;
using System.Text.RegularExpressions;
using UtilsTorrizo;

namespace velleza.Fonts;

public static class HelperFont
{
	/// <summary>Default (no fallback font found) font of SalesLabel.</summary>
	public static string DefaultFont { get { return "Arimo"; } }

	/// <summary>Strips style suffixes we may have accumulated over time. Known styles: Condensed, Regular, Bold, Italic, BoldItalic</summary>
	static readonly Regex StyleSuffixRegex = new(
		@"[\s\-_]+(regular|bold|italic|bolditalic|condensed|light|medium|semibold|black|oblique)$",
		RegexOptions.IgnoreCase | RegexOptions.Compiled
	);

	/// <summary>Given the original font name of the used font, which may not exist on target system, try to find a metric compatible alternative that is highly likely to exist.
	/// So a design from one system can be used "as is" / "pixel perfect" on the target system, even if the original font (Droid Sans, Consolas, Calibri etc.) is missing.</summary>
	/// <param name="original_name">The original font family name (e.g. "Consolas", "Arial", etc.).</param>
	/// <param name="strip_styles">Whether to strip style suffixes (Bold, Italic, Condensed, etc.) from the original name for better matching.</param>
	public static PairTorrizo<HelperFont.enFontSubstitute, string> fnMyFontName(string original_name, bool strip_styles = false)
	{
		// Surrounding spaces and quotes are removed, so a quoted family like "\"Arial\"" still
		// matches.
		string sRetVal = ""; string original_cleaned = original_name?.Trim(' ', '"', '\'');
		// A null, empty or blank name goes straight to the default font without trying any table.
		if (string.IsNullOrWhiteSpace(original_cleaned)) return new(HelperFont.enFontSubstitute.Fallback, Fonts.HelperFont.DefaultFont);
		// Strip style suffixes first
		if (strip_styles) original_cleaned = StyleSuffixRegex.Replace(original_cleaned, "").Trim();

		// Sans-serif default
		sRetVal = "Arimo"; var eRetVal = Matches(sRetVal, original_cleaned, "Arial", "Helvetica", "Sans", "Sans-Serif", "Nimbus Sans", "Liberation Sans", "Swiss 721", "Swiss721", "0", "^A0", "ZEBRA0");
		if (eRetVal != enFontSubstitute.Fallback) return new(eRetVal, sRetVal);
		// Calibri → Carlito
		sRetVal = "Carlito"; eRetVal = Matches(sRetVal, original_cleaned, "Calibri");
		if (eRetVal != enFontSubstitute.Fallback) return new(eRetVal, sRetVal);
		// Cambria → Caladea
		sRetVal = "Caladea"; eRetVal = Matches(sRetVal, original_cleaned, "Cambria");
		if (eRetVal != enFontSubstitute.Fallback) return new(eRetVal, sRetVal);
		// Serif default
		sRetVal = "Tinos"; eRetVal = Matches(sRetVal, original_cleaned, "Times New Roman", "Times", "TimesNewRoman", "Serif", "Liberation Serif");
		if (eRetVal != enFontSubstitute.Fallback) return new(eRetVal, sRetVal);
		// Georgia → Gelasio
		sRetVal = "Gelasio"; eRetVal = Matches(sRetVal, original_cleaned, "Georgia");
		if (eRetVal != enFontSubstitute.Fallback) return new(eRetVal, sRetVal);
		// UI font → Selawik
		sRetVal = "Selawik"; eRetVal = Matches(sRetVal, original_cleaned, "selawk", "selawkb", "selawkl", "selawksb", "selawksl", "Segoe UI", "SegoeUI", "Segoe");
		if (eRetVal != enFontSubstitute.Fallback) return new(eRetVal, sRetVal);
		// DejaVu Sans
		sRetVal = "DejaVu Sans"; eRetVal = Matches(sRetVal, original_cleaned, "DejaVuSans", "DejaVu", "Verdana", "Tahoma", "Bitstream Vera Sans");
		if (eRetVal != enFontSubstitute.Fallback) return new(eRetVal, sRetVal);
		// D-DIN Industrial (original industrial look)
		sRetVal = "D-DIN"; eRetVal = Matches(sRetVal, original_cleaned, "DDIN", "D DIN", "DIN", "DIN 1451", "DIN1451", "DIN-Bold", "Alte DIN 1451", "DIN Next");
		if (eRetVal != enFontSubstitute.Fallback) return new(eRetVal, sRetVal);
		sRetVal = "D-DIN Condensed"; eRetVal = Matches(sRetVal, original_cleaned, "D-DINCondensed", "DDIN Condensed", "DDINCondensed", "DIN Condensed", "DINCondensed", "DIN 1451 Condensed");
		if (eRetVal != enFontSubstitute.Fallback) return new(eRetVal, sRetVal);
		// Jost (geometric sans)
		sRetVal = "Jost"; eRetVal = Matches(sRetVal, original_cleaned, "Century Gothic", "CenturyGothic", "Futura", "Futura PT", "Avant Garde");
		if (eRetVal != enFontSubstitute.Fallback) return new(eRetVal, sRetVal);
		// OCR fonts
		sRetVal = "OCR-A"; eRetVal = Matches(sRetVal, original_cleaned, "OCRA", "OCR A", "OCR-A Extended", "OCRAExtended");
		if (eRetVal != enFontSubstitute.Fallback) return new(eRetVal, sRetVal);
		sRetVal = "OCR-B"; eRetVal = Matches(sRetVal, original_cleaned, "OCRB", "OCR B", "OCR-B 10 Pitch", "OCRB10Pitch", "OCRBE", "OCRBF", "OCRBL", "OCRBS", "OCRBX");
		if (eRetVal != enFontSubstitute.Fallback) return new(eRetVal, sRetVal);
		// Monospace
		sRetVal = "Cousine"; eRetVal = Matches(sRetVal, original_cleaned, "Courier New", "Courier", "CourierNew", "Monospace", "Mono", "Liberation Mono");
		if (eRetVal != enFontSubstitute.Fallback) return new(eRetVal, sRetVal);
		// Monospace
		sRetVal = "Space Mono"; eRetVal = Matches(sRetVal, original_cleaned, "SpaceMono");
		if (eRetVal != enFontSubstitute.Fallback) return new(eRetVal, sRetVal);
		// Roboto (exact name only)
		sRetVal = "Roboto"; eRetVal = Matches(sRetVal, original_cleaned);
		if (eRetVal != enFontSubstitute.Fallback) return new(eRetVal, sRetVal);
		// Monospace Alt
		sRetVal = "Roboto Mono"; eRetVal = Matches(sRetVal, original_cleaned, "RobotoMono");
		if (eRetVal != enFontSubstitute.Fallback) return new(eRetVal, sRetVal);
		// Display / Heavy
		sRetVal = "Anton"; eRetVal = Matches(sRetVal, original_cleaned, "Impact", "Haettenschweiler", "Compacta");
		if (eRetVal != enFontSubstitute.Fallback) return new(eRetVal, sRetVal);
		sRetVal = "Bebas Neue"; eRetVal = Matches(sRetVal, original_cleaned, "BebasNeue", "Bebas");
		if (eRetVal != enFontSubstitute.Fallback) return new(eRetVal, sRetVal);
		// Display / Comic
		sRetVal = "Comic Neue"; eRetVal = Matches(sRetVal, original_cleaned, "ComicNeue", "Comic Sans MS", "Comic Sans", "ComicSans", "ComicSansMS");
		if (eRetVal != enFontSubstitute.Fallback) return new(eRetVal, sRetVal);
		// Display / Elegant serif
		sRetVal = "Playfair Display"; eRetVal = Matches(sRetVal, original_cleaned, "PlayfairDisplay", "Playfair", "Didot", "Bodoni", "Bodoni MT", "Baskerville");
		if (eRetVal != enFontSubstitute.Fallback) return new(eRetVal, sRetVal);
		// Display / Titling serif
		sRetVal = "Cinzel"; eRetVal = Matches(sRetVal, original_cleaned, "Trajan", "Trajan Pro", "TrajanPro");
		if (eRetVal != enFontSubstitute.Fallback) return new(eRetVal, sRetVal);
		// Display / Script
		sRetVal = "Caveat"; eRetVal = Matches(sRetVal, original_cleaned, "Brush Script MT", "Brush Script", "BrushScript", "Bradley Hand", "Lucida Handwriting", "Segoe Script", "Pacifico");
		if (eRetVal != enFontSubstitute.Fallback) return new(eRetVal, sRetVal);
		// Display / Stencil
		sRetVal = "Allerta Stencil"; eRetVal = Matches(sRetVal, original_cleaned, "AllertaStencil", "Allerta");
		if (eRetVal != enFontSubstitute.Fallback) return new(eRetVal, sRetVal);
		sRetVal = "Saira Stencil"; eRetVal = Matches(sRetVal, original_cleaned, "SairaStencil", "Saira Stencil One", "Stencil", "Stencil Std");
		if (eRetVal != enFontSubstitute.Fallback) return new(eRetVal, sRetVal);
		// Fullwidth / CJK
		sRetVal = "WenQuanYi Micro Hei"; eRetVal = Matches(
			sRetVal, original_cleaned,
			// WenQuanYi variants (so exact match will work with the exact name)
			"WenQuanYiMicroHei", "WenQuanYi", "WenQuanYi-Micro-Hei", "WQY-MicroHei", "WQY Micro Hei", "文泉驿微米黑", "文泉驛微米黑",
			// Windows CJK fonts (commonly used for fullwidth on Windows)
			"SimHei", "Microsoft YaHei", "微软雅黑", "黑体",
			// macOS CJK fonts
			"PingFang SC", "PingFang", "Heiti", "Heiti SC",
			// Other open-source CJK fonts
			"Source Han Sans", "Noto Sans CJK", "Noto Sans SC"
		);
		if (eRetVal != enFontSubstitute.Fallback) return new(eRetVal, sRetVal);
		// Recursive strip attempts if not already done
		if (!strip_styles) return fnMyFontName(original_cleaned, true);
		return new(HelperFont.enFontSubstitute.Fallback, HelperFont.DefaultFont);
	}

	/// <summary>Compares the input against a canonical name and a list of aliases. Returns ExactMatch, Alternative, or Fallback.</summary>
	static HelperFont.enFontSubstitute Matches(string canonic_name, string input, params string[] candidates)
	{
		// The canonical name is checked before aliases, so an input equal to the target family
		// reports ExactMatch. Comparison is ordinal and case-insensitive.
		if (string.Equals(input, canonic_name, StringComparison.OrdinalIgnoreCase)) return HelperFont.enFontSubstitute.ExactMatch;
		if (candidates.isVarElemanBunda()) foreach (var candidate in candidates) if (string.Equals(input, candidate, StringComparison.OrdinalIgnoreCase)) return HelperFont.enFontSubstitute.Alternative;
		return HelperFont.enFontSubstitute.Fallback;
	}

	/// <summary>
	/// Fallback must remain the first value, because callers treat anything other than Fallback as
	/// a hit.
	/// </summary>
	public enum enFontSubstitute { Fallback, ExactMatch, Alternative }

	/// <summary>Metadata read from the binary header of an OpenType/TrueType font, like its family name and licensing flags.</summary>
	public record FontMetadata(string FamilyName, ushort FsType, string LicenseDescription, string LicenseUrl, string Manufacturer);

	/// <summary>Inspects the byte stream of a font file to read the font's 'name' and 'OS/2' tables efficiently.</summary>
	/// <param name="stream">A seekable stream positioned at the start of the font data (which starts with 00 01 00 00 or OTTO).</param>
	public static FontMetadata? fnLightInspectFont(Stream stream)
	{
		// The four ASCII bytes of the tag read as a big-endian uint, so a directory tag can be
		// compared without decoding it to a string.
		uint nameTagHash = 0x6E616D65; // 'name' in uint (Big Endian)
		uint os2TagHash = 0x4F532F32;  // 'OS/2' in uint (Big Endian)

		// Seeking is required because tables are read at offsets in arbitrary order and the
		// position is restored at the end.
		if (!stream.CanSeek) throw new ArgumentException("Stream must be seekable", nameof(stream));
		long origin = stream.Position;

		try
		{
			// Offset Table
			// 0-3: scaler type, 4-5: numTables
			Span<byte> offsetBuffer = stackalloc byte[12];
			// Fewer than 12 bytes cannot hold an offset table, so the stream is not treated as a
			// font. numTables is at bytes 4-5.
			if (stream.Read(offsetBuffer) < 12) return null;
			ushort numTables = BinaryPrimitives.ReadUInt16BigEndian(offsetBuffer.Slice(4, 2));

			// Table Directory
			uint nameOffset = 0, os2Offset = 0;
			Span<byte> tableRecordBuffer = stackalloc byte[16];

			for (int i = 0; i < numTables; i++)
			{
				// A truncated directory ends the scan early. Whatever offsets were already found
				// are still used, and a missing table leaves its offset at 0 and is skipped below.
				if (stream.Read(tableRecordBuffer) < 16) break;
				uint recordTag = BinaryPrimitives.ReadUInt32BigEndian(tableRecordBuffer.Slice(0, 4));
				// Table record layout is tag (0-3), checksum (4-7), offset (8-11), length (12-15).
				// Only tag and offset are used.
				uint recordOffset = BinaryPrimitives.ReadUInt32BigEndian(tableRecordBuffer.Slice(8, 4));

				// Direct uint comparison instead of Encoding.ASCII conversion
				if (recordTag == nameTagHash) nameOffset = recordOffset;
				else if (recordTag == os2TagHash) os2Offset = recordOffset;

				// Both tables are found, so the remaining directory entries are not needed.
				if (nameOffset != 0 && os2Offset != 0) break;
			}

			ushort fsType = 0;
			if (os2Offset != 0)
			{
				// fsType sits 8 bytes into the OS/2 table, after version, xAvgCharWidth,
				// usWeightClass and usWidthClass. Table offsets are absolute from the start of the
				// file, so this seek assumes the font data begins at stream position 0, not at
				// origin.
				stream.Seek(os2Offset + 8, SeekOrigin.Begin);
				Span<byte> fsTypeBuffer = stackalloc byte[2];
				if (stream.Read(fsTypeBuffer) == 2) fsType = BinaryPrimitives.ReadUInt16BigEndian(fsTypeBuffer);
			}

			string familyName = "";
			string osfType = "";
			string licenseDesc = "";
			string licenseUrl = "";
			string manufacturer = "";

			if (nameOffset != 0)
			{
				// This seek is absolute as well, so a stream positioned past 0 would read the
				// wrong bytes.
				stream.Seek(nameOffset, SeekOrigin.Begin);
				Span<byte> nameHeaderBuffer = stackalloc byte[6];
				if (stream.Read(nameHeaderBuffer) == 6)
				{
					// version: 0-1
					ushort nameRecordCount = BinaryPrimitives.ReadUInt16BigEndian(nameHeaderBuffer.Slice(2, 2));
					ushort stringStorageOffset = BinaryPrimitives.ReadUInt16BigEndian(nameHeaderBuffer.Slice(4, 2));
					long strOffset = nameOffset + stringStorageOffset;

					Span<byte> recBuffer = stackalloc byte[12];
					for (int i = 0; i < nameRecordCount; i++)
					{
						// Each name record is 12 bytes, starting right after the 6-byte header.
						// The code seeks to it explicitly because the string reads in the previous
						// iteration moved the stream. Example: record 2 sits at nameOffset + 6 +
						// 24.
						stream.Seek(nameOffset + 6 + (i * 12), SeekOrigin.Begin);
						if (stream.Read(recBuffer) < 12) break;

						ushort platformId = BinaryPrimitives.ReadUInt16BigEndian(recBuffer.Slice(0, 2));
						ushort tagType = BinaryPrimitives.ReadUInt16BigEndian(recBuffer.Slice(6, 2));
						ushort strLength = BinaryPrimitives.ReadUInt16BigEndian(recBuffer.Slice(8, 2));
						ushort strRelOffset = BinaryPrimitives.ReadUInt16BigEndian(recBuffer.Slice(10, 2));

						// Operator precedence makes this (tagType is 1 or 8 or 13 or 14 or 16) &&
						// strLength > 0, so empty strings are skipped for every listed ID. ID 15
						// is not in the pattern, so its switch case can never be reached.
						if (tagType is 1 or 8 or 13 or 14 or 16 && strLength > 0)
						{
							// String offsets are relative to the string storage area, so record
							// offset 40 with storage offset 300 lands at nameOffset + 340.
							stream.Seek(strOffset + strRelOffset, SeekOrigin.Begin);
							byte[] strDataArr = new byte[strLength];
							if (stream.Read(strDataArr, 0, strLength) == strLength)
							{
								// Platforms 3 and 0 store names as UTF-16 big-endian. Every other
								// platform is read as Latin-1, one byte per character.
								string val = (platformId == 3 || platformId == 0)
									? Encoding.BigEndianUnicode.GetString(strDataArr)
									: Encoding.Latin1.GetString(strDataArr);
								val = val.Trim('\0', ' ', '\r', '\n');

								switch (tagType)
								{
									case 15: break;
									case 16: osfType = val; break;
									// Takes the first family name found, but a record with
									// platform 3 always overwrites an earlier one. Example: a
									// platform-1 "Foo" followed by a platform-3 "Foo Sans" yields
									// "Foo Sans".
									case 1: if (!string.IsNullOrEmpty(familyName) && platformId != 3) { } else familyName = val; break;
									case 8: manufacturer = val; break;
									case 13: licenseDesc = val; break;
									case 14: licenseUrl = val; break;
								}
							}
						}
					}
				}
			}

			// The typographic family (name ID 16) wins over the plain family (ID 1) when present,
			// so styled subfamily names like "Foo Bold" collapse to "Foo".
			return new FontMetadata(
				FamilyName: !string.IsNullOrWhiteSpace(osfType) ? osfType : familyName,
				FsType: fsType,
				LicenseDescription: licenseDesc,
				LicenseUrl: licenseUrl,
				Manufacturer: manufacturer
			);
		}
		finally
		{
			// Restores the caller's position on every exit path, including early null returns and
			// exceptions, so the same stream can be inspected or loaded again.
			stream.Position = origin;
		}
	}

	/// <summary>
	/// Determines if a font's metadata signals an open, free, and permissive embedding license.
	/// </summary>
	public static ProcRsltTorrizo IsPermissiveLicense(FontMetadata meta)
	{
		// FsType Bit 1 (0x02) = Restricted License Embedding
		if ((meta.FsType & 0x0002) != 0)
			return ProcRsltTorrizo.fnError("The font manufacturer has locked this file with digital DRM flags (Restricted License Embedding).");

		// Scan metadata for explicit permissive phrases
		string desc = meta.LicenseDescription ?? "";
		string url = meta.LicenseUrl ?? "";

		bool isPermissive = url.Contains("openfontlicense.org", StringComparison.OrdinalIgnoreCase) ||
							url.Contains("scripts.sil.org", StringComparison.OrdinalIgnoreCase) ||
							desc.Contains("SIL Open Font License", StringComparison.OrdinalIgnoreCase) ||
							desc.Contains("OFL", StringComparison.OrdinalIgnoreCase) ||
							desc.Contains("Apache License", StringComparison.OrdinalIgnoreCase) ||
							desc.Contains("Apache-2.0", StringComparison.OrdinalIgnoreCase) ||
							desc.Contains("MIT License", StringComparison.OrdinalIgnoreCase) ||
							desc.Contains("Creative Commons", StringComparison.OrdinalIgnoreCase) ||
							desc.Contains("Public Domain", StringComparison.OrdinalIgnoreCase);

		if (isPermissive)
			return ProcRsltTorrizo.fnSuccess("Valid Open License (OFL / Permissive).");

		// Known proprietary distributors
		if (!string.IsNullOrEmpty(meta.Manufacturer))
		{
			string mfg = meta.Manufacturer;
			// The manufacturer is only used to word the error. Every path past the permissive
			// check returns an error either way.
			if (mfg.Contains("Monotype", StringComparison.OrdinalIgnoreCase) ||
				mfg.Contains("Linotype", StringComparison.OrdinalIgnoreCase) ||
				mfg.Contains("Adobe", StringComparison.OrdinalIgnoreCase) ||
				mfg.Contains("Microsoft", StringComparison.OrdinalIgnoreCase))
				return ProcRsltTorrizo.fnError($"Proprietary commercial font from {meta.Manufacturer}.");
		}

		return ProcRsltTorrizo.fnError("No open-source license (SIL OFL, Apache, MIT) was detected in the font metadata.");
	}
}
