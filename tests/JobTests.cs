/*
 * Drives the menu jobs of the forms without a message loop. Forms are painted into off-screen
 * bitmaps and clicked by calling the protected OnPaint, OnMouseDown and OnKeyDown handlers through
 * reflection, and private MainForm members are reached the same way to start scripted games. Every
 * instance writes a fresh default "profile" to the registry and writes the earlier one back on
 * Dispose, so options saved by one test never reach the next. Game events go to handlers on the
 * instance that play the human side, record the match winner or close modal message boxes.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using PocketPazaak.PazaakGame;
using Xunit;

namespace PocketPazaak.Tests {
	/// <summary>
	/// One test for each job of the menu. The forms are built under Xvfb, and each test starts
	/// from a default "profile", the one MainForm loads; the profile found before is put back.
	/// </summary>
	public class JobTests : IDisposable {

		/// <summary>
		/// Field initializers run before the constructor body, so this holds the profile as it was
		/// before the constructor overwrites it with defaults.
		/// </summary>
		private readonly Profile savedProfile = Profile.Load("profile");
		private Game game;
		private Player matchWinner;
		private int messagesClosed;

		/// <summary>
		/// xUnit builds a new instance for each test, so this default profile is in place before
		/// every test.
		/// </summary>
		public JobTests() {
			new Profile("profile").Save();
		}

		public void Dispose() {
			this.savedProfile.Save();
		}

		[Fact]
		public void StartShowsTheMenusInTheSavedLanguageOverTheTable() {
			// Saved before the form is built, because MainForm loads the profile while it is
			// constructed; saving afterwards would not change the menus checked below.
			Profile profile = new Profile("profile");
			profile.Locale = Locale.Get("eo");
			profile.Save();

			MainForm form = new MainForm();
			Paint(form);

			Assert.Equal("Menuo", form.Menu.MenuItems[0].Text);
			Assert.Equal("Rapida ludo", form.Menu.MenuItems[0].MenuItems[0].Text);
			Assert.True(LanguageMenu(form).MenuItems[1].Checked);
		}

		[Fact]
		public void QuickGamePlaysAMatchWithTheTenCardsPicked() {
			MainForm form = new MainForm();
			Paint(form);
			SideDeck sidedeck = new SideDeck();
			SidedeckSelectDialog dialog = new SidedeckSelectDialog(form, sidedeck);
			Paint(dialog);
			MenuItem start = dialog.Menu.MenuItems[0];

			for (int i = 0; i < 10; i++) {
				// The card buttons form a grid of six columns, 33 px apart and 39 px tall,
				// starting at (28, 23); for example i = 7 clicks (61, 62), the second card of the
				// second row.
				Click(dialog, 28 + 33 * (i % 6), 23 + 39 * (i / 6));
			}
			Assert.True(start.Enabled);
			Click(dialog, 46, 186);
			Assert.False(start.Enabled);
			Click(dialog, 198, 140);
			Assert.False(start.Enabled);
			// Ten clicks on the first card of the third row at (28, 101); the assertion below
			// shows the deck ends as exactly ten {±1}, so none of the earlier picks remain.
			for (int i = 0; i < 10; i++) {
				Click(dialog, 28, 23 + 39 * 2);
			}
			start.PerformClick();

			Assert.Equal(DialogResult.OK, dialog.DialogResult);
			Assert.Equal("{±1} {±1} {±1} {±1} {±1} {±1} {±1} {±1} {±1} {±1}", sidedeck.ToString());

			this.game = Game.CreateNewQuickGame(sidedeck, 6);
			this.game.OnHumanTurn += new Game.TurnEventDelegate(this.HumanStandsAt17);
			this.game.OnGameEnd += new Game.PlayerEventDelegate(this.MatchEnd);
			// The handlers call NextTurn themselves, so the whole match is played inside Start and
			// the result can be checked as soon as it returns.
			this.game.Start();

			Assert.Equal(3, this.matchWinner.SetWins);
			Assert.True(this.game.Human.SetWins < 3 || this.game.Computer.SetWins < 3);
			Assert.False(this.game.IsStarted);
		}

		/// <summary>
		/// Stands once the score reaches 17 or more and always calls NextTurn, because the test has
		/// no End Turn button to advance the game.
		/// </summary>
		private void HumanStandsAt17(bool play) {
			if (this.game.Human.Score >= 17) {
				this.game.Human.Stand();
			}
			this.game.NextTurn();
		}

		private void MatchEnd(Player winner) {
			this.matchWinner = winner;
		}

		[Fact]
		public void PlayAMatchWithTheSignStripTheHandAndEndTurn() {
			MainForm form = new MainForm();
			Game game = StartGame(form, Game.CreateNewQuickGame(SideDeck.FromString("{±1} {±1} {±1} {±1} {±1} {±1} {±1} {±1} {±1} {±1}"), 6));
			Assert.True(game.IsHumanTurn);

			// Clicking the sign strip of the second hand card turns its sign to minus.
			Click(form, 51, 195);
			Assert.Equal(CardSign.MINUS, game.Human.Hand[1].Sign);

			// Playing the first hand card empties its slot and puts it beside the drawn card,
			// giving two table cards; a second card cannot be played this turn.
			Click(form, 16, 157);
			Assert.Null(game.Human.Hand[0]);
			Assert.Equal(2, game.Human.TableSize);
			Assert.False(game.Human.CanPlayCard);

			// The End Turn button; the computer plays and the human is back with a third table
			// card.
			Click(form, 130, 237);
			Assert.True(game.IsHumanTurn);
			Assert.Equal(3, game.Human.TableSize);
		}

		[Fact]
		public void CustomGameDialogGivesBackWhatItWasSetToAndCancelKeepsTheMatchGoing() {
			MainForm form = new MainForm();
			CustomGameDialog dialog = new CustomGameDialog(form, Locale.Get("en"));
			SideDeck deck = SideDeck.FromString("{+1} {+2} {+3} {+4} {+5} {+6} {-1} {-2} {-3} {-4}");

			dialog.PlayerChoice = PlayerChoice.CUSTOM;
			dialog.PlayerLevel = 1;
			dialog.PlayerDeck = deck;
			dialog.OpponentChoice = PlayerChoice.SAME_DECK;
			dialog.OpponentLevel = 4;

			Assert.Equal(PlayerChoice.CUSTOM, dialog.PlayerChoice);
			Assert.Equal(1, dialog.PlayerLevel);
			Assert.Equal(deck.ToString(), dialog.PlayerDeck.ToString());
			Assert.Equal(PlayerChoice.SAME_DECK, dialog.OpponentChoice);
			Assert.Equal(4, dialog.OpponentLevel);
			Assert.Equal("Custom Game", dialog.Text);

			// A one-card deck makes OK show a message box instead of closing, and PerformClick
			// does not return until that box is closed, so a 500 ms timer closes it from inside
			// the modal loop.
			dialog.PlayerDeck = SideDeck.FromString("{+1}");
			Timer timer = new Timer();
			timer.Interval = 500;
			timer.Tick += new EventHandler(this.CloseMessage);
			timer.Start();
			dialog.Menu.MenuItems[0].PerformClick();
			timer.Stop();

			Assert.Equal(1, this.messagesClosed);
			Assert.Equal(DialogResult.None, dialog.DialogResult);

			// The scripted deck deals 3, 5, 4, and both hands are empty.
			Game game = StartGame(form, new Game(new ScriptedDeck(3, 5, 4), new PlayerCard[4], new PlayerCard[4], true));
			timer.Start();
			// Opening Custom Game during a match also shows a message; once it is closed the match
			// goes on, and End Turn below gives the human a second table card.
			Call(form, typeof(MainForm), "miCustomGame_Click", form, EventArgs.Empty);
			timer.Stop();
			Assert.Equal(2, this.messagesClosed);

			Click(form, 130, 237);
			Assert.True(game.IsHumanTurn);
			Assert.Equal(2, game.Human.TableSize);
		}

		/// <summary>
		/// Closes at most one modal form per tick and counts it; ticks that find none do nothing.
		/// </summary>
		private void CloseMessage(object sender, EventArgs e) {
			foreach (Form f in Application.OpenForms) {
				if (f.Modal) {
					this.messagesClosed++;
					f.Close();
					return;
				}
			}
		}

		[Fact]
		public void LanguageMenuChangesTheMenusAndIsSaved() {
			MainForm form = new MainForm();

			// The third language item; with index 0 unchecked afterwards, only the picked language
			// stays checked.
			LanguageMenu(form).MenuItems[2].PerformClick();

			Assert.Equal("Меню", form.Menu.MenuItems[0].Text);
			Assert.True(LanguageMenu(form).MenuItems[2].Checked);
			Assert.False(LanguageMenu(form).MenuItems[0].Checked);
			Assert.Equal("ru", Profile.Load("profile").Locale.Name);
		}

		[Fact]
		public void SoundsOptionIsSavedAndEachSoundPlays() {
			MainForm form = new MainForm();

			// Sound is on in the default profile, so one click turns it off and saves the change
			// at once.
			OptionsMenu(form).MenuItems[0].PerformClick();

			Assert.False(OptionsMenu(form).MenuItems[0].Checked);
			Assert.False(Profile.Load("profile").IsSoundEnabled);
			foreach (string name in new string[] { "turn", "draw", "bust", "playcard", "click", "winset", "loseset", "tie", "winmatch", "losematch" }) {
				// Each named sound only has to play without throwing.
				Sound.PlaySound(name, 0);
			}
		}

		[Fact]
		public void AutoturnDrawsAgainWhileTheHumanHasNineOrLess() {
			MainForm form = new MainForm();
			OptionsMenu(form).MenuItems[1].PerformClick();
			Assert.True(Profile.Load("profile").IsAutoturnIfLessThan10);

			// Draws alternate, human first: the human gets 3, the computer 5, the human 4 (7), the
			// computer 5, the human 5 (12); autoturn ends the human's turn at 3 and 7 but stops at
			// 12, giving three table cards.
			Game game = StartGame(form, new Game(new ScriptedDeck(3, 5, 4, 5, 5), new PlayerCard[4], new PlayerCard[4], true));

			Assert.True(game.IsHumanTurn);
			Assert.Equal(12, game.Human.Score);
			Assert.Equal(3, game.Human.TableSize);
		}

		[Fact]
		public void SavedProfileComesBackAndABadValueGivesTheDefaults() {
			Profile profile = new Profile("test-profile");
			profile.QuickGameSidedeck = SideDeck.FromString("{+1} {-2} {±3} {±1T} {D} {2&4} {3&6} {1±2} {+6} {-6}");
			profile.CustomGamePlayer.Choice = PlayerChoice.CUSTOM;
			profile.CustomGamePlayer.Level = 3;
			profile.CustomGamePlayer.Sidedeck = SideDeck.FromString("{+2} {+3}");
			profile.CustomGameOpponent.Choice = PlayerChoice.SAME_HAND;
			// Level 9 is stored, but the assertion below expects it to be read back as 6.
			profile.CustomGameOpponent.Level = 9;
			profile.CustomGameOpponent.Sidedeck = SideDeck.FromString("{-5}");
			profile.Locale = Locale.Get("ru");
			profile.IsSoundEnabled = false;
			profile.IsAutoturnIfLessThan10 = true;
			try {
				profile.Save();
				Profile loaded = Profile.Load("test-profile");

				Assert.Equal(profile.QuickGameSidedeck.ToString(), loaded.QuickGameSidedeck.ToString());
				Assert.Equal(PlayerChoice.CUSTOM, loaded.CustomGamePlayer.Choice);
				Assert.Equal(3, loaded.CustomGamePlayer.Level);
				Assert.Equal("{+2} {+3}", loaded.CustomGamePlayer.Sidedeck.ToString());
				Assert.Equal(PlayerChoice.SAME_HAND, loaded.CustomGameOpponent.Choice);
				Assert.Equal(6, loaded.CustomGameOpponent.Level);
				Assert.Equal("{-5}", loaded.CustomGameOpponent.Sidedeck.ToString());
				Assert.Equal("ru", loaded.Locale.Name);
				Assert.False(loaded.IsSoundEnabled);
				Assert.True(loaded.IsAutoturnIfLessThan10);

				// Writing a string where the sound option is stored makes the next Load fall back
				// to defaults for the whole profile: English, sound on and an empty quick-game
				// deck.
				Registry.CurrentUser.OpenSubKey(@"Software\PocketPazaak\test-profile", true).SetValue("OptionsSounds", "0");
				loaded = Profile.Load("test-profile");

				Assert.Equal("en", loaded.Locale.Name);
				Assert.True(loaded.IsSoundEnabled);
				Assert.Equal(0, loaded.QuickGameSidedeck.Count);
			} finally {
				// Passing false keeps the delete from throwing when the key is already gone.
				Registry.CurrentUser.DeleteSubKeyTree(@"Software\PocketPazaak\test-profile", false);
			}
		}

		[Fact]
		public void AboutShowsTheTableAndOkClosesIt() {
			MainForm form = new MainForm();
			Paint(form);
			AboutDialog dialog = new AboutDialog(form);
			Paint(dialog);

			Assert.Equal("About", dialog.Text);
			dialog.Menu.MenuItems[0].PerformClick();
			Assert.Equal(DialogResult.OK, dialog.DialogResult);
		}

		[Fact]
		public void CantinaListSelectsNoRowPastItsLast() {
			MainForm form = new MainForm();
			OwnerDrawnListBox list = (OwnerDrawnListBox)typeof(MainForm).GetField("cantinaPlayersListBox", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);

			// A click at y = 140 selects the third row, index 2, the last one; a lower click, Down
			// and Page Down (Keys.Next) all leave it there.
			Click(list, 10, 140);
			Assert.Equal(2, list.SelectedIndex);
			Click(list, 10, 150);
			Assert.Equal(2, list.SelectedIndex);
			Call(list, typeof(Control), "OnKeyDown", new KeyEventArgs(Keys.Down));
			Assert.Equal(2, list.SelectedIndex);
			Call(list, typeof(Control), "OnKeyDown", new KeyEventArgs(Keys.Next));
			Assert.Equal(2, list.SelectedIndex);
		}

		private static MenuItem LanguageMenu(MainForm form) {
			return form.Menu.MenuItems[0].MenuItems[3];
		}

		private static MenuItem OptionsMenu(MainForm form) {
			return form.Menu.MenuItems[0].MenuItems[4];
		}

		/// <summary>
		/// Starts a game on the form as miQuickGame_Click does once its dialog is closed: after
		/// the first paint, with the game buttons built anew.
		/// </summary>
		private static Game StartGame(MainForm form, Game game) {
			Paint(form);
			// Leaves the cantina view so that clicks and painting go to the game table.
			typeof(MainForm).GetProperty("InCantina", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, false, null);
			typeof(MainForm).GetField("game", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, game);
			Call(form, typeof(MainForm), "attachGameListeners");
			game.Start();
			return game;
		}

		private static void Paint(Control control) {
			// The bitmap is sized to the client area and thrown away; only the form's paint code
			// is exercised.
			using (Bitmap bitmap = new Bitmap(control.ClientSize.Width, control.ClientSize.Height))
			using (Graphics g = Graphics.FromImage(bitmap)) {
				Call(control, typeof(Control), "OnPaint", new PaintEventArgs(g, control.ClientRectangle));
			}
		}

		private static void Click(Control control, int x, int y) {
			Call(control, typeof(Control), "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
		}

		/// <summary>
		/// GetMethod finds only methods that are non-public instance members of the given type,
		/// which is why the protected Control handlers are looked up on typeof(Control); a missing
		/// name makes GetMethod return null and the call throw.
		/// </summary>
		private static void Call(object target, Type type, string name, params object[] args) {
			type.GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);
		}
	}
}
