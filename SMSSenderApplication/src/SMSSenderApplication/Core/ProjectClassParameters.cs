/*
 * Static state shared by the whole application: names, paths, URLs, the language manager, the
 * loaded configuration and contacts, and the result of the last credit check. Fields left null
 * here must be assigned before the code that reads them runs; for example, LanguageManager must be
 * set before Start.
 */
using System;
using SMSSenderApplication.Core.Classes;

namespace SMSSenderApplication.Core
{
	public static class ProjectClassParameters
	{
		internal const String CryptoKey = "CHANGE_ME_CRYPTO_KEY";
		internal static CountryCreditsCollection Credits = null;

		public static string ProjectName = null;

		public static string CompanyName = null;

		public static string UserConfigurationPath = null;

		public static Languages DefaultLanguage = Languages.EN;

		public static MultiLanguage LanguageManager = null;

		public static String URLTestArea = null;

		public static String URLPurchaseCredits = null;

		public static String ConfigurationFileName = null;

		public static String ContactsFileName = null;

		/// <summary>
		/// String.Format fills only {0}, {1} and {2}; bracketed tokens such as [Message] pass
		/// through unchanged into the URL handed to SmsHttp.
		/// </summary>
		internal static string URLSendSMSParameters =		"User={0}&Password={1}&OAdC=[Originator]&AdCs=[NationalPrefix][Prefix][Number]&Message=[Message]";

		internal static string URLSendSMSParametersDDT =	"User={0}&Password={1}&DDT={2}&OAdC=[Originator]&AdCs=[NationalPrefix][Prefix][Number]&Message=[Message]";

		internal static string URLCreditsParameters =		"User={0}&Password={1}[NationalPrefix][Prefix][Number][Message]";

		internal static Configuration Configuration = null;

		internal static ContactCollection Contacts = null;
	}
}
