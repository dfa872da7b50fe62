using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SMSSenderApplication.Core;
using SMSSenderApplication.Core.Classes;
using Xunit;

namespace ProgrammaSMS.Tests
{
	/// <summary>
	/// The credit and sending jobs, against stubs/SmsGateway started by each test.
	/// </summary>
	public class GatewayTests
	{
		public GatewayTests()
		{
			Env.Reset();
		}

		private static frmSender StartSender(SendType sendType, string text)
		{
			// The form is returned open; a completed send disposes it, as the first sending test
			// checks.
			frmSender sender = new frmSender();
			sender.Start(sendType);
			Ui.Find<TextBox>(sender, "txtSender").Text = "Shop";
			Ui.Find<TextBox>(sender, "txtSmsText").Text = text;
			return sender;
		}

		/// <summary>
		/// Reads the credits through Functions.CheckConnection. Single throws if the country code
		/// is absent or repeated.
		/// </summary>
		private static int? Credits(string countryCode)
		{
			CountryCreditsCollection credits;
			Functions.CheckConnection(out credits);
			return credits.Single(c => c.CountryCode == countryCode).Credits;
		}

		[Fact]
		public void CreditCheck_StatusBarAndMessage_ConnectedLowCreditNotConnectedNoCredit()
		{
			// The third line of the status text holds the connection state.
			Func<frmMainStandard, string> status = f => ((string)Ui.Call(f, "CheckApplicationStatus")).Split(new[] { Environment.NewLine }, StringSplitOptions.None)[2];
			using (new Gateway("IT+39=150,UK+44=20"))
			using (frmMainStandard main = new frmMainStandard())
			{
				StatusStrip strip = Ui.Find<StatusStrip>(main, "statusStrip");
				Assert.Equal("User: demo", strip.Items["tsslUser"].Text);
				Assert.Equal("IT = 150" + Environment.NewLine + "UK = 20", strip.Items["tsslCredits"].ToolTipText);

				// With 150 IT and 20 UK credits, a limit of 10 reads as connected. At 100, UK's 20
				// alone is enough for low credit.
				ProjectClassParameters.Configuration.CreditCheckLimit = 10;
				Assert.Equal("Status: CONNECTED", status(main));
				ProjectClassParameters.Configuration.CreditCheckLimit = 100;
				Assert.Equal("Status: CONNECTED LOW CREDIT", status(main));

				// A wrong password gets -ERR, which reads as not connected, and a new sender form
				// disables Send. The user label changes on the next timer tick.
				ProjectClassParameters.Configuration.DecryptedPassword = "wrong";
				Assert.Equal("Status: NOT CONNECTED", status(main));
				Assert.False(Ui.Find<Button>(StartSender(SendType.Single, "Hi"), "btnSend").Enabled);
				Ui.Click(main, "timer_Tick");
				Assert.Equal("User: #NOT CONNECTED#", strip.Items["tsslUser"].Text);
			}
			ProjectClassParameters.Configuration.DecryptedPassword = "secret";
			// No UK credit gives no credit, although IT still has 150.
			using (new Gateway("IT+39=150,UK+44=0"))
			using (frmMainStandard main = new frmMainStandard())
			{
				Assert.Equal("Status: CONNECTED NO CREDIT", status(main));
			}
		}

		[Fact]
		public void Tray_CreditCheckSwitchesTheIcon()
		{
			using (new Gateway("IT+39=50"))
			using (frmMainTrayBar tray = new frmMainTrayBar())
			{
				NotifyIcon icon = Ui.Field<NotifyIcon>(tray, "notifyIcon");
				Assert.True(icon.Visible);
				Assert.Contains("Status: CONNECTED LOW CREDIT", (string)Ui.Call(tray, "CheckApplicationStatus"));
				// Pixel (8,8) of the icon is yellow for low credit with 50 IT credits. It turns
				// grey once the login fails and the timer checks again.
				Assert.Equal(Color.FromArgb(230, 200, 0).ToArgb(), icon.Icon.ToBitmap().GetPixel(8, 8).ToArgb());
				ProjectClassParameters.Configuration.DecryptedPassword = "wrong";
				Ui.Click(tray, "timer_Tick");
				Assert.Equal(Color.FromArgb(128, 128, 128).ToArgb(), icon.Icon.ToBitmap().GetPixel(8, 8).ToArgb());
			}
		}

		[Fact]
		public void SendSingle_ChecksTheFields_DeferredCarriesDdt_CountryWithoutCreditGivesE()
		{
			using (Gateway gateway = new Gateway("IT+39=5,UK+44=0"))
			{
				frmSender sender = StartSender(SendType.Single, "Hello world");
				Assert.True(Ui.Find<Button>(sender, "btnSend").Enabled);
				string warning = null;
				using (Ui.WhenShown("MessageBoxForm", f => { warning = Ui.Field<string>(f, "msgbox_text"); f.DialogResult = DialogResult.OK; }))
				{
					Ui.Click(sender, "btnSend_Click");
				}
				// The missing prefix and number are reported together, each warning ended by a
				// newline.
				Assert.Equal("Insert prefix." + Environment.NewLine + "Insert phone number." + Environment.NewLine, warning);

				Ui.Find<TextBox>(sender, "txtPrefix").Text = "333";
				Ui.Find<TextBox>(sender, "txtPhoneNumber").Text = "1234567";
				// Deferred to tomorrow, the send carries DDT in yyyyMMdd form. It goes to
				// +393331234567 although only prefix and number were typed, and IT drops from 5 to
				// 4 credits.
				Ui.Find<CheckBox>(sender, "chkDeferredSending").Checked = true;
				DateTime tomorrow = DateTime.Today.AddDays(1);
				Ui.Find<DateTimePicker>(sender, "dateDeferredSendingDate").Value = tomorrow;
				Ui.Click(sender, "btnSend_Click");
				Assert.True(sender.IsDisposed);
				string line = gateway.Sent(1).Single();
				Assert.Contains(string.Format("DDT={0:yyyyMMdd}", tomorrow), line);
				Assert.EndsWith("From=Shop To=+393331234567 Text=Hello world", line);
				Assert.Equal(4, Credits("IT"));

				SMSDestinationCollection destinations = new SMSDestinationCollection();
				foreach (string number in new[] { "+442071234567", "+393337654321" })
				{
					SMSDestination destination = new SMSDestination();
					destination.Contact = Contact.FromPhoneNumber(number);
					destinations.Add(destination);
				}
				// Calling SendSMS directly, the UK number gets E since UK has no credit. The
				// Italian one gets S, taking IT from 4 to 3.
				Ui.Call(StartSender(SendType.Single, "Hi"), "SendSMS", destinations);
				Assert.Equal(new[] { "E", "S" }, destinations.Select(d => d.Status));
				Assert.Equal(3, Credits("IT"));
			}
		}

		[Fact]
		public void SendToChosenContacts_SendsOneMessageToEach()
		{
			Env.AddContact("Rossi", "Mario", "M", DateTime.MinValue, "333", "1111111", null);
			Env.AddContact("Bianchi", "Anna", "F", DateTime.MinValue, "347", "2222222", null);
			Env.AddContact("Verdi", "Luca", "M", DateTime.MinValue, "348", "3333333", null);
			using (Gateway gateway = new Gateway("IT+39=10"))
			{
				frmSender sender = StartSender(SendType.ContactsList, "Hi all");
				// The callback searches, selects all, unchecks Verdi and confirms, so two contacts
				// are chosen and txtFileName shows the count.
				using (Ui.WhenShown("frmManageContacts", f =>
				{
					Ui.Click(f, "btnSearch_Click");
					Ui.Click(f, "btnSelectAll_Click");
					Ui.Field<ListView>(f, "lvwContacts").Items.Cast<ListViewItem>().Single(i => i.Text == "Verdi").Checked = false;
					Ui.Find<Button>(f, "btnOK").PerformClick();
				}))
				{
					Ui.Click(sender, "btnSelectContacts_Click");
				}
				Assert.Equal("2", Ui.Find<TextBox>(sender, "txtFileName").Text);
				Ui.Click(sender, "btnSend_Click");

				// Sorted, since the order of the two sends is not checked.
				Assert.Equal(new[] { "+393331111111", "+393472222222" }, gateway.Sent(2).Select(l => l.Split(new[] { "To=" }, StringSplitOptions.None)[1].Split(' ')[0]).OrderBy(n => n));
			}
		}

		[Fact]
		public void SendToNumbersInAFile_SkipsBlankLinesAndReadsEachNumberForm()
		{
			ProjectClassParameters.Configuration.DefaultNationalPrefix = "+44";
			string file = Path.Combine(ProjectClassParameters.UserConfigurationPath, "numbers.txt");
			// Blank and space-only lines are skipped, and spaces, dashes and dots are ignored.
			// 0039 reads as +39, and 207.123.4567 takes the +44 default. Numbers go out in file
			// order.
			File.WriteAllLines(file, new[] { "+39 333 1111111", "", "0039-333-2222222", "   ", "207.123.4567" });
			using (Gateway gateway = new Gateway("IT+39=10,UK+44=10"))
			{
				frmSender sender = StartSender(SendType.ExternalList, "Hi list");
				Ui.Find<TextBox>(sender, "txtFileName").Text = file;
				Ui.Click(sender, "btnSend_Click");

				Assert.Equal(new[] { "+393331111111", "+393332222222", "+442071234567" }, gateway.Sent(3).Select(l => l.Split(new[] { "To=" }, StringSplitOptions.None)[1].Split(' ')[0]));
				File.AppendAllText(file, "+393333333333");
			}
		}
	}
}
