/*
 * Keeps one named player's settings and progress, and persists them in the current user's registry
 * under Software\PocketPazaak\<name>. The constructor sets the starting values: five plus cards,
 * 100 credits and one cantina player. Load rebuilds a profile from the saved values, but falls
 * back to a fresh profile if the key is missing or any value fails to read, cast or parse. Save
 * writes the same value names back and ignores any error.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Microsoft.Win32;
using PocketPazaak.PazaakGame;

namespace PocketPazaak {
	public class Profile {
		private const string SAVE_KEY = @"Software\PocketPazaak";
		private const string SAVE_QUICK_DECK = "QuickDeck";
		private const string SAVE_CUSTOM_PLAYER_CHOICE = "CustomPlayerChoice";
		private const string SAVE_CUSTOM_PLAYER_LEVEL = "CustomPlayerLevel";
		private const string SAVE_CUSTOM_PLAYER_DECK = "CustomPlayerDeck";
		private const string SAVE_CUSTOM_OPPONENT_CHOICE = "CustomOpponentChoice";
		private const string SAVE_CUSTOM_OPPONENT_LEVEL = "CustomOpponentLevel";
		private const string SAVE_CUSTOM_OPPONENT_DECK = "CustomOpponentDeck";
		private const string SAVE_OPTIONS_LOCALE = "OptionsLocale";
		private const string SAVE_OPTIONS_SOUNDS = "OptionsSounds";
		private const string SAVE_OPTIONS_AUTOTURN_LESS_10 = "OptionsAutoturnLess10";
		private const string SAVE_PROGRESS_CREDITS = "GameProgressCredits";
		private const string SAVE_PROGRESS_DECK = "GameProgressDeck";
		private const string SAVE_PROGRESS_AVAILABLE_CARDS = "GameProgressCards";

		private string name;
		private bool autoturnIfLessThan10;
		private int credits;

		private SideDeck quickGameSidedeck = new SideDeck();
		private CustomGame customGamePlayer = new CustomGame();
		private CustomGame customGameOpponent = new CustomGame();
		private PocketPazaak.Locale locale = PocketPazaak.Locale.Get("en");
		private bool soundEnabled = true;
		
		private SideDeck playDeck = new SideDeck();
		/// <summary>
		/// Maps each card to the number owned; the constructor fills it, and Load replaces the
		/// whole dictionary.
		/// </summary>
		private Dictionary<PlayerCard, int> availablePlayCards = new Dictionary<PlayerCard, int>();
		private List<PazaakPlayer> cantinaPlayers = new List<PazaakPlayer>();
		
		public Profile(string name) {
			this.name = name;

			// i runs from 1 to 5, naming cards "{+1}" to "{+5}", and each starts with a count of
			// 2.
			for (int i = 1; i <= 5; i++)
				availablePlayCards[PlayerCardFactory.Instance.GetCardByName("{+" + i + "}")] = 2;

			Credits = 100;
			cantinaPlayers.Add(PazaakPlayerFactory.GetPlayer("Garouk"));
		}

		private string Name {
			get { return name; }
			set { name = value; }
		}

		private SideDeck PlayDeck {
			get { return playDeck; }
			set { playDeck = value; }
		}

		private int Credits {
			get { return credits; }
			set { credits = value; }
		}
		
		public SideDeck QuickGameSidedeck {
			get { return quickGameSidedeck; }
			set { quickGameSidedeck = value; }
		}
		public CustomGame CustomGamePlayer {
			get { return customGamePlayer; }
		}
		public CustomGame CustomGameOpponent {
			get { return customGameOpponent; }
		}
		public Locale Locale {
			get { return locale; }
			set { locale = value; }
		}
		public bool IsSoundEnabled {
			get { return soundEnabled; }
			set { soundEnabled = value; }
		}
		public bool IsAutoturnIfLessThan10 {
			get { return autoturnIfLessThan10; }
			set { autoturnIfLessThan10 = value; }
		}
		/// <summary>
		/// ToArray returns a new array on each read, so callers cannot change the stored list
		/// through it.
		/// </summary>
		public PazaakPlayer[] CantinaPlayers {
			get { return cantinaPlayers.ToArray(); }
		}

		public static Profile Load(string name) {
			RegistryKey key = null;
			try {
				key = Registry.CurrentUser.OpenSubKey(SAVE_KEY + @"\" + name);

				// Throwing here sends a never-saved profile into the catch below, which returns
				// defaults.
				if (key == null)
					throw new Exception();

				Profile p = new Profile(name);

				p.QuickGameSidedeck = SideDeck.FromString((string)key.GetValue(SAVE_QUICK_DECK));
				// Enum.Parse ignores case and reads the enum name that Save writes; an unknown or
				// missing name throws, so the whole load falls back.
				p.CustomGamePlayer.Choice = (PlayerChoice)Enum.Parse(typeof(PlayerChoice), (string)key.GetValue(SAVE_CUSTOM_PLAYER_CHOICE), true);
				// Unboxing a missing value throws; a stored level above Card.MAXLEVEL is clamped
				// down to it, and lower values pass through unchanged.
				p.CustomGamePlayer.Level = Math.Min(Card.MAXLEVEL, (int)key.GetValue(SAVE_CUSTOM_PLAYER_LEVEL));
				p.CustomGamePlayer.Sidedeck = SideDeck.FromString((string)key.GetValue(SAVE_CUSTOM_PLAYER_DECK));
				p.CustomGameOpponent.Choice = (PlayerChoice)Enum.Parse(typeof(PlayerChoice), (string)key.GetValue(SAVE_CUSTOM_OPPONENT_CHOICE), true);
				p.CustomGameOpponent.Level = Math.Min(Card.MAXLEVEL, (int)key.GetValue(SAVE_CUSTOM_OPPONENT_LEVEL));
				p.CustomGameOpponent.Sidedeck = SideDeck.FromString((string)key.GetValue(SAVE_CUSTOM_OPPONENT_DECK));
				// Locale is the only value read with a default, so a missing entry gives "en"
				// rather than a failed load.
				p.Locale = PocketPazaak.Locale.Get((string)key.GetValue(SAVE_OPTIONS_LOCALE, "en"));
				// Only a stored 1 means enabled; any other number reads as off.
				p.IsSoundEnabled = ((int)key.GetValue(SAVE_OPTIONS_SOUNDS)) == 1;
				p.IsAutoturnIfLessThan10 = ((int)key.GetValue(SAVE_OPTIONS_AUTOTURN_LESS_10)) == 1;
				p.Credits = (int)key.GetValue(SAVE_PROGRESS_CREDITS);
				p.PlayDeck = SideDeck.FromString((string)key.GetValue(SAVE_PROGRESS_DECK));
				p.availablePlayCards = availableCardsFromString((string)key.GetValue(SAVE_PROGRESS_AVAILABLE_CARDS));

				return p;
			} catch (Exception) {
				// Values already read are discarded, so the result is exactly what the constructor
				// builds.
				return new Profile(name);
			} finally {
				if (key != null)
					key.Close();
			}
		}

		/// <summary>
		/// Parses "Name count" pairs joined by commas; for example "{+1} 2,{+3} 1" gives {+1} with
		/// 2 and {+3} with 1. Null or empty input gives an empty dictionary, and a part with no
		/// space throws out to Load's catch.
		/// </summary>
		private static Dictionary<PlayerCard, int> availableCardsFromString(string s) {
			Dictionary<PlayerCard, int> result = new Dictionary<PlayerCard, int>();

			if (s == null || s.Length == 0)
				return result;

			string[] parts = s.Split(',');

			foreach (string part in parts) {
				string[] subparts = part.Split(' ');

				result[PlayerCardFactory.Instance.GetCardByName(subparts[0])] = int.Parse(subparts[1]);
			}

			return result;
		}

		/// <summary>
		/// CreateSubKey opens or creates the profile key; any failure is ignored, which leaves
		/// whatever was written before it.
		/// </summary>
		public void Save() {
			RegistryKey key = null;
			try {
				key = Registry.CurrentUser.CreateSubKey(SAVE_KEY + @"\" + name);

				key.SetValue(SAVE_QUICK_DECK, QuickGameSidedeck.ToString(), RegistryValueKind.String);
				key.SetValue(SAVE_CUSTOM_PLAYER_CHOICE, CustomGamePlayer.Choice.ToString(), RegistryValueKind.String);
				key.SetValue(SAVE_CUSTOM_PLAYER_LEVEL, CustomGamePlayer.Level, RegistryValueKind.DWord);
				key.SetValue(SAVE_CUSTOM_PLAYER_DECK, CustomGamePlayer.Sidedeck.ToString(), RegistryValueKind.String);
				key.SetValue(SAVE_CUSTOM_OPPONENT_CHOICE, CustomGameOpponent.Choice.ToString(), RegistryValueKind.String);
				key.SetValue(SAVE_CUSTOM_OPPONENT_LEVEL, CustomGameOpponent.Level, RegistryValueKind.DWord);
				key.SetValue(SAVE_CUSTOM_OPPONENT_DECK, CustomGameOpponent.Sidedeck.ToString(), RegistryValueKind.String);
				key.SetValue(SAVE_OPTIONS_LOCALE, this.Locale.Name, RegistryValueKind.String);
				key.SetValue(SAVE_OPTIONS_SOUNDS, IsSoundEnabled ? 1 : 0, RegistryValueKind.DWord);
				key.SetValue(SAVE_OPTIONS_AUTOTURN_LESS_10, IsAutoturnIfLessThan10 ? 1 : 0, RegistryValueKind.DWord);
				// With no kind given, SetValue stores an int as a DWord and a string as a String,
				// which matches the casts in Load.
				key.SetValue(SAVE_PROGRESS_CREDITS, Credits);
				key.SetValue(SAVE_PROGRESS_DECK, PlayDeck.ToString());
				key.SetValue(SAVE_PROGRESS_AVAILABLE_CARDS, availableCardsToString());
			} catch (Exception) {
			} finally {
				// Closing the key also writes its values out at once.
				if (key != null)
					key.Close();
			}
		}

		/// <summary>
		/// Inverse of availableCardsFromString: entries follow dictionary enumeration order, with a
		/// comma only between entries, so two cards give "{+1} 2,{+2} 2" and an empty dictionary
		/// gives an empty string.
		/// </summary>
		private string availableCardsToString() {
			StringBuilder sb = new StringBuilder();

			foreach (KeyValuePair<PlayerCard, int> kvp in availablePlayCards) {
				if (sb.Length > 0)
					sb.Append(',');

				sb.Append(kvp.Key.Name).Append(' ').Append(kvp.Value);
			}

			return sb.ToString();
		}
	}
}
