/*
 * Shows a fixed-size dialog whose only content is the game table, painted by the owning MainForm
 * through drawTable, and which closes when its single OK menu item sets DialogResult.OK. The
 * constructor calls InitializeComponent before mainForm.LocalizeForm, so the menu item exists when
 * the form is passed for localization.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace PocketPazaak
{
	public class AboutDialog : System.Windows.Forms.Form
	{

		private readonly MainForm mainForm;	
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem1;

		public AboutDialog(MainForm mainForm)
		{
			this.mainForm = mainForm;
			
			InitializeComponent();
			mainForm.LocalizeForm(this);
		}		

		/// <summary>
		/// Left empty so the background is not cleared, because OnPaint does all the drawing.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e) {
		}

		protected override void OnPaint(PaintEventArgs e) {
			// A vertical auto-scale height of 192 counts as high resolution, and every coordinate
			// passed to drawTable doubles: 960, 536, 480, 536 instead of 480, 268, 240, 268.
			bool isHighResolution = this.CurrentAutoScaleDimensions.Height == 192;
			if (isHighResolution) {
				this.mainForm.drawTable(e.Graphics, new Rectangle(960, 536, 480, 536));
			}
			else {
				this.mainForm.drawTable(e.Graphics, new Rectangle(480, 268, 240, 268));
			}
		}


		private void menuItem1_Click(object sender, System.EventArgs e) {
			 this.DialogResult = DialogResult.OK;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.menuItem1);
			// 
			// menuItem1
			// 
			this.menuItem1.Text = "OK";
			this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
			// 
			// AboutDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Menu = this.mainMenu1;
			this.Name = "AboutDialog";
			this.Text = "About";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
