namespace RensaRio.Forms
{
    partial class Collaboration
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Collaboration));
            this.label3 = new System.Windows.Forms.Label();
            this.combo_share = new System.Windows.Forms.ComboBox();
            this.button_share = new System.Windows.Forms.Button();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.label_version = new System.Windows.Forms.ToolStripStatusLabel();
            this.label_pairing = new System.Windows.Forms.ToolStripStatusLabel();
            this.menu = new System.Windows.Forms.MenuStrip();
            this.menu_file = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_fileexit = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_options = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_pairwithtely = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_toolsupdates = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_help = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_about = new System.Windows.Forms.ToolStripMenuItem();
            this.timer_connection = new System.Windows.Forms.Timer(this.components);
            this.label2 = new System.Windows.Forms.Label();
            this.combo_telyhd = new System.Windows.Forms.ComboBox();
            this.statusStrip1.SuspendLayout();
            this.menu.SuspendLayout();
            this.SuspendLayout();
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(44, 72);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(57, 18);
            this.label3.TabIndex = 5;
            this.label3.Text = "Share :";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // combo_share
            // 
            this.combo_share.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.combo_share.FormattingEnabled = true;
            this.combo_share.Location = new System.Drawing.Point(107, 69);
            this.combo_share.Name = "combo_share";
            this.combo_share.Size = new System.Drawing.Size(98, 21);
            this.combo_share.TabIndex = 4;
            this.combo_share.SelectedIndexChanged += new System.EventHandler(this.combo_share_SelectedIndexChanged);
            // 
            // button_share
            // 
            this.button_share.Location = new System.Drawing.Point(107, 119);
            this.button_share.Name = "button_share";
            this.button_share.Size = new System.Drawing.Size(76, 25);
            this.button_share.TabIndex = 7;
            this.button_share.Text = "Start";
            this.button_share.UseVisualStyleBackColor = true;
            this.button_share.Click += new System.EventHandler(this.button_share_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.label_version,
            this.label_pairing});
            this.statusStrip1.Location = new System.Drawing.Point(0, 164);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(381, 22);
            this.statusStrip1.SizingGrip = false;
            this.statusStrip1.TabIndex = 8;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // label_version
            // 
            this.label_version.AutoSize = false;
            this.label_version.Name = "label_version";
            this.label_version.Size = new System.Drawing.Size(50, 17);
            this.label_version.Text = "0.0.0.0";
            // 
            // label_pairing
            // 
            this.label_pairing.AutoSize = false;
            this.label_pairing.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.label_pairing.Name = "label_pairing";
            this.label_pairing.Size = new System.Drawing.Size(316, 17);
            this.label_pairing.Spring = true;
            this.label_pairing.Text = "Not Paired";
            this.label_pairing.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // menu
            // 
            this.menu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menu_file,
            this.menu_options,
            this.menu_help});
            this.menu.Location = new System.Drawing.Point(0, 0);
            this.menu.Name = "menu";
            this.menu.Size = new System.Drawing.Size(381, 24);
            this.menu.TabIndex = 11;
            this.menu.Text = "menu";
            // 
            // menu_file
            // 
            this.menu_file.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menu_fileexit});
            this.menu_file.Name = "menu_file";
            this.menu_file.Size = new System.Drawing.Size(37, 20);
            this.menu_file.Text = "File";
            // 
            // menu_fileexit
            // 
            this.menu_fileexit.Name = "menu_fileexit";
            this.menu_fileexit.Size = new System.Drawing.Size(92, 22);
            this.menu_fileexit.Text = "Exit";
            this.menu_fileexit.Click += new System.EventHandler(this.menu_fileexit_Click);
            // 
            // menu_options
            // 
            this.menu_options.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menu_pairwithtely,
            this.menu_toolsupdates});
            this.menu_options.Name = "menu_options";
            this.menu_options.Size = new System.Drawing.Size(48, 20);
            this.menu_options.Text = "Tools";
            // 
            // menu_pairwithtely
            // 
            this.menu_pairwithtely.Name = "menu_pairwithtely";
            this.menu_pairwithtely.Size = new System.Drawing.Size(171, 22);
            this.menu_pairwithtely.Text = "Pair with calrevikHD";
            this.menu_pairwithtely.Visible = false;
            this.menu_pairwithtely.Click += new System.EventHandler(this.menu_pairwithtely_Click);
            // 
            // menu_toolsupdates
            // 
            this.menu_toolsupdates.Name = "menu_toolsupdates";
            this.menu_toolsupdates.Size = new System.Drawing.Size(171, 22);
            this.menu_toolsupdates.Text = "Check for Updates";
            this.menu_toolsupdates.Click += new System.EventHandler(this.menu_toolsupdates_Click);
            // 
            // menu_help
            // 
            this.menu_help.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menu_about});
            this.menu_help.Name = "menu_help";
            this.menu_help.Size = new System.Drawing.Size(44, 20);
            this.menu_help.Text = "Help";
            // 
            // menu_about
            // 
            this.menu_about.Name = "menu_about";
            this.menu_about.Size = new System.Drawing.Size(116, 22);
            this.menu_about.Text = "About...";
            this.menu_about.Click += new System.EventHandler(this.menu_about_Click);
            // 
            // timer_connection
            // 
            this.timer_connection.Interval = 1000;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(44, 41);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(57, 18);
            this.label2.TabIndex = 14;
            this.label2.Text = "calrevikHD :";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // combo_telyhd
            // 
            this.combo_telyhd.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.combo_telyhd.FormattingEnabled = true;
            this.combo_telyhd.Location = new System.Drawing.Point(107, 38);
            this.combo_telyhd.Name = "combo_telyhd";
            this.combo_telyhd.Size = new System.Drawing.Size(262, 21);
            this.combo_telyhd.TabIndex = 13;
            // 
            // Collaboration
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(381, 186);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.combo_telyhd);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.combo_share);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menu);
            this.Controls.Add(this.button_share);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menu;
            this.MaximizeBox = false;
            this.Name = "Collaboration";
            this.Text = "calrevikShare";
            this.Load += new System.EventHandler(this.Collaboration_Load);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.menu.ResumeLayout(false);
            this.menu.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox combo_share;
        private System.Windows.Forms.ToolStripStatusLabel label_version;
        private System.Windows.Forms.MenuStrip menu;
        private System.Windows.Forms.ToolStripMenuItem menu_file;
        private System.Windows.Forms.ToolStripMenuItem menu_help;
        private System.Windows.Forms.ToolStripMenuItem menu_fileexit;
        private System.Windows.Forms.ToolStripMenuItem menu_about;
        private System.Windows.Forms.ToolStripMenuItem menu_options;
        private System.Windows.Forms.ToolStripMenuItem menu_toolsupdates;
        private System.Windows.Forms.Timer timer_connection;
        private System.Windows.Forms.ToolStripMenuItem menu_pairwithtely;
        private System.Windows.Forms.ToolStripStatusLabel label_pairing;
        public System.Windows.Forms.Button button_share;
        private System.Windows.Forms.Label label2;
        public System.Windows.Forms.ComboBox combo_telyhd;
    }
}
