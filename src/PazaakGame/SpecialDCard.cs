/*
 * Special card that starts with no sign and value 0. It takes a value only when playDouble sets it
 * positive with a given number; flip and changeSign then toggle that same sign field.
 */
namespace PocketPazaak.PazaakGame {
	public class SpecialDCard : SpecialCard, IFlippable {

		public const string NAME = "{D}";

		public SpecialDCard() : base(NAME) {
		}

		public void playDouble(int value) {
			this.sign = CardSign.PLUS;
			this.value = value;
		}

		public void flip() {
			sign = (sign == CardSign.PLUS) ? CardSign.MINUS : CardSign.PLUS;
		}

		/// <summary>
		/// Same toggle as flip; from NONE, both switch to PLUS, since only PLUS is turned into
		/// MINUS.
		/// </summary>
		public void changeSign() {
			sign = (sign == CardSign.PLUS) ? CardSign.MINUS : CardSign.PLUS;
		}

		public override int Row {
			get {
				return (sign == CardSign.PLUS) ? 1 : 6;
			}
		}

		public override int Col {
			get {
				// Uses the same mapping as a drawn card. playDouble(4) gives row 1, column 3, and
				// flipping then gives row 6, column 8. Before playDouble, the card reads as row 6,
				// column 4.
				return (sign == CardSign.PLUS) ? value - 1 : ((value == 6) ? 9 : 4 + value);
			}
		}

		public override int TRow {
			get {
				return 3;
			}
		}

		public override int TCol {
			get {
				return 6;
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
