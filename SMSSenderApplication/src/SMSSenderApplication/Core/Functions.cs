/*
 * Static helpers shared by the forms: a machine fingerprint from WMI and MD5, checks on e-mail
 * addresses and phone numbers, creation of the settings folder, and filling combo boxes with
 * contact list names. CheckConnection reads the global Configuration and sends one HTTP request to
 * the gateway. It hands the text answer to ParseCheckCreditAnswer, which turns the lines between
 * Credit= and a dot line into per-country credit entries.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.IO;
using SydaDor.Net.SmsHttp;
using System.Web;
using System.Management;
using System.Security.Cryptography;
using SMSSenderApplication.Core.Classes;
using System.Text.RegularExpressions;

namespace SMSSenderApplication.Core
{
	public static class Functions
	{
		private const String strEmailRegex = "^(([A-Za-z0-9]+_+)|([A-Za-z0-9]+\\-+)|([A-Za-z0-9]+\\.+)|([A-Za-z0-9]+\\++))*[A-Za-z0-9]+@((\\w+\\-+)|(\\w+\\.))*\\w{1,63}\\.[a-zA-Z]{2,6}$";
		public static String GetHashProcessorNumber()
		{
			String hashProcessorNumber = null;
			ManagementClass managClass = new ManagementClass("Win32_Processor");
			ManagementObjectCollection managCollection = managClass.GetInstances();

			// li scorre tutti, anche se ne dovrebbe venire uno solo
			foreach (ManagementObject managObject in managCollection)
			{
				// Appends the ID of every processor instance. The first += works because C# string
				// concatenation treats the null starting value as empty.
				hashProcessorNumber += managObject.Properties["ProcessorId"].Value.ToString();
			}

			return MD5Encode(hashProcessorNumber);
		}

		public static String MD5Encode(String stringToEncode)
		{
			Byte[] bytesToEncode, encodedBytes;
			MD5 md5 = new MD5CryptoServiceProvider();
			bytesToEncode = System.Text.Encoding.Default.GetBytes(stringToEncode);
			encodedBytes = md5.ComputeHash(bytesToEncode);
			// BitConverter gives uppercase hex pairs joined by hyphens, so 16 bytes become a
			// 47-character string.
			return BitConverter.ToString(encodedBytes);
		}

		public static Boolean CheckEmail(String email)
		{
			Regex emailRegex = new Regex(strEmailRegex);
			return emailRegex.IsMatch(email);
		}

		public static bool IsFileSystemOK()
		{
			if (Directory.Exists(ProjectClassParameters.UserConfigurationPath) == false)
			{
				try
				{
					Directory.CreateDirectory(ProjectClassParameters.UserConfigurationPath);
				}
				catch
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// An empty string contains no non-digit character, so it returns true.
		/// </summary>
		public static bool IsNumeric(String value)
		{
			foreach (Char c in value)
			{
				if (Char.IsDigit(c) == false)
					return false;
			}
			return true;
		}

		public static Boolean CheckConnection(out CountryCreditsCollection credits)
		{
			String username = HttpUtility.UrlEncode(ProjectClassParameters.Configuration.Username);
			String password = HttpUtility.UrlEncode(ProjectClassParameters.Configuration.DecryptedPassword);

			// Set before the early exits so the out value is always defined. It can also stay null
			// on a true result, when the answer lacks +OK or Credit=.
			credits = null;

			if (String.IsNullOrEmpty(ProjectClassParameters.Configuration.Username) ||
				String.IsNullOrEmpty(ProjectClassParameters.Configuration.Password))
			{
				return false;
			}

			String queryString = String.Format(
				"{0}{1}?{2}",
				ProjectClassParameters.Configuration.HTTPGatewayURL,
				ProjectClassParameters.Configuration.CreditCheckPage,
				String.Format(ProjectClassParameters.URLCreditsParameters, username, password)
				);

			SmsHttp sms = new SmsHttp(queryString, "[Answer]");
			String answer = null;
			try
			{
				answer = sms.SendSms(String.Empty, String.Empty, String.Empty, null);
			}
			catch
			{
				return false;
			}
			credits = ParseCheckCreditAnswer(answer);
			// Only an answer starting with -err, in any letter case, counts as failure; other text
			// returns true, even when no credits were parsed.
			return ((answer.ToLower().StartsWith("-err")) ? false : true);
		}

		private static CountryCreditsCollection ParseCheckCreditAnswer(String answer)
		{
			if (answer.Contains("+OK"))
			{
				if (answer.Contains("Credit="))
				{
					CountryCreditsCollection credits =
						new CountryCreditsCollection();

					String sep = Environment.NewLine;

					// Splitting on each character of the line break turns \r\n into two
					// separators, which leaves empty entries that the IsNullOrEmpty test skips.
					// For the lines +OK, Credit=, IT=120 and . the loop yields one entry: IT with
					// 120.
					String[] creditsArray = answer.Split(sep.ToCharArray());

					Boolean parseCredit = false;

					foreach (String line in creditsArray)
					{
						// The Credit= line only opens the block, and any value written on it is
						// not parsed.
						if (line.StartsWith("Credit="))
						{
							parseCredit = true;
						}
						else if (line.StartsWith("."))
						{
							parseCredit = false;
						}
						else if (parseCredit && (String.IsNullOrEmpty(line) == false))
						{
							// A line with no '=' or with a non-integer value throws here and is
							// skipped silently.
							try
							{
								CountryCredits cc = new CountryCredits(
									line.Split('=')[0],
									Int32.Parse(line.Split('=')[1]));

								credits.Add(cc);
							}
							catch
							{ }
						}
					}
					return credits;
				}
				return null;
			}
			return null;
		}

		public static void LoadLists(ComboBox cmb)
		{
			cmb.Items.Clear();
			cmb.Sorted = true;

			foreach (KeyValuePair<String, Contact> kPair in ProjectClassParameters.Contacts)
			{
				Contact c = kPair.Value;

				if (String.IsNullOrEmpty(c.List))
				{
					continue;
				}

				// Skips list names already added, so each name appears once however many contacts
				// share it.
				if (cmb.Items.IndexOf(c.List) == -1)
				{
					cmb.Items.Add(c.List);
				}
			}
		}

		public static void UpdateLists(ComboBox cmb, String list)
		{
			if (String.IsNullOrEmpty(list))
				return;

			if (cmb.Items.IndexOf(list) == -1)
			{
				cmb.Items.Add(list);
			}
		}

		public static Boolean CheckNumber(String s, Boolean mustHavePlus)
		{
			Boolean plusNotFound = true;

			foreach (char c in s)
			{
				if (mustHavePlus)
				{
					if (plusNotFound)
					{
						if (c != '+')
							return false;
					}
					else
					{
						if (Char.IsDigit(c) == false)
						{
							return false;
						}
					}
					// Cleared after the first character, so only position 0 must be '+'. For
					// example +39333 passes, while 39333 and +39+3 fail; an empty string passes in
					// both modes.
					plusNotFound = false;
				}
				else
				{
					if (Char.IsDigit(c) == false)
					{
						return false;
					}
				}
			}
			return true;
		}

		
	}
}
