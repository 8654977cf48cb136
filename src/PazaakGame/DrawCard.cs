/*
 * Main-deck card that starts positive, can be flipped to negative, and maps its sign and value to
 * a row and a column.
 */
namespace PocketPazaak.PazaakGame {
	public class DrawCard : Card, IFlippable {
		public DrawCard(int value) : base(CardSign.PLUS, value) {
		}

		public override string Name {
			get {
				return "[" + value + "]";
			}
		}

		public void flip() {
			sign = (sign == CardSign.PLUS) ? CardSign.MINUS : CardSign.PLUS;
		}

		public override int Row {
			get {
				return (sign == CardSign.PLUS) ? 0 : 5;
			}
		}

		public override int Col {
			get {
				// Positive cards use column value - 1. Negative ones use 4 + value, with 6 mapped
				// to column 9, so a negative 3 lands in column 7.
				return (sign == CardSign.PLUS) ? value - 1 : ((value == 6) ? 9 : 4 + value);
			}
		}

	}
}
