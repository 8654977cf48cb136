/*
 * Lets the user set up a custom game by choosing how each side's sidedeck is formed. Each side can
 * use a random deck of a chosen level or a custom deck built in SidedeckSelectDialog, and the
 * opponent can also take the same hand or the same deck as the player. Every radio button's
 * CheckedChanged event goes to invalidateControls. That method enables only the combo box or
 * Select button that matches the checked option, and ticks the disabled check boxes once a deck
 * holds exactly 10 cards. Callers preset and read the choices through the properties, and Start
 * closes with OK only when every custom deck is complete.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PocketPazaak.PazaakGame;

namespace PocketPazaak
{
	public class CustomGameDialog : Form
	{
		#region Сгенерированный код
		private System.ComponentModel.IContainer components;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem miStart;
		private System.Windows.Forms.MenuItem miCancel;
		private System.Windows.Forms.Button bYourSelect;
		private System.Windows.Forms.Button bOpponentCustom;
		private System.Windows.Forms.ComboBox cbYourRandomLevel;
		private System.Windows.Forms.ComboBox cbOpponentsRandomLevel;
		private System.Windows.Forms.Label lSelectYourSidedeck;
		private System.Windows.Forms.Label lSelectOpponentSidedeck;
		private System.Windows.Forms.RadioButton rbYourLevel;
		private System.Windows.Forms.RadioButton rbCustom;
		private System.Windows.Forms.RadioButton rbOpponentSameHand;
		private System.Windows.Forms.RadioButton rbOpponentLevel;
		private System.Windows.Forms.RadioButton rbOpponentCustom;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label lSameHand;
		private System.Windows.Forms.Label lCustom2;
		private System.Windows.Forms.Label lRandom2;
		private System.Windows.Forms.Label lCustom;
		private System.Windows.Forms.Label lRandom;
		private System.Windows.Forms.Label lSameSidedeck;
		private System.Windows.Forms.RadioButton rbOpponentSameDeck;
		private CheckBox cbYourDeckValid;
		private CheckBox cbOpponentDeckValid;
		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.miStart = new System.Windows.Forms.MenuItem();
			this.miCancel = new System.Windows.Forms.MenuItem();
			this.bYourSelect = new System.Windows.Forms.Button();
			this.bOpponentCustom = new System.Windows.Forms.Button();
			this.cbYourRandomLevel = new System.Windows.Forms.ComboBox();
			this.cbOpponentsRandomLevel = new System.Windows.Forms.ComboBox();
			this.lSelectYourSidedeck = new System.Windows.Forms.Label();
			this.lSelectOpponentSidedeck = new System.Windows.Forms.Label();
			this.rbYourLevel = new System.Windows.Forms.RadioButton();
			this.rbCustom = new System.Windows.Forms.RadioButton();
			this.rbOpponentSameHand = new System.Windows.Forms.RadioButton();
			this.rbOpponentLevel = new System.Windows.Forms.RadioButton();
			this.rbOpponentCustom = new System.Windows.Forms.RadioButton();
			this.panel1 = new System.Windows.Forms.Panel();
			this.cbOpponentDeckValid = new System.Windows.Forms.CheckBox();
			this.lSameSidedeck = new System.Windows.Forms.Label();
			this.rbOpponentSameDeck = new System.Windows.Forms.RadioButton();
			this.lCustom2 = new System.Windows.Forms.Label();
			this.lRandom2 = new System.Windows.Forms.Label();
			this.lSameHand = new System.Windows.Forms.Label();
			this.lCustom = new System.Windows.Forms.Label();
			this.lRandom = new System.Windows.Forms.Label();
			this.cbYourDeckValid = new System.Windows.Forms.CheckBox();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.miStart);
			this.mainMenu1.MenuItems.Add(this.miCancel);
			// 
			// miStart
			// 
			this.miStart.Text = "Start";
			this.miStart.Click += new System.EventHandler(this.miStart_Click);
			// 
			// miCancel
			// 
			this.miCancel.Text = "Cancel";
			this.miCancel.Click += new System.EventHandler(this.miCancel_Click);
			// 
			// bYourSelect
			// 
			this.bYourSelect.Location = new System.Drawing.Point(91, 63);
			this.bYourSelect.Name = "bYourSelect";
			this.bYourSelect.Size = new System.Drawing.Size(112, 20);
			this.bYourSelect.TabIndex = 3;
			this.bYourSelect.Tag = "SELECT";
			this.bYourSelect.Text = "Select";
			this.bYourSelect.Click += new System.EventHandler(this.bYourSelect_Click);
			// 
			// bOpponentCustom
			// 
			this.bOpponentCustom.Location = new System.Drawing.Point(76, 103);
			this.bOpponentCustom.Name = "bOpponentCustom";
			this.bOpponentCustom.Size = new System.Drawing.Size(112, 20);
			this.bOpponentCustom.TabIndex = 8;
			this.bOpponentCustom.Tag = "SELECT";
			this.bOpponentCustom.Text = "Select";
			this.bOpponentCustom.Click += new System.EventHandler(this.bOpponentCustom_Click);
			// 
			// cbYourRandomLevel
			// 
			this.cbYourRandomLevel.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.cbYourRandomLevel.Items.Add("KoTOR II (All cards)");
			this.cbYourRandomLevel.Items.Add("KoTOR II without 1±T");
			this.cbYourRandomLevel.Items.Add("KoTOR + D,2&4,3&6");
			this.cbYourRandomLevel.Items.Add("KoTOR (All cards)");
			this.cbYourRandomLevel.Items.Add("Plus and Minus Only");
			this.cbYourRandomLevel.Items.Add("Plus Only");
			this.cbYourRandomLevel.Location = new System.Drawing.Point(91, 37);
			this.cbYourRandomLevel.Name = "cbYourRandomLevel";
			this.cbYourRandomLevel.Size = new System.Drawing.Size(132, 20);
			this.cbYourRandomLevel.TabIndex = 1;
			this.cbYourRandomLevel.Tag = "SIDEDECK_LEVEL";
			// 
			// cbOpponentsRandomLevel
			// 
			this.cbOpponentsRandomLevel.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.cbOpponentsRandomLevel.Items.Add("KoTOR II (All cards)");
			this.cbOpponentsRandomLevel.Items.Add("KoTOR II without 1±T");
			this.cbOpponentsRandomLevel.Items.Add("KoTOR + D,2&4,3&6");
			this.cbOpponentsRandomLevel.Items.Add("KoTOR (All cards)");
			this.cbOpponentsRandomLevel.Items.Add("Plus and Minus Only");
			this.cbOpponentsRandomLevel.Items.Add("Plus Only");
			this.cbOpponentsRandomLevel.Location = new System.Drawing.Point(76, 77);
			this.cbOpponentsRandomLevel.Name = "cbOpponentsRandomLevel";
			this.cbOpponentsRandomLevel.Size = new System.Drawing.Size(132, 20);
			this.cbOpponentsRandomLevel.TabIndex = 6;
			this.cbOpponentsRandomLevel.Tag = "SIDEDECK_LEVEL";
			// 
			// lSelectYourSidedeck
			// 
			this.lSelectYourSidedeck.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(11)))), ((int)(((byte)(13)))), ((int)(((byte)(21)))));
			this.lSelectYourSidedeck.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.lSelectYourSidedeck.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(77)))), ((int)(((byte)(0)))));
			this.lSelectYourSidedeck.Location = new System.Drawing.Point(17, 14);
			this.lSelectYourSidedeck.Name = "lSelectYourSidedeck";
			this.lSelectYourSidedeck.Size = new System.Drawing.Size(206, 20);
			this.lSelectYourSidedeck.Tag = "SELECT_YOUR_SIDEDECK";
			this.lSelectYourSidedeck.Text = "Select your sidedeck";
			this.lSelectYourSidedeck.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// lSelectOpponentSidedeck
			// 
			this.lSelectOpponentSidedeck.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(11)))), ((int)(((byte)(13)))), ((int)(((byte)(21)))));
			this.lSelectOpponentSidedeck.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.lSelectOpponentSidedeck.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(77)))), ((int)(((byte)(0)))));
			this.lSelectOpponentSidedeck.Location = new System.Drawing.Point(2, 2);
			this.lSelectOpponentSidedeck.Name = "lSelectOpponentSidedeck";
			this.lSelectOpponentSidedeck.Size = new System.Drawing.Size(206, 20);
			this.lSelectOpponentSidedeck.Tag = "SELECT_OPPONENT_SIDEDECK";
			this.lSelectOpponentSidedeck.Text = "Select your opponet\'s sidedeck";
			this.lSelectOpponentSidedeck.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// rbYourLevel
			// 
			this.rbYourLevel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(11)))), ((int)(((byte)(13)))), ((int)(((byte)(21)))));
			this.rbYourLevel.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.rbYourLevel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(77)))), ((int)(((byte)(0)))));
			this.rbYourLevel.Location = new System.Drawing.Point(16, 37);
			this.rbYourLevel.Name = "rbYourLevel";
			this.rbYourLevel.Size = new System.Drawing.Size(20, 20);
			this.rbYourLevel.TabIndex = 0;
			this.rbYourLevel.Tag = "";
			this.rbYourLevel.CheckedChanged += new System.EventHandler(this.OnInvalidateControls);
			// 
			// rbCustom
			// 
			this.rbCustom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(11)))), ((int)(((byte)(13)))), ((int)(((byte)(21)))));
			this.rbCustom.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.rbCustom.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(77)))), ((int)(((byte)(0)))));
			this.rbCustom.Location = new System.Drawing.Point(16, 63);
			this.rbCustom.Name = "rbCustom";
			this.rbCustom.Size = new System.Drawing.Size(20, 20);
			this.rbCustom.TabIndex = 2;
			this.rbCustom.Tag = "";
			this.rbCustom.CheckedChanged += new System.EventHandler(this.OnInvalidateControls);
			// 
			// rbOpponentSameHand
			// 
			this.rbOpponentSameHand.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(11)))), ((int)(((byte)(13)))), ((int)(((byte)(21)))));
			this.rbOpponentSameHand.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.rbOpponentSameHand.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(77)))), ((int)(((byte)(0)))));
			this.rbOpponentSameHand.Location = new System.Drawing.Point(2, 25);
			this.rbOpponentSameHand.Name = "rbOpponentSameHand";
			this.rbOpponentSameHand.Size = new System.Drawing.Size(20, 20);
			this.rbOpponentSameHand.TabIndex = 4;
			this.rbOpponentSameHand.Tag = "";
			this.rbOpponentSameHand.CheckedChanged += new System.EventHandler(this.OnInvalidateControls);
			// 
			// rbOpponentLevel
			// 
			this.rbOpponentLevel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(11)))), ((int)(((byte)(13)))), ((int)(((byte)(21)))));
			this.rbOpponentLevel.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.rbOpponentLevel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(77)))), ((int)(((byte)(0)))));
			this.rbOpponentLevel.Location = new System.Drawing.Point(1, 77);
			this.rbOpponentLevel.Name = "rbOpponentLevel";
			this.rbOpponentLevel.Size = new System.Drawing.Size(20, 20);
			this.rbOpponentLevel.TabIndex = 5;
			this.rbOpponentLevel.Tag = "";
			this.rbOpponentLevel.CheckedChanged += new System.EventHandler(this.OnInvalidateControls);
			// 
			// rbOpponentCustom
			// 
			this.rbOpponentCustom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(11)))), ((int)(((byte)(13)))), ((int)(((byte)(21)))));
			this.rbOpponentCustom.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.rbOpponentCustom.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(77)))), ((int)(((byte)(0)))));
			this.rbOpponentCustom.Location = new System.Drawing.Point(1, 103);
			this.rbOpponentCustom.Name = "rbOpponentCustom";
			this.rbOpponentCustom.Size = new System.Drawing.Size(20, 20);
			this.rbOpponentCustom.TabIndex = 7;
			this.rbOpponentCustom.Tag = "";
			this.rbOpponentCustom.CheckedChanged += new System.EventHandler(this.OnInvalidateControls);
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(11)))), ((int)(((byte)(13)))), ((int)(((byte)(21)))));
			this.panel1.Controls.Add(this.cbOpponentDeckValid);
			this.panel1.Controls.Add(this.lSameSidedeck);
			this.panel1.Controls.Add(this.rbOpponentSameDeck);
			this.panel1.Controls.Add(this.lCustom2);
			this.panel1.Controls.Add(this.lRandom2);
			this.panel1.Controls.Add(this.lSameHand);
			this.panel1.Controls.Add(this.rbOpponentCustom);
			this.panel1.Controls.Add(this.rbOpponentSameHand);
			this.panel1.Controls.Add(this.rbOpponentLevel);
			this.panel1.Controls.Add(this.bOpponentCustom);
			this.panel1.Controls.Add(this.cbOpponentsRandomLevel);
			this.panel1.Controls.Add(this.lSelectOpponentSidedeck);
			this.panel1.Location = new System.Drawing.Point(15, 100);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(208, 154);
			// 
			// cbOpponentDeckValid
			// 
			this.cbOpponentDeckValid.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(11)))), ((int)(((byte)(13)))), ((int)(((byte)(21)))));
			this.cbOpponentDeckValid.Enabled = false;
			this.cbOpponentDeckValid.Location = new System.Drawing.Point(191, 103);
			this.cbOpponentDeckValid.Name = "cbOpponentDeckValid";
			this.cbOpponentDeckValid.Size = new System.Drawing.Size(20, 20);
			this.cbOpponentDeckValid.TabIndex = 19;
			// 
			// lSameSidedeck
			// 
			this.lSameSidedeck.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(11)))), ((int)(((byte)(13)))), ((int)(((byte)(21)))));
			this.lSameSidedeck.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(77)))), ((int)(((byte)(0)))));
			this.lSameSidedeck.Location = new System.Drawing.Point(20, 52);
			this.lSameSidedeck.Name = "lSameSidedeck";
			this.lSameSidedeck.Size = new System.Drawing.Size(185, 20);
			this.lSameSidedeck.Tag = "SAME_SIDEDECK";
			this.lSameSidedeck.Text = "Same sidedeck as your\'s";
			// 
			// rbOpponentSameDeck
			// 
			this.rbOpponentSameDeck.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(11)))), ((int)(((byte)(13)))), ((int)(((byte)(21)))));
			this.rbOpponentSameDeck.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.rbOpponentSameDeck.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(77)))), ((int)(((byte)(0)))));
			this.rbOpponentSameDeck.Location = new System.Drawing.Point(1, 50);
			this.rbOpponentSameDeck.Name = "rbOpponentSameDeck";
			this.rbOpponentSameDeck.Size = new System.Drawing.Size(20, 20);
			this.rbOpponentSameDeck.TabIndex = 15;
			this.rbOpponentSameDeck.Tag = "";
			this.rbOpponentSameDeck.CheckedChanged += new System.EventHandler(this.OnInvalidateControls);
			// 
			// lCustom2
			// 
			this.lCustom2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(11)))), ((int)(((byte)(13)))), ((int)(((byte)(21)))));
			this.lCustom2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(77)))), ((int)(((byte)(0)))));
			this.lCustom2.Location = new System.Drawing.Point(20, 105);
			this.lCustom2.Name = "lCustom2";
			this.lCustom2.Size = new System.Drawing.Size(56, 20);
			this.lCustom2.Tag = "CUSTOM";
			this.lCustom2.Text = "Custom";
			// 
			// lRandom2
			// 
			this.lRandom2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(11)))), ((int)(((byte)(13)))), ((int)(((byte)(21)))));
			this.lRandom2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(77)))), ((int)(((byte)(0)))));
			this.lRandom2.Location = new System.Drawing.Point(20, 79);
			this.lRandom2.Name = "lRandom2";
			this.lRandom2.Size = new System.Drawing.Size(56, 20);
			this.lRandom2.Tag = "RANDOM";
			this.lRandom2.Text = "Random";
			// 
			// lSameHand
			// 
			this.lSameHand.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(11)))), ((int)(((byte)(13)))), ((int)(((byte)(21)))));
			this.lSameHand.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(77)))), ((int)(((byte)(0)))));
			this.lSameHand.Location = new System.Drawing.Point(20, 27);
			this.lSameHand.Name = "lSameHand";
			this.lSameHand.Size = new System.Drawing.Size(185, 20);
			this.lSameHand.Tag = "SAME_HAND";
			this.lSameHand.Text = "Same hand as your\'s";
			// 
			// lCustom
			// 
			this.lCustom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(11)))), ((int)(((byte)(13)))), ((int)(((byte)(21)))));
			this.lCustom.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(77)))), ((int)(((byte)(0)))));
			this.lCustom.Location = new System.Drawing.Point(35, 65);
			this.lCustom.Name = "lCustom";
			this.lCustom.Size = new System.Drawing.Size(56, 20);
			this.lCustom.Tag = "CUSTOM";
			this.lCustom.Text = "Custom";
			// 
			// lRandom
			// 
			this.lRandom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(11)))), ((int)(((byte)(13)))), ((int)(((byte)(21)))));
			this.lRandom.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(77)))), ((int)(((byte)(0)))));
			this.lRandom.Location = new System.Drawing.Point(35, 39);
			this.lRandom.Name = "lRandom";
			this.lRandom.Size = new System.Drawing.Size(56, 20);
			this.lRandom.Tag = "RANDOM";
			this.lRandom.Text = "Random";
			// 
			// cbYourDeckValid
			// 
			this.cbYourDeckValid.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(11)))), ((int)(((byte)(13)))), ((int)(((byte)(21)))));
			this.cbYourDeckValid.Enabled = false;
			this.cbYourDeckValid.Location = new System.Drawing.Point(206, 63);
			this.cbYourDeckValid.Name = "cbYourDeckValid";
			this.cbYourDeckValid.Size = new System.Drawing.Size(20, 20);
			this.cbYourDeckValid.TabIndex = 18;
			// 
			// CustomGameDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.ControlBox = false;
			this.Controls.Add(this.cbYourDeckValid);
			this.Controls.Add(this.lCustom);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.lRandom);
			this.Controls.Add(this.rbCustom);
			this.Controls.Add(this.rbYourLevel);
			this.Controls.Add(this.lSelectYourSidedeck);
			this.Controls.Add(this.cbYourRandomLevel);
			this.Controls.Add(this.bYourSelect);
			this.Menu = this.mainMenu1;
			this.Name = "CustomGameDialog";
			this.Text = "Custom Game";
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region MyCode
		private readonly SideDeck playerDeck = new SideDeck();
		private readonly SideDeck opponentDeck = new SideDeck();
		private readonly MainForm mainForm;
		private readonly Locale locale;

		/// <summary>
		/// InitializeComponent must run first because it creates the controls that
		/// MyInitializeComponent sets defaults on. Localization runs last so it sees the finished
		/// form.
		/// </summary>
		public CustomGameDialog(MainForm mainForm, Locale locale)
		{
			this.mainForm = mainForm;
			this.locale = locale;
			InitializeComponent();
			this.MyInitializeComponent();
			mainForm.LocalizeForm(this);
		}

		private void MyInitializeComponent()
		{
			this.cbYourRandomLevel.SelectedIndex = 0;
			this.cbOpponentsRandomLevel.SelectedIndex = 0;
			this.rbYourLevel.Checked = true;
			this.rbOpponentSameHand.Checked = true;
			this.invalidateControls();
		}

		/// <summary>
		/// A deck counts as complete only at exactly 10 cards. The check boxes are disabled, so
		/// they only display this state.
		/// </summary>
		private void invalidateControls()
		{
			this.cbYourRandomLevel.Enabled = rbYourLevel.Checked;
			this.bYourSelect.Enabled = rbCustom.Checked;
			this.cbYourDeckValid.Checked = this.playerDeck.Count == 10;

			this.cbOpponentsRandomLevel.Enabled = rbOpponentLevel.Checked;
			this.bOpponentCustom.Enabled = rbOpponentCustom.Checked;
			this.cbOpponentDeckValid.Checked = this.opponentDeck.Count == 10;
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			// At 192 DPI the background rectangle is exactly double the 96 DPI one, which matches
			// the 240x268 client size scaled by two.
			if (this.CurrentAutoScaleDimensions.Height == 192)
				this.mainForm.drawTable(e.Graphics, new Rectangle(960, 0, 480, 536));
			else
				this.mainForm.drawTable(e.Graphics, new Rectangle(480, 0, 240, 268));
		}

		public PlayerChoice PlayerChoice
		{
			get
			{
				// Any state other than rbYourLevel being checked is reported as CUSTOM.
				if (this.rbYourLevel.Checked)
					return PlayerChoice.RANDOM;
				else
					return PlayerChoice.CUSTOM;
			}
			set
			{
				// A value other than RANDOM or CUSTOM leaves the buttons unchanged, but the
				// controls are still refreshed.
				switch (value)
				{
					case PocketPazaak.PlayerChoice.RANDOM:
						this.rbYourLevel.Checked = true;
						break;
					case PocketPazaak.PlayerChoice.CUSTOM:
						this.rbCustom.Checked = true;
						break;
				}

				this.invalidateControls();
			}
		}

		public PlayerChoice OpponentChoice
		{
			get
			{
				// The checks run in order and CUSTOM is the fallback, so exactly one value is
				// returned even if no button is checked.
				if (this.rbOpponentSameHand.Checked)
					return PlayerChoice.SAME_HAND;
				else if (this.rbOpponentSameDeck.Checked)
					return PlayerChoice.SAME_DECK;
				else if (this.rbOpponentLevel.Checked)
					return PlayerChoice.RANDOM;
				else
					return PlayerChoice.CUSTOM;
			}
			set
			{
				switch (value)
				{
					case PlayerChoice.SAME_HAND:
						this.rbOpponentSameHand.Checked = true;
						break;
					case PlayerChoice.SAME_DECK:
						this.rbOpponentSameDeck.Checked = true;
						break;
					case PlayerChoice.CUSTOM:
						this.rbOpponentCustom.Checked = true;
						break;
					case PlayerChoice.RANDOM:
						this.rbOpponentLevel.Checked = true;
						break;
				}

				this.invalidateControls();
			}
		}

		public int PlayerLevel
		{
			get
			{
				// The combo items run from the highest level down. Index 0 gives Card.MAXLEVEL and
				// the last index (5) gives Card.MAXLEVEL - 5. The setter reverses this mapping, so
				// a valid value lies between Card.MAXLEVEL - 5 and Card.MAXLEVEL.
				return Card.MAXLEVEL - this.cbYourRandomLevel.SelectedIndex;
			}
			set
			{
				this.cbYourRandomLevel.SelectedIndex = Card.MAXLEVEL - value;
			}
		}

		public int OpponentLevel
		{
			get
			{
				return Card.MAXLEVEL - this.cbOpponentsRandomLevel.SelectedIndex;
			}
			set
			{
				this.cbOpponentsRandomLevel.SelectedIndex = Card.MAXLEVEL - value;
			}
		}

		public SideDeck PlayerDeck
		{
			get
			{
				return this.playerDeck;
			}
			set
			{
				// Cards are added to the existing readonly deck rather than replacing it. The
				// check box is not refreshed here, only on the next invalidateControls call.
				this.playerDeck.AddCards(value);
			}
		}

		public SideDeck OpponentDeck
		{
			get
			{
				return this.opponentDeck;
			}
			set
			{
				this.opponentDeck.AddCards(value);
			}
		}
		#endregion

		#region Event handlers
		private void miStart_Click(object sender, EventArgs e)
		{
			// Random and shared choices need no deck, so only CUSTOM choices are checked for a
			// full 10 cards.
			if (this.PlayerChoice == PocketPazaak.PlayerChoice.CUSTOM && this.playerDeck.Count != 10)
			{
				MessageBox.Show("You have to select your sidedeck");
				return;
			}

			if (this.OpponentChoice == PocketPazaak.PlayerChoice.CUSTOM && this.opponentDeck.Count != 10)
			{
				MessageBox.Show("You have to select opponent's sidedeck");
				return;
			}

			// Setting DialogResult closes the modal dialog and returns this value to the caller of
			// ShowDialog.
			DialogResult = System.Windows.Forms.DialogResult.OK;
		}

		private void miCancel_Click(object sender, EventArgs e)
		{
			DialogResult = System.Windows.Forms.DialogResult.Cancel;
		}

		private void OnInvalidateControls(object sender, EventArgs e)
		{
			this.invalidateControls();
		}

		private void bYourSelect_Click(object sender, EventArgs e)
		{
			// The select dialog is given this form's own deck instance. The display is refreshed
			// only when that dialog returns OK.
			using (SidedeckSelectDialog dlg = new SidedeckSelectDialog(this.mainForm, this.playerDeck))
			{
				dlg.SelectMenuName = this.locale["SELECT"];
				if (dlg.ShowDialog() == DialogResult.OK)
				{
					this.invalidateControls();
				}
			}
		}

		private void bOpponentCustom_Click(object sender, EventArgs e)
		{
			using (SidedeckSelectDialog dlg = new SidedeckSelectDialog(this.mainForm, this.opponentDeck))
			{
				dlg.SelectMenuName = this.locale["SELECT"];
				if (dlg.ShowDialog() == DialogResult.OK)
				{
					this.invalidateControls();
				}
			}
		}
		#endregion
	}
}
