/*
 * Holds the licence fields as plain strings: licence number, serial, hardware code, user name and
 * company. XMLLicenseInfo fills and stores these fields. LicenseLogic converts the numeric fields
 * with Convert.ToInt32, so this class does no validation.
 */
namespace virtualsdt270.License
{
    class LicenseInfo
    {
        /// <summary>
        /// Filled only by LoadVirtualGARRALIA270LicenceParameters, so it stays null after
        /// LoadLicenceParameters alone.
        /// </summary>
        private string m_VirtualGARRALIA270LicenseNr;
        private string m_SerialNr;
        private string m_HardwareCode;
        private string m_Username;
        private string m_Company;

        #region Properties

        public string p_VirtualGARRALIA270LicenseNr
        {
            get { return m_VirtualGARRALIA270LicenseNr; }
            set { m_VirtualGARRALIA270LicenseNr = value; }
        }

        public string p_SerialNr
        {
            get { return m_SerialNr; }
            set { m_SerialNr = value; }
        }

        public string p_HardwareCode
        {
            get { return m_HardwareCode; }
            set { m_HardwareCode = value; }
        }

        public string p_Username
        {
            get { return m_Username; }
            set { m_Username = value; }
        }

        public string p_Company
        {
            get { return m_Company; }
            set { m_Company = value; }
        }
        #endregion

    }
}
