/*
 * Card sign stored as an integer: plus is 1, minus is -1, none is 0.
 */
namespace PocketPazaak.PazaakGame
{
	public enum CardSign {
		NONE = 0,
		PLUS = 1,
		MINUS = -1
	}
}
