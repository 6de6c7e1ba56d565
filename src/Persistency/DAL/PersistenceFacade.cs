using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Persistency.Model;

namespace Persistency.DAL
{
    /// <summary>
    /// Keeps the stored objects in a plain XML file in the working folder. An object's class
    /// name is the name of its type, and its key the GUID in its p_guid property.
    /// </summary>
    public class PersistenceFacade : IPersistenceFacade
    {
        private static PersistenceFacade m_instance;
        private string m_fileName;
        private List<object> m_objects = new List<object>();
        private XmlSerializer m_serializer = new XmlSerializer(typeof(List<object>), new Type[] { typeof(Target) });

        #region Constructor

        /// <summary>
        /// Reads the objects stored in fileName, if it exists.
        /// </summary>
        public PersistenceFacade(string fileName)
        {
            m_fileName = fileName;
            if (File.Exists(m_fileName))
            {
                using (FileStream fs = File.OpenRead(m_fileName))
                {
                    m_objects = (List<object>)m_serializer.Deserialize(fs);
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
            m_objects.Remove(Get(GetGuid(obj), obj.GetType().Name));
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
            using (FileStream fs = File.Create(m_fileName))
            {
                m_serializer.Serialize(fs, m_objects);
            }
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
