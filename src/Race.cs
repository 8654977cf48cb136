/*
 * Nine races numbered 0 to 8 in declaration order.
 */
namespace PocketPazaak
{
	public enum Race
	{
		Human = 0,
		Bothan = 1,
		Twilek = 2,
		Rodian = 3,
		Wookiee = 4,
		Trandoshan = 5,
		Zabrak = 6,
		MonCalamari = 7,
		Droid = 8
	}
}
