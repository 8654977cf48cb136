/*
 * Side-deck card that always subtracts its value. It sits in row 3 at column value - 1, reuses
 * that position for TRow and TCol, and looks up its prices by value.
 */
namespace PocketPazaak.PazaakGame {
	public class MinusCard : PlayerCard {
		public MinusCard(int value) : base(CardSign.MINUS, value) {
		}

		public override string Name {
			get {
				return "{-" + value + "}";
			}
		}

		public override int Row {
			get {
				return 3;
			}
		}

		public override int Col {
			get {
				return value - 1;
			}
		}

		public override int TRow {
			get {
				return Row;
			}
		}

		public override int TCol {
			get {
				return Col;
			}
		}

		/// <summary>
		/// Prices are indexed by value - 1, so the value must be 1 to 6. Value 1 buys for 660 and
		/// sells for 330; value 6 buys for 110 and sells for 55.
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
				return 2;
			}
		}

		public override int[] AllSignedValues {
			get {
				int[] values = new int[1];
				values[0] = -value;
				return values;
			}
		}

		private static readonly int[] buyPrices = new int[] {660, 550, 440, 330, 220, 110};

		private static readonly int[] sellPrices = new int[] {330, 285, 220, 165, 100, 55};
	}
}
