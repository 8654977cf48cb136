/*
 * Contract for any object with a parameterless changeValue method that returns nothing.
 */
namespace PocketPazaak.PazaakGame
{
	public interface IValueChangable
	{
		void changeValue();
	}
}
