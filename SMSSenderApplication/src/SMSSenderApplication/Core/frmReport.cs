/*
 * A modal report window that lists SMS destinations with phone number, surname, name and status,
 * optionally narrowed to one status. Start keeps the collection, localizes the caption, controls
 * and context menu, then blocks in ShowDialog. While the dialog is open, the filter radio buttons
 * and combo box each clear the list and rebuild it from that kept collection through LoadReport.
 * The context menu copies whatever rows are currently shown to the clipboard as tab-separated
 * text.
 */
namespace SMSSenderApplication.Core {
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	/// <summary>
	/// Riassunto per frmReport.
	/// </summary>
	public class frmReport : System.Windows.Forms.Form {
		/// <summary> 
		/// Richiesta variabile di progettazione necessaria.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.ListView lvwReport;
		private System.Windows.Forms.ColumnHeader clmSurName;
		private System.Windows.Forms.ColumnHeader clmName;
		private System.Windows.Forms.ColumnHeader clmPhoneNumber;
		/// <summary>
		/// Set only by Start and read by every filter handler, so those handlers rely on Start
		/// having run first.
		/// </summary>
		private SMSDestinationCollection _SMSDestinations;
		private System.Windows.Forms.GroupBox grpFilter;
		private System.Windows.Forms.RadioButton optNoFilter;
		private System.Windows.Forms.ComboBox cmbFilter;
		private System.Windows.Forms.RadioButton optYesFilter;
		private System.Windows.Forms.ColumnHeader clmStatus;
		private System.Windows.Forms.ContextMenuStrip contextMenu;
		private System.Windows.Forms.ToolStripMenuItem mnuCopyAllReport;

		/// <summary>
		/// Pulire le risorse in uso.
		/// </summary>
		protected override void Dispose( bool disposing ) 
		{
			if( disposing && components != null )
				components.Dispose();

			base.Dispose( disposing );
		}

		#region Codice generato da Progettazione Windows Form
		/// <summary>
		/// Metodo richiesto per il supporto della finestra di progettazione. Non modificare 
		/// il contenuto del metodo con l'editor di codice.
		/// </summary>
		private void InitializeComponent() 
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmReport));
			this.lvwReport = new System.Windows.Forms.ListView();
			this.clmPhoneNumber = new System.Windows.Forms.ColumnHeader();
			this.clmSurName = new System.Windows.Forms.ColumnHeader();
			this.clmName = new System.Windows.Forms.ColumnHeader();
			this.clmStatus = new System.Windows.Forms.ColumnHeader();
			this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.mnuCopyAllReport = new System.Windows.Forms.ToolStripMenuItem();
			this.grpFilter = new System.Windows.Forms.GroupBox();
			this.cmbFilter = new System.Windows.Forms.ComboBox();
			this.optYesFilter = new System.Windows.Forms.RadioButton();
			this.optNoFilter = new System.Windows.Forms.RadioButton();
			this.contextMenu.SuspendLayout();
			this.grpFilter.SuspendLayout();
			this.SuspendLayout();
			// 
			// lvwReport
			// 
			this.lvwReport.AccessibleDescription = null;
			this.lvwReport.AccessibleName = null;
			resources.ApplyResources(this.lvwReport, "lvwReport");
			this.lvwReport.BackgroundImage = null;
			this.lvwReport.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.clmPhoneNumber,
            this.clmSurName,
            this.clmName,
            this.clmStatus});
			this.lvwReport.ContextMenuStrip = this.contextMenu;
			this.lvwReport.Font = null;
			this.lvwReport.Name = "lvwReport";
			this.lvwReport.UseCompatibleStateImageBehavior = false;
			this.lvwReport.View = System.Windows.Forms.View.Details;
			// 
			// clmPhoneNumber
			// 
			resources.ApplyResources(this.clmPhoneNumber, "clmPhoneNumber");
			// 
			// clmSurName
			// 
			resources.ApplyResources(this.clmSurName, "clmSurName");
			// 
			// clmName
			// 
			resources.ApplyResources(this.clmName, "clmName");
			// 
			// clmStatus
			// 
			resources.ApplyResources(this.clmStatus, "clmStatus");
			// 
			// contextMenu
			// 
			this.contextMenu.AccessibleDescription = null;
			this.contextMenu.AccessibleName = null;
			resources.ApplyResources(this.contextMenu, "contextMenu");
			this.contextMenu.BackgroundImage = null;
			this.contextMenu.Font = null;
			this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuCopyAllReport});
			this.contextMenu.Name = "mnuReport";
			// 
			// mnuCopyAllReport
			// 
			this.mnuCopyAllReport.AccessibleDescription = null;
			this.mnuCopyAllReport.AccessibleName = null;
			resources.ApplyResources(this.mnuCopyAllReport, "mnuCopyAllReport");
			this.mnuCopyAllReport.BackgroundImage = null;
			this.mnuCopyAllReport.Name = "mnuCopyAllReport";
			this.mnuCopyAllReport.ShortcutKeyDisplayString = null;
			// 
			// grpFilter
			// 
			this.grpFilter.AccessibleDescription = null;
			this.grpFilter.AccessibleName = null;
			resources.ApplyResources(this.grpFilter, "grpFilter");
			this.grpFilter.BackgroundImage = null;
			this.grpFilter.Controls.Add(this.cmbFilter);
			this.grpFilter.Controls.Add(this.optYesFilter);
			this.grpFilter.Controls.Add(this.optNoFilter);
			this.grpFilter.Font = null;
			this.grpFilter.Name = "grpFilter";
			this.grpFilter.TabStop = false;
			// 
			// cmbFilter
			// 
			this.cmbFilter.AccessibleDescription = null;
			this.cmbFilter.AccessibleName = null;
			resources.ApplyResources(this.cmbFilter, "cmbFilter");
			this.cmbFilter.BackgroundImage = null;
			this.cmbFilter.Font = null;
			this.cmbFilter.FormattingEnabled = true;
			this.cmbFilter.Items.AddRange(new object[] {
            resources.GetString("cmbFilter.Items"),
            resources.GetString("cmbFilter.Items1"),
            resources.GetString("cmbFilter.Items2")});
			this.cmbFilter.Name = "cmbFilter";
			// 
			// optYesFilter
			// 
			this.optYesFilter.AccessibleDescription = null;
			this.optYesFilter.AccessibleName = null;
			resources.ApplyResources(this.optYesFilter, "optYesFilter");
			this.optYesFilter.BackgroundImage = null;
			this.optYesFilter.Checked = true;
			this.optYesFilter.Font = null;
			this.optYesFilter.Name = "optYesFilter";
			this.optYesFilter.TabStop = true;
			this.optYesFilter.UseVisualStyleBackColor = true;
			// 
			// optNoFilter
			// 
			this.optNoFilter.AccessibleDescription = null;
			this.optNoFilter.AccessibleName = null;
			resources.ApplyResources(this.optNoFilter, "optNoFilter");
			this.optNoFilter.BackgroundImage = null;
			this.optNoFilter.Font = null;
			this.optNoFilter.Name = "optNoFilter";
			this.optNoFilter.UseVisualStyleBackColor = true;
			// 
			// frmReport
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackgroundImage = null;
			this.Controls.Add(this.grpFilter);
			this.Controls.Add(this.lvwReport);
			this.Font = null;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmReport";
			this.contextMenu.ResumeLayout(false);
			this.grpFilter.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		public frmReport() {
			//
			// Necessario per il supporto di Progettazione Windows Form
			//
			InitializeComponent();

			// Handlers are attached after InitializeComponent because the controls exist only once
			// it has run.
			LegaProcedureAEventi();
		}

		public void Start(SMSDestinationCollection SMSDestinations) {
			_SMSDestinations = SMSDestinations;

			this.Text = ProjectClassParameters.LanguageManager.GetString("frmReport~FormCaption");
			MultiLanguage.ChangeLanguage(this, ProjectClassParameters.LanguageManager.SelectedLanguage);
			MultiLanguage.ChangeContextMenuLanguage(this, contextMenu, ProjectClassParameters.LanguageManager.SelectedLanguage);

			ShowDialog();
		}

		private void LegaProcedureAEventi() {
			optNoFilter.Click += new System.EventHandler(optNoFilter_Click);
			optYesFilter.Click += new System.EventHandler(optYesFilter_Click);
			cmbFilter.TextChanged += new System.EventHandler(cmbFilter_TextChanged);
			mnuCopyAllReport.Click += new EventHandler(mnuCopyAllReport_Click);
		}

		private void optNoFilter_Click(object sender, System.EventArgs e) {
			lvwReport.Items.Clear();
			cmbFilter.Enabled = false;
			// Passing an empty filter makes LoadReport list every destination regardless of
			// status.
			LoadReport(_SMSDestinations, string.Empty);
		}

		private void optYesFilter_Click(object sender, System.EventArgs e) {
			lvwReport.Items.Clear();
			cmbFilter.Enabled = true;
			// Only the first character of the combo text is used as the filter and compared with
			// Status. An empty combo text gives an empty filter, which lists every destination.
			LoadReport(_SMSDestinations, cmbFilter.Text.Substring(0, Math.Min(1, cmbFilter.Text.Length)));
		}

		/// <summary>
		/// Fires on each edit, so typing rebuilds the list every time; with text "Xyz" only "X" is
		/// used as the filter.
		/// </summary>
		private void cmbFilter_TextChanged(object sender, System.EventArgs e) {
			lvwReport.Items.Clear();
			LoadReport(_SMSDestinations, cmbFilter.Text.Substring(0, Math.Min(1, cmbFilter.Text.Length)));
		}

		/// <summary>
		/// Appends rather than replaces, so callers clear lvwReport first. The Status match is
		/// exact and case-sensitive, so with filter "A" a status of "A" matches but "AB" or "a"
		/// does not.
		/// </summary>
		public void LoadReport(SMSDestinationCollection SMSDestinations, string filter) {
			ListViewItem lviItem;

			foreach(SMSDestination sms in SMSDestinations) {
				if (filter == string.Empty || sms.Status == filter) {
					// The three number parts are joined with no separator, so "39", "02" and
					// "1234" give "39021234"; the subitems that follow must keep the column order.
					lviItem = lvwReport.Items.Add(string.Format("{0}{1}{2}", sms.Contact.NationalPrefix, sms.Contact.Prefix, sms.Contact.PhoneNumber));
					lviItem.SubItems.Add(sms.Contact.Surname);
					lviItem.SubItems.Add(sms.Contact.Name);
					lviItem.SubItems.Add(sms.Status);
				}
			}
		}

		private void mnuCopyAllReport_Click(object sender, EventArgs e) {
			CopyReportToClipboard();
		}

		private void CopyReportToClipboard() {
			this.Cursor = Cursors.WaitCursor;

			System.Text.StringBuilder sbBuffer = new System.Text.StringBuilder();
			for(int i = 0; i < lvwReport.Items.Count; i++) {
				// Every cell gets a tab after it, so each line ends with a tab before CRLF. This
				// indexes one subitem per column, which holds because LoadReport adds exactly
				// four.
				for(int j = 0; j < lvwReport.Columns.Count; j++) {
					sbBuffer.Append(lvwReport.Items[i].SubItems[j].Text);
					sbBuffer.Append("\t");
				}

				sbBuffer.Append("\r\n");
			}

			// With no rows the clipboard keeps its previous contents.
			if (sbBuffer.Length > 0)
				Clipboard.SetText(sbBuffer.ToString());

			this.Cursor = Cursors.Default;
		}
	}
}
