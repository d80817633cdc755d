/*
 * Defines the fixed two-letter codes of the five languages the localization loader requires and
 * falls back on.
 */
#nullable enable

namespace Obnero.Ortak
{
	public static class KnownLang
	{
		public static string EN
		{
			get
			{
				return "EN";
			}
		}

		public static string RU
		{
			get
			{
				return "RU";
			}
		}

		public static string TM
		{
			get
			{
				return "TM";
			}
		}

		public static string TR
		{
			get
			{
				return "TR";
			}
		}

		public static string UZ
		{
			get
			{
				return "UZ";
			}
		}
	}
}
