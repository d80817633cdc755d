/*
 * Loads every embedded resource whose name contains ".Languages." as a JSON map from
 * enTorrizoWriting to text, keyed by the short code each file carries. It checks that the five
 * KnownLang codes are present and that every file has the expected entry count, then exposes a
 * sorted list of code and long-name pairs. ToYazi resolves one entry for a requested language,
 * falling back to EN. The extension classes build wrapped, joined or formatted messages on top of
 * ToYazi, so Init must run before any of them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using Is3;
using Evletec;
using KnownLang = Obnero.Ortak.KnownLang;
using UtilsTorrizo;


namespace PriroTo
{
	

	/// <summary>
	/// Translations for written resources, loaded from the embedded language files
	/// </summary>
	public static class clWritingTorrizo
	{
		/// <summary>
		/// Maps each file's own __lang_short value to that file's entries; it stays null until Init
		/// runs, and ToYazi then throws NullReferenceException.
		/// </summary>
		private static Dictionary<string, Dictionary<enTorrizoWriting, string>> dic_all_languages;

		/// <summary>
		/// Key can be for example "RU", "UZ" etc. Value can be for example "Russian", "Uzbek" etc.
		/// </summary>
		public static ReadOnlyCollection<KeyValuePair<string, string>> all_languages { get; private set; }

		/// <summary>
		/// Any failure throws and leaves dic_all_languages holding whatever was added so far, while
		/// all_languages is not set.
		/// </summary>
		public static void Init()
		{
			dic_all_languages = new Dictionary<string, Dictionary<enTorrizoWriting, string>>();
			Dictionary<string, Dictionary<enTorrizoWriting, string>> all = dic_all_languages;

			var resources = Helper_Resource.getResource(@".Languages.");

			// Every file must hold exactly four fewer entries than the enum has values; for
			// example, an enum of 100 values requires 96 entries per file.
			int jemiSany = Enum.GetValues<enTorrizoWriting>().Length - 4;

			// The string enum converter is what lets the JSON keys be read as enTorrizoWriting
			// member names.
			var optionHamma = new JsonSerializerOptions
			{
				Converters = { new JsonStringEnumConverter() },
				PropertyNameCaseInsensitive = true
			};

			foreach (var singleResource in resources)
			{
				var dictionaryBir = JsonSerializer.Deserialize<Dictionary<enTorrizoWriting, string>>(Encoding.UTF8.GetString(singleResource.Itself), optionHamma);

				// The key comes from the file content, not the resource name; a file without
				// __lang_short throws KeyNotFoundException, and two files with the same code make
				// Add throw ArgumentException.
				var kalitBu = dictionaryBir[enTorrizoWriting.__lang_short];
				all.Add(kalitBu, dictionaryBir);
			}

			if (all == null || all.Count == 0)
			{
				throw new Exception("No translation/localization was found!");
			}


			// Matching uses the dictionary's default ordinal comparer, so a file declaring "en"
			// does not satisfy EN.
			var eksikTrs = new List<string>(){KnownLang.EN, KnownLang.RU, KnownLang.TM, KnownLang.TR, KnownLang.UZ}.Where(uno => !all.ContainsKey(uno)).ToList();
			if (eksikTrs != null && eksikTrs.Count > 0)
			{
				throw new Exception("Some mandatory languages are missing! " + string.Join(',', eksikTrs));
			}


			// Only the counts are compared here, so two files with the right count but different
			// keys pass this check.
			var hepsiJemi= all.Values.All(sozluk => sozluk.Count == jemiSany);


			if (!hepsiJemi)
			{
				// Collects every key that at least one other language lacks.
				var problemateIC = new HashSet<enTorrizoWriting>();

				var dics = all.Values.ToList();
				foreach (var dic in dics)
				{
					foreach (var ene in dic.Keys)
					{
						foreach (var linesThatDontHasIt in dics)
						{
							if (!linesThatDontHasIt.ContainsKey(ene))
								problemateIC.Add(ene);//may be missing from some languages
						}
					}
				}


				// When all files share a single count, the enum values absent from the first file
				// are also added; this branch ends with the exception either way.
				var sansDublikatlar = dics.Select(single => single.Keys.Count).Distinct();
				if (sansDublikatlar.Count() == 1)
				{
					Enum.GetValues<enTorrizoWriting>()
						.Where(uno => !dics[0].ContainsKey(uno))
						.ToList()
						.ForEach(uno => problemateIC.Add(uno));
				}

				throw new Exception("count of localization strings do not match");

			}

			// Ordered by short code, so with the five mandatory files the list reads EN, RU, TM,
			// TR, UZ, each paired with its __lang_long text.
			all_languages = new ReadOnlyCollection<KeyValuePair<string, string>>(dic_all_languages.Values.Select(dicler =>
					new KeyValuePair<string, string>(dicler[enTorrizoWriting.__lang_short], dicler[enTorrizoWriting.__lang_long]))
					.OrderBy(bir => bir.Key)
					.ToList());

		}

		/// <summary>
		/// An unknown or blank code falls back to EN, and if EN is not loaded it falls back to the
		/// first loaded key. The four special cases below return fixed text for every language.
		/// </summary>
		public static string ToYazi(this enTorrizoWriting forWhat, string language)
		{
			language = language.SafeString();

			if (language == ConstantsTorrizo.Symb.BOSH || !dic_all_languages.ContainsKey(language))
			{
				language = KnownLang.EN;
			}

			// After a successful Init, EN is always present; this matters only when Init threw
			// after adding some files but EN was not among them.
			if (!dic_all_languages.ContainsKey(language))
			{
				language = dic_all_languages.Keys.First() + "";
			}

			Dictionary<enTorrizoWriting, string> d = dic_all_languages[language];

			// These values are answered with literals after the language lookup, so they never
			// depend on file content.
			if (forWhat == enTorrizoWriting.other_category_qstMarksUnknown || forWhat == enTorrizoWriting.mainCurrencyName)
				return "????";
			else if (forWhat == enTorrizoWriting.common_nameOfProhibitedObjectMaskHideInUI)
				return "*****";
			else if (forWhat == enTorrizoWriting.common_document_type)
				return "$dokuman_tipi";
			

			// Throws KeyNotFoundException if this language's file lacks the entry, which the
			// count-only check in Init does not rule out.
			return d[forWhat];
		}
	}


	
	
	/// <summary>
	/// Each method resolves the text through ToYazi and then applies the string extension of the
	/// same name.
	/// </summary>
	public static class _WrapIn_01
	{
		public static string inSpace(this enTorrizoWriting bunu, string language)
		{
			return clWritingTorrizo.ToYazi(bunu, language).inSpace();
		}

		public static string inBrackets(this enTorrizoWriting bunu, string language)
		{
			return clWritingTorrizo.ToYazi(bunu, language).inBrackets();
		}

		public static string inSqBrackets(this enTorrizoWriting bunu, string language)
		{
			return clWritingTorrizo.ToYazi(bunu, language).inSqBrackets();
		}

		public static string inCurlyBrackets(this enTorrizoWriting bunu, string language)
		{
			return clWritingTorrizo.ToYazi(bunu, language).inCurlyBrackets();
		}

		public static string inAngleBrackets(this enTorrizoWriting bunu, string language)
		{
			return clWritingTorrizo.ToYazi(bunu, language).inAngleBrackets();
		}

		public static string inStars(this enTorrizoWriting bunu, string language)
		{
			return clWritingTorrizo.ToYazi(bunu, language).inStars();
		}

	}

	public static class _WritingExtender_01
	{
		/// <summary>
		/// The argument fills the template's {0}; a template with a higher index or stray braces
		/// makes string.Format throw FormatException.
		/// </summary>
		public static string doFormat(this enTorrizoWriting yaziBu, object arg, string language)
		{
			return string.Format(clWritingTorrizo.ToYazi(yaziBu, language), arg);
		}
		
		public static string Anx(this string buna, enTorrizoWriting bunu, string language)
		{
			return buna.Anx(clWritingTorrizo.ToYazi(bunu, language));
		}

		public static string Anx(this enTorrizoWriting buna, string bunu, string language)
		{
			string suna = clWritingTorrizo.ToYazi(buna, language);
			return suna.Anx(bunu);
		}

		public static string Anx(this enTorrizoWriting buna, enTorrizoWriting bunu, string language)
		{
			string suna = clWritingTorrizo.ToYazi(buna, language);
			string sunu = clWritingTorrizo.ToYazi(bunu, language);
			return suna.Anx(sunu);
		}

		public static string Anx_CLN(this enTorrizoWriting buna, string language)
		{
			return clWritingTorrizo.ToYazi(buna, language).Anx_CLN(true);
		}

		public static string Anx_NL(this enTorrizoWriting buna, string language)
		{
			return clWritingTorrizo.ToYazi(buna, language).Anx_NL();
		}

		public static string Anx_SPC(this enTorrizoWriting buna, string language)
		{
			return clWritingTorrizo.ToYazi(buna, language).Anx_SPC();
		}

		

		/// <summary>
		/// Places the literal " -&gt; " between the two texts through two Anx calls. The overloads
		/// below resolve either side through ToYazi first.
		/// </summary>
		public static string from_to_strelka(this string yaziBu, string buna)
		{
			return yaziBu.Anx(" -> ").Anx(buna);
		}
		
		public static string from_to_strelka(this enTorrizoWriting yaziBu, string buna, string language)
		{
			return clWritingTorrizo.ToYazi(yaziBu, language).from_to_strelka(buna);
		}
		public static string from_to_strelka(this enTorrizoWriting yaziBu, enTorrizoWriting buna, string language)
		{
			return clWritingTorrizo.ToYazi(yaziBu, language).from_to_strelka(clWritingTorrizo.ToYazi(buna, language));
		}

		public static string from_to_strelka(this string yaziBu, enTorrizoWriting buna, string language)
		{
			return yaziBu.from_to_strelka(clWritingTorrizo.ToYazi(buna, language));
		}
		

		/// <summary>
		/// The field name fills {0} of the document_thisFieldIsMissingFromDocument template in the
		/// requested language.
		/// </summary>
		public static string dokumanFieldIsMissing(this string buField, string language)
		{
			return string.Format(clWritingTorrizo.ToYazi(enTorrizoWriting.document_thisFieldIsMissingFromDocument, language), buField);
		}

	}


	/// <summary>
	/// Each helper fills a localized error or prompt template, or prefixes a localized label, with
	/// a caller's text or with another resolved entry.
	/// </summary>
	public static class _WritingExtender_02
	{
		public static string hasaplamakBashartmady(this enTorrizoWriting yaziHaliyleTipin, string language)
		{
			return enTorrizoWriting.common_error_failedToCalculate.Anx_CLN(language).Anx(yaziHaliyleTipin, language);
		}

		public static string bazadaTapylmady(this enTorrizoWriting yaziBu, string language)
		{
			return enTorrizoWriting.common_error_notFoundInDatabase.Anx_CLN(language).Anx(yaziBu, language);
		}


		/// <summary>
		/// The template takes two arguments, {0} and {1}; with inBrackets, both resolved names are
		/// passed through inSqBrackets before formatting.
		/// </summary>
		public static string ayniOlmamali(this enTorrizoWriting yaziBu, enTorrizoWriting bununla, string language, bool inBrackets = false)
		{

			if (inBrackets)
				return string.Format(clWritingTorrizo.ToYazi(enTorrizoWriting.common_template_thisAndThatShouldNotBeSame, language), yaziBu.inSqBrackets(language), bununla.inSqBrackets(language));

			return string.Format(clWritingTorrizo.ToYazi(enTorrizoWriting.common_template_thisAndThatShouldNotBeSame, language), clWritingTorrizo.ToYazi(yaziBu, language), clWritingTorrizo.ToYazi(bununla, language));
		}

		public static string izinTermYokHicbirine(this string neye, string language)
		{
			return enTorrizoWriting.common_template_error_youHaveNoPermissionForAnyOf.doFormat(neye, language);
		}

		public static string yasakliObjeMevcut(this enTorrizoWriting neye, string language)
		{
			return enTorrizoWriting.common_template_thereIsObjectForbiddenToYou.doFormat(neye, language);
		}

		/// <summary>
		/// The bool comes before language here, unlike ayniOlmamali, so positional calls must keep
		/// this order.
		/// </summary>
		public static string noldanUlyBolmaly(this enTorrizoWriting yaziBu, bool inBrackets, string language)
		{
			if (inBrackets)
			{
				return enTorrizoWriting.common_template_shouldBeGreaterThan0.doFormat(yaziBu.inSqBrackets(language), language);
			}

			return enTorrizoWriting.common_template_shouldBeGreaterThan0.doFormat(clWritingTorrizo.ToYazi(yaziBu, language), language);
		}

		public static string nolYaNoldanUlyBolmaly(this enTorrizoWriting yaziBu, bool inBrackets, string language)
		{
			if (inBrackets)
			{
				// This calls the string-receiver doFormat on the already resolved template rather
				// than the enum doFormat defined above.
				return clWritingTorrizo.ToYazi(enTorrizoWriting.common_template_shouldBe0orGreater, language).doFormat(yaziBu.inSqBrackets(language));
			}

			return clWritingTorrizo.ToYazi(enTorrizoWriting.common_template_shouldBe0orGreater, language).doFormat(clWritingTorrizo.ToYazi(yaziBu, language));
		}


		public static string ilkBilenSaylan(this string yaziHaliyleTipin, string language)
		{
			return string.Format(clWritingTorrizo.ToYazi(enTorrizoWriting.common_error_pleaseFirstSelect, language), yaziHaliyleTipin);
		}

		public static string ilkBilenSaylan(this enTorrizoWriting bunu, string language)
		{
			return string.Format(clWritingTorrizo.ToYazi(enTorrizoWriting.common_error_pleaseFirstSelect, language), clWritingTorrizo.ToYazi(bunu, language));
		}

		public static string dbDenOkunamadi(this string yaziHaliyleTipin, string language)
		{
			// The label gets Anx_CLN(true) and then the caller's text is concatenated directly
			// with +.
			return enTorrizoWriting.common_error_couldNotReadFromDb.Anx_CLN(language) + yaziHaliyleTipin;

		}

		public static string dbDenOkunamadi(this enTorrizoWriting bu, string language)
		{
			return enTorrizoWriting.common_error_couldNotReadFromDb.Anx_CLN(language) + clWritingTorrizo.ToYazi(bu, language);

		}

		public static string dbdeYok(this enTorrizoWriting buTipi, string language)
		{
			return dbdeYok(clWritingTorrizo.ToYazi(buTipi, language), language);
		}

		public static string dbdeYok(this string yaziHaliyleTipin, string language)
		{
			return enTorrizoWriting.common_template_error_doesNotExistInDb.doFormat(yaziHaliyleTipin, language);
		}


		/// <summary>
		/// Uses Anx_CLN(false) followed by Anx_SPC, unlike Anx_CLN(language), which passes true.
		/// </summary>
		public static string colonEkle(this enTorrizoWriting yaziBu, string language)
		{
			return clWritingTorrizo.ToYazi(yaziBu, language).Anx_CLN(false).Anx_SPC();
		}

		public static string cantBeEmpty(this string yaziBu, string language)
		{
			return enTorrizoWriting.common_template_error_canNotBeBlank.doFormat(yaziBu, language);
		}

		public static string cantBeEmpty(this enTorrizoWriting yaziBu, string language)
		{
			return clWritingTorrizo.ToYazi(yaziBu, language).cantBeEmpty(language);
		}

		public static string pleaseSpecify(this string yaziBu, string language)
		{
			string bash = string.Format((clWritingTorrizo.ToYazi(enTorrizoWriting.common_template_pleaseSpecify, language)), yaziBu);
			return bash;
		}

		public static string pleaseSpecify(this enTorrizoWriting yaziBu, string language)
		{
			return clWritingTorrizo.ToYazi(yaziBu, language).pleaseSpecify(language);
		}


		public static string izinTermYok(this string neye, string language)
		{
			return string.Format(clWritingTorrizo.ToYazi(enTorrizoWriting.common_template_error_youHaveNoPermissionForThis, language), neye);
		}

		public static string izinTermYok(this enTorrizoWriting neye, string language)
		{
			return clWritingTorrizo.ToYazi(neye, language).izinTermYok(language);
		}

	}



	internal static class Helper_Resource
	{
		/// <summary>
		/// Reads every manifest resource whose name contains the pattern fully into memory. By
		/// default it reads from the executing assembly, or from fromThis when that is given.
		/// </summary>
		public static List<SingleResource> getResource(string patternBu, System.Reflection.Assembly? fromThis = null)
		{
			var pattern = patternBu;
			System.Reflection.Assembly cu = System.Reflection.Assembly.GetExecutingAssembly();

			if (fromThis != null)
				cu = fromThis;

			var result = new List<SingleResource>();
			foreach (var resourceName in cu.GetManifestResourceNames().Where(bir => bir.Contains(pattern)).ToList())
			{
				Stream er = cu.GetManifestResourceStream(resourceName);
				// Name keeps only the text after the first occurrence of the pattern; for example,
				// "X.Languages.en.json" becomes "en.json". Init ignores Name and keys languages by
				// file content.
				var start = resourceName.IndexOf(pattern) + pattern.Length;
				var name = resourceName.Substring(start);
				using (var memoryStream = new MemoryStream())
				{
					er.CopyTo(memoryStream);
					result.Add(new SingleResource() { Name = name, Itself = memoryStream.ToArray() });
				}
			}

			return result;
		}

		/// <summary>
		/// Pairs a resource's raw bytes with the shortened name produced by getResource.
		/// </summary>
		public class SingleResource
		{
			public Byte[] Itself
			{
				get;
				set;
			}

			public String Name
			{
				get;
				set;
			}
		}
	}


}
