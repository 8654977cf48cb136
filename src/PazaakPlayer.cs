/*
 * Describes a Pazaak opponent: a name, a portrait id, wager limits, a current wager kept within
 * those limits, and a side deck.
 */
namespace PocketPazaak {
	public class PazaakPlayer {

		private string name;

		private int portraitId;
		private int minWager;
		private int maxWager;
		private int wins;
		private int currentWager;

		private PazaakGame.SideDeck sidedeck = new PazaakGame.SideDeck();

		public PazaakPlayer(string name, int portraitId) {
			this.name = name;
			this.portraitId = portraitId;
		}

		public string Name {
			get {
				return name;
			}
		}

		public int PortraitId {
			get {
				return portraitId;
			}
		}

		public PazaakGame.SideDeck Deck {
			get {
				return sidedeck;
			}
			// Clones the given deck's cards into the existing SideDeck instead of replacing it, so
			// the name and level of the assigned deck are lost.
			set {
				sidedeck.AddCards(value);
			}
		}

		public int MinWager {
			get {
				return minWager;
			}
			set {
				minWager = value;
			}
		}

		public int MaxWager {
			get {
				return maxWager;
			}
			set {
				maxWager = value;
			}
		}

		public int CurrentWager {
			get {
				return currentWager;
			}
			set {
				// Clamped to the limits, which must be set first; e.g. with limits 100 and 10000,
				// 50 becomes 100 and 20000 becomes 10000.
				if (value < minWager) {
					currentWager = minWager;
				}
				else if (value > maxWager) {
					currentWager = maxWager;
				}
				else {
					currentWager = value;
				}
			}
		}
	}
}
