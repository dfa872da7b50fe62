namespace SydaDor.Net.SmsHttp
{
	using System;
	using System.Net;
	using System.IO;

	/// <summary>
	/// Sends sms via http send script.
	/// </summary>
	public class SmsHttp
	{
		/// <summary>
		/// In milliseconds, i.e. 30 seconds. The static overloads that take no timeout use this
		/// value.
		/// </summary>
		private const int TimeoutDefault = 30000;

		private string _HttpAddressFormat;

		/// <summary>
		/// Gets or sets the http address format.
		/// Required tags: [Prefix], [Number], [Message] for static methods.
		/// Accepted tags: [Originator], [Prefix], [Number], [Message] for instances.
		/// Accepted tags: [Checksum], [Prefix], [Number], [Message] for instances.
		/// </summary>
		/// <value>The http adress format.</value>
		public string HttpAddressFormat
		{
			get { return _HttpAddressFormat; }
			set { _HttpAddressFormat = value; }
		}

		private string _AnswerFormat;

		/// <summary>
		/// Gets or sets the answer format.
		/// Accepted tag: [Answer].
		/// Keyword [Answer] marks part of a string containing current result.
		/// The other part of the string won't be contained in result.
		/// Example:
		/// if my URL is http://127.0.0.1/respond.asp and my output
		/// is ::notok1::, altough I should set address and answer fromat:
		/// HttpAddress = "http://127.0.0.1/respond.asp"
		/// AnswerFormat = "::[Answer]1::"
		/// </summary>
		/// <value>The answer format.</value>
		public string AnswerFormat
		{
			get { return _AnswerFormat; }
			set { _AnswerFormat = value; }
		}

		private string _Originator;

		/// <summary>
		/// Gets or sets the originator.
		/// Default value is empty string.
		/// Accepted format: "phone_number" or "text".
		/// Example: "555123456" - maximum 12 digits
		/// or "mysms1" - maximum 12 characters.
		/// IMPORTANT :some gateways may recognize originator automatically.
		/// Specifying this value for instances doesn't affect static methods.
		/// </summary>
		/// <value>The originator.</value>
		public string Originator
		{
			get { return _Originator; }
			set { _Originator = value; }
		}

		/// <summary>
		/// Used only by the instance overloads. The static overloads without a timeout argument use
		/// TimeoutDefault instead.
		/// </summary>
		private int _Timeout = TimeoutDefault;

		/// <summary>
		/// Gets or sets the timeout in ms.
		/// Default value is 30000.
		/// </summary>
		/// <value>The timeout.</value>
		public int Timeout
		{
			get { return _Timeout; }
			set { _Timeout = value; }
		}

		public SmsHttp()
		{
		}

		public SmsHttp(string httpAddressFormat, string answerFormat)
		{
			_HttpAddressFormat = httpAddressFormat;
			_AnswerFormat = answerFormat;
		}

		public SmsHttp(string httpAddressFormat, string answerFormat, string originator)
		{
			_HttpAddressFormat = httpAddressFormat;
			_AnswerFormat = answerFormat;
			_Originator = originator;
		}

		/// <summary>
		/// Sends a sms message based on an address format where [Originator], [Prefix], [Number],
		/// [Message] tags can be used.
		/// Each tag will be replaced with a corresponding parameter.
		/// Example:
		/// if my URL is http://203.0.113.12/send?user=user1&passwd=pass&prefix=[Prefix]&number=[Number]&nadawca=[Originator]&body=[Message]
		/// I want to send message with body Hello to phone number +48 555 000 111 from "My SMS",
		/// I should write:
		/// SendSms("http://203.0.113.12/send?user=user1&passwd=pass&prefix=[Prefix]&number=[Number]&nadawca=[Originator]&body=[Message]", "+48", "555000111", "Hello", "My SMS").
		/// 
		/// When no tags are required, use http address format values.
		/// The method with answer format argument will return the specified part of the result.
		/// Uses UTF-8 encoding.
		/// </summary>
		/// <param name="httpAddressFormat">the HTTP address format used to generate an address;</param>
		/// <param name="answerFormat">the answer format used to return a specified part of the result.</param>
		/// <param name="originator">originator specifies a sender of a message;</param>
		/// <param name="recipientPrefix">recipientPrefix specifies an address country prefix of the message;</param>
		/// <param name="recipientNumber">recipientNumber specifies an address phone number of the message;</param>
		/// <param name="message">message to send.</param>
		/// <param name="encodeUrlProvider">encode UTF-8 for HTTP url</param>
		/// <returns>The sending result.</returns>
		public static string SendSms(string httpAddressFormat, string answerFormat, string originator, string recipientPrefix, string recipientNumber, string message, IEncodeUrlProvider encodeUrlProvider)
		{
			// This method is static, so an instance's Timeout does not apply here.
			return SendSms(httpAddressFormat, answerFormat, originator, recipientPrefix, recipientNumber, message, TimeoutDefault, encodeUrlProvider);
		}

		/// <summary>
		/// Sends a sms message based on an address format where [Originator], [Prefix], [Number],
		/// [Message] tags can be used.
		/// Each tag will be replaced with a corresponding parameter.
		/// Example:
		/// if my URL is http://203.0.113.12/send?user=user1&passwd=pass&prefix=[Prefix]&number=[Number]&nadawca=[Originator]&body=[Message]
		/// I want to send message with body Hello to phone number +48 555 000 111 from "My SMS",
		/// I should write:
		/// SendSms("http://203.0.113.12/send?user=user1&passwd=pass&prefix=[Prefix]&number=[Number]&nadawca=[Originator]&body=[Message]", "+48", "555000111", "Hello", "My SMS").
		/// 
		/// When no tags are required, use http address format values.
		/// The method with answer format argument will return the specified part of the result.
		/// Uses UTF-8 encoding.
		/// </summary>
		/// <param name="httpAddressFormat">the HTTP address format used to generate an address;</param>
		/// <param name="answerFormat">the answer format used to return a specified part of the result.</param>
		/// <param name="originator">originator specifies a sender of a message;</param>
		/// <param name="recipientPrefix">recipientPrefix specifies an address country prefix of the message;</param>
		/// <param name="recipientNumber">recipientNumber specifies an address phone number of the message;</param>
		/// <param name="message">message to send.</param>
		/// <returns>The sending result.</returns>
		public static string SendSms(string httpAddressFormat, string answerFormat, string originator, string recipientNationalPrefix, string recipientPrefix, string recipientNumber, string message)
		{
			// This goes through the national prefix path, which applies no URL encoding, so values
			// are inserted as given.
			return SendSms(httpAddressFormat, answerFormat, originator, recipientNationalPrefix, recipientPrefix, recipientNumber, message, TimeoutDefault);
		}

		/// <summary>
		/// Sends a sms message. To generate an address an instance's Address, Originator and
		/// Result properties are used.
		/// Uses UTF-8 encoding.
		/// </summary>
		/// <param name="recipientPrefix">recipientPrefix specifies an address country prefix of the message.</param>
		/// <param name="recipientNumber">recipientNumber specifies an address phone number of the message.</param>
		/// <param name="message">message to send.</param>
		/// <param name="encodeUrlProvider">encode UTF8 for HTTP url</param>
		/// <returns>The sending result.</returns>
		public string SendSms(string recipientPrefix, string recipientNumber, string message, IEncodeUrlProvider encodeUrlProvider)
		{
			// Uses the stored format, answer format, originator and timeout. When a provider is
			// given, the originator is encoded like the other values.
			return SendSms(_HttpAddressFormat, _AnswerFormat, _Originator, recipientPrefix, recipientNumber, message, _Timeout, encodeUrlProvider);
		}

		/// <summary>
		/// Sends a sms message. To generate an address an instance's Address, Originator and
		/// Result properties are used.
		/// Uses UTF-8 encoding.
		/// </summary>
		/// <param name="recipientPrefix">recipientPrefix specifies an address country prefix of the message.</param>
		/// <param name="recipientNumber">recipientNumber specifies an address phone number of the message.</param>
		/// <param name="message">message to send.</param>
		/// <returns>The sending result.</returns>
		public string SendSms(string originator, string recipientNationalPrefix, string recipientPrefix, string recipientNumber, string message)
		{
			// The originator argument replaces the stored Originator for this call only. No URL
			// encoding is applied on this path.
			return SendSms(_HttpAddressFormat, _AnswerFormat, originator, recipientNationalPrefix, recipientPrefix, recipientNumber, message, _Timeout);
		}

		/// <summary>
		/// Sends a sms message. To generate an address an instance's Address, Originator and
		/// Result properties are used.
		/// Uses UTF-8 encoding.
		/// </summary>
		/// <param name="recipientPrefix">recipientPrefix specifies an address country prefix of the message.</param>
		/// <param name="recipientNumber">recipientNumber specifies an address phone number of the message.</param>
		/// <param name="message">message to send.</param>
		/// <param name="encodeUrlProvider">encode UTF8 for HTTP url</param>
		/// <returns>The sending result.</returns>
		public string SendSms(string originator, string recipientPrefix, string recipientNumber, string message, IEncodeUrlProvider encodeUrlProvider)
		{
			// Same as the overload above, but the originator argument is used in place of the
			// stored one.
			return SendSms(_HttpAddressFormat, _AnswerFormat, originator, recipientPrefix, recipientNumber, message, _Timeout, encodeUrlProvider);
		}

		/// <summary>
		/// Sends a sms message. To generate an address an instance's Address, Originator and
		/// Result properties are used.
		/// Uses UTF-8 encoding.
		/// </summary>
		/// <param name="recipientPrefix">recipientPrefix specifies an address country prefix of the message.</param>
		/// <param name="recipientNumber">recipientNumber specifies an address phone number of the message.</param>
		/// <param name="message">message to send.</param>
		/// <param name="checksum">The checksum.</param>
		/// <param name="messageID">The message ID.</param>
		/// <param name="encodeUrlProvider">encode UTF8 for HTTP url</param>
		/// <returns>The sending result.</returns>
		public string SendSms(string recipientPrefix, string recipientNumber, string message, string checksum, string messageID, IEncodeUrlProvider encodeUrlProvider)
		{
			// Goes through the checksum path, which takes no originator. An [Originator] tag in
			// the address stays as literal text.
			return SendSms(_HttpAddressFormat, _AnswerFormat, recipientPrefix, recipientNumber, message, checksum, messageID, _Timeout, encodeUrlProvider);
		}

		/// <summary>
		/// Sends a sms message based on an address format where [Originator], [Prefix], [Number],
		/// [Message] tags can be used.
		/// Each tag will be replaced with a corresponding parameter.
		/// Example:
		/// if my URL is http://203.0.113.12/send?user=user1&passwd=pass&prefix=[Prefix]&number=[Number]&nadawca=[Originator]&body=[Message]
		/// I want to send message with body Hello to phone number +48 555 000 111 from "My SMS",
		/// I should write:
		/// SendSms("http://203.0.113.12/send?user=user1&passwd=pass&prefix=[Prefix]&number=[Number]&nadawca=[Originator]&body=[Message]", "+48", "555000111", "Hello", "My SMS").
		/// 
		/// When no tags are required, use http address format values.
		/// The method with answer format argument will return the specified part of the result.
		/// Uses UTF-8 encoding.
		/// </summary>
		/// <param name="httpAddressFormat">the HTTP address format used to generate an address.</param>
		/// <param name="answerFormat">the answer format used to return a specified part of the result.</param>
		/// <param name="originator">originator specifies a sender of a message.</param>
		/// <param name="recipientPrefix">recipientPrefix specifies an address country prefix of the message.</param>
		/// <param name="recipientNumber">recipientNumber specifies an address phone number of the message.</param>
		/// <param name="message">message to send.</param>
		/// <param name="timeout">timeout in miliseconds.</param>
		/// <param name="encodeUrlProvider">encode UTF8 for HTTP url</param>
		/// <returns>The sending result.</returns>
		public static string SendSms(string httpAddressFormat, string answerFormat, string originator, string recipientPrefix, string recipientNumber, string message, int timeout, IEncodeUrlProvider encodeUrlProvider)
		{
			// Values are encoded before they are inserted, so only the inserted values are escaped
			// and the template is used as written. Without a provider they go into the URL raw.
			if (encodeUrlProvider != null)
			{
				originator = encodeUrlProvider.Encode(originator);
				message = encodeUrlProvider.Encode(message);
				recipientPrefix = encodeUrlProvider.Encode(recipientPrefix);
				recipientNumber = encodeUrlProvider.Encode(recipientNumber);
			}

			// The template becomes a composite format string: [Originator] is {0},
			// [NationalPrefix] {1}, [Prefix] {2}, [Number] {3} and [Message] {4}.
			string httpAddress = ReplaceAddressFormatTags(httpAddressFormat);

			string tmpHttpAddress = null;
			try
			{
				// Index 1 is filled with an empty string, so a [NationalPrefix] tag disappears on
				// this path. Any literal brace in the template makes string.Format throw, which
				// surfaces as "Cannot generate address.". Braces must be written as {{ and }}.
				tmpHttpAddress = string.Format(httpAddress, originator, string.Empty, recipientPrefix, recipientNumber, message);
			}
			catch (Exception ex)
			{
				throw new Exception("Cannot generate address.", ex);
			}

			// Blocks the caller until the reply arrives or the timeout elapses. Network errors and
			// non-success status codes propagate as HttpWebRequest throws them, without wrapping.
			string answer = SendHttpRequestAndWait(timeout, tmpHttpAddress);

			return ParseAnswer(answerFormat, answer);
		}

		public static string SendSms(string httpAddressFormat, string answerFormat, string originator, string recipientNationalPrefix, string recipientPrefix, string recipientNumber, string message, int timeout)
		{
			// This path requires the [NationalPrefix] tag. A template without it is rejected even
			// when the national prefix argument is empty.
			if (httpAddressFormat.IndexOf("[NationalPrefix]") == -1)
			{
				throw new ArgumentException("HttpAddressFormat does not contain NationalPrefix tag but national prefix is specified in arguments.", "recipientNationalPrefix");
			}

			string httpAddress = ReplaceAddressFormatTags(httpAddressFormat);

			string tmpHttpAddress = null;
			try
			{
				// The argument order must match the indexes set in ReplaceAddressFormatTags, so
				// the two must change together.
				tmpHttpAddress = string.Format(httpAddress, originator, recipientNationalPrefix, recipientPrefix, recipientNumber, message);
			}
			catch (Exception ex)
			{
				throw new Exception("Cannot generate address.", ex);
			}

			string answer = SendHttpRequestAndWait(timeout, tmpHttpAddress);

			return ParseAnswer(answerFormat, answer);
		}

		/// <summary>
		/// contacts msg911 gateway. For internal use only!!
		/// </summary>
		/// <param name="httpAddressFormat"></param>
		/// <param name="answerFormat"></param>
		/// <param name="recipientPrefix"></param>
		/// <param name="recipientNumber"></param>
		/// <param name="message"></param>
		/// <param name="checksum"></param>
		/// <param name="messageID"></param>
		/// <param name="Timeout"></param>
		/// <param name="encodeUrlProvider"></param>
		/// <returns></returns>
		public static string SendSms(string httpAddressFormat, string answerFormat, string recipientPrefix, string recipientNumber, string message, string checksum, string messageID, int Timeout, IEncodeUrlProvider encodeUrlProvider)
		{
			// The checksum and message ID are not passed through the encoder.
			if (encodeUrlProvider != null)
			{
				message = encodeUrlProvider.Encode(message);
				recipientPrefix = encodeUrlProvider.Encode(recipientPrefix);
				recipientNumber = encodeUrlProvider.Encode(recipientNumber);
			}

			// This path uses its own numbering: [Prefix] is {0}, [Number] {1}, [Message] {2},
			// [MessageID] {3} and [Checksum] {4}.
			string httpAddress = ReplaceAddressFormatTagsWithChecksum(httpAddressFormat);

			string tmpHttpAddress = null;
			try
			{
				tmpHttpAddress = string.Format(httpAddress, recipientPrefix, recipientNumber, message, messageID, checksum);
			}
			catch (Exception ex)
			{
				throw new Exception("Cannot generate address.", ex);
			}

			string answer = SendHttpRequestAndWait(Timeout, tmpHttpAddress);

			return ParseAnswer(answerFormat, answer);
		}

		/// <summary>
		/// Returns the reply text between the parts of answerFormat before and after [Answer].
		/// Prefix and suffix are found case-insensitively, but the returned text keeps the reply's
		/// case. Only the first prefix occurrence counts, and only the first suffix after it.
		/// </summary>
		private static string ParseAnswer(string answerFormat, string answer)
		{
			if ((answerFormat == null) || (answerFormat == string.Empty))
			{
				return answer;
			}

			string answerPrefix;
			string answerSuffix;
			GetAnswerPrefixAndSuffix(answerFormat, out answerPrefix, out answerSuffix);
			answerPrefix = answerPrefix.ToLower();
			answerSuffix = answerSuffix.ToLower();
			int prefixIndex;
			int suffixIndex;
			// get answer beginning
			if (answerPrefix == string.Empty)
			{
				// -1 makes the extraction below start at index 0.
				prefixIndex = -1;
			}
			else
			{
				prefixIndex = answer.ToLower().IndexOf(answerPrefix);
				if (prefixIndex == -1)
				{
					throw new Exception("Answer does not correspond to specified answer format (cannot find prefix)");
				}
				// prefixIndex now points at the last character of the prefix. Example with format
				// "::[Answer]1::" and reply "::notok1::": the prefix "::" is found at 0, giving 0
				// + 2 - 1 = 1. The suffix "1::" is found at 7, and Substring(2, 7 - 1 - 1 = 5)
				// gives "notok".
				prefixIndex += answerPrefix.Length - 1;
			}

			// get answer end
			if (answerSuffix == string.Empty)
			{
				// With no suffix, the answer runs to the end of the reply.
				suffixIndex = answer.Length;
			}
			else
			{
				// The search starts after the prefix, so the suffix cannot be matched inside or
				// before it.
				suffixIndex = answer.ToLower().IndexOf(answerSuffix, prefixIndex + 1);
				if (suffixIndex == -1)
				{
					throw new Exception("Answer does not correspond to specified answer format (cannot find suffix)");
				}
			}

			return answer.Substring(prefixIndex + 1, suffixIndex - prefixIndex - 1);
		}

		/// <summary>
		/// Returns parts of <code>answerFormat</code> before and after [Answer] to two corresponding variables.
		/// </summary>
		/// <param name="answerFormat">the answer format from which parts are returned.</param>
		/// <param name="answerPrefix">gets or sets the the part of the answer format before [Answer].</param>
		/// <param name="answerSuffix">gets or sets the the part of the answer format after [Answer].</param>
		private static void GetAnswerPrefixAndSuffix(string answerFormat, out string answerPrefix, out string answerSuffix)
		{
			if (answerFormat == null)
			{
				throw new ArgumentNullException("answerFormat");
			}

			// Only the first [Answer] tag is used. Any later one stays part of the suffix text.
			int answerIndex = answerFormat.IndexOf("[Answer]");
			if (answerIndex == -1)
			{
				throw new ArgumentException("The answer format does not contain [Answer] tag", "answerFormat");
			}

			answerPrefix = answerFormat.Substring(0, answerIndex);
			// 8 is the length of "[Answer]".
			answerSuffix = answerFormat.Substring(answerIndex + 8);
		}

		/// <summary>
		/// Replaces "original" tags in <code>httpAddress</code> into C# string.format codes.
		/// The possible tags are: [Prefix], [Number], [Message], [Originator].
		/// </summary>
		/// <param name="addressFormat">the address format in which the tags are be replaced.</param>
		/// <returns>The new string format.</returns>
		private static string ReplaceAddressFormatTags(string addressFormat)
		{
			// Empty is tested before null, and both are rejected.
			if (addressFormat == string.Empty)
			{
				throw new ArgumentException("The address format cannot be emty", "addressFormat");
			}
			else if (addressFormat == null)
			{
				throw new ArgumentNullException("The address format cannot be null", "addressFormat");
			}

			// [Prefix], [Number] and [Message] are required, while [Originator] and
			// [NationalPrefix] are optional. Tags are matched case-sensitively.
			if (addressFormat.IndexOf("[Prefix]") == -1)
			{
				throw new ArgumentException("The address format must contain [Prefix] tag", "addressFormat");
			}
			if (addressFormat.IndexOf("[Number]") == -1)
			{
				throw new ArgumentException("The address format must contain [Number] tag", "addressFormat");
			}
			if (addressFormat.IndexOf("[Message]") == -1)
			{
				throw new ArgumentException("The address format must contain [Message] tag", "addressFormat");
			}

			// No tag text contains another, so the order of these replacements does not change the
			// result.
			addressFormat = addressFormat.Replace("[Originator]", "{0}");
			addressFormat = addressFormat.Replace("[NationalPrefix]", "{1}");
			addressFormat = addressFormat.Replace("[Prefix]", "{2}");
			addressFormat = addressFormat.Replace("[Number]", "{3}");
			addressFormat = addressFormat.Replace("[Message]", "{4}");

			return addressFormat;
		}

		private static string ReplaceAddressFormatTagsWithChecksum(string addressFormat)
		{
			if (addressFormat == string.Empty)
			{
				throw new ArgumentException("The address format cannot be emty", "addressFormat");
			}
			else if (addressFormat == null)
			{
				throw new ArgumentNullException("The address format cannot be null", "addressFormat");
			}

			// The same required tags apply here. [MessageID] and [Checksum] are optional, and
			// "[Message]" does not occur inside "[MessageID]".
			if (addressFormat.IndexOf("[Prefix]") == -1)
			{
				throw new ArgumentException("The address format must contain [Prefix] tag", "addressFormat");
			}
			if (addressFormat.IndexOf("[Number]") == -1)
			{
				throw new ArgumentException("The address format must contain [Number] tag", "addressFormat");
			}
			if (addressFormat.IndexOf("[Message]") == -1)
			{
				throw new ArgumentException("The address format must contain [Message] tag", "addressFormat");
			}

			addressFormat = addressFormat.Replace("[Prefix]", "{0}");
			addressFormat = addressFormat.Replace("[Number]", "{1}");
			addressFormat = addressFormat.Replace("[Message]", "{2}");
			addressFormat = addressFormat.Replace("[MessageID]", "{3}");
			addressFormat = addressFormat.Replace("[Checksum]", "{4}");

			return addressFormat;
		}

		private static string SendHttpRequestAndWait(int timeout, string httpAddress)
		{
			// The address must be an http or https URI, otherwise the cast to HttpWebRequest
			// throws. The request uses the default GET method.
			HttpWebRequest httpRequest = (HttpWebRequest) HttpWebRequest.Create(httpAddress);
			// Timeout bounds obtaining the response. Reading the body is bounded by
			// ReadWriteTimeout instead.
			httpRequest.Timeout = timeout;
		
			HttpWebResponse httpResponse = (HttpWebResponse) httpRequest.GetResponse();
		
			Stream stream = httpResponse.GetResponseStream();
			// StreamReader reads UTF-8 unless the body starts with a byte order mark for another
			// encoding.
			StreamReader sr = new StreamReader(stream);
			string answer = sr.ReadToEnd();

			httpResponse.Close();
			stream.Close();

			return answer;
		}
	}
}
