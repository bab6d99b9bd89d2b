using System;
using System.Reflection;
using System.Windows.Forms;

namespace RensaRio.Forms
{
    /// <summary>
    /// The product's name, version and copyright, as the assembly's attributes give them.
    /// </summary>
    public class AboutBox : Form
    {
        private PictureBox picture_logo;
        private Label label_product;
        private Label label_version;
        private Label label_copyright;
        private Button button_ok;

        public AboutBox()
        {
            InitializeComponent();

            AssemblyCopyrightAttribute copyright = (AssemblyCopyrightAttribute)Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyCopyrightAttribute));

            // The title, like the labels, follows the product name, so renaming the product needs
            // no change here.
            Text = "About " + Application.ProductName;
            label_product.Text = Application.ProductName;
            label_version.Text = "Version " + Application.ProductVersion;
            label_copyright.Text = copyright.Copyright;
        }

        private void button_ok_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            this.picture_logo = new System.Windows.Forms.PictureBox();
            this.label_product = new System.Windows.Forms.Label();
            this.label_version = new System.Windows.Forms.Label();
            this.label_copyright = new System.Windows.Forms.Label();
            this.button_ok = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.picture_logo)).BeginInit();
            this.SuspendLayout();
            // 
            // picture_logo
            // 
            this.picture_logo.Image = global::RensaRio.Properties.Resources.logo_calrevik_64x64;
            this.picture_logo.Location = new System.Drawing.Point(12, 12);
            this.picture_logo.Name = "picture_logo";
            this.picture_logo.Size = new System.Drawing.Size(64, 64);
            this.picture_logo.TabIndex = 0;
            this.picture_logo.TabStop = false;
            // 
            // label_product
            // 
            this.label_product.Location = new System.Drawing.Point(88, 12);
            this.label_product.Name = "label_product";
            this.label_product.Size = new System.Drawing.Size(200, 18);
            this.label_product.TabIndex = 1;
            this.label_product.Text = "{ product }";
            // 
            // label_version
            // 
            this.label_version.Location = new System.Drawing.Point(88, 34);
            this.label_version.Name = "label_version";
            this.label_version.Size = new System.Drawing.Size(200, 18);
            this.label_version.TabIndex = 2;
            this.label_version.Text = "{ version }";
            // 
            // label_copyright
            // 
            this.label_copyright.Location = new System.Drawing.Point(88, 56);
            this.label_copyright.Name = "label_copyright";
            this.label_copyright.Size = new System.Drawing.Size(200, 18);
            this.label_copyright.TabIndex = 3;
            this.label_copyright.Text = "{ copyright }";
            // 
            // button_ok
            // 
            this.button_ok.Location = new System.Drawing.Point(213, 88);
            this.button_ok.Name = "button_ok";
            this.button_ok.Size = new System.Drawing.Size(75, 23);
            this.button_ok.TabIndex = 4;
            this.button_ok.Text = "OK";
            this.button_ok.UseVisualStyleBackColor = true;
            this.button_ok.Click += new System.EventHandler(this.button_ok_Click);
            // 
            // AboutBox
            // 
            this.AcceptButton = this.button_ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(300, 123);
            this.Controls.Add(this.button_ok);
            this.Controls.Add(this.label_copyright);
            this.Controls.Add(this.label_version);
            this.Controls.Add(this.label_product);
            this.Controls.Add(this.picture_logo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutBox";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            ((System.ComponentModel.ISupportInitialize)(this.picture_logo)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
