/*
 * Holds contacts sorted by their Key and moves them between storage formats. Serialize and
 * Deserialize round-trip the collection through an XML file in the user configuration folder,
 * stored as a List<Contact>, and rebuild the keyed list from each contact's Key. ImportFromTXT and
 * ExportToTXT are static and work on the shared ProjectClassParameters.Contacts rather than on an
 * instance, with one semicolon-separated contact per line.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace SMSSenderApplication.Core
{
	public class ContactCollection : SortedList<string, Contact>
    {
		public ContactCollection() : base()
		{
		}

		#region Public Methods

		/// <summary>
		/// Salva la collezione dei contatti su file
		/// </summary>
		/// <param name="echo">Riporta le eccezioni in un messagebox</param>
		public bool Serialize(bool echo)
		{
			string fileName = Path.Combine(ProjectClassParameters.UserConfigurationPath, ProjectClassParameters.ContactsFileName);
			List<Contact> contactsList = null;

			try
			{
				// The sorted list is flattened into a plain list because that is the type written
				// here and read back by Deserialize.
				contactsList = new List<Contact>();
				foreach (KeyValuePair<string, Contact> item in this)
				{
					contactsList.Add(item.Value);
				}

				XmlObjectSerializer.WriteFile(fileName, contactsList);
			}
			catch (Exception ex)
			{
				if (echo)
				{
					MessageBox.Show(string.Format(ProjectClassParameters.LanguageManager.GetString("ContactCollection~MessageBox000"), fileName, ex.Message), ProjectClassParameters.ProjectName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}

				// Any failure returns false; echo only decides whether a message box is shown as
				// well.
				return false;
			}

			return true;
		}

		/// <summary>
		/// Carica la collezione dei contatti da file
		/// </summary>
		/// <param name="echo">Riporta le eccezioni in un messagebox</param>
		public static ContactCollection Deserialize(bool echo)
		{
			string fileName = Path.Combine(ProjectClassParameters.UserConfigurationPath, ProjectClassParameters.ContactsFileName);
			List<Contact> contactsList = null;
			ContactCollection contacts = null;

			try
			{
				contactsList = (List<Contact>)XmlObjectSerializer.ReadFile(fileName, typeof(List<Contact>));

				// The collection is created before the loop, so a failing Add, such as on a
				// duplicate key, returns the contacts added so far, while an unreadable file
				// returns null.
				contacts = new ContactCollection();
				foreach (Contact item in contactsList)
				{
					contacts.Add(item.Key, item);
				}
			}
			catch (Exception ex)
			{
				if (echo)
				{
					MessageBox.Show(string.Format(ProjectClassParameters.LanguageManager.GetString("ContactCollection~MessageBox001"), fileName, ex.Message), ProjectClassParameters.ProjectName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}

			return contacts;

		}

		public static bool ImportFromTXT(string fileName, bool excludeFirstLine)
		{
			StreamReader sw;

			try
			{
				sw = new StreamReader(fileName);
			}
			catch
			{
				// False only when the file cannot be opened; malformed lines below are skipped
				// without notice.
				return false;
			}

			bool first = true;
			string line;
			Contact contact;
			string[] record;
			while (sw.Peek() >= 0)
			{
				line = sw.ReadLine();
				if (excludeFirstLine && first)
				{
					first = false;
				}
				else
				{
					contact = null;

					record = line.Split(new char[] { ';' });

					// Only lines with exactly eight fields are used, the count ExportToTXT writes.
					if (record.Length == 8)
					{
						if (!string.IsNullOrEmpty(record[4]))
						{
							// Field 4 is kept as is if CheckNumber with true accepts it;
							// otherwise, if CheckNumber with false accepts it, a '+' is prepended,
							// e.g. "39" becomes "+39"; if neither accepts it, the line is skipped.
							if (!Functions.CheckNumber(record[4].Trim(), true))
							{
								if (!Functions.CheckNumber(record[4].Trim(), false))
								{
									continue;
								}

								record[4] = '+' + record[4].Trim();
							}

							if (!string.IsNullOrEmpty(record[5]) && Functions.CheckNumber(record[5].Trim(), false))
							{
								if (!string.IsNullOrEmpty(record[7].Trim()))
								{
									contact = new Contact(record[0].Trim(), record[1].Trim(), record[4].Trim(), record[5].Trim(), record[7].Trim());
								}
								else
								{
									contact = new Contact(record[0].Trim(), record[1].Trim(), record[4].Trim(), record[5].Trim(), null);
								}

								// Any substring of "MF" is stored uppercased, so "m" becomes "M";
								// an empty field also matches and is stored as empty.
								if ("MF".Contains(record[2].Trim().ToUpper()))
								{
									contact.Sex = record[2].Trim().ToUpper();
								}

								try
								{
									// Dates must be dd/MM/yyyy; anything else becomes
									// DateTime.MinValue, which ExportToTXT writes back as an empty
									// field.
									contact.BirthDate = DateTime.ParseExact(record[3], "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
								}
								catch
								{
									contact.BirthDate = DateTime.MinValue;
								}

								if (!string.IsNullOrEmpty(record[6].Trim()) && Functions.CheckEmail(record[6].Trim()))
								{
									contact.Email = record[6].Trim();
								}

								try
								{
									// A key already in the list makes Add throw, so the existing
									// contact is kept and this line is dropped.
									ProjectClassParameters.Contacts.Add(contact.Key, contact);
								}
								catch (Exception)
								{
									;
								}
							}
						}
					}
				}
			}

			sw.Close();

			return true;
		}

		public static bool ExportToTXT(string fileName, bool firstLine)
		{
			StreamWriter sw;

			try
			{
				sw = new StreamWriter(fileName);
			}
			catch
			{
				return false;
			}

			if (firstLine)
			{
				// Localized header line that import can skip with excludeFirstLine.
				sw.WriteLine(ProjectClassParameters.LanguageManager.GetString("ContactCollection~String000"));
			}

			Contact item;
			string line;
			foreach (KeyValuePair<string, Contact> pair in ProjectClassParameters.Contacts)
			{
				item = pair.Value;
				// Prefix and PhoneNumber are joined with no separator, giving eight fields per
				// line.
				line = string.Format("{0};{1};{2};{3};{4};{5}{6};{7};{8}", item.Surname, item.Name, item.Sex, item.BirthDate == DateTime.MinValue ? null : string.Format("{0:dd/MM/yyyy}", item.BirthDate), item.NationalPrefix, item.Prefix, item.PhoneNumber, item.Email, item.List);
				sw.WriteLine(line);
			}

			sw.Flush();

			sw.Close();

			return true;
		}

		#endregion Public Methods
    }
}
