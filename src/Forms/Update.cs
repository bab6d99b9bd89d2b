/*
 * Checks for a newer release when the form loads and offers to install it. Update_Load asks
 * zRestAPI for the online version, download URL and size, and shows them beside the installed
 * version. It enables Download only when the online version parses and is greater.
 * button_download_Click then uses the downloadurl stored during Load, so it depends on Load having
 * run first.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using RensaRio.Tools;

namespace RensaRio.Forms
{
    /// <summary>
    /// Check for Updates: compares the installed version with the one that the update server
    /// (appSettings "updateurl") offers, and downloads and starts a newer installer.
    /// </summary>
    public class Update : Form
    {
        string downloadurl;

        private Label label1;
        private Label label2;
        private Label label_installed;
        private Label label_available;
        private Label label_message;
        private Button button_download;
        private Button button_close;

        public Update()
        {
            InitializeComponent();

            // This stays empty until GetOnlineVersion returns true, and Download is enabled only
            // after that.
            downloadurl = "";
        }

        private void Update_Load(object sender, EventArgs e)
        {
            string version;
            int size;
            Version available;
            zRestAPI rest = new zRestAPI();

            label_installed.Text = Program.context.version;

            if (!rest.GetOnlineVersion(ConfigurationManager.AppSettings["updateurl"], Program.context.GetName(), out version, out downloadurl, out size))
            {
                label_available.Text = "Unknown";
                label_message.Text = "The update server could not be reached.";
            }
            else
            {
                label_available.Text = version + " (" + size + " bytes)";

                // The comparison uses System.Version, so 1.10.0 counts as newer than 1.9.0, which
                // a string comparison would get wrong. An online version that does not parse
                // leaves the program reported as up to date.
                if (Version.TryParse(version, out available) && available > new Version(Program.context.version))
                {
                    label_message.Text = "A newer version is available.";
                    button_download.Enabled = true;
                }
                else
                {
                    label_message.Text = Application.ProductName + " is up to date.";
                }
            }
        }

        /// <summary>
        /// Saves the installer into the temp folder and starts it, then exits so that the
        /// installer can replace this program.
        /// </summary>
        private void button_download_Click(object sender, EventArgs e)
        {
            // The installer keeps the file name from the URL's path; for example, a URL ending in
            // /files/setup.exe becomes setup.exe in the temp folder.
            string filepath = Path.Combine(Path.GetTempPath(), Path.GetFileName(new Uri(downloadurl).LocalPath));
            zRestAPI rest = new zRestAPI();

            if (!rest.Download(downloadurl, filepath))
            {
                label_message.Text = "The download failed.";
                return;
            }

            try
            {
                Process.Start(filepath);
            }
            catch (Exception ex)
            {
                label_message.Text = "Could not start " + filepath + ": " + ex.Message;
                return;
            }

            // Exit is reached only after the installer process has started, so a failed download
            // or launch leaves the program running with the error shown.
            Application.Exit();
        }

        private void button_close_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label_installed = new System.Windows.Forms.Label();
            this.label_available = new System.Windows.Forms.Label();
            this.label_message = new System.Windows.Forms.Label();
            this.button_download = new System.Windows.Forms.Button();
            this.button_close = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(110, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "Installed version :";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label_installed
            // 
            this.label_installed.Location = new System.Drawing.Point(128, 15);
            this.label_installed.Name = "label_installed";
            this.label_installed.Size = new System.Drawing.Size(180, 16);
            this.label_installed.TabIndex = 1;
            this.label_installed.Text = "{ installed }";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(12, 37);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(110, 16);
            this.label2.TabIndex = 2;
            this.label2.Text = "Available version :";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label_available
            // 
            this.label_available.Location = new System.Drawing.Point(128, 37);
            this.label_available.Name = "label_available";
            this.label_available.Size = new System.Drawing.Size(180, 16);
            this.label_available.TabIndex = 3;
            this.label_available.Text = "{ available }";
            // 
            // label_message
            // 
            this.label_message.Location = new System.Drawing.Point(12, 62);
            this.label_message.Name = "label_message";
            this.label_message.Size = new System.Drawing.Size(296, 42);
            this.label_message.TabIndex = 4;
            this.label_message.Text = "{ message }";
            // 
            // button_download
            // 
            this.button_download.Enabled = false;
            this.button_download.Location = new System.Drawing.Point(152, 110);
            this.button_download.Name = "button_download";
            this.button_download.Size = new System.Drawing.Size(75, 23);
            this.button_download.TabIndex = 5;
            this.button_download.Text = "Download";
            this.button_download.UseVisualStyleBackColor = true;
            this.button_download.Click += new System.EventHandler(this.button_download_Click);
            // 
            // button_close
            // 
            this.button_close.Location = new System.Drawing.Point(233, 110);
            this.button_close.Name = "button_close";
            this.button_close.Size = new System.Drawing.Size(75, 23);
            this.button_close.TabIndex = 6;
            this.button_close.Text = "Close";
            this.button_close.UseVisualStyleBackColor = true;
            this.button_close.Click += new System.EventHandler(this.button_close_Click);
            // 
            // Update
            // 
            this.AcceptButton = this.button_close;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(320, 145);
            this.Controls.Add(this.button_close);
            this.Controls.Add(this.button_download);
            this.Controls.Add(this.label_message);
            this.Controls.Add(this.label_available);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label_installed);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Update";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Check for Updates";
            this.Load += new System.EventHandler(this.Update_Load);
            this.ResumeLayout(false);

        }
    }
}
