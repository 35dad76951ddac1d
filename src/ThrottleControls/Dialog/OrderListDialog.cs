/*
 * Lets the user tick and reorder a list of options. Each row is a TLHorizontalPanel inside
 * MainPanel that holds a checkbox and up and down buttons. The Tag of each row control points back
 * to its row, so the move handlers can find the row's index, move it one place by removing and
 * reinserting it, and call Compact to lay the panel out again. Value reads the rows in their
 * current order and returns the ticked options as a comma-separated string.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ThrottleControls.Controls;

using System;

namespace ThrottleControls.Dialog
{
    public class OrderListDialog : TLDialog
    {
        public string Value
        {
            get
            {
                // Each ticked item is prefixed with a comma, and the leading comma is dropped at
                // the end. Example: rows A ticked, B not, C ticked build ",A,C" and return "A,C";
                // with no ticked rows the result is an empty string.
                string res = "";
                foreach (TLControl tlc in this.MainPanel.Controls)
                {
                    if (tlc as TLHorizontalPanel != null)
                    {
                        // A first child whose Value is not a bool string, or that is not a
                        // TLCheckBox, throws here, and that row is skipped.
                        try
                        {
                            if (bool.Parse((tlc as TLHorizontalPanel).Controls[0].Value))
                            {
                                res += "," + (((tlc as TLHorizontalPanel).Controls[0]) as TLCheckBox).Text;
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                return (res.Length>0)?res.Substring(1):"";
            }
        }

        public void Add(string option, bool Selected)
        {
            TLHorizontalPanel p = new TLHorizontalPanel();
            TLCheckBox b = new TLCheckBox();
            // Stored with bool.ToString, which the bool.Parse in Value reads back.
            b.Value = Selected.ToString();
            b.Text = option;
            b.Tag = p;
            
            TLButton up = new TLButton();
            up.Picture = RS.DropUp;
            up.Tag = p;
            up.Clicked += new MouseEventHandler(up_Clicked);

            TLButton down = new TLButton();
            down.Picture = RS.DropDown;
            down.Tag = p;
            down.Clicked += new MouseEventHandler(down_Clicked);


            p.Add(b);
            p.Add(up);
            p.Add(down);
            this.MainPanel.Add(p);
            // Width is set after the row joins the panel; MainPanel_Resized keeps it matched from
            // then on.
            p.Width = MainPanel.Width;
        }

        private void down_Clicked(object sender, MouseEventArgs e)
        {
            TLButton tlb = sender as TLButton;
            TLHorizontalPanel p = tlb.Tag as TLHorizontalPanel;
            int x = MainPanel.Controls.IndexOf(p);
            // The last row cannot move down. After Remove, index x+1 lies just after the row that
            // used to follow. Example: moving A in [A,B,C] gives [B,A,C].
            if (x < MainPanel.Controls.Count - 1)
            {
                x++;
                MainPanel.Controls.Remove(p);
                MainPanel.Controls.Insert(x, p);
                MainPanel.Compact();
            }

        }

        private void up_Clicked(object sender, MouseEventArgs e)
        {
            TLButton tlb = sender as TLButton;
            TLHorizontalPanel p = tlb.Tag as TLHorizontalPanel;
            int x = MainPanel.Controls.IndexOf(p);
            // The first row cannot move up. Example: moving C in [A,B,C] removes it and inserts it
            // at 1, giving [A,C,B].
            if (x > 0)
            {
                x--;
                MainPanel.Controls.Remove(p);
                MainPanel.Controls.Insert(x, p);
                MainPanel.Compact();
            }

        }
        private System.ComponentModel.IContainer components = null;
        public OrderListDialog()
        {
            // OK is the result until a menu item sets it.
            DialogResult = DialogResult.OK;
            MainPanel.Resized+=new EventHandler(MainPanel_Resized);
            InitializeComponent();
        }

        void MainPanel_Resized(object sender, EventArgs e)
        {
            // On resize each row takes the panel's width, and its checkbox gets what is left after
            // two widths of the second child. Example: a panel 240 wide with buttons 32 wide
            // leaves 176 for the checkbox.
            foreach(TLControl c in MainPanel.Controls)
                if (c as TLHorizontalPanel != null)
                {
                    (c as TLHorizontalPanel).Width = MainPanel.Width;
                    (c as TLHorizontalPanel).Controls[0].Width = MainPanel.Width - (c as TLHorizontalPanel).Controls[1].Width * 2;
                }
        }

        private void menuItem2_Click(object sender, EventArgs e)
        {
            // Both menu handlers set DialogResult before Close, so the caller can read the outcome
            // after ShowDialog returns.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void menuItem1_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuItem1);
            this.mainMenu1.MenuItems.Add(this.menuItem2);
            // 
            // menuItem1
            // 
            this.menuItem1.Text = "OK";
            this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Text = "Cancle";
            this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
            // 
            // OrderListDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
            this.Name = "OrderListDialog";
            this.Text = "OrderListDialog";
            this.ResumeLayout(false);

        }

        #endregion
        private MainMenu mainMenu1;
        private MenuItem menuItem1;
        private MenuItem menuItem2;
    }
}
