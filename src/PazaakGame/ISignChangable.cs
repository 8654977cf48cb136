/*
 * Contract for any object with a parameterless changeSign method that returns nothing.
 */
namespace PocketPazaak.PazaakGame
{
	public interface ISignChangable
	{
		void changeSign();
	}
}
