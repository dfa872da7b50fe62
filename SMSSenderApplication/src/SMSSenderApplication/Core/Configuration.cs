/*
 * Holds the user's settings and saves or loads them as XML through XmlObjectSerializer, in the
 * file ConfigurationFileName under UserConfigurationPath. The plain password is kept in
 * DecryptedPassword, which the XML skips. Only the Password property is written, and it passes the
 * value through Cryptography on the way out and on the way back in. Serialize reports failure as
 * false and Deserialize as null, and either can first show a localized message box.
 */
using System;
using System.Text;
using System.Xml.Serialization;
using System.IO;
using System.Windows.Forms;

namespace SMSSenderApplication.Core
{
	public class Configuration
	{
		private Languages _Language = Languages.EN;
		private String _Username = string.Empty;
		private String _DecryptedPassword = String.Empty;
		private String _DefaultSender = string.Empty;
		/// <summary>
		/// Must end with a separator, because CheckConnection appends the page name directly: this
		/// value followed immediately by GetUserStatus.aspx.
		/// </summary>
		private String _HTTPGatewayURL = "http://www.smsgateway.example/SmsGateway/httpGateway/";
		private String _SendSmsPage = "SendMessage.aspx";
		private String _CreditCheckPage = "GetUserStatus.aspx";
		private Int32 _CreditCheckLimit = 100;
		private Boolean _CreditCheckAuto = true;
		private Boolean _ShowReport = false;
		private String _DefaultNationalPrefix = "+39";
		/// <summary>
		/// Minutes between automatic credit checks; the main window multiplies it by 60 000, so 1
		/// gives a 60 000 ms timer.
		/// </summary>
		private int _CreditCheckTimerInterval = 1;
		/// <summary>
		/// At startup this is compared with the MD5 hash of this machine's processor IDs, and a
		/// mismatch sends the user back to the configuration form.
		/// </summary>
		private String _MID = string.Empty;

		public Configuration()
		{ }

		public Languages Language
		{
			get { return _Language; }
			set { _Language = value; }
		}

		public String Username
		{
			get { return _Username; }
			set { _Username = value; }
		}

		[XmlIgnore()]
		public String DecryptedPassword
		{
			get { return _DecryptedPassword; }
			set { _DecryptedPassword = value; }
		}

		/// <summary>
		/// Serialized in place of DecryptedPassword. The getter encrypts the plain value each time
		/// it is read, and the setter, which runs when the XML is loaded, decrypts the stored text
		/// back into the field.
		/// </summary>
		public String Password
		{
			get { return Cryptography.EncryptValue(_DecryptedPassword); }
			set { _DecryptedPassword = Cryptography.DecryptStringValue(value); }
		}

		public String DefaultSender
		{
			get { return _DefaultSender; }
			set { _DefaultSender = value; }
		}

		public String HTTPGatewayURL
		{
			get { return _HTTPGatewayURL; }
			set { _HTTPGatewayURL = value; }
		}

		public String SendSmsPage
		{
			get { return _SendSmsPage; }
			set { _SendSmsPage = value; }
		}

		public String CreditCheckPage
		{
			get { return _CreditCheckPage; }
			set { _CreditCheckPage = value; }
		}

		public Int32 CreditCheckLimit
		{
			get { return _CreditCheckLimit; }
			set { _CreditCheckLimit = value; }
		}

		public Boolean CreditCheckAuto
		{
			get { return _CreditCheckAuto; }
			set { _CreditCheckAuto = value; }
		}

		public Boolean ShowReport
		{
			get { return _ShowReport; }
			set { _ShowReport = value; }
		}

		public String DefaultNationalPrefix
		{
			get { return _DefaultNationalPrefix; }
			set { _DefaultNationalPrefix = value; }
		}

		public Int32 CreditCheckTimerInterval
		{
			get { return _CreditCheckTimerInterval; }
			set { _CreditCheckTimerInterval = value; }
		}

		public String MID
		{
			get { return _MID; }
			set { _MID = value; }
		}

		public Boolean Serialize(Boolean echo)
		{
			String filePath = Path.Combine(
				ProjectClassParameters.UserConfigurationPath,
				ProjectClassParameters.ConfigurationFileName
				);

			try
			{
				XmlObjectSerializer.WriteFile(filePath, this);
			}
			catch (Exception ex)
			{
				if (echo)
				{
					MessageBox.Show(
						String.Format(
						ProjectClassParameters.LanguageManager.GetString("Configuration~MessageBox000"), 
						filePath, 
						ex.Message
						),
						ProjectClassParameters.ProjectName,
						MessageBoxButtons.OK,
						MessageBoxIcon.Error
						);
				}

				return false;
			}
			return true;
		}

		public static Configuration Deserialize(Boolean echo)
		{
			String filePath = Path.Combine(
				ProjectClassParameters.UserConfigurationPath, 
				ProjectClassParameters.ConfigurationFileName
				);

			Configuration configuration = null;

			try
			{
				configuration = (Configuration)XmlObjectSerializer.ReadFile(filePath, typeof(Configuration));
			}
			catch (Exception ex)
			{
				if (echo)
				{
					MessageBox.Show(
						String.Format(ProjectClassParameters.LanguageManager.GetString("Configuration~MessageBox001"), filePath, ex.Message),
						ProjectClassParameters.ProjectName,
						MessageBoxButtons.OK,
						MessageBoxIcon.Error
						);
				}
			}
			// Null means the file was missing, could not be read or did not fit this type; Start
			// reacts by opening the configuration form.
			return configuration;
		}
	}
}
