/*
 * Runs a match between a human and a computer player as a chain of turns. Start and NextSet call
 * processTurn, which draws a card for the current player and then either ends the set, stops to
 * wait for the human, or lets the computer play and calls NextTurn. NextTurn decides whether the
 * set ends or the turn passes, and it loops back into processTurn, so consecutive computer turns
 * run as nested calls. SetEnd scores each set, and the match ends once either player has 3 set
 * wins; events report each step to listeners.
 */
using System;

namespace PocketPazaak.PazaakGame {
	public class Game {

		public delegate void GameEventDelegate();
		public delegate void PlayerEventDelegate(Player player);
		public delegate void CardEventDelegate(Player player, DrawCard card);
		public delegate void TurnEventDelegate(bool play);

		private Deck deck;

		private static readonly Random rand = new Random();

		private Player humanPlayer;

		private Player computerPlayer;

		/// <summary>
		/// When set, the human is not paused for input and plays through the same Player.Play path
		/// as the computer.
		/// </summary>
		private bool isTest;

		private bool isStarted;

		/// <summary>
		/// The player whose turn is running; NextSet and NextTurn replace it through NextPlayer.
		/// </summary>
		private Player turnPlayer;

		private string opponentName;

		public event GameEventDelegate OnGameStart;
		public event GameEventDelegate OnSetStart;

		public event PlayerEventDelegate OnTurnStart;
		public event CardEventDelegate OnDrawCard;
		public event TurnEventDelegate OnHumanTurn;
		public event TurnEventDelegate OnComputerTurn;
		public event PlayerEventDelegate OnTurnEnd;

		public event PlayerEventDelegate OnSetEnd;
		public event PlayerEventDelegate OnGameEnd;

		public Game(Deck deck, PlayerCard[] humanHand, PlayerCard[] computerHand, bool humanFirstTurn) : this(deck, humanHand, computerHand, humanFirstTurn, false) {
		}
		public Game(Deck deck, PlayerCard[] humanHand, PlayerCard[] computerHand, bool humanFirstTurn, bool isTest) {
			this.isTest = isTest;
			this.deck = deck;
			this.humanPlayer = new Player(humanHand, true);
			this.computerPlayer = new Player(computerHand, false);
			this.turnPlayer = (humanFirstTurn ? humanPlayer : computerPlayer);
		}
		/// <summary>
		/// In a quick game the human always moves first, against a random hand built for the given
		/// level.
		/// </summary>
		public static Game CreateNewQuickGame(SideDeck humanSidedeck, int level) {
			PlayerCard[] humanHand = humanSidedeck.Hand;
			PlayerCard[] computerHand = SideDeck.RandomHand(level);
			return new Game(Deck.GetSimpleDeck(), humanHand, computerHand, true);
		}

		public string OpponentName {
			get { return this.opponentName; }
			set { this.opponentName = value; }
		}

		public bool IsHumanTurn {
			get { return turnPlayer.IsHuman; }
		}

		public bool IsInProgress {
			// Stays true until both players have stood.
			get { return (!humanPlayer.IsStand || !computerPlayer.IsStand); }
		}

		public void Start() {
			this.isStarted = true;
			if (OnGameStart != null) {
				OnGameStart();
			}
			processTurn();
		}

		private void SetEnd() {
			SetEnd(null);
		}

		/// <summary>
		/// A non-null argument awards the set to that player without comparing scores. Otherwise a
		/// player wins by staying at 20 or less while the other busts or scores lower. Human 19
		/// against computer 22 goes to the human; 18 against 18, or both over 20, gives no winner
		/// and records no set win.
		/// </summary>
		private void SetEnd(Player defactoWinPlayer) {
			Player setWinner;
			if (defactoWinPlayer == null) {
				int humanScore = humanPlayer.Score;
				int computerScore = computerPlayer.Score;
				if (humanScore <= 20 && (computerScore > 20 || humanScore > computerScore)) {
					setWinner = humanPlayer;
				} else if (computerScore <= 20 && (humanScore > 20 || computerScore > humanScore)) {
					setWinner = computerPlayer;
				} else {
					setWinner = null;
				}
			} else {
				setWinner = defactoWinPlayer;
			}
			if (setWinner != null) {
				setWinner.Wins();
			}
			// Three set wins end the match. Otherwise listeners get the set winner, or null on a
			// tie, and a new set starts at once.
			if (humanPlayer.SetWins == 3 || computerPlayer.SetWins == 3) {
				isStarted = false;
				if (OnGameEnd != null) {
					OnGameEnd(humanPlayer.SetWins == 3 ? humanPlayer : computerPlayer);
				}
			} else {
				if (OnSetEnd != null) {
					OnSetEnd(setWinner);
				}
				NextSet();
			}
		}

		private void NextSet() {
			humanPlayer.Clear();
			computerPlayer.Clear();
			// The new set's first player comes from NextPlayer, which is evaluated after both
			// players are cleared.
			turnPlayer = NextPlayer();
			if (OnSetStart != null) {
				OnSetStart();
			}
			processTurn();
		}

		private void processTurn() {
			if (OnTurnStart != null) {
				OnTurnStart(turnPlayer);
			}
			drawCard();
			// Nine cards on the table, or both players standing, ends the set; reaching nine cards
			// without going over 20 wins it outright.
			if (turnPlayer.TableSize == 9 || (humanPlayer.IsStand && computerPlayer.IsStand)) {
				if (turnPlayer.TableSize == 9 && turnPlayer.Score <= 20) {
					SetEnd(turnPlayer);
				} else {
					SetEnd();
				}
				return;
			}
			// Control returns to the caller here, and the interface must call NextTurn once the
			// human has played or stood.
			if (!isTest && turnPlayer.IsHuman) {
				if (OnHumanTurn != null) {
					OnHumanTurn(false);
				}
				return;
			}
			bool play = computerTurn();
			if (OnComputerTurn != null) {
				OnComputerTurn(play);
			}
			NextTurn();
		}

		/// <summary>
		/// Called from outside after a human turn and internally after each computer turn. The
		/// current player stands and wins with nine cards at 20 or less, or with a score equal to a
		/// standing opponent's when the tie is broken. Going over 20, or both players standing,
		/// compares scores; in every other case the turn passes.
		/// </summary>
		public void NextTurn() {
			Player oppositePlayer = ((turnPlayer == humanPlayer) ? computerPlayer : humanPlayer);
			if ((turnPlayer.TableSize == 9 && !(turnPlayer.Score > 20)) || (((turnPlayer.Score == oppositePlayer.Score) && oppositePlayer.IsStand) && turnPlayer.IsTieBroken)) {
				turnPlayer.Stand();
				SetEnd(turnPlayer);
			} else if (turnPlayer.Score > 20 || (humanPlayer.IsStand && computerPlayer.IsStand)) {
				SetEnd();
			} else {
				turnPlayer = NextPlayer();
				if (turnPlayer == null) {
					SetEnd();
				} else {
					if (OnTurnEnd != null) {
						// Listeners receive the player who moves next, not the one who just
						// finished.
						OnTurnEnd(turnPlayer);
					}
					processTurn();
				}
			}
		}
		
		private void drawCard() {
			DrawCard card = deck.GetNextCard();
			turnPlayer.AddCard(card);
			if (OnDrawCard != null) {
				OnDrawCard(turnPlayer, card);
			}
		}

		/// <summary>
		/// Returns the opponent while they are still playing, otherwise the current player if they
		/// are still playing, otherwise null. So with the opponent standing and the current player
		/// not, the current player goes again.
		/// </summary>
		private Player NextPlayer() {
			Player oppositePlayer = ((turnPlayer == humanPlayer) ? computerPlayer : humanPlayer);
			if (oppositePlayer.IsStand) {
				if (!turnPlayer.IsStand) {
					return turnPlayer;
				}
			} else {
				return oppositePlayer;
			}
			return null;
		}

		private bool computerTurn() {
			Player oppositePlayer = ((turnPlayer == humanPlayer) ? computerPlayer : humanPlayer);
			// Play's result is passed unchanged to OnComputerTurn.
			return turnPlayer.Play(oppositePlayer);
		}

		public bool IsStarted {
			get { return this.isStarted; }
		}

		public Player Human {
			get { return humanPlayer; }
		}

		public Player Computer {
			get { return computerPlayer; }
		}

	}
}
