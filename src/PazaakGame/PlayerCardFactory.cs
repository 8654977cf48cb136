/*
 * Singleton catalogue holding one prototype per side-deck card kind: 6 plus, 6 minus and 6
 * plus-or-minus cards, plus 5 others. Lookups by name or by level hand out clones, so callers can
 * change sign and value without touching the prototypes.
 */
using System.Collections.Generic;

namespace PocketPazaak.PazaakGame {
	public class PlayerCardFactory {

		private static readonly PlayerCardFactory instance = new PlayerCardFactory();

		private List<PlayerCard> allCards = new List<PlayerCard>();

		private Dictionary<string, PlayerCard> nameToCardMap = new Dictionary<string,PlayerCard>();

		private PlayerCardFactory() {
			for (int i = 1; i <= 6; i++) {
				add(new PlusCard(i));
			}
			for (int i = 1; i <= 6; i++) {
				add(new MinusCard(i));
			}
			for (int i = 1; i <= 6; i++) {
				add(new PlusMinusCard(i));
			}
			add(new PlusMinus1TCard());
			add(new SpecialDCard());
			add(new Special2n4Card());
			add(new Special3n6Card());
			add(new PlusMinus1n2Card());
		}

		private void add(PlayerCard card) {
			allCards.Add(card);
			// A second card with the same name would replace the map entry, while the list would
			// keep both.
			nameToCardMap[card.Name] = card;
		}

		public PlayerCard GetCardByName(string name) {
			// The dictionary indexer throws KeyNotFoundException for an unknown name.
			PlayerCard card = nameToCardMap[name];
			return card.Clone();
		}

		public List<PlayerCard> GetCardsByLevel(int level) {
			List<PlayerCard> cards = new List<PlayerCard>();
			foreach (PlayerCard card in allCards) {
				// The filter is cumulative: level 2 returns the 12 plus and minus cards, level 3
				// adds the 6 plus-or-minus cards, and level 6 returns all 23.
				if (card.Level <= level) {
					cards.Add(card.Clone());
				}
			}
			return cards;
		}

		public static PlayerCardFactory Instance {
			get { return instance; }
		}

		public PlayerCard[] AllCards {
			// The array is new but holds the prototypes themselves, not clones, so changing these
			// cards changes every later clone.
			get { return allCards.ToArray(); }
		}

	}
}
