/*
 * Provides a scrollable list control that keeps only a selected index, an item count and an item
 * height, and leaves row painting to subclasses through the OffScreen bitmap. Setting Count sizes
 * the vertical scrollbar and recreates that bitmap, so ItemHeight must be set and the control
 * sized before Count is assigned. A mouse press selects the row under the pointer. Pressing a row
 * that is already selected instead loops, raising MouseDownItem every 100 ms until the button is
 * released. Each press pushes the previous selection onto a history stack, which GoBack pops.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;

namespace PocketPazaak
{
	public class OwnerDrawnListBox : System.Windows.Forms.Control 
	{
		public event EventHandler<ItemMouseEventArgs> MouseDownItem;

		/// <summary>
		/// Carries the mouse event with Y rebased to the row's top edge, the selected index, and a
		/// speed that rises by one for every ten passes of the hold loop.
		/// </summary>
		public class ItemMouseEventArgs:EventArgs {

			private MouseEventArgs e;
			private int index;
			private int speed;

			public ItemMouseEventArgs(MouseEventArgs e, int index, int speed) {
				this.e = e;
				this.index = index;
				this.speed = speed;
			}

			public MouseEventArgs E {
				get {
					return e;
				}
			}

			public int SelectedIndex {
				get {
					return index;
				}
			}

			public int Speed {
				get {
					return speed;
				}
			}
		}
		private int count;

		/// <summary>
		/// Overwritten by the constructor's scrollbarWidth, then subtracted from the client width
		/// for the scrollbar bounds and the off-screen bitmap.
		/// </summary>
		private int SCROLL_WIDTH = 14;
		/// <summary>
		/// Stays -1 until set, but Count and OnMouseDown divide by it, so it must be positive
		/// before either runs.
		/// </summary>
		private int itemHeight = -1;
		private int selectedIndex = -1;

		private Bitmap offScreen;

		private VScrollBar vs;
		private Stack<int> history = new Stack<int>();
		
		public OwnerDrawnListBox(int scrollbarWidth) 
		{
			this.vs = new VScrollBar();
			this.vs.Parent = this;
			this.vs.Visible = false; 
			this.vs.SmallChange = 1;
			this.vs.Width = SCROLL_WIDTH = scrollbarWidth;
			this.vs.ValueChanged += new EventHandler(this.ScrollValueChanged);
		}

		protected Bitmap OffScreen {
			get {
				return this.offScreen;
			}
		}

		public VScrollBar VScrollBar {
			get {
				return this.vs;
			}
		}

		public event EventHandler SelectedIndexChanged;

		protected virtual void OnSelectedIndexChanged(EventArgs e)
		{
			if (this.SelectedIndexChanged != null) {
				this.SelectedIndexChanged(this, e);
			}
		}	

		/// <summary>
		/// Last index reported through SelectedIndexChanged; the setter raises the event only when
		/// the new value differs from this one.
		/// </summary>
		private int prevSelectedIndex = -1;
		

		/// <summary>
		/// Set by OnMouseDown's hold loop and cleared by OnMouseUp, which runs through the
		/// Application.DoEvents call inside that loop.
		/// </summary>
		private volatile bool mouseDownFlag;

		protected override void OnMouseDown(MouseEventArgs e) {
			if (this.SelectedIndex >= 0) {
				this.AddHistory(this.SelectedIndex);
			}
			// Finds the row under the pointer as the first visible row plus whole item heights;
			// e.g. scroll value 3, ItemHeight 20 and Y 45 give 3 + 2 = 5.
			int index = this.VScrollBar.Value + (e.Y / this.ItemHeight);
			if (this.SelectedIndex == index) {
				
				// While the button stays down, each pass raises MouseDownItem, repaints, sleeps
				// 100 ms and pumps messages so that OnMouseUp can end the loop.
				this.mouseDownFlag = true;
				int i = 0;
				
				while (this.mouseDownFlag) {
					if (this.MouseDownItem != null) {
						// Y relative to the row top; e.g. ItemHeight 20 and Y 45 give 45 - 20 * 2
						// = 5.
						MouseEventArgs clickEvent = new MouseEventArgs(e.Button, 1, e.X, e.Y - (this.ItemHeight * (e.Y / this.ItemHeight)), 0);
						this.MouseDownItem(this, new ItemMouseEventArgs(clickEvent, this.SelectedIndex, i/10));
					}
					this.Refresh();
					Thread.Sleep(100);
					Application.DoEvents();					
					i++;
				}
	
			}
			else if (index < this.count) {
				this.SelectedIndex = index;
				this.Refresh();
			}
		}

		protected override void OnMouseUp(MouseEventArgs e) {
			this.mouseDownFlag = false;
		}

		public void AddHistory(int index) {
			this.history.Push(index);
		}

		public int HistorySize {
			get {
				return this.history.Count;
			}
		}

		public void GoBack() {
			if (this.history.Count > 0) {
				this.SelectedIndex = this.history.Pop();
				this.EnsureVisible(this.SelectedIndex);
			}
		}
		
		/// <summary>
		/// The setter stores any value without a range check. The event fires only when a handler
		/// is attached and the value differs from prevSelectedIndex, so changes made with no
		/// handler attached do not update prevSelectedIndex.
		/// </summary>
		public int SelectedIndex 
		{
			get {
				return this.selectedIndex;
			}
			set
			{
				this.selectedIndex = value;
				if(this.SelectedIndexChanged != null && this.prevSelectedIndex != this.selectedIndex) 
				{
					this.prevSelectedIndex = this.selectedIndex;
					this.SelectedIndexChanged(this, EventArgs.Empty);

				}
			}
		}

		protected void ScrollValueChanged(object o, EventArgs e) 
		{
			this.Refresh();
		}

		
		public virtual int ItemHeight 
		{
			get {
				return this.itemHeight;
			}
			set
			{
				this.itemHeight = value;
			}
		}

		/// <summary>
		/// Both branches set the scrollbar Value to the index, so the requested row always becomes
		/// the top visible row, even when it was already on screen.
		/// </summary>
		public void EnsureVisible(int index)
		{
			if (index < this.vs.Value) {
				this.vs.Value = index; 
				this.Refresh();
			}
			else if (index >= this.vs.Value) {
				this.vs.Value = index;
				this.Refresh();
			}
		}
	
		protected override void OnClick(EventArgs e) {
			this.Focus();
			base.OnClick (e);
		}

		/// <summary>
		/// Down and Up move one row, with Down stopping at count - 1 and Up at the scrollbar
		/// minimum. PageDown and PageUp move by DrawCount, and Home and End jump to the first and
		/// last rows. Each key then makes the new selection the top row through EnsureVisible.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e) {
			switch (e.KeyCode) {
				case Keys.Down:
					if (this.SelectedIndex < this.count - 1) {
						this.EnsureVisible(++this.SelectedIndex);
						this.Refresh();
					}
					break;
				case Keys.Up:
					if (this.SelectedIndex > this.vs.Minimum) {
						this.EnsureVisible(--this.SelectedIndex);
						this.Refresh();
					}
					break;
				case Keys.Next:
					this.SelectedIndex = Math.Min(this.count - 1, this.SelectedIndex + this.DrawCount);
					this.EnsureVisible(this.SelectedIndex);
					this.Refresh();
					break;
				case Keys.Prior:
					this.SelectedIndex = Math.Max(this.vs.Minimum, this.SelectedIndex - this.DrawCount);
					this.EnsureVisible(this.SelectedIndex);
					this.Refresh();
					break;
				case Keys.Home:
					this.SelectedIndex = 0;
					this.EnsureVisible(this.SelectedIndex);
					this.Refresh();
					break;
				case Keys.End:
					this.SelectedIndex = this.count - 1;
					this.EnsureVisible(this.SelectedIndex);
					this.Refresh();
					break;
			}
			base.OnKeyDown(e);
		}

		/// <summary>
		/// Gives the number of rows from the current scroll position: LargeChange, unless that
		/// would pass Maximum. E.g. Maximum 12, Value 8 and LargeChange 6 give 12 - 8 = 4.
		/// </summary>
		protected int DrawCount {
			get {
				if (this.vs.Value + this.vs.LargeChange > this.vs.Maximum) {
					return this.vs.Maximum - this.vs.Value;
				}
				else {
					return this.vs.LargeChange;
				}
			}
		}

		/// <summary>
		/// Left empty, so the scrollbar and bitmap are laid out only when Count is assigned.
		/// </summary>
		protected override void OnResize(EventArgs e) {
		}

		public int Count 
		{
			get {
				return this.count;
			}
			set
			{
				this.count = value;
				int maxVisible;
				// Counts the whole rows that fit; e.g. height 268 with ItemHeight 20 gives 13.
				maxVisible = base.ClientSize.Height / ItemHeight;
				this.vs.Bounds = new Rectangle((ClientSize.Width - SCROLL_WIDTH), 0, SCROLL_WIDTH, ClientSize.Height);
				// The old bitmap is disposed before a new one, sized to the current client area,
				// replaces it.
				if (this.offScreen != null) {
					this.offScreen.Dispose();
				}
				// If the rows overflow, the scrollbar is shown, it pages by the visible row count,
				// and the bitmap leaves out the scrollbar's width. Otherwise the scrollbar is
				// hidden and the bitmap covers the full width.
				if (this.count > maxVisible) {
					this.vs.Visible = true;
					this.vs.LargeChange = maxVisible;
					this.offScreen = new Bitmap(this.ClientSize.Width - SCROLL_WIDTH, this.ClientSize.Height);
				}
				else {
					this.vs.Visible = false;
					this.vs.LargeChange = this.count;
					this.offScreen = new Bitmap(this.ClientSize.Width, this.ClientSize.Height);
				}

				// Maximum equals Count, and DrawCount treats it as the end of the list.
				this.vs.Maximum = this.count;

			}
		}

	}
}
