/*
 * Modal dialog that asks the user for one .txt or .csv file path, either to open or to save. Start
 * records the mode, applies the selected language's caption and resources, shows the form and
 * returns the chosen path. The browse button opens the matching Windows file dialog, and OK closes
 * the form only once a path has been picked.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;


namespace SMSSenderApplication.Core
  {
  public class frmOpenSaveFile : Form
    {

    private TextBox txtFileName;
    private Button btnFileName;
    private Button btnCancel;
    private Button btnOK;
    private Label lblFileName;
    private Label lblFileFormat;
    private TextBox txtFileFormat;

    /// <summary>
    /// Set by Start before ShowDialog; selects OpenFileDialog when true and SaveFileDialog when
    /// false.
    /// </summary>
    private bool _Open;

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
      {
      if (disposing)
        {
        if (components != null)
          {
          components.Dispose();
          }
        }
      base.Dispose(disposing);
      }

    #region Windows Form Designer generated code

    private void InitializeComponent()
      {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmOpenSaveFile));
      this.txtFileName = new System.Windows.Forms.TextBox();
      this.btnFileName = new System.Windows.Forms.Button();
      this.btnCancel = new System.Windows.Forms.Button();
      this.btnOK = new System.Windows.Forms.Button();
      this.lblFileName = new System.Windows.Forms.Label();
      this.lblFileFormat = new System.Windows.Forms.Label();
      this.txtFileFormat = new System.Windows.Forms.TextBox();
      this.SuspendLayout();
      // 
      // txtFileName
      // 
      this.txtFileName.AccessibleDescription = null;
      this.txtFileName.AccessibleName = null;
      resources.ApplyResources(this.txtFileName, "txtFileName");
      this.txtFileName.BackgroundImage = null;
      this.txtFileName.Font = null;
      this.txtFileName.Name = "txtFileName";
      this.txtFileName.ReadOnly = true;
      // 
      // btnFileName
      // 
      this.btnFileName.AccessibleDescription = null;
      this.btnFileName.AccessibleName = null;
      resources.ApplyResources(this.btnFileName, "btnFileName");
      this.btnFileName.BackgroundImage = null;
      this.btnFileName.Font = null;
      this.btnFileName.Name = "btnFileName";
      this.btnFileName.UseVisualStyleBackColor = true;
      this.btnFileName.Click += new System.EventHandler(this.btnFileName_Click);
      // 
      // btnCancel
      // 
      this.btnCancel.AccessibleDescription = null;
      this.btnCancel.AccessibleName = null;
      resources.ApplyResources(this.btnCancel, "btnCancel");
      this.btnCancel.BackgroundImage = null;
      this.btnCancel.Font = null;
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.UseVisualStyleBackColor = true;
      this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
      // 
      // btnOK
      // 
      this.btnOK.AccessibleDescription = null;
      this.btnOK.AccessibleName = null;
      resources.ApplyResources(this.btnOK, "btnOK");
      this.btnOK.BackgroundImage = null;
      this.btnOK.Font = null;
      this.btnOK.Name = "btnOK";
      this.btnOK.UseVisualStyleBackColor = true;
      this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
      // 
      // lblFileName
      // 
      this.lblFileName.AccessibleDescription = null;
      this.lblFileName.AccessibleName = null;
      resources.ApplyResources(this.lblFileName, "lblFileName");
      this.lblFileName.Font = null;
      this.lblFileName.Name = "lblFileName";
      // 
      // lblFileFormat
      // 
      this.lblFileFormat.AccessibleDescription = null;
      this.lblFileFormat.AccessibleName = null;
      resources.ApplyResources(this.lblFileFormat, "lblFileFormat");
      this.lblFileFormat.Font = null;
      this.lblFileFormat.Name = "lblFileFormat";
      // 
      // txtFileFormat
      // 
      this.txtFileFormat.AccessibleDescription = null;
      this.txtFileFormat.AccessibleName = null;
      resources.ApplyResources(this.txtFileFormat, "txtFileFormat");
      this.txtFileFormat.BackgroundImage = null;
      this.txtFileFormat.Font = null;
      this.txtFileFormat.Name = "txtFileFormat";
      this.txtFileFormat.ReadOnly = true;
      // 
      // frmOpenSaveFile
      // 
      this.AccessibleDescription = null;
      this.AccessibleName = null;
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackgroundImage = null;
      this.Controls.Add(this.txtFileFormat);
      this.Controls.Add(this.lblFileFormat);
      this.Controls.Add(this.lblFileName);
      this.Controls.Add(this.btnCancel);
      this.Controls.Add(this.btnOK);
      this.Controls.Add(this.txtFileName);
      this.Controls.Add(this.btnFileName);
      this.Font = null;
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.Icon = null;
      this.Name = "frmOpenSaveFile";
      this.ResumeLayout(false);
      this.PerformLayout();
      }

    #endregion


    public frmOpenSaveFile()
      {
      InitializeComponent();

      }

    public string Start(bool open)
      {
      _Open = open;

      this.Text = ProjectClassParameters.LanguageManager.GetString("frmOpenSaveFile~FormCaption");

      // ChangeLanguage walks only the form's controls, not the form itself, so the caption set
      // just above is kept.
      MultiLanguage.ChangeLanguage(this, ProjectClassParameters.LanguageManager.SelectedLanguage);

      txtFileFormat.Text = ProjectClassParameters.LanguageManager.GetString("ContactCollection~String000");

      ShowDialog();

      // Closing the window with its close box also ends ShowDialog with Cancel, so that returns
      // null just like the Cancel button.
      if (DialogResult == DialogResult.Cancel)
        {
        return null;
        }

      return txtFileName.Text.Trim();

      }

    private bool CheckFields()
      {
      string error = null;

      Control Ctrl = null;

      // txtFileName is read-only, so it is filled only through the browse button, and an exact
      // empty-string test suffices.
      if (txtFileName.Text == string.Empty)
        {
        // The localized text is used as a format string, with a line break passed as its {0}
        // argument.
        error += string.Format(ProjectClassParameters.LanguageManager.GetString("frmOpenSaveFile~CheckFields000"), System.Environment.NewLine);
        if (Ctrl == null) { Ctrl = txtFileName; }
        }

      if (!string.IsNullOrEmpty(error))
        {
        MessageBox.Show(error, ProjectClassParameters.ProjectName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        Ctrl.Focus();
        return false;
        }

      return true;

      }

    private void btnCancel_Click(object sender, System.EventArgs e)
      {
      DialogResult = DialogResult.Cancel;
      Close();

      }

    private void btnOK_Click(object sender, System.EventArgs e)
      {

      if (!CheckFields())
        {
        return;
        }

      DialogResult = DialogResult.OK;
      Close();


      }

    private void btnFileName_Click(object sender, System.EventArgs e)
      {
      if (_Open)
        {
        OpenFileDialog fdlg = new OpenFileDialog();


        fdlg.InitialDirectory = "c:\\";
        fdlg.Filter = "txt files (*.txt)|*.txt|csv files (*.csv)|*.csv";
        // FilterIndex is 1-based, so 2 preselects the csv filter.
        fdlg.FilterIndex = 2;
        fdlg.RestoreDirectory = true;

        if (fdlg.ShowDialog() == DialogResult.OK)
          {
          txtFileName.Text = fdlg.FileName;
          }

        }
      else
        {
        SaveFileDialog fdlg = new SaveFileDialog();

        fdlg.InitialDirectory = "c:\\";
        fdlg.Filter = "txt files (*.txt)|*.txt|csv files (*.csv)|*.csv";
        fdlg.FilterIndex = 2;
        fdlg.RestoreDirectory = true;

        if (fdlg.ShowDialog() == DialogResult.OK)
          {
          txtFileName.Text = fdlg.FileName;
          }
        }

      }

    }
  }
