/*
 * Holds up to ten player cards as a named side deck with a level. The deck is built at random from
 * a level's candidate cards or from space-separated card names, and it deals four-card hands.
 * Cards copied in through AddCards and dealt through Hand are clones, so play does not alter the
 * deck's own cards. AddCard refuses, returning false, once ten cards are held.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace PocketPazaak.PazaakGame {
	public class SideDeck {

		private static readonly Random rand = new Random();
		private List<PlayerCard> cards = new List<PlayerCard>();
		private int level;
		private string name;

		public static SideDeck Random(string name, int level) {
			SideDeck sidedeck = SideDeck.Random(level);
			sidedeck.Name = name;
			return sidedeck;
		}

		/// <summary>
		/// Draws ten cards with replacement, so a random deck can hold duplicates.
		/// </summary>
		public static SideDeck Random(int level) {
			PlayerCard[] cards = RandomCards(level, 10);
			SideDeck sidedeck = new SideDeck();
			sidedeck.AddCards(cards);
			sidedeck.Level = level;
			return sidedeck;
		}

		public static PlayerCard[] RandomHand(int level) {
			return RandomCards(level, 4);
		}

		/// <summary>
		/// Draws with replacement, so the same card can appear more than once, each time as a
		/// clone of its own.
		/// </summary>
		private static PlayerCard[] RandomCards(int level, int count) {
			List<PlayerCard> candidateCards = PlayerCardFactory.Instance.GetCardsByLevel(level);
			PlayerCard[] cards = new PlayerCard[count];
			for (int i = 0; i < count; i++) {
				int index = rand.Next(candidateCards.Count);
				cards[i] = candidateCards[index].Clone();
			}

			return cards;
		}

		public static SideDeck FromString(string name, string s) {
			SideDeck sideDeck = SideDeck.FromString(s);
			sideDeck.Name = name;
			return sideDeck;
		}

		/// <summary>
		/// Just use spaces between the cards
		/// </summary>
		public static SideDeck FromString(string s) {
			SideDeck sideDeck = new SideDeck();

			// Null or empty input gives an empty deck. Split keeps the empty tokens between
			// consecutive spaces, and every token is passed to GetCardByName.
			if (s != null && s.Length > 0) {
				string[] names = s.Split(new char[] { ' ' });
				foreach (string name in names) {
					sideDeck.AddCard(PlayerCardFactory.Instance.GetCardByName(name));
				}
			}

			return sideDeck;
		}

		public PlayerCard[] Cards {
			get {
				return cards.ToArray();
			}
		}

		/// <summary>
		/// Deals four distinct deck positions by removing each pick from a working copy and returns
		/// clones. The deck needs at least four cards; otherwise the copy runs empty and indexing
		/// it throws.
		/// </summary>
		public PlayerCard[] Hand {
			get {
				PlayerCard[] hand = new PlayerCard[4];
				List<PlayerCard> candidateCards = new List<PlayerCard>(cards);
				for (int i = 0; i < 4; i++) {
					int index = rand.Next(candidateCards.Count);
					hand[i] = candidateCards[index].Clone();
					candidateCards.RemoveAt(index);
				}

				return hand;
			}
		}

		public PlayerCard this[int index] {
			get {
				return cards[index];
			}
		}

		/// <summary>
		/// This public GetEnumerator lets foreach iterate a SideDeck directly, as
		/// AddCards(SideDeck) does.
		/// </summary>
		public List<PlayerCard>.Enumerator GetEnumerator() {
			return cards.GetEnumerator();
		}

		public bool AddCard(PlayerCard card) {
			if (cards.Count < 10) {
				cards.Add(card);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Replaces the contents with clones of the other deck's cards, keeping at most ten; its
		/// name and level are not copied.
		/// </summary>
		public void AddCards(SideDeck sidedeck) {
			RemoveAll();

			foreach (PlayerCard card in sidedeck) {
				this.AddCard(card.Clone());
			}
		}
		
		public void AddCards(PlayerCard[] cards) {
			RemoveAll();

			foreach (PlayerCard card in cards) {
				this.AddCard(card.Clone());
			}
		}

		public void RemoveCard(PlayerCard card) {
			cards.Remove(card);
		}

		public void RemoveCardAt(int index) {
			if (index >= 0 && index < cards.Count) {
				cards.RemoveAt(index);
			}
		}

		public void RemoveAll() {
			cards.Clear();
		}

		public string Name {
			get {
				return name;
			}
			set {
				name = value;
			}
		}

		public int Level {
			get {
				return level;
			}
			set {
				level = value;
			}
		}

		public int Count {
			get {
				return cards.Count;
			}
		}

		/// <summary>
		/// Joins the card names with single spaces, the format that FromString reads back.
		/// </summary>
		public override string ToString() {
			StringBuilder builder = new StringBuilder(); 
			foreach (PlayerCard card in cards) {
				if (builder.Length > 0) {
					builder.Append(" ");
				}
				builder.Append(card.Name);
			}

			return builder.ToString();
		}
	}
}
