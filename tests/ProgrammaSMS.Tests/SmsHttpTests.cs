/*
 * Tests SmsHttp against a local HttpListener on a free port. A background thread answers each
 * request with _Reply and keeps its raw URL in _Received. A test sets the reply, sends, and checks
 * both the returned text and the exact query sent. Dispose closes the listener, which makes
 * GetContext throw and ends the thread through the catch.
 */
using System;
using System.Net;
using System.Text;
using System.Threading;
using SydaDor.Net.SmsHttp;
using Xunit;

namespace ProgrammaSMS.Tests
{
	public class SmsHttpTests : IDisposable
	{
		private readonly HttpListener _Listener = new HttpListener();
		private readonly string _Url;
		private string _Reply = "+OK";
		private string _Received;

		public SmsHttpTests()
		{
			_Url = string.Format("http://127.0.0.1:{0}/", Env.FreePort());
			_Listener.Prefixes.Add(_Url);
			_Listener.Start();
			new Thread(() =>
			{
				try
				{
					while (true)
					{
						HttpListenerContext context = _Listener.GetContext();
						_Received = context.Request.RawUrl;
						byte[] body = Encoding.UTF8.GetBytes(_Reply);
						context.Response.OutputStream.Write(body, 0, body.Length);
						context.Response.Close();
					}
				}
				catch (Exception) { }
			}) { IsBackground = true }.Start();
		}

		public void Dispose()
		{
			_Listener.Close();
		}

		[Fact]
		public void NationalPrefixPath_FillsEveryTagAndReturnsTheMarkedPartOfTheReply()
		{
			// ::[Answer]1:: takes what lies between :: and 1::, so status ::Ok1:: end gives Ok.
			// Values go into the URL as given, %2b included.
			_Reply = "status ::Ok1:: end";
			SmsHttp sms = new SmsHttp(_Url + "send?o=[Originator]&to=[NationalPrefix][Prefix][Number]&m=[Message]", "::[Answer]1::");

			Assert.Equal("Ok", sms.SendSms("Shop", "%2b39", "333", "1234567", "Hi+there"));
			Assert.Equal("/send?o=Shop&to=%2b393331234567&m=Hi+there", _Received);
		}

		[Fact]
		public void ChecksumPath_FillsChecksumAndMessageIdInTheirOwnTags()
		{
			_Reply = "+OK";
			SmsHttp sms = new SmsHttp(_Url + "c?to=[Prefix][Number]&m=[Message]&id=[MessageID]&cs=[Checksum]&o=[Originator]", "[Answer]");

			// The arguments fill [Prefix], [Number], [Message], [Checksum] and [MessageID]. The
			// null originator leaves [Originator] in the URL as it was.
			Assert.Equal("+OK", sms.SendSms("39", "3331234567", "Hi", "CHK", "ID7", null));
			Assert.Equal("/c?to=393331234567&m=Hi&id=ID7&cs=CHK&o=[Originator]", _Received);
		}

		[Fact]
		public void WithoutNationalPrefix_TheTagIsDroppedAndTheProviderEncodesTheValues()
		{
			// With a null answer format the whole reply, +OK, is returned. [NationalPrefix]
			// becomes empty, and the provider turns a b into a+b.
			SmsHttp sms = new SmsHttp(_Url + "s?to=[NationalPrefix][Prefix][Number]&m=[Message]", null);

			Assert.Equal("+OK", sms.SendSms("333", "1234567", "a b", new PlusEncoder()));
			Assert.Equal("/s?to=3331234567&m=a+b", _Received);
		}

		[Fact]
		public void Errors_ForMissingTagsAndRepliesThatDoNotFitTheAnswerFormat()
		{
			// The five-argument call refuses a template without [Originator] and [NationalPrefix],
			// and a missing [Number] is named in the message. {x} makes address generation fail,
			// and an answer format without [Answer] is refused.
			Assert.Throws<ArgumentException>(() => new SmsHttp(_Url + "?p=[Prefix]&n=[Number]&m=[Message]", "[Answer]").SendSms("o", "+39", "333", "1", "m"));
			Assert.Contains("[Number]", Assert.Throws<ArgumentException>(() => new SmsHttp(_Url + "?p=[Prefix]&m=[Message]", "[Answer]").SendSms("333", "1", "m", null)).Message);
			Assert.Equal("Cannot generate address.", Assert.Throws<Exception>(() => new SmsHttp(_Url + "?{x}[Prefix][Number][Message]", "[Answer]").SendSms("333", "1", "m", null)).Message);
			Assert.Throws<ArgumentException>(() => new SmsHttp(_Url + "?[Prefix][Number][Message]", "no tag").SendSms("333", "1", "m", null));

			_Reply = "+OK";
			// +OK has no ::, so the part before [Answer] is not found. With +[Answer]:: the + is
			// found, but the :: after it is not.
			Assert.Contains("cannot find prefix", Assert.Throws<Exception>(() => new SmsHttp(_Url + "?[Prefix][Number][Message]", "::[Answer]").SendSms("333", "1", "m", null)).Message);
			Assert.Contains("cannot find suffix", Assert.Throws<Exception>(() => new SmsHttp(_Url + "?[Prefix][Number][Message]", "+[Answer]::").SendSms("333", "1", "m", null)).Message);
		}

		private class PlusEncoder : IEncodeUrlProvider
		{
			public string Encode(string value)
			{
				return value == null ? null : value.Replace(' ', '+');
			}
		}
	}
}
