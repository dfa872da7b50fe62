/*
 * Tests the core classes, using the settings form only for its input check: configuration save and
 * load, the processor hash, phone number parsing, contact export and import, and string lookup by
 * language. xUnit builds a new instance for each test, so Env.Reset runs before every one. The
 * tests then expect no configuration file on disk and a user name of demo.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SMSSenderApplication.Core;
using Xunit;

namespace ProgrammaSMS.Tests
{
	public class CoreTests
	{
		public CoreTests()
		{
			Env.Reset();
		}

		private static string ConfigurationFile
		{
			get { return Path.Combine(ProjectClassParameters.UserConfigurationPath, ProjectClassParameters.ConfigurationFileName); }
		}

		[Fact]
		public void Configuration_SavesThePasswordEncryptedAndReadsItBackAsTyped()
		{
			Configuration configuration = ProjectClassParameters.Configuration;
			configuration.DecryptedPassword = "s3cret!";
			configuration.DefaultSender = "Shop";

			Assert.True(configuration.Serialize(false));
			string xml = File.ReadAllText(ConfigurationFile);
			// The typed password must not be stored in the file. The element holds
			// Cryptography.EncryptValue's output, which must therefore be the same each time for
			// the same input.
			Assert.DoesNotContain("s3cret!", xml);
			Assert.Contains(string.Format("<Password>{0}</Password>", Cryptography.EncryptValue("s3cret!")), xml);

			Configuration loaded = Configuration.Deserialize(false);
			Assert.Equal("s3cret!", loaded.DecryptedPassword);
			Assert.Equal("Shop", loaded.DefaultSender);
			Assert.Equal("demo", loaded.Username);
		}

		[Fact]
		public void Configuration_MissingOrBrokenFileGivesNull()
		{
			// Nothing is on disk after the reset, so the first load gives null. An unclosed root
			// element also gives null, not an exception.
			Assert.Null(Configuration.Deserialize(false));
			File.WriteAllText(ConfigurationFile, "<Configuration>");
			Assert.Null(Configuration.Deserialize(false));
		}

		[Fact]
		public void ProcessorHash_IsThisMachinesAndANewConfigurationSavedFromSettingsCarriesIt_ANonNumericLimitOrZeroIntervalIsRefused()
		{
			string mid = Functions.GetHashProcessorNumber();
			// The hash must be the same across calls, 47 characters long, and different from the
			// MD5 of an empty string.
			Assert.Equal(mid, Functions.GetHashProcessorNumber());
			Assert.Equal(47, mid.Length);
			Assert.NotEqual(Functions.MD5Encode(string.Empty), mid);

			using (frmConfiguration form = new frmConfiguration())
			{
				Ui.Call(form, "LoadConfiguration", false);
				Ui.Find<TextBox>(form, "txtCheckCreditLimit").Text = "abc";
				Ui.Find<TextBox>(form, "txtCreditCheckTimerInterval").Text = "0";
				string warning = null;
				using (Ui.WhenShown("MessageBoxForm", f => { warning = Ui.Field<string>(f, "msgbox_text"); f.DialogResult = DialogResult.OK; }))
				{
					Ui.Click(form, "btnOK_Click");
				}
				// A non-numeric limit and a zero interval are refused together in one message,
				// each warning ending in a newline, and no file is written.
				Assert.Equal("Insert cretit check limit." + Environment.NewLine + "Insert credit check interval." + Environment.NewLine, warning);
				Assert.False(File.Exists(ConfigurationFile));

				Ui.Find<TextBox>(form, "txtCheckCreditLimit").Text = "100";
				Ui.Find<TextBox>(form, "txtCreditCheckTimerInterval").Text = "1";
				// With valid values the save succeeds, and the file read back holds this machine's
				// hash as MID.
				Assert.True(form.SaveConfiguration());
			}
			Assert.Equal(mid, Configuration.Deserialize(false).MID);
		}

		[Fact]
		public void FromPhoneNumber_SplitsNationalPrefixPrefixAndNumber()
		{
			ProjectClassParameters.Configuration.DefaultNationalPrefix = "+44";

			// Surrounding spaces are trimmed, so +393331234567 splits into +39, 333 and 1234567. A
			// leading 00 is read as +.
			Contact plus = Contact.FromPhoneNumber(" +393331234567 ");
			Assert.Equal(new[] { "+39", "333", "1234567" }, new[] { plus.NationalPrefix, plus.Prefix, plus.PhoneNumber });
			Contact zeros = Contact.FromPhoneNumber("00393331234567");
			Assert.Equal(new[] { "+39", "333", "1234567" }, new[] { zeros.NationalPrefix, zeros.Prefix, zeros.PhoneNumber });
			Contact bare = Contact.FromPhoneNumber("3331234567");
			Assert.Equal(new[] { "+44", "333", "1234567" }, new[] { bare.NationalPrefix, bare.Prefix, bare.PhoneNumber });
			// Blank input, a dash inside the number and a number too short to split all give null.
			Assert.Null(Contact.FromPhoneNumber("   "));
			Assert.Null(Contact.FromPhoneNumber("333-1234567"));
			Assert.Null(Contact.FromPhoneNumber("+3912"));
		}

		[Fact]
		public void ExportThenImport_GivesBackTheSameContacts()
		{
			Contact rossi = Env.AddContact("Rossi", "Mario", "M", new DateTime(1980, 3, 5), "333", "1234567", "Friends");
			rossi.Email = "mario@example.com";
			Env.AddContact("Bianchi", "Anna", "F", DateTime.MinValue, "347", "7654321", null);
			string file = Path.Combine(ProjectClassParameters.UserConfigurationPath, "export.txt");

			// The header written with true is not read back as a contact, since exactly two
			// contacts come back from the import.
			Assert.True(ContactCollection.ExportToTXT(file, true));
			Assert.Equal("Surname;Name;Sex;Birth date;National prefix;Mobile phone number;EMail;List", File.ReadLines(file).First());
			ProjectClassParameters.Contacts.Clear();
			Assert.True(ContactCollection.ImportFromTXT(file, true));

			Assert.Equal(2, ProjectClassParameters.Contacts.Count);
			Contact imported = ProjectClassParameters.Contacts[rossi.Key];
			Assert.Equal(new[] { "M", "mario@example.com", "Friends" }, new[] { imported.Sex, imported.Email, imported.List });
			Assert.Equal(new DateTime(1980, 3, 5), imported.BirthDate);
			Assert.Equal(DateTime.MinValue, ProjectClassParameters.Contacts.Values.Single(c => c.Surname == "Bianchi").BirthDate);
		}

		[Fact]
		public void Import_SkipsLinesThatAreNotContactsAndKeepsTheFirstOfADuplicate()
		{
			string file = Path.Combine(ProjectClassParameters.UserConfigurationPath, "import.txt");
			// Only the first Verdi line and Neri survive. The second Verdi repeats name and
			// number, and Short has seven fields, not eight. A letter in the country code or the
			// number, or an empty country code, rejects the line.
			File.WriteAllLines(file, new[] {
				"Verdi;Luca;M;;+39;3331111111;;",
				"Verdi;Luca;F;;+39;3331111111;;",
				"Neri;Sara;X;;39;3332222222;not-an-email;",
				"Short;line;M;;+39;3333333333;",
				"Gialli;Ugo;M;;+3a;3334444444;;",
				"Blu;Eva;F;;+39;333abc;;",
				"Rosa;Ada;F;;;3335555555;;" });

			Assert.True(ContactCollection.ImportFromTXT(file, false));

			Assert.Equal(new[] { "Neri", "Verdi" }, ProjectClassParameters.Contacts.Values.Select(c => c.Surname).OrderBy(s => s).ToArray());
			Contact verdi = ProjectClassParameters.Contacts.Values.Single(c => c.Surname == "Verdi");
			Assert.Equal("M", verdi.Sex);
			Contact neri = ProjectClassParameters.Contacts.Values.Single(c => c.Surname == "Neri");
			// Neri's faulty fields do not reject the line: 39 is stored as +39, sex X becomes null
			// and the invalid e-mail is dropped.
			Assert.Equal("+39", neri.NationalPrefix);
			Assert.Null(neri.Sex);
			Assert.Null(neri.Email);
			Assert.False(ContactCollection.ImportFromTXT(Path.Combine(ProjectClassParameters.UserConfigurationPath, "missing.txt"), false));
		}

		[Fact]
		public void GetString_FallsBackToTheDefaultLanguageForALanguageWithoutStrings()
		{
			MultiLanguage manager = ProjectClassParameters.LanguageManager;
			// Italian has its own text for this key. Spanish has none and gets the English one,
			// and French does the same for the settings caption.
			manager.SelectedLanguage = Languages.IT;
			Assert.Equal("Desideri uscire dal programma?", manager.GetString("frmMainStandard~MessageBox000"));
			manager.SelectedLanguage = Languages.ES;
			Assert.Equal("Do you want to exit from application?", manager.GetString("frmMainStandard~MessageBox000"));
			manager.SelectedLanguage = Languages.FR;
			Assert.Equal("ProgrammaSMS - Settings", manager.GetString("frmConfiguration~FormCaption"));
		}
	}
}
