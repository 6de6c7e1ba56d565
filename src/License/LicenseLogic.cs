/*
 * Decides whether the licence is valid and caches the answer in a static flag shared by all
 * instances. Each check opens the licence XML, reads the serial and hardware code, and regenerates
 * the hardware code on this machine. Only if the two match does it read the licence number and
 * verify it through LicenseEncrypt. The constructor runs the check, and CheckActiveLicence then
 * returns the cached flag without reading the file. The other methods read the user and company
 * names for display.
 */
using System;
using virtualsdt270.XML;

namespace virtualsdt270.License
{
    class LicenseLogic
    {
        /// <summary>
        /// Static, so a check run by one instance, or a write through the static property, is seen
        /// by every instance.
        /// </summary>
        private static bool m_VirtualGARRALIA270Licence = false;

        #region Constructors

        public LicenseLogic()
        {
            this.CheckForValidLicence(out m_VirtualGARRALIA270Licence);
        }

        #endregion

        #region Methods
        public bool CheckActiveLicence()
        {
            return m_VirtualGARRALIA270Licence;
        }

        /// <summary>
        /// Re-runs the full check and refreshes the cached flag, for example after new licence data
        /// has been stored.
        /// </summary>
        public void CheckForValidLicence()
        {
            bool test;
            this.CheckForValidLicence(out test);
            m_VirtualGARRALIA270Licence = test;
        }

        public bool CheckForValidLicence(out bool virtualGARRALIA270)
        {
            virtualGARRALIA270 = false;
            try
            {
                int seed = 0;
                int hwc = 0;
                int licence;
                int seedHwc = 0;
                LicenseEncrypt le = new LicenseEncrypt();

                LicenseInfo li = new LicenseInfo();
                XMLLicenseInfo xli = new XMLLicenseInfo();
                xli.OpenDocument();
                xli.LoadLicenceParameters(ref li);
                // Both strings must be 6 to 9 characters long. Nine digits stay below
                // Int32.MaxValue, so Convert.ToInt32 cannot overflow on digit strings. A non-digit
                // or a null field throws into the outer catch, and the method returns false.
                if (li.p_HardwareCode.Length < 6 || li.p_HardwareCode.Length > 9)
                    return false;
                if (li.p_SerialNr.Length < 6 || li.p_SerialNr.Length > 9)
                    return false;
                seed = Convert.ToInt32(li.p_SerialNr);
                hwc = Convert.ToInt32(li.p_HardwareCode);

                LicenseEncrypt le2 = new LicenseEncrypt();
                le2.GenerateHardwareCode(out seedHwc);
                // A hardware code read from the file that differs from this machine's code ends
                // the check with false, and the licence number is never read.
                if (seedHwc == hwc)
                {
                    // A missing or malformed licence number is swallowed here without logging, and
                    // the result stays false.
                    try
                    {
                        xli.LoadVirtualGARRALIA270LicenceParameters(ref li);
                        licence = Convert.ToInt32(li.p_VirtualGARRALIA270LicenseNr);
                        virtualGARRALIA270 = le.VerifyVirtualGARRALIA270LicenceCode(seed, hwc, licence);
                        Log.Instance.LogMsg(string.Format("Virtual GARRALIA270 licence {0} - {1}", seed, licence), 
                            Log.Level.SplashLicence);
                    }
                    catch { }
                }
            }
            catch (Exception e)
            {
                Log.Instance.LogMsg("Error during licence check: " + e.Message, Log.Level.Error);
                Log.Instance.LogMsg("Unknown licence", Log.Level.SplashLicence);
            }
            return virtualGARRALIA270;
        }

        /// <summary>
        /// Has no try/catch, so a failure to open or read the file reaches the caller.
        /// </summary>
        public void LoadUserInfo(ref string username, ref string company)
        {
            LicenseInfo li = new LicenseInfo();
            XMLLicenseInfo xli = new XMLLicenseInfo();
            xli.OpenDocument();
            xli.LoadLicenceParameters(ref li);
            username = li.p_Username;
            company = li.p_Company;
        }

        public string LoadUserLicenceString()
        {
            string userLicenceString = string.Empty;
            try
            {
                LicenseInfo li = new LicenseInfo();
                XMLLicenseInfo xli = new XMLLicenseInfo();
                xli.OpenDocument();
                xli.LoadLicenceParameters(ref li);
                // The company name takes precedence over the user name. Empty is returned when
                // both are empty, or when a null field or a read error lands in the catch.
                if (li.p_Company.Length > 0)
                    return li.p_Company;
                if (li.p_Username.Length > 0)
                    return li.p_Username;
            }
            catch (Exception e)
            {
                Log.Instance.LogMsg("Could not load user licence information: " + e.Message, Log.Level.Warning);
            }
            return userLicenceString;
        }
        #endregion

        #region Properties

        /// <summary>
        /// The setter overrides the cached flag without running a check.
        /// </summary>
        public static bool p_VirtualGARRALIA270Licence
        {
            get { return m_VirtualGARRALIA270Licence; }
            set { m_VirtualGARRALIA270Licence = value; }
        }
        #endregion
    }
}
