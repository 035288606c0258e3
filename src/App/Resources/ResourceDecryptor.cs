// Stand-in for the program's hidden strings: it hands out a placeholder per hidden string, "akp"
// and the id in five digits, and decodes nothing.
using System.Collections.Generic;

namespace App.Resources
{
	public static class ResourceDecryptor
	{
		// Ids whose strings the code needs to be the same as an earlier id's: salt, the settings and
		// cache file names, and the commands, markers and labels that MainForm reads back.
		private static readonly Dictionary<int, int> SameAs = new Dictionary<int, int>
		{
			{ 720, 716 }, { 756, 724 }, { 732, 728 }, { 776, 728 }, { 760, 736 }, { 764, 740 }, { 768, 744 },
			{ 772, 748 }, { 912, 900 }, { 908, 904 }, { 916, 904 }, { 1204, 1196 }, { 1236, 1196 },
			{ 1208, 1200 }, { 1248, 1244 }, { 1240, 1232 }, { 1272, 1264 }, { 1292, 1288 }, { 1304, 1296 },
			{ 1308, 1296 }
		};

		public static string akp(int id)
		{
			int first;
			return "akp" + (SameAs.TryGetValue(id, out first) ? first : id).ToString("D5");
		}

		// The obfuscator's opaque predicate: its callers need opposite answers.
		public static bool TryUnlockPayload(int id)
		{
			return id == 172 || id == 308;
		}
	}
}
