/*
 * Fixed special card with no sign or value of its own, offered from level 4. It shares row 2,
 * column 9 and its prices with the 3&6 card, and differs from it only in TCol, 7 here against 8.
 */
namespace PocketPazaak.PazaakGame {
	public class Special2n4Card : SpecialCard {

		public const string NAME = "{2&4}";

		public Special2n4Card() : base(NAME) {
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
				return 7;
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
