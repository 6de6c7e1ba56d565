using System;
using System.IO;
using System.Xml;
using virtualsdt270.Base_Classes;

namespace virtualsdt270.XML
{
	/// <summary>
	/// Summary description for XML.
	/// </summary>

	internal class XML
	{
		private string m_configFileName = "default.xml";
		protected string m_rootElement = "VirtualGARRALIA270Configuration";
		protected string m_serialNr = "1234567890";
		protected string m_additionalNote = "Global configuration parameters";

		protected System.Xml.XmlDocument m_xmlDoc = new System.Xml.XmlDocument();

		public XML()
		{
		}

		public XML(string filename)
		{
			m_configFileName = filename;
			m_additionalNote = "XML Object created to read parameters.";
		}

		public XML(string filename, string root)
		{
			m_configFileName = filename;
			m_rootElement = root;
		}
    public string p_FileName {
      get {
        return m_configFileName;
      }
      set {
        m_configFileName = value;
      }
    }
		public virtual void OpenDocument()
		{
			try
			{
				//
				// try to load the configuration document
				//

				m_xmlDoc.XmlResolver = null;
				// With XmlResolver cleared, external DTDs and entities are not fetched. Only a
				// missing file is handled below; a missing folder or malformed XML throws to the
				// caller.
				m_xmlDoc.Load(m_configFileName);
        Log.Instance.LogMsg ("Opening XML config file " + m_configFileName, Log.Level.Verbose);
      }
      catch (FileNotFoundException)
      {
        //
        // if document not found, create this basic file
        //
        Log.Instance.LogMsg ( "XML config file " + m_configFileName + "not found, creating new file", Log.Level.Warning);
				// Starts from an empty document before the virtual CreateNewXML fills it.
				m_xmlDoc = new System.Xml.XmlDocument();
				CreateNewXML();
			}
		}

		/// <summary>
		/// Returns the InnerXml of the last child element named name, or null when there is none.
		/// Markup stays escaped, so "&amp;amp;" comes back as is.
		/// </summary>
		private string ReadInElement(System.Xml.XmlNode xmlNode, string name)
		{
			string	value = null;
			try
			{
				//
				// iterate through all elements
				//
				foreach (XmlNode configNode in xmlNode)
				{
					if (configNode.NodeType == XmlNodeType.Element && configNode.LocalName.Equals(name))
					{
						value = configNode.InnerXml;
					}
				}
			}
			catch (Exception exp)
			{
        Log.Instance.LogMsg ("Error in ReadInElement: " + exp.Message, Log.Level.Error);
        // Rethrowing as a plain Exception keeps only the message, not the original type or stack
        // trace; the other methods here do the same.
        throw new Exception(exp.Message);
			}

			return value;
		}

		/// <summary>
		/// Searches the root's direct children for element, then that element's children for name.
		/// With duplicates the last match wins, and null means not found. A document without a root
		/// element throws.
		/// </summary>
		protected string ReadSubElement(string element, string name)
		{

			//
			// reading out elements by walking through the document
			//
			XmlElement	xmlRoot = m_xmlDoc.DocumentElement;
			string		value = null;

			try
			{

				foreach (XmlNode configNode in xmlRoot)
				{

					if (configNode.LocalName.Equals(element))
					{
						value = ReadInElement(configNode, name);
					}//			end if( node name equals )

				}//			end for each

			} // end try
			catch (Exception exp)
			{
        Log.Instance.LogMsg ("Error in ReadSubElement: " + exp.Message, Log.Level.Error);
        throw new Exception(exp.Message);
			} // end catch

			//
			// return the value of the requested element
			//
			return value;
		}

		/// <summary>
		/// Same as ReadSubElement but one level deep: the InnerXml of the last root child named
		/// element, or null.
		/// </summary>
		protected string ReadElement(string element)
		{

			//
			// reading out elements by walking through the document
			//
			XmlElement	xmlRoot = m_xmlDoc.DocumentElement;
			string		value = null;

			try
			{

				foreach (XmlNode configNode in xmlRoot)
				{

					if (configNode.LocalName.Equals(element))
					{
						value = configNode.InnerXml;
					}//			end if( node name equals )

				}//			end for each

			} // end try
			catch (Exception exp)
			{
        Log.Instance.LogMsg ("Error in ReadElement: " + exp.Message, Log.Level.Error);
        throw new Exception(exp.Message);
			} // end catch

			//
			// return the value of the requested element
			//
			return value;
		}

		/// <summary>
		/// Sets every matching child, or appends a new one when none exists, then saves the whole
		/// file. The value is assigned as InnerXml, so text containing '&lt;' or '&amp;' must be
		/// well-formed markup or the write fails.
		/// </summary>
		private void WriteInElement(System.Xml.XmlNode xmlNode, string name, string value)
		{
			bool		nodeFound = false;

			// iterate through all nodes
			try
			{
				foreach (XmlNode configNode in xmlNode)
				{
					// if it's an element, search for the requested name
					if (configNode.NodeType == XmlNodeType.Element && configNode.LocalName.Equals(name))
					{
						// Store it
						configNode.InnerXml = value;
						nodeFound = true;
					} // end if
				} // end foreach

				//
				// if there is no such node, create it and store the value
				//
				if (nodeFound == false)
				{
					//
					// create the element
					//
					XmlElement	e = m_xmlDoc.CreateElement(name);
					e.InnerXml = value;
					// store it to the document
					xmlNode.InsertAfter(e, xmlNode.LastChild);
				} //	end if

				m_xmlDoc.Save(m_configFileName);
			} // end try
			catch (Exception exp)
			{
        Log.Instance.LogMsg ("Error in WriteInElement: " + exp.Message, Log.Level.Error);
        throw new Exception(exp.Message);
      } // end catch
    } // end WriteInElement()

		protected void WriteSubElement(string elementName, string name, string value)
		{
			try
			{
				//
				// get the "root node"
				//
				XmlElement	xmlRoot = m_xmlDoc.DocumentElement;
				// SelectSingleNode treats m_rootElement as an XPath from the document, so the
				// file's root must carry exactly this name.
				XmlNode rootnode = m_xmlDoc.SelectSingleNode(m_rootElement);

				// try to find the requested elementName
				XmlNode element = rootnode.SelectSingleNode(elementName);

				//
				// if there's no such element, create it
				//
				if (element == null)
				{
					XmlElement e = m_xmlDoc.CreateElement(elementName);
					// The new element goes under DocumentElement and is found again through
					// rootnode. Both are the same node once the root name matches.
					xmlRoot.InsertAfter(e, xmlRoot.LastChild);
				} // end if

				// Get the new element
				element = rootnode.SelectSingleNode(elementName);

				WriteInElement(element, name, value);
			} // end try
			catch (Exception exp)
			{
        Log.Instance.LogMsg ("Error in WriteSubElement: " + exp.Message, Log.Level.Error);
        throw new Exception(exp.Message);
      } // end catch
    } // end WriteSubElement()

    /// <summary>
    /// Replaces the whole content of the root element with value, not a single child, and saves.
    /// </summary>
    protected void WriteElement(string elementName, string value)
    {
      try
      {
        //
        // get the "root node"
        //
        XmlElement	xmlRoot = m_xmlDoc.DocumentElement;
        XmlNode rootnode = m_xmlDoc.SelectSingleNode(m_rootElement);

        //
        // if there's no such element, create it
        //
        if (rootnode == null)
        {
          XmlElement e = m_xmlDoc.CreateElement(elementName);
          xmlRoot.InsertAfter(e, xmlRoot.LastChild);
        } // end if

        rootnode.InnerXml = value;
        m_xmlDoc.Save(m_configFileName);
      } // end try
      catch (Exception exp)
      {
        Log.Instance.LogMsg("Error in WriteSubElement: " + exp.Message, Log.Level.Error);
        throw new Exception(exp.Message);
      } // end catch
    } // end WriteElement()

		protected virtual void CreateNewXML()
		{
			string log = "new XML header: ";

			try
			{
				XmlDeclaration	xmldecl;
				xmldecl = m_xmlDoc.CreateXmlDeclaration("1.0", "utf-8", null);
				m_xmlDoc.AppendChild(xmldecl);

				//
				// create root element
				//
				m_xmlDoc.AppendChild(m_xmlDoc.CreateElement(m_rootElement));
				m_xmlDoc.Save(m_configFileName);
			} // end try
			catch (Exception exp)
			{
        Log.Instance.LogMsg("Error in CreateNewXML (" + log + "): " + exp.Message, Log.Level.Error);
        throw new Exception(exp.Message);
			} // end catch

      Log.Instance.LogMsg(log, Log.Level.Warning);

		} // end CreateNewXML()

	} // end  class


  /// <summary>
	/// Summary description for XMLAppConfig.
	/// </summary>

	internal class XMLAppConfig : XML
	{
    /// <summary>
    /// Static initializers run in textual order, so this field must stay above m_FileName, which is
    /// built from it.
    /// </summary>
    private static string m_AllUsersPublicFolder = BLShared.GetAllUsersPublicFolder ();
		public static string m_FileName = m_AllUsersPublicFolder + @"\Documents\GARRALIA\VirtualGARRALIA270\AppConfig.xml";

    private string m_RunModeElement = "RunMode";
    private string m_MultiMode = "MultiConnection";

    public XMLAppConfig() : base(m_FileName)
		{
      m_additionalNote = "Virtual GARRALIA270 configuration file";
    }

		public XMLAppConfig(string filename) : base(filename)
		{
      m_additionalNote = "Virtual GARRALIA270 configuration file";
    }

    /// <summary>
    /// multiMode keeps the caller's value if loading or conversion fails. A missing element reads
    /// as null, which Convert.ToBoolean turns into false. Text other than True or False, in any
    /// case, throws and is only logged.
    /// </summary>
    public void LoadAppConfigParameters(ref bool multiMode)
    {
      // load the actual configuration file
      try
      {
        OpenDocument();
        multiMode = System.Convert.ToBoolean(ReadSubElement(m_RunModeElement, m_MultiMode));
        Log.Instance.LogMsg(string.Format("Reading configuration parameters: multimode {0}", multiMode), Log.Level.Verbose);
      } // end try
      catch (Exception exp)
      {
        Log.Instance.LogMsg("Error reading configuration parameters: " + exp.Message, Log.Level.Error);
      } // end catch
    } // end LoadAppConfigParameters()    

    /// <summary>
    /// Reloads the file first, so the write is applied to what is on disk. bool.ToString writes
    /// "True" or "False", which LoadAppConfigParameters reads back. Errors are logged only.
    /// </summary>
    public void StoreAppConfigParameters(bool multiMode)
		{
      // store the configuration file
      try
      {
        OpenDocument();
        WriteSubElement(m_RunModeElement, m_MultiMode, multiMode.ToString());
        Log.Instance.LogMsg("Storing configuration parameters: multimode " + multiMode.ToString(), Log.Level.Verbose);
      } // end try
      catch (Exception exp)
      {
        Log.Instance.LogMsg("Error storing configuration parameters: " + exp.Message, Log.Level.Error);
      } // end catch
      Log.Instance.LogMsg("Loading: " + this.ToString(), Log.Level.Verbose);

    } // end StoreAppConfigParameters()

    /// <summary>
    /// Builds the root with Time and Note children before saving. Note comes from m_additionalNote,
    /// which the subclass constructor sets before any OpenDocument call can reach here.
    /// </summary>
    protected override void CreateNewXML()
		{
      XmlElement xmlRoot;
			
			string log = "new XML header: ";

			try
			{
				//
				// create Doctype XML-Declaration
				//
				XmlDeclaration	xmldecl;
				xmldecl = m_xmlDoc.CreateXmlDeclaration("1.0", "utf-8", null);
				m_xmlDoc.AppendChild(xmldecl);

				//
				// create root element
				//
				xmlRoot = m_xmlDoc.CreateElement(m_rootElement);
				
        //
        // add parameter: time
        //
        XmlElement		e;
        e = m_xmlDoc.CreateElement("Time");
        // Local time in the current culture's format.
        e.InnerText = System.DateTime.Now.ToString();
        xmlRoot.InsertAfter(e, xmlRoot.LastChild);
        log = log + "Time " + e.InnerText;

        //
        // add parameter: note
        //
        e = m_xmlDoc.CreateElement("Note");
        e.InnerText = m_additionalNote;
        xmlRoot.InsertAfter(e, xmlRoot.LastChild);
        log = log + "Note " + e.InnerText;

        //
				// add this root node to the document
				//
				m_xmlDoc.AppendChild(xmlRoot);

				//
				// save back this file
				//
				xmlRoot = m_xmlDoc.DocumentElement;

        m_xmlDoc.Save(p_FileName);
      } // end try
      catch (Exception exp)
			{
        Log.Instance.LogMsg("Error in CreateNewXML (" + log + "): " + exp.Message, Log.Level.Error);
        throw new Exception(exp.Message);
			} // end catch

      Log.Instance.LogMsg(log, Log.Level.Warning);
    } // end CreateNewXML()

		public override string ToString ()
		{
			return "XMLAppConfig: ";
		}
	} // end  class

  /// <summary>
  /// Summary description for XMLDeviceConnection.
  /// </summary>

  internal class XMLDeviceConnection : XML
  {
    /// <summary>
    /// This is a relative name, so the file resolves against the current working directory, unlike
    /// AppConfig.xml.
    /// </summary>
    public static string m_FileName = "deviceConnection.xml";
    private string m_devConElement = "DeviceConnections";
    private string m_devConGARRALIA270_IPAddress = "GARRALIA270IP";

    public XMLDeviceConnection() : base(m_FileName)
    {
      m_additionalNote = "Device connectivity parameter file";
    }

    public XMLDeviceConnection(string filename) : base(filename)
    {
      m_additionalNote = "Device connectivity parameter file";
    }

    /// <summary>
    /// Returns true whenever the file could be read, even when the address element is absent; ip is
    /// then null.
    /// </summary>
    public bool LoadGARRALIA270IP(ref string ip)
    {
      // load the config file
      try
      {
        OpenDocument();
        ip = ReadSubElement(m_devConElement, m_devConGARRALIA270_IPAddress);
        Log.Instance.LogMsg("Reading GARRALIA270 IP address: " + ip, Log.Level.Verbose);
        return true;
      } // end try
      catch (Exception exp)
      {
        Log.Instance.LogMsg("Error reading GARRALIA270 IP address: " + exp.Message,  Log.Level.Error);
      } // end catch
      return false;
    } // end LoadGARRALIA270IP()    


    /// <summary>
    /// Failures are only logged; the caller is not told whether the address was saved.
    /// </summary>
    public void StoreGARRALIA270IP(string ip)
    {
      // store the config file
      try
      {
        OpenDocument();
        WriteSubElement(m_devConElement, m_devConGARRALIA270_IPAddress, ip);
        Log.Instance.LogMsg("Reading GARRALIA270 IP address: " + ip, Log.Level.Verbose);
      } // end try
      catch (Exception exp)
      {
        Log.Instance.LogMsg("Error reading GARRALIA270 IP address: " + exp.Message, Log.Level.Error);
      } // end catch
    } // end StoreGARRALIA270IP()    

    protected override void CreateNewXML()
    {
      XmlElement xmlRoot;

      string log = "new XML header: ";

      try
      {
        //
        // create Doctype XML-Declaration
        //
        XmlDeclaration xmldecl;
        xmldecl = m_xmlDoc.CreateXmlDeclaration("1.0", "utf-8", null);
        m_xmlDoc.AppendChild(xmldecl);

        //
        // create root element
        //
        xmlRoot = m_xmlDoc.CreateElement(m_rootElement);

        //
        // add parameter: time
        //
        XmlElement e;
        e = m_xmlDoc.CreateElement("Time");
        e.InnerText = System.DateTime.Now.ToString();
        xmlRoot.InsertAfter(e, xmlRoot.LastChild);
        log = log + "Time " + e.InnerText;

        //
        // add parameter: note
        //
        e = m_xmlDoc.CreateElement("Note");
        e.InnerText = m_additionalNote;
        xmlRoot.InsertAfter(e, xmlRoot.LastChild);
        log = log + "Note " + e.InnerText;

        //
        // add this root node to the document
        //
        m_xmlDoc.AppendChild(xmlRoot);

        //
        // save back this file
        //
        xmlRoot = m_xmlDoc.DocumentElement;

        m_xmlDoc.Save(p_FileName);
      } // end try
      catch (Exception exp)
      {
        Log.Instance.LogMsg("Error in CreateNewXML (" + log + "): " + exp.Message, Log.Level.Error);
        throw new Exception(exp.Message);
      } // end catch

      Log.Instance.LogMsg(log, Log.Level.Warning);
    } // end CreateNewXML()

  } // end  class

}
