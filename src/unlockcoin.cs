using UnityEngine;

/// <summary>
/// The game's cars with their price and whether the player owns them (car 1 is owned and free),
/// and the player's coins as kept in PlayerPrefs.
/// </summary>
public static class unlockcoin
{
	public class auto
	{
		public int gekauft;
		public int kosten;
	}

	public static auto[] car = {
		new auto { gekauft = 1, kosten = 0 },
		new auto { gekauft = 0, kosten = 5000 },
		new auto { gekauft = 0, kosten = 10000 },
	};

	public static int getcoins() {
		return PlayerPrefs.GetInt("coins");
	}
}
