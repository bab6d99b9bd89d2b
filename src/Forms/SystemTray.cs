/*
 * Hosts the notify icon and its context menu from a form that never shows, since it is minimized,
 * fully transparent and kept out of the taskbar. The constructor shows a splash, creates the
 * shared Collaboration form, registers itself in Program.context and sets the paired flag from the
 * registry's "paired" value before showing a balloon. Load starts the pairing service and
 * FormClosed stops it, so the service lives as long as this form. Icon clicks and menu items act
 * through Program.context: they show or hide the collaboration form, end collaboration, open the
 * about and update dialogs, or exit.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using RensaRio.Tools;
using RensaRio.Forms;


namespace RensaRio.Forms
{
    public class SystemTray : Form
    {
        private IContainer components;
        private ContextMenuStrip menu_popup;
        private ToolStripMenuItem menu_exit;
        private ToolStripMenuItem menu_pair;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem menu_about;
        private ToolStripComboBox menucombo_pairing;
        private ToolStripMenuItem menu_enterip;
        private ToolStripSeparator toolStripSeparator3;
        public NotifyIcon icon_notify;
        public ToolStripMenuItem menu_collaborate;
        public ToolStripMenuItem menu_stopcollaborating;
        private ToolStripMenuItem menu_updates;

        public SystemTray()
        {
            this.InitializeComponent();

            Splash splash = new Splash();
            splash.Show();

            // Created in the constructor, before any click can arrive; icon_notify_MouseClick and
            // menu_collaborate_Click use it without a null check.
            Program.context.form_collaboration = new Collaboration();
            Program.context.systemtray = this;
            // The paired flag is restored from the registry on each start.
            if (Program.context.zRegistry.GetBool("paired"))
            {
                Program.context.SetPaired(true);
            }
            else
            {
                Program.context.SetPaired(false);
            }

            icon_notify.BalloonTipText = "calrevikShare is running";
            icon_notify.BalloonTipTitle = "calrevikShare";
            // The 3000 passed here is the requested balloon timeout in milliseconds.
            icon_notify.ShowBalloonTip(3000);

        }

        private void menu_exit_Click(object sender, EventArgs e)
        {
            // Collaboration is ended before Close, so it stops before FormClosed stops the pairing
            // service.
            Program.context.SetCollaborating(false);
            Close();
        }

        private void menu_about_Click(object sender, EventArgs e)
        {
            AboutBox ab = new AboutBox();
            ab.Show();
        }

        private void menu_pair_Click(object sender, EventArgs e)
        {
        }

        private void menu_collaborate_Click(object sender, EventArgs e)
        {
            Program.context.form_collaboration.Show();
            Program.context.form_collaboration.BringToFront();
        }

        private void menu_stopcollaborating_Click(object sender, EventArgs e)
        {
            Program.context.SetCollaborating(false);
        }

        private void menu_restart_Click(object sender, EventArgs e)
        {
            Program.context.zRestAPI.Restart();
        }

        private void menu_popup_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        /// <summary>
        /// Also wired to MouseDoubleClick. On the left button, a hidden, minimized or maximized
        /// window is restored to normal and activated. A visible window in normal state is hidden.
        /// A double click raises MouseClick for its first click, which has toggled already, so its
        /// own event (two clicks) is left out.
        /// </summary>
        private void icon_notify_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && e.Clicks < 2)
            {
                Form f = Program.context.form_collaboration;

                if (!f.Visible || (f.WindowState != FormWindowState.Normal))
                {
                    f.Show();
                    f.BringToFront();
                    f.WindowState = FormWindowState.Normal;
                    f.Activate();
                }
                else
                {
                    f.Hide();
                }
            }
        }

        private void menu_updates_Click(object sender, EventArgs e)
        {
            Update uf = new Update();
            // ShowDialog blocks the tray form's handlers until the update window closes, whereas
            // the about box is shown modelessly.
            uf.ShowDialog();
        }

        private void SystemTray_Load(object sender, EventArgs e)
        {
            // Started on Load rather than in the constructor, so Program.context.systemtray and
            // form_collaboration are already set when the service begins.
            Program.context.servicepairing.Start();
        }

        private void SystemTray_FormClosed(object sender, FormClosedEventArgs e)
        {
            Program.context.servicepairing.Stop();
        }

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SystemTray));
            this.icon_notify = new System.Windows.Forms.NotifyIcon(this.components);
            this.menu_popup = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menu_pair = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_enterip = new System.Windows.Forms.ToolStripMenuItem();
            this.menucombo_pairing = new System.Windows.Forms.ToolStripComboBox();
            this.menu_stopcollaborating = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_collaborate = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.menu_updates = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.menu_about = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_exit = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_popup.SuspendLayout();
            this.SuspendLayout();
            // 
            // icon_notify
            // 
            this.icon_notify.BalloonTipText = "Test of Text";
            this.icon_notify.BalloonTipTitle = "Title!";
            this.icon_notify.ContextMenuStrip = this.menu_popup;
            this.icon_notify.Icon = ((System.Drawing.Icon)(resources.GetObject("icon_notify.Icon")));
            this.icon_notify.Text = "calrevikShare";
            this.icon_notify.Visible = true;
            this.icon_notify.MouseClick += new System.Windows.Forms.MouseEventHandler(this.icon_notify_MouseClick);
            this.icon_notify.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.icon_notify_MouseClick);
            // 
            // menu_popup
            // 
            this.menu_popup.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menu_pair,
            this.menu_stopcollaborating,
            this.menu_collaborate,
            this.toolStripSeparator1,
            this.menu_updates,
            this.toolStripSeparator3,
            this.menu_about,
            this.menu_exit});
            this.menu_popup.Name = "menu_popup";
            this.menu_popup.Size = new System.Drawing.Size(174, 148);
            this.menu_popup.Opening += new System.ComponentModel.CancelEventHandler(this.menu_popup_Opening);
            // 
            // menu_pair
            // 
            this.menu_pair.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menu_enterip,
            this.menucombo_pairing});
            this.menu_pair.Name = "menu_pair";
            this.menu_pair.Size = new System.Drawing.Size(173, 22);
            this.menu_pair.Text = "Pair with calrevikHD";
            this.menu_pair.Visible = false;
            this.menu_pair.Click += new System.EventHandler(this.menu_pair_Click);
            // 
            // menu_enterip
            // 
            this.menu_enterip.Name = "menu_enterip";
            this.menu_enterip.Size = new System.Drawing.Size(181, 22);
            this.menu_enterip.Text = "Enter IP Address";
            // 
            // menucombo_pairing
            // 
            this.menucombo_pairing.Name = "menucombo_pairing";
            this.menucombo_pairing.Size = new System.Drawing.Size(121, 23);
            this.menucombo_pairing.Visible = false;
            // 
            // menu_stopcollaborating
            // 
            this.menu_stopcollaborating.Name = "menu_stopcollaborating";
            this.menu_stopcollaborating.Size = new System.Drawing.Size(173, 22);
            this.menu_stopcollaborating.Text = "Stop Collaborating";
            this.menu_stopcollaborating.Visible = false;
            this.menu_stopcollaborating.Click += new System.EventHandler(this.menu_stopcollaborating_Click);
            // 
            // menu_collaborate
            // 
            this.menu_collaborate.Name = "menu_collaborate";
            this.menu_collaborate.Size = new System.Drawing.Size(173, 22);
            this.menu_collaborate.Text = "Open calrevikShare";
            this.menu_collaborate.Click += new System.EventHandler(this.menu_collaborate_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(170, 6);
            // 
            // menu_updates
            // 
            this.menu_updates.Name = "menu_updates";
            this.menu_updates.Size = new System.Drawing.Size(173, 22);
            this.menu_updates.Text = "Check for Updates";
            this.menu_updates.Click += new System.EventHandler(this.menu_updates_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(170, 6);
            // 
            // menu_about
            // 
            this.menu_about.Name = "menu_about";
            this.menu_about.Size = new System.Drawing.Size(173, 22);
            this.menu_about.Text = "About...";
            this.menu_about.Click += new System.EventHandler(this.menu_about_Click);
            // 
            // menu_exit
            // 
            this.menu_exit.Name = "menu_exit";
            this.menu_exit.Size = new System.Drawing.Size(173, 22);
            this.menu_exit.Text = "Exit";
            this.menu_exit.Click += new System.EventHandler(this.menu_exit_Click);
            // 
            // SystemTray
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "SystemTray";
            this.Opacity = 0D;
            this.ShowInTaskbar = false;
            this.Text = "Hidden Menu";
            this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.SystemTray_FormClosed);
            this.Load += new System.EventHandler(this.SystemTray_Load);
            this.menu_popup.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
