/*
 * Checks the game rules without any forms. ScriptedDeck replaces random draws with fixed values,
 * and PlaySet runs a whole set through Game while instance handlers play the human side and record
 * the set's end. The other tests drive Player directly through AddCard, PlayCard, Stand and Play
 * to check scores, standing and the computer's choices, then check side deck parsing and dealing
 * and that every locale's string table is complete.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using PocketPazaak.PazaakGame;
using Xunit;

namespace PocketPazaak.Tests {
	/// <summary>
	/// Deals the given values in order, then ones.
	/// </summary>
	internal class ScriptedDeck : Deck {

		private readonly int[] values;
		private int next;

		public ScriptedDeck(params int[] values) {
			this.values = values;
		}

		public override DrawCard GetNextCard() {
			// Once the list runs out, next stops growing and every further draw is a 1.
			return new DrawCard(this.next < this.values.Length ? this.values[this.next++] : 1);
		}
	}

	/// <summary>
	/// The rules the jobs rest on: how a set ends, the cards, the computer's play, the side deck
	/// and the string tables.
	/// </summary>
	public class RuleTests {

		private Game game;
		private Player setWinner;
		private bool setOver;
		private int humanStandsAt;
		private bool bustComputer;

		/// <summary>
		/// Plays one set with a human hand of no cards. The human stands from humanStandsAt on,
		/// as the Stand button does, and otherwise ends the turn.
		/// </summary>
		private string PlaySet(PlayerCard[] computerHand, int humanStandsAt, int[] draws) {
			// The human's hand is four empty slots, so the human can only draw, stand or end the
			// turn.
			this.game = new Game(new ScriptedDeck(draws), new PlayerCard[4], computerHand, true);
			this.humanStandsAt = humanStandsAt;
			this.game.OnHumanTurn += new Game.TurnEventDelegate(this.HumanTurn);
			this.game.OnSetEnd += new Game.PlayerEventDelegate(this.SetEnd);
			this.game.Start();

			Assert.True(this.setOver);
			return this.setWinner == null ? "none" : this.setWinner.IsHuman ? "human" : "computer";
		}

		private void HumanTurn(bool play) {
			if (this.setOver) {
				return;
			}
			// When the human is over 20, the computer's score is set to 25, so both players are
			// bust.
			if (this.bustComputer && this.game.Human.Score > 20) {
				this.game.Computer.Score = 25;
			}
			if (this.game.Human.Score >= this.humanStandsAt) {
				this.game.Human.Stand();
			}
			this.game.NextTurn();
		}

		private void SetEnd(Player winner) {
			this.setOver = true;
			this.setWinner = winner;
		}

		[Theory]
		[InlineData("human", 18, new int[] { 10, 10, 8, 5, 10 })]
		[InlineData("computer", 18, new int[] { 10, 10, 8, 9 })]
		[InlineData("none", 18, new int[] { 10, 10, 8, 8 })]
		[InlineData("human", 21, new int[] { 1, 2, 1, 2, 1, 2, 1, 2, 1, 2, 1, 2, 1, 2, 1, 2, 1 })]
		public void SetGoesToTwentyOrUnderOverABustOrALowerScoreOrToANinthCard(string winner, int humanStandsAt, int[] draws) {
			Assert.Equal(winner, this.PlaySet(new PlayerCard[4], humanStandsAt, draws));
		}

		[Fact]
		public void TwoBustsGiveNoWinner() {
			this.bustComputer = true;
			// The human reaches 10, 17 and then 27 while the computer holds 10, so the handler
			// makes both bust.
			Assert.Equal("none", this.PlaySet(new PlayerCard[4], 21, new int[] { 10, 5, 7, 5, 10 }));
		}

		[Fact]
		public void TieBreakerWinsAnEqualScore() {
			PlayerCard[] computerHand = new PlayerCard[] { new PlusMinus1TCard(), null, null, null };

			// Both draw 10, then the human stands on 18 and the computer draws 7 to reach 17 while
			// holding the ±1T card; the test expects the computer to take the set.
			Assert.Equal("computer", this.PlaySet(computerHand, 18, new int[] { 10, 10, 8, 7 }));
		}

		[Fact]
		public void ReachingTwentyStandsThePlayer() {
			Player player = new Player(new PlayerCard[4], true);
			player.AddCard(new DrawCard(10));
			Assert.False(player.IsStand);
			player.AddCard(new DrawCard(10));
			Assert.True(player.IsStand);
		}

		[Fact]
		public void SpecialCardsDoubleOrFlipTheTableCards() {
			Player player = new Player(new PlayerCard[] { new SpecialDCard(), new Special2n4Card(), new Special3n6Card(), null }, true);

			player.AddCard(new DrawCard(4));
			// The D card doubles the last table card: 4 becomes 8.
			player.PlayCard(0);
			Assert.Equal(8, player.Score);

			player.AddCard(new DrawCard(2));
			// 2&4 flips the sign of every table card worth 2 or 4, the doubled card included: 4 +
			// 4 + 2 becomes -10.
			player.PlayCard(1);
			Assert.Equal(-4 - 4 - 2, player.Score);

			player.AddCard(new DrawCard(3));
			player.AddCard(new DrawCard(6));
			player.AddCard(new DrawCard(5));
			// 3&6 flips only the 3 and the 6, so the 5 keeps its sign: -10 - 3 - 6 + 5 = -14.
			player.PlayCard(2);
			Assert.Equal(-4 - 4 - 2 - 3 - 6 + 5, player.Score);
		}

		[Fact]
		public void ComputerPlaysFromTenToReachTwentyOrSaveABust() {
			Player opponent = new Player(new PlayerCard[4], true);
			Player computer = new Player(new PlayerCard[] { new PlusCard(5), new MinusCard(3), new PlusMinus1TCard(), null }, false);

			computer.AddCard(new DrawCard(9));
			// At a score of 9 the computer has no plays at all, and the list is null rather than
			// empty.
			Assert.Null(computer.GetAvailablePlays());

			computer.AddCard(new DrawCard(6));
			Player.PlayInfo[] plays = computer.GetAvailablePlays();
			Assert.Equal(2, plays.Length);
			Assert.Equal(20, plays[0].Score);
			Assert.Equal(16, plays[1].Score);

			// Play takes the first listed play, +5 from slot 0, reaches 20 and stands.
			Assert.True(computer.Play(opponent));
			Assert.Null(computer.Hand[0]);
			Assert.Equal(20, computer.Score);
			Assert.True(computer.IsStand);

			Player busted = new Player(new PlayerCard[] { new MinusCard(3), null, null, null }, false);
			busted.AddCard(new DrawCard(10));
			busted.AddCard(new DrawCard(9));
			busted.AddCard(new DrawCard(4));
			// At 23 the computer is bust, and playing -3 brings it back to 20.
			Assert.True(busted.Play(opponent));
			Assert.Equal(20, busted.Score);
		}

		[Fact]
		public void ComputerKeepsItsCardsWhenStandingIsEnough() {
			Player opponent = new Player(new PlayerCard[4], true);
			Player computer = new Player(new PlayerCard[] { new PlusMinus1TCard(), null, null, null }, false);
			computer.AddCard(new DrawCard(10));
			computer.AddCard(new DrawCard(9));

			// At 19 the computer stands without spending its ±1T card.
			Assert.False(computer.Play(opponent));
			Assert.NotNull(computer.Hand[0]);
			Assert.True(computer.IsStand);

			opponent.AddCard(new DrawCard(10));
			opponent.AddCard(new DrawCard(8));
			opponent.Stand();
			Player ahead = new Player(new PlayerCard[] { new PlusCard(1), null, null, null }, false);
			ahead.AddCard(new DrawCard(10));
			ahead.AddCard(new DrawCard(9));

			// Against an opponent standing on 18, a score of 19 already wins, so the +1 card is
			// kept.
			Assert.False(ahead.Play(opponent));
			Assert.NotNull(ahead.Hand[0]);
			Assert.True(ahead.IsStand);
		}

		[Fact]
		public void SideDeckHoldsTenAndDealsFourCardsOfItsOwn() {
			string names = "{+1} {+2} {+3} {+4} {+5} {+6} {-1} {-2} {-3} {-4}";
			SideDeck deck = SideDeck.FromString(names);
			// An eleventh card is refused, so the count stays at ten and the string does not
			// change.
			deck.AddCard(new PlusCard(6));

			Assert.Equal(10, deck.Count);
			Assert.Equal(names, deck.ToString());

			// The four dealt cards have distinct names, and none of them is found in deck.Cards.
			PlayerCard[] hand = deck.Hand;
			for (int i = 0; i < 4; i++) {
				Assert.DoesNotContain(hand[i], deck.Cards);
				for (int j = i + 1; j < 4; j++) {
					Assert.NotEqual(hand[i].Name, hand[j].Name);
				}
			}

			for (int n = 0; n < 20; n++) {
				// Repeated because the hand is random; each time the four cards must be separate
				// objects.
				hand = SideDeck.RandomHand(1);
				for (int i = 0; i < 4; i++) {
					for (int j = i + 1; j < 4; j++) {
						Assert.NotSame(hand[i], hand[j]);
					}
				}
			}

			// +7 is not a known card name, so parsing it throws.
			Assert.Throws<KeyNotFoundException>(ReadUnknownCard);
		}

		private static void ReadUnknownCard() {
			SideDeck.FromString("{+1} {+7}");
		}

		[Fact]
		public void EveryKeyHasATextInEachLanguageAndOtherCodesGetEnglish() {
			int keys = 0;
			foreach (string lang in new string[] { "en", "eo", "ru" }) {
				Locale locale = Locale.Get(lang);
				Assert.Equal(lang, locale.Name);
				// Each language's strings are the static non-public string properties of the type
				// PocketPazaak.locale.<code>, and every one must resolve through the indexer to a
				// non-empty text.
				foreach (PropertyInfo key in typeof(Locale).Assembly.GetType("PocketPazaak.locale." + lang).GetProperties(BindingFlags.Static | BindingFlags.NonPublic)) {
					if (key.PropertyType == typeof(string)) {
						Assert.False(string.IsNullOrEmpty(locale[key.Name]), lang + " " + key.Name);
						keys++;
					}
				}
				// The SIDEDECK_LEVEL text holds six entries separated by semicolons.
				Assert.Equal(6, locale["SIDEDECK_LEVEL"].Split(';').Length);
			}
			Assert.Equal(3 * 36, keys);

			// A code with no table falls back to English.
			Locale other = Locale.Get("de");
			Assert.Equal("en", other.Name);
			Assert.Equal("Menu", other["miMenu"]);
		}
	}
}
