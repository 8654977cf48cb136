/*
 * Side-deck card worth a fixed 1, whose sign the player can toggle between plus and minus. Its
 * column follows the sign, 7 for plus and 8 for minus, while TRow and TCol stay fixed. At level 6
 * it appears only in the highest level filter.
 */
namespace PocketPazaak.PazaakGame {
	public class PlusMinus1TCard : PlayerCard, ISignChangable {

		public const string NAME = "{±1T}";

		public PlusMinus1TCard() : base(CardSign.PLUS, 1) {
		}

		public override string Name {
			get {
				return NAME;
			}
		}

		public void changeSign() {
			sign = (sign == CardSign.PLUS) ? CardSign.MINUS : CardSign.PLUS;
		}

		public override int Row {
			get {
				return 2;
			}
		}

		public override int Col {
			get {
				return (sign == CardSign.PLUS) ? 7 : 8;
			}
		}

		public override int TRow {
			get {
				return 2;
			}
		}

		public override int TCol {
			get {
				return 6;
			}
		}

		public override int BuyPrice {
			get {
				return 2000;
			}
		}

		public override int SellPrice {
			get {
				return 1750;
			}
		}

		public override int Level {
			get {
				return 6;
			}
		}

		/// <summary>
		/// Both signs are listed because changeSign can put the card on either side of the total.
		/// </summary>
		public override int[] AllSignedValues {
			get {
				int[] values = new int[2];
				values[0] = -1;
				values[1] = 1;
				return values;
			}
		}

	}
}
