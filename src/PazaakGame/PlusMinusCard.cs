/*
 * Side-deck card with a value from 1 to 6 that starts positive and can be switched to negative.
 * The sign picks the row, 5 for plus and 4 for minus, and the value picks the column. TRow is
 * fixed at 6, while TCol follows Col.
 */
namespace PocketPazaak.PazaakGame {
	public class PlusMinusCard : PlayerCard, ISignChangable {
		public PlusMinusCard(int value) : base(CardSign.PLUS, value) {
		}

		public override string Name {
			get {
				return "{±" + value + "}";
			}
		}

		public void changeSign() {
			sign = (sign == CardSign.PLUS) ? CardSign.MINUS : CardSign.PLUS;
		}

		public override int Row {
			get {
				return (sign == CardSign.PLUS) ? 5 : 4;
			}
		}

		public override int Col {
			get {
				return value - 1;
			}
		}

		public override int TRow {
			get {
				return 6;
			}
		}

		public override int TCol {
			get {
				return Col;
			}
		}

		/// <summary>
		/// Prices are indexed by value - 1. Value 1 buys for 1200 and sells for 720; value 6 buys
		/// for 220 and sells for 132.
		/// </summary>
		public override int BuyPrice {
			get {
				return buyPrices[value - 1];
			}
		}

		public override int SellPrice {
			get {
				return sellPrices[value - 1];
			}
		}

		public override int Level {
			get {
				return 3;
			}
		}

		/// <summary>
		/// A card of value 3 yields {3, -3}, with the positive value first.
		/// </summary>
		public override int[] AllSignedValues {
			get {
				int[] values = new int[2];
				values[0] = value;
				values[1] = -value;
				return values;
			}
		}

		private static readonly int[] buyPrices = new int[] {1200, 1000, 850, 650, 420, 220};

		private static readonly int[] sellPrices = new int[] {720, 600, 510, 390, 252, 132};
	}
}
