/*
 * Main MDI window. Its menus open the sending, contacts and settings forms, open the purchase and
 * test pages, and show a credit report. When the window is created, and on each timer tick, it
 * asks the gateway for credits through Functions.CheckConnection, stores the result globally and
 * writes the user and credits into the status bar. Texts come from the language manager on load
 * and again whenever the selected language changes, and closing asks for confirmation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using SydaDor.Net.SmsHttp;
using System.Web;
using SMSSenderApplication.Core.Classes;

namespace SMSSenderApplication.Core
{
	public class frmMainStandard : System.Windows.Forms.Form
	{
		private IContainer components;
		/// <summary>
		/// The designer settings enable it at 60 000 ms; LegaProcedureAEventi then resets or
		/// disables it from the configuration.
		/// </summary>
		private Timer timer;
		private MenuStrip menu;
		private ToolStripMenuItem mnuSendSMS;
		private ToolStripMenuItem mnuSendSMSSingle;
		private ToolStripMenuItem mnuSendSMSFromContactsList;
		private ToolStripMenuItem mnuSendSMSFromExternalList;
		private ToolStripMenuItem mnuCredits;
		private ToolStripMenuItem mnuContacts;
		private ToolStripMenuItem mnuSettings;
		private ToolStripMenuItem mnuInfo;
		private ToolStripMenuItem mnuExit;
		private ToolStripMenuItem mnuCreditsPurchase;
		private ToolStripMenuItem mnuCreditsChek;
		private ToolStripSeparator mnuCreditsSep1;
		private ToolStripMenuItem mnuCreditRequestTestArea;
		private StatusStrip statusStrip;
		private ToolStripStatusLabel tsslUser;
		private ToolStripStatusLabel tsslCredits;
		private ToolStripStatusLabel tsslSpace1;
		private ToolTip toolTip;

		public frmMainStandard()
		{
			// Must run first, because the next two calls use the timer and status labels it
			// creates.
			InitializeComponent();

			LegaProcedureAEventi();

			// The first credit check runs inside the constructor, so the window waits for the
			// gateway reply before it appears.
			CheckApplicationForStatusBar();
		}

		private void LegaProcedureAEventi()
		{
			ProjectClassParameters.LanguageManager.SelectedLanguageChanged +=
				new MultiLanguage.SelectedLanguageChangedEventHandler(LanguageManager_SelectedLanguageChanged);
			this.Closing += new CancelEventHandler(Form_OnClosing);

			// CreditCheckTimerInterval is in minutes, so 5 becomes 5 × 60 × 1000 = 300 000 ms.
			if (ProjectClassParameters.Configuration.CreditCheckAuto)
			{
				this.timer.Interval = ProjectClassParameters.Configuration.CreditCheckTimerInterval * 60 * 1000;
			}
			else
			{
				// This stops the periodic checks; the one-time check in the constructor still
				// happens.
				this.timer.Enabled = false;
			}
		}

		private void CheckApplicationForStatusBar()
		{
			CountryCreditsCollection credits = null;
			Boolean connection = Functions.CheckConnection(out credits);
			ProjectClassParameters.Credits = credits;

			// The user name is shown only with both a successful connection and at least one
			// country entry; otherwise the label reads #NOT CONNECTED#.
			if (connection && credits.Count > 0)
			{
				this.tsslUser.Text = String.Format(
					ProjectClassParameters.LanguageManager.GetString("frmMainStandard~StatusStrip000"),
					ProjectClassParameters.Configuration.Username
					);

				// Drops the first Environment.NewLine.Length characters, two on Windows, treating
				// them as the leading line break of the collection text.
				this.tsslCredits.ToolTipText = credits.ToString().Substring(Environment.NewLine.Length);
			}
			else
			{
				this.tsslUser.Text = String.Format(
					ProjectClassParameters.LanguageManager.GetString("frmMainStandard~StatusStrip000"),
					"#NOT CONNECTED#"
					);

				this.tsslCredits.ToolTipText = "";
			}
		}

		/// <summary>
		/// Builds the text of the credit report: a name line and a user line, then one heading and
		/// detail pair for the state found.
		/// </summary>
		private string CheckApplicationStatus()
		{
			CountryCreditsCollection credits = null;
			Boolean connection = Functions.CheckConnection(out credits);
			ProjectClassParameters.Credits = credits;
			String messageStatus = String.Format("{0}{1}", ProjectClassParameters.ProjectName, Environment.NewLine);

			messageStatus += String.Format(ProjectClassParameters.LanguageManager.GetString("frmMainStandard~CheckStatus000"),
				ProjectClassParameters.Configuration.Username, Environment.NewLine);

			if (connection)
			{
				// Zero credits is tested before low credits, so the low branch runs only when
				// CheckZeroCredits is false.
				if (credits.CheckZeroCredits())
				{
					messageStatus += String.Format(ProjectClassParameters.LanguageManager.GetString("frmMainStandard~CheckStatus001"),
						Environment.NewLine);

					messageStatus += String.Format(ProjectClassParameters.LanguageManager.GetString("frmMainStandard~CheckStatus002"),
						credits.ToString(), Environment.NewLine);
				}
				else if (credits.CheckLowCredits())
				{
					messageStatus += String.Format(ProjectClassParameters.LanguageManager.GetString("frmMainStandard~CheckStatus003"),
						Environment.NewLine);

					messageStatus += String.Format(ProjectClassParameters.LanguageManager.GetString("frmMainStandard~CheckStatus004"),
						credits.ToString(), Environment.NewLine);
				}
				else
				{
					messageStatus += String.Format(ProjectClassParameters.LanguageManager.GetString("frmMainStandard~CheckStatus005"),
						Environment.NewLine);

					messageStatus += String.Format(ProjectClassParameters.LanguageManager.GetString("frmMainStandard~CheckStatus006"),
						credits.ToString(), Environment.NewLine);
				}
			}
			else
			{
				messageStatus += String.Format(ProjectClassParameters.LanguageManager.GetString("frmMainStandard~CheckStatus007"),
					Environment.NewLine);

				messageStatus += String.Format(ProjectClassParameters.LanguageManager.GetString("frmMainStandard~CheckStatus008"),
					Environment.NewLine);
			}
			return messageStatus;
		}

		/// <summary>
		/// The three send items differ only in the SendType passed to Start; each sender form is a
		/// child of this window.
		/// </summary>
		private void mnuSendSMSSingle_Click(object sender, EventArgs e)
		{
			frmSender frmSender = new frmSender();
			frmSender.MdiParent = this;
			frmSender.Start(SendType.Single);
		}

		private void mnuSendSMSFromContactsList_Click(object sender, EventArgs e)
		{
			frmSender frmSender = new frmSender();
			frmSender.MdiParent = this;
			frmSender.Start(SendType.ContactsList);
		}

		private void mnuSendSMSFromExternalList_Click(object sender, EventArgs e)
		{
			frmSender frmSender = new frmSender();
			frmSender.MdiParent = this;
			frmSender.Start(SendType.ExternalList);
		}

		private void mnuCreditsPurchase_Click(object sender, EventArgs e)
		{
			// Does nothing when no purchase URL is set; otherwise Process.Start opens it with the
			// system's handler for that address.
			if (!String.IsNullOrEmpty(ProjectClassParameters.URLPurchaseCredits))
			{
				Process.Start(ProjectClassParameters.URLPurchaseCredits);
			}
		}
		
		private void mnuCreditsChek_Click(object sender, EventArgs e)
		{
			String creditStatus = CheckApplicationStatus();

			MessageBox.Show(
				creditStatus,
				ProjectClassParameters.ProjectName,
				MessageBoxButtons.OK,
				MessageBoxIcon.Information
				);
		}

		private void mnuCreditRequestTestArea_Click(object sender, EventArgs e)
		{
			if (!String.IsNullOrEmpty(ProjectClassParameters.URLTestArea))
			{
				Process.Start(ProjectClassParameters.URLTestArea);
			}
		}

		private void mnuContacts_Click(object sender, EventArgs e)
		{
			frmManageContacts frmMC = new frmManageContacts();
			frmMC.MdiParent = this;
			frmMC.Start(false);
		}

		private void mnuSettings_Click(object sender, EventArgs e)
		{
			// Not given an MDI parent, unlike the sender and contacts forms opened from the menu.
			frmConfiguration ofrmConfiguration = new frmConfiguration();
			ofrmConfiguration.Start(true);
		}

		private void mnuInfo_Click(object sender, EventArgs e)
		{
			MessageBox.Show(String.Format("{0}{1}{2}", ProjectClassParameters.ProjectName, Environment.NewLine, ProjectClassParameters.CompanyName), ProjectClassParameters.ProjectName, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		private void mnuExit_Click(object sender, EventArgs e)
		{
			// Close raises Closing, so the exit item also goes through the confirmation below.
			this.Close();
		}

		private void Form_OnClosing(object sender, CancelEventArgs e)
		{
			// The default button is No, so pressing Enter keeps the application open.
			if (MessageBox.Show(
				ProjectClassParameters.LanguageManager.GetString("frmMainStandard~MessageBox000"),
				ProjectClassParameters.ProjectName,
				MessageBoxButtons.YesNo,
				MessageBoxIcon.Question,
				MessageBoxDefaultButton.Button2
				) == DialogResult.No)
			{
				e.Cancel = true;
				return;
			}
		}

		/// <summary>
		/// Applies the same texts as the language change handler; Load covers the first display.
		/// </summary>
		private void frmMainStandard_Load(object sender, EventArgs e)
		{
			this.Text = ProjectClassParameters.LanguageManager.GetString("frmMainStandard~FormCaption");
			MultiLanguage.ChangeLanguage(this, ProjectClassParameters.LanguageManager.SelectedLanguage);
			MultiLanguage.ChangeMenuLanguage(this, this.menu, ProjectClassParameters.LanguageManager.SelectedLanguage);
		}

		private void LanguageManager_SelectedLanguageChanged(Languages language)
		{
			this.Text = ProjectClassParameters.LanguageManager.GetString("frmMainStandard~FormCaption");
			MultiLanguage.ChangeLanguage(this, ProjectClassParameters.LanguageManager.SelectedLanguage);
			MultiLanguage.ChangeMenuLanguage(this, this.menu, ProjectClassParameters.LanguageManager.SelectedLanguage);
		}

		/// <summary>
		/// Windows Forms timers tick on the UI thread, so the window does not respond while the
		/// gateway answers.
		/// </summary>
		private void timer_Tick(object sender, EventArgs e)
		{
			CheckApplicationForStatusBar();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the layout: it creates the menus, status labels and timer, applies text and
		/// positions from the form's resources, and wires every menu Click handler plus Load. The
		/// spring label between the user and credits labels pushes the credits label to the right
		/// edge. IsMdiContainer lets the menu handlers host child forms.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new global::System.ComponentModel.Container();
			global::System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMainStandard));
			this.timer = new global::System.Windows.Forms.Timer(this.components);
			this.menu = new global::System.Windows.Forms.MenuStrip();
			this.mnuSendSMS = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuSendSMSSingle = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuSendSMSFromContactsList = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuSendSMSFromExternalList = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCredits = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCreditsPurchase = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCreditsChek = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCreditsSep1 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuCreditRequestTestArea = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuContacts = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuSettings = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuInfo = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuExit = new System.Windows.Forms.ToolStripMenuItem();
			this.statusStrip = new global::System.Windows.Forms.StatusStrip();
			this.tsslUser = new global::System.Windows.Forms.ToolStripStatusLabel();
			this.tsslSpace1 = new global::System.Windows.Forms.ToolStripStatusLabel();
			this.tsslCredits = new global::System.Windows.Forms.ToolStripStatusLabel();
			this.toolTip = new global::System.Windows.Forms.ToolTip(this.components);
			this.menu.SuspendLayout();
			this.statusStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// timer
			// 
			this.timer.Enabled = true;
			this.timer.Interval = 60000;
			this.timer.Tick += new global::System.EventHandler(this.timer_Tick);
			// 
			// menu
			// 
			this.menu.Items.AddRange(new global::System.Windows.Forms.ToolStripItem[] {
            this.mnuSendSMS,
            this.mnuCredits,
            this.mnuContacts,
            this.mnuSettings,
            this.mnuInfo,
            this.mnuExit});
			resources.ApplyResources(this.menu, "menu");
			this.menu.Name = "menu";
			// 
			// mnuSendSMS
			// 
			this.mnuSendSMS.DropDownItems.AddRange(new global::System.Windows.Forms.ToolStripItem[] {
            this.mnuSendSMSSingle,
            this.mnuSendSMSFromContactsList,
            this.mnuSendSMSFromExternalList});
			this.mnuSendSMS.Name = "mnuSendSMS";
			resources.ApplyResources(this.mnuSendSMS, "mnuSendSMS");
			// 
			// mnuSendSMSSingle
			// 
			this.mnuSendSMSSingle.Name = "mnuSendSMSSingle";
			resources.ApplyResources(this.mnuSendSMSSingle, "mnuSendSMSSingle");
			this.mnuSendSMSSingle.Click += new System.EventHandler(this.mnuSendSMSSingle_Click);
			// 
			// mnuSendSMSFromContactsList
			// 
			this.mnuSendSMSFromContactsList.Name = "mnuSendSMSFromContactsList";
			resources.ApplyResources(this.mnuSendSMSFromContactsList, "mnuSendSMSFromContactsList");
			this.mnuSendSMSFromContactsList.Click += new System.EventHandler(this.mnuSendSMSFromContactsList_Click);
			// 
			// mnuSendSMSFromExternalList
			// 
			this.mnuSendSMSFromExternalList.Name = "mnuSendSMSFromExternalList";
			resources.ApplyResources(this.mnuSendSMSFromExternalList, "mnuSendSMSFromExternalList");
			this.mnuSendSMSFromExternalList.Click += new System.EventHandler(this.mnuSendSMSFromExternalList_Click);
			// 
			// mnuCredits
			// 
			this.mnuCredits.DropDownItems.AddRange(new global::System.Windows.Forms.ToolStripItem[] {
            this.mnuCreditsPurchase,
            this.mnuCreditsChek,
            this.mnuCreditsSep1,
            this.mnuCreditRequestTestArea});
			this.mnuCredits.Name = "mnuCredits";
			resources.ApplyResources(this.mnuCredits, "mnuCredits");
			// 
			// mnuCreditsPurchase
			// 
			this.mnuCreditsPurchase.Name = "mnuCreditsPurchase";
			resources.ApplyResources(this.mnuCreditsPurchase, "mnuCreditsPurchase");
			this.mnuCreditsPurchase.Click += new System.EventHandler(this.mnuCreditsPurchase_Click);
			// 
			// mnuCreditsChek
			// 
			this.mnuCreditsChek.Name = "mnuCreditsChek";
			resources.ApplyResources(this.mnuCreditsChek, "mnuCreditsChek");
			this.mnuCreditsChek.Click += new System.EventHandler(this.mnuCreditsChek_Click);
			// 
			// mnuCreditsSep1
			// 
			this.mnuCreditsSep1.Name = "mnuCreditsSep1";
			resources.ApplyResources(this.mnuCreditsSep1, "mnuCreditsSep1");
			// 
			// mnuCreditRequestTestArea
			// 
			this.mnuCreditRequestTestArea.Name = "mnuCreditRequestTestArea";
			resources.ApplyResources(this.mnuCreditRequestTestArea, "mnuCreditRequestTestArea");
			this.mnuCreditRequestTestArea.Click += new System.EventHandler(this.mnuCreditRequestTestArea_Click);
			// 
			// mnuContacts
			// 
			this.mnuContacts.Name = "mnuContacts";
			resources.ApplyResources(this.mnuContacts, "mnuContacts");
			this.mnuContacts.Click += new System.EventHandler(this.mnuContacts_Click);
			// 
			// mnuSettings
			// 
			this.mnuSettings.Name = "mnuSettings";
			resources.ApplyResources(this.mnuSettings, "mnuSettings");
			this.mnuSettings.Click += new System.EventHandler(this.mnuSettings_Click);
			// 
			// mnuInfo
			// 
			this.mnuInfo.Name = "mnuInfo";
			resources.ApplyResources(this.mnuInfo, "mnuInfo");
			this.mnuInfo.Click += new System.EventHandler(this.mnuInfo_Click);
			// 
			// mnuExit
			// 
			this.mnuExit.Name = "mnuExit";
			resources.ApplyResources(this.mnuExit, "mnuExit");
			this.mnuExit.Click += new System.EventHandler(this.mnuExit_Click);
			// 
			// statusStrip
			// 
			this.statusStrip.Items.AddRange(new global::System.Windows.Forms.ToolStripItem[] {
            this.tsslUser,
            this.tsslSpace1,
            this.tsslCredits});
			resources.ApplyResources(this.statusStrip, "statusStrip");
			this.statusStrip.Name = "statusStrip";
			this.statusStrip.ShowItemToolTips = true;
			// 
			// tsslUser
			// 
			this.tsslUser.Name = "tsslUser";
			resources.ApplyResources(this.tsslUser, "tsslUser");
			// 
			// tsslSpace1
			// 
			this.tsslSpace1.Name = "tsslSpace1";
			resources.ApplyResources(this.tsslSpace1, "tsslSpace1");
			this.tsslSpace1.Spring = true;
			// 
			// tsslCredits
			// 
			this.tsslCredits.Name = "tsslCredits";
			resources.ApplyResources(this.tsslCredits, "tsslCredits");
			// 
			// frmMainStandard
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.statusStrip);
			this.Controls.Add(this.menu);
			this.IsMdiContainer = true;
			this.MainMenuStrip = this.menu;
			this.MaximizeBox = false;
			this.Name = "frmMainStandard";
			this.Load += new global::System.EventHandler(this.frmMainStandard_Load);
			this.menu.ResumeLayout(false);
			this.menu.PerformLayout();
			this.statusStrip.ResumeLayout(false);
			this.statusStrip.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
