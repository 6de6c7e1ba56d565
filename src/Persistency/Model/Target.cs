/*
 * Holds one device of the multi-connection window as a plain record of fields behind read-write
 * properties, which the XML store serializes and keys by p_guid.
 */
using System;

namespace Persistency.Model
{
    /// <summary>
    /// A device of the multi-connection window, with the PC that shows it
    /// </summary>
    public class Target
    {
        /// <summary>
        /// Name under which the store keeps targets
        /// </summary>
        public const string className = "Target";

        /// <summary>
        /// Disconnected is the first member, so a new target, or one read back without a status,
        /// starts disconnected.
        /// </summary>
        public enum Status
        {
            Disconnected,
            Connected
        }

        private Guid m_guid;
        private string m_name;
        private string m_deviceAddress;
        private string m_pcAddress;
        private Status m_status;

        #region Properties

        /// <summary>
        /// The store reads this property by name through reflection. Set replaces a stored target
        /// with the same GUID, and CleanupData drops any target whose GUID is Guid.Empty.
        /// </summary>
        public Guid p_guid
        {
            get { return m_guid; }
            set { m_guid = value; }
        }

        public string p_name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        public string p_deviceAddress
        {
            get { return m_deviceAddress; }
            set { m_deviceAddress = value; }
        }

        public string p_pcAddress
        {
            get { return m_pcAddress; }
            set { m_pcAddress = value; }
        }

        public Status p_status
        {
            get { return m_status; }
            set { m_status = value; }
        }
        #endregion
    }
}
