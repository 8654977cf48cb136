/*
 * Abstract base for every card: it holds a sign and a magnitude, turns them into a signed score
 * contribution, and leaves the row and column positions and the display name to subclasses.
 */
namespace PocketPazaak.PazaakGame {
	public abstract class Card {

		public const int MINLEVEL = 1; 

		public const int MAXLEVEL = 6; 

		protected CardSign sign;
		
		protected int value;

		protected Card(CardSign sign, int value) {
			this.sign = sign;
			this.value = value;
		}

		public CardSign Sign {
			get { return sign; }
			set { sign = value; }
		}

		public int Value {
			get { return value; }
			set { this.value = value; }
		}

		/// <summary>
		/// PLUS gives the value, MINUS gives its negation, and NONE yields 0 whatever value is
		/// stored.
		/// </summary>
		public int SignedValue {
			get {
				switch (sign) {
					case CardSign.PLUS:
						return value;
					case CardSign.MINUS:
						return -value;
					case CardSign.NONE:
					default:
						return 0;
				}
			}
		}

		/// <summary>
		/// Memberwise copy; sign and value are value types, so changing the copy leaves the
		/// original unchanged.
		/// </summary>
		public Card Clone() {
			return (Card) this.MemberwiseClone();
		}

		public abstract int Row {
			get;
		}

		public abstract int Col {
			get;
		}

		public abstract string Name {
			get;
		}
	}
}
