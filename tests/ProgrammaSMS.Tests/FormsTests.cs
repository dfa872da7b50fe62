/*
 * Drives the forms through their own event handlers and controls: startup, language switching, the
 * info and exit prompts, contact search, editing and removal, and the send report. Windows that
 * would block are read, filled and closed by lambdas, which set a DialogResult, click a button or
 * call Close. Each test starts from Env.Reset.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using SMSSenderApplication.Core;
using Xunit;

namespace ProgrammaSMS.Tests
{
	public class FormsTests
	{
		public FormsTests()
		{
			Env.Reset();
		}

		/// <summary>
		/// Builds one string per row from the sub-item texts joined by single spaces, so empty
		/// sub-items show as runs of spaces.
		/// </summary>
		private static string[] Rows(Form form, string listView)
		{
			return Ui.Field<ListView>(form, listView).Items.Cast<ListViewItem>()
				.Select(i => string.Join(" ", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text))).ToArray();
		}

		[Fact]
		public void Start_ForeignMidOpensFreshSettings_OwnMidOpensTheMainWindowWithContactsLoaded()
		{
			// A saved MID that is not this machine's hash makes Start open the settings form
			// empty, not with the saved user name. Cancel there lets Start return.
			Configuration saved = ProjectClassParameters.Configuration;
			saved.MID = "00-11";
			saved.Serialize(false);
			string userShown = null;
			using (Ui.WhenShown("frmConfiguration", f => { userShown = Ui.Find<TextBox>(f, "txtUsername").Text; Ui.Find<Button>(f, "btnCancel").PerformClick(); }))
			{
				SMSSenderApplication.Core.SMSSenderApplication.Start();
			}
			Assert.Equal(string.Empty, userShown);

			// With the real hash saved, Start reaches the main window and loads the contacts. They
			// were set to null first, so an empty collection afterwards shows the load ran.
			saved.MID = Functions.GetHashProcessorNumber();
			saved.Serialize(false);
			ProjectClassParameters.Contacts = null;
			bool mainShown = false;
			using (Ui.AnswerMessageBoxes(DialogResult.Yes))
			using (Ui.WhenShown("frmMainStandard", f => { mainShown = true; f.Close(); }))
			{
				SMSSenderApplication.Core.SMSSenderApplication.Start();
			}
			Assert.True(mainShown);
			Assert.Empty(ProjectClassParameters.Contacts);
		}

		[Fact]
		public void Language_ItalianRelabelsControlsColumnsAndMenus_EnglishBringsThemBack()
		{
			// The main window is never passed to ChangeLanguage, yet its menu texts are expected
			// to follow the selected language too.
			using (frmManageContacts contacts = new frmManageContacts())
			using (frmMainStandard main = new frmMainStandard())
			{
				contacts.Start(false);
				ContextMenuStrip menu = Ui.Field<ContextMenuStrip>(contacts, "contextMenuStrip");
				Func<string> texts = () => string.Join("|", Ui.Find<Label>(contacts, "lblSurname").Text, Ui.Find<Button>(contacts, "btnNew").Text,
					Ui.Field<ColumnHeader>(contacts, "colPhoneNumber").Text, menu.Items["cmsRemoveAll"].Text, main.MainMenuStrip.Items["mnuSettings"].Text,
					((ToolStripMenuItem)main.MainMenuStrip.Items["mnuSendSMS"]).DropDownItems["mnuSendSMSSingle"].Text);

				ProjectClassParameters.LanguageManager.SelectedLanguage = Languages.IT;
				MultiLanguage.ChangeLanguage(contacts, Languages.IT);
				MultiLanguage.ChangeContextMenuLanguage(contacts, menu, Languages.IT);
				Assert.Equal("Cognome:|Nuovo|Cellulare|Elimina tutti|Impostazioni|Singolo", texts());

				ProjectClassParameters.LanguageManager.SelectedLanguage = Languages.EN;
				MultiLanguage.ChangeLanguage(contacts, Languages.EN);
				MultiLanguage.ChangeContextMenuLanguage(contacts, menu, Languages.EN);
				Assert.Equal("Surname:|New|Phone number|Remove all|Settings|Single", texts());

				MultiLanguage.ChangeLanguage(contacts, Languages.FR);
				Assert.Equal("Surname:", Ui.Find<Label>(contacts, "lblSurname").Text);
			}
		}

		[Fact]
		public void Info_ShowsTheProductIdentity()
		{
			using (frmMainStandard main = new frmMainStandard())
			{
				// Caption and text are joined with | so that both are checked: the product name
				// appears in each, and the text adds a second line.
				string shown = null;
				using (Ui.WhenShown("MessageBoxForm", f => { shown = f.Text + "|" + Ui.Field<string>(f, "msgbox_text"); f.DialogResult = DialogResult.OK; }))
				{
					Ui.Click(main, "mnuInfo_Click");
				}
				Assert.Equal("ProgrammaSMS_2|ProgrammaSMS_2" + Environment.NewLine + "Sample Soft", shown);
			}
		}

		[Fact]
		public void Exit_AsksOnce_NoKeepsTheWindow_YesClosesIt()
		{
			// Not in a using block, so that Yes can dispose it. Each click must prompt once: No
			// leaves the window open and Yes disposes it.
			frmMainStandard main = new frmMainStandard();
			main.Show();
			using (Watch no = Ui.AnswerMessageBoxes(DialogResult.No))
			{
				Ui.Click(main, "mnuExit_Click");
				Assert.Equal(1, no.Count);
				Assert.False(main.IsDisposed);
			}
			using (Watch yes = Ui.AnswerMessageBoxes(DialogResult.Yes))
			{
				Ui.Click(main, "mnuExit_Click");
				Assert.Equal(1, yes.Count);
				Assert.True(main.IsDisposed);
			}
		}

		[Fact]
		public void Search_FiltersBySurnameNameSexBirthDateAndList_ClearEmptiesTheList()
		{
			// Each criterion picks a different pair. ross matches Rossi and Rossini regardless of
			// case, and Ma matches Mario and Marta. Index 1 of cmbSex picks the two F contacts. A
			// From date of 1990 keeps Bianchi and Rossini, whose missing birth date is not
			// excluded. Friends picks Rossi and Bianchi.
			Env.AddContact("Rossi", "Mario", "M", new DateTime(1980, 3, 5), "333", "1111111", "Friends");
			Env.AddContact("Rossini", "Anna", "F", DateTime.MinValue, "333", "2222222", "Work");
			Env.AddContact("Bianchi", "Marta", "F", new DateTime(1995, 1, 1), "333", "3333333", "Friends");
			using (frmManageContacts form = new frmManageContacts())
			{
				form.Start(false);
				Func<string> search = () => { Ui.Click(form, "btnSearch_Click"); return string.Join(",", Rows(form, "lvwContacts").Select(r => r.Split(' ')[0]).OrderBy(s => s)); };

				Ui.Find<TextBox>(form, "txtSurname").Text = "ross";
				Assert.Equal("Rossi,Rossini", search());
				// Clear also resets the criteria; otherwise the name search would still be
				// narrowed by ross. Each criterion below is therefore tried alone.
				Ui.Click(form, "btnClear_Click");
				Assert.Empty(Rows(form, "lvwContacts"));
				Ui.Find<TextBox>(form, "txtName").Text = "Ma";
				Assert.Equal("Bianchi,Rossi", search());
				Ui.Click(form, "btnClear_Click");
				Ui.Find<ComboBox>(form, "cmbSex").SelectedIndex = 1;
				Assert.Equal("Bianchi,Rossini", search());
				Ui.Click(form, "btnClear_Click");
				Ui.Find<DateTimePicker>(form, "dateBirthFrom").Value = new DateTime(1990, 1, 1);
				Assert.Equal("Bianchi,Rossini", search());
				Ui.Click(form, "btnClear_Click");
				Ui.Find<ComboBox>(form, "cmbList").SelectedItem = "Friends";
				Assert.Equal("Bianchi,Rossi", search());
			}
		}

		/// <summary>
		/// The array holds pairs of text box name and text, so its length must be even. OK is
		/// pressed after the last pair.
		/// </summary>
		private static void FillContact(Form dialog, params string[] nameAndText)
		{
			for (int i = 0; i < nameAndText.Length; i += 2)
			{
				Ui.Find<TextBox>(dialog, nameAndText[i]).Text = nameAndText[i + 1];
			}
			Ui.Find<Button>(dialog, "btnOK").PerformClick();
		}

		[Fact]
		public void NewAndEdit_AreInTheContactsFileAfterAReload_WithOrWithoutAKeyChange()
		{
			using (frmManageContacts form = new frmManageContacts())
			{
				form.Start(false);
				using (Ui.WhenShown("frmManageContact", f => FillContact(f, "txtSurname", "Verdi", "txtName", "Luca", "txtNationalPrefix", "+39", "txtPrefix", "333", "txtPhoneNumber", "1234567")))
				{
					Ui.Click(form, "btnNew_Click");
				}
				// The reload from disk already holds the contact, so OK on the dialog saves it.
				Assert.Equal("Verdi", ContactCollection.Deserialize(false).Values.Single().Surname);

				// Only the e-mail is typed. The later checks show that the other fields come
				// prefilled and are kept.
				using (Ui.WhenShown("frmManageContact", f => FillContact(f, "txtEmail", "luca@example.com")))
				{
					Ui.Click(form, "btnEdit_Click");
				}
				Assert.Equal("luca@example.com", ContactCollection.Deserialize(false).Values.Single().Email);

				using (Ui.WhenShown("frmManageContact", f => FillContact(f, "txtSurname", "Verdini")))
				{
					Ui.Click(form, "btnEdit_Click");
				}
				ContactCollection reloaded = ContactCollection.Deserialize(false);
				Contact edited = reloaded.Values.Single();
				Assert.Equal(new[] { "Verdini", "luca@example.com" }, new[] { edited.Surname, edited.Email });
				// After the surname change the reload has one contact, filed under the key
				// GetContactKey gives for it, so no entry is left under the old key.
				Assert.Equal(Contact.GetContactKey(edited), reloaded.Keys.Single());
				Assert.Equal(new[] { "Verdini Luca   +393331234567 luca@example.com " }, Rows(form, "lvwContacts"));
			}
		}

		[Fact]
		public void Remove_AsksFirstAndSaves_RemoveAllEmptiesTheFile()
		{
			Env.AddContact("Rossi", "Mario", "M", DateTime.MinValue, "333", "1111111", null);
			Env.AddContact("Bianchi", "Anna", "F", DateTime.MinValue, "333", "2222222", null);
			using (frmManageContacts form = new frmManageContacts())
			{
				form.Start(false);
				Ui.Click(form, "btnSearch_Click");
				ListView list = Ui.Field<ListView>(form, "lvwContacts");
				list.Items[0].Selected = true;
				// No keeps both rows. Yes removes the selected first row and saves at once,
				// leaving only Rossi in the file.
				using (Ui.AnswerMessageBoxes(DialogResult.No))
				{
					Ui.Click(form, "btnRemove_Click");
				}
				Assert.Equal(2, list.Items.Count);

				using (Ui.AnswerMessageBoxes(DialogResult.Yes))
				{
					Ui.Click(form, "btnRemove_Click");
					Assert.Equal("Rossi", ContactCollection.Deserialize(false).Values.Single().Surname);
					Ui.Click(form, "btnRemoveAll_Click");
				}
				Assert.Empty(ContactCollection.Deserialize(false));
				Assert.Empty(list.Items);
			}
		}

		/// <summary>
		/// Makes one destination per status S, E and N, each name ending in its status, all on
		/// +393331234567.
		/// </summary>
		private static SMSDestinationCollection Destinations()
		{
			SMSDestinationCollection destinations = new SMSDestinationCollection();
			foreach (string status in new[] { "S", "E", "N" })
			{
				SMSDestination destination = new SMSDestination();
				destination.Contact = new Contact("Rossi", "Mario " + status, "+39", "333", "1234567", null);
				destination.Status = status;
				destinations.Add(destination);
			}
			return destinations;
		}

		[Fact]
		public void Report_PutsEachValueUnderItsColumn()
		{
			using (frmReport report = new frmReport())
			{
				// Filter S leaves one row: number, surname, name Mario S, then status S.
				report.LoadReport(Destinations(), "S");
				Assert.Equal(new[] { "+393331234567 Rossi Mario S S" }, Rows(report, "lvwReport"));
			}
		}

		[Fact]
		public void Report_FiltersByStatusOrShowsAll_AndCopiesTheRows()
		{
			string[] noFilterText = null, errors = null, filterTextCleared = null, all = null;
			string copied = null;
			using (Ui.WhenShown("frmReport", f =>
			{
				// With the filter on but no text, all three rows stay. Index 1 of cmbFilter keeps
				// only E, clearing the text brings all three back, and no filter shows all.
				Ui.Click(f, "optYesFilter_Click");
				noFilterText = Rows(f, "lvwReport");
				Ui.Find<ComboBox>(f, "cmbFilter").SelectedIndex = 1;
				errors = Rows(f, "lvwReport");
				Ui.Find<ComboBox>(f, "cmbFilter").Text = string.Empty;
				filterTextCleared = Rows(f, "lvwReport");
				Ui.Click(f, "optNoFilter_Click");
				all = Rows(f, "lvwReport");
				Ui.Click(f, "mnuCopyAllReport_Click");
				// Copied rows are tab-separated, with each column followed by a tab and each row
				// ended by CRLF, the S row first.
				copied = Clipboard.GetText();
				f.Close();
			}))
			{
				new frmReport().Start(Destinations());
			}
			Assert.Equal(3, noFilterText.Length);
			Assert.Equal(new[] { "+393331234567 Rossi Mario E E" }, errors);
			Assert.Equal(3, filterTextCleared.Length);
			Assert.Equal(3, all.Length);
			Assert.StartsWith("+393331234567\tRossi\tMario S\tS\t\r\n", copied);
		}
	}
}
