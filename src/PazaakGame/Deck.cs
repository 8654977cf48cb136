/*
 * Supplies draw cards valued 1 to 10 through two Deck variants returned by the factory methods.
 * SimpleDeck draws each value independently, so any value can repeat without limit. FairDeck draws
 * without replacement from four copies of each value and throws once all 40 cards are gone.
 */
using System;
using System.Collections.Generic;

namespace PocketPazaak.PazaakGame {
	public abstract class Deck {
		
		/// <summary>
		/// Seeded from the clock ticks, so two decks created in the same tick produce identical
		/// sequences.
		/// </summary>
		protected readonly Random rand = new Random((int)DateTime.Now.Ticks);

		public static Deck GetSimpleDeck() {
			return new SimpleDeck();
		}

		public static Deck GetFairDeck() {
			return new FairDeck();
		}

		public abstract DrawCard GetNextCard();

		private class SimpleDeck : Deck {

			public override DrawCard GetNextCard() {
				return new DrawCard(rand.Next(1, 11));
			}
						
		}

		private class FairDeck :Deck {
			
			private List<int> cardsValues = new List<int>();
			private Dictionary<int, int> cardsCounts = new Dictionary<int, int>();

			public FairDeck() {
				for (int i=1; i<=10; i++) {
					cardsValues.Add(i);
					cardsCounts[i] = 4;
				}
			}

			public override DrawCard GetNextCard() {
				if (cardsValues.Count == 0) {
					throw new Exception("No more cards in the deck");
				}

				int index = rand.Next(cardsValues.Count);
				int value = cardsValues[index];
				int count = cardsCounts[value];

				if (count > 1) {
					cardsCounts[value] = count - 1;
				}
				else {
					cardsCounts[value] = 0;
					cardsValues.RemoveAt(index);
				}
		
				return new DrawCard(value);
			}
		}
	}
}
