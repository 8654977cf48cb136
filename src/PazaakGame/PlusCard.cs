/*
 * Side-deck card that always adds its value. It sits in row 2 at column value - 1 and reuses that
 * position for TRow and TCol. It is the only level-1 kind, so any level filter of 1 or more
 * includes it.
 */
namespace PocketPazaak.PazaakGame {
	public class PlusCard : PlayerCard {
		public PlusCard(int value) : base(CardSign.PLUS, value) {
		}

		public override string Name {
			get {
				return "{+" + value + "}";
			}
		}

		public override int Row {
			get {
				return 2;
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
		/// Prices are indexed by value - 1, so the value must be 1 to 6. Value 1 buys for 600 and
		/// sells for 240; value 6 buys for 100 and sells for 40.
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

		public override int[] AllSignedValues {
			get {
				int[] values = new int[1];
				values[0] = this.value;
				return values;
			}
		}

		public override int Level {
			get {
				return 1;
			}
		}

		private static readonly int[] buyPrices = new int[] {600, 450, 400, 300, 200, 100};

		private static readonly int[] sellPrices = new int[] {240, 200, 160, 120, 80, 40};
	}
}
