/*
 * Runs startup in order. It makes sure the settings folder exists and loads the configuration. It
 * opens the configuration form when there is no configuration, when it was saved on another
 * machine, or when the credentials are empty. It then loads the contacts, applies the language and
 * shows the tray window or the standard main window. Cancelling any of these forms ends startup
 * without opening a window.
 */
using System;
using System.Windows.Forms;

namespace SMSSenderApplication.Core
{
	public static class SMSSenderApplication
	{
		public static void Start()
		{
			Boolean continueWork = Functions.IsFileSystemOK();

			if (continueWork)
			{
				Configuration configuration = Configuration.Deserialize(false);

				if (configuration == null)
				{
					frmConfiguration frmConfiguration = new frmConfiguration();
					continueWork = (frmConfiguration.Start(false) != DialogResult.Cancel);
				}
				else if (configuration.MID != Functions.GetHashProcessorNumber())
				{
					frmConfiguration frmConfiguration = new frmConfiguration();
					continueWork = (frmConfiguration.Start(false) != DialogResult.Cancel);
				}
				else
				{
					ProjectClassParameters.Configuration = configuration;
				}

				if (continueWork == false)
					return;

				if (string.IsNullOrEmpty(ProjectClassParameters.Configuration.Username) || string.IsNullOrEmpty(ProjectClassParameters.Configuration.Password))
				{
					frmConfiguration frmConfiguration = new frmConfiguration();
					continueWork = (frmConfiguration.Start(true) != DialogResult.Cancel);
				}

				ContactCollection contacts = ContactCollection.Deserialize(false);

				if (contacts == null)
				{
					contacts = new ContactCollection();
				}

				ProjectClassParameters.Contacts = contacts;
			}

			if (ProjectClassParameters.Configuration != null)
				ProjectClassParameters.LanguageManager.SelectedLanguage = ProjectClassParameters.Configuration.Language;

			// Passing /tray on the command line picks the tray window instead of the standard one.
			if (continueWork && Array.IndexOf(Environment.GetCommandLineArgs(), "/tray") != -1)
				Application.Run(new frmMainTrayBar());
			else if (continueWork)
				Application.Run(new frmMainStandard());
		}
	}
}
