using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace Persistency.DAL
{
    /// <summary>
    /// Keeps the stored objects in a plain XML file in the working folder, each one as its type
    /// writes it with XmlSerializer. An object's class name is the name of its type, and its key
    /// the GUID in its p_guid property.
    /// </summary>
    public class PersistenceFacade : IPersistenceFacade
    {
        private static PersistenceFacade m_instance;
        private string m_fileName;
        private List<object> m_objects = new List<object>();

        #region Constructor

        /// <summary>
        /// Reads the objects stored in fileName, if it exists.
        /// </summary>
        public PersistenceFacade(string fileName)
        {
            m_fileName = fileName;
            if (File.Exists(m_fileName))
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(m_fileName);
                foreach (XmlElement e in doc.DocumentElement.ChildNodes)
                {
                    Type type = Type.GetType(e.GetAttribute("type"), true);
                    using (XmlNodeReader reader = new XmlNodeReader(e.FirstChild))
                    {
                        m_objects.Add(new XmlSerializer(type).Deserialize(reader));
                    }
                }
            }
        }
        #endregion

        #region Methods

        public List<object> Get(string className)
        {
            return m_objects.FindAll(o => o.GetType().Name == className);
        }

        /// <summary>
        /// filter is a Predicate&lt;object&gt; that the returned objects fulfil.
        /// </summary>
        public List<object> Get(object filter, string className)
        {
            return Get(className).FindAll((Predicate<object>)filter);
        }

        public object Get(Guid uid, string className)
        {
            return Get(className).Find(o => GetGuid(o) == uid);
        }

        /// <summary>
        /// Adds the object, or replaces the stored one with the same class and GUID.
        /// </summary>
        public void Set(object obj)
        {
            Remove(obj, false);
            m_objects.Add(obj);
            Save();
        }

        /// <summary>
        /// Removes the object with the same class and GUID. Only a real delete writes the file at
        /// once; otherwise the object is gone for this run and the file keeps it until the next
        /// write.
        /// </summary>
        public void Remove(object obj, bool isRealDelete)
        {
            m_objects.Remove(Get(GetGuid(obj), obj.GetType().Name));
            if (isRealDelete)
                Save();
        }

        public void RemoveAll(string className)
        {
            m_objects.RemoveAll(o => o.GetType().Name == className);
            Save();
        }

        public void RecreateDatabase()
        {
            m_objects.Clear();
            Save();
        }

        /// <summary>
        /// Drops objects that have no GUID.
        /// </summary>
        public void CleanupData()
        {
            m_objects.RemoveAll(o => GetGuid(o) == Guid.Empty);
            Save();
        }

        private static Guid GetGuid(object obj)
        {
            return (Guid)obj.GetType().GetProperty("p_guid").GetValue(obj, null);
        }

        private void Save()
        {
            XmlDocument doc = new XmlDocument();
            doc.AppendChild(doc.CreateElement("Persistency"));
            foreach (object obj in m_objects)
            {
                XmlElement e = doc.CreateElement("Object");
                e.SetAttribute("type", obj.GetType().AssemblyQualifiedName);
                StringWriter text = new StringWriter();
                using (XmlWriter writer = XmlWriter.Create(text, new XmlWriterSettings() { OmitXmlDeclaration = true }))
                {
                    new XmlSerializer(obj.GetType()).Serialize(writer, obj);
                }
                e.InnerXml = text.ToString();
                doc.DocumentElement.AppendChild(e);
            }
            doc.Save(m_fileName);
        }
        #endregion

        #region Properties

        /// <summary>
        /// The one store of the program, in persistency.xml
        /// </summary>
        public static PersistenceFacade GetInstance
        {
            get
            {
                if (m_instance == null)
                    m_instance = new PersistenceFacade("persistency.xml");
                return m_instance;
            }
        }
        #endregion
    }
}
