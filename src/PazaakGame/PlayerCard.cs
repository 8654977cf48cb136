/*
 * Abstract base for side-deck cards. It adds a second row and column pair, buy and sell prices, a
 * level that the factory filters on, and the signed values the card can take.
 */
namespace PocketPazaak.PazaakGame {
	public abstract class PlayerCard : Card {

		protected PlayerCard(CardSign sign, int value) : base(sign, value) {
		}

		/// <summary>
		/// Typed shortcut to the same memberwise copy that Card.Clone makes.
		/// </summary>
		public PlayerCard Clone() {
			return (PlayerCard) this.MemberwiseClone();
		}

		public abstract int TRow {
			get;
		}

		public abstract int TCol {
			get;
		}

		public abstract int BuyPrice {
			get;
		}

		public abstract int SellPrice {
			get;
		}

		public abstract int Level {
			get;
		}

		public abstract int[] AllSignedValues {
			get;
		}

	}
}
