/*
 * A form that collects a sender, a message text and recipients, and submits the message to an HTTP
 * SMS gateway once per recipient. It has three modes: a single typed number, a set of contacts
 * chosen in another form, or a text file with one number per line. Start must be called after
 * construction; it stores the mode, applies localized texts and link targets, and sets which
 * controls show before displaying the form. Pressing Send runs CheckFields, then PrepareSMSs
 * builds the destinations with status "N", and SendSMS replaces each status with "S" or "E". If
 * configured, the same collection is then passed to a report form before this form closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;
using SydaDor.Net.SmsHttp;
using System.Web;

using SMSSenderApplication.Core.Classes;

namespace SMSSenderApplication.Core
{
    /// <summary>
    /// Non-modal sender window; its mode-dependent handlers share _SendType and _Contacts.
    /// </summary>
    public class frmSender : System.Windows.Forms.Form
    {
        /// <summary>
        /// Holds designer components; Dispose releases them when the form is disposed.
        /// </summary>
        IContainer components;

        // Fields
        private TextBox txtPhoneNumber;
        private Label lblPhoneNumber;
        private Label lblSender;
        private Label lblSmsText;
        private TextBox txtSender;
        private TextBox txtSmsText;
        private Button btnSend;
        private Button btnCancel;
        private Label lblCounter;
        private Label lblProgress;
        private TextBox txtPrefix;
        private TextBox txtNationalPrefix;
        private TextBox txtFileName;
        private Button btnFileName;
        private Label lblFileName;
        private ProgressBar progressBar;
        private Label lblPerc;
        private DateTimePicker dateDeferredSendingDate;
        private DateTimePicker timeDeferredSendingTime;
        private CheckBox chkDeferredSending;
        private Label lblDate;
        private Label lblTime;
        private Button btnSelectContacts;
        private Label lblContacts;
        private Button btnFileFormatInfo;
        private LinkLabel lnkPurchaseCredits;
        private LinkLabel lnkTestArea;
        private Label lblSmsNumber;
        private Label lblSmsNumberDescription;
        private Label lblAlert;
        
        /// <summary>
        /// Set only in Start; selects the branch taken in AdjustControlsAndDefaults, PrepareSMSs
        /// and CheckFields.
        /// </summary>
        private SendType _SendType;
        /// <summary>
        /// Stays null until the contact picker returns a collection. It is enumerated as
        /// KeyValuePair&lt;string, Contact&gt;, so each contact is stored under a string key.
        /// </summary>
        private ContactCollection _Contacts;

        // Methods
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: texts, positions and sizes come from the form's resources. Three
        /// handlers are attached here; the other four are attached in LegaProcedureAEventi.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSender));
            this.txtPhoneNumber = new System.Windows.Forms.TextBox();
            this.lblPhoneNumber = new System.Windows.Forms.Label();
            this.lblSender = new System.Windows.Forms.Label();
            this.lblSmsText = new System.Windows.Forms.Label();
            this.txtSender = new System.Windows.Forms.TextBox();
            this.txtSmsText = new System.Windows.Forms.TextBox();
            this.btnSend = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblCounter = new System.Windows.Forms.Label();
            this.lblProgress = new System.Windows.Forms.Label();
            this.txtPrefix = new System.Windows.Forms.TextBox();
            this.txtNationalPrefix = new System.Windows.Forms.TextBox();
            this.txtFileName = new System.Windows.Forms.TextBox();
            this.btnFileName = new System.Windows.Forms.Button();
            this.lblFileName = new System.Windows.Forms.Label();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.lblPerc = new System.Windows.Forms.Label();
            this.dateDeferredSendingDate = new System.Windows.Forms.DateTimePicker();
            this.timeDeferredSendingTime = new System.Windows.Forms.DateTimePicker();
            this.chkDeferredSending = new System.Windows.Forms.CheckBox();
            this.lblDate = new System.Windows.Forms.Label();
            this.lblTime = new System.Windows.Forms.Label();
            this.btnSelectContacts = new System.Windows.Forms.Button();
            this.lblContacts = new System.Windows.Forms.Label();
            this.btnFileFormatInfo = new System.Windows.Forms.Button();
            this.lnkPurchaseCredits = new System.Windows.Forms.LinkLabel();
            this.lnkTestArea = new System.Windows.Forms.LinkLabel();
            this.lblSmsNumber = new System.Windows.Forms.Label();
            this.lblSmsNumberDescription = new System.Windows.Forms.Label();
            this.lblAlert = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // txtPhoneNumber
            // 
            resources.ApplyResources(this.txtPhoneNumber, "txtPhoneNumber");
            this.txtPhoneNumber.Name = "txtPhoneNumber";
            // 
            // lblPhoneNumber
            // 
            resources.ApplyResources(this.lblPhoneNumber, "lblPhoneNumber");
            this.lblPhoneNumber.Name = "lblPhoneNumber";
            // 
            // lblSender
            // 
            resources.ApplyResources(this.lblSender, "lblSender");
            this.lblSender.Name = "lblSender";
            // 
            // lblSmsText
            // 
            resources.ApplyResources(this.lblSmsText, "lblSmsText");
            this.lblSmsText.Name = "lblSmsText";
            // 
            // txtSender
            // 
            resources.ApplyResources(this.txtSender, "txtSender");
            this.txtSender.Name = "txtSender";
            // 
            // txtSmsText
            // 
            resources.ApplyResources(this.txtSmsText, "txtSmsText");
            this.txtSmsText.Name = "txtSmsText";
            // 
            // btnSend
            // 
            resources.ApplyResources(this.btnSend, "btnSend");
            this.btnSend.Name = "btnSend";
            this.btnSend.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // lblCounter
            // 
            resources.ApplyResources(this.lblCounter, "lblCounter");
            this.lblCounter.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblCounter.ForeColor = System.Drawing.Color.Blue;
            this.lblCounter.Name = "lblCounter";
            // 
            // lblProgress
            // 
            resources.ApplyResources(this.lblProgress, "lblProgress");
            this.lblProgress.BackColor = System.Drawing.SystemColors.Window;
            this.lblProgress.Name = "lblProgress";
            // 
            // txtPrefix
            // 
            resources.ApplyResources(this.txtPrefix, "txtPrefix");
            this.txtPrefix.Name = "txtPrefix";
            // 
            // txtNationalPrefix
            // 
            resources.ApplyResources(this.txtNationalPrefix, "txtNationalPrefix");
            this.txtNationalPrefix.Name = "txtNationalPrefix";
            // 
            // txtFileName
            // 
            resources.ApplyResources(this.txtFileName, "txtFileName");
            this.txtFileName.Name = "txtFileName";
            this.txtFileName.ReadOnly = true;
            // 
            // btnFileName
            // 
            resources.ApplyResources(this.btnFileName, "btnFileName");
            this.btnFileName.Name = "btnFileName";
            this.btnFileName.UseVisualStyleBackColor = true;
            this.btnFileName.Click += new System.EventHandler(this.btnFileName_Click);
            // 
            // lblFileName
            // 
            resources.ApplyResources(this.lblFileName, "lblFileName");
            this.lblFileName.Name = "lblFileName";
            // 
            // progressBar
            // 
            resources.ApplyResources(this.progressBar, "progressBar");
            this.progressBar.Name = "progressBar";
            // 
            // lblPerc
            // 
            resources.ApplyResources(this.lblPerc, "lblPerc");
            this.lblPerc.BackColor = System.Drawing.SystemColors.Window;
            this.lblPerc.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.lblPerc.Name = "lblPerc";
            // 
            // dateDeferredSendingDate
            // 
            resources.ApplyResources(this.dateDeferredSendingDate, "dateDeferredSendingDate");
            this.dateDeferredSendingDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateDeferredSendingDate.Name = "dateDeferredSendingDate";
            // 
            // timeDeferredSendingTime
            // 
            resources.ApplyResources(this.timeDeferredSendingTime, "timeDeferredSendingTime");
            this.timeDeferredSendingTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.timeDeferredSendingTime.Name = "timeDeferredSendingTime";
            this.timeDeferredSendingTime.ShowUpDown = true;
            this.timeDeferredSendingTime.Value = new System.DateTime(2008, 9, 12, 9, 25, 0, 0);
            // 
            // chkDeferredSending
            // 
            resources.ApplyResources(this.chkDeferredSending, "chkDeferredSending");
            this.chkDeferredSending.Name = "chkDeferredSending";
            this.chkDeferredSending.UseVisualStyleBackColor = true;
            this.chkDeferredSending.CheckedChanged += new System.EventHandler(this.chkDeferredSending_CheckedChanged);
            // 
            // lblDate
            // 
            resources.ApplyResources(this.lblDate, "lblDate");
            this.lblDate.Name = "lblDate";
            // 
            // lblTime
            // 
            resources.ApplyResources(this.lblTime, "lblTime");
            this.lblTime.Name = "lblTime";
            // 
            // btnSelectContacts
            // 
            resources.ApplyResources(this.btnSelectContacts, "btnSelectContacts");
            this.btnSelectContacts.Name = "btnSelectContacts";
            this.btnSelectContacts.UseVisualStyleBackColor = true;
            this.btnSelectContacts.Click += new System.EventHandler(this.btnSelectContacts_Click);
            // 
            // lblContacts
            // 
            resources.ApplyResources(this.lblContacts, "lblContacts");
            this.lblContacts.Name = "lblContacts";
            // 
            // btnFileFormatInfo
            // 
            resources.ApplyResources(this.btnFileFormatInfo, "btnFileFormatInfo");
            this.btnFileFormatInfo.Name = "btnFileFormatInfo";
            this.btnFileFormatInfo.UseVisualStyleBackColor = true;
            this.btnFileFormatInfo.Click += new System.EventHandler(this.btnFileFormatInfo_Click);
            // 
            // lnkPurchaseCredits
            // 
            resources.ApplyResources(this.lnkPurchaseCredits, "lnkPurchaseCredits");
            this.lnkPurchaseCredits.Name = "lnkPurchaseCredits";
            this.lnkPurchaseCredits.TabStop = true;
            this.lnkPurchaseCredits.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkPurchaseCredits_LinkClicked);
            // 
            // lnkTestArea
            // 
            resources.ApplyResources(this.lnkTestArea, "lnkTestArea");
            this.lnkTestArea.Name = "lnkTestArea";
            this.lnkTestArea.TabStop = true;
            this.lnkTestArea.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkTestArea_LinkClicked);
            // 
            // lblSmsNumber
            // 
            resources.ApplyResources(this.lblSmsNumber, "lblSmsNumber");
            this.lblSmsNumber.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblSmsNumber.ForeColor = System.Drawing.Color.Blue;
            this.lblSmsNumber.Name = "lblSmsNumber";
            // 
            // lblSmsNumberDescription
            // 
            resources.ApplyResources(this.lblSmsNumberDescription, "lblSmsNumberDescription");
            this.lblSmsNumberDescription.Name = "lblSmsNumberDescription";
            // 
            // lblAlert
            // 
            resources.ApplyResources(this.lblAlert, "lblAlert");
            this.lblAlert.ForeColor = System.Drawing.Color.Blue;
            this.lblAlert.Name = "lblAlert";
            // 
            // frmSender
            // 
            this.AcceptButton = this.btnSend;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.lblAlert);
            this.Controls.Add(this.lblSmsNumber);
            this.Controls.Add(this.lblSmsNumberDescription);
            this.Controls.Add(this.txtNationalPrefix);
            this.Controls.Add(this.txtPrefix);
            this.Controls.Add(this.txtPhoneNumber);
            this.Controls.Add(this.lblTime);
            this.Controls.Add(this.lblDate);
            this.Controls.Add(this.chkDeferredSending);
            this.Controls.Add(this.timeDeferredSendingTime);
            this.Controls.Add(this.dateDeferredSendingDate);
            this.Controls.Add(this.lblPerc);
            this.Controls.Add(this.lblProgress);
            this.Controls.Add(this.lblCounter);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSend);
            this.Controls.Add(this.txtSmsText);
            this.Controls.Add(this.txtSender);
            this.Controls.Add(this.lblSmsText);
            this.Controls.Add(this.lblSender);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.txtFileName);
            this.Controls.Add(this.btnSelectContacts);
            this.Controls.Add(this.btnFileName);
            this.Controls.Add(this.lblPhoneNumber);
            this.Controls.Add(this.lblContacts);
            this.Controls.Add(this.lblFileName);
            this.Controls.Add(this.btnFileFormatInfo);
            this.Controls.Add(this.lnkPurchaseCredits);
            this.Controls.Add(this.lnkTestArea);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "frmSender";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        public frmSender()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because the controls it subscribes to are created
            // there.
            LegaProcedureAEventi();
        }

        public void Start(SendType sendType)
        {           
            _SendType = sendType;
            this.Text = ProjectClassParameters.LanguageManager.GetString("frmSender~FormCaption");
            // Localized texts are applied before the links are built below, because each link's
            // span is measured on the current label text.
            MultiLanguage.ChangeLanguage(this, ProjectClassParameters.LanguageManager.SelectedLanguage);
            // Clearing first leaves exactly one link, so Links[0] in the click handler is this
            // one. Its LinkData carries the URL that the handler opens.
            this.lnkTestArea.Links.Clear();
            this.lnkTestArea.Links.Add(0, this.lnkTestArea.Text.Length, ProjectClassParameters.URLTestArea);
            this.lnkPurchaseCredits.Links.Clear();
            this.lnkPurchaseCredits.Links.Add(0, this.lnkPurchaseCredits.Text.Length, ProjectClassParameters.URLPurchaseCredits);

            AdjustControlsAndDefaults(sendType);
            this.txtSender.Text = ProjectClassParameters.Configuration.DefaultSender;
            // Show is non-modal and returns at once, so Start does not wait for the user to send
            // or cancel.
            this.Show();
        }

        private void AdjustControlsAndDefaults(SendType sendType)
        {
            CountryCreditsCollection creditsApplied = null;

            // txtFileName has two roles. In ExternalList mode it holds the chosen file path, and
            // in ContactsList mode it holds the count of selected contacts.
            this.lblFileName.Visible = (sendType == SendType.ExternalList);
            this.txtFileName.Visible = (sendType == SendType.ExternalList) || (sendType == SendType.ContactsList);
            this.btnFileFormatInfo.Visible = (sendType == SendType.ExternalList);
            this.btnFileName.Visible = (sendType == SendType.ExternalList);
            this.lblContacts.Visible = (sendType == SendType.ContactsList);
            this.btnSelectContacts.Visible = (sendType == SendType.ContactsList);

            this.lblPhoneNumber.Visible = (sendType == SendType.Single);
            this.txtNationalPrefix.Visible = (sendType == SendType.Single);
            this.txtNationalPrefix.Text = ProjectClassParameters.Configuration.DefaultNationalPrefix;
            this.txtPrefix.Visible = (sendType == SendType.Single);
            this.txtPhoneNumber.Visible = (sendType == SendType.Single);
           
            // The box is narrower only in ExternalList mode, where btnFileName is also visible.
            if (sendType == SendType.ExternalList)
            {
                this.txtFileName.Size = new System.Drawing.Size(182, 20);
            }
            else
            {
                this.txtFileName.Size = new System.Drawing.Size(209, 20);
            }

            this.lnkPurchaseCredits.Visible = true;
            // The test-area link shows only when the configured username or password is missing.
            this.lnkTestArea.Visible = (string.IsNullOrEmpty(ProjectClassParameters.Configuration.Username) || string.IsNullOrEmpty(ProjectClassParameters.Configuration.Password));

            // Send stays enabled only if the connection check succeeds; the check runs once, when
            // Start is called.
            this.btnSend.Enabled = Functions.CheckConnection(out creditsApplied);
        }

        /// <summary>
        /// Builds one SMSDestination per recipient according to _SendType, each starting with
        /// status "N". For the file mode it returns null if the file cannot be opened, after
        /// showing the error. btnSend_Click treats null as a reason to keep the form open.
        /// </summary>
        private SMSDestinationCollection PrepareSMSs()
        {
            SMSDestinationCollection smsDestinations = null;

            if (_SendType == SendType.Single)
            {
                smsDestinations = new SMSDestinationCollection();
                SMSDestination smsDestination = new SMSDestination();
                // The fields are trimmed; the order is national prefix, prefix, number, then null
                // for the last argument.
                smsDestination.Contact = new Contact(txtNationalPrefix.Text.Trim(), txtPrefix.Text.Trim(), txtPhoneNumber.Text.Trim(), null);
                smsDestination.Status = "N";
                smsDestinations.Add(smsDestination);
            }
            else if (_SendType == SendType.ContactsList)
            {
                // Identifica i numeri da comporre
                smsDestinations = new SMSDestinationCollection();

                // Every selected contact object is reused as-is as a destination.
                foreach (KeyValuePair<string, Contact> contactsItem in _Contacts)
                {
                    SMSDestination smsDestination = new SMSDestination();
                    smsDestination.Contact = contactsItem.Value;
                    smsDestination.Status = "N";
                    smsDestinations.Add(smsDestination);
                }
            }
            else if (_SendType == SendType.ExternalList)
            {
                // Identifica i numeri da comporre
                string charToClean = " /-.\\";

                String fn = txtFileName.Text.Trim();
                StreamReader sr = null;
                try
                {
                    // Only opening the file is guarded; the error text is formatted with the path
                    // and the exception message.
                    sr = new StreamReader(fn);
                }
                catch (Exception exc)
                {
                    MessageBox.Show(string.Format(ProjectClassParameters.LanguageManager.GetString("frmSender~MessageBox000"),fn,exc.Message), ProjectClassParameters.ProjectName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return null;
                }

                smsDestinations = new SMSDestinationCollection();

                // Reads until Peek reports end of stream, and lines that trim to empty are
                // skipped.
                while (sr.Peek() >= 0)
                {
                    string contact = sr.ReadLine().Trim();
                    if (!string.IsNullOrEmpty(contact))
                    {
                        // Removes spaces, slashes, dashes, dots and backslashes. For example,
                        // "02-123 45.67" becomes "021234567" before it is handed to
                        // Contact.FromPhoneNumber.
                        foreach (char charC in charToClean)
                        {
                            if (contact.Contains(charC.ToString()))
                            {
                                contact = contact.Replace(charC.ToString(), string.Empty);
                            }
                        }

                        SMSDestination smsDestination = new SMSDestination();
                        smsDestination.Contact = Contact.FromPhoneNumber(contact);
                        smsDestination.Status = "N";
                        smsDestinations.Add(smsDestination);
                    }
                }
                sr.Close();
            }

            return smsDestinations;
        }

        /// <summary>
        /// Sends synchronously on the UI thread. Credentials, sender and text are URL-encoded once,
        /// and only the three number parts are encoded per recipient. Each destination's Status is
        /// overwritten in place, so the caller sees the results in the same collection.
        /// </summary>
        private void SendSMS(SMSDestinationCollection smsDestinations)
        {
            string user = HttpUtility.UrlEncode(ProjectClassParameters.Configuration.Username);
            string pwd = HttpUtility.UrlEncode(ProjectClassParameters.Configuration.DecryptedPassword);
            // All spaces are removed from the sender before encoding; the text keeps its spaces
            // and is only encoded.
            string sender = HttpUtility.UrlEncode(txtSender.Text.Trim().Replace(" ", string.Empty));
            string smsText = HttpUtility.UrlEncode(txtSmsText.Text);
            string url = null;

            if (chkDeferredSending.CheckState == CheckState.Checked)
            {
                // Takes the calendar date from the date picker and the hour and minute from the
                // time picker, with seconds set to zero. The result is formatted as a 12-digit
                // year-month-day-hour-minute string in 24-hour form.
                string deferredSendingDateTime = string.Format("{0:yyyyMMddHHmm}", new DateTime(dateDeferredSendingDate.Value.Year, dateDeferredSendingDate.Value.Month, dateDeferredSendingDate.Value.Day, timeDeferredSendingTime.Value.Hour, timeDeferredSendingTime.Value.Minute, 0));
                url = string.Format("{0}{1}?{2}", ProjectClassParameters.Configuration.HTTPGatewayURL, ProjectClassParameters.Configuration.SendSmsPage, string.Format(ProjectClassParameters.URLSendSMSParametersDDT, user, pwd, deferredSendingDateTime));
            }
            else
            {
                url = string.Format("{0}{1}?{2}", ProjectClassParameters.Configuration.HTTPGatewayURL, ProjectClassParameters.Configuration.SendSmsPage, string.Format(ProjectClassParameters.URLSendSMSParameters, user, pwd));
            }

            // One SmsHttp instance is reused for every recipient.
            SmsHttp smsHTTPObj = new SmsHttp(url, "[Answer]");
            progressBar.Minimum = 1;
            progressBar.Maximum = smsDestinations.Count;
            // Progress controls appear only when there is more than one recipient.
            progressBar.Visible = (smsDestinations.Count > 1);
            lblProgress.Visible = (smsDestinations.Count > 1);
            lblPerc.Visible = (smsDestinations.Count > 1);
            lblProgress.Text = string.Format("{0:0}/{1:0}", 0, smsDestinations.Count);
            lblPerc.Text = string.Format("{0:0}%", 0);
            // Both buttons are disabled because DoEvents in the loop lets the form handle clicks
            // while sending; they are re-enabled after the loop.
            btnSend.Enabled = false;
            btnCancel.Enabled = false;
            Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            int i = 0;

            foreach (SMSDestination smsDestination in smsDestinations)
            {
                string nPrefix = HttpUtility.UrlEncode(smsDestination.Contact.NationalPrefix);
                string prefix = HttpUtility.UrlEncode(smsDestination.Contact.Prefix);
                string phonenr = HttpUtility.UrlEncode(smsDestination.Contact.PhoneNumber);

                try
                {
                    // A failure is recorded as "E" for that recipient only, and the loop moves on
                    // to the next one. A null response also ends up as "E", because ParseAnswer
                    // throws on it and this catch handles that.
                    string response = smsHTTPObj.SendSms(sender, nPrefix, prefix, phonenr, smsText);
                    smsDestination.Status = ParseAnswer(response);
                }
                catch (System.Exception)
                {
                    smsDestination.Status = "E";
                }

                i++;

                // Processes pending window messages, so the progress updates below are painted
                // while the loop blocks the UI thread.
                Application.DoEvents();
                progressBar.Increment(1);
                progressBar.Refresh();
                // The percentage is floored. For example, after 1 of 3 sends it shows 33%, after 2
                // it shows 66%, and after 3 it shows 100%.
                lblPerc.Text = string.Format("{0:0}%", Math.Floor((((float)i / smsDestinations.Count) * 100)));
                lblPerc.Refresh();
                lblProgress.Text = string.Format("{0:0}/{1:0}", i, smsDestinations.Count);
                lblProgress.Refresh();

            }

            // The progress controls are hidden again, and the buttons and cursor are restored,
            // once every destination has a status.
            progressBar.Visible = false;
            lblProgress.Visible = false;
            lblPerc.Visible = false;
            this.btnSend.Enabled = true;
            this.btnCancel.Enabled = true;
            Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Uses plain substring tests on the response. The result is "S" only when it contains
        /// "+OK" and "Sent=1" but not "Errors=1", and "Errors=1" is checked first. For example,
        /// "+OK Sent=1 Errors=0" gives "S", while a response without "+OK" gives "E".
        /// </summary>
        private string ParseAnswer(string answer)
        {
            if (answer.Contains("+OK"))
            {
                if (answer.Contains("Errors=1"))
                {
                    return "E";
                }
                else if (answer.Contains("Sent=1"))
                {
                    return "S";
                }
                else
                {
                    // Impossibile gestire il messaggio
                    return "E";
                }
            }
            else
            {
                // Impossibile gestire il messaggio
                return "E";
            }
        }

        /// <summary>
        /// Attaches the handlers that the designer code does not wire.
        /// </summary>
        private void LegaProcedureAEventi()
        {
            btnSend.Click += new EventHandler(btnSend_Click);
            btnCancel.Click += new EventHandler(btnCancel_Click);
            txtSmsText.KeyUp += new KeyEventHandler(txtSmsText_KeyUp);
            txtPhoneNumber.KeyPress += new KeyPressEventHandler(txtPhoneNumber_KeyPress);
        }

        /// <summary>
        /// Refreshes the character count and message-part count after each key release in the text
        /// box.
        /// </summary>
        private void txtSmsText_KeyUp(object sender, KeyEventArgs e)
        {
            int LenSms = txtSmsText.Text.Length;
            int nSms = NumberOfSMS(LenSms);

            lblCounter.Text = string.Format("{0:0}", LenSms);
            lblSmsNumber.Text = nSms.ToString();

            // An empty text shows "0" in both labels, overriding the 1 that NumberOfSMS returns
            // for length zero.
            if (LenSms <= 0)
            {
                lblCounter.Text = "0";
                lblSmsNumber.Text = "0";

                lblCounter.ForeColor = System.Drawing.Color.Blue;
                lblSmsNumber.ForeColor = System.Drawing.Color.Blue;

                lblAlert.Visible = false;

                return;
            }

            if (LenSms <= 160)
            {
                lblCounter.ForeColor = System.Drawing.Color.Blue;
                lblSmsNumber.ForeColor = System.Drawing.Color.Blue;

                lblAlert.Visible = false;

                return;
            }

            // Above 160 characters both counters turn red. The alert shows only when the length is
            // exactly 612, which equals four full 153-character parts.
            if (LenSms > 160)
            {
                lblCounter.ForeColor = System.Drawing.Color.Red;
                lblSmsNumber.ForeColor = System.Drawing.Color.Red;

                lblAlert.Visible = (LenSms == 612);
            }
        }

        /// <summary>
        /// Up to 160 characters counts as one message; beyond that it is the ceiling of length
        /// divided by 153. For example, 160 gives 1, 161 gives 2, 306 gives 2 and 307 gives 3.
        /// </summary>
        private int NumberOfSMS(int LenSms)
        {
            int nSms = 1;

            if (LenSms > 160)
            {
                if ((LenSms % 153) == 0)
                {
                    nSms = LenSms / 153;
                }
                else
                {
                    nSms = (LenSms / 153) + 1;
                }
            }

            return nSms;
        }

        /// <summary>
        /// Control characters such as backspace pass through, while any other key outside '0'..'9'
        /// is swallowed by setting Handled.
        /// </summary>
        private void txtPhoneNumber_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!char.IsControl(e.KeyChar))
            {
                if ((e.KeyChar < '0') || (e.KeyChar > '9'))
                {
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Collects every validation message rather than stopping at the first, and focuses the
        /// first failing control in check order. Each resource string is formatted with
        /// Environment.NewLine as its argument. Appending to the initially null message works
        /// because string concatenation treats null as empty. Returns true only when nothing was
        /// appended.
        /// </summary>
        private bool CheckFields()
        {
            string message = null;
            System.Windows.Forms.Control controlToFocus = null;

            if (_SendType == SendType.Single)
            {
                if (txtNationalPrefix.Text == string.Empty)
                {
                    message += string.Format(ProjectClassParameters.LanguageManager.GetString("frmSender~CheckFields000"),Environment.NewLine);
                    if (controlToFocus == null)
                        controlToFocus = txtNationalPrefix;
                }

                if (txtPrefix.Text == string.Empty)
                {
                    message += string.Format(ProjectClassParameters.LanguageManager.GetString("frmSender~CheckFields001"), Environment.NewLine);
                    if (controlToFocus == null)
                        controlToFocus = txtPrefix;
                }

                if (txtPhoneNumber.Text == string.Empty)
                {
                    message += string.Format(ProjectClassParameters.LanguageManager.GetString("frmSender~CheckFields002"), Environment.NewLine);
                    if (controlToFocus == null)
                        controlToFocus = txtPhoneNumber;
                }
            }
            else if (_SendType == SendType.ContactsList)
            {
                // Fails both before any selection (null) and after a selection that came back
                // empty.
                if ((_Contacts == null) || (_Contacts.Count == 0))
                {
                    message += string.Format(ProjectClassParameters.LanguageManager.GetString("frmSender~CheckFields008"), Environment.NewLine);
                    if (controlToFocus == null)
                        controlToFocus = btnSelectContacts;
                }
            }
            else if (_SendType == SendType.ExternalList)
            {                
                if (txtFileName.Text == string.Empty)
                {
                    message += string.Format(ProjectClassParameters.LanguageManager.GetString("frmSender~CheckFields003"), Environment.NewLine);
                    if (controlToFocus == null)
                        controlToFocus = btnFileName;
                }                
            }

            // The sender and text checks apply in every mode.
            if (txtSender.Text == string.Empty)
            {
                message += string.Format(ProjectClassParameters.LanguageManager.GetString("frmSender~CheckFields004"), Environment.NewLine);
                if (controlToFocus == null)
                    controlToFocus = txtSender;
            }

            if (txtSmsText.Text == string.Empty)
            {
                message += string.Format(ProjectClassParameters.LanguageManager.GetString("frmSender~CheckFields005"), Environment.NewLine);
                if (controlToFocus == null)
                    controlToFocus = txtSmsText;
            }

            if (chkDeferredSending.CheckState == CheckState.Checked)
            {
                // Compares the whole picker Value, time of day included, with midnight today.
                if (dateDeferredSendingDate.Value < DateTime.Today)
                {
                    message += string.Format(ProjectClassParameters.LanguageManager.GetString("frmSender~CheckFields006"),Environment.NewLine);
                    if (controlToFocus == null)
                        controlToFocus = dateDeferredSendingDate;
                }
                // Se la db eè oggi, controllo l'ora
                if (dateDeferredSendingDate.Value == DateTime.Today)
                {
                    // The time picker's Value is a full DateTime that CheckedChanged sets to the
                    // moment the box was toggled. This comparison therefore uses that stored date
                    // as well as the chosen hour and minute.
                    if (timeDeferredSendingTime.Value < DateTime.Now)
                    {
                        message += string.Format(ProjectClassParameters.LanguageManager.GetString("frmSender~CheckFields007"),Environment.NewLine);
                        if (controlToFocus == null)
                            controlToFocus = timeDeferredSendingTime;
                    }
                }
            }

            if (!string.IsNullOrEmpty(message))
            {
                MessageBox.Show(message, ProjectClassParameters.ProjectName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                // controlToFocus is non-null here, since every branch that appends a message also
                // sets it when it is still null.
                controlToFocus.Focus();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Validation, preparation, sending and the optional report run in this order. The form
        /// closes after any completed send, whatever the individual statuses; it stays open only
        /// when validation fails or PrepareSMSs returns null.
        /// </summary>
        private void btnSend_Click(object sender, EventArgs e)
        {
            if (!CheckFields())
                return;

            SMSDestinationCollection smsDestinations = PrepareSMSs();
            if (smsDestinations != null)
            {
                SendSMS(smsDestinations);

                // Verfico se devo mostrare il report
                if (ProjectClassParameters.Configuration.ShowReport)
                {
                    // The report receives the same collection that SendSMS updated, so it sees the
                    // final "S" and "E" statuses.
                    frmReport r = new frmReport();
                    r.Start(smsDestinations);
                }

                this.Close();
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Sets the dialog result explicitly before closing, matching the DialogResult assigned
            // to btnCancel in the designer code.
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }

        private void btnFileName_Click(object sender, EventArgs e)
        {
            OpenFileDialog fd = new OpenFileDialog();

            fd.InitialDirectory = "c:\\";
            fd.Filter = "txt files (*.txt)|*.txt";
            fd.FilterIndex = 2;
            fd.RestoreDirectory = true;

            if (fd.ShowDialog() == DialogResult.OK)
            {
                // txtFileName is read-only, so this dialog is the only way the file path gets set.
                txtFileName.Text = fd.FileName;
            }
        }

        private void btnSelectContacts_Click(object sender, EventArgs e)
        {
            frmManageContacts f = new frmManageContacts();
            // Overwrites _Contacts with the picker result, including null. On null, txtFileName
            // keeps its previous count text while CheckFields sees no contacts.
            _Contacts = f.Start(true);

            if (_Contacts != null)
                txtFileName.Text = string.Format("{0}", this._Contacts.Count);
        }

        /// <summary>
        /// Enables or disables the date and time controls to match the box. Both pickers are reset
        /// to now on every toggle, so earlier choices are discarded.
        /// </summary>
        private void chkDeferredSending_CheckedChanged(object sender, EventArgs e)
        {
            if (chkDeferredSending.Checked)
            {
                lblDate.Enabled = true;
                lblTime.Enabled = true;
                dateDeferredSendingDate.Enabled = true;
                timeDeferredSendingTime.Enabled = true;
            }
            else
            {
                lblDate.Enabled = false;
                lblTime.Enabled = false;
                dateDeferredSendingDate.Enabled = false;
                timeDeferredSendingTime.Enabled = false;
            }

            dateDeferredSendingDate.Value = DateTime.Today;
            timeDeferredSendingTime.Value = DateTime.Now;
        }

        private void btnFileFormatInfo_Click(object sender, EventArgs e)
        {
            // Shows the localized description of the list-file format, with Environment.NewLine
            // supplied as the format argument.
            string message = string.Format(ProjectClassParameters.LanguageManager.GetString("frmSender~MessageBox001"), Environment.NewLine);

            MessageBox.Show(message, ProjectClassParameters.ProjectName, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }                      

        private void lnkPurchaseCredits_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            lnkPurchaseCredits.Links[0].Visited = true;
            string target = e.Link.LinkData as string;

            // If the value looks like a URL, navigate to it in the default browser.
            if (null != target && target.StartsWith("http://www"))
            {
                System.Diagnostics.Process.Start(target);
            }

        }

        private void lnkTestArea_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Same handling as the purchase link, using the test-area URL set in Start.
            lnkTestArea.Links[0].Visited = true;
            string target = e.Link.LinkData as string;

            // If the value looks like a URL, navigate to it in the default browser.
            if (null != target && target.StartsWith("http://www"))
            {
                System.Diagnostics.Process.Start(target);
            }
        }
    }
}
