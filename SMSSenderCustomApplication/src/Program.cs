/*
 * Sets the shared ProjectClassParameters values for this build, such as names, paths, language,
 * URLs and file names, and then hands control to SMSSenderApplication.Start.
 */
using System;
using System.Windows.Forms;
using SMSSenderApplication.Core;

namespace SMSSenderCustomApplication
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            ProjectClassParameters.ProjectName = "ProgrammaSMS_2";
            ProjectClassParameters.CompanyName = "Sample Soft";
            // Reads CompanyName and ProjectName, so those two must be set first; the result ends
            // with a backslash.
            ProjectClassParameters.UserConfigurationPath = string.Format(@"{0}\{1}\{2}\", Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ProjectClassParameters.CompanyName, ProjectClassParameters.ProjectName);
            ProjectClassParameters.DefaultLanguage = Languages.EN;
            // DefaultLanguage is assigned just above so it is already set when the language
            // manager is built.
            ProjectClassParameters.LanguageManager = new MultiLanguage(ProjectClassParameters.DefaultLanguage);
            ProjectClassParameters.URLTestArea = "http://www.smsvendor.example/Sms/Demo_SMS.asp";
            ProjectClassParameters.URLPurchaseCredits = "http://www.smsvendor.example/sms/NuovoClienteSMS.asp";
            ProjectClassParameters.ConfigurationFileName = "Configuration.cfg";
            ProjectClassParameters.ContactsFileName = "Contacts.cts";

            // Runs last so every parameter above is already in place when Start begins.
            SMSSenderApplication.Core.SMSSenderApplication.Start();
        }
    }
}
