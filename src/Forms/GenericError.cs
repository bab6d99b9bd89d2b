/*
 * A fixed, screen-centred message dialog whose public label the caller fills, as SingleInstance
 * does in its constructor. OK or Enter closes it.
 */
using System;
using System.Windows.Forms;

namespace RensaRio.Forms
{
    /// <summary>
    /// Shows one error message; the caller sets label_message before showing it.
    /// </summary>
    public class GenericError : Form
    {
        public Label label_message;
        private Button button_ok;

        public GenericError()
        {
            InitializeComponent();
        }

        private void button_ok_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            this.label_message = new System.Windows.Forms.Label();
            this.button_ok = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label_message
            // 
            this.label_message.Location = new System.Drawing.Point(12, 12);
            this.label_message.Name = "label_message";
            this.label_message.Size = new System.Drawing.Size(300, 60);
            this.label_message.TabIndex = 0;
            this.label_message.Text = "{ message }";
            // 
            // button_ok
            // 
            this.button_ok.Location = new System.Drawing.Point(124, 80);
            this.button_ok.Name = "button_ok";
            this.button_ok.Size = new System.Drawing.Size(75, 23);
            this.button_ok.TabIndex = 1;
            this.button_ok.Text = "OK";
            this.button_ok.UseVisualStyleBackColor = true;
            this.button_ok.Click += new System.EventHandler(this.button_ok_Click);
            // 
            // GenericError
            // 
            this.AcceptButton = this.button_ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(324, 115);
            this.Controls.Add(this.button_ok);
            this.Controls.Add(this.label_message);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GenericError";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "calrevikShare";
            this.ResumeLayout(false);

        }
    }
}
