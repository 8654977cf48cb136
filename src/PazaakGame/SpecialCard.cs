/*
 * Base for cards that carry only a name. They have sign NONE and value 0, so SignedValue is 0, and
 * they are level 4 unless a subclass overrides it.
 */
namespace PocketPazaak.PazaakGame {
	public abstract class SpecialCard : PlayerCard {

		private string name;

		public SpecialCard(string name) : base(CardSign.NONE, 0) {
			this.name = name;
		}

		public override string Name {
			get { return name; }
		}

		public override int Level {
			get {
				return 4;
			}
		}

		/// <summary>
		/// Returns null rather than an empty array, so callers listing values must check for null.
		/// </summary>
		public override int[] AllSignedValues {
			get {
				return null;
			}
		}

	}
}
