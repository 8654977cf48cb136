/*
 * Holds one side's custom-game setup (a side deck, a player choice and a level); Profile keeps one
 * of these for the player and one for the opponent.
 */
using PocketPazaak.PazaakGame;

namespace PocketPazaak {
    public class CustomGame {
        private SideDeck sidedeck = new SideDeck();
        private PlayerChoice choice = PlayerChoice.RANDOM;
        private int level = Card.MAXLEVEL;
        
        public SideDeck Sidedeck {
            get { return sidedeck; }
            set { sidedeck = value; }
        }
        public PlayerChoice Choice {
            get { return choice; }
            set { choice = value; }
        }
        public int Level {
            get { return level; }
            set { level = value; }
        }
    }
}
