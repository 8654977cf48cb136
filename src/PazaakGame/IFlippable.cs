/*
 * Contract for any object with a parameterless flip method that returns nothing.
 */
namespace PocketPazaak.PazaakGame
{
	public interface IFlippable
	{
		void flip();
	}
}
