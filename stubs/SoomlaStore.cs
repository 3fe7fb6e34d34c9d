// Stand-in for the Soomla store, a billing service: nothing is bought, so every good is at upgrade level 0 unless a test sets it.
using System.Collections.Generic;

namespace Soomla.Store {
	public static class StoreInventory {
		public static Dictionary<string,int> upgradeLevels = new Dictionary<string,int>();

		public static int GetGoodUpgradeLevel(string goodItemId){
			int level;
			upgradeLevels.TryGetValue(goodItemId,out level);
			return level;
		}
	}
}
