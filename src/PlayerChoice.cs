/*
 * Four choices held per side; CustomGame defaults to RANDOM, and Profile saves them by name.
 */
namespace PocketPazaak
{
	public enum PlayerChoice
	{
		SAME_DECK = 0,
		SAME_HAND = 1,
		RANDOM = 2,
		CUSTOM = 3
	}
}
