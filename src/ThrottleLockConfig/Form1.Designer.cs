namespace ThrottleLockConfig
{
    partial class Form1
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.Xsize = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.Ysize = new System.Windows.Forms.NumericUpDown();
            this.AutoLock = new System.Windows.Forms.CheckBox();
            this.Skin = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.LockMode = new System.Windows.Forms.ComboBox();
            this.LockOnStartup = new System.Windows.Forms.CheckBox();
            this.LockOnCall = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.ExitOnHibernate = new System.Windows.Forms.CheckBox();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuItem1);
            this.mainMenu1.MenuItems.Add(this.menuItem2);
            // 
            // menuItem1
            // 
            this.menuItem1.Text = "Save";
            this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Text = "Change pattern";
            this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
            // 
            // Xsize
            // 
            this.Xsize.BackColor = System.Drawing.SystemColors.InactiveCaption;
            this.Xsize.Font = new System.Drawing.Font("Tahoma", 15F, System.Drawing.FontStyle.Regular);
            this.Xsize.Location = new System.Drawing.Point(3, 3);
            this.Xsize.Maximum = new decimal(new int[] { 5, 0, 0, 0 });
            this.Xsize.Minimum = new decimal(new int[] { 2, 0, 0, 0 });
            this.Xsize.Name = "Xsize";
            this.Xsize.Size = new System.Drawing.Size(57, 32);
            this.Xsize.TabIndex = 0;
            this.Xsize.Value = new decimal(new int[] { 3, 0, 0, 0 });
            this.Xsize.ValueChanged += new System.EventHandler(this.Xsize_ValueChanged);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 15F, System.Drawing.FontStyle.Regular);
            this.label1.Location = new System.Drawing.Point(3, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(131, 32);
            this.label1.Text = "Grid size";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.InactiveCaption;
            this.panel1.Controls.Add(this.Ysize);
            this.panel1.Controls.Add(this.Xsize);
            this.panel1.Location = new System.Drawing.Point(112, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(125, 37);
            // 
            // Ysize
            // 
            this.Ysize.BackColor = System.Drawing.SystemColors.InactiveCaption;
            this.Ysize.Font = new System.Drawing.Font("Tahoma", 15F, System.Drawing.FontStyle.Regular);
            this.Ysize.Location = new System.Drawing.Point(66, 3);
            this.Ysize.Maximum = new decimal(new int[] { 5, 0, 0, 0 });
            this.Ysize.Minimum = new decimal(new int[] { 2, 0, 0, 0 });
            this.Ysize.Name = "Ysize";
            this.Ysize.Size = new System.Drawing.Size(56, 32);
            this.Ysize.TabIndex = 1;
            this.Ysize.Value = new decimal(new int[] { 3, 0, 0, 0 });
            this.Ysize.ValueChanged += new System.EventHandler(this.Xsize_ValueChanged);
            // 
            // AutoLock
            // 
            this.AutoLock.Font = new System.Drawing.Font("Tahoma", 15F, System.Drawing.FontStyle.Regular);
            this.AutoLock.Location = new System.Drawing.Point(3, 122);
            this.AutoLock.Name = "AutoLock";
            this.AutoLock.Size = new System.Drawing.Size(234, 28);
            this.AutoLock.TabIndex = 3;
            this.AutoLock.Text = "Lock automatically*";
            // 
            // Skin
            // 
            this.Skin.Font = new System.Drawing.Font("Tahoma", 15F, System.Drawing.FontStyle.Regular);
            this.Skin.Location = new System.Drawing.Point(67, 46);
            this.Skin.Name = "Skin";
            this.Skin.Size = new System.Drawing.Size(170, 32);
            this.Skin.TabIndex = 4;
            this.Skin.SelectedValueChanged += new System.EventHandler(this.Skin_TextChanged);
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Tahoma", 15F, System.Drawing.FontStyle.Regular);
            this.label2.Location = new System.Drawing.Point(3, 52);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(58, 32);
            this.label2.Text = "Skin";
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Tahoma", 15F, System.Drawing.FontStyle.Regular);
            this.label3.Location = new System.Drawing.Point(3, 87);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(58, 32);
            this.label3.Text = "Mode";
            // 
            // LockMode
            // 
            this.LockMode.DisplayMember = "aa";
            this.LockMode.Font = new System.Drawing.Font("Tahoma", 15F, System.Drawing.FontStyle.Regular);
            this.LockMode.Items.Add("All buttons");
            this.LockMode.Items.Add("All but phone buttons");
            this.LockMode.Location = new System.Drawing.Point(67, 84);
            this.LockMode.Name = "LockMode";
            this.LockMode.Size = new System.Drawing.Size(170, 32);
            this.LockMode.TabIndex = 10;
            this.LockMode.SelectedIndexChanged += new System.EventHandler(this.LockMode_SelectedIndexChanged);
            // 
            // LockOnStartup
            // 
            this.LockOnStartup.Font = new System.Drawing.Font("Tahoma", 15F, System.Drawing.FontStyle.Regular);
            this.LockOnStartup.Location = new System.Drawing.Point(3, 156);
            this.LockOnStartup.Name = "LockOnStartup";
            this.LockOnStartup.Size = new System.Drawing.Size(234, 28);
            this.LockOnStartup.TabIndex = 11;
            this.LockOnStartup.Text = "Lock on startup*";
            // 
            // LockOnCall
            // 
            this.LockOnCall.Font = new System.Drawing.Font("Tahoma", 15F, System.Drawing.FontStyle.Regular);
            this.LockOnCall.Location = new System.Drawing.Point(3, 190);
            this.LockOnCall.Name = "LockOnCall";
            this.LockOnCall.Size = new System.Drawing.Size(234, 28);
            this.LockOnCall.TabIndex = 12;
            this.LockOnCall.Text = "Lock on call";
            this.LockOnCall.CheckStateChanged += new System.EventHandler(this.LockOnCall_CheckStateChanged);
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label4.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
            this.label4.Location = new System.Drawing.Point(158, 253);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(82, 15);
            this.label4.Text = "*Softreset needed";
            // 
            // ExitOnHibernate
            // 
            this.ExitOnHibernate.Font = new System.Drawing.Font("Tahoma", 15F, System.Drawing.FontStyle.Regular);
            this.ExitOnHibernate.Location = new System.Drawing.Point(3, 222);
            this.ExitOnHibernate.Name = "ExitOnHibernate";
            this.ExitOnHibernate.Size = new System.Drawing.Size(234, 28);
            this.ExitOnHibernate.TabIndex = 14;
            this.ExitOnHibernate.Text = "Exit On Hibernate";
            this.ExitOnHibernate.CheckStateChanged += new System.EventHandler(this.ExitOnHibernate_CheckStateChanged);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.ExitOnHibernate);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.LockOnCall);
            this.Controls.Add(this.LockOnStartup);
            this.Controls.Add(this.LockMode);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.Skin);
            this.Controls.Add(this.AutoLock);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.label1);
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
            this.Name = "Form1";
            this.Text = "ThrottleLock config";
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.NumericUpDown Xsize;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.NumericUpDown Ysize;
        private System.Windows.Forms.CheckBox AutoLock;
        private System.Windows.Forms.ComboBox Skin;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox LockMode;
        private System.Windows.Forms.CheckBox LockOnStartup;
        private System.Windows.Forms.CheckBox LockOnCall;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.CheckBox ExitOnHibernate;
    }
}
