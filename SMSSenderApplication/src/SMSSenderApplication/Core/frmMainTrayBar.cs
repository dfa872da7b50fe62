/*
 * Keeps the application running as a hidden form with no taskbar entry, whose tray icon holds the
 * context menu for the sender, contacts and settings dialogs, the credit web pages, info and exit.
 * The constructor builds the controls, then LegaProcedureAEventi attaches the remaining handlers
 * and sets up the credit timer from the shared ProjectClassParameters configuration.
 * CheckApplicationStatus runs on each timer tick and from the credit-check menu item. It queries
 * the connection, stores the returned credits in ProjectClassParameters.Credits, swaps the tray
 * icon to match and builds a localized status text. Closing asks for a Yes/No confirmation, and
 * language changes re-localize the caption and the menu.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

using SMSSenderApplication.Core;
using SMSSenderApplication.Core.Classes;

namespace SMSSenderApplication.Core
{
	public class frmMainTrayBar : System.Windows.Forms.Form
	{
		/// <summary>
		/// Owns contextMenu, notifyIcon and timer, which are all created with it, so disposing it
		/// in Dispose also releases the tray icon and stops the timer.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.ContextMenuStrip contextMenu;
		private System.Windows.Forms.ToolStripMenuItem cmsSendSMS;
		private System.Windows.Forms.ToolStripMenuItem cmsSendSMSSingle;
		private System.Windows.Forms.ToolStripMenuItem cmsSendSMSFromExternalList;
		private System.Windows.Forms.ToolStripMenuItem cmsCredits;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem cmsSettings;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
		private System.Windows.Forms.ToolStripMenuItem cmsInfo;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
		private System.Windows.Forms.ToolStripMenuItem cmsExit;
		private System.Windows.Forms.NotifyIcon notifyIcon;
		/// <summary>
		/// The designer enables it with a 60000 ms interval, but LegaProcedureAEventi either
		/// replaces that interval or disables it.
		/// </summary>
		private System.Windows.Forms.Timer timer;
		private System.Windows.Forms.ToolStripMenuItem cmsContacts;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem4;
		private System.Windows.Forms.ToolStripMenuItem cmsSendSMSFromContactsList;
		private System.Windows.Forms.ToolStripMenuItem cmsCreditsPurchase;
		private System.Windows.Forms.ToolStripMenuItem cmsCreditsCheck;
		private System.Windows.Forms.ToolStripSeparator cmsCreditsSep1;
		private System.Windows.Forms.ToolStripMenuItem cmsCreditsRequestTestArea;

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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMainTrayBar));
			this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.cmsSendSMS = new System.Windows.Forms.ToolStripMenuItem();
			this.cmsSendSMSSingle = new System.Windows.Forms.ToolStripMenuItem();
			this.cmsSendSMSFromContactsList = new System.Windows.Forms.ToolStripMenuItem();
			this.cmsSendSMSFromExternalList = new System.Windows.Forms.ToolStripMenuItem();
			this.cmsCredits = new System.Windows.Forms.ToolStripMenuItem();
			this.cmsCreditsPurchase = new System.Windows.Forms.ToolStripMenuItem();
			this.cmsCreditsCheck = new System.Windows.Forms.ToolStripMenuItem();
			this.cmsCreditsSep1 = new System.Windows.Forms.ToolStripSeparator();
			this.cmsCreditsRequestTestArea = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
			this.cmsContacts = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
			this.cmsSettings = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
			this.cmsInfo = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
			this.cmsExit = new System.Windows.Forms.ToolStripMenuItem();
			this.notifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
			this.timer = new System.Windows.Forms.Timer(this.components);
			this.contextMenu.SuspendLayout();
			this.SuspendLayout();
			// 
			// contextMenu
			// 
			this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.cmsSendSMS,
				this.cmsCredits,
				this.toolStripMenuItem1,
				this.cmsContacts,
				this.toolStripMenuItem4,
				this.cmsSettings,
				this.toolStripMenuItem2,
				this.cmsInfo,
				this.toolStripMenuItem3,
				this.cmsExit});
			this.contextMenu.Name = "contextMenu";
			resources.ApplyResources(this.contextMenu, "contextMenu");
			// 
			// cmsSendSMS
			// 
			this.cmsSendSMS.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.cmsSendSMSSingle,
				this.cmsSendSMSFromContactsList,
				this.cmsSendSMSFromExternalList});
			this.cmsSendSMS.Name = "cmsSendSMS";
			resources.ApplyResources(this.cmsSendSMS, "cmsSendSMS");
			// 
			// cmsSendSMSSingle
			// 
			this.cmsSendSMSSingle.Name = "cmsSendSMSSingle";
			resources.ApplyResources(this.cmsSendSMSSingle, "cmsSendSMSSingle");
			this.cmsSendSMSSingle.Click += new System.EventHandler(this.cmsSendSMSSingle_Click);
			// 
			// cmsSendSMSFromContactsList
			// 
			this.cmsSendSMSFromContactsList.Name = "cmsSendSMSFromContactsList";
			resources.ApplyResources(this.cmsSendSMSFromContactsList, "cmsSendSMSFromContactsList");
			this.cmsSendSMSFromContactsList.Click += new System.EventHandler(this.cmsSendSMSFromContactsList_Click);
			// 
			// cmsSendSMSFromExternalList
			// 
			this.cmsSendSMSFromExternalList.Name = "cmsSendSMSFromExternalList";
			resources.ApplyResources(this.cmsSendSMSFromExternalList, "cmsSendSMSFromExternalList");
			this.cmsSendSMSFromExternalList.Click += new System.EventHandler(this.cmsSendSMSFromExternalList_Click);
			// 
			// cmsCredits
			// 
			this.cmsCredits.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.cmsCreditsPurchase,
				this.cmsCreditsCheck,
				this.cmsCreditsSep1,
				this.cmsCreditsRequestTestArea});
			this.cmsCredits.Name = "cmsCredits";
			resources.ApplyResources(this.cmsCredits, "cmsCredits");
			// 
			// cmsCreditsPurchase
			// 
			this.cmsCreditsPurchase.Name = "cmsCreditsPurchase";
			resources.ApplyResources(this.cmsCreditsPurchase, "cmsCreditsPurchase");
			this.cmsCreditsPurchase.Click += new System.EventHandler(this.cmsCreditsPurchase_Click);
			// 
			// cmsCreditsCheck
			// 
			this.cmsCreditsCheck.Name = "cmsCreditsCheck";
			resources.ApplyResources(this.cmsCreditsCheck, "cmsCreditsCheck");
			this.cmsCreditsCheck.Click += new System.EventHandler(this.cmsCreditsCheck_Click);
			// 
			// cmsCreditsSep1
			// 
			this.cmsCreditsSep1.Name = "cmsCreditsSep1";
			resources.ApplyResources(this.cmsCreditsSep1, "cmsCreditsSep1");
			// 
			// cmsCreditsRequestTestArea
			// 
			this.cmsCreditsRequestTestArea.Name = "cmsCreditsRequestTestArea";
			resources.ApplyResources(this.cmsCreditsRequestTestArea, "cmsCreditsRequestTestArea");
			this.cmsCreditsRequestTestArea.Click += new System.EventHandler(this.cmsCreditsRequestTestArea_Click);
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
			// 
			// cmsContacts
			// 
			this.cmsContacts.Name = "cmsContacts";
			resources.ApplyResources(this.cmsContacts, "cmsContacts");
			this.cmsContacts.Click += new System.EventHandler(this.cmsContacts_Click);
			// 
			// toolStripMenuItem4
			// 
			this.toolStripMenuItem4.Name = "toolStripMenuItem4";
			resources.ApplyResources(this.toolStripMenuItem4, "toolStripMenuItem4");
			// 
			// cmsSettings
			// 
			this.cmsSettings.Name = "cmsSettings";
			resources.ApplyResources(this.cmsSettings, "cmsSettings");
			// 
			// toolStripMenuItem2
			// 
			this.toolStripMenuItem2.Name = "toolStripMenuItem2";
			resources.ApplyResources(this.toolStripMenuItem2, "toolStripMenuItem2");
			// 
			// cmsInfo
			// 
			this.cmsInfo.Name = "cmsInfo";
			resources.ApplyResources(this.cmsInfo, "cmsInfo");
			// 
			// toolStripMenuItem3
			// 
			this.toolStripMenuItem3.Name = "toolStripMenuItem3";
			resources.ApplyResources(this.toolStripMenuItem3, "toolStripMenuItem3");
			// 
			// cmsExit
			// 
			this.cmsExit.Name = "cmsExit";
			resources.ApplyResources(this.cmsExit, "cmsExit");
			this.cmsExit.Click += new System.EventHandler(this.cmsExit_Click);
			// 
			// notifyIcon
			// 
			this.notifyIcon.ContextMenuStrip = this.contextMenu;
			resources.ApplyResources(this.notifyIcon, "notifyIcon");
			// 
			// timer
			// 
			this.timer.Enabled = true;
			this.timer.Interval = 60000;
			this.timer.Tick += new System.EventHandler(this.timer_Tick);
			// 
			// frmMainTrayBar
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ControlBox = false;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.Name = "frmMainTrayBar";
			this.ShowInTaskbar = false;
			this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
			this.Load += new System.EventHandler(this.frmMainTrayBar_Load);
			this.Resize += new System.EventHandler(this.frmMainTrayBar_Resize);
			this.contextMenu.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		public frmMainTrayBar()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			this.InitializeComponent();
			
			// Must follow InitializeComponent, because it attaches handlers to menu items and
			// changes the timer that InitializeComponent creates.
			LegaProcedureAEventi();
		}

		private void LegaProcedureAEventi()
		{
			// Info, Settings and the closing prompt are hooked up here rather than in
			// InitializeComponent. Without this call those two menu items do nothing and closing
			// asks no question.
			this.cmsInfo.Click += new EventHandler(cmsInfo_Click);
			this.cmsSettings.Click += new EventHandler(cmsSettings_Click);
			this.Closing += new CancelEventHandler(Form_OnClosing);

			ProjectClassParameters.LanguageManager.SelectedLanguageChanged += new MultiLanguage.SelectedLanguageChangedEventHandler(this.LanguageManager_SelectedLanguageChanged);

			// The configured value is in minutes and is converted to milliseconds: 5 gives 5 * 60
			// * 1000 = 300000. With automatic checking off the timer never ticks, and credits are
			// checked only from the menu.
			if (ProjectClassParameters.Configuration.CreditCheckAuto)
				this.timer.Interval = ProjectClassParameters.Configuration.CreditCheckTimerInterval * 60 * 1000;
			else
				this.timer.Enabled = false;
		}

		/// <summary>
		/// Returns the status text and, as a side effect, replaces the tray icon and the shared
		/// credits. The timer caller ignores the text, while the menu caller shows it in a message
		/// box.
		/// </summary>
		private string CheckApplicationStatus()
		{
			CountryCreditsCollection countryCredits = null;
			// The icon shown until now is released once one of the new ones below is set.
			Icon previousIcon = this.notifyIcon.Icon;

			bool statusConnection = Functions.CheckConnection(out countryCredits);
			// Stored whatever the outcome of CheckConnection, so the shared value always reflects
			// the latest check.
			ProjectClassParameters.Credits = countryCredits;

			// The text starts with the project name, then a line formatted from CheckStatus000
			// with the configured username. Two more lines chosen below depend on the result.
			string messageStatus = ProjectClassParameters.ProjectName + Environment.NewLine;

			messageStatus += String.Format(ProjectClassParameters.LanguageManager.GetString("frmMainTrayBar~CheckStatus000"), ProjectClassParameters.Configuration.Username, Environment.NewLine);
			
			if (statusConnection)
			{
				// Zero credits is tested before low credits, so an account at zero gets the
				// low-money icon even if it would also pass the low-credit test.
				if (countryCredits.CheckZeroCredits())
				{
					this.notifyIcon.Icon = new Icon(this.GetType(), "SendSMS_LowMoney.ico");

					messageStatus += String.Format(ProjectClassParameters.LanguageManager.GetString("frmMainTrayBar~CheckStatus001"), Environment.NewLine);
					// countryCredits is passed as a format argument, so its string conversion is
					// what appears in the message.
					messageStatus += String.Format(ProjectClassParameters.LanguageManager.GetString("frmMainTrayBar~CheckStatus002"), countryCredits, Environment.NewLine);
				}
				else if (countryCredits.CheckLowCredits())
				{
					this.notifyIcon.Icon = new Icon(this.GetType(), "SendSMS_Warning.ico");

					messageStatus += String.Format(ProjectClassParameters.LanguageManager.GetString("frmMainTrayBar~CheckStatus003"), Environment.NewLine);
					messageStatus += String.Format(ProjectClassParameters.LanguageManager.GetString("frmMainTrayBar~CheckStatus004"), countryCredits, Environment.NewLine);
				}
				else
				{
					this.notifyIcon.Icon = new Icon(this.GetType(), "SendSMS_OK.ico");

					messageStatus += String.Format(ProjectClassParameters.LanguageManager.GetString("frmMainTrayBar~CheckStatus005"), Environment.NewLine);
					messageStatus += String.Format(ProjectClassParameters.LanguageManager.GetString("frmMainTrayBar~CheckStatus006"), countryCredits, Environment.NewLine);
				}
			}
			else
			{
				this.notifyIcon.Icon = new Icon(this.GetType(), "SendSMS_NoSignal.ico");

				messageStatus += String.Format(ProjectClassParameters.LanguageManager.GetString("frmMainTrayBar~CheckStatus007"), Environment.NewLine);
				messageStatus += String.Format(ProjectClassParameters.LanguageManager.GetString("frmMainTrayBar~CheckStatus008"), Environment.NewLine);
			}

			// Released only after the new icon has been assigned, so the tray never points at a
			// disposed icon. The step is skipped when there was no icon before.
			if (previousIcon != null)
				previousIcon.Dispose();

			return messageStatus;
		}

		void cmsSendSMSSingle_Click(object sender, EventArgs e)
		{
			// Each click opens a new sender form, and the SendType argument selects single,
			// contacts-list or external-list sending.
			frmSender frmSender = new frmSender();
			frmSender.Start(SendType.Single);
		}

		void cmsSendSMSFromContactsList_Click(object sender, EventArgs e)
		{
			frmSender frmSender = new frmSender();
			frmSender.Start(SendType.ContactsList);
		}

		void cmsSendSMSFromExternalList_Click(object sender, EventArgs e)
		{
			frmSender frmSender = new frmSender();
			frmSender.Start(SendType.ExternalList);
		}

		void cmsContacts_Click(object sender, EventArgs e)
		{
			frmManageContacts frmContacts = new frmManageContacts();
			frmContacts.Start(false);
		}

		void cmsSettings_Click(object sender, EventArgs e)
		{
			frmConfiguration form = new frmConfiguration();
			form.Start(true);
		}

		void cmsCreditsPurchase_Click(object sender, EventArgs e)
		{
			// Passing a URL to Process.Start hands it to the shell, which opens it with the
			// default handler.
			System.Diagnostics.Process.Start(ProjectClassParameters.URLPurchaseCredits);
		}

		void cmsCreditsCheck_Click(object sender, EventArgs e)
		{
			string messageStatus = CheckApplicationStatus();

			MessageBox.Show(messageStatus, ProjectClassParameters.ProjectName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}

		void cmsCreditsRequestTestArea_Click(object sender, EventArgs e)
		{
			System.Diagnostics.Process.Start(ProjectClassParameters.URLTestArea);
		}

		void cmsInfo_Click(object sender, EventArgs e)
		{
			MessageBox.Show(String.Format("{0}{1}{2}", ProjectClassParameters.ProjectName, Environment.NewLine, ProjectClassParameters.CompanyName), ProjectClassParameters.ProjectName, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		void cmsExit_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		void timer_Tick(object sender, EventArgs e)
		{
			this.CheckApplicationStatus();
		}

		void frmMainTrayBar_Resize(object sender, System.EventArgs e)
		{
			// The designer starts the form minimized, and hiding it here leaves the tray icon's
			// menu as the way to reach the application.
			if (WindowState == FormWindowState.Minimized)
			{
				this.Hide();
				this.ShowInTaskbar = false;
			}
		}

		void Form_OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// No is the default button, so pressing Enter keeps the application running. Answering
			// No cancels the close, including one started by the Exit item.
			if (MessageBox.Show(
				ProjectClassParameters.LanguageManager.GetString("frmMainTrayBar~MessageBox000"),
				ProjectClassParameters.ProjectName,
				MessageBoxButtons.YesNo,
				MessageBoxIcon.Question,
				MessageBoxDefaultButton.Button2) == DialogResult.No)
			{
				e.Cancel = true;
				return;
			}
		}

		/// <summary>
		/// Sets the caption from the language manager, then the form's controls, then the context
		/// menu. The menu is not in Controls, so it needs its own call.
		/// </summary>
		private void frmMainTrayBar_Load(object sender, System.EventArgs e)
		{
			this.Text = ProjectClassParameters.LanguageManager.GetString("frmMainTrayBar~FormCaption");
			MultiLanguage.ChangeLanguage(this, ProjectClassParameters.LanguageManager.SelectedLanguage);
			MultiLanguage.ChangeContextMenuLanguage(this, this.contextMenu, ProjectClassParameters.LanguageManager.SelectedLanguage); 
		}

		/// <summary>
		/// Repeats the Load steps so the caption and tray menu follow a language change made
		/// elsewhere while the application runs.
		/// </summary>
		private void LanguageManager_SelectedLanguageChanged(Languages language)
		{
			this.Text = ProjectClassParameters.LanguageManager.GetString("frmMainTrayBar~FormCaption");
			MultiLanguage.ChangeLanguage(this, ProjectClassParameters.LanguageManager.SelectedLanguage);
			MultiLanguage.ChangeContextMenuLanguage(this, this.contextMenu, ProjectClassParameters.LanguageManager.SelectedLanguage); 
		}
	}
}
