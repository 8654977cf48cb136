/*
 * Builds a default player with portrait 0, a random minimum-level side deck, and wagers from 100
 * to 10000.
 */
using System;

namespace PocketPazaak {
	public class PazaakPlayerFactory {

		public static PazaakPlayer GetPlayer(string name) {
			PazaakPlayer player = new PazaakPlayer(name, 0);
			player.Deck = PazaakGame.SideDeck.Random("Random", PazaakGame.Card.MINLEVEL);
			player.MinWager = 100;
			player.MaxWager = 10000;
			return player;
		}
	}
}
