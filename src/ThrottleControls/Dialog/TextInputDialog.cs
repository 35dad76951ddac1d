/*
 * Modal text entry form whose Value is the text box's text. The Ok and Cancel menu items set
 * DialogResult and close the form, and closing turns the soft input panel off. Painting fills the
 * form dark and draws a separator image under the text box.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ThrottleControls;
using Microsoft.WindowsCE.Forms;

namespace ThrottleControls.Dialog
{
	/// <summary>
	/// Summary description for TextInputDialog.
	/// </summary>
	public class TextInputDialog : Form
	{
		private MainMenu mainMenu1;
		private InputPanel SIP;
		private MenuItem menuItem1;
		private MenuItem menuItem2;
		private TextBox InputBox;
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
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
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.SIP = new Microsoft.WindowsCE.Forms.InputPanel();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.InputBox = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.menuItem1);
			this.mainMenu1.MenuItems.Add(this.menuItem2);
			// 
			// SIP
			// 
			this.SIP.Enabled = true;
			// 
			// menuItem1
			// 
			this.menuItem1.Text = "Ok";
			this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Text = "Cancel";
			this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
			// 
			// InputBox
			// 
			this.InputBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.InputBox.Dock = System.Windows.Forms.DockStyle.Top;
			this.InputBox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.InputBox.Location = new System.Drawing.Point(0, 0);
			this.InputBox.Name = "InputBox";
			this.InputBox.Size = new System.Drawing.Size(240, 31);
			this.InputBox.TabIndex = 0;
			this.InputBox.Text = "textBox1";
			// 
			// TextInputDialog
			// 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.InputBox);
			this.Menu = this.mainMenu1;
			this.MinimizeBox = false;
			this.Name = "TextInputDialog";
			this.Text = "TextInputDialog";
			this.ResumeLayout(false);

		}
		#endregion
		public string Value
		{
			get { return this.InputBox.Text; }
			set { this.InputBox.Text = value; }
		}
		public TextInputDialog()
		{
			// Starts as OK, and only the Cancel item sets Cancel.
			this.DialogResult = DialogResult.OK;
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			
			this.Closing+=new System.ComponentModel.CancelEventHandler(TextInputDialog_Closing);

			this.InputBox.TextAlign=HorizontalAlignment.Center;

			// Clears the designer's placeholder text so the box opens empty.
			Value="";
		}

		private void TextInputDialog_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Runs on every close, whichever menu item caused it.
			SIP.Enabled=false;
		}

		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			e.Graphics.Clear(Color.FromArgb(56,55,60));	
			// The separator is drawn in three slices so it stretches without distorting its ends,
			// and only the top half of the image's height is used. For a 20-pixel-wide image,
			// length1 is 10: source columns 0 to 8 fill the left 10 pixels, a 3-pixel strip from
			// column 10 stretches across Width-20, and columns 10 to 18 fill the right 10 pixels.
			int length1=RS.separator.Width/2;
			e.Graphics.DrawImage(RS.separator,new Rectangle(0,this.InputBox.Bottom,length1,RS.separator.Height/2),new Rectangle(0,0,length1-1,RS.separator.Height/2),GraphicsUnit.Pixel);
			e.Graphics.DrawImage(RS.separator,new Rectangle(length1,this.InputBox.Bottom,this.Width-2*length1,RS.separator.Height/2),new Rectangle(length1,0,3,RS.separator.Height/2),GraphicsUnit.Pixel);
			e.Graphics.DrawImage(RS.separator,new Rectangle(this.Width-length1,this.InputBox.Bottom,length1,RS.separator.Height/2),new Rectangle(RS.separator.Width-length1,0,length1-1,RS.separator.Height/2),GraphicsUnit.Pixel);


		}
		/// <summary>
		/// Left empty so only OnPaint fills the background.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
		}
		private void menuItem2_Click(object sender, System.EventArgs e)
		{
			this.DialogResult=DialogResult.Cancel;
			Close();
		}

		private void menuItem1_Click(object sender, System.EventArgs e)
		{
			this.DialogResult=DialogResult.OK;
			Close();
		}

	}
}
