using System;
using System.IO;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Text;


namespace SMSSenderApplication.Core
  {
  public static class XmlObjectSerializer
    {

    /// <summary>
    /// One serializer per type full name is cached, because building an XmlSerializer for a type is
    /// costly and it is reused by every call.
    /// </summary>
    private static Dictionary<string,XmlSerializer> xmlSerializers = new Dictionary<string,XmlSerializer>();

    /// <summary>
    /// Return xml string of Object
    /// </summary>
    /// <param name="o"></param>
    /// <returns></returns>
public static string GetXml(object o)
    {
    System.Type objectType = o.GetType();
    XmlSerializer serializer = GetSerializer(objectType);
    MemoryStream ms = new MemoryStream();

    serializer.Serialize(ms, o);
    // GetBuffer returns the whole internal buffer, which can be longer than the data written, so
    // the decode is limited to ms.Length bytes.
    string strXML = Encoding.UTF8.GetString(ms.GetBuffer(), 0, (int)(ms.Length));
    ms.Close();

    return strXML;

}



    /// <summary>
    /// Return object from xml string in input (objectType)
    /// </summary>
    /// <param name="xml"></param>
    /// <param name="objectType"></param>
    /// <returns></returns>
	public static object GetObject(string xml, Type objectType)
		{


		XmlSerializer serializer = GetSerializer(objectType);

		MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(xml));

		object o = serializer.Deserialize(ms);
		ms.Close();

		return o;


		}
	/// <summary>
	/// Write xml file
	/// </summary>
	/// <param name="path"></param>
	/// <param name="o"></param>
	public static void WriteFile(string path, object o)
		{


		string xml = GetXml(o);

		File.WriteAllText(path, xml);

		}

	/// <summary>
	/// Retrun object from string of path in input (objectType)
	/// </summary>
	/// <param name="path"></param>
	/// <param name="objectType"></param>
	/// <returns></returns>
	public static object ReadFile(string path, Type objectType)
		{

		string xml = File.ReadAllText(path);

		return GetObject(xml, objectType);

		}
	/// <summary>
	/// Return a xmlSerializer pf typeName, serializer recorded in xmlSerializers Dictionary, created a new if typeName serializer not exist in xmlSerilaizers
	/// </summary>
	/// <param name="objectType"></param>
	/// <returns></returns>
	private static XmlSerializer GetSerializer(Type objectType)
		{


		// The lock keeps two threads from both missing the cache and adding the same key, which
		// would throw on Add.
		lock(xmlSerializers)
			{

			try
				{
				// A type not yet cached makes the indexer throw; the catch below then creates,
				// stores and returns its serializer.
				return xmlSerializers[objectType.FullName];

				}
			catch
				{

				XmlSerializer x = new XmlSerializer(objectType);

				xmlSerializers.Add(objectType.FullName, x);

				return x;

				}



			}


		}

	}

  }
