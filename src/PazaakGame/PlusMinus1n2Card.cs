/*
 * Side-deck card whose sign and magnitude can each be changed on their own, covering -2, -1, 1 and
 * 2. It starts at +1 and is offered from level 5 upward.
 */
namespace PocketPazaak.PazaakGame {
	public class PlusMinus1n2Card : PlayerCard, ISignChangable, IValueChangable {

		public PlusMinus1n2Card() : base(CardSign.PLUS, 1) {
		}

		public override string Name {
			get {
				return "{1±2}";
			}
		}

		public void changeSign() {
			sign = (sign == CardSign.PLUS) ? CardSign.MINUS : CardSign.PLUS;
		}

		/// <summary>
		/// Cycles 1, 2, 1, so the value never leaves that range.
		/// </summary>
		public void changeValue() {
			value++;
			if (value > 2) {
				value = 1;
			}
		}

		public override int Row {
			get {
				return 4;
			}
		}

		/// <summary>
		/// All four states share row 4: plus 1 is column 8, plus 2 column 9, minus 1 column 6 and
		/// minus 2 column 7.
		/// </summary>
		public override int Col {
			get {
				if (sign == CardSign.PLUS) {
					return (value == 1) ? 8 : 9;
				} else {
					return (value == 1) ? 6: 7;
				}
			}
		}

		public override int TRow {
			get {
				return 3;
			}
		}

		public override int TCol {
			get {
				return 9;
			}
		}

		public override int BuyPrice {
			get {
				return 2500;
			}
		}

		public override int SellPrice {
			get {
				return 1750;
			}
		}

		public override int Level {
			get {
				return 5;
			}
		}

		public override int[] AllSignedValues {
			get {
				return new int[] {-1, 1, -2, 2};
			}
		}

	}
}
