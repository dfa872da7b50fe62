/*
 * Modal settings dialog that moves values between the controls and the shared
 * ProjectClassParameters.Configuration. Start fills the controls through LoadConfiguration,
 * applies the current language and link targets, then shows the form. OK runs CheckFields and then
 * SaveConfiguration, which writes a fresh Configuration to disk before swapping it into the shared
 * state and the LanguageManager. The language combo and the advanced check box drive the visual
 * state: a language change re-localizes the controls, rebuilds both links and drops back to the
 * collapsed layout that ChangeViewMode draws.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

namespace SMSSenderApplication.Core
{
	///<summary>
	///Summary description for frmConfiguration.
	///</summary>
	public class frmConfiguration : Form
	{
		#region Members

		///<summary>
		///Required designer variable.
		///</summary>
		private Container components = null;
		private Button btnOK;
		private Button btnCancel;
		/// <summary>
		/// Its single link carries the test-area URL as LinkData, set in Start and again after each
		/// language change; the click handler reads that data.
		/// </summary>
		private LinkLabel lnkTestArea;
		private LinkLabel lnkPurchaseCredits;
		private Panel pnlUserSettings;
		private Label lblDefaultSender;
		private TextBox txtDefaultSender;
		/// <summary>
		/// Enabled only while chkCheckCreditAuto is checked; empty text maps to an interval of 0
		/// when saved.
		/// </summary>
		private TextBox txtCreditCheckTimerInterval;
		private Label lblTimerInterval;
		private CheckBox chkShowReport;
		private CheckBox chkCheckCreditAuto;
		/// <summary>
		/// Must parse with int.TryParse, so negative whole numbers pass CheckFields as well.
		/// </summary>
		private TextBox txtCheckCreditLimit;
		private Label lblCkeckCreditLimit;
		private Label lblLanguage;
		private TextBox txtUsername;
		/// <summary>
		/// Items come from the resource file, and the selected text is turned into a language by
		/// MultiLanguage.GetLanguageFromString.
		/// </summary>
		private ComboBox cmbLanguage;
		private Label lblUsername;
		private Label lblPassword;
		/// <summary>
		/// Shows Configuration.DecryptedPassword and is written back to the same property, trimmed,
		/// on save.
		/// </summary>
		private TextBox txtPassword;
		private Label lblTitleUser;
		/// <summary>
		/// Holds the gateway fields and is visible only in the advanced layout.
		/// </summary>
		private Panel pnlSettings;
		private TextBox txtDefaultNationalPrefix;
		private Label lblProgettoSMSUrl;
		private Label lblSendUrl;
		private Label lblCheckCreditUrl;
		private TextBox txtHTTPGatewayURL;
		private TextBox txtSendSmsPage;
		private TextBox txtCheckCreditPage;
		private Label lblDefaultNationalPrefix;
		private Label lblTitleSettings;
		/// <summary>
		/// Switches between the collapsed and advanced layouts through ChangeViewMode.
		/// </summary>
		private CheckBox chkAvanzate;

		#endregion Members

		#region Constructors

		/// <summary>
		/// Modal dialog for editing the account, sender, gateway pages, language and credit-check
		/// settings. The caller opens it through Start, which fills the controls before showing it.
		/// </summary>
		public frmConfiguration()
		{
			InitializeComponent();
			// Runs after InitializeComponent because the handlers it attaches need the buttons and
			// check box to exist already.
			LegaProcedureAEventi();
		}
		
		#endregion

		#region Private Methods
		
		///<summary>
		///Clean up any resources being used.
		///</summary>
		protected override void Dispose(bool disposing)
		{
			// disposing is true on an explicit Dispose call, the only case in which the designer
			// container is released here.
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmConfiguration));
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lnkTestArea = new System.Windows.Forms.LinkLabel();
            this.lnkPurchaseCredits = new System.Windows.Forms.LinkLabel();
            this.pnlUserSettings = new System.Windows.Forms.Panel();
            this.chkAvanzate = new System.Windows.Forms.CheckBox();
            this.lblTitleUser = new System.Windows.Forms.Label();
            this.lblDefaultSender = new System.Windows.Forms.Label();
            this.txtDefaultSender = new System.Windows.Forms.TextBox();
            this.txtCreditCheckTimerInterval = new System.Windows.Forms.TextBox();
            this.lblTimerInterval = new System.Windows.Forms.Label();
            this.chkShowReport = new System.Windows.Forms.CheckBox();
            this.chkCheckCreditAuto = new System.Windows.Forms.CheckBox();
            this.txtCheckCreditLimit = new System.Windows.Forms.TextBox();
            this.lblCkeckCreditLimit = new System.Windows.Forms.Label();
            this.lblLanguage = new System.Windows.Forms.Label();
            this.txtUsername = new System.Windows.Forms.TextBox();
            this.cmbLanguage = new System.Windows.Forms.ComboBox();
            this.lblUsername = new System.Windows.Forms.Label();
            this.lblPassword = new System.Windows.Forms.Label();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.pnlSettings = new System.Windows.Forms.Panel();
            this.lblTitleSettings = new System.Windows.Forms.Label();
            this.txtDefaultNationalPrefix = new System.Windows.Forms.TextBox();
            this.lblProgettoSMSUrl = new System.Windows.Forms.Label();
            this.lblSendUrl = new System.Windows.Forms.Label();
            this.lblCheckCreditUrl = new System.Windows.Forms.Label();
            this.txtHTTPGatewayURL = new System.Windows.Forms.TextBox();
            this.txtSendSmsPage = new System.Windows.Forms.TextBox();
            this.txtCheckCreditPage = new System.Windows.Forms.TextBox();
            this.lblDefaultNationalPrefix = new System.Windows.Forms.Label();
            this.pnlUserSettings.SuspendLayout();
            this.pnlSettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // lnkTestArea
            // 
            resources.ApplyResources(this.lnkTestArea, "lnkTestArea");
            this.lnkTestArea.Name = "lnkTestArea";
            this.lnkTestArea.TabStop = true;
            this.lnkTestArea.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkTestArea_LinkClicked);
            // 
            // lnkPurchaseCredits
            // 
            resources.ApplyResources(this.lnkPurchaseCredits, "lnkPurchaseCredits");
            this.lnkPurchaseCredits.Name = "lnkPurchaseCredits";
            this.lnkPurchaseCredits.TabStop = true;
            this.lnkPurchaseCredits.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkPurchaseCredits_LinkClicked);
            // 
            // pnlUserSettings
            // 
            this.pnlUserSettings.Controls.Add(this.chkAvanzate);
            this.pnlUserSettings.Controls.Add(this.lblTitleUser);
            this.pnlUserSettings.Controls.Add(this.lblDefaultSender);
            this.pnlUserSettings.Controls.Add(this.txtDefaultSender);
            this.pnlUserSettings.Controls.Add(this.txtCreditCheckTimerInterval);
            this.pnlUserSettings.Controls.Add(this.lblTimerInterval);
            this.pnlUserSettings.Controls.Add(this.chkShowReport);
            this.pnlUserSettings.Controls.Add(this.chkCheckCreditAuto);
            this.pnlUserSettings.Controls.Add(this.txtCheckCreditLimit);
            this.pnlUserSettings.Controls.Add(this.lblCkeckCreditLimit);
            this.pnlUserSettings.Controls.Add(this.lblLanguage);
            this.pnlUserSettings.Controls.Add(this.txtUsername);
            this.pnlUserSettings.Controls.Add(this.cmbLanguage);
            this.pnlUserSettings.Controls.Add(this.lblUsername);
            this.pnlUserSettings.Controls.Add(this.lblPassword);
            this.pnlUserSettings.Controls.Add(this.txtPassword);
            resources.ApplyResources(this.pnlUserSettings, "pnlUserSettings");
            this.pnlUserSettings.Name = "pnlUserSettings";
            // 
            // chkAvanzate
            // 
            resources.ApplyResources(this.chkAvanzate, "chkAvanzate");
            this.chkAvanzate.Name = "chkAvanzate";
            this.chkAvanzate.UseVisualStyleBackColor = true;
            this.chkAvanzate.CheckedChanged += new System.EventHandler(this.chkAvanzate_CheckedChanged);
            // 
            // lblTitleUser
            // 
            resources.ApplyResources(this.lblTitleUser, "lblTitleUser");
            this.lblTitleUser.Name = "lblTitleUser";
            // 
            // lblDefaultSender
            // 
            resources.ApplyResources(this.lblDefaultSender, "lblDefaultSender");
            this.lblDefaultSender.Name = "lblDefaultSender";
            // 
            // txtDefaultSender
            // 
            resources.ApplyResources(this.txtDefaultSender, "txtDefaultSender");
            this.txtDefaultSender.Name = "txtDefaultSender";
            // 
            // txtCreditCheckTimerInterval
            // 
            resources.ApplyResources(this.txtCreditCheckTimerInterval, "txtCreditCheckTimerInterval");
            this.txtCreditCheckTimerInterval.Name = "txtCreditCheckTimerInterval";
            // 
            // lblTimerInterval
            // 
            resources.ApplyResources(this.lblTimerInterval, "lblTimerInterval");
            this.lblTimerInterval.Name = "lblTimerInterval";
            // 
            // chkShowReport
            // 
            resources.ApplyResources(this.chkShowReport, "chkShowReport");
            this.chkShowReport.Name = "chkShowReport";
            this.chkShowReport.UseVisualStyleBackColor = true;
            // 
            // chkCheckCreditAuto
            // 
            resources.ApplyResources(this.chkCheckCreditAuto, "chkCheckCreditAuto");
            this.chkCheckCreditAuto.Name = "chkCheckCreditAuto";
            this.chkCheckCreditAuto.UseVisualStyleBackColor = true;
            // 
            // txtCheckCreditLimit
            // 
            resources.ApplyResources(this.txtCheckCreditLimit, "txtCheckCreditLimit");
            this.txtCheckCreditLimit.Name = "txtCheckCreditLimit";
            // 
            // lblCkeckCreditLimit
            // 
            resources.ApplyResources(this.lblCkeckCreditLimit, "lblCkeckCreditLimit");
            this.lblCkeckCreditLimit.Name = "lblCkeckCreditLimit";
            // 
            // lblLanguage
            // 
            resources.ApplyResources(this.lblLanguage, "lblLanguage");
            this.lblLanguage.Name = "lblLanguage";
            // 
            // txtUsername
            // 
            resources.ApplyResources(this.txtUsername, "txtUsername");
            this.txtUsername.Name = "txtUsername";
            // 
            // cmbLanguage
            // 
            this.cmbLanguage.FormattingEnabled = true;
            this.cmbLanguage.Items.AddRange(new object[] {
            resources.GetString("cmbLanguage.Items"),
            resources.GetString("cmbLanguage.Items1"),
            resources.GetString("cmbLanguage.Items2"),
            resources.GetString("cmbLanguage.Items3")});
            resources.ApplyResources(this.cmbLanguage, "cmbLanguage");
            this.cmbLanguage.Name = "cmbLanguage";
            this.cmbLanguage.SelectedIndexChanged += new System.EventHandler(this.cmbLanguage_SelectedIndexChanged);
            // 
            // lblUsername
            // 
            resources.ApplyResources(this.lblUsername, "lblUsername");
            this.lblUsername.Name = "lblUsername";
            // 
            // lblPassword
            // 
            resources.ApplyResources(this.lblPassword, "lblPassword");
            this.lblPassword.Name = "lblPassword";
            // 
            // txtPassword
            // 
            resources.ApplyResources(this.txtPassword, "txtPassword");
            this.txtPassword.Name = "txtPassword";
            // 
            // pnlSettings
            // 
            this.pnlSettings.Controls.Add(this.lblTitleSettings);
            this.pnlSettings.Controls.Add(this.txtDefaultNationalPrefix);
            this.pnlSettings.Controls.Add(this.lblProgettoSMSUrl);
            this.pnlSettings.Controls.Add(this.lblSendUrl);
            this.pnlSettings.Controls.Add(this.lblCheckCreditUrl);
            this.pnlSettings.Controls.Add(this.txtHTTPGatewayURL);
            this.pnlSettings.Controls.Add(this.txtSendSmsPage);
            this.pnlSettings.Controls.Add(this.txtCheckCreditPage);
            this.pnlSettings.Controls.Add(this.lblDefaultNationalPrefix);
            resources.ApplyResources(this.pnlSettings, "pnlSettings");
            this.pnlSettings.Name = "pnlSettings";
            // 
            // lblTitleSettings
            // 
            resources.ApplyResources(this.lblTitleSettings, "lblTitleSettings");
            this.lblTitleSettings.Name = "lblTitleSettings";
            // 
            // txtDefaultNationalPrefix
            // 
            resources.ApplyResources(this.txtDefaultNationalPrefix, "txtDefaultNationalPrefix");
            this.txtDefaultNationalPrefix.Name = "txtDefaultNationalPrefix";
            // 
            // lblProgettoSMSUrl
            // 
            resources.ApplyResources(this.lblProgettoSMSUrl, "lblProgettoSMSUrl");
            this.lblProgettoSMSUrl.Name = "lblProgettoSMSUrl";
            // 
            // lblSendUrl
            // 
            resources.ApplyResources(this.lblSendUrl, "lblSendUrl");
            this.lblSendUrl.Name = "lblSendUrl";
            // 
            // lblCheckCreditUrl
            // 
            resources.ApplyResources(this.lblCheckCreditUrl, "lblCheckCreditUrl");
            this.lblCheckCreditUrl.Name = "lblCheckCreditUrl";
            // 
            // txtHTTPGatewayURL
            // 
            resources.ApplyResources(this.txtHTTPGatewayURL, "txtHTTPGatewayURL");
            this.txtHTTPGatewayURL.Name = "txtHTTPGatewayURL";
            // 
            // txtSendSmsPage
            // 
            resources.ApplyResources(this.txtSendSmsPage, "txtSendSmsPage");
            this.txtSendSmsPage.Name = "txtSendSmsPage";
            // 
            // txtCheckCreditPage
            // 
            resources.ApplyResources(this.txtCheckCreditPage, "txtCheckCreditPage");
            this.txtCheckCreditPage.Name = "txtCheckCreditPage";
            // 
            // lblDefaultNationalPrefix
            // 
            resources.ApplyResources(this.lblDefaultNationalPrefix, "lblDefaultNationalPrefix");
            this.lblDefaultNationalPrefix.Name = "lblDefaultNationalPrefix";
            // 
            // frmConfiguration
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ControlBox = false;
            this.Controls.Add(this.lnkPurchaseCredits);
            this.Controls.Add(this.lnkTestArea);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.pnlUserSettings);
            this.Controls.Add(this.pnlSettings);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "frmConfiguration";
            this.pnlUserSettings.ResumeLayout(false);
            this.pnlUserSettings.PerformLayout();
            this.pnlSettings.ResumeLayout(false);
            this.pnlSettings.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
		}

		#endregion

		#endregion Private Methods

		#region MethodsAndEvents

		/// <summary>
		/// Loads the configuration into the controls, applies the selected language and shows the dialog
		/// </summary>
		public DialogResult Start(bool loadConfiguration)
		{
			// Must run before the language switch below, because selecting a combo item here
			// raises cmbLanguage_SelectedIndexChanged.
			LoadConfiguration(loadConfiguration);
			this.Text = ProjectClassParameters.LanguageManager.GetString("frmConfiguration~FormCaption");
			// Uses the LanguageManager's selected language, which on a first run is whatever it
			// held before this dialog.
			MultiLanguage.ChangeLanguage(this, ProjectClassParameters.LanguageManager.SelectedLanguage);
			lnkTestArea.Links.Clear();
			// The link spans the whole caption, so it has to be rebuilt after every language
			// change alters the text length.
			lnkTestArea.Links.Add(0, lnkTestArea.Text.Length, ProjectClassParameters.URLTestArea);
			lnkPurchaseCredits.Links.Clear();
			lnkPurchaseCredits.Links.Add(0, lnkPurchaseCredits.Text.Length, ProjectClassParameters.URLPurchaseCredits);

			// Returns OK only when the settings were validated and written. The Cancel button or a
			// failed write gives Cancel, and with ControlBox off there is no title-bar close.
			return this.ShowDialog();
		}

		/// <summary>
		/// Collapsed mode hides the gateway panel and pulls the links and buttons up; advanced mode
		/// moves the panel to y = 190 and everything below it down by 118 pixels (198 to 316, form
		/// height 246 to 364).
		/// </summary>
		private void ChangeViewMode(bool advanced)
		{
			if (!advanced)
			{
				pnlUserSettings.Location = new Point(0, 0);
				pnlSettings.Location = new Point(0, 0);
				pnlSettings.Visible = false;
				lnkTestArea.Location = new Point(0, 198);
				// The x positions of the links and buttons are the same in both modes; only their
				// y values and the form height change.
				lnkPurchaseCredits.Location = new Point(174, 198); 
				btnOK.Location = new Point(336, 194);
				btnCancel.Location = new Point(417, 194);
				this.Size = new Size(500, 246);
			}
			else
			{
				pnlUserSettings.Location = new Point(0, 0);
				pnlSettings.Location = new Point(0, 190);
				pnlSettings.Visible = true;
				lnkTestArea.Location = new Point(0, 316);
				lnkPurchaseCredits.Location = new Point(174, 316); 
				btnOK.Location = new Point(336, 312);
				btnCancel.Location = new Point(417, 312);
				this.Size = new Size(500, 364);
			}
		}
		
		#endregion MethodsAndEvents

		#region EventHandlers
		/// <summary>
		/// Associates appropriate methods to events of interface controls 
		/// </summary>
		private void LegaProcedureAEventi()
		{
			// The OK handler is attached here rather than through the designer, so btnOK has no
			// DialogResult and the form stays open when validation fails.
			this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
			this.btnOK.Click += new EventHandler(this.btnOK_Click);
			this.chkCheckCreditAuto.CheckedChanged += new EventHandler(this.chkCheckCreditAuto_CheckedChanged);
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			// The designer also gives this button DialogResult.Cancel, so the result is Cancel
			// either way.
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			// When validation fails the dialog stays open with focus on the first invalid field; a
			// failed save still closes it, returning Cancel.
			if (this.CheckFields())
			{
				if (this.SaveConfiguration())
				{
					this.DialogResult = DialogResult.OK;
				}
				else
				{
					this.DialogResult = DialogResult.Cancel;
				}

				// Reached only after validation passes, so the dialog closes whether the write
				// succeeded or not.
				this.Close();
			}
		}

		/// <summary>
		/// Builds a new Configuration from the controls and replaces the shared one only after it
		/// has been written, so a failed write leaves the current settings untouched.
		/// </summary>
		public bool SaveConfiguration()
		{
			Configuration configuration = new Configuration();

			configuration.Language = MultiLanguage.GetLanguageFromString(this.cmbLanguage.Text);
			configuration.Username = this.txtUsername.Text.Trim();
			configuration.DecryptedPassword = this.txtPassword.Text.Trim();
			configuration.DefaultSender = this.txtDefaultSender.Text.Trim();
			configuration.HTTPGatewayURL = this.txtHTTPGatewayURL.Text.Trim();
			configuration.SendSmsPage = this.txtSendSmsPage.Text.Trim();
			configuration.CreditCheckPage = this.txtCheckCreditPage.Text.Trim();
			// The check limit is an integer; CheckFields rejects any other text.
			configuration.CreditCheckLimit = Convert.ToInt32(this.txtCheckCreditLimit.Text);
			configuration.CreditCheckAuto = this.chkCheckCreditAuto.Checked;
			configuration.ShowReport = this.chkShowReport.Checked;
			configuration.DefaultNationalPrefix = this.txtDefaultNationalPrefix.Text.Trim();
			// An empty interval is stored as 0, matching LoadConfiguration, which shows 0 as an
			// empty box.
			configuration.CreditCheckTimerInterval = (this.txtCreditCheckTimerInterval.Text == string.Empty ? 0 : Convert.ToInt32(this.txtCreditCheckTimerInterval.Text));
			// The MID value is carried over from the configuration that is currently loaded
			// instead of being read from a control.
			configuration.MID = ProjectClassParameters.Configuration.MID;

			// When the write fails, this returns before the shared configuration or language is
			// touched.
			if (!configuration.Serialize(true)) 
			{
				return false;
			}

			ProjectClassParameters.Configuration = configuration;
			// From here on, LanguageManager.GetString calls elsewhere use the saved language.
			ProjectClassParameters.LanguageManager.SelectedLanguage = configuration.Language;

			return true;
		}

		/// <summary>
		/// Always returns true. The parameter chooses between the saved file and fresh defaults; it
		/// is not the value returned.
		/// </summary>
		private bool LoadConfiguration(bool loadConfiguration)
		{
			Configuration configuration;

			// Without a saved file, a new Configuration is built and its MID is set from
			// Functions.GetHashProcessorNumber.
			if (loadConfiguration)
			{
				configuration = Configuration.Deserialize(true);
			}
			else
			{
				configuration = new Configuration();
				configuration.MID = Functions.GetHashProcessorNumber();
			}

			// FindString returns -1 when no item matches, which leaves the combo with no selection
			// and makes CheckFields ask for a language.
			this.cmbLanguage.SelectedIndex = this.cmbLanguage.FindString(configuration.Language.ToString());
			this.txtUsername.Text = configuration.Username;
			this.txtPassword.Text = configuration.DecryptedPassword;
			this.txtDefaultSender.Text = configuration.DefaultSender;
			this.txtHTTPGatewayURL.Text = configuration.HTTPGatewayURL;
			this.txtSendSmsPage.Text = configuration.SendSmsPage;
			this.txtCheckCreditPage.Text = configuration.CreditCheckPage;
			this.txtCheckCreditLimit.Text = configuration.CreditCheckLimit.ToString();
			this.chkCheckCreditAuto.Checked = configuration.CreditCheckAuto;
			this.chkShowReport.Checked = configuration.ShowReport;
			this.txtDefaultNationalPrefix.Text = configuration.DefaultNationalPrefix;
			this.txtCreditCheckTimerInterval.Text = (configuration.CreditCheckTimerInterval == 0 ? string.Empty : configuration.CreditCheckTimerInterval.ToString());
			// Set directly because CheckedChanged fires only when the value changes; if the box
			// was already unchecked, the handler would not run and the field would keep its
			// designer state.
			this.txtCreditCheckTimerInterval.Enabled = this.chkCheckCreditAuto.Checked;

			// The shared configuration is replaced even when the dialog is later cancelled.
			ProjectClassParameters.Configuration = configuration;
			return true;
		}

		/// <summary>
		/// Collects every error into one message, but focuses only the first control that failed,
		/// following the order of the checks.
		/// </summary>
		private bool CheckFields()
		{
			Control control = null;
			// Each message is formatted with Environment.NewLine as its argument, which lets a
			// message end its own line in the combined warning.
			string error = string.Empty;

			if (string.IsNullOrEmpty(this.cmbLanguage.Text))
			{
				error += string.Format(ProjectClassParameters.LanguageManager.GetString("frmConfiguration~ErrorMessage007"), Environment.NewLine);
				if (control == null)
				{
					control = this.cmbLanguage;
				}
			}

			// An empty sender is allowed; a sender that is set must not contain spaces.
			if (!string.IsNullOrEmpty(this.txtDefaultSender.Text) && this.txtDefaultSender.Text.Contains(" "))
			{
				error += string.Format(ProjectClassParameters.LanguageManager.GetString("frmConfiguration~ErrorMessage008"), Environment.NewLine);
				if (control == null)
				{
					control = this.txtDefaultSender;
				}
			}

			if (this.txtHTTPGatewayURL.Text == string.Empty) 
			{
				error += string.Format(ProjectClassParameters.LanguageManager.GetString("frmConfiguration~ErrorMessage002"), Environment.NewLine);
				if (control == null)
				{
					control = this.txtHTTPGatewayURL;
				}
			}

			if (this.txtSendSmsPage.Text == string.Empty) 
			{
				error += string.Format(ProjectClassParameters.LanguageManager.GetString("frmConfiguration~ErrorMessage003"), Environment.NewLine);
				if (control == null)
				{
					control = this.txtSendSmsPage;
				}
			}

			if (this.txtCheckCreditPage.Text == string.Empty) 
			{
				error += string.Format(ProjectClassParameters.LanguageManager.GetString("frmConfiguration~ErrorMessage004"), Environment.NewLine);
				if (control == null)
				{
					control = this.txtCheckCreditPage;
				}
			}

			int number;
			// Any value int accepts passes here. For example, "abc" fails, while "-5" and "0"
			// pass.
			if (!int.TryParse(this.txtCheckCreditLimit.Text, out number))
			{
				error += string.Format(ProjectClassParameters.LanguageManager.GetString("frmConfiguration~ErrorMessage005"), Environment.NewLine);
				if (control == null)
				{
					control = this.txtCheckCreditLimit;
				}
			}

			// The interval is required only when automatic credit checking is on, as a whole number
			// of minutes above 0, the least interval the timer takes.
			if (this.chkCheckCreditAuto.Checked && (!int.TryParse(this.txtCreditCheckTimerInterval.Text, out number) || number <= 0))
			{
				error += string.Format(ProjectClassParameters.LanguageManager.GetString("frmConfiguration~ErrorMessage006"), Environment.NewLine);
				if (control == null)
				{
					control = this.txtCreditCheckTimerInterval;
				}
			}

			if (error != string.Empty)
			{
				MessageBox.Show(error, ProjectClassParameters.ProjectName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				// Never null here, because every branch that appends to error also sets control
				// when it is still unset.
				control.Focus();
				return false;
			}

			return true;
		}

		private void chkCheckCreditAuto_CheckedChanged(object sender, EventArgs e)
		{
			if (!this.chkCheckCreditAuto.Checked)
			{
				// Clearing the box makes SaveConfiguration store an interval of 0 while the
				// automatic check is off.
				this.txtCreditCheckTimerInterval.Text = string.Empty;
				this.txtCreditCheckTimerInterval.Enabled = false;
			}
			else
			{
				// Enabling keeps any text already in the box; an empty box fails CheckFields while
				// the automatic check is on.
				this.txtCreditCheckTimerInterval.Enabled = true;
			}
		}

		private void cmbLanguage_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Localizes using the combo's current text, not the LanguageManager; the stored
			// language changes only when SaveConfiguration succeeds.
			MultiLanguage.ChangeLanguage(this, MultiLanguage.GetLanguageFromString(this.cmbLanguage.Text));
			lnkTestArea.Links.Clear();
			// Rebuilt for the same reason as in Start: the caption length can change with the
			// language.
			lnkTestArea.Links.Add(0, lnkTestArea.Text.Length, ProjectClassParameters.URLTestArea);
			lnkPurchaseCredits.Links.Clear();
			lnkPurchaseCredits.Links.Add(0, lnkPurchaseCredits.Text.Length, ProjectClassParameters.URLPurchaseCredits);
			// Unchecking switches back to the collapsed layout, because ChangeLanguage may
			// re-apply positions from the resources.
			this.chkAvanzate.Checked = false;
		}

		private void lnkTestArea_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// Links[0] is the single link that Start or the language handler added.
			this.lnkTestArea.Links[0].Visited = true;
			string target = e.Link.LinkData as string;
			if (target != null && target.StartsWith("http://www"))
			{
				System.Diagnostics.Process.Start(target);
			}
		}

		private void lnkPurchaseCredits_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// Same pattern as lnkTestArea, marking the one link visited before launching.
			this.lnkPurchaseCredits.Links[0].Visited = true;
			string target = e.Link.LinkData as string;
			if (target != null && target.StartsWith("http://www"))
			{
				System.Diagnostics.Process.Start(target);
			}
		}

		#endregion EventHandlers

		private void chkAvanzate_CheckedChanged(object sender, EventArgs e)
		{
			// Unchecking here also runs when the language changes, because that handler sets
			// Checked to false.
			this.ChangeViewMode(this.chkAvanzate.Checked);
		}
	}
}
