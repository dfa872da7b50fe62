// Stand-in for the vendor's SMS HTTP gateway, which can't be had here: a small console server on
// 127.0.0.1 that holds one account (user, password, credits per country) given on its command line
// and answers the two pages the program calls, GetUserStatus.aspx and SendMessage.aspx, in the
// form that Functions.ParseCheckCreditAnswer and frmSender.ParseAnswer read. Each message it takes
// costs one credit of its country and is printed on one line.
// Usage: SmsGateway.exe --port 8080 --user demo --password secret --credits IT+39=150,UK+44=20
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;

namespace SmsGateway
{
	class Country
	{
		public String Code;
		public String NationalPrefix;
		public Int32 Credits;
	}

	static class Program
	{
		private static String _User;
		private static String _Password;
		private static List<Country> _Countries = new List<Country>();

		static int Main(string[] args)
		{
			String port = null;
			for (int i = 0; i + 1 < args.Length; i += 2)
			{
				switch (args[i])
				{
					case "--port": port = args[i + 1]; break;
					case "--user": _User = args[i + 1]; break;
					case "--password": _Password = args[i + 1]; break;
					case "--credits": ParseCredits(args[i + 1]); break;
				}
			}

			if (port == null || _User == null || _Password == null)
			{
				Console.Error.WriteLine("Usage: SmsGateway.exe --port N --user U --password P --credits IT+39=150,UK+44=20");
				return 2;
			}

			HttpListener listener = new HttpListener();
			listener.Prefixes.Add(String.Format("http://127.0.0.1:{0}/", port));
			listener.Prefixes.Add(String.Format("http://localhost:{0}/", port));
			listener.Start();
			Console.WriteLine(String.Format("SMS gateway stand-in listening on http://localhost:{0}/SmsGateway/httpGateway/", port));

			while (true)
			{
				HttpListenerContext context = listener.GetContext();
				String answer = Answer(context.Request.Url.AbsolutePath, context.Request.QueryString);
				byte[] body = Encoding.UTF8.GetBytes(answer);
				context.Response.ContentType = "text/plain; charset=utf-8";
				context.Response.ContentLength64 = body.Length;
				context.Response.OutputStream.Write(body, 0, body.Length);
				context.Response.Close();
			}
		}

		private static void ParseCredits(String value)
		{
			// CC+prefix=credits, comma separated, e.g. IT+39=150
			foreach (String item in value.Split(','))
			{
				String[] parts = item.Split('=');
				Country country = new Country();
				country.Code = parts[0].Substring(0, parts[0].IndexOf('+'));
				country.NationalPrefix = parts[0].Substring(parts[0].IndexOf('+'));
				country.Credits = Int32.Parse(parts[1]);
				_Countries.Add(country);
			}
		}

		private static String Answer(String path, NameValueCollection query)
		{
			if (query["User"] != _User || query["Password"] != _Password)
			{
				return "-ERR Invalid user or password\n";
			}

			if (path.EndsWith("/GetUserStatus.aspx", StringComparison.OrdinalIgnoreCase))
			{
				StringBuilder answer = new StringBuilder("+OK\nCredit=\n");
				foreach (Country country in _Countries)
				{
					answer.Append(String.Format("{0}={1}\n", country.Code, country.Credits));
				}
				return answer.Append(".\n").ToString();
			}

			if (path.EndsWith("/SendMessage.aspx", StringComparison.OrdinalIgnoreCase))
			{
				String number = query["AdCs"] ?? String.Empty;
				Country country = _Countries.Find(c => number.StartsWith(c.NationalPrefix));
				if (country == null || country.Credits <= 0)
				{
					return "+OK\nErrors=1\n";
				}

				country.Credits--;
				Console.WriteLine(String.Format("{0:yyyy-MM-dd HH:mm:ss} DDT={1} From={2} To={3} Text={4}", DateTime.Now, query["DDT"] ?? "-", query["OAdC"], number, query["Message"]));
				return "+OK\nSent=1\n";
			}

			return "-ERR Unknown page\n";
		}
	}
}
