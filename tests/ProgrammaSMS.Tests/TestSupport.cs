/*
 * Test helpers that fill the shared static configuration, run a stub SMS gateway process and drive
 * Windows Forms without a user. Env.Reset builds fresh parameters in a new temporary folder, and a
 * Gateway made after it points the gateway URL at its own local port and collects the stub's
 * output lines. Ui reaches private handlers and fields by reflection, and Watch answers forms that
 * open while a modal loop runs. Because all of this is static state, the assembly runs its tests
 * one at a time.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using SMSSenderApplication.Core;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ProgrammaSMS.Tests
{
	/// <summary>
	/// Sets the product parameters the way Program.Main does, with the files in a new temporary folder.
	/// </summary>
	static class Env
	{
		public static void Reset()
		{
			// The invariant culture keeps number and date formatting the same on every machine.
			System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
			ProjectClassParameters.ProjectName = "ProgrammaSMS_2";
			ProjectClassParameters.CompanyName = "Sample Soft";
			// A new folder for each reset keeps the configuration and contacts files of one test
			// away from every other test.
			ProjectClassParameters.UserConfigurationPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
			Directory.CreateDirectory(ProjectClassParameters.UserConfigurationPath);
			ProjectClassParameters.DefaultLanguage = Languages.EN;
			ProjectClassParameters.LanguageManager = new SMSSenderCustomApplication.MultiLanguage(Languages.EN);
			ProjectClassParameters.ConfigurationFileName = "Configuration.cfg";
			ProjectClassParameters.ContactsFileName = "Contacts.cts";
			ProjectClassParameters.Configuration = new Configuration();
			ProjectClassParameters.Configuration.Username = "demo";
			ProjectClassParameters.Configuration.DecryptedPassword = "secret";
			// Nothing listens on port 1, so a credit check fails at once.
			ProjectClassParameters.Configuration.HTTPGatewayURL = "http://127.0.0.1:1/SmsGateway/httpGateway/";
			ProjectClassParameters.Contacts = new ContactCollection();
		}

		public static Contact AddContact(string surname, string name, string sex, DateTime birthDate, string prefix, string number, string list)
		{
			Contact contact = new Contact(surname, name, sex, birthDate, "+39", prefix, number, null, list);
			ProjectClassParameters.Contacts.Add(contact.Key, contact);
			return contact;
		}

		public static int FreePort()
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			// Port 0 lets the system choose a free port. The listener is stopped so that the stub
			// process can bind that port.
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}
	}

	/// <summary>
	/// Runs stubs/SmsGateway on a free local port and points the configuration at it.
	/// </summary>
	sealed class Gateway : IDisposable
	{
		private readonly Process _Process;
		private readonly List<string> Lines = new List<string>();

		public Gateway(string credits)
		{
			int port = Env.FreePort();
			string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SmsGateway.exe");
			// The user and password match the ones Env.Reset sets, so the stub accepts the
			// configured account.
			ProcessStartInfo info = new ProcessStartInfo("mono", string.Format("\"{0}\" --port {1} --user demo --password secret --credits {2}", exe, port, credits));
			info.UseShellExecute = false;
			info.RedirectStandardOutput = true;
			_Process = Process.Start(info);
			// The first line says that it listens; each later one is a message it took.
			_Process.StandardOutput.ReadLine();
			// The background thread does not keep the test process alive, and its loop ends when
			// the stream closes after the process exits.
			new System.Threading.Thread(() =>
			{
				string line;
				while ((line = _Process.StandardOutput.ReadLine()) != null)
				{
					lock (Lines) Lines.Add(line);
				}
			}) { IsBackground = true }.Start();
			ProjectClassParameters.Configuration.HTTPGatewayURL = string.Format("http://localhost:{0}/SmsGateway/httpGateway/", port);
		}

		public string[] Sent(int count)
		{
			// This polls up to 100 times at 50 ms, about 5 seconds, and returns as soon as count
			// lines have arrived. On timeout it returns what it has, so the caller's assertion can
			// report it.
			for (int i = 0; i < 100; i++)
			{
				lock (Lines) if (Lines.Count >= count) return Lines.ToArray();
				System.Threading.Thread.Sleep(50);
			}
			lock (Lines) return Lines.ToArray();
		}

		public void Dispose()
		{
			_Process.Kill();
			_Process.WaitForExit();
		}
	}

	static class Ui
	{
		public static T Find<T>(Control root, string name) where T : Control
		{
			// The search recurses into child controls, and Single throws if the name is missing or
			// matches more than once.
			return (T)root.Controls.Find(name, true).Single();
		}

		public static object Call(object target, string method, params object[] args)
		{
			try
			{
				return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
			}
			catch (TargetInvocationException ex)
			{
				// Unwrapping lets a test see the handler's own exception type.
				throw ex.InnerException;
			}
		}

		public static void Click(object form, string handler)
		{
			Call(form, handler, null, EventArgs.Empty);
		}

		public static T Field<T>(object target, string name)
		{
			// Only non-public instance fields declared on the runtime type are found, not private
			// fields of its base classes.
			return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
		}

		/// <summary>
		/// Acts on each form of the given type that opens while the code under test waits in its
		/// dialog loop.
		/// </summary>
		public static Watch WhenShown(string typeName, Action<Form> action)
		{
			return new Watch(typeName, action);
		}

		public static Watch AnswerMessageBoxes(DialogResult answer)
		{
			// Setting DialogResult closes a modal form.
			return new Watch("MessageBoxForm", f => f.DialogResult = answer);
		}
	}

	sealed class Watch : IDisposable
	{
		/// <summary>
		/// A Windows Forms timer ticks on the UI thread, and the message loop of a ShowDialog call
		/// keeps it ticking.
		/// </summary>
		private readonly Timer _Timer = new Timer();
		/// <summary>
		/// Count is the number of forms handled so far.
		/// </summary>
		public int Count;

		public Watch(string typeName, Action<Form> action)
		{
			_Timer.Interval = 50;
			_Timer.Tick += (s, e) =>
			{
				Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == typeName && f.Visible && f.Tag == null);
				if (form != null)
				{
					// The Tag marks the form as handled, so later ticks skip it.
					form.Tag = this;
					Count++;
					action(form);
				}
			};
			_Timer.Start();
		}

		public void Dispose()
		{
			_Timer.Dispose();
		}
	}
}
