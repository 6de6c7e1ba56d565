// Stand-in for Windows Management Instrumentation (System.Management), which these machines lack:
// Mono's own throws NotImplementedException. It holds only the members LicenseEncrypt calls and
// answers the three hardware facts from this machine's /etc/machine-id, as hex digits the way WMI
// gives them. It answers hardware facts only; it never makes or accepts a licence.
using System;
using System.Collections.Generic;
using System.IO;

namespace System.Management
{
    public class PropertyData
    {
        public object Value { get; internal set; }
    }

    public class ManagementObjectCollection : List<ManagementObject>
    {
    }

    public class ManagementObject
    {
        private string m_className;
        private Dictionary<string, PropertyData> m_properties = new Dictionary<string, PropertyData>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// path is a class name, or a class name and key such as win32_logicaldisk.deviceid="C:".
        /// </summary>
        public ManagementObject(string path)
        {
            m_className = path.Split('.')[0];
        }

        /// <summary>
        /// Reads the object's properties from this machine.
        /// </summary>
        public void Get()
        {
            string id = File.ReadAllText(File.Exists("/etc/machine-id") ? "/etc/machine-id" : "/var/lib/dbus/machine-id").Trim().ToUpperInvariant();
            m_properties.Clear();
            switch (m_className.ToLowerInvariant())
            {
                case "win32_processor":
                    m_properties["ProcessorId"] = new PropertyData() { Value = id.Substring(0, 16) };
                    break;
                case "win32_computersystemproduct":
                    m_properties["UUID"] = new PropertyData() { Value = new Guid(id).ToString().ToUpperInvariant() };
                    break;
                case "win32_logicaldisk":
                    m_properties["VolumeSerialNumber"] = new PropertyData() { Value = id.Substring(16, 8) };
                    break;
            }
        }

        public Dictionary<string, PropertyData> Properties
        {
            get { return m_properties; }
        }

        public object this[string propertyName]
        {
            get { return m_properties[propertyName].Value; }
        }
    }

    public class ManagementClass
    {
        private string m_className;

        public ManagementClass(string path)
        {
            m_className = path;
        }

        /// <summary>
        /// This machine has one instance of each class.
        /// </summary>
        public ManagementObjectCollection GetInstances()
        {
            ManagementObject mo = new ManagementObject(m_className);
            mo.Get();
            ManagementObjectCollection moc = new ManagementObjectCollection();
            moc.Add(mo);
            return moc;
        }
    }
}
