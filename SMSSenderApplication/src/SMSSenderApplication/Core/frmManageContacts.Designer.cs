using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace SMSSenderApplication.Core {
  /// <summary>
  /// Manage Contacts.
  /// </summary>
  public partial class frmManageContacts : Form {

    #region Designer generated code

    private System.ComponentModel.IContainer components;

    ///<summary>
    ///Clean up any resources being used.
    ///</summary>
    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmManageContacts));
      this.splitContainer = new System.Windows.Forms.SplitContainer();
      this.cmbList = new System.Windows.Forms.ComboBox();
      this.lblList = new System.Windows.Forms.Label();
      this.lblBirthDateTo = new System.Windows.Forms.Label();
      this.dateBirthTo = new System.Windows.Forms.DateTimePicker();
      this.dateBirthFrom = new System.Windows.Forms.DateTimePicker();
      this.txtName = new System.Windows.Forms.TextBox();
      this.txtSurname = new System.Windows.Forms.TextBox();
      this.cmbSex = new System.Windows.Forms.ComboBox();
      this.lblBirthDateFrom = new System.Windows.Forms.Label();
      this.lblSex = new System.Windows.Forms.Label();
      this.lblName = new System.Windows.Forms.Label();
      this.lblSurname = new System.Windows.Forms.Label();
      this.btnSearch = new System.Windows.Forms.Button();
      this.btnClear = new System.Windows.Forms.Button();
      this.lvwContacts = new System.Windows.Forms.ListView();
      this.colSurname = new System.Windows.Forms.ColumnHeader();
      this.colName = new System.Windows.Forms.ColumnHeader();
      this.colSex = new System.Windows.Forms.ColumnHeader();
      this.colBirthDate = new System.Windows.Forms.ColumnHeader();
      this.colPhoneNumber = new System.Windows.Forms.ColumnHeader();
      this.colEmail = new System.Windows.Forms.ColumnHeader();
      this.colList = new System.Windows.Forms.ColumnHeader();
      this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.cmsNew = new System.Windows.Forms.ToolStripMenuItem();
      this.cmsEdit = new System.Windows.Forms.ToolStripMenuItem();
      this.cmsRemove = new System.Windows.Forms.ToolStripMenuItem();
      this.cmsSep1 = new System.Windows.Forms.ToolStripSeparator();
      this.cmsImport = new System.Windows.Forms.ToolStripMenuItem();
      this.cmsImportTextFile = new System.Windows.Forms.ToolStripMenuItem();
      this.cmsExport = new System.Windows.Forms.ToolStripMenuItem();
      this.cmsExportTextFile = new System.Windows.Forms.ToolStripMenuItem();
      this.cmsSep2 = new System.Windows.Forms.ToolStripSeparator();
      this.cmsSelectAll = new System.Windows.Forms.ToolStripMenuItem();
      this.cmsUnselectAll = new System.Windows.Forms.ToolStripMenuItem();
      this.cmsSep3 = new System.Windows.Forms.ToolStripSeparator();
      this.cmsRemoveAll = new System.Windows.Forms.ToolStripMenuItem();
      this.btnOK = new System.Windows.Forms.Button();
      this.btnCancel = new System.Windows.Forms.Button();
      this.pnlButtons = new System.Windows.Forms.Panel();
      this.btnExport = new System.Windows.Forms.Button();
      this.btnImport = new System.Windows.Forms.Button();
      this.btnRemoveAll = new System.Windows.Forms.Button();
      this.btnRemove = new System.Windows.Forms.Button();
      this.btnEdit = new System.Windows.Forms.Button();
      this.btnNew = new System.Windows.Forms.Button();
      this.btnUnselectAll = new System.Windows.Forms.Button();
      this.btnSelectAll = new System.Windows.Forms.Button();
      this.btnExit = new System.Windows.Forms.Button();
      this.splitContainer.Panel1.SuspendLayout();
      this.splitContainer.Panel2.SuspendLayout();
      this.splitContainer.SuspendLayout();
      this.contextMenuStrip.SuspendLayout();
      this.pnlButtons.SuspendLayout();
      this.SuspendLayout();
      // 
      // splitContainer
      // 
      resources.ApplyResources(this.splitContainer, "splitContainer");
      this.splitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
      this.splitContainer.Name = "splitContainer";
      // 
      // splitContainer.Panel1
      // 
      resources.ApplyResources(this.splitContainer.Panel1, "splitContainer.Panel1");
      this.splitContainer.Panel1.Controls.Add(this.cmbList);
      this.splitContainer.Panel1.Controls.Add(this.lblList);
      this.splitContainer.Panel1.Controls.Add(this.lblBirthDateTo);
      this.splitContainer.Panel1.Controls.Add(this.dateBirthTo);
      this.splitContainer.Panel1.Controls.Add(this.dateBirthFrom);
      this.splitContainer.Panel1.Controls.Add(this.txtName);
      this.splitContainer.Panel1.Controls.Add(this.txtSurname);
      this.splitContainer.Panel1.Controls.Add(this.cmbSex);
      this.splitContainer.Panel1.Controls.Add(this.lblBirthDateFrom);
      this.splitContainer.Panel1.Controls.Add(this.lblSex);
      this.splitContainer.Panel1.Controls.Add(this.lblName);
      this.splitContainer.Panel1.Controls.Add(this.lblSurname);
      this.splitContainer.Panel1.Controls.Add(this.btnSearch);
      this.splitContainer.Panel1.Controls.Add(this.btnClear);
      // 
      // splitContainer.Panel2
      // 
      resources.ApplyResources(this.splitContainer.Panel2, "splitContainer.Panel2");
      this.splitContainer.Panel2.Controls.Add(this.lvwContacts);
      // 
      // cmbList
      // 
      resources.ApplyResources(this.cmbList, "cmbList");
      this.cmbList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cmbList.FormattingEnabled = true;
      this.cmbList.Items.AddRange(new object[] {
            resources.GetString("cmbList.Items"),
            resources.GetString("cmbList.Items1")});
      this.cmbList.Name = "cmbList";
      // 
      // lblList
      // 
      resources.ApplyResources(this.lblList, "lblList");
      this.lblList.Name = "lblList";
      // 
      // lblBirthDateTo
      // 
      resources.ApplyResources(this.lblBirthDateTo, "lblBirthDateTo");
      this.lblBirthDateTo.Name = "lblBirthDateTo";
      // 
      // dateBirthTo
      // 
      resources.ApplyResources(this.dateBirthTo, "dateBirthTo");
      this.dateBirthTo.Format = System.Windows.Forms.DateTimePickerFormat.Short;
      this.dateBirthTo.MaxDate = new System.DateTime(2100, 12, 31, 0, 0, 0, 0);
      this.dateBirthTo.Name = "dateBirthTo";
      this.dateBirthTo.Value = new System.DateTime(2100, 12, 31, 0, 0, 0, 0);
      // 
      // dateBirthFrom
      // 
      resources.ApplyResources(this.dateBirthFrom, "dateBirthFrom");
      this.dateBirthFrom.Format = System.Windows.Forms.DateTimePickerFormat.Short;
      this.dateBirthFrom.Name = "dateBirthFrom";
      this.dateBirthFrom.Value = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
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
      resources.ApplyResources(this.cmbSex, "cmbSex");
      this.cmbSex.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cmbSex.FormattingEnabled = true;
      this.cmbSex.Items.AddRange(new object[] {
            resources.GetString("cmbSex.Items"),
            resources.GetString("cmbSex.Items1")});
      this.cmbSex.Name = "cmbSex";
      // 
      // lblBirthDateFrom
      // 
      resources.ApplyResources(this.lblBirthDateFrom, "lblBirthDateFrom");
      this.lblBirthDateFrom.Name = "lblBirthDateFrom";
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
      // btnSearch
      // 
      resources.ApplyResources(this.btnSearch, "btnSearch");
      this.btnSearch.Name = "btnSearch";
      this.btnSearch.UseVisualStyleBackColor = true;
      this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
      // 
      // btnClear
      // 
      resources.ApplyResources(this.btnClear, "btnClear");
      this.btnClear.Name = "btnClear";
      this.btnClear.UseVisualStyleBackColor = true;
      this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
      // 
      // lvwContacts
      // 
      resources.ApplyResources(this.lvwContacts, "lvwContacts");
      this.lvwContacts.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colSurname,
            this.colName,
            this.colSex,
            this.colBirthDate,
            this.colPhoneNumber,
            this.colEmail,
            this.colList});
      this.lvwContacts.ContextMenuStrip = this.contextMenuStrip;
      this.lvwContacts.FullRowSelect = true;
      this.lvwContacts.HideSelection = false;
      this.lvwContacts.MultiSelect = false;
      this.lvwContacts.Name = "lvwContacts";
      this.lvwContacts.UseCompatibleStateImageBehavior = false;
      this.lvwContacts.View = System.Windows.Forms.View.Details;
      this.lvwContacts.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lvwContacts_MouseUp);
      // 
      // colSurname
      // 
      resources.ApplyResources(this.colSurname, "colSurname");
      // 
      // colName
      // 
      resources.ApplyResources(this.colName, "colName");
      // 
      // colSex
      // 
      resources.ApplyResources(this.colSex, "colSex");
      // 
      // colBirthDate
      // 
      resources.ApplyResources(this.colBirthDate, "colBirthDate");
      // 
      // colPhoneNumber
      // 
      resources.ApplyResources(this.colPhoneNumber, "colPhoneNumber");
      // 
      // colEmail
      // 
      resources.ApplyResources(this.colEmail, "colEmail");
      // 
      // colList
      // 
      resources.ApplyResources(this.colList, "colList");
      // 
      // contextMenuStrip
      // 
      resources.ApplyResources(this.contextMenuStrip, "contextMenuStrip");
      this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmsNew,
            this.cmsEdit,
            this.cmsRemove,
            this.cmsSep1,
            this.cmsImport,
            this.cmsExport,
            this.cmsSep2,
            this.cmsSelectAll,
            this.cmsUnselectAll,
            this.cmsSep3,
            this.cmsRemoveAll});
      this.contextMenuStrip.Name = "contextMenuStrip";
      // 
      // cmsNew
      // 
      resources.ApplyResources(this.cmsNew, "cmsNew");
      this.cmsNew.Name = "cmsNew";
      this.cmsNew.Click += new System.EventHandler(this.cmsNew_Click);
      // 
      // cmsEdit
      // 
      resources.ApplyResources(this.cmsEdit, "cmsEdit");
      this.cmsEdit.Name = "cmsEdit";
      this.cmsEdit.Click += new System.EventHandler(this.cmsEdit_Click);
      // 
      // cmsRemove
      // 
      resources.ApplyResources(this.cmsRemove, "cmsRemove");
      this.cmsRemove.Name = "cmsRemove";
      this.cmsRemove.Click += new System.EventHandler(this.cmsRemove_Click);
      // 
      // cmsSep1
      // 
      resources.ApplyResources(this.cmsSep1, "cmsSep1");
      this.cmsSep1.Name = "cmsSep1";
      // 
      // cmsImport
      // 
      resources.ApplyResources(this.cmsImport, "cmsImport");
      this.cmsImport.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmsImportTextFile});
      this.cmsImport.Name = "cmsImport";
      // 
      // cmsImportTextFile
      // 
      resources.ApplyResources(this.cmsImportTextFile, "cmsImportTextFile");
      this.cmsImportTextFile.Name = "cmsImportTextFile";
      this.cmsImportTextFile.Click += new System.EventHandler(this.cmsImportTextFile_Click);
      // 
      // cmsExport
      // 
      resources.ApplyResources(this.cmsExport, "cmsExport");
      this.cmsExport.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmsExportTextFile});
      this.cmsExport.Name = "cmsExport";
      // 
      // cmsExportTextFile
      // 
      resources.ApplyResources(this.cmsExportTextFile, "cmsExportTextFile");
      this.cmsExportTextFile.Name = "cmsExportTextFile";
      this.cmsExportTextFile.Click += new System.EventHandler(this.cmsExportTextFile_Click);
      // 
      // cmsSep2
      // 
      resources.ApplyResources(this.cmsSep2, "cmsSep2");
      this.cmsSep2.Name = "cmsSep2";
      // 
      // cmsSelectAll
      // 
      resources.ApplyResources(this.cmsSelectAll, "cmsSelectAll");
      this.cmsSelectAll.Name = "cmsSelectAll";
      this.cmsSelectAll.Click += new System.EventHandler(this.cmsSelectAll_Click);
      // 
      // cmsUnselectAll
      // 
      resources.ApplyResources(this.cmsUnselectAll, "cmsUnselectAll");
      this.cmsUnselectAll.Name = "cmsUnselectAll";
      this.cmsUnselectAll.Click += new System.EventHandler(this.cmsUnselectAll_Click);
      // 
      // cmsSep3
      // 
      resources.ApplyResources(this.cmsSep3, "cmsSep3");
      this.cmsSep3.Name = "cmsSep3";
      // 
      // cmsRemoveAll
      // 
      resources.ApplyResources(this.cmsRemoveAll, "cmsRemoveAll");
      this.cmsRemoveAll.Name = "cmsRemoveAll";
      this.cmsRemoveAll.Click += new System.EventHandler(this.cmsRemoveAll_Click);
      // 
      // btnOK
      // 
      resources.ApplyResources(this.btnOK, "btnOK");
      this.btnOK.Name = "btnOK";
      this.btnOK.UseVisualStyleBackColor = true;
      this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
      // 
      // btnCancel
      // 
      resources.ApplyResources(this.btnCancel, "btnCancel");
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.UseVisualStyleBackColor = true;
      this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
      // 
      // pnlButtons
      // 
      resources.ApplyResources(this.pnlButtons, "pnlButtons");
      this.pnlButtons.Controls.Add(this.btnExport);
      this.pnlButtons.Controls.Add(this.btnImport);
      this.pnlButtons.Controls.Add(this.btnRemoveAll);
      this.pnlButtons.Controls.Add(this.btnRemove);
      this.pnlButtons.Controls.Add(this.btnEdit);
      this.pnlButtons.Controls.Add(this.btnNew);
      this.pnlButtons.Controls.Add(this.btnUnselectAll);
      this.pnlButtons.Controls.Add(this.btnSelectAll);
      this.pnlButtons.Controls.Add(this.btnCancel);
      this.pnlButtons.Controls.Add(this.btnOK);
      this.pnlButtons.Controls.Add(this.btnExit);
      this.pnlButtons.Name = "pnlButtons";
      // 
      // btnExport
      // 
      resources.ApplyResources(this.btnExport, "btnExport");
      this.btnExport.Name = "btnExport";
      this.btnExport.UseVisualStyleBackColor = true;
      this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
      // 
      // btnImport
      // 
      resources.ApplyResources(this.btnImport, "btnImport");
      this.btnImport.Name = "btnImport";
      this.btnImport.UseVisualStyleBackColor = true;
      this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
      // 
      // btnRemoveAll
      // 
      resources.ApplyResources(this.btnRemoveAll, "btnRemoveAll");
      this.btnRemoveAll.Name = "btnRemoveAll";
      this.btnRemoveAll.UseVisualStyleBackColor = true;
      this.btnRemoveAll.Click += new System.EventHandler(this.btnRemoveAll_Click);
      // 
      // btnRemove
      // 
      resources.ApplyResources(this.btnRemove, "btnRemove");
      this.btnRemove.Name = "btnRemove";
      this.btnRemove.UseVisualStyleBackColor = true;
      this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
      // 
      // btnEdit
      // 
      resources.ApplyResources(this.btnEdit, "btnEdit");
      this.btnEdit.Name = "btnEdit";
      this.btnEdit.UseVisualStyleBackColor = true;
      this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
      // 
      // btnNew
      // 
      resources.ApplyResources(this.btnNew, "btnNew");
      this.btnNew.Name = "btnNew";
      this.btnNew.UseVisualStyleBackColor = true;
      this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
      // 
      // btnUnselectAll
      // 
      resources.ApplyResources(this.btnUnselectAll, "btnUnselectAll");
      this.btnUnselectAll.Name = "btnUnselectAll";
      this.btnUnselectAll.UseVisualStyleBackColor = true;
      this.btnUnselectAll.Click += new System.EventHandler(this.btnUnselectAll_Click);
      // 
      // btnSelectAll
      // 
      resources.ApplyResources(this.btnSelectAll, "btnSelectAll");
      this.btnSelectAll.Name = "btnSelectAll";
      this.btnSelectAll.UseVisualStyleBackColor = true;
      this.btnSelectAll.Click += new System.EventHandler(this.btnSelectAll_Click);
      // 
      // btnExit
      // 
      resources.ApplyResources(this.btnExit, "btnExit");
      this.btnExit.Name = "btnExit";
      this.btnExit.UseVisualStyleBackColor = true;
      this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
      // 
      // frmManageContacts
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ControlBox = false;
      this.Controls.Add(this.splitContainer);
      this.Controls.Add(this.pnlButtons);
      this.Icon = null;
      this.Name = "frmManageContacts";
      this.splitContainer.Panel1.ResumeLayout(false);
      this.splitContainer.Panel1.PerformLayout();
      this.splitContainer.Panel2.ResumeLayout(false);
      this.splitContainer.ResumeLayout(false);
      this.contextMenuStrip.ResumeLayout(false);
      this.pnlButtons.ResumeLayout(false);
      this.ResumeLayout(false);

    }

    #endregion

    Button btnOK;
    Button btnCancel;
    Button btnSearch;
    Button btnClear;
    ListView lvwContacts;
    ColumnHeader colSurname;
    ColumnHeader colName;
    ColumnHeader colSex;
    ColumnHeader colBirthDate;
    ColumnHeader colPhoneNumber;
    ColumnHeader colEmail;
    SplitContainer splitContainer;
    Panel pnlButtons;
    Label lblSex;
    Label lblName;
    Label lblSurname;
    Label lblBirthDateFrom;
    DateTimePicker dateBirthTo;
    DateTimePicker dateBirthFrom;
    TextBox txtName;
    TextBox txtSurname;
    ComboBox cmbSex;
    Label lblBirthDateTo;
    ContextMenuStrip contextMenuStrip;
    ToolStripMenuItem cmsNew;
    ToolStripMenuItem cmsEdit;
    ToolStripMenuItem cmsRemove;
    ToolStripSeparator cmsSep1;
    ToolStripMenuItem cmsSelectAll;
    ToolStripMenuItem cmsUnselectAll;
    Button btnExit;
    ToolStripMenuItem cmsImport;
    ToolStripMenuItem cmsExport;
    ToolStripSeparator cmsSep2;
    ToolStripMenuItem cmsImportTextFile;
    ToolStripMenuItem cmsExportTextFile;
    ToolStripSeparator cmsSep3;
    ToolStripMenuItem cmsRemoveAll;
    ComboBox cmbList;
    Label lblList;
    ColumnHeader colList;
    Button btnUnselectAll;
    Button btnSelectAll;
    Button btnRemoveAll;
    Button btnRemove;
    Button btnEdit;
    Button btnNew;
    Button btnExport;
    Button btnImport;

  }//

}//Nam:  frmManageContacts
