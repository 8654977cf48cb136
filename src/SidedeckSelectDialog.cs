/*
 * Lets the user build a ten-card side deck: clicking a card in the six-column list of all cards
 * adds it, clicking a side deck card removes it, and the last list cell clears the deck. Edits go
 * to a copy, whose cards are added to the passed-in deck only when Select is chosen. Layout is
 * computed on the first paint, for 192 dpi or else 96 dpi, and each paint renders into an
 * off-screen bitmap before copying it to the screen.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

using PocketPazaak.PazaakGame;

namespace PocketPazaak
{
	public class SidedeckSelectDialog : Form
	{

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MainMenu mainMenu;
		private System.Windows.Forms.MenuItem miStart;
		private System.Windows.Forms.MenuItem miCancel;


		/// <summary>
		/// These layout values stay zero until MyInitializeComponent runs on the first paint.
		/// </summary>
		private int CARDS_LIST_X0;
		private int CARDS_LIST_Y0;
		private int CARDS_LIST_CARD_W;
		private int CARDS_LIST_CARD_H;
		private int SIDEDECK_X0;
		private int SIDEDECK_Y0;
		private int SIDEDECK_CARD_W;
		private int SIDEDECK_CARD_H;
		private Rectangle cardsListRectangle;
		private Rectangle sidedeckRectangle;
		private readonly MainForm mainForm;
		private Bitmap bImg;
		private Graphics gImg;
		private Rectangle selectCardDialogSrcRect;
		private ImageAttributes margentaTransparent;

		private readonly SideDeck sidedeckToStore;
		private readonly SideDeck sidedeckToSelect;
		private bool initialized;

		public SidedeckSelectDialog(MainForm mainForm, SideDeck sidedeck)
		{
			this.mainForm = mainForm;
			this.sidedeckToStore = sidedeck;

            // Working copy, so the passed-in deck is only changed by miStart_Click.
            sidedeckToSelect = new SideDeck();
			sidedeckToSelect.AddCards(sidedeck);

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			mainForm.LocalizeForm(this);
			invalidateSidedeck();
		}

		/// <summary>
		/// At 192 dpi every offset and the source rectangle double the 96 dpi values, e.g. the list
		/// origin is (46,36) rather than (23,18). Each cell adds a margin to the card size. The
		/// list hit area spans 6 by 4 cells and the side deck 5 by 2.
		/// </summary>
		private void MyInitializeComponent()
		{
			if (CurrentAutoScaleDimensions.Height == 192F)
			{
				CARDS_LIST_X0 = 46;
				CARDS_LIST_Y0 = 36;
				CARDS_LIST_CARD_W = mainForm.CARD_W + 8;
				CARDS_LIST_CARD_H = mainForm.CARD_H + 10;
				SIDEDECK_X0 = 82;
				SIDEDECK_Y0 = 362;
				SIDEDECK_CARD_W = mainForm.CARD_W + 6;
				SIDEDECK_CARD_H = mainForm.CARD_H + 8;
				selectCardDialogSrcRect = new Rectangle(480, 0, 480, 536);
			}
			else
			{
				CARDS_LIST_X0 = 23;
				CARDS_LIST_Y0 = 18;
				CARDS_LIST_CARD_W = mainForm.CARD_W + 4;
				CARDS_LIST_CARD_H = mainForm.CARD_H + 5;
				SIDEDECK_X0 = 41;
				SIDEDECK_Y0 = 181;
				SIDEDECK_CARD_W = mainForm.CARD_W + 3;
				SIDEDECK_CARD_H = mainForm.CARD_H + 4;
				selectCardDialogSrcRect = new Rectangle(240, 0, 240, 268);
			}

			cardsListRectangle = new Rectangle(CARDS_LIST_X0, CARDS_LIST_Y0, CARDS_LIST_CARD_W * 6, CARDS_LIST_CARD_H * 4);
			sidedeckRectangle = new Rectangle(SIDEDECK_X0, SIDEDECK_Y0, SIDEDECK_CARD_W * 5, SIDEDECK_CARD_H * 2);

			bImg = new Bitmap(selectCardDialogSrcRect.Width, selectCardDialogSrcRect.Height);
			gImg = Graphics.FromImage(bImg);
			margentaTransparent = new ImageAttributes();
			this.margentaTransparent.SetColorKey(Color.Magenta, Color.Magenta);

			initialized = true;
		}

		public string SelectMenuName
		{
			get
			{
				return miStart.Text;
			}

			set
			{
				miStart.Text = value;
			}
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			//supress original background paining, double buffered
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if (!initialized)
			{
				MyInitializeComponent();
			}

			// The table background for this dialog's area is drawn first, so cards painted
			// afterwards sit on top of it.
			mainForm.drawTable(gImg, selectCardDialogSrcRect);

			drawAvailableCards(gImg);
			drawSideDeck(gImg, sidedeckToSelect);

			e.Graphics.DrawImage(bImg, 0, 0);
		}

		private void drawAvailableCards (Graphics gImg)
		{
			PlayerCard[] allCards = PlayerCardFactory.Instance.AllCards;
			for (int i = 0; i < allCards.Length; i ++)
			{
				// Cards fill row by row, six per row: index 8 lands in row 1, column 2.
				int row = i / 6;
				int col = i - row * 6;

				int x = CARDS_LIST_X0 + CARDS_LIST_CARD_W * col;
				int y = CARDS_LIST_Y0 + CARDS_LIST_CARD_H * row;

				mainForm.drawPlayerCard(gImg, allCards[i], x, y);
			}
		}

		private void drawSideDeck (Graphics g, SideDeck deck)
		{
			PlayerCard[] sidedeckCards = deck.Cards;
			for (int i = 0; i < sidedeckCards.Length; i++)
			{
				// The side deck fills column by column in two rows: index 5 lands in row 1, column
				// 2, so ten cards use five columns.
				int row = i % 2;
				int col = i / 2;
				
				int x = SIDEDECK_X0 + SIDEDECK_CARD_W * col;
				int y = SIDEDECK_Y0 + SIDEDECK_CARD_H * row;

				mainForm.drawPlayerCard(g, sidedeckCards[i], x, y);
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			if (cardsListRectangle.Contains(e.X, e.Y))
			{
				int col = (e.X - CARDS_LIST_X0) / CARDS_LIST_CARD_W;
				int row = (e.Y - CARDS_LIST_Y0) / CARDS_LIST_CARD_H;
				// The bottom-right cell clears the deck instead of adding a card.
				if ((col == 5) && (row == 3))
				{
					sidedeckToSelect.RemoveAll();
					invalidateSidedeck();
				}
				else
				{
					// The cell is wider and taller than the card, and clicks on that margin are
					// ignored; at 96 dpi the rightmost 4 pixels of a cell do nothing.
					Rectangle cardRect = new Rectangle(CARDS_LIST_X0 + col * CARDS_LIST_CARD_W, CARDS_LIST_Y0 + row * CARDS_LIST_CARD_H, mainForm.CARD_W, mainForm.CARD_H);
					if (cardRect.Contains(e.X, e.Y))
					{
						sidedeckToSelect.AddCard(PlayerCardFactory.Instance.AllCards[row * 6 + col]);
						invalidateSidedeck();
					}
				}
			}
			else if (sidedeckRectangle.Contains(e.X, e.Y))
			{
				// Inverse of the drawing layout, giving index col * 2 + row.
				int col = (e.X - SIDEDECK_X0) / SIDEDECK_CARD_W;
				int row = (e.Y - SIDEDECK_Y0) / SIDEDECK_CARD_H;

				Rectangle cardRect = new Rectangle(SIDEDECK_X0 + col * SIDEDECK_CARD_W, SIDEDECK_Y0 + row * SIDEDECK_CARD_H, mainForm.CARD_W, mainForm.CARD_H);
				if (cardRect.Contains(e.X, e.Y))
				{
					sidedeckToSelect.RemoveCardAt(col * 2 + row);
					invalidateSidedeck();
				}
			}
		}

		private void invalidateSidedeck()
		{
			// Select is enabled only at exactly ten cards. Only the side deck area is invalidated,
			// and Update repaints it at once.
			miStart.Enabled = sidedeckToSelect.Count == 10;
			Invalidate(sidedeckRectangle);
			Update();
		}

		private void miStart_Click(object sender, System.EventArgs e)
		{
			// Setting DialogResult closes the modal dialog and reports the choice to the caller.
			sidedeckToStore.AddCards(sidedeckToSelect);
			DialogResult = DialogResult.OK;
		}

		private void miCancel_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
				// The drawing buffer exists once the dialog has been painted.
				if (initialized)
				{
					gImg.Dispose();
					bImg.Dispose();
					margentaTransparent.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.miStart = new System.Windows.Forms.MenuItem();
			this.miCancel = new System.Windows.Forms.MenuItem();

			this.SuspendLayout();

			this.mainMenu.MenuItems.Add(miStart);
			this.mainMenu.MenuItems.Add(miCancel);

		
			//
			// miStart
			//
			this.miStart.Enabled = false;
			this.miStart.Text = "Select";
			this.miStart.Click += new System.EventHandler(this.miStart_Click);
			//
			// miCancel
			//
			this.miCancel.Text = "Cancel";
			this.miCancel.Click += new System.EventHandler(this.miCancel_Click);

			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;

			//
			// SidedeckSelectDialog
			//
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.ControlBox = false;
			this.Menu = this.mainMenu;
			this.MinimizeBox = false;
			this.Name = "SidedeckSelectDialog";
			this.Text = "Select Sidedeck";
		
			this.ResumeLayout(false);
		}
		#endregion
	}
}
