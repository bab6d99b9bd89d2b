/*
 * Shows a borderless white splash with the logo, product name and version, kept out of the
 * taskbar. A WinForms timer with a 2000 ms interval fires once and closes the form.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace RensaRio.Forms
{
    /// <summary>
    /// Start-up splash: the logo, name and version. It closes itself after two seconds.
    /// </summary>
    public class Splash : Form
    {
        private IContainer components;
        private PictureBox picture_logo;
        private Label label_product;
        private Label label_version;
        private Timer timer_close;

        public Splash()
        {
            InitializeComponent();

            label_product.Text = Application.ProductName;
            label_version.Text = "Version " + Application.ProductVersion;
            // The timer starts disabled, so enabling it here begins the countdown only after the
            // labels are filled.
            timer_close.Enabled = true;
        }

        private void timer_close_Tick(object sender, EventArgs e)
        {
            // Disabling first keeps the timer from ticking again while the form closes.
            timer_close.Enabled = false;
            Close();
        }

        /// <summary>
        /// Disposing components also disposes timer_close, which was created inside that container.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.picture_logo = new System.Windows.Forms.PictureBox();
            this.label_product = new System.Windows.Forms.Label();
            this.label_version = new System.Windows.Forms.Label();
            this.timer_close = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.picture_logo)).BeginInit();
            this.SuspendLayout();
            // 
            // picture_logo
            // 
            this.picture_logo.Image = global::RensaRio.Properties.Resources.logo_calrevik_64x64;
            this.picture_logo.Location = new System.Drawing.Point(16, 16);
            this.picture_logo.Name = "picture_logo";
            this.picture_logo.Size = new System.Drawing.Size(64, 64);
            this.picture_logo.TabIndex = 0;
            this.picture_logo.TabStop = false;
            // 
            // label_product
            // 
            this.label_product.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F);
            this.label_product.Location = new System.Drawing.Point(92, 22);
            this.label_product.Name = "label_product";
            this.label_product.Size = new System.Drawing.Size(180, 26);
            this.label_product.TabIndex = 1;
            this.label_product.Text = "{ product }";
            // 
            // label_version
            // 
            this.label_version.Location = new System.Drawing.Point(94, 54);
            this.label_version.Name = "label_version";
            this.label_version.Size = new System.Drawing.Size(180, 18);
            this.label_version.TabIndex = 2;
            this.label_version.Text = "{ version }";
            // 
            // timer_close
            // 
            this.timer_close.Interval = 2000;
            this.timer_close.Tick += new System.EventHandler(this.timer_close_Tick);
            // 
            // Splash
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(290, 96);
            this.Controls.Add(this.label_version);
            this.Controls.Add(this.label_product);
            this.Controls.Add(this.picture_logo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "Splash";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Splash";
            ((System.ComponentModel.ISupportInitialize)(this.picture_logo)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
