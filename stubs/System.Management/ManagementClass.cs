// Stand-in for the framework's System.Management (WMI), which does not run under Mono.
// It holds only what Functions.GetHashProcessorNumber calls: ManagementClass("Win32_Processor"),
// GetInstances(), and each instance's Properties["ProcessorId"].Value, read from this machine's
// /proc/cpuinfo (the identifying fields of its first processor).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace System.Management
{
	public class ManagementClass
	{
		private static readonly string[] IdentityFields = { "vendor_id", "cpu family", "model", "model name", "stepping", "microcode",
			"CPU implementer", "CPU architecture", "CPU variant", "CPU part", "CPU revision", "Serial", "Hardware" };

		private string _Path;

		public ManagementClass(string path)
		{
			_Path = path;
		}

		public ManagementObjectCollection GetInstances()
		{
			// Any class but Win32_Processor throws here, unlike WMI, which enumerates the
			// instances of whatever class is named.
			if (_Path != "Win32_Processor")
			{
				throw new NotSupportedException(_Path);
			}

			// ProcessorId becomes the listed /proc/cpuinfo values of the first processor block,
			// each ended by ';', not the hexadecimal CPUID value that WMI reports.
			StringBuilder id = new StringBuilder();
			foreach (string line in File.ReadAllLines("/proc/cpuinfo"))
			{
				if (line.Trim().Length == 0 && id.Length > 0)
				{
					break;
				}
				int colon = line.IndexOf(':');
				if (colon > 0 && Array.IndexOf(IdentityFields, line.Substring(0, colon).Trim()) != -1)
				{
					id.Append(line.Substring(colon + 1).Trim()).Append(';');
				}
			}

			ManagementObjectCollection instances = new ManagementObjectCollection();
			instances.Add(new ManagementObject(id.ToString()));
			return instances;
		}
	}

	public class ManagementObjectCollection : IEnumerable
	{
		private List<ManagementObject> _Items = new List<ManagementObject>();

		internal void Add(ManagementObject item)
		{
			_Items.Add(item);
		}

		public IEnumerator GetEnumerator()
		{
			return _Items.GetEnumerator();
		}
	}

	public class ManagementObject
	{
		private PropertyDataCollection _Properties = new PropertyDataCollection();

		internal ManagementObject(string processorId)
		{
			_Properties.Add("ProcessorId", processorId);
		}

		public PropertyDataCollection Properties
		{
			get { return _Properties; }
		}
	}

	public class PropertyDataCollection
	{
		private Dictionary<string, PropertyData> _Items = new Dictionary<string, PropertyData>();

		internal void Add(string name, object value)
		{
			_Items.Add(name, new PropertyData(value));
		}

		public PropertyData this[string propertyName]
		{
			get { return _Items[propertyName]; }
		}
	}

	public class PropertyData
	{
		private object _Value;

		internal PropertyData(object value)
		{
			_Value = value;
		}

		public object Value
		{
			get { return _Value; }
		}
	}
}
