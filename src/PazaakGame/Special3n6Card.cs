/*
 * Fixed special card with sign NONE, so it adds 0 through SignedValue. Its row, column and prices
 * match the 2&4 card, and only TCol, 8 here, differs.
 */
namespace PocketPazaak.PazaakGame {
	public class Special3n6Card : SpecialCard {

		public const string NAME = "{3&6}";

		public Special3n6Card() : base(NAME) {
		}

		public override int Row {
			get {
				return 2;
			}
		}

		public override int Col {
			get {
				return 9;
			}
		}

		public override int TRow {
			get {
				return 3;
			}
		}

		public override int TCol {
			get {
				return 8;
			}
		}

		public override int BuyPrice {
			get {
				return 1000;
			}
		}

		public override int SellPrice {
			get {
				return 700;
			}
		}

	}
}
