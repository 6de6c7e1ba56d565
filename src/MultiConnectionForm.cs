/*
 * Lets the operator keep a list of targets, each with a GUID, name, device address, PC address and
 * status, and open one MainForm session per selected row. The ListView is the only place target
 * data is held here. Every handler rebuilds Target objects from the row text, using fixed column
 * indices: 0 GUID, 1 name, 2 device, 3 PC and 4 status. The order set in AddListBoxInfo must
 * therefore stay in step with every SubItems index. Sessions opened by Connect are kept in mfList,
 * and Disconnect finds them again by device address. MainForm reports state changes back through
 * two delegates that rewrite the status column by GUID. Targets are loaded from and saved to
 * PersistenceFacade under Target.className.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using virtualsdt270.XML;
using System.Diagnostics;

using Persistency.Model;
using Persistency.DAL;

namespace virtualsdt270
{
    /// <summary>
    /// MultiConnectionWindow
    /// </summary>
    public partial class MultiConnectionForm : Form
    {
        /// <summary>
        /// Every MainForm opened by btn_Connect_Click, held so btn_Disconnect_Click can find,
        /// disconnect and close it; entries are removed only there.
        /// </summary>
        List<MainForm> mfList = new List<MainForm>();

        /// <summary>
        /// Constructor
        /// </summary>
        public MultiConnectionForm()
        {
            InitializeComponent();

            // Hide the GUID from the operator
            //
            for (int i = 0; i < listView_Targets.Columns.Count; i++)
            {
                // Widths are chosen by header text rather than by index. A width of 0 leaves the
                // GUID column in the view, where every handler reads it as SubItems[0], but makes
                // it invisible.
                if (listView_Targets.Columns[i].Text.Equals("GUID"))
                {
                    listView_Targets.Columns[i].Width = 0;
                }
                if (listView_Targets.Columns[i].Text.Equals("Name"))
                {
                    listView_Targets.Columns[i].Width = 100;
                }
                if (listView_Targets.Columns[i].Text.Equals("Device"))
                {
                    listView_Targets.Columns[i].Width = 90;
                }
                if (listView_Targets.Columns[i].Text.Equals("PC"))
                {
                    listView_Targets.Columns[i].Width = 90;
                }
                if (listView_Targets.Columns[i].Text.Equals("Status"))
                {
                    listView_Targets.Columns[i].Width = 100;
                }
            }

            // Load the stored targets
            //
            try
            {
                // Objects that are not Target are skipped. A stored target whose device address or
                // name clashes with one already loaded is refused by AddListBoxInfo with a message
                // box, so only the first of such a pair appears.
                foreach (var item in PersistenceFacade.GetInstance.Get(Target.className))
                {
                    Target t = item as Target;

                    if (t != null)
                    {
                        // Status is not persisted by the save handler, so each reloaded target
                        // starts as Disconnected; no sessions exist yet when the form opens.
                        t.p_status = Target.Status.Disconnected;
                        AddListBoxInfo(t);
                    }
                }
            }
            catch (System.Exception exception)
            {
                // Any failure stops the loading loop; targets added before it stay in the list and
                // the form still opens.
                MessageBox.Show("Exception during reload of saved targets: " + exception.Message);
            }
        }

        /// <summary>
        /// Update item information in the targets listbox
        /// </summary>
        /// <param name="t">Target information</param>
        private void UpdateListBoxInfo(Target t)
        {
            // Matches rows by the GUID text in column 0 and rewrites only column 4, leaving the
            // name and addresses as they are. Every row is checked, and a GUID with no row changes
            // nothing.
            for (int i = 0; i < listView_Targets.Items.Count; i++)
            {
                if (listView_Targets.Items[i].SubItems[0].Text == t.p_guid.ToString())
                {
                    listView_Targets.Items[i].SubItems[4].Text = t.p_status.ToString();
                }
            }
        }

        /// <summary>
        /// Removes item from the targets listbox
        /// </summary>
        /// <param name="t">Target information</param>
        /// <returns>Success or fail</returns>
        public bool RemoveListBoxInfo(Target t)
        {
            Log.Instance.LogMsg(string.Format("Entering RemoveListBoxInfo (GUID = {0})", t.p_guid), Log.Level.Verbose);

            bool retval = false;

            for (int i = 0; i < listView_Targets.Items.Count; i++)
            {
                // Only p_guid of the argument is read, which is why callers can pass a Target that
                // carries nothing else.
                if (listView_Targets.Items[i].SubItems[0].Text == t.p_guid.ToString())
                {
                    listView_Targets.Items.RemoveAt(i);
                    retval = true;
                }
            }

            // True if at least one row matched, false when the GUID is not in the list.
            return retval;
        }

        /// <summary>
        /// Clears the complete list box
        /// </summary>
        public void ClearListBoxInfo()
        {
            // Removes rows only; sessions held in mfList are not touched.
            listView_Targets.Items.Clear();
        }


        /// <summary>
        /// Adds a target to the targets view listbox
        /// </summary>
        /// <param name="m">Target information</param>
        public void AddListBoxInfo(Target m)
        {
            Log.Instance.LogMsg(string.Format("Entering AddListBoxInfo (name={0} deviceAddress={1})", m.p_name, m.p_deviceAddress), Log.Level.Verbose);

            // Check if the target has not been added
            //
            for (int i = 0; i < listView_Targets.Items.Count; i++)
            {
                // A new target is refused if any row already has the same device address or the
                // same name. Both are compared as exact strings, so case or spacing differences
                // count as distinct, and two empty names collide. Within one row the address is
                // checked first, so it decides which message appears.
                if (listView_Targets.Items[i].SubItems[2].Text == m.p_deviceAddress)
                {
                    MessageBox.Show("Address already in use");
                    return;
                }

                if (listView_Targets.Items[i].SubItems[1].Text == m.p_name)
                {
                    MessageBox.Show("Name already in use");
                    return;
                }
            }

            // The GUID becomes the item text, that is SubItems[0]; the four sub items added next
            // take indices 1 to 4, which the other handlers rely on.
            ListViewItem listView_item = new ListViewItem(m.p_guid.ToString());
            listView_item.SubItems.Add(new ListViewItem.ListViewSubItem(listView_item, m.p_name));
            listView_item.SubItems.Add(new ListViewItem.ListViewSubItem(listView_item, m.p_deviceAddress));
            listView_item.SubItems.Add(new ListViewItem.ListViewSubItem(listView_item, m.p_pcAddress));
            listView_item.SubItems.Add(new ListViewItem.ListViewSubItem(listView_item, m.p_status.ToString()));

            listView_Targets.Items.Add(listView_item);
        }

        private void btn_Add_Click(object sender, EventArgs e)
        {
            // Text boxes are copied as typed, without validation; a fresh GUID gives the row an
            // identity independent of its name and addresses.
            Target t = new Target();

            t.p_guid = Guid.NewGuid();
            t.p_name = this.txt_Name.Text;
            t.p_deviceAddress = this.txt_IPAddress.Text;
            t.p_pcAddress = this.txt_PCAddress.Text;
            t.p_status = Target.Status.Disconnected;

            AddListBoxInfo(t);
        }

        private void btn_Remove_Click(object sender, EventArgs e)
        {
            if (this.listView_Targets.SelectedItems.Count >= 1)
            {
                foreach (ListViewItem item in this.listView_Targets.SelectedItems)
                {
                    // A Target carrying only the row's GUID is enough, since RemoveListBoxInfo
                    // compares nothing else. Any MainForm open for that row stays in mfList.
                    RemoveListBoxInfo(new Target() { p_guid = new Guid(item.SubItems[0].Text) });
                }
            }
            else
            {
                MessageBox.Show("Select a target please.");
            }
        }

        /// <summary>
        /// Connect to a target/VNC server
        /// </summary>
        /// <param name="sender">Sender information</param>
        /// <param name="e">Event information</param>
        private void btn_Connect_Click(object sender, EventArgs e)
        {
            if (listView_Targets.SelectedItems.Count >= 1)
            {
                foreach (ListViewItem item in listView_Targets.SelectedItems)
                {
                    // A row that already has a session keeps that one.
                    if (item.SubItems[4].Text == Target.Status.Connected.ToString())
                        continue;

                    // The Target is rebuilt from the row text; its status is not read from the
                    // row.
                    Target t = new Target();
                    t.p_guid = new Guid(item.SubItems[0].Text);
                    t.p_name = item.SubItems[1].Text;
                    t.p_deviceAddress = item.SubItems[2].Text;
                    t.p_pcAddress = item.SubItems[3].Text;

                    MainForm m = new MainForm();

                    // Dependency injection
                    //
                    // https://www.codeproject.com/Articles/24169/Dependency-injection-A-quick-overview-and-C-Ninje
                    m.m_virtualGARRALIA270Connect = new HandleVirtualConnection(HandleVirtualGARRALIA270Connect);
                    // Both delegates are set before ConnectToTarget is called, so the new MainForm
                    // can call back into this form; the handlers find the row through the GUID of
                    // m.p_Target.
                    m.m_virtualGARRALIA270Disconnect = new HandleVirtualDisconnection(HandleVirtualGARRALIA270Disconnect);

                    m.ConnectToTarget(t);

                    mfList.Add(m);
                    // The row is marked Connected as soon as ConnectToTarget returns, independent
                    // of the connect callback. The skip check above and the double-click toggle
                    // read this status.
                    t.p_status = Target.Status.Connected;
                    UpdateListBoxInfo(t);
                }
            }
            else
            {
                MessageBox.Show("Select a target please.");
            }
        }

        /// <summary>
        /// Replaces all stored targets with the current rows. Everything under Target.className is
        /// removed first, then each row is stored again with its GUID, name and both addresses; the
        /// status column is not saved.
        /// </summary>
        private void saveTargetsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Remove actual targets
            //
            PersistenceFacade.GetInstance.RemoveAll(Target.className);

            // Store the targets again
            //
            for (int i = 0; i < listView_Targets.Items.Count; i++ )
            {
                Target t1 = new Target();

                t1.p_guid = new Guid(listView_Targets.Items[i].SubItems[0].Text);
                t1.p_name = listView_Targets.Items[i].SubItems[1].Text;
                t1.p_deviceAddress = listView_Targets.Items[i].SubItems[2].Text;
                t1.p_pcAddress = listView_Targets.Items[i].SubItems[3].Text;

                PersistenceFacade.GetInstance.Set(t1);
            }
        }

        /// <summary>
        /// Disconnect from the remote target/VNC server
        /// </summary>
        /// <param name="sender">Sender information</param>
        /// <param name="e">Event information</param>
        private void btn_Disconnect_Click(object sender, EventArgs e)
        {
            if (listView_Targets.SelectedItems.Count >= 1)
            {
                foreach (ListViewItem item in listView_Targets.SelectedItems)
                {
                    // Sessions are matched by device address, not GUID; AddListBoxInfo keeps
                    // device addresses unique among rows, so one address identifies one row. The
                    // break after RemoveAt stops at the first match, so each selected row closes
                    // at most one session, and the loop never continues over the shifted indices.
                    for (int i = 0; i < mfList.Count; i++)
                    {
                        MainForm mf = mfList[i];

                        if (mf.p_Target.p_deviceAddress == item.SubItems[2].Text)
                        {
                            // This handler does not touch the status column itself; the row
                            // changes only if HandleVirtualGARRALIA270Disconnect runs.
                            mf.DisconnectGARRALIA270();
                            mf.Close();
                            mfList.RemoveAt(i);

                            break;
                        }
                    }
                }
            }
            else
            {
                MessageBox.Show("Select a target please.");
            }
        }

        /// <summary>
        /// Handler when user double clicks the target row in the target list view.
        /// This will result in a connect or disconnect to the target.
        /// The connect and disconnect button will use this result.
        /// </summary>
        /// <param name="sender">Sender information</param>
        /// <param name="e">Event information</param> 
        private void listView_Targets_DoubleClick(object sender, EventArgs e)
        {

            // Acts only when exactly one row is selected and passes null event data, which the
            // connect and disconnect handlers never read. A status other than Disconnected or
            // Connected does nothing.
            if (listView_Targets.SelectedItems.Count == 1)
            {
                foreach (ListViewItem item in listView_Targets.SelectedItems)
                {
                   if (item.SubItems[4].Text == Target.Status.Disconnected.ToString())
                    {
                        btn_Connect_Click(this, null);
                        return;
                    }

                    if (item.SubItems[4].Text == Target.Status.Connected.ToString())
                    {
                        btn_Disconnect_Click(this, null);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Handle when virtual GARRALIA270 is connected
        /// </summary>
        /// <param name="m">virtual GARRALIA270 main form</param>
        private void HandleVirtualGARRALIA270Connect(MainForm m)
        {
            // The status is written into the Target the MainForm holds, and the row is then found
            // by that Target's GUID.
            Target target = m.p_Target;
            target.p_status = Target.Status.Connected;
            UpdateListBoxInfo(target);
        }

        /// <summary>
        /// Handle when virtual GARRALIA270 is disconnected
        /// </summary>
        /// <param name="m">virtual GARRALIA270 main form</param>
        private void HandleVirtualGARRALIA270Disconnect(MainForm m)
        {
            Target target = m.p_Target;
            target.p_status = Target.Status.Disconnected;
            UpdateListBoxInfo(target);
        }

        /// <summary>
        /// Process when dialog key is pressed.
        /// Dialog keys are Alt+x, Esc and F1, F2, ...
        /// 
        /// Supported dialog keys are:
        /// 
        /// Ctrl + M      Restart main window 
        /// 
        /// </summary>
        /// <param name="keyData">Keys that are pressed</param>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            // Ctrl+M flips the mode flag stored in the XML app config: a value loaded as true is
            // stored as false, and the other way round. Program reads this flag only at start,
            // running MultiConnectionForm for true and MainForm for false, so the change takes
            // effect after a restart.
            if (keyData == (Keys.Control | Keys.M))
            {
                XMLAppConfig xmlAppConfig = new XMLAppConfig();
                bool singleMultiMode = false;

                xmlAppConfig.LoadAppConfigParameters(ref singleMultiMode);
                if (singleMultiMode)
                {
                    MessageBox.Show("Activated single mode, restart the application.");
                    singleMultiMode = false;
                }
                else
                {
                    MessageBox.Show("Activated multi mode, restart the application.");
                    singleMultiMode = true;
                }
                xmlAppConfig.StoreAppConfigParameters(singleMultiMode);
            }
            // Ctrl+M is also passed on to the base, like every other key.
            return base.ProcessDialogKey(keyData);
        }


        /// <summary>
        /// Method occurs when a button is pressed to connect to the VNC address of the target
        /// </summary>
        /// <remarks>
        /// https://realvnc.com/en/connect/docs/knb00322032.html
        /// </remarks>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event data</param>
        private void btn_ConnectPC_Click(object sender, EventArgs e)
        {
            if (listView_Targets.SelectedItems.Count >= 1)
            {
                foreach (ListViewItem item in listView_Targets.SelectedItems)
                {
                    // Only p_pcAddress of this Target is used below.
                    Target t = new Target();
                    t.p_guid = new Guid(item.SubItems[0].Text);
                    t.p_name = item.SubItems[1].Text;
                    t.p_deviceAddress = item.SubItems[2].Text;
                    t.p_pcAddress = item.SubItems[3].Text;

                    Process vncViewer = new Process();

                    // Use ProcessStartInfo class
                    vncViewer.StartInfo.CreateNoWindow = false;
                    vncViewer.StartInfo.FileName = "C:\\Program Files\\RealVNC\\VNC4\\vncviewer.exe";
                    // Quotes are stripped from the PC address, :0 is appended, and the whole
                    // argument is wrapped in quotes, so a PC address of host becomes "host:0" with
                    // the quotes included.
                    vncViewer.StartInfo.Arguments = "\"" + t.p_pcAddress.Replace("\"", string.Empty) + ":0\"";

                    vncViewer.Start();
                    // Dispose releases this Process object only; the started viewer keeps running.
                    // If the executable at the fixed path is absent, Start throws and nothing in
                    // this handler catches it.
                    vncViewer.Dispose();
                }
            }
            else
            {
                MessageBox.Show("Select a target please.");
            }
        }
    }
}
