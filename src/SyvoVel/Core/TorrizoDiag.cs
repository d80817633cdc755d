/*
 * Passes each log message unchanged to an external static writer method.
 */
namespace SyvoVel.Core
{
	public static class TorrizoDiag
	{
		public static void Log(string msg)
		{
			Obnero.Ortak.OrtElz.fnYazConsola(msg);
		}
	}
}
