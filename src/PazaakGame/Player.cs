/*
 * Tracks one participant's table of played cards, hand of side cards, running score and set wins,
 * and holds the computer's move logic. Drawn cards arrive through AddCard and hand cards through
 * PlayCard, and both go through addCardToTable, which applies special-card effects, recounts the
 * score and makes the player stand at exactly 20. GetAvailablePlays simulates each hand card,
 * either on a cloned table or by adding its signed values. Play uses that sorted list and the
 * opponent's state to play a card, stand or pass. Clear resets the per-set state but keeps the
 * hand and set wins.
 */
using System;
using System.Collections.Generic;

using PocketPazaak.PazaakGame;

namespace PocketPazaak.PazaakGame {
	public class TableFullException :Exception {

		public TableFullException() : base() {
		}
	}

	public class Player {
		
		private List<Card> table = new List<Card>();
		private PlayerCard[] hand;
		private int score;
		private bool isHuman;
		private bool stand;
		private bool tieBroken;
		private int setWins;
		/// <summary>
		/// Set to true by AddCard and to false by PlayCard; Player itself never checks it before a
		/// play.
		/// </summary>
		private bool canPlayCard = true;

		public Player(PlayerCard[] hand, bool isHuman) {
			this.hand = hand;
			this.isHuman = isHuman;
		}
		

		public PlayerCard[] Hand {
			get {
				return this.hand;
			}
		}

		/// <summary>
		/// The getter returns a copy. The setter replaces the table and sums the signed values,
		/// without applying special-card effects or the stand-at-20 rule.
		/// </summary>
		public Card[] Table {
			get {
				return this.table.ToArray();
			}
			set {
				this.table = new List<Card>();
				this.table.AddRange(value);
				this.score = 0;
				foreach (Card card in this.table) {
					this.score += card.SignedValue;
				}
			}
		}

		public bool IsHuman {
			get {
				return this.isHuman;
			}
		}

		/// <summary>
		/// The setter overwrites the score without touching the table, so the two can disagree
		/// until the next card added triggers a recount.
		/// </summary>
		public int Score {
			get {
				return this.score;
			}
			set {
				this.score = value;
			}
		}

		public bool IsTieBroken {
			get {
				return this.tieBroken;
			}
		}

		public bool IsStand {
			get {
				return this.stand;
			}
		}

		public bool CanPlayCard {
			get {
				return this.canPlayCard;
			}
		}

		public int TableSize {
			get {
				return this.table.Count;
			}
		}

		public int SetWins {
			get {
				return this.setWins;
			}
		}
			

		public void Stand() {
			this.stand = true;
		}


		public void Wins() {
			this.setWins++;
		}		
		

		/// <summary>
		/// Out-of-range or already-emptied slots are ignored, and a played slot becomes null, which
		/// the hand scans skip. If the table is already full, TableFullException leaves the hand
		/// unchanged.
		/// </summary>
		public void PlayCard(int index) {
			if (index >= 0 && index < this.hand.Length && this.hand[index] != null) {
				this.addCardToTable(this.hand[index]);
				this.hand[index] = null;
				this.canPlayCard = false;
			}
		}

		public void AddCard(DrawCard card) {
			this.addCardToTable(card);
			this.canPlayCard = true;
		}

		private void addCardToTable(Card card) {
			// The score comes from a full recount, and reaching exactly 20 makes the player stand
			// automatically.
			this.score = this.addCardToTable(this.table, card, out this.tieBroken);
			if (this.score == 20) {
				this.stand = true;
			}
		}

		/// <summary>
		/// Takes any list so that GetAvailablePlays can run it on a clone. Each call resets
		/// tieBroken, so the flag reflects only the latest card. The table holds at most nine
		/// cards, and a tenth throws. A SpecialDCard reads the last table card, so the table must
		/// not be empty. Special2n4Card and Special3n6Card flip every flippable table card with
		/// those values before the new card is added.
		/// </summary>
		private int addCardToTable(List<Card> table, Card card, out bool tieBroken) {
			if (table.Count < 9) {
				tieBroken = false;
				if (card is PlayerCard) {
					if (card is PlusMinus1TCard) {
						tieBroken = true;
					}
					else if (card is SpecialDCard) {
						Card lastCard = table[table.Count-1];
						((SpecialDCard)card).playDouble(lastCard.Value);
					}
					else if (card is Special2n4Card) {
						foreach (Card c in table) {
							if (c is IFlippable) {
								if (c.Value == 2 || c.Value == 4) {
									((IFlippable)c).flip();
								}
							}
						}
					}
					else if (card is Special3n6Card) {
						foreach (Card c in table) {
							if (c is IFlippable) {
								if (c.Value == 3 || c.Value == 6) {
									((IFlippable)c).flip();
								}
							}
						}
					}						
				}

				// The score is recounted from every card because flips can change the signed
				// values of earlier cards.
				table.Add(card);
				int score = 0;
				foreach (Card c in table) {
					score += c.SignedValue;
				}
				return score;
			}

			throw new TableFullException();
		}

		/// <summary>
		/// Returns candidates only at score 10 or more with room on the table; otherwise, or when
		/// nothing qualifies, it returns null rather than an empty array. A play qualifies if it
		/// ends at 20 or below, changes the score, and either the score is over 20 or the play
		/// raises it. E.g. at 23 a -4 giving 19 qualifies, while at 15 a -2 does not.
		/// </summary>
		public PlayInfo[] GetAvailablePlays() {
			if (this.Score >= 10 && this.TableSize < 9) { 
				List<PlayInfo> playInfos  = new List<PlayInfo>();
				for (int i = 0; i < this.hand.Length; i++) {
					PlayerCard card = hand[i];
					if (card != null) {
						if (card is SpecialCard) {	
							
							bool tieBroken;
							// Special cards are tried on clones of the table and the card, so
							// flips and doubling leave the real state untouched; their PlayInfo
							// carries signed value 0.
							int score = this.addCardToTable(this.CloneTable(), card.Clone(), out tieBroken);
							if (score <= 20 && score != this.score) {
								if (this.score > 20 || score > this.score) {
									playInfos.Add(new PlayInfo(i, score, 0));
								}
							}							
						}
						else {
							// Every other card is tried once for each signed value it can take,
							// and each qualifying value gets its own PlayInfo.
							int[] signValues = card.AllSignedValues;
							foreach (int signedValue in signValues) {

								int score = this.score + signedValue;
								if (score <= 20 && score != this.score) {
									if (this.score > 20 || score > this.score) {
										playInfos.Add(new PlayInfo(i, score, signedValue));	
									}
								}
							}
						}
					}
				}
								
				if (playInfos.Count > 0) {
					// Sorted by highest resulting score first, with ties going to the lower card
					// Level, so index 0 is the best score at the cheapest level and the last entry
					// is the lowest score.
					playInfos.Sort(new PlayInfoByScoreDescAndLevelAscComparer(this.hand));
					return playInfos.ToArray();

				}
			}
			
			return null;
		}


		public class PlayInfo {

			private readonly int index;
			private readonly int score;
			private readonly int signedValue;

			public PlayInfo(int index, int score, int signedValue) {
				this.index = index;
				this.score = score;
				this.signedValue = signedValue;
			}

			public int Index {
				get {
					return this.index;
				}
			}

			public int Score {
				get {
					return this.score;
				}
			}

			public int SignedValue {
				get {
					return this.signedValue;
				}
			}
		}

		class PlayInfoByScoreDescAndLevelAscComparer : IComparer<PlayInfo> {
			
			private PlayerCard[] hand;

			public PlayInfoByScoreDescAndLevelAscComparer(PlayerCard[] hand) {
				this.hand = hand;
			}

			/// <summary>
			/// Returns a negative value when x comes first: a higher score, or the same score with
			/// a lower Level.
			/// </summary>
			public int Compare(PlayInfo x, PlayInfo y) {
				if (x == y) {
					return 0;
				}

				if (x.Score == y.Score) {
					return this.hand[x.Index].Level - this.hand[y.Index].Level;
				}
				else {
					return y.Score - x.Score;
				}
			}
		}

		class PlayInfoByLevelAscComparer : IComparer<PlayInfo> {
			
			private PlayerCard[] hand;

			public PlayInfoByLevelAscComparer(PlayerCard[] hand) {
				this.hand = hand;
			}

			public int Compare(PlayInfo x, PlayInfo y) {
				if (x == y) {
					return 0;
				}

				return this.hand[x.Index].Level - this.hand[y.Index].Level;
			}
		}


		/// <summary>
		/// Clones every card so that simulated flips and doubling leave the real table unchanged.
		/// </summary>
		private List<Card> CloneTable() {
			List<Card> newTable = new List<Card>();
			foreach (Card card in this.table) {
				newTable.Add(card.Clone());
			}
			return newTable;
		}

		/// <summary>
		/// Resets the per-set state; hand contents and setWins are kept.
		/// </summary>
		internal void Clear() {
			this.score = 0;
			this.canPlayCard = true;
			this.stand = false;
			this.tieBroken = false;
			this.table.Clear();
		}

		public int HandSize {
			get {
				int count = 0;
				foreach (PlayerCard card in this.hand) {
					if (card != null) {
						count++;
					}
				}
				return count;
			}
		}

		/// <summary>
		/// Returns the first hand slot whose card has the given name, or -1 if there is none.
		/// </summary>
		internal int hasCardOnHand(string name) {
			for (int i = 0; i < this.hand.Length; i++) {
				if (this.hand[i] != null && this.hand[i].Name.Equals(name)) {
					return i;
				}
			}

			return -1;
		}

		/// <summary>
		/// Makes one computer move and returns true only when a hand card was played; either path
		/// can also set stand. With a score over 20 it tries to get back to 20 or below. At 20 or
		/// below it plays only to beat or match a standing opponent, or to reach 20 or near it.
		/// When nothing is played, it decides whether to stand from the score, hand sizes, set wins
		/// and the fail estimate. lastPlay marks plays after which the player stands.
		/// </summary>
		public bool Play(Player oppositePlayer) {
			bool lastPlay = false;
			PlayInfo playInfo = null;
			PlayInfo[] availablePlays = this.GetAvailablePlays();

			if (availablePlays != null) {
				if (this.Score > 20) {
					if (oppositePlayer.IsStand) {
						int plusMinus1TIndex = this.hasCardOnHand(PlusMinus1TCard.NAME);
						// At exactly 21 the PlusMinus1T card is played as -1 for 20, through a
						// PlayInfo built here rather than taken from GetAvailablePlays.
						if (plusMinus1TIndex != -1 && this.score == 21) {
							playInfo = new PlayInfo(plusMinus1TIndex, 20, -1);
						}
						else {
							// Otherwise it prefers the lowest-level play that beats the standing
							// opponent, then a play that matches them. Failing both, it plays the
							// lowest-scoring option only if no hand card is on the table yet, the
							// opponent has two set wins, or this hand is larger.
							PlayInfo lowermostLevel = this.getLowermostLevelToWin(availablePlays, oppositePlayer.Score);
							if (lowermostLevel != null) {
								playInfo = lowermostLevel;
								lastPlay = true;
							}
							else if (availablePlays[0].Score == oppositePlayer.Score) {
								playInfo = availablePlays[0];
								lastPlay = true;
							}
							else if (!this.hasPlayCardOnTable() || oppositePlayer.SetWins == 2 || this.HandSize > oppositePlayer.HandSize) {
								if (availablePlays.Length == 1 || availablePlays[availablePlays.Length - 1].Score == availablePlays[0].Score) {
									playInfo = availablePlays[0];
								}
								else {
									playInfo = availablePlays[availablePlays.Length - 1];
								}
							}
						}
					}
					else {
						// With the opponent still playing, it takes the top option if that reaches
						// 20, or if it exceeds 17 with a fail estimate over 50, unless the card is
						// at MAXLEVEL.
						int failPercentage = this.getFailPercentage(availablePlays[0].Score, availablePlays[0].Index);
						if ((availablePlays[0].Score == 20 || availablePlays[0].Score > 17 && failPercentage > 50)) {
							if (this.hand[availablePlays[0].Index].Level < Card.MAXLEVEL) {
								playInfo = availablePlays[0];
								lastPlay = true;
							}
						}

						// Failing that, the same fallback as against a standing opponent picks the
						// lowest-scoring play, again skipping MAXLEVEL cards.
						if (playInfo == null && (!this.hasPlayCardOnTable() || oppositePlayer.SetWins == 2 || HandSize > oppositePlayer.HandSize)) {
							PlayInfo options = null;
							if (availablePlays.Length == 1 || availablePlays[availablePlays.Length - 1].Score == availablePlays[0].Score) {
								options = availablePlays[0];
							}
							else {
								options = availablePlays[availablePlays.Length - 1];
							}
							if (options != null && this.hand[options.Index].Level < Card.MAXLEVEL) {
								playInfo = options;
							}
						}
					}
				}
				else {	 // score <= 20
					if (oppositePlayer.IsStand) {

						// Already ahead of a standing opponent, so it stands without playing.
						if (this.Score > oppositePlayer.Score) {
							this.stand = true;
							return false;
						}
						else if (this.Score == oppositePlayer.Score) {
							// On a tie it plays the lowest-level card that gets ahead; otherwise
							// it stands and accepts the tie.
							PlayInfo tie = this.getLowermostLevelToWin(availablePlays, oppositePlayer.Score);
							if (tie != null) {
								playInfo = tie;
								lastPlay = true;
							}
							else {
								this.stand = true;
								return false;
							}

						}
						else if (oppositePlayer.Score == 20) {
							int plusMinus1TIndex = this.hasCardOnHand(PlusMinus1TCard.NAME);
							// Against a standing 20, a PlusMinus1T card at 19 is played as +1;
							// otherwise only a play that reaches 20 is taken.
							if (plusMinus1TIndex != -1 && this.score == 19) {
								playInfo = new PlayInfo(plusMinus1TIndex, 20, 1);
							}
			
							if (playInfo == null && availablePlays[0].Score == 20) {
								playInfo = availablePlays[0];
							}	
						}
						else {
							PlayInfo lowermostLevel = this.getLowermostLevelToWin(availablePlays, oppositePlayer.Score);
							if (lowermostLevel != null) {
								playInfo = lowermostLevel;
								lastPlay = true;
							}
							else if (availablePlays[0].Score == oppositePlayer.Score) {
								playInfo = availablePlays[0];
								lastPlay = true;
							}
						}
					}
					else {
						int failPercentage = this.getFailPercentage(availablePlays[0].Score, availablePlays[0].Index);
						// With the opponent still playing, it plays only to reach 20, or to pass
						// 18 while holding more cards than the opponent with a fail estimate over
						// 50.
						if ((availablePlays[0].Score == 20 || availablePlays[0].Score > 18 && HandSize > oppositePlayer.HandSize && failPercentage > 50)) {
							if (this.hand[availablePlays[0].Index].Level < Card.MAXLEVEL) {
								playInfo = availablePlays[0];
								lastPlay = true;
							}
						}
					}
				}
			}

			if (playInfo != null) {
				int handIndex = playInfo.Index;
				// Writes the chosen signed value back to the card as sign and magnitude before
				// playing it; a special card's 0 gives Sign +1 and Value 0.
				this.hand[handIndex].Sign = (CardSign) (playInfo.SignedValue < 0 ? -1 : 1);
				this.hand[handIndex].Value = Math.Abs(playInfo.SignedValue);
				this.PlayCard(handIndex);
				if (lastPlay) {
					this.stand = true;
				}

				return true;
			}
			else if (oppositePlayer.IsStand) {
				if (this.score >= oppositePlayer.Score) {
					this.stand = true;
					return false;
				}
			}
			else if (this.score > 15 && this.score < 20) {
				if (this.score == 16) {
					this.stand = this.HandSize == 0 && oppositePlayer.HandSize == 0 && !(oppositePlayer.Score < 16);
				}
				else if (score == 17) {
					this.stand = this.HandSize == 0;
				}
				else {
					bool stand1 = this.HandSize == 0 || oppositePlayer.HandSize == 0;
					bool stand2 = this.setWins < 2 && oppositePlayer.setWins < 2 && !(this.HandSize > oppositePlayer.HandSize);
					bool stand3 = this.setWins == 2 && oppositePlayer.setWins == 0;
					bool stand4 = this.setWins > oppositePlayer.setWins && this.HandSize < oppositePlayer.HandSize;
					bool stand5 = this.countMinusOnHand() == 0;
					int failPercentage = this.getFailPercentage(score);
					bool stand6 = failPercentage > 50;
					this.stand = stand1 || stand2 || stand3 || stand4 || stand5 || stand6;
				}
			}

			return false;
		}
		
		private bool hasPlayCardOnTable() {
			foreach (Card card in this.table) {
				if (card is PlayerCard) {
					return true;
				}
			}
			return false;
		}
		
		private int getMinHand() {
			return this.getMinHand(-1);
		}

		/// <summary>
		/// Returns the most negative signed value among hand cards, skipping slot index, or 0 if
		/// none is negative.
		/// </summary>
		private int getMinHand(int index) {
			int min = 0;
			for (int i=0; i<this.hand.Length; i++) {
				if (i != index && this.hand[i] != null) {
					int[] signValues = this.hand[i].AllSignedValues;
					if (signValues != null) {
						foreach (int signValue in signValues) {
							if (signValue < min) {
								min = signValue;
							}
						}
					}
				}
			}

			return min;
		}

		private int getFailPercentage(int score) {
			return this.getFailPercentage(score, -1);
		}

		/// <summary>
		/// Over 20 gives 100. Otherwise it is 10 times the amount by which the score plus the most
		/// negative hand value exceeds 10, unclamped; e.g. score 18 with a -3 card gives 10 * (18 -
		/// 3 - 10) = 50.
		/// </summary>
		private int getFailPercentage(int score, int index) {
			if (score > 20) {
				return 100;
			}

			int min = this.getMinHand(index);
			return 10 * (score + min - 10);
		}

		private bool anyStandForPlayCard(PlayInfo[] availablePlays, Player oppositePlayer) {
			bool stand1 = availablePlays[0].Score == 20;
			bool stand2 = (this.setWins == 0 && oppositePlayer.setWins == 0 || this.setWins == 1 && oppositePlayer.setWins == 1) && 
					this.HandSize > oppositePlayer.HandSize;
			return stand1 || stand2;		
		}

		/// <summary>
		/// Counts hand cards that have at least one negative signed value, counting each card once.
		/// </summary>
		private int countMinusOnHand() {
			int count = 0;
			foreach (PlayerCard card in this.hand) {
				if (card != null) {
					int[] signValues = card.AllSignedValues;
					if (signValues != null) {
						foreach (int signValue in signValues) {
							if (signValue < 0) {
								count++;
								break;
							}
						}
					}
				}
			}
			return count;
		}

		/// <summary>
		/// Among plays that score above the opponent, returns the one whose card has the lowest
		/// Level, or null if none beats them.
		/// </summary>
		public PlayInfo getLowermostLevelToWin(PlayInfo[] availablePlays, int oppositePlayerScore) {
			List<PlayInfo> winningPlays = new List<PlayInfo>();
			foreach (PlayInfo playInfo in availablePlays) {
				if (playInfo.Score > oppositePlayerScore) {
					winningPlays.Add(playInfo);
				}
			}
			
			if (winningPlays.Count > 0) {
				PlayInfo result;
				if (winningPlays.Count == 1) {
					result = winningPlays[0];
				}
				else {
					winningPlays.Sort(new PlayInfoByLevelAscComparer(this.hand));
					result = winningPlays[0];
				}
				return result;
			}
			return null;
		}

		private bool isLastRound(Player oppositePlayer) {
			return this.setWins == 2 || oppositePlayer.setWins == 2;
		}

	}

	
}
