/*
 * Runs the game's single window. It loads the user profile, sets sprite coordinates for one of two
 * screen densities, and paints each frame into an off-screen bitmap that OnPaint copies to the
 * screen. Layout values are filled in by Initialize on the first paint, and every sprite is cut
 * from one table image embedded as a resource. A mode flag switches between game and cantina, and
 * each mode rebuilds the list of PlainButton objects that paint, flash and dispatch clicks. Menu
 * handlers create a Game and hook its events; those handlers repaint synchronously and use sounds
 * or sleeps to pace play.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using System.Reflection;
using System.Threading;
using System.Collections.Generic;

using PocketPazaak.PazaakGame;

namespace PocketPazaak
{
	/// <summary>
	/// Summary description for MainForm.
	/// </summary>
	public class MainForm : System.Windows.Forms.Form
	{
		#region static fields
		///<summary> Изменение суммы ставки шагом 1, 10, 100... </summary> 
		public const int WAGER_STEP = 10;
		#endregion

		/// <summary>
		/// Container for designer-created components; Dispose releases it only when disposing is
		/// true and it has been set.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Menu field names double as text keys: LocalizeForm looks up each MenuItem field by its
		/// name, so renaming a field changes which text it receives.
		/// </summary>
		private System.Windows.Forms.MainMenu mainMenu;
		private System.Windows.Forms.MenuItem miExit;
		private System.Windows.Forms.MenuItem miQuickGame;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem miCustomGame;
		private System.Windows.Forms.MenuItem miAbout;
		/// <summary>
		/// menuItem3 and menuItem2 are separators with text "-"; if the locale has entries under
		/// their field names, LocalizeForm overwrites that text too.
		/// </summary>
		private MenuItem menuItem3;
		private MenuItem miOptions;
		private MenuItem miMenu;
		private MenuItem miLanguage;
		private MenuItem miEnglish;
		private MenuItem miEsperanto;
		private MenuItem miRussian;
		private MenuItem miSounds;
		private MenuItem miAutoturnIfLessThan10;
		/// <summary>
		/// MyInitializeComponents removes this item from the menu at startup, so its Click handler
		/// is reached only if that removal is taken out.
		/// </summary>
		private MenuItem miCantina;

		#region PazaakGame Metrics

		#region additional properties for 320x240 screen size

		///<summary>Размеры одной карты на столе</summary>
		public int CARDS_X0;
		/// <summary>
		/// Origin of the card sprite grid in the table image; a card at column c and row r is cut
		/// from (CARDS_X0 + CARD_W*c, CARDS_Y0 + CARD_H*r).
		/// </summary>
		public int CARDS_Y0;
		public int CARD_W;
		public int CARD_H;

		///<summary>Координаты кнопки "+ или -" для карт которые можно менять и по знаку и по величине</summary>
		public int CONTROL_BOTH_X0;
		/// <summary>
		/// Source position in the table image of the strip drawn under cards whose sign and value
		/// can both change.
		/// </summary>
		public int CONTROL_BOTH_Y0;
		///<summary>Координаты кнопки "+ или -" для карт которые можно менять только по знаку</summary>
		public int CONTROL_SIGN_X0;
		/// <summary>
		/// Source position of the strip drawn under sign-only cards; it has the same width and
		/// height as the both-way strip.
		/// </summary>
		public int CONTROL_SIGN_Y0;
		public int CONTROL_W;
		public int CONTROL_H;

		///<summary>Создание карт игрока на столе</summary>
		public int HUMAN_TABLE_X0;
		/// <summary>
		/// Destination origin of the human's played cards; drawTableCards lays them out three per
		/// row from here.
		/// </summary>
		public int HUMAN_TABLE_Y0;

		///<summary>Создание карт компьютера на столе</summary>
		public int COMPUTER_TABLE_X0;
		public int COMPUTER_TABLE_Y0;

		///<summary>Расстояние между картами на столе</summary>
		public int TABLE_CARD_W;
		/// <summary>
		/// Step between played cards on the table, which is the card size plus a gap; in the small
		/// layout it is 33 across and 39 down.
		/// </summary>
		public int TABLE_CARD_H;

		///<summary>Расстояние между карты и его элементом управления 
		///по вертикали (y)
		///</summary>
		private int CARD_CONTROL_DY;
		/// <summary>
		/// CARD_CONTROL_DY is the vertical offset from a hand card to its strip. CARD_CONTROL_W is
		/// half a card width and splits the strip into a sign half on the left and a value half on
		/// the right.
		/// </summary>
		private int CARD_CONTROL_W;
		private int CARD_CONTROL_H;
		
		///<summary>Координаты включенного индикатора</summary>
		private int INDICATOR_ENABLED_X0;
		/// <summary>
		/// The lit and unlit indicators are neighbouring sprites, so INDICATOR_DISABLED_X0 equals
		/// INDICATOR_ENABLED_X0 plus INDICATOR_W in both layouts.
		/// </summary>
		private int INDICATOR_ENABLED_Y0;
		///<summary>Координаты выключенного индикатора</summary>
		private int INDICATOR_DISABLED_X0;
		private int INDICATOR_DISABLED_Y0;
		///<summary>Размер индикатора</summary>
		private int INDICATOR_W;
		private int INDICATOR_H;

		///<summary>Координаты индикаторов выигрыша во всех сетах игрока</summary>
		private int HUMAN_SET_WINS_X0;
		/// <summary>
		/// Destination of the human's first set-win indicator; drawSetWins places the others to its
		/// right.
		/// </summary>
		private int HUMAN_SET_WINS_Y0;
		///<summary>Координаты индикатора хода игрока</summary>
		private int HUMAN_TURN_INDICATOR_X0;
		/// <summary>
		/// Position of the turn indicator, which is a filled circle of diameter INDICATOR_W and not
		/// a sprite.
		/// </summary>
		private int HUMAN_TURN_INDICATOR_Y0;

		///<summary>Координаты индикаторов выигрыша во всех сетах комьютера</summary>
		private int COMPUTER_SET_WINS_X0;
		private int COMPUTER_SET_WINS_Y0;
		///<summary>Координаты индикатора хода комьютера</summary>
		private int COMPUTER_TURN_INDICATOR_X0;
		private int COMPUTER_TURN_INDICATOR_Y0;

		///<summary>Координаты кнопок + и -</summary>
		private int UPDOWN_X0;
		/// <summary>
		/// Source of the wager up/down sprite used in the cantina list; its rightmost 20 pixels are
		/// the area that raises or lowers the wager.
		/// </summary>
		private int UPDOWN_Y0;
		private int UPDOWN_W;
		private int UPDOWN_H;

		///<summary>Размеры кнопок</summary>
		private int BUTTON_NEXT_TURN_X0;
		/// <summary>
		/// Top-left corners of the End Turn and Stand buttons; Initialize combines them with
		/// BUTTON_W and BUTTON_H into the two button rectangles.
		/// </summary>
		private int BUTTON_NEXT_TURN_Y0;
		private int BUTTON_STAND_X0;
		private int BUTTON_STAND_Y0;

		/// <summary>
		/// Source corners of the three button sprite states; drawButton checks disabled first, then
		/// selected, then normal.
		/// </summary>
		private int BUTTON_NORMAL_X0;
		private int BUTTON_NORMAL_Y0;
		private int BUTTON_DISABLED_X0;
		private int BUTTON_DISABLED_Y0;
		private int BUTTON_SELECTED_X0;
		private int BUTTON_SELECTED_Y0;

		/// <summary>
		/// Button size, used both for the sprite cut and for every button rectangle.
		/// </summary>
		private int BUTTON_W;
		private int BUTTON_H;

		/// <summary>
		/// Top-left of the "PLAYER" label, which is drawn left-aligned.
		/// </summary>
		private int PLAYER_NAME_X0;
		private int PLAYER_NAME_Y0;

		/// <summary>
		/// Anchor of the opponent name; it is drawn right-aligned, so the text ends at this x
		/// instead of starting there.
		/// </summary>
		private int OPPONENT_NAME_X0;
		private int OPPONENT_NAME_Y0;
		

		///<summary>Координаты аватар игрока в комнате с игроками</summary>
		private int PORTRAITS_X0;
		/// <summary>
		/// Origin of the portrait grid: ten portraits per row, each PORTRAIT_W by PORTRAIT_H,
		/// indexed by a player's PortraitId.
		/// </summary>
		private int PORTRAITS_Y0;
		///<summary>Размеры аватар игрока в комнате с игроками</summary>
		private int PORTRAIT_W;
		private int PORTRAIT_H;
		
		#endregion
		
		#region HandCardCoords
		///<summary>Координаты карт в руке игрока</summary>  
		private int[][] HUMAN_HAND;

		///<summary>Координаты карт в руке комьютера</summary>  
		private int[][] COMPUTER_HAND;
		#endregion
		#endregion
        /// <summary>
        /// Shared text layouts, filled in by MyInitializeComponents; they are static, so every
        /// MainForm instance uses the same objects.
        /// </summary>
        private static readonly StringFormat stringFormatCenterVH = new StringFormat();
        private static readonly StringFormat stringFormatLeft = new StringFormat();
        private static readonly StringFormat stringFormatLeftCenter = new StringFormat();
        private static readonly StringFormat stringFormatRight = new StringFormat();

		public static readonly Color textColor = Color.FromArgb(0x66, 0x4D, 0x00);//102,77,0
		public static readonly Color disabledColor = Color.FromArgb(0x55, 0x55, 0x55);//85,85,85
		public static readonly Color selectedTextColor = Color.White;

		/// <summary>
		/// Score boxes; drawGame centres the score in each one and picks its colour.
		/// </summary>
		private Rectangle HUMAN_SCORE_RECT;
		private Rectangle COMPUTER_SCORE_RECT;

		/// <summary>
		/// Built at the end of Initialize from the button corners and size.
		/// </summary>
		private Rectangle NEXT_TURN_BUTTON_RECT;
		private Rectangle STAND_BUTTON_RECT;

        /// <summary>
        /// Area of the table image used as the cantina background; both layouts set the same
        /// rectangle.
        /// </summary>
        private Rectangle CANTINA_RECT;

        /// <summary>
        /// Cantina button rectangles; both layouts use the same positions, and the size comes from
        /// BUTTON_W and BUTTON_H.
        /// </summary>
        private Rectangle VIEW_BUTTON_RECT;
        private Rectangle BUY_BUTTON_RECT;
        private Rectangle SELL_BUTTON_RECT;

        /// <summary>
        /// показывает как переключать нажитие курсора в кнопке
		/// и переключать кнопку видемой-невидемой
        /// </summary>
		class PlainButton {
            /// <summary>
            /// Text is a locale key, not display text; drawButtons looks it up in the profile
            /// locale on every paint.
            /// </summary>
            private readonly string text;
            private readonly Rectangle destRect;
            /// <summary>
            /// Both flags start false, so a new button is drawn disabled until enableButtons runs.
            /// </summary>
            private bool selected;
            private bool enabled;

            /// <summary>
            /// The setters, Flash and Click raise these events with no null check, so a handler
            /// must be attached before any of them is used; placeGameControls and
            /// placeCantinaControls attach both right after creating each button.
            /// </summary>
            public event EventHandler OnInvalidate;
            public event EventHandler OnClick;

            public PlainButton(Rectangle destRect, string text)
            {
                this.destRect = destRect;
                this.text = text;
            }

            public Rectangle DestRect
            {
                get { return destRect; }
            }
            
            public string Text
            {
                get { return text; }
            }
            
            public bool Selected
            {
                get { return selected; }
                // Each assignment raises OnInvalidate even if the value is unchanged, so every
                // assignment repaints the button.
                set
                {
                    selected = value;
                    OnInvalidate(this, EventArgs.Empty);
                }
            }
            
            public bool Enabled
            {
                get { return enabled; }
                set
                {
                    enabled = value;
                    OnInvalidate(this, EventArgs.Empty);
                }
            }

            /// <summary>
            /// Shows a pressed state for 50 ms on the calling thread. It sets the field directly
            /// instead of using Selected, and the finally block clears it and repaints even if the
            /// first repaint throws.
            /// </summary>
            public void  Flash()
            {
                try {
                    selected = true;
                    OnInvalidate(this, EventArgs.Empty);
                    Thread.Sleep(50);
                } finally {
                    selected = false;
                    OnInvalidate(this, EventArgs.Empty);
                }
            }

            /// <summary>
            /// Raises OnClick without checking Enabled, so callers must skip disabled buttons
            /// themselves, as OnMouseDownInGame does.
            /// </summary>
            public void Click()
            {
                OnClick(this, EventArgs.Empty);
            }
        }

        /// <summary>Хранит кнопки</summary>
        private readonly List<PlainButton> buttons = new List<PlainButton>();

        /// <summary>Поток с изображением стола</summary>
		private Stream tableStream;
		/// <summary>
		/// Decoded table image from which every sprite, button and background is cut; Initialize
		/// creates it from tableStream.
		/// </summary>
		private Bitmap tableBitmap;
		/// <summary>
		/// Part of the table image used as the game background: 240x268 in the small layout and
		/// 480x536 in the large one, both drawn at the top-left.
		/// </summary>
		private Rectangle tableSrcRect;
		
		/// <summary>Профиль пользователя</summary>
		private Profile profile;
		
		/// <summary>В момент игры</summary>
		private Game game;

        /// <summary>Помошь рисовать в буфере</summary>
        Bitmap bImg;
        /// <summary>
        /// Off-screen buffer and its Graphics. All drawing goes here, and OnPaint copies the bitmap
        /// to the screen in one call. Both exist only after Initialize has run.
        /// </summary>
        Graphics gImg;
        /// <summary>Шрифты необходимые для рисования надписей</summary>
        private Font gothicFont9ptBold;
        /// <summary>
        /// Whatever the field names say, MyInitializeComponents creates all four fonts as Tahoma.
        /// </summary>
        private Font gothicFont8pt;
        private Font gothicFont7pt;
        private Font gothicFont6pt;

        /// <summary>Прозрачность по пурпурному цвету</summary>
        private System.Drawing.Imaging.ImageAttributes margentaTransparent;

        /// <summary>В режиме кантина</summary>
        private bool inCantina;

        /// <summary>Для показа игроков в кантине</summary>
        private VListBox cantinaPlayersListBox;

        /// <summary>Конструктор главной формы</summary>
        public MainForm()
		{
			// The designer setup has to run first, because MyInitializeComponents and LoadProfile
			// use the menu items it creates.
			InitializeComponent();

			MyInitializeComponents();

            // Setting the property, not the field, builds the game-mode buttons through
            // placeGameControls.
            InCantina = false;

			// The profile supplies the locale and the sound and autoturn options; LocalizeForm
			// reads it, so the profile must load before that call.
			LoadProfile("profile");
            LocalizeForm(this);
		}

		#region Windows Form Designer generated code
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds one top-level menu with nested submenus. The English texts here are defaults that
		/// LocalizeForm replaces, and DPI autoscaling scales the 240x268 client size.
		/// </summary>
		private void InitializeComponent()
		{
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.miMenu = new System.Windows.Forms.MenuItem();
			this.miQuickGame = new System.Windows.Forms.MenuItem();
			this.miCustomGame = new System.Windows.Forms.MenuItem();
			this.miCantina = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.miLanguage = new System.Windows.Forms.MenuItem();
			this.miEnglish = new System.Windows.Forms.MenuItem();
			this.miEsperanto = new System.Windows.Forms.MenuItem();
			this.miRussian = new System.Windows.Forms.MenuItem();
			this.miOptions = new System.Windows.Forms.MenuItem();
			this.miSounds = new System.Windows.Forms.MenuItem();
			this.miAutoturnIfLessThan10 = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.miAbout = new System.Windows.Forms.MenuItem();
			this.miExit = new System.Windows.Forms.MenuItem();
			this.SuspendLayout();
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.Add(this.miMenu);
			// 
			// miMenu
			// 
			this.miMenu.MenuItems.Add(this.miQuickGame);
			this.miMenu.MenuItems.Add(this.miCustomGame);
			this.miMenu.MenuItems.Add(this.miCantina);
			this.miMenu.MenuItems.Add(this.menuItem3);
			this.miMenu.MenuItems.Add(this.miLanguage);
			this.miMenu.MenuItems.Add(this.miOptions);
			this.miMenu.MenuItems.Add(this.menuItem2);
			this.miMenu.MenuItems.Add(this.miAbout);
			this.miMenu.MenuItems.Add(this.miExit);
			this.miMenu.Text = "Menu";
			// 
			// miQuickGame
			// 
			this.miQuickGame.Text = "Quick Game";
			this.miQuickGame.Click += new System.EventHandler(this.miQuickGame_Click);
			// 
			// miCustomGame
			// 
			this.miCustomGame.Text = "Custom Game";
			this.miCustomGame.Click += new System.EventHandler(this.miCustomGame_Click);
			// 
			// miCantina
			// 
			this.miCantina.Text = "Cantina";
			this.miCantina.Click += new System.EventHandler(this.miCantina_Click);
			// 
			// menuItem3
			// 
			this.menuItem3.Text = "-";
			// 
			// miLanguage
			// 
			this.miLanguage.MenuItems.Add(this.miEnglish);
			this.miLanguage.MenuItems.Add(this.miEsperanto);
			this.miLanguage.MenuItems.Add(this.miRussian);
			this.miLanguage.Text = "Language";
			// 
			// miEnglish
			// 
			this.miEnglish.Text = "English";
			this.miEnglish.Click += new System.EventHandler(this.miLanguage_Click);
			// 
			// miEsperanto
			// 
			this.miEsperanto.Text = "Esperanto";
			this.miEsperanto.Click += new System.EventHandler(this.miLanguage_Click);
			// 
			// miRussian
			// 
			this.miRussian.Text = "Русский";
			this.miRussian.Click += new System.EventHandler(this.miLanguage_Click);
			// 
			// miOptions
			// 
			this.miOptions.MenuItems.Add(this.miSounds);
			this.miOptions.MenuItems.Add(this.miAutoturnIfLessThan10);
			this.miOptions.Text = "Options";
			// 
			// miSounds
			// 
			this.miSounds.Text = "Sounds";
			this.miSounds.Click += new System.EventHandler(this.miSounds_Click);
			// 
			// miAutoturnIfLessThan10
			// 
			this.miAutoturnIfLessThan10.Text = "Autoturn if <10";
			this.miAutoturnIfLessThan10.Click += new System.EventHandler(this.miAutoturnIfLessThan10_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Text = "-";
			// 
			// miAbout
			// 
			this.miAbout.Text = "About";
			this.miAbout.Click += new System.EventHandler(this.miAbout_Click);
			// 
			// miExit
			// 
			this.miExit.Text = "Exit";
			this.miExit.Click += new System.EventHandler(this.miExit_Click);
			// 
			// MainForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Menu = this.mainMenu;
			this.Name = "MainForm";
			this.Text = "Pocket Pazaak";
			this.ResumeLayout(false);
		}
		#endregion
        
        /// <summary>Инитиализация членов класса</summary>
        private void MyInitializeComponents()
        {
            //работа с прозрачными битмапами
            margentaTransparent = new System.Drawing.Imaging.ImageAttributes();
            // Colour-keying magenta makes magenta pixels transparent wherever this ImageAttributes
            // is passed to DrawImage, so sprites can be laid over the table.
            margentaTransparent.SetColorKey(Color.Magenta, Color.Magenta);

			// Параметры рисование текста в отображаеммой прямоугольнике
            stringFormatCenterVH.Alignment = StringAlignment.Center;
            // Centred both ways; used for button captions and scores.
            stringFormatCenterVH.LineAlignment = StringAlignment.Center;

            // Near and Far mean left and right for left-to-right text, so with stringFormatRight
            // the drawing point is the right edge of the text.
            stringFormatLeft.Alignment = StringAlignment.Near;

            stringFormatLeftCenter.Alignment = StringAlignment.Near;
            stringFormatLeftCenter.LineAlignment = StringAlignment.Center;

            stringFormatRight.Alignment = StringAlignment.Far;

            gothicFont9ptBold = new Font("Tahoma", 9, FontStyle.Bold);
            gothicFont8pt = new Font("Tahoma", 8, FontStyle.Regular);
            gothicFont7pt = new Font("Tahoma", 7, FontStyle.Regular);
            gothicFont6pt = new Font("Tahoma", 6, FontStyle.Regular);

            // The list box is a child control at fixed coordinates over the cantina background. It
            // stays hidden until cantina mode shows it, and cantinaPlayersListBox_DrawItem paints
            // its rows.
            cantinaPlayersListBox = new VListBox(50, 13);
            cantinaPlayersListBox.Location = new Point(17, 100);
            cantinaPlayersListBox.Size = new Size(206, 151);
            cantinaPlayersListBox.Count = 3;
            cantinaPlayersListBox.DrawItem += new VListBox.DrawItemDelegate(cantinaPlayersListBox_DrawItem);
            cantinaPlayersListBox.MouseDownItem += new EventHandler<OwnerDrawnListBox.ItemMouseEventArgs>(cantinaPlayersListBox_MouseDownItem);
            cantinaPlayersListBox.SelectedIndexChanged += new EventHandler(cantinaPlayersListBox_SelectedIndexChanged);
            this.cantinaPlayersListBox.Visible = false;
            this.cantinaPlayersListBox.BackColor = Color.Black;
            this.Controls.Add(cantinaPlayersListBox);
            // Takes the Cantina entry out of its parent menu, so cantina mode cannot be entered
            // from the menu while this line stays.
            this.miCantina.Parent.MenuItems.Remove(this.miCantina);
        }

#region Initialize
        /// <summary> Инициализация членов класса </summary>        
        private bool initialized;
        /// <summary>
        /// Chooses the layout on the first paint. Exactly 192 dpi gets the double-size sprite sheet
        /// and a 480x640 buffer; any other value gets the 240x320 set. It also opens the embedded
        /// table image and creates the back buffer, so nothing may draw before it runs, which
        /// OnPaint ensures with the initialized flag.
        /// </summary>
        private void Initialize()
        {
            // Если экран с высоким разрешением (192 dpi)
            if (CurrentAutoScaleDimensions.Height == 192)
            {
                // Most coordinates in this branch are exactly twice the small-layout values,
                // matching the double-size image.
                CARDS_X0 = 2;
                CARDS_Y0 = 538;
                CARD_W = 58;
                CARD_H = 68;

                CONTROL_BOTH_X0 = 586;
                CONTROL_BOTH_Y0 = 540;
                CONTROL_SIGN_X0 = 586;
                CONTROL_SIGN_Y0 = 564;
                CONTROL_W = CARD_W;
                CONTROL_H = 20;

                HUMAN_TABLE_X0 = 22;
                HUMAN_TABLE_Y0 = 56;

                COMPUTER_TABLE_X0 = 272;
                COMPUTER_TABLE_Y0 = 56;

                // A small gap is added so neighbouring table cards do not touch.
                TABLE_CARD_W = CARD_W + 8;
                TABLE_CARD_H = CARD_H + 10;

                CARD_CONTROL_DY = CARD_H + 8;
                CARD_CONTROL_W = CARD_W / 2;
                CARD_CONTROL_H = 20;

                INDICATOR_ENABLED_X0 = 584;
                INDICATOR_ENABLED_Y0 = 588;
                INDICATOR_DISABLED_X0 = 602;
                INDICATOR_DISABLED_Y0 = 588;
                INDICATOR_W = 18;
                INDICATOR_H = 24;

                HUMAN_SET_WINS_X0 = 0;
                HUMAN_SET_WINS_Y0 = 14;
                HUMAN_TURN_INDICATOR_X0 = 164;
                HUMAN_TURN_INDICATOR_Y0 = HUMAN_SET_WINS_Y0 + 2;

                COMPUTER_SET_WINS_X0 = 420;
                COMPUTER_SET_WINS_Y0 = HUMAN_SET_WINS_Y0;
                COMPUTER_TURN_INDICATOR_X0 = 300;
                COMPUTER_TURN_INDICATOR_Y0 = HUMAN_TURN_INDICATOR_Y0;

                UPDOWN_X0 = 690;
                UPDOWN_Y0 = 638;
                UPDOWN_W = 134;
                UPDOWN_H = 46;

                BUTTON_NEXT_TURN_X0 = 256;
                BUTTON_NEXT_TURN_Y0 = 470;
                BUTTON_STAND_X0 = 360;
                BUTTON_STAND_Y0 = 470;

                BUTTON_NORMAL_X0 = 690;
                BUTTON_NORMAL_Y0 = 542;
                BUTTON_DISABLED_X0 = 690;
                BUTTON_DISABLED_Y0 = 590;
                BUTTON_SELECTED_X0 = 794;
                BUTTON_SELECTED_Y0 = 542;

                BUTTON_W = 100;
                BUTTON_H = 46;

                PLAYER_NAME_X0 = 64;
                PLAYER_NAME_Y0 = 14;

                OPPONENT_NAME_X0 = 416;
                OPPONENT_NAME_Y0 = 14;

                PORTRAITS_X0 = 584;
                PORTRAITS_Y0 = 640;
                PORTRAIT_W = 72;
                PORTRAIT_H = 92;

                // Four hand slots: three in a row and a fourth under the first. A player's hand
                // may have no more entries than this array, because the draw and hit-test loops
                // index it by slot.
                HUMAN_HAND = new int[][] {
                    new int[] {  28, 310},
                    new int[] {  98, 310},
                    new int[] { 166, 310},
                    new int[] {  28, 416}
                };
                // The computer's fourth slot sits under its second card, not its first.
                COMPUTER_HAND = new int[][] {
                    new int[] {262, 310},
                    new int[] {330, 310},
                    new int[] {398, 310},
                    new int[] {330, 386}
                };
                HUMAN_SCORE_RECT = new Rectangle(198, 18, 40, 24);
                COMPUTER_SCORE_RECT = new Rectangle(246, 18, 40, 24);
                CANTINA_RECT = new Rectangle(480, 0, 240, 268);
                VIEW_BUTTON_RECT = new Rectangle(66, 60, BUTTON_W, BUTTON_H);
                BUY_BUTTON_RECT = new Rectangle(118, 60, BUTTON_W, BUTTON_H);
                SELL_BUTTON_RECT = new Rectangle(170, 60, BUTTON_W, BUTTON_H);
                tableSrcRect = new Rectangle(0, 0, 480, 536);
                // Read from the assembly's embedded resources; the stream stays in a field for the
                // life of the form.
                tableStream =
                    Assembly.GetExecutingAssembly().GetManifestResourceStream("PocketPazaak.images.table480x640nfs.png");
                tableBitmap = new Bitmap(tableStream);

                // Buffer size for the large layout; every frame is drawn here before it reaches
                // the screen.
                bImg = new Bitmap(480, 640);
                gImg = Graphics.FromImage(bImg);
            }
            else
            {
                CARDS_X0 = 1;
                CARDS_Y0 = 269;
                CARD_W = 29;
                CARD_H = 34;

                CONTROL_BOTH_X0 = 293;
                CONTROL_BOTH_Y0 = 270;
                CONTROL_SIGN_X0 = 293;
                CONTROL_SIGN_Y0 = 282;
                CONTROL_W = CARD_W;
                CONTROL_H = 10;

                HUMAN_TABLE_X0 = 11;
                HUMAN_TABLE_Y0 = 28;

                COMPUTER_TABLE_X0 = 136;
                COMPUTER_TABLE_Y0 = 28;

                TABLE_CARD_W = CARD_W + 4;
                TABLE_CARD_H = CARD_H + 5;

                CARD_CONTROL_DY = CARD_H + 4;
                CARD_CONTROL_W = CARD_W / 2;
                CARD_CONTROL_H = 10;

                INDICATOR_ENABLED_X0 = 292;
                INDICATOR_ENABLED_Y0 = 294;
                INDICATOR_DISABLED_X0 = 301;
                INDICATOR_DISABLED_Y0 = 294;
                INDICATOR_W = 9;
                INDICATOR_H = 12;

                HUMAN_SET_WINS_X0 = 0;
                HUMAN_SET_WINS_Y0 = 7;
                HUMAN_TURN_INDICATOR_X0 = 82;
                HUMAN_TURN_INDICATOR_Y0 = HUMAN_SET_WINS_Y0 + 1;

                COMPUTER_SET_WINS_X0 = 210;
                COMPUTER_SET_WINS_Y0 = HUMAN_SET_WINS_Y0;
                COMPUTER_TURN_INDICATOR_X0 = 150;
                COMPUTER_TURN_INDICATOR_Y0 = HUMAN_TURN_INDICATOR_Y0;

                UPDOWN_X0 = 345;
                UPDOWN_Y0 = 319;
                UPDOWN_W = 67;
                UPDOWN_H = 23;

                BUTTON_NEXT_TURN_X0 = 128;
                BUTTON_NEXT_TURN_Y0 = 235;
                BUTTON_STAND_X0 = 180;
                BUTTON_STAND_Y0 = 235;

                BUTTON_NORMAL_X0 = 345;
                BUTTON_NORMAL_Y0 = 271;
                BUTTON_DISABLED_X0 = 345;
                BUTTON_DISABLED_Y0 = 295;
                BUTTON_SELECTED_X0 = 397;
                BUTTON_SELECTED_Y0 = 271;

                BUTTON_W = 50;
                BUTTON_H = 23;

                PLAYER_NAME_X0 = 32;
                PLAYER_NAME_Y0 = 7;

                OPPONENT_NAME_X0 = 208;
                OPPONENT_NAME_Y0 = 7;

                PORTRAITS_X0 = 292;
                PORTRAITS_Y0 = 320;
                PORTRAIT_W = 36;
                PORTRAIT_H = 46;

			HUMAN_HAND = new int[][] {
				new int[] {  14, 155},
				new int[] {  49, 155},
				new int[] {  83, 155},
				new int[] {  14, 208}
			};

			COMPUTER_HAND = new int[][] {
				new int[] { 131, 155},
				new int[] { 165, 155},
				new int[] { 199, 155},
				new int[] { 165, 193}
			};
			
			HUMAN_SCORE_RECT = new Rectangle( 99, 9, 20, 12);
			COMPUTER_SCORE_RECT = new Rectangle(123, 9, 20, 12);
			
			CANTINA_RECT = new Rectangle(480, 0, 240, 268);
			VIEW_BUTTON_RECT = new Rectangle(66, 60, BUTTON_W, BUTTON_H);
            BUY_BUTTON_RECT = new Rectangle(118, 60, BUTTON_W, BUTTON_H);
            SELL_BUTTON_RECT = new Rectangle(170, 60, BUTTON_W, BUTTON_H);

			// The whole small background is 240x268, which is the form's client size before
			// scaling.
			tableSrcRect = new Rectangle(0, 0, 240, 268);
			
			tableStream =
				Assembly.GetExecutingAssembly().GetManifestResourceStream("PocketPazaak.images.table240x320nfs.png");
			tableBitmap  = new Bitmap(tableStream);

			bImg = new Bitmap(240, 320);
			gImg = Graphics.FromImage(bImg);
            }
            // Built after the if/else, so both layouts create these rectangles the same way from
            // corners and size.
            NEXT_TURN_BUTTON_RECT = new Rectangle(BUTTON_NEXT_TURN_X0, BUTTON_NEXT_TURN_Y0, BUTTON_W, BUTTON_H);
            STAND_BUTTON_RECT = new Rectangle(BUTTON_STAND_X0, BUTTON_STAND_Y0, BUTTON_W, BUTTON_H);

			// Set last, so if anything above throws, the flag stays false and the next paint tries
			// again.
			initialized = true;
		}
#endregion

#region кантина
        /// <summary>
        /// Switching mode rebuilds the button list from scratch and shows or hides the cantina list
        /// box. It does not repaint, so callers invalidate afterwards.
        /// </summary>
        private bool InCantina
		{
			get { return inCantina; }
			set
            {
                inCantina = value;
                if (inCantina)
                {
                    placeCantinaControls();
                }
                else
                {
                    placeGameControls();
                }
            }
		}
		
		/// <summary>
		/// Кнопка завершения ходя
		/// </summary>
        private void placeGameControls()
        {
            // Clearing the list drops the old buttons and their handlers, so only the current
            // mode's buttons are painted and hit-tested.
            buttons.Clear();

            PlainButton nextTurnButton = new PlainButton(NEXT_TURN_BUTTON_RECT, "ENDTURN");
            nextTurnButton.OnInvalidate += new EventHandler(OnButtonInvalidate);
            nextTurnButton.OnClick += new EventHandler(nextTurnButton_OnClick);
            buttons.Add(nextTurnButton);

            PlainButton passButton = new PlainButton(STAND_BUTTON_RECT, "STAND");
            passButton.OnInvalidate += new EventHandler(OnButtonInvalidate);
            passButton.OnClick += new EventHandler(standButton_OnClick);
            buttons.Add(passButton);

            this.cantinaPlayersListBox.Visible = false;
        }

        /// <summary>
        /// Реакция на нажатие кнопки "Тяни" (End Turn)
        /// </summary>        
        private void nextTurnButton_OnClick(object sender, EventArgs e)
        {
            // The buttons are disabled before the turn passes, so taps during the computer's turn
            // hit no enabled button; game_OnHumanTurn enables them again.
            disableButtons();
            game.NextTurn();
        }

        /// <summary>
        /// Реакция на нажатие кнопки "пас" или "Остаюсь" (Stand)
        /// </summary>        
        private void standButton_OnClick(object sender, EventArgs e)
        {
            // The human is marked as standing before the turn passes, so the next turn already
            // sees the stand.
            disableButtons();
            game.Human.Stand();
            game.NextTurn();
        }

        /// <summary>
        /// Расположени и режим работы кнопок в кантине
        /// </summary>
        private void placeCantinaControls()
        {
            this.buttons.Clear();

            PlainButton viewButton = new PlainButton(VIEW_BUTTON_RECT, "SELECT");
            viewButton.OnInvalidate += new EventHandler(OnButtonInvalidate);
            viewButton.OnClick += new EventHandler(viewButton_OnClick);
            this.buttons.Add(viewButton);
            
            PlainButton buyButton = new PlainButton(BUY_BUTTON_RECT, "BUYCARDS");
            buyButton.OnInvalidate += new EventHandler(OnButtonInvalidate);
            buyButton.OnClick += new EventHandler(buyButton_OnClick);
            this.buttons.Add(buyButton);

            PlainButton sellButton = new PlainButton(SELL_BUTTON_RECT, "SELLCARDS");
            sellButton.OnInvalidate += new EventHandler(OnButtonInvalidate);
            sellButton.OnClick += new EventHandler(sellButton_OnClick);
            this.buttons.Add(sellButton);

            this.cantinaPlayersListBox.Visible = true;
        }

        private void viewButton_OnClick(object sender, EventArgs e)
        {

        }

        private void buyButton_OnClick(object sender, EventArgs e)
        {

        }

        private void sellButton_OnClick(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Реакция на необходимость перерисовки элемента управления
        /// </summary>        
        private void OnButtonInvalidate(object sender, EventArgs e)
        {
            // Repaints only the button's rectangle, and Update paints it at once, so Flash's
            // pressed state is on screen during its 50 ms sleep.
            PlainButton button = sender as PlainButton;
            if (button != null) {
                this.Invalidate(button.DestRect);
                this.Update();
            }
        }      

        /// <summary>
        /// Загрузка пользовательского профиля
        /// меню - значения по умаолчанию
        /// </summary>
		private void LoadProfile(string profileName)
		{
			// Loads the profile by name and checks the matching language item; a locale other than
			// en, eo or ru leaves all three unchecked.
			profile = Profile.Load(profileName);

			string lang = profile.Locale.Name;
			if ("en".Equals(lang)) {
				this.miEnglish.Checked = true;
			} else if ("eo".Equals(lang)) {
				this.miEsperanto.Checked = true;				
			} else if ("ru".Equals(lang)) {
				this.miRussian.Checked = true;				
			} 
			
			this.miSounds.Checked = profile.IsSoundEnabled;
			this.miAutoturnIfLessThan10.Checked = profile.IsAutoturnIfLessThan10;
		}

        /// <summary>
        /// Смена языка
        /// </summary>
        public void LocalizeForm(Form form)
		{
			Locale locale = profile.Locale;

            // Получить текст для title
			string text = locale[form.Name];
			if (text != null) {
				form.Text = text;
			}

			// Reflection reads the non-public instance fields of the form's runtime type, so only
			// menu items and controls kept in such fields are translated.
			foreach (FieldInfo f in form.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance)) {
				if (typeof(MenuItem).IsAssignableFrom(f.FieldType)) {
					text = locale[f.Name];
					if (text != null) {
						MenuItem m = (MenuItem)f.GetValue(form);
						m.Text = text;
					}
				} else {
					Control c = f.GetValue(form) as Control;
					if (c != null && c.Tag != null) {
						text = locale[c.Tag.ToString()];
						if (text != null) {
							if (c is ComboBox) {
								ComboBox comboBox = (ComboBox)c;
								// For a ComboBox the text is a semicolon-separated list, so
								// "Easy;Hard" gives two items. The old selection index is
								// restored, so the same position stays selected after the language
								// changes.
								String[] items = text.Split(';');
								int selectedIndex = comboBox.SelectedIndex;
								comboBox.BeginUpdate();
								comboBox.Items.Clear();
								foreach(String item in items) {
									comboBox.Items.Add(item);                                    
								}
								comboBox.SelectedIndex = selectedIndex;
								comboBox.EndUpdate();

							} else {
								c.Text = text;
							}
						}
					}
				}
			}

			// Forces an immediate full repaint, so captions drawn on the canvas, which look up the
			// locale on every paint, change as well.
			form.Invalidate();
			form.Update();
		}
        
        /// <summary>Отрисовка на экран</summary>
        protected override void OnPaint(PaintEventArgs e)
		{
			// Initialize runs once, on the first paint; until then there is no buffer and no
			// sprite image.
			if (!initialized) {
                Initialize();
			}

			if (inCantina) {
				drawCantina(gImg);
			} else {
				drawGame(gImg);
			}
            // The whole frame is drawn into the buffer and then copied once, so the screen never
            // shows a half-drawn frame.
            e.Graphics.DrawImage(bImg, 0, 0);
		}

        private void drawCantina(Graphics g)
        {
            // The background is the CANTINA_RECT part of the table image, drawn at the top-left of
            // the buffer.
            drawTable(g, CANTINA_RECT);
            drawButtons(g);
            using (Brush textBrush = new SolidBrush(textColor)) {
                g.DrawString(profile.Locale["SIDEDECK"], gothicFont8pt, textBrush, 18, 65);
            }
        }

        private void cantinaPlayersListBox_DrawItem(VListBox.DrawItemArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle rect = e.Bounds;
            // Shrinking by 3 and 2 pixels keeps the outline inside the item and leaves a gap
            // between rows; the outline is white for the selected row.
            rect.Width -= 3;
            rect.Height -= 2;
            using (Pen pen = new Pen(e.Selected ? Color.White : textColor)) {
                g.DrawRectangle(pen, rect);
            }
            PazaakPlayer player = getPlayer(e.Index);
            int portraitsIndex = player.PortraitId;
            // PortraitId is split into the row and column of a grid ten wide. Id 23 gives row 2
            // and column 3, which in the small layout is cut from (292+3*36, 320+2*46) = (400,
            // 412).
            int row = portraitsIndex / 10;
            int col = portraitsIndex - row * 10;
            g.DrawImage(tableBitmap, rect.Left + 2, rect.Top + 2, new Rectangle(PORTRAITS_X0 + col * PORTRAIT_W, PORTRAITS_Y0 + row * PORTRAIT_H, PORTRAIT_W, PORTRAIT_H), GraphicsUnit.Pixel);
            using (Font font = new Font("Tahoma", 8, FontStyle.Bold)) {
                using (Brush textBrush = new SolidBrush(textColor)) {
                    g.DrawString(player.Name, font, textBrush, rect.Left + PORTRAIT_W + 7, rect.Top + 3, stringFormatLeft);
                }
            }

            if (e.Selected) {
                // The wager box sits right of the portrait and lines up with its bottom edge; in
                // the small layout it starts 43 pixels right and 21 pixels down from the item's
                // top-left.
                Rectangle upDownRect = new Rectangle(rect.Left + PORTRAIT_W + 7, rect.Top + PORTRAIT_H - UPDOWN_H - 2, UPDOWN_W, UPDOWN_H);
                g.DrawImage(tableBitmap, upDownRect, UPDOWN_X0, UPDOWN_Y0, UPDOWN_W, UPDOWN_H, GraphicsUnit.Pixel, margentaTransparent);
                using (Brush textBrush = new SolidBrush(Color.White)) {
                    // The text area moves 4 pixels right and gets 20 pixels narrower, so the
                    // number stays clear of the up/down area on the right.
                    upDownRect.Offset(4, 0);
                    upDownRect.Width -= 20;
                    g.DrawString(player.CurrentWager.ToString(), gothicFont8pt, textBrush, upDownRect, stringFormatLeftCenter);
                }
            }
        }

        private void cantinaPlayersListBox_MouseDownItem(object sender, OwnerDrawnListBox.ItemMouseEventArgs e)
        {
            // Only a press on the item that is already selected changes its wager; a press on any
            // other item changes nothing here.
            int index = e.SelectedIndex;
            if (this.cantinaPlayersListBox.SelectedIndex == e.SelectedIndex) {
                PazaakPlayer player = this.getPlayer(index);
                // Built like the drawn wager box but without the item's offset, so it matches only
                // if e.E holds coordinates relative to the item. The second test keeps the
                // rightmost 20 pixels: X from 91 to 109 in the small layout.
                Rectangle upDownRect = new Rectangle(PORTRAIT_W + 7, PORTRAIT_H - UPDOWN_H - 2, UPDOWN_W, UPDOWN_H);
                if (upDownRect.Contains(e.E.X, e.E.Y) && e.E.X > upDownRect.Left + UPDOWN_W - 20) {
                    // The step grows with e.Speed: above 3 gives 1000, above 2 gives 500, above 1
                    // gives 100, and anything else gives WAGER_STEP.
                    int delta = WAGER_STEP;
                    if (e.Speed > 3) {
                        delta = 1000;
                    } else if (e.Speed > 2) {
                        delta = 500;
                    } else if (e.Speed > 1) {
                        delta = 100;
                    }
                    // The upper half raises the wager and the lower half lowers it. In the small
                    // layout the box covers Y 21 to 43 and the split is 46 - 23/2 - 2 = 33 with
                    // integer division, so Y 21 to 32 adds and Y 33 to 43 subtracts.
                    if (e.E.Y < PORTRAIT_H - UPDOWN_H/2 - 2) {
                        player.CurrentWager += delta;
                    } else {
                        player.CurrentWager -= delta;
                    }
                }
            }
        }

        private void cantinaPlayersListBox_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>Список фейковых игроков из файла профиля</summary>
        private PazaakPlayer getPlayer(int p)
        {
            return profile.CantinaPlayers[0];
        }

        ///<summary>Отрисовка игровых объектов</summary>
        private void drawGame(Graphics g)
        {
		    drawTable(g, tableSrcRect);
			
			// game is null before the first match and after game_OnGameEnd; then only the table
			// and buttons are drawn.
			if (game != null) {
				drawGame(g, game);
			}
			drawButtons(g);
		}

        /// <summary>Отрисовка кнопок</summary>
        private void drawButtons(Graphics g)
        {
            foreach (PlainButton button in buttons)
            {
                // The button text is a locale key looked up on every paint; Enabled is inverted
                // because drawButton takes a disabled flag.
                drawButton(g, button.DestRect, profile.Locale[button.Text], button.Selected, !button.Enabled);
            }
        }

        ///<summary>пустая функция отрисовка фона</summary>
        protected override void OnPaintBackground(PaintEventArgs e)
		{
		}

        /// <summary>Отображение стола с картами</summary>        
		public void drawTable(Graphics g, Rectangle tableSrcRect)
		{
			// Copies the source rectangle at its own size to the top-left of the target.
			g.DrawImage(tableBitmap, 0, 0, tableSrcRect, GraphicsUnit.Pixel);
		}

        /// <summary>Отображения кнопок</summary>        
        private void drawButton(Graphics g, Rectangle destRect, string text, bool selected, bool disabled)
        {
            // Sprite choice checks disabled first, then selected, then normal; the text colour
            // follows the same order.
            g.DrawImage(tableBitmap, destRect, disabled ? BUTTON_DISABLED_X0 : selected ? BUTTON_SELECTED_X0 : BUTTON_NORMAL_X0, disabled ? BUTTON_DISABLED_Y0 : selected ? BUTTON_SELECTED_Y0 : BUTTON_NORMAL_Y0, BUTTON_W, BUTTON_H, GraphicsUnit.Pixel, margentaTransparent);
			using (Brush textBrush = new SolidBrush(disabled ? disabledColor : selected ? selectedTextColor : textColor)) {
				g.DrawString(text, gothicFont6pt, textBrush, destRect, stringFormatCenterVH);
			}
		}

        ///<summary>Отображение игровых объектов</summary>
        private void drawGame(Graphics g, Game game)
        {
            Player human = game.Human;
            Player computer = game.Computer;

            drawHumanHand(g, human.Hand);
            drawComputerHand(g, computer.Hand);

            drawTableCards(g, HUMAN_TABLE_X0, HUMAN_TABLE_Y0, human.Table);
            drawTableCards(g, COMPUTER_TABLE_X0, COMPUTER_TABLE_Y0, computer.Table);

            using (Brush scoreBrush = new SolidBrush(Color.White))
            using (Brush bustBrush = new SolidBrush(Color.Red))
            using (Brush standBrush = new SolidBrush(Color.Lime))
            {
                // A score over 20 is red; otherwise it is lime for a standing player and white for
                // anyone else. These calls draw through gImg instead of g, and OnPaint passes
                // gImg, so both name the same surface.
                gImg.DrawString(human.Score.ToString(), gothicFont8pt, human.Score > 20 ? bustBrush : human.IsStand ? standBrush : scoreBrush, HUMAN_SCORE_RECT, stringFormatCenterVH);
                gImg.DrawString(computer.Score.ToString(), gothicFont8pt, computer.Score > 20 ? bustBrush : computer.IsStand ? standBrush : scoreBrush, COMPUTER_SCORE_RECT, stringFormatCenterVH);
            }

            drawSetWins(g, HUMAN_SET_WINS_X0, HUMAN_SET_WINS_Y0, human.SetWins);
            drawSetWins(g, COMPUTER_SET_WINS_X0, COMPUTER_SET_WINS_Y0, computer.SetWins);

            // Names are drawn only when an opponent name is set; both new-game menu handlers set
            // one.
            if (game.OpponentName != null)
            {
                using (Brush opponentNameBrush = new SolidBrush(Color.White))
                {
                    g.DrawString(game.OpponentName, gothicFont7pt, opponentNameBrush, OPPONENT_NAME_X0, OPPONENT_NAME_Y0, stringFormatRight);

                    g.DrawString(profile.Locale["PLAYER"], gothicFont7pt, opponentNameBrush, PLAYER_NAME_X0, PLAYER_NAME_Y0, stringFormatLeft);
                }
            }
            
            // Если игра идёт, рисуем индикатор хода
            if (game.IsInProgress)
            {
                using (Brush whoseTurnIndicatorBrush = new SolidBrush(Color.Red))
                {
                    // The position follows whose turn it is; width and height both use
                    // INDICATOR_W, so the shape is a circle.
                    g.FillEllipse(whoseTurnIndicatorBrush, game.IsHumanTurn ? HUMAN_TURN_INDICATOR_X0 : COMPUTER_TURN_INDICATOR_X0, game.IsHumanTurn ? HUMAN_TURN_INDICATOR_Y0 : COMPUTER_TURN_INDICATOR_Y0, INDICATOR_W, INDICATOR_W);
                }
            }
        }

		/// <summary>
		/// Always draws three indicators, lit for the wins and unlit for the rest. With wins = 1 in
		/// the small layout they land at x0, x0+10 and x0+20; with 3 or more wins none are unlit.
		/// </summary>
		private void drawSetWins(Graphics g, int x0, int y0, int wins) {
			for (int i = 0; i < wins; i++) {
				g.DrawImage(tableBitmap, x0 + (INDICATOR_W+1)*i, y0, new Rectangle(INDICATOR_ENABLED_X0, INDICATOR_ENABLED_Y0, INDICATOR_W, INDICATOR_H), GraphicsUnit.Pixel);
			}

			for (int i = wins; i < 3; i++) {
				g.DrawImage(tableBitmap, x0 + (INDICATOR_W+1)*i, y0, new Rectangle(INDICATOR_DISABLED_X0, INDICATOR_DISABLED_Y0,INDICATOR_W, INDICATOR_H), GraphicsUnit.Pixel);
			}
		}
		
        /// <summary>Отображение руки игрока на экран</summary>        
		private void drawHumanHand(Graphics g, PlayerCard[] hand) {
			// Empty slots are null and skipped; slot i is drawn at HUMAN_HAND[i].
			for (int i = 0; i < hand.Length; i++) {
				if (hand[i] != null) {
					drawHumanHandCard(g, hand[i], HUMAN_HAND[i][0], HUMAN_HAND[i][1]);
				}
			}
		}
		
        /// <summary>Отображение руки компьютера на экран</summary>        
        private void drawComputerHand(Graphics g, PlayerCard[] hand)
        {
			for (int i = 0; i < hand.Length; i++) {
				if (hand[i] != null) {
					drawComputerHandCard(g, hand[i], COMPUTER_HAND[i][0], COMPUTER_HAND[i][1]);
				}
			}
		}

        /// <summary>Отображение карт на столе</summary>        
        private void drawTableCards(Graphics g, int x0, int y0, Card[] cards)
        {
			// Played cards fill rows of three: card 4 is row 1, column 1, drawn in the small
			// layout at (x0+33, y0+39). Each card's sprite comes from its Col and Row.
			for (int i = 0; i < cards.Length; i++) {
				Card c = cards[i];
				int r = i / 3;
				int col = i - r*3;
				g.DrawImage(tableBitmap, new Rectangle(x0+col*TABLE_CARD_W, y0+r*TABLE_CARD_H, CARD_W, CARD_H), CARDS_X0 + CARD_W*c.Col, CARDS_Y0 + CARD_H*c.Row, CARD_W, CARD_H, GraphicsUnit.Pixel, margentaTransparent);  
			}
		}

        /// <summary>Специальная карта</summary>        
        public void drawPlayerCard(Graphics g, PlayerCard card, int x, int y) 
        {
			// Uses the card's TCol/TRow sprite, the same one drawHumanHandCard picks for special
			// cards.
			g.DrawImage(tableBitmap, new Rectangle(x, y, CARD_W, CARD_H), CARDS_X0 + CARD_W*card.TCol, CARDS_Y0 + CARD_H*card.TRow, CARD_W, CARD_H, GraphicsUnit.Pixel, margentaTransparent);  
		}
		
        /// <summary>Отображение карты игрока на экран</summary>        
		public void drawHumanHandCard(Graphics g, PlayerCard card, int x, int y) {
			int col = card.Col;
			int row = card.Row;
            // Special cards are drawn from TCol/TRow instead of Col/Row.
            if (card is SpecialCard)
            {
				col = card.TCol;
				row = card.TRow;
            }
			g.DrawImage(tableBitmap, new Rectangle(x, y, CARD_W, CARD_H), CARDS_X0 + CARD_W*col, CARDS_Y0 + CARD_H*row, CARD_W, CARD_H, GraphicsUnit.Pixel, margentaTransparent);
			// The strip under the card shows which changes are possible: both-way for cards that
			// implement both interfaces, sign-only otherwise. A card that implements only
			// IValueChangable gets no strip.
			if (card is ISignChangable) {
				if (card is IValueChangable) {
					g.DrawImage(tableBitmap, x, y + CARD_CONTROL_DY, new Rectangle(CONTROL_BOTH_X0, CONTROL_BOTH_Y0, CONTROL_W, CONTROL_H), GraphicsUnit.Pixel);
				} else {
					g.DrawImage(tableBitmap, x, y + CARD_CONTROL_DY, new Rectangle(CONTROL_SIGN_X0, CONTROL_SIGN_Y0, CONTROL_W, CONTROL_H), GraphicsUnit.Pixel);
				}
			}
		}

        /// <summary>Отображение карты комьютера</summary>        
        public void drawComputerHandCard(Graphics g, PlayerCard c, int x, int y)
        {
			// Every computer card is drawn with the same sprite, at column 10 and row 6,
			// whatever the card. The computer's card values are therefore not shown.
			g.DrawImage(tableBitmap, new Rectangle(x, y, CARD_W, CARD_H), CARDS_X0 + CARD_W*10, CARDS_Y0 + CARD_H*6, CARD_W, CARD_H, GraphicsUnit.Pixel, margentaTransparent);
		}
		
        /// <summary>Возможность выхода из игры</summary>
        private void miExit_Click(object sender, System.EventArgs e)
		{
			Application.Exit();
		}

		private void miQuickGame_Click(object sender, System.EventArgs e)
		{
			// The dialog gets the profile's quick-game side deck; saving and starting a game
			// happen only when it returns OK.
			using (SidedeckSelectDialog dialog = new SidedeckSelectDialog(this, profile.QuickGameSidedeck)) {
				dialog.SelectMenuName = profile.Locale["START"];
				if (DialogResult.OK == dialog.ShowDialog()) {
					InCantina = false;
					profile.Save();

					// Listeners are attached after the game is created and before Start, so its
					// start and first-turn events reach this form.
					game = Game.CreateNewQuickGame(profile.QuickGameSidedeck, Card.MAXLEVEL);
					game.OpponentName = "G0-T0";

					attachGameListeners();
					game.Start();
				}
			}
		}
		
		/// <summary>
		/// The handlers repaint synchronously and pace play with sounds or sleeps. Each call
		/// follows the creation of a new Game, so no object gets the handlers twice.
		/// </summary>
		private void attachGameListeners() {
			if (game != null) {
				game.OnGameStart += new Game.GameEventDelegate(game_OnStart);
				game.OnTurnStart += new Game.PlayerEventDelegate(Game_OnTurnStart);
				game.OnHumanTurn += new Game.TurnEventDelegate(game_OnHumanTurn);
				game.OnDrawCard += new Game.CardEventDelegate(game_OnDrawCard);
				game.OnComputerTurn += new Game.TurnEventDelegate(game_OnComputerTurn);
				game.OnSetEnd += new Game.PlayerEventDelegate(game_OnSetEnd);
				game.OnGameEnd += new Game.PlayerEventDelegate(game_OnGameEnd);
			}
		}

		/// <summary>
		/// With sound off it still sleeps for the same time, so the pace of play does not depend on
		/// the sound setting.
		/// </summary>
		private void PlaySound(String name, int sleep) {
			if (profile.IsSoundEnabled) {
				Sound.PlaySound(name, sleep);
			} else {
                Thread.Sleep(sleep);
			}
		}

		private void Game_OnTurnStart(Player player) {
            // DoEvents handles pending messages first, so queued input and paint requests run
            // between turns.
            Application.DoEvents();
			this.Invalidate();			
			this.Update();
			PlaySound("turn", 250);
		}

		private void game_OnDrawCard(Player player, DrawCard card) {
			this.Invalidate();
			this.Update();
			// The sound depends on whose turn it is: a score above 20 after the draw plays bust,
			// any other draw plays draw, each with 300 passed as the sleep value.
			if (game.IsHumanTurn) {
				if (game.Human.Score > 20) {
					PlaySound("bust", 300);
				} else {
					PlaySound("draw", 300);
				}
			} else {
                if (game.Computer.Score > 20)
                {
					PlaySound("bust", 300);
				} else {
					PlaySound("draw", 300);
				}
			}
		}

		/// <summary>
		/// The final table is repainted before the blocking message box. Afterwards game is
		/// cleared, so later paints show only the table and game clicks are ignored.
		/// </summary>
		private void game_OnGameEnd(Player winPlayer) {
			this.Invalidate();
			this.Update();
			
			if (winPlayer.IsHuman) {
				PlaySound("winmatch", 0);
				MessageBox.Show(profile.Locale["WINMATCH"]);
			} else {
				PlaySound("losematch", 0);
				MessageBox.Show(profile.Locale["LOSEMATCH"]);
			}
			game = null;
			
			this.Invalidate();
			this.Update();
		}

		private void game_OnSetEnd(Player winPlayer) {
			this.Invalidate();
			this.Update();
			
			// A null winner means the set was a tie.
			if (winPlayer != null) {
				if (winPlayer.IsHuman) {
					PlaySound("winset", 0);
					MessageBox.Show(profile.Locale["WINSET"]);
				} else {
					PlaySound("loseset", 0);
					MessageBox.Show(profile.Locale["LOSESET"]);
				}
			} else {
				PlaySound("tie", 0);
				MessageBox.Show(profile.Locale["TIE"]);
			}
		}

		private void game_OnComputerTurn(bool play) {
            this.Invalidate();
			this.Update();
            // After a played card, an extra 500 ms sleep follows the sound so the move stays
            // visible.
            if (play)
            {
				PlaySound("playcard", 0);
                System.Threading.Thread.Sleep(500);
			}
		}

		private void game_OnHumanTurn(bool play) {
			// With autoturn on, a score of 9 or less passes the turn at once without enabling the
			// buttons: a score of 9 passes, while 10 waits for input.
			if (game.Human.Score <= 9 && profile.IsAutoturnIfLessThan10) {
				game.NextTurn();
			} else {
				enableButtons();
				this.Invalidate();
				this.Update();
			}
		}

		private void game_OnStart() {
			this.Invalidate();
			this.Update();
		}

        /// <summary>Включить кнопки. Тяни.</summary>
        private void enableButtons() {
			// Each assignment raises OnInvalidate, so the buttons repaint one after another.
			foreach (PlainButton button in buttons) {
				button.Enabled = true;
			}
		}

        /// <summary>Отключить кнопки. Тяни.</summary>
        private void disableButtons() {
			foreach (PlainButton button in buttons) {
				button.Enabled = false;
			}
		}
        /// <summary>Обработка мыши в игре</summary>
        protected override void OnMouseDown(MouseEventArgs e)
		{
            // Presses are routed by the current mode.
            if (inCantina)
            {
                OnMouseDownInCantina(e);
			} else {
				OnMouseDownInGame(e);
			}
		}
		
		private void OnMouseDownInCantina(MouseEventArgs e) {
		}
		
        /// <summary>
        /// Обработка нажатий на кнопки и на карты в руках
        /// </summary>
		private void OnMouseDownInGame(MouseEventArgs e) {
			// Presses are ignored while game is null or not yet started.
			if (game != null && game.IsStarted) {
				// Only enabled buttons are tested, and they are tested first. A hit flashes the
				// button, runs its handler and returns, so the press never reaches the cards.
				foreach (PlainButton button in buttons) {
					if (button.Enabled) {
						if (button.DestRect.Contains(e.X, e.Y)) {
							button.Flash();
							button.Click();
							return;
						}
					}
				}
				
				// Four slots are hit-tested, matching HUMAN_HAND; a press on a card counts only
				// while the human CanPlayCard.
				for (int i = 0; i < 4; i++) {
					if (game.Human.CanPlayCard) { 
						Rectangle cardRect = new Rectangle(HUMAN_HAND[i][0], HUMAN_HAND[i][1], CARD_W, CARD_H);
						if (cardRect.Contains(e.X, e.Y)) {
							game.Human.PlayCard(i);
							this.Invalidate();
							this.Update();
							PlaySound("playcard", 300);
							
							// If playing the card left the human standing, the buttons are
							// disabled and the turn passes at once.
							if (game.Human.IsStand) {
								disableButtons();
								game.NextTurn();
							}
							return;
						}
					}

					// The strip under each slot is checked even when cards cannot be played, so
					// signs and values can still be set. The left CARD_CONTROL_W pixels change the
					// sign and the rest change the value; in the small layout offsets 0 to 13
					// change the sign and 14 to 28 the value.
					Rectangle controlRect = new Rectangle(HUMAN_HAND[i][0], HUMAN_HAND[i][1] + CARD_CONTROL_DY, CONTROL_W, CONTROL_H);
					if (controlRect.Contains(e.X, e.Y)) {
						if (e.X < controlRect.Left + CARD_CONTROL_W) {
							// An empty or unsuitable slot yields null from the as cast, so the
							// press is taken with no sound and no change.
							ISignChangable card = game.Human.Hand[i] as ISignChangable;
							if (card != null) {
								PlaySound("click", 0);
								card.changeSign();
								invalidateHumanHand(i);
							}
						} else {
							IValueChangable card = game.Human.Hand[i] as IValueChangable;
							if (card != null) {
								PlaySound("click", 0);
								card.changeValue();
								invalidateHumanHand(i);
							}
						}
						// Any press inside a strip ends the handling, whether or not the card
						// changed.
						return;
					}
				}
			}
        }

        /// <summary>
        /// Out parameters alias the caller's variable, so a field passed here reads true during the
        /// first synchronous repaint and false after it.
        /// </summary>
        private void flashButton(Rectangle buttonRect, out bool buttonSelected)
        {
            buttonSelected = true;
            this.Invalidate(buttonRect);
            this.Update();
            Thread.Sleep(50);
            buttonSelected = false;
            this.Invalidate(buttonRect);
            this.Update();
        }

        /// <summary>Отрисовка карт игрока</summary>        
        private void invalidateHumanHand(int i) {
			// Repaints only the card rectangle of that slot, not the strip below it.
			Rectangle cardRect = new Rectangle(HUMAN_HAND[i][0], HUMAN_HAND[i][1], CARD_W, CARD_H);
			this.Invalidate(cardRect);
			this.Update();
		}

        /// <summary>Создать закастомлинную игру</summary>
        private void miCustomGame_Click(object sender, System.EventArgs e)
		{
			// The dialog is filled from the profile's stored custom-game choices, levels and
			// decks; changes are written back only when it returns OK.
			using (CustomGameDialog dialog = new CustomGameDialog(this, profile.Locale)) {
				dialog.PlayerChoice = profile.CustomGamePlayer.Choice;
				dialog.PlayerLevel = profile.CustomGamePlayer.Level;
				dialog.PlayerDeck = profile.CustomGamePlayer.Sidedeck;
				dialog.OpponentChoice = profile.CustomGameOpponent.Choice;
				dialog.OpponentLevel = profile.CustomGameOpponent.Level;
				dialog.OpponentDeck = profile.CustomGameOpponent.Sidedeck;
				
				if (DialogResult.OK == dialog.ShowDialog()) {
					// As in miQuickGame_Click, the buttons are rebuilt only for the new game, so a
					// cancelled dialog leaves the running game's buttons as they were.
					InCantina = false;
					PlayerCard[] playerHand;

					// RANDOM deals a random hand at the chosen level and stores that level; any
					// other choice adds the dialog's deck to the profile side deck and plays that
					// deck's Hand.
					switch (dialog.PlayerChoice) {
						case PlayerChoice.RANDOM:
							profile.CustomGamePlayer.Level = dialog.PlayerLevel;
							playerHand = SideDeck.RandomHand(dialog.PlayerLevel);
							break;
						default:
							profile.CustomGamePlayer.Sidedeck.AddCards(dialog.PlayerDeck);
							playerHand = dialog.PlayerDeck.Hand;
							break;
					}

					PlayerCard[] opponentHand;
					int i;

					// SAME_HAND fills a new array with a Clone of each player card. SAME_DECK
					// deals a fresh random hand at the player's level when the player chose
					// RANDOM, and otherwise takes the player deck's Hand again. RANDOM and the
					// default follow the player cases with the opponent's settings.
					switch (dialog.OpponentChoice) {
						case PlayerChoice.SAME_HAND:
							opponentHand = new PlayerCard[playerHand.Length];
							for (i = 0; i < playerHand.Length; i++) {
								opponentHand[i] = playerHand[i].Clone();
							}
							break;
						case PlayerChoice.SAME_DECK:
							if (dialog.PlayerChoice == PlayerChoice.RANDOM) {
								opponentHand = SideDeck.RandomHand(dialog.PlayerLevel);
							} else {
								opponentHand = dialog.PlayerDeck.Hand;
							}
							break;
						case PlayerChoice.RANDOM:
							profile.CustomGameOpponent.Level = dialog.OpponentLevel;
							opponentHand = SideDeck.RandomHand(dialog.OpponentLevel);
							break;
						default:
							profile.CustomGameOpponent.Sidedeck.AddCards(dialog.OpponentDeck);
							opponentHand = dialog.OpponentDeck.Hand;
							break;
					}

					profile.CustomGamePlayer.Choice = dialog.PlayerChoice;
					profile.CustomGameOpponent.Choice = dialog.OpponentChoice;

					// The main deck is always Deck.GetSimpleDeck. The profile is saved before
					// Start, so the chosen settings persist even if the match is left unfinished.
					game = new Game(Deck.GetSimpleDeck(), playerHand, opponentHand, true);
					game.OpponentName = "G0-T0";

					profile.Save();

					attachGameListeners();
					game.Start();
				}
			}
		}

        /// <summary>Меню О программе</summary>
		private void miAbout_Click(object sender, System.EventArgs e)
		{
			using (AboutDialog dialog = new AboutDialog(this)) {
				dialog.ShowDialog();
			}
		}

		/// <summary>
		/// One handler serves all three language items. It tells them apart by sender, checks only
		/// that item, re-translates every text and saves the profile.
		/// </summary>
		private void miLanguage_Click(object sender, System.EventArgs e)
		{
			miEnglish.Checked = false;
			miEsperanto.Checked = false;
			miRussian.Checked = false;

			if (sender == miEnglish) {
				profile.Locale = Locale.Get("en");
				miEnglish.Checked = true;
			} else if (sender == miEsperanto) {
				profile.Locale = Locale.Get("eo");
				miEsperanto.Checked = true;
			} else if (sender == miRussian) {
				profile.Locale = Locale.Get("ru");
				miRussian.Checked = true;
			}

			LocalizeForm(this);
			profile.Save();
		}
		
		/// <summary>
		/// Flips the check mark, copies it into the profile and saves at once; PlaySound reads the
		/// flag on every call.
		/// </summary>
		private void miSounds_Click(object sender, System.EventArgs e) {
			this.miSounds.Checked = !this.miSounds.Checked;
			profile.IsSoundEnabled = this.miSounds.Checked;
			profile.Save();
		}

		/// <summary>
		/// Same flip-and-save pattern; game_OnHumanTurn reads this flag at each human turn.
		/// </summary>
		private void miAutoturnIfLessThan10_Click(object sender, System.EventArgs e) {
			this.miAutoturnIfLessThan10.Checked = !this.miAutoturnIfLessThan10.Checked;
			profile.IsAutoturnIfLessThan10 = this.miAutoturnIfLessThan10.Checked;
			profile.Save();
		}

		private void miCantina_Click(object sender, System.EventArgs e) {
			// Setting the property rebuilds the cantina buttons and shows the player list before
			// the repaint.
			InCantina = true;
			this.Invalidate();
			this.Update();
		}
#endregion
	}
}
