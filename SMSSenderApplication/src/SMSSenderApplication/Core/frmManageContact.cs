/*
 * Shows a modal dialog for creating or editing one contact. Start localizes the form, fills the
 * list combo through Functions.LoadLists, copies oldContact into the controls with FieldsToVideo
 * when one is given, then shows the dialog. btnOK closes it only once CheckFields passes, after
 * which VideoToFields writes the trimmed control values into the ref contact, creating it when
 * null. The picker's MinDate stands for an absent birth date and maps to DateTime.MinValue in both
 * directions.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using SMSSenderApplication.Core;
using System.Web;

namespace SMSSenderApplication.Core
{
	public class frmManageContact : Form
	{
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Its MinDate doubles as the "no birth date" value, translated by FieldsToVideo and
		/// VideoToFields.
		/// </summary>
		private System.Windows.Forms.DateTimePicker dateBirth;
		private System.Windows.Forms.TextBox txtName;
		private System.Windows.Forms.TextBox txtSurname;
		private System.Windows.Forms.ComboBox cmbSex;
		private System.Windows.Forms.Label lblBirthDate;
		private System.Windows.Forms.Label lblSex;
		private System.Windows.Forms.Label lblName;
		private System.Windows.Forms.Label lblSurname;
		private System.Windows.Forms.TextBox txtEmail;
		private System.Windows.Forms.Label lblEmail;
		private System.Windows.Forms.Label lblPhoneNumberq;
		private System.Windows.Forms.TextBox txtNationalPrefix;
		private System.Windows.Forms.TextBox txtPrefix;
		private System.Windows.Forms.TextBox txtPhoneNumber;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOK;
		/// <summary>
		/// Unlike cmbSex this is not a drop-down list, so the user may type a list name that is not
		/// among the loaded items.
		/// </summary>
		private System.Windows.Forms.ComboBox cmbList;
		private System.Windows.Forms.Label lblList;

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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmManageContact));
			this.dateBirth = new System.Windows.Forms.DateTimePicker();
			this.txtName = new System.Windows.Forms.TextBox();
			this.txtSurname = new System.Windows.Forms.TextBox();
			this.cmbSex = new System.Windows.Forms.ComboBox();
			this.lblBirthDate = new System.Windows.Forms.Label();
			this.lblSex = new System.Windows.Forms.Label();
			this.lblName = new System.Windows.Forms.Label();
			this.lblSurname = new System.Windows.Forms.Label();
			this.txtEmail = new System.Windows.Forms.TextBox();
			this.lblEmail = new System.Windows.Forms.Label();
			this.lblPhoneNumberq = new System.Windows.Forms.Label();
			this.txtNationalPrefix = new System.Windows.Forms.TextBox();
			this.txtPrefix = new System.Windows.Forms.TextBox();
			this.txtPhoneNumber = new System.Windows.Forms.TextBox();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.cmbList = new System.Windows.Forms.ComboBox();
			this.lblList = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// dateBirth
			// 
			this.dateBirth.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			resources.ApplyResources(this.dateBirth, "dateBirth");
			this.dateBirth.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.dateBirth.Name = "dateBirth";
			this.dateBirth.Value = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			// 
			// txtName
			// 
			resources.ApplyResources(this.txtName, "txtName");
			this.txtName.Name = "txtName";
			// 
			// txtSurname
			// 
			resources.ApplyResources(this.txtSurname, "txtSurname");
			this.txtSurname.Name = "txtSurname";
			// 
			// cmbSex
			// 
			this.cmbSex.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbSex.FormattingEnabled = true;
			this.cmbSex.Items.AddRange(new object[] {
				resources.GetString("cmbSex.Items"),
				resources.GetString("cmbSex.Items1")});
			resources.ApplyResources(this.cmbSex, "cmbSex");
			this.cmbSex.Name = "cmbSex";
			// 
			// lblBirthDate
			// 
			resources.ApplyResources(this.lblBirthDate, "lblBirthDate");
			this.lblBirthDate.Name = "lblBirthDate";
			// 
			// lblSex
			// 
			resources.ApplyResources(this.lblSex, "lblSex");
			this.lblSex.Name = "lblSex";
			// 
			// lblName
			// 
			resources.ApplyResources(this.lblName, "lblName");
			this.lblName.Name = "lblName";
			// 
			// lblSurname
			// 
			resources.ApplyResources(this.lblSurname, "lblSurname");
			this.lblSurname.Name = "lblSurname";
			// 
			// txtEmail
			// 
			resources.ApplyResources(this.txtEmail, "txtEmail");
			this.txtEmail.Name = "txtEmail";
			// 
			// lblEmail
			// 
			resources.ApplyResources(this.lblEmail, "lblEmail");
			this.lblEmail.Name = "lblEmail";
			// 
			// lblPhoneNumberq
			// 
			resources.ApplyResources(this.lblPhoneNumberq, "lblPhoneNumberq");
			this.lblPhoneNumberq.Name = "lblPhoneNumberq";
			// 
			// txtNationalPrefix
			// 
			resources.ApplyResources(this.txtNationalPrefix, "txtNationalPrefix");
			this.txtNationalPrefix.Name = "txtNationalPrefix";
			// 
			// txtPrefix
			// 
			resources.ApplyResources(this.txtPrefix, "txtPrefix");
			this.txtPrefix.Name = "txtPrefix";
			// 
			// txtPhoneNumber
			// 
			resources.ApplyResources(this.txtPhoneNumber, "txtPhoneNumber");
			this.txtPhoneNumber.Name = "txtPhoneNumber";
			// 
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOK
			// 
			resources.ApplyResources(this.btnOK, "btnOK");
			this.btnOK.Name = "btnOK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// cmbList
			// 
			this.cmbList.FormattingEnabled = true;
			this.cmbList.Items.AddRange(new object[] {
				resources.GetString("cmbList.Items"),
				resources.GetString("cmbList.Items1")});
			resources.ApplyResources(this.cmbList, "cmbList");
			this.cmbList.Name = "cmbList";
			// 
			// lblList
			// 
			resources.ApplyResources(this.lblList, "lblList");
			this.lblList.Name = "lblList";
			// 
			// frmManageContact
			// 
			this.AcceptButton = this.btnOK;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ControlBox = false;
			this.Controls.Add(this.cmbList);
			this.Controls.Add(this.lblList);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.txtNationalPrefix);
			this.Controls.Add(this.txtPrefix);
			this.Controls.Add(this.txtPhoneNumber);
			this.Controls.Add(this.lblPhoneNumberq);
			this.Controls.Add(this.txtEmail);
			this.Controls.Add(this.lblEmail);
			this.Controls.Add(this.dateBirth);
			this.Controls.Add(this.txtName);
			this.Controls.Add(this.txtSurname);
			this.Controls.Add(this.cmbSex);
			this.Controls.Add(this.lblBirthDate);
			this.Controls.Add(this.lblSex);
			this.Controls.Add(this.lblName);
			this.Controls.Add(this.lblSurname);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Name = "frmManageContact";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		public frmManageContact()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// Returns false on Cancel, leaving contact untouched, and true once VideoToFields has
		/// filled it. oldContact only supplies the initial values, while the result goes to
		/// contact, which may be null for a new entry.
		/// </summary>
		public bool Start(ref Contact contact, Contact oldContact)
		{
			this.Text = ProjectClassParameters.LanguageManager.GetString("frmManageContact~FormCaption");
			MultiLanguage.ChangeLanguage(this, ProjectClassParameters.LanguageManager.SelectedLanguage);

			// Reset so a new contact starts with the no-date value. FieldsToVideo may overwrite it
			// afterwards.
			dateBirth.Value = this.dateBirth.MinDate;

			Functions.LoadLists(cmbList);

			if (oldContact != null)
				this.FieldsToVideo(oldContact);

			this.ShowDialog();

			// btnCancel and the Escape key, through CancelButton, both yield Cancel. Only btnOK
			// sets OK.
			if (this.DialogResult == DialogResult.Cancel)
				return false;

			this.VideoToFields(ref contact);

			return true;
		}

		/// <summary>
		/// Checks every rule instead of stopping at the first failure. All messages are joined into
		/// one box, and focus goes to the first failing field in the order national prefix, prefix,
		/// phone number, email. strMessageError starts null, and appending to null yields just the
		/// new text.
		/// </summary>
		private bool CheckFields()
		{
			String strMessageError = null;
			Control ctrlMessageError = null;

			if (txtNationalPrefix.Text == String.Empty || !Functions.CheckNumber(txtNationalPrefix.Text, true))
			{
				strMessageError += String.Format(ProjectClassParameters.LanguageManager.GetString("frmManageContact~CheckFields000"), Environment.NewLine);
				if (ctrlMessageError == null)
					ctrlMessageError = txtNationalPrefix;
			}

			if (txtPrefix.Text == String.Empty || !Functions.CheckNumber(txtPrefix.Text, false))
			{
				strMessageError += String.Format(ProjectClassParameters.LanguageManager.GetString("frmManageContact~CheckFields001"), Environment.NewLine);
				if (ctrlMessageError == null)
					ctrlMessageError = txtPrefix;
			}

			if (txtPhoneNumber.Text == String.Empty || !Functions.CheckNumber(txtPhoneNumber.Text, false))
			{
				strMessageError += String.Format(ProjectClassParameters.LanguageManager.GetString("frmManageContact~CheckFields002"), Environment.NewLine);
				if (ctrlMessageError == null)
					ctrlMessageError = txtPhoneNumber;
			}

			// Email is optional: a blank or whitespace-only value passes, and only a non-empty
			// trimmed value is validated.
			if (!String.IsNullOrEmpty(txtEmail.Text.Trim()) && !Functions.CheckEmail(txtEmail.Text.Trim()))
			{
				strMessageError += String.Format(ProjectClassParameters.LanguageManager.GetString("frmManageContact~CheckFields003"), Environment.NewLine);
				if (ctrlMessageError == null)
					ctrlMessageError = txtEmail;
			}

			if (!String.IsNullOrEmpty(strMessageError))
			{
				MessageBox.Show(strMessageError, ProjectClassParameters.ProjectName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

				ctrlMessageError.Focus();
				return false;
			}

			return true;
		}

		private void FieldsToVideo(Contact contact)
		{
			this.txtSurname.Text = contact.Surname;
			this.txtName.Text = contact.Name;
			// FindStringExact returns -1 for a value that is not among the items, which clears the
			// selection instead of throwing.
			this.cmbSex.SelectedIndex = this.cmbSex.FindStringExact(contact.Sex);
			// DateTime.MinValue lies below the picker's MinDate and would be rejected, so it is
			// shown as MinDate.
			this.dateBirth.Value = (contact.BirthDate == DateTime.MinValue ? dateBirth.MinDate : contact.BirthDate);
			this.txtNationalPrefix.Text = contact.NationalPrefix;
			this.txtPrefix.Text = contact.Prefix;
			this.txtPhoneNumber.Text = contact.PhoneNumber;
			this.txtEmail.Text = contact.Email;
			this.cmbList.SelectedIndex = this.cmbList.FindStringExact(contact.List);
		}

		private void VideoToFields(ref Contact contact)
		{
			if (contact == null)
			{
				// A blank list name is passed to the constructor as null rather than as an empty
				// string.
				if (!String.IsNullOrEmpty(cmbList.Text.Trim()))
					contact = new Contact(txtSurname.Text.Trim(), txtName.Text.Trim(), txtNationalPrefix.Text.Trim(), txtPrefix.Text.Trim(), txtPhoneNumber.Text.Trim(), cmbList.Text.Trim());
				else
					contact = new Contact(this.txtSurname.Text.Trim(), this.txtName.Text.Trim(), this.txtNationalPrefix.Text.Trim(), this.txtPrefix.Text.Trim(), this.txtPhoneNumber.Text.Trim(), null);
			}
			else
			{
				// Built only to obtain the Key carried by a Contact constructed from the edited
				// values. That key is copied onto the existing object, which keeps its identity
				// while the properties below are overwritten.
				Contact tempContact = null;
				if (!String.IsNullOrEmpty(cmbList.Text.Trim()))
					tempContact = new Contact(txtSurname.Text.Trim(), txtName.Text.Trim(), txtNationalPrefix.Text.Trim(), txtPrefix.Text.Trim(), txtPhoneNumber.Text.Trim(), cmbList.Text.Trim());
				else
					tempContact = new Contact(this.txtSurname.Text.Trim(), this.txtName.Text.Trim(), this.txtNationalPrefix.Text.Trim(), this.txtPrefix.Text.Trim(), this.txtPhoneNumber.Text.Trim(), null);

				contact.Key = tempContact.Key;
			}

			contact.Surname = this.txtSurname.Text.Trim();
			contact.Name = this.txtName.Text.Trim();
			contact.Sex = this.cmbSex.Text.Trim();
			// The reverse of FieldsToVideo: a picker left at MinDate is stored as
			// DateTime.MinValue.
			contact.BirthDate = (this.dateBirth.Value == this.dateBirth.MinDate ? DateTime.MinValue : this.dateBirth.Value);
			contact.NationalPrefix = this.txtNationalPrefix.Text.Trim();
			contact.Prefix = this.txtPrefix.Text.Trim();
			contact.PhoneNumber = this.txtPhoneNumber.Text.Trim();
			contact.Email = this.txtEmail.Text.Trim();
			contact.List = this.cmbList.Text.Trim();
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			// A failed check returns without setting DialogResult, so the dialog stays open with
			// focus on the first invalid field.
			if (!this.CheckFields())
				return;

			this.DialogResult = DialogResult.OK;

			this.Close();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;

			this.Close();
		}
	}
}
