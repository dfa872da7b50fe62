/*
 * Opens the contact manager in one of two modes and keeps the on-screen list in step with the
 * shared ProjectClassParameters.Contacts collection. Start configures the controls for the mode,
 * translates the form and shows it: as a modal picker that returns the checked contacts, or as a
 * modeless editor that returns null at once. Search rebuilds the ListView from the collection
 * through FilterContact, and each row stores its Contact in Tag and the contact's Key in Name.
 * New, Edit, Remove, RemoveAll and ImportTextFile change the collection and then persist it with
 * Serialize(false); buttons and context-menu items share the same worker methods.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Web;

namespace SMSSenderApplication.Core {
  /// <summary>
  /// Manage Contacts
  /// </summary>
  public partial class frmManageContacts : Form {

    /// <summary>
    /// Class Constructor
    /// </summary>
    public frmManageContacts() {
      InitializeComponent();
    }//frmManageContacts

    /// <summary>
    /// Class Starter
    /// </summary>
    /// <param name="selectMode">Select Mode Flag</param>
    public ContactCollection Start(bool selectMode) {

      //Adjust the Controls
      AdjustControlsAndDefaults(selectMode);

      //Set the form Title
      if(selectMode == false) {
        // Both captions come from the language manager; the caption key is chosen by the mode.
        Text = ProjectClassParameters.LanguageManager.GetString("frmManageContacts~FormCaption001");
      }
      else {
        Text = ProjectClassParameters.LanguageManager.GetString("frmManageContacts~FormCaption002");
      }//if

      //Change the Language
      MultiLanguage.ChangeLanguage(this, ProjectClassParameters.LanguageManager.SelectedLanguage);
      // The context menu is translated separately from the form controls.
      MultiLanguage.ChangeContextMenuLanguage(this, contextMenuStrip, ProjectClassParameters.LanguageManager.SelectedLanguage);

      //Start
      if(selectMode == true) {
        // Select mode blocks here until btnOK, btnCancel or Escape closes the form; the designer
        // turns off the control box, so these buttons are the normal ways out.
        ShowDialog();
        if(this.DialogResult == DialogResult.Cancel) {
          // Cancel returns null rather than an empty collection, so callers can tell a cancelled
          // pick from an empty one.
          return(null);
        }//if
        //Select Mode Only
        if(selectMode == true) {
          //Return the list of checked items
          ContactCollection contacts = new ContactCollection();
          // Only rows the user has checked are returned, not highlighted rows. The Contact is read
          // back from Tag, where LoadItemInList put it.
          foreach(ListViewItem item in lvwContacts.Items) {
            if(item.Checked == true) {
              Contact contact = (Contact) item.Tag;
              contacts.Add(contact.Key, contact);
            }//if
          }//foreach
          return(contacts);
        }//if
        return(null);
      }
      else {
        // Manage mode is modeless, so Start returns null straight away and all further work
        // happens in the event handlers.
        Show();
        return(null);
      }//if
    }//Start

    /// <summary>
    /// Adjust the controls depending on the Mode
    /// </summary>
    /// <param name="selectMode">Select Mode Flag</param>
    private void AdjustControlsAndDefaults(bool selectMode) {
      //Internal Names
      colSurname.Name = "colSurname";
      // The designer code never gives the column headers a Name, so one is set here at run time.
      colName.Name = "colName";
      colSex.Name = "colSex";
      colBirthDate.Name = "colBirthDate";
      colPhoneNumber.Name = "colPhoneNumber";
      colEmail.Name = "colEmail";
      colList.Name = "colList";
      //Load the Lists
      Functions.LoadLists(this.cmbList);
      //Adjust control visible depending on the mode
      lvwContacts.CheckBoxes = selectMode;
      // Select mode shows the checkboxes, Select/Unselect All and OK/Cancel. Manage mode shows
      // New, Edit, Remove, Import, Export and Exit instead.
      cmsSep1.Visible = !selectMode;
      cmsImport.Visible = !selectMode;
      cmsExport.Visible = !selectMode;
      cmsSep2.Visible = selectMode;
      cmsSelectAll.Visible = selectMode;
      cmsUnselectAll.Visible = selectMode;
      btnSelectAll.Visible = selectMode;
      btnUnselectAll.Visible = selectMode;
      //
      btnNew.Visible = !selectMode;
      btnEdit.Visible = !selectMode;
      // Edit and Remove start disabled; lvwContacts_MouseUp enables them once a row is selected.
      btnEdit.Enabled = false;
      btnRemove.Visible = !selectMode;
      btnRemove.Enabled = false;
      btnRemoveAll.Visible = !selectMode;
      btnImport.Visible = !selectMode;
      btnExport.Visible = !selectMode;
      //
      btnCancel.Visible = selectMode;
      btnOK.Visible = selectMode;
      btnExit.Visible = !selectMode;
      if(selectMode == true) {
        // In select mode Enter confirms and Escape cancels. In manage mode Escape triggers Exit,
        // which also reports OK.
        this.AcceptButton = btnOK;
        this.CancelButton = btnCancel;
      }
      else {
        this.CancelButton = btnExit;
      }//if
    }//AdjustControlsAndDefaults

    /// <summary>
    /// Load a Contact Item in List
    /// </summary>
    /// <param name="contact">Contact Item</param>
    /// <param name="item">Item in the List</param>
    /// <param name="newItem">New Item in the List</param>
    private void LoadItemInList(Contact contact, ListViewItem item, bool newItem) {
      // Column 0 is the item's own text, so subitem indexes 1 to 6 follow the column order Name,
      // Sex, BirthDate, Phone, Email, List.
      item.SubItems[0].Text = contact.Surname;
      if(newItem == false) {
        // An existing row already has all seven subitems, so its texts are overwritten in place.
        item.SubItems[1].Text = contact.Name;
        item.SubItems[2].Text = contact.Sex;
        // DateTime.MinValue means the contact has no birth date and shows as an empty cell; any
        // other date is shown as dd/MM/yyyy.
        item.SubItems[3].Text = (contact.BirthDate != DateTime.MinValue ? String.Format("{0:dd/MM/yyyy}", contact.BirthDate) : String.Empty);
        // The phone cell joins the three parts with no separator, e.g. "39", "347" and "1234567"
        // give "393471234567".
        item.SubItems[4].Text = String.Format("{0}{1}{2}", contact.NationalPrefix, contact.Prefix, contact.PhoneNumber);
        item.SubItems[5].Text = (String.IsNullOrEmpty(contact.Email) == true ? String.Empty : contact.Email);
        item.SubItems[6].Text = contact.List;
      }
      else {
        // A new row holds only subitem 0, so the other six are appended in column order.
        item.SubItems.Add(contact.Name);
        item.SubItems.Add(contact.Sex);
        item.SubItems.Add(contact.BirthDate != DateTime.MinValue ? String.Format("{0:dd/MM/yyyy}", contact.BirthDate) : String.Empty);
        item.SubItems.Add(String.Format("{0}{1}{2}", contact.NationalPrefix, contact.Prefix, contact.PhoneNumber));
        item.SubItems.Add(String.IsNullOrEmpty(contact.Email) == true ? String.Empty : contact.Email);
        item.SubItems.Add(contact.List);
      }//if
      // Tag keeps the Contact itself; Start and Edit cast it back from here.
      item.Tag = contact;
    }//LoadItemInList

    #region Functions

    /// <summary>
    /// Select All Items
    /// </summary>
    /// <param name="select">Selecto Flag</param>
    private void SelectAll(bool select) {
      // Sets Checked, not Selected, so it only has a visible effect in select mode, where the
      // checkboxes are shown.
      foreach(ListViewItem item in lvwContacts.Items) {
        item.Checked = select;
      }//foreach
    }//SelectAll

    #endregion

    #region Button Controls

    private void btnClear_Click(object sender, EventArgs e) {
      // Puts the filters back to the designer defaults, including the 1900-01-01 to 2100-12-31
      // date range. It also empties the list, so Edit and Remove are disabled to match.
      txtSurname.Text = null;
      txtName.Text = null;
      cmbSex.SelectedIndex = -1;
      dateBirthFrom.Value = new DateTime(1900, 1, 1);
      dateBirthTo.Value = new DateTime(2100, 12, 31);
      cmbList.SelectedIndex = -1;
      btnEdit.Enabled = false;
      btnRemove.Enabled = false;
      lvwContacts.Items.Clear();
    }//btnClear_Click

    private void btnSearch_Click(object sender, EventArgs e) {
      //Clear
      lvwContacts.Items.Clear();
      //Cursor
      Cursor.Current = Cursors.WaitCursor;
      //Load all contacts
      foreach(KeyValuePair<string, Contact> pair in ProjectClassParameters.Contacts) {
        Contact contact = pair.Value;

        if(FilterContact(contact) == true) {
          // Each row's Name is the contact's Key, which is what Remove later uses to delete from
          // the collection.
          ListViewItem item = lvwContacts.Items.Add(contact.Key, contact.Surname, null);
          LoadItemInList(contact, item, true);
        }//if
      }//foreach
      //Cursor
      Cursor.Current = Cursors.Default;
    }//btnSearch_Click

    /// <summary>
    /// Filter a Contact
    /// </summary>
    /// <param name="contact">Contact</param>
    /// <returns>True = Pass the filter, otherwise False</returns>
    private bool FilterContact(Contact contact) {
      // Every text filter is skipped when blank; otherwise it is a case-insensitive prefix match.
      // For example, filter "  Ros" trimmed and lowered to "ros" matches surname "Rossi". A
      // contact with an empty field fails any filter that is set.
      if(String.IsNullOrEmpty(txtSurname.Text.Trim()) == false) {
        if(String.IsNullOrEmpty(contact.Surname) == true || contact.Surname.Trim().ToLower().StartsWith(txtSurname.Text.ToLower().Trim()) == false) {
          return(false);
        }//if
      }
      if(String.IsNullOrEmpty(txtName.Text.Trim()) == false) {
        // Unlike the surname test, the contact's name is not trimmed, so a leading space in stored
        // data stops the match.
        if(String.IsNullOrEmpty(contact.Name) == true || contact.Name.ToLower().StartsWith(txtName.Text.ToLower().Trim()) == false) {
          return(false);
        }//if
      }
      if(String.IsNullOrEmpty(cmbSex.Text.Trim()) == false) {
        if(String.IsNullOrEmpty(contact.Sex) == true || contact.Sex.ToLower().StartsWith(cmbSex.Text.ToLower().Trim()) == false) {
          return(false);
        }//if
      }
      // Contacts without a birth date (MinValue) pass whatever range is set; only dated contacts
      // are checked against both bounds.
      if(contact.BirthDate != DateTime.MinValue) {
        if(contact.BirthDate < dateBirthFrom.Value) {
          return(false);
        }//if
        if(contact.BirthDate > dateBirthTo.Value) {
          return(false);
        }//if
      }//if
      // The list filter is also a prefix match, so choosing a list also matches any list whose
      // name starts with it.
      if(String.IsNullOrEmpty(cmbList.Text.Trim()) == false) {
        if(String.IsNullOrEmpty(contact.List) == true || contact.List.ToLower().StartsWith(cmbList.Text.ToLower().Trim()) == false) {
          return(false);
        }//if
      }//if
      return(true);
    }//FilterContact

    #endregion

    #region ListView
    
    /// <summary>
    /// A right click refreshes the context-menu items; any other button refreshes the matching
    /// buttons. MultiSelect is off, so at most one row is selected.
    /// </summary>
    private void lvwContacts_MouseUp(object sender, MouseEventArgs e) {
      if(e.Button == MouseButtons.Right) {
        //ContextMenu
        cmsEdit.Enabled = (lvwContacts.Items.Count != 0 && lvwContacts.SelectedItems.Count != 0);
        cmsRemove.Enabled = (lvwContacts.Items.Count != 0 && lvwContacts.SelectedItems.Count != 0);
        // Select/Unselect All only need rows to exist, not a selection.
        cmsSelectAll.Enabled = (lvwContacts.Items.Count != 0);
        cmsUnselectAll.Enabled = (lvwContacts.Items.Count != 0);
      }
      else {
        //Buttons
        btnEdit.Enabled = (lvwContacts.Items.Count != 0 && lvwContacts.SelectedItems.Count != 0);
        btnRemove.Enabled = (lvwContacts.Items.Count != 0 && lvwContacts.SelectedItems.Count != 0);
        btnSelectAll.Enabled = (lvwContacts.Items.Count != 0);
        btnUnselectAll.Enabled = (lvwContacts.Items.Count != 0);
      }//if
    }//lvwContacts_MouseUp

    #endregion

    #region ContextMenu

    private void cmsNew_Click(object sender, EventArgs e) {
      New();
    }//cmsNew_Click

    private void cmsEdit_Click(object sender, EventArgs e) {
      Edit();
    }//cmsEdit_Click

    private void cmsRemove_Click(object sender, EventArgs e) {
      Remove();
    }//cmsRemove_Click

    private void cmsSelectAll_Click(object sender, EventArgs e) {
      SelectAll(true);
    }//cmsSelectAll_Click

    private void cmsUnselectAll_Click(object sender, EventArgs e) {
      SelectAll(false);
    }//cmsUnselectAll_Click

    private void btnSelectAll_Click(object sender, EventArgs e) {
      SelectAll(true);
    }//btnSelectAll_Click

    private void btnUnselectAll_Click(object sender, EventArgs e) {
      SelectAll(false);
    }//btnUnselectAll_Click

    private void cmsImportTextFile_Click(object sender, EventArgs e) {
      ImportTextFile();
    }//cmsImportTextFile_Click

    private void cmsExportTextFile_Click(object sender, EventArgs e) {
      ExportTextFile();
    }//cmsExportTextFile_Click

    private void cmsRemoveAll_Click(object sender, EventArgs e) {
      RemoveAll();
    }//cmsRemoveAll_Click

    #endregion

    #region ContactManagement

    private void btnOK_Click(object sender, EventArgs e) {
      this.DialogResult = DialogResult.OK;
      this.Close();
    }

    private void btnCancel_Click(object sender, EventArgs e) {
      this.DialogResult = DialogResult.Cancel;
      this.Close();
    }//btnCancel_Click

    private void btnExit_Click(object sender, EventArgs e) {
      this.DialogResult = DialogResult.OK;
      this.Close();
    }//btnExit_Click

    private void btnNew_Click(object sender, EventArgs e) {
      New();
    }//btnNew_Click

    private void btnEdit_Click(object sender, EventArgs e) {
      Edit();
    }//btnEdit_Click

    private void btnRemove_Click(object sender, EventArgs e) {
      Remove();
    }//btnRemove_Click

    private void btnRemoveAll_Click(object sender, EventArgs e) {
      RemoveAll();
    }//btnRemoveAll_Click

    private void btnImport_Click(object sender, EventArgs e) {
      ImportTextFile();
    }//btnImport_Click

    private void btnExport_Click(object sender, EventArgs e) {
      ExportTextFile();
    }//btnExport_Click

    private void Remove() {
      // MultiSelect is off, so only SelectedItems[0] is acted on.
      if(lvwContacts.SelectedItems.Count == 0) {
        return;
      }//if

      //Message Box:You are going to remove the selected contact. Are you absolututelly sure?
      string message = String.Format(ProjectClassParameters.LanguageManager.GetString("frmManageContacts~MessageBox000"));
      if(MessageBox.Show(message, ProjectClassParameters.ProjectName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) {
        return;
      }//if

      ListViewItem item = lvwContacts.SelectedItems[0];
      // The item's Name holds the contact Key set by btnSearch_Click, New or Edit.
      string key = item.Name;
      lvwContacts.Items.Remove(item);
      ProjectClassParameters.Contacts.Remove(key);

      // The change is written out only after the user confirms and both the row and the entry are
      // gone.
      ProjectClassParameters.Contacts.Serialize(false);
    }//Remove

    private void RemoveAll() {
      // The test uses the whole collection, not the visible rows, because everything is cleared,
      // including contacts hidden by the filter.
      if(ProjectClassParameters.Contacts.Count == 0) {
        return;
      }//if

      //Message Box:You are going to remove all contacts. Are you absolututelly sure?
      string message = String.Format(ProjectClassParameters.LanguageManager.GetString("frmManageContacts~MessageBox003"));
      if(MessageBox.Show(message, ProjectClassParameters.ProjectName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) {
        return;
      }//if

      lvwContacts.Items.Clear();
      ProjectClassParameters.Contacts.Clear();
      ProjectClassParameters.Contacts.Serialize(false);
    }//RemoveAll

    private static void ExportTextFile() {
      frmOpenSaveFile dlgOpenSaveFile = new frmOpenSaveFile();
      // The dialog returns null when no path is chosen, and then nothing happens.
      string path = dlgOpenSaveFile.Start(false);
      if(path != null) {
        //Write to file
        if(ContactCollection.ExportToTXT(path, true) == false) {
          //Message Box:A error has ocurried while trying to export to file. Please check!
          string message = String.Format(ProjectClassParameters.LanguageManager.GetString("frmManageContacts~MessageBox002"));
          MessageBox.Show(message, ProjectClassParameters.ProjectName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }//if
      }//if
    }//ExportTextFile

    private void ImportTextFile() {
      frmOpenSaveFile dlgOpenSaveFile = new frmOpenSaveFile();
      // Passing true opens the dialog for reading, where export passes false.
      string path = dlgOpenSaveFile.Start(true);
      if(path != null) {
        this.Cursor = Cursors.WaitCursor;

        //Read from file
        if(ContactCollection.ImportFromTXT(path, false) == false) {
          //Message Box:A error has ocurried while trying to import from file. Please check!
          string message = String.Format(ProjectClassParameters.LanguageManager.GetString("frmManageContacts~MessageBox001"));
          // A false result from ImportFromTXT only shows a warning; the collection is not saved
          // and the list is not refreshed.
          MessageBox.Show(message, ProjectClassParameters.ProjectName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
        else {
          //Save
          ProjectClassParameters.Contacts.Serialize(false);
          //Refresh
          btnSearch_Click(null, new EventArgs());
        }//if
        
        // The cursor is restored on both the failure and the success path.
        this.Cursor = Cursors.Default;
      }//if
    }//ImportTextFile

    private void Edit() {
      Contact editContact = null;
      Contact newContact = null;

      //Edit only if there is a selection
      if(lvwContacts.SelectedItems.Count == 0) {
        return;
      }//if

      ListViewItem item = lvwContacts.SelectedItems[0];
      editContact = (Contact) item.Tag;
      frmManageContact dlgEdit = new frmManageContact();
      // Start fills newContact through ref and returns true only when the user confirms the edit.
      if(dlgEdit.Start(ref newContact, editContact) == true) {
        if(editContact.Key != newContact.Key) {
          //Remove and Add a new Key
          try {
            // When the key changes, the new entry is added before the old one is removed. If Add
            // throws, the catch shows a message and the old entry and its row stay as they were.
            ProjectClassParameters.Contacts.Add(newContact.Key, newContact);
            ListViewItem newContactListItem = lvwContacts.Items.Add(newContact.Key, newContact.Surname, null);
            ProjectClassParameters.Contacts.Remove(editContact.Key);
            LoadItemInList(newContact, newContactListItem, true);
            lvwContacts.Items.Remove(item);

            // The replacement row is selected and scrolled into view, as New does for added
            // contacts.
            newContactListItem.Selected = true;
            newContactListItem.EnsureVisible();

            Functions.UpdateLists(cmbList, newContact.List);

            ProjectClassParameters.Contacts.Serialize(false);
          }
          catch(Exception) {
            //Message Box:A error has ocurried. Please close and restart the application!
            string message = String.Format(ProjectClassParameters.LanguageManager.GetString("frmManageContacts~MessageBox004"));
            MessageBox.Show(message, ProjectClassParameters.ProjectName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
          }
        }
        else {
          //Update item in the same place
          ProjectClassParameters.Contacts[newContact.Key] = newContact;
          // With an unchanged key, the entry is replaced and the same row is rewritten in place,
          // keeping its position.
          LoadItemInList(newContact, item, false);
        }//if

        // The contact's list goes to Functions.UpdateLists with cmbList on both paths, so the
        // key-changed path passes it twice.
        Functions.UpdateLists(cmbList, newContact.List);
      }//if
      //Save Contacts
      ProjectClassParameters.Contacts.Serialize(false);
    }//Edit

    /// <summary>
    /// Start is given null as the contact to edit; on confirm it fills newContact.
    /// </summary>
    private void New() {
      Contact newContact = null;

      frmManageContact dlgNew = new frmManageContact();
      if(dlgNew.Start(ref newContact, null) == true) {
        try {
          // The collection entry is added before the row, so an Add that throws leaves the list
          // unchanged and only shows the warning.
          ProjectClassParameters.Contacts.Add(newContact.Key, newContact);
          ListViewItem item = lvwContacts.Items.Add(newContact.Key, newContact.Surname, null);
          LoadItemInList(newContact, item, true);
          // The new row is selected and scrolled into view, but Edit and Remove are only enabled
          // by lvwContacts_MouseUp, so they stay as they were until the next click.
          item.Selected = true;
          item.EnsureVisible();

          Functions.UpdateLists(cmbList, newContact.List);
          
          //Save Contacts
          ProjectClassParameters.Contacts.Serialize(false);
        }
        catch(Exception) {
          //Message Box:A error has ocurried. Please close and restart the application!
          string message = String.Format(ProjectClassParameters.LanguageManager.GetString("frmManageContacts~MessageBox004"));
          MessageBox.Show(message, ProjectClassParameters.ProjectName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
      }//if
    }//New

    #endregion

  }//

}//Nam:  frmManageContacts
