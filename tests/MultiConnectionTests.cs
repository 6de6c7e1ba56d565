/*
 * Checks how targets are stored and how the multi-connection form manages them. The first test
 * writes through one store instance and reads through fresh ones on the same XML file, so only
 * what reached the file counts. The other two tests drive the form by calling its private click
 * handlers and reading its private controls through Ui. Every test inherits TestFolder, so
 * relative file names resolve in a fresh, empty folder.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Persistency.DAL;
using Persistency.Model;
using Xunit;

namespace virtualsdt270.Tests
{
    /// <summary>
    /// A second stored class beside Target, so the store test can show that removing all targets
    /// leaves entries of another class name in the file.
    /// </summary>
    public class Note
    {
        public Guid p_guid { get; set; }
    }

    public class MultiConnectionTests : TestFolder
    {
        public MultiConnectionTests()
        {
            // The program's one store keeps what an earlier test saved
            PersistenceFacade.GetInstance.RemoveAll(Target.className);
        }

        /// <summary>
        /// Each call draws a new guid, so two targets built here never share a key; the PC address
        /// is always the loopback address.
        /// </summary>
        private static Target NewTarget(string name, string device)
        {
            return new Target() { p_guid = Guid.NewGuid(), p_name = name, p_deviceAddress = device, p_pcAddress = "127.0.0.1" };
        }

        [Fact]
        public void StoredTargetsComeBackFromTheFile()
        {
            Target t = NewTarget("lab", "127.0.0.1");
            PersistenceFacade store = new PersistenceFacade("store.xml");
            store.Set(t);
            store.Set(new Note() { p_guid = Guid.NewGuid() });
            t.p_name = "lab 2";
            // Setting the same object again after the rename updates its entry rather than adding
            // one, which is why Single finds exactly one target below.
            store.Set(t);

            PersistenceFacade reread = new PersistenceFacade("store.xml");
            Target back = (Target)reread.Get(Target.className).Single();
            Assert.Equal(t.p_guid, back.p_guid);
            Assert.Equal("lab 2", back.p_name);
            Assert.Equal("127.0.0.1", back.p_deviceAddress);
            // The lookup by guid hands back the very object that the list query returned, not a
            // second copy.
            Assert.Same(back, reread.Get(t.p_guid, Target.className));

            reread.RemoveAll(Target.className);
            // Fresh instances show that RemoveAll reached the file and removed only the Target
            // entries.
            Assert.Empty(new PersistenceFacade("store.xml").Get(Target.className));
            Assert.Single(new PersistenceFacade("store.xml").Get("Note"));
        }

        [Fact]
        public void TargetsAreAddedRemovedAndSaved()
        {
            MultiConnectionForm form = new MultiConnectionForm();
            // Mono's ListView tells its selection once it is shown
            form.Show();
            ListView view = Ui.Field<ListView>(form, "listView_Targets");
            Ui.Field<TextBox>(form, "txt_Name").Text = "lab";
            Ui.Field<TextBox>(form, "txt_IPAddress").Text = "127.0.0.1";
            Ui.Field<TextBox>(form, "txt_PCAddress").Text = "127.0.0.2";
            Ui.Call(form, "btn_Add_Click", form, EventArgs.Empty);
            Ui.Field<TextBox>(form, "txt_Name").Text = "spare";
            Ui.Field<TextBox>(form, "txt_IPAddress").Text = "127.0.0.3";
            Ui.Call(form, "btn_Add_Click", form, EventArgs.Empty);
            // Skip(1) passes over the first subitem, the row's own text, leaving name, device
            // address, PC address and status in column order.
            Assert.Equal(new[] { "lab", "127.0.0.1", "127.0.0.2", "Disconnected" }, view.Items[0].SubItems.Cast<ListViewItem.ListViewSubItem>().Skip(1).Select(s => s.Text));

            view.Items[1].Selected = true;
            Ui.Call(form, "btn_Remove_Click", form, EventArgs.Empty);
            Assert.Equal(1, view.Items.Count);
            // Saving writes persistency.xml into the test's working folder, where the fresh store
            // below reads it.
            Ui.Call(form, "saveTargetsToolStripMenuItem_Click", form, EventArgs.Empty);

            Target stored = (Target)new PersistenceFacade("persistency.xml").Get(Target.className).Single();
            Assert.Equal("lab", stored.p_name);
            Assert.Equal("127.0.0.2", stored.p_pcAddress);
            form.Dispose();
        }

        [Fact]
        public void ConnectAndDisconnectSetTheStatus()
        {
            // The listener is up before the connect click, so that connection waits in its queue
            // until Accept takes it.
            using (DeviceEnd device = new DeviceEnd())
            {
                MultiConnectionForm form = new MultiConnectionForm();
                form.Show();
                ListView view = Ui.Field<ListView>(form, "listView_Targets");
                form.AddListBoxInfo(NewTarget("lab", "127.0.0.1"));
                view.Items[0].Selected = true;

                Ui.Call(form, "btn_Connect_Click", form, EventArgs.Empty);
                device.Accept();
                Assert.Equal("Connected", view.Items[0].SubItems[4].Text);
                // a connected row keeps its one session
                Ui.Call(form, "btn_Connect_Click", form, EventArgs.Empty);
                // The session window is a MainForm kept in the form's private list; its title and
                // status label carry the target's name and connection state.
                MainForm session = Ui.Field<System.Collections.Generic.List<MainForm>>(form, "mfList").Single();
                Assert.True(session.Visible);
                Assert.Equal("VirtualGARRALIA270 - lab", session.Text);
                Assert.Equal("GARRALIA270 connected.", Ui.Field<ToolStripStatusLabel>(session, "status").Text);

                Ui.Call(form, "btn_Disconnect_Click", form, EventArgs.Empty);
                // Receive returns an empty array when the form has closed its socket; if nothing
                // arrived and nothing closed, the 5 s receive timeout throws instead.
                Assert.Empty(device.Receive(1));
                Assert.Equal("Disconnected", view.Items[0].SubItems[4].Text);
                Assert.True(session.IsDisposed);
                form.Dispose();
            }
        }
    }
}
