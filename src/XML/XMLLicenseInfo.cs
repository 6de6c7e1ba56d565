/*
 * Keeps licence parameters in license.xml under the all-users public folder, as sub-elements of a
 * LicenseParameters element. OpenDocument loads the file into the base class's m_xmlDoc. If the
 * file is missing, it builds and saves a new one that holds only a declaration, a root, a creation
 * time and a note. The Load methods fill a LicenseInfo from the document, and the Store methods
 * write one back. Each catches and logs its own errors instead of throwing. LicenseLogic opens the
 * document before every load.
 */
using System;
using System.IO;
using System.Xml;
using virtualsdt270.License;
using virtualsdt270.Base_Classes;

namespace virtualsdt270.XML
{
    class XMLLicenseInfo : XML
    {
        /// <summary>
        /// Static, so the public folder is looked up once, when the type is initialised, and reused
        /// by every instance.
        /// </summary>
        private static string m_AllUsersPublicFolder = BLShared.GetAllUsersPublicFolder();

        private string m_licenseElement = "LicenseParameters";
        private string m_licenseVirtualGARRALIA270Element = "VirtualGARRALIA270LicenseParameters";
        private string m_licenseSerialNr = "Serial";
        private string m_licenseHwCode = "HardwareCode";
        private string m_licenseVirtualGARRALIA270LicenseNr = "VirtualGARRALIA270License";
        private string m_licenseUsername = "Username";
        private string m_licenseCompanyName = "Company";

        /// <summary>
        /// The note becomes the Note element written by CreateNewXML when the file has to be
        /// created.
        /// </summary>
        public XMLLicenseInfo()
            : base(m_AllUsersPublicFolder + "\\Documents\\GARRALIA\\VirtualGARRALIA270\\license.xml")
        {
            this.m_additionalNote = "Licence information";
        }

        /// <summary>
        /// A missing file triggers CreateNewDocument. If that also fails, the original not-found
        /// message is rethrown. Other load errors propagate unchanged.
        /// </summary>
        public override void OpenDocument()
        {
            try
            {
                m_xmlDoc.Load(this.p_FileName);
                Log.Instance.LogMsg("Opening XML file " + this.p_FileName, Log.Level.Verbose);
            }
            catch (FileNotFoundException fnfe)
            {
                Log.Instance.LogMsg("XML file " + this.p_FileName + "not found", Log.Level.Warning);
                try
                {
                    CreateNewDocument();
                }
                catch
                {
                    throw new Exception(fnfe.Message);
                }
            }
        }

        /// <summary>
        /// Replaces m_xmlDoc with an empty document first, so nothing from an earlier partial load
        /// ends up in the new file.
        /// </summary>
        public void CreateNewDocument()
        {
            Log.Instance.LogMsg("Creating new XML file " + this.p_FileName, Log.Level.Warning);
            m_xmlDoc = new XmlDocument();
            this.CreateNewXML();
        }

        public void LoadVirtualGARRALIA270LicenceParameters(ref LicenseInfo li)
        {
            try
            {
                // The licence number lives under the LicenseParameters element. On a read error it
                // is logged and the field keeps its previous value.
                li.p_VirtualGARRALIA270LicenseNr = ReadSubElement(m_licenseElement, m_licenseVirtualGARRALIA270Element);
            }
            catch (Exception e)
            {
                Log.Instance.LogMsg("Error reading virtual GARRALIA270 license parameters: " + e.Message, Log.Level.Error);
            }
            Log.Instance.LogMsg("Reading: " + ToString(), Log.Level.Verbose);
        }

        public void LoadLicenceParameters(ref LicenseInfo li)
        {
            try
            {
                // Fields are read in order: company, user name, hardware code, serial. A failure
                // partway leaves the later fields untouched, which means null on a new
                // LicenseInfo. LicenseLogic's length checks then throw inside its own try.
                li.p_Company = ReadSubElement(m_licenseElement, m_licenseCompanyName);
                li.p_Username = ReadSubElement(m_licenseElement, m_licenseUsername);
                li.p_HardwareCode = ReadSubElement(m_licenseElement, m_licenseHwCode);
                li.p_SerialNr = ReadSubElement(m_licenseElement, m_licenseSerialNr);
            }
            catch (Exception e)
            {
                Log.Instance.LogMsg("Error reading demo license parameters: " + e.Message, Log.Level.Error);
            }
            Log.Instance.LogMsg("Reading: " + ToString(), Log.Level.Verbose);
        }

        public void StoreVirtualGARRALIA270LicenceParameters(LicenseInfo li)
        {
            try
            {
                WriteSubElement(m_licenseElement, m_licenseVirtualGARRALIA270Element, li.p_VirtualGARRALIA270LicenseNr);
            }
            catch (Exception e)
            {
                Log.Instance.LogMsg("Error writing analysis license parameters: " + e.Message, Log.Level.Error);
            }
            Log.Instance.LogMsg("Writing: " + ToString(), Log.Level.Verbose);
        }

        public void StoreLicenceParameters(LicenseInfo li)
        {
            try
            {
                // Writes in order: serial, hardware code, user name, company. An error stops the
                // remaining writes and is only logged.
                WriteSubElement(m_licenseElement, m_licenseSerialNr, li.p_SerialNr);
                WriteSubElement(m_licenseElement, m_licenseHwCode, li.p_HardwareCode);
                WriteSubElement(m_licenseElement, m_licenseUsername, li.p_Username);
                WriteSubElement(m_licenseElement, m_licenseCompanyName, li.p_Company);
            }
            catch (Exception e)
            {
                Log.Instance.LogMsg("Error writing analysis license parameters: " + e.Message, Log.Level.Error);
            }
            Log.Instance.LogMsg("Writing: " + ToString(), Log.Level.Verbose);
        }

        /// <summary>
        /// Builds the skeleton document and saves it to p_FileName. The declaration is appended
        /// before the root, because an XML declaration must be the first node. The string s records
        /// progress for the error log, and any failure is rethrown so that OpenDocument can report
        /// it.
        /// </summary>
        protected override void CreateNewXML()
        {
            string s = "new XML header: ";
            XmlElement root = null;
            try
            {
                XmlDeclaration xmlDecl;
                xmlDecl = m_xmlDoc.CreateXmlDeclaration("1.0", "utf-8", null);

                m_xmlDoc.AppendChild(xmlDecl);
                root = m_xmlDoc.CreateElement(this.m_rootElement);

                //Write time of creation
                XmlElement node = m_xmlDoc.CreateElement("Time");
                // DateTime.ToString() uses the current culture, so the stored time format depends
                // on the machine's settings.
                node.InnerText = System.DateTime.Now.ToString();
                // On an empty root LastChild is null, and InsertAfter with a null reference places
                // the node first; Note then lands after Time.
                root.InsertAfter(node, root.LastChild);
                s += "Time " + node.InnerText;

                //Write additional information
                node = m_xmlDoc.CreateElement("Note");
                node.InnerText = this.m_additionalNote;
                root.InsertAfter(node, root.LastChild);
                s += "Note " + node.InnerText;

                //Commit
                m_xmlDoc.AppendChild(root);
                root = m_xmlDoc.DocumentElement;
                //Write to disk
                m_xmlDoc.Save(p_FileName);
            }
            catch (Exception e)
            {
                Log.Instance.LogMsg("Error in CreateNewXML (" + s + "): " + e.Message, Log.Level.Error);
                throw new Exception(e.Message);
            }
            Log.Instance.LogMsg(s, Log.Level.Warning);
        }

        /// <summary>
        /// Reports the element names used in the file, not the loaded values.
        /// </summary>
        public override string ToString()
        {
            return "XMLAppConfig: " + "VirtualGARRALIA270LicenceNr " + m_licenseVirtualGARRALIA270Element
                + ", SerialNr " + m_licenseSerialNr
                + ", HardwareCode " + m_licenseHwCode
                + ", Username " + m_licenseUsername
                + ", Company " + m_licenseCompanyName;
        }
    }
}
