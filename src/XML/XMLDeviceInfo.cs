/*
 * Reads device versions and board identifiers from an XML file into string properties; the default
 * file is device.xml. LoadDeviceInfo opens the file through the base XML class and reads one
 * element per tag. It then assigns two board numbers as fixed strings. OpenDocument logs and
 * rethrows a missing file, but LoadDeviceInfo catches the error, so fields not yet read stay null.
 * The summary is logged in every case.
 */
using System;
using System.IO;
using virtualsdt270.Base_Classes;

namespace virtualsdt270.XML
{
    class XMLDeviceInfo : XML
    {
        private string m_infoVersion;
        private string m_firmwareVersion;
        private string m_kernelVersion;
        private string m_fpgaVersion;
        private string m_PCBId;
        private string m_PCBNr;
        private string m_eqNr;
        private string m_PCBIssue;
        private string m_procesId;

        /// <summary>
        /// Tag names in the file. p_PCBId is read from the SerialNr tag, and p_PCBNr and p_eqNr
        /// have no tag.
        /// </summary>
        private string m_infoVersionTag = "InfoVersion";
        private string m_firmwareVersionTag = "FirmwareVersion";
        private string m_kernelVersionTag = "KernelVersion";
        private string m_fpgaVersionTag = "FpgaVersion";
        private string m_PCBIdTag = "SerialNr";
        private string m_PCBIssueTag = "PcbIssue";
        private string m_procesIdTag = "ProcesID";

        /// <summary>
        /// The relative file name resolves against the current working directory. The
        /// DeviceInformation name is handed to the base class.
        /// </summary>
        public XMLDeviceInfo() : base("device.xml", "DeviceInformation")
        {
        }

        public XMLDeviceInfo(string filename) : base(filename, "DeviceInformation")
        {
        }

        /// <summary>
        /// Only FileNotFoundException is logged and rewrapped as a plain Exception with the same
        /// message, so callers lose the exception type. Other load errors, such as malformed XML,
        /// propagate unchanged. The Verbose entry is written only after a successful load.
        /// </summary>
        public override void OpenDocument()
        {
            try
            {
                m_xmlDoc.Load(this.p_FileName);
                Log.Instance.LogMsg("Opening XML config file " + this.p_FileName, Log.Level.Verbose);
            }
            catch (FileNotFoundException fnfe)
            {
                Log.Instance.LogMsg("XML config file " + this.p_FileName + "not found", Log.Level.Error);
                throw new Exception(fnfe.Message);
            }
        }

        public void LoadDeviceInfo()
        {
            try
            {
                OpenDocument();
                // Reads run in order, so an exception in one leaves every later field unread. If
                // the firmware tag fails, for example, only p_infoVersion is set, and the two
                // fixed numbers below are skipped as well.
                this.p_infoVersion = ReadElement(m_infoVersionTag);
                this.p_firmwareVersion = ReadElement(m_firmwareVersionTag);
                this.p_kernelVersion = ReadElement(m_kernelVersionTag);
                this.p_fpgaVersion = ReadElement(m_fpgaVersionTag);
                this.p_PCBId = ReadElement(m_PCBIdTag);
                this.p_PCBIssue = ReadElement(m_PCBIssueTag);
                this.p_procesId = ReadElement(m_procesIdTag);

                this.p_PCBNr = "270080001";
                this.p_eqNr = "270081001";
            }
            catch (Exception e)
            {
                Log.Instance.LogMsg("Error reading database configuration parameters: " + e.Message, Log.Level.Error);
            }
            // Null fields concatenate as empty text in ToString, so logging after a failed load
            // does not throw.
            Log.Instance.LogMsg("Loading: " + ToString(), Log.Level.Verbose);
        }

        /// <summary>
        /// Lists the current property values, including those still null.
        /// </summary>
        public override string ToString()
        {
            return "XMLDeviceInfo "
                + "infoVersion " + this.p_infoVersion
                + ", firmwareVersion " + this.p_firmwareVersion
                + ", kernelVersion " + this.p_kernelVersion
                + ", fpgaVersion " + this.p_fpgaVersion
                + ", PCBId " + this.p_PCBId
                + ", PCBNr " + this.p_PCBNr
                + ", eqNr " + this.p_eqNr
                + ", PCBIssue " + this.p_PCBIssue
                + ", procesId " + this.p_procesId;
        }

        #region Properties
        public string p_infoVersion
        {
            get { return m_infoVersion; }
            set { m_infoVersion = value; }
        }

        public string p_firmwareVersion
        {
            get { return m_firmwareVersion; }
            set { m_firmwareVersion = value; }
        }

        public string p_kernelVersion
        {
            get { return m_kernelVersion; }
            set { m_kernelVersion = value; }
        }

        public string p_fpgaVersion
        {
            get { return m_fpgaVersion; }
            set { m_fpgaVersion = value; }
        }

        public string p_PCBId
        {
            get { return m_PCBId; }
            set { m_PCBId = value; }
        }
        public string p_PCBNr
        {
            get { return m_PCBNr; }
            set { m_PCBNr = value; }
        }

        public string p_eqNr
        {
            get { return m_eqNr; }
            set { m_eqNr = value; }
        }

        public string p_PCBIssue
        {
            get { return m_PCBIssue; }
            set { m_PCBIssue = value; }
        }

        public string p_procesId
        {
            get { return m_procesId; }
            set { m_procesId = value; }
        }
        #endregion
    }
}
