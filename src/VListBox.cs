/*
 * Specializes the owner-drawn list by painting rows into the inherited off-screen bitmap, then
 * copying that bitmap to the screen in one step. Each visible row goes to DrawItem subscribers
 * with its bounds and selected state. Rows past Count, or every row when nothing subscribes, are
 * filled with LastColor. A black border is drawn last.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PocketPazaak
{
	public class VListBox : OwnerDrawnListBox
	{	
		public class DrawItemArgs 
		{
			public Graphics Graphics;
			public int Index;
			public bool Selected;
			public Rectangle Bounds;
		}

		public delegate void DrawItemDelegate(DrawItemArgs e);

		public event DrawItemDelegate DrawItem;

		private const int FONT_SIZE = 10;
		private const int DRAW_OFFSET = 5;
		
		private Color lastColor;

		public VListBox(int itemHeight, int scrollbarWidth) : base(scrollbarWidth)
		{
			this.ItemHeight = itemHeight;
		}
		

		protected override void OnPaint(PaintEventArgs e) 
		{
			Graphics g = Graphics.FromImage(this.OffScreen);
			using (SolidBrush backBrush = new SolidBrush(this.BackColor)) {
				g.FillRectangle(backBrush, ClientRectangle);
			}
			int y = 0;
			// Reset to BackColor on every paint, so a value set through LastColor by a DrawItem
			// handler colours only the filler rows later in that same paint.
			lastColor = this.BackColor;
			for (int i = this.VScrollBar.Value; i < this.VScrollBar.Value + this.DrawCount; i++) {
				
				// Row bounds start one pixel in, and the width subtracts the scrollbar width when
				// it is visible, or 2 when it is not.
				Rectangle r = new Rectangle(1, y + 1, ClientSize.Width - (VScrollBar.Visible ? this.VScrollBar.Width : 2), this.ItemHeight);
				SolidBrush sb;

				if (i < this.Count && this.DrawItem != null) {
					this.DrawItem(new DrawItemArgs {  
						Graphics = g,	
						Index = i, 
						Selected = (i == this.SelectedIndex),							
						Bounds = r
					});
				}
				else {

					sb = new SolidBrush(lastColor);
					try {
						g.FillRectangle(sb, r);
					}
					finally {
						if (sb != null) {
							sb.Dispose();
						}
					}
				}
				y += this.ItemHeight;
			}
			using (Pen borderPen = new Pen(Color.Black)) {
				g.DrawRectangle(borderPen, 0, 0, this.ClientSize.Width-1, this.ClientSize.Height-1);
			}
			e.Graphics.DrawImage(this.OffScreen, 0, 0);
			g.Dispose();
		}			

		protected override void OnPaintBackground(PaintEventArgs e) {

		}		

		public Color LastColor {
			get {
				return this.lastColor;
			}
			set {
				this.lastColor = value;
			}
		}
	}
}
