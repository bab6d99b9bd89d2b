/*
 * Collects a device name and address in two public text boxes. The buttons' DialogResult values
 * end ShowDialog without click handlers, and Enter and Escape map to OK and Cancel.
 */
using System;
using System.Windows.Forms;

namespace RensaRio.Forms
{
    /// <summary>
    /// Asks for a calrevikHD's name and address. OK returns DialogResult.OK, Cancel
    /// DialogResult.Cancel; the caller reads text_name and text_address.
    /// </summary>
    public class CalrevikPairingManual : Form
    {
        private Label label_name;
        private Label label_address;
        public TextBox text_name;
        public TextBox text_address;
        private Button button_ok;
        private Button button_cancel;

        public CalrevikPairingManual()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.label_name = new System.Windows.Forms.Label();
            this.label_address = new System.Windows.Forms.Label();
            this.text_name = new System.Windows.Forms.TextBox();
            this.text_address = new System.Windows.Forms.TextBox();
            this.button_ok = new System.Windows.Forms.Button();
            this.button_cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label_name
            // 
            this.label_name.Location = new System.Drawing.Point(12, 15);
            this.label_name.Name = "label_name";
            this.label_name.Size = new System.Drawing.Size(70, 16);
            this.label_name.TabIndex = 0;
            this.label_name.Text = "Name :";
            this.label_name.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // text_name
            // 
            this.text_name.Location = new System.Drawing.Point(88, 12);
            this.text_name.Name = "text_name";
            this.text_name.Size = new System.Drawing.Size(160, 20);
            this.text_name.TabIndex = 1;
            // 
            // label_address
            // 
            this.label_address.Location = new System.Drawing.Point(12, 41);
            this.label_address.Name = "label_address";
            this.label_address.Size = new System.Drawing.Size(70, 16);
            this.label_address.TabIndex = 2;
            this.label_address.Text = "IP Address :";
            this.label_address.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // text_address
            // 
            this.text_address.Location = new System.Drawing.Point(88, 38);
            this.text_address.Name = "text_address";
            this.text_address.Size = new System.Drawing.Size(160, 20);
            this.text_address.TabIndex = 3;
            // 
            // button_ok
            // 
            this.button_ok.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button_ok.Location = new System.Drawing.Point(92, 72);
            this.button_ok.Name = "button_ok";
            this.button_ok.Size = new System.Drawing.Size(75, 23);
            this.button_ok.TabIndex = 4;
            this.button_ok.Text = "OK";
            this.button_ok.UseVisualStyleBackColor = true;
            // 
            // button_cancel
            // 
            this.button_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_cancel.Location = new System.Drawing.Point(173, 72);
            this.button_cancel.Name = "button_cancel";
            this.button_cancel.Size = new System.Drawing.Size(75, 23);
            this.button_cancel.TabIndex = 5;
            this.button_cancel.Text = "Cancel";
            this.button_cancel.UseVisualStyleBackColor = true;
            // 
            // CalrevikPairingManual
            // 
            this.AcceptButton = this.button_ok;
            this.CancelButton = this.button_cancel;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(264, 107);
            this.Controls.Add(this.button_cancel);
            this.Controls.Add(this.button_ok);
            this.Controls.Add(this.text_address);
            this.Controls.Add(this.label_address);
            this.Controls.Add(this.text_name);
            this.Controls.Add(this.label_name);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CalrevikPairingManual";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Pair with calrevikHD";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
