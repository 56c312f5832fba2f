/*
 * Tests that drive the program's WinForms windows by clicking and editing controls looked up by
 * name, then check both the on-screen state and a freshly constructed Synchronisations, so
 * assertions reflect what was stored rather than only what the window holds. Groups and settings
 * are seeded with AddGroup and Setting before a window opens. The Synchronisations window's tree
 * is navigated by index paths from its root node. Confirmation dialogs are answered by a callback
 * registered with WhenWindowOpens before the click that raises them, so registration must come
 * first.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace QuickSync.Tests
{
    public class WindowTests : ProgramTest
    {
        /// <summary>
        /// Opens a Synchronisations window for the given group (null is passed when no group is
        /// preselected) and, when a path is given, selects that tree node, so the edit fields are
        /// filled before a test touches them.
        /// </summary>
        private QuickSyncSyncronisations OpenSynchronisations(Synchronisation _selected, params int[] _path)
        {
            QuickSyncSyncronisations _window = new QuickSyncSyncronisations(Main, _selected);
            _window.Show();
            if (_path.Length > 0)
            {
                Select(_window, _path);
            }
            return _window;
        }

        /// <summary>
        /// Walks from the root node by child indexes, so path 0,0 reaches the first setting of the
        /// first group; an index past the end throws and fails the test.
        /// </summary>
        private static void Select(QuickSyncSyncronisations _window, params int[] _path)
        {
            TreeView _tree = Find<TreeView>(_window, "tvQuickSync");
            TreeNode _node = _tree.Nodes[0];
            foreach (int _index in _path)
            {
                _node = _node.Nodes[_index];
            }
            // Selecting the root first makes the final assignment a real selection change even
            // when the target is already selected, because reassigning the current node raises no
            // selection event and the fields would not reload.
            _tree.SelectedNode = _tree.Nodes[0];
            _tree.SelectedNode = _node;
        }

        [Fact]
        public void SettingsWindowSaveIsKeptInConfigFile()
        {
            Find<Button>(Main, "btnSettings").PerformClick();
            QuickSyncSettings _settings = Application.OpenForms.OfType<QuickSyncSettings>().Single();
            Find<ComboBox>(_settings, "cbSyncOnDrop").SelectedItem = "Ask";
            Find<ComboBox>(_settings, "cbSupplyBackupPath").SelectedItem = "Yes";

            Find<Button>(_settings, "btnSave").PerformClick();

            Assert.Equal("Settings Saved...", Find<Label>(Main, "lblStatus").Text);
            // A new instance is read back instead of trusting the window, so both answers must
            // have been written when Save was clicked.
            Synchronisations _loaded = new Synchronisations();
            Assert.Equal(Statics.Answer.Ask, _loaded.SynchroniseOnDrop);
            Assert.Equal(Statics.Answer.Yes, _loaded.DropBackupPath);
        }

        [Fact]
        public void SettingWithChangedSourceIsStillFoundFromItsNodeAndRunsAlone()
        {
            string _newSource = Folder("newSource");
            string _destination = Folder("destination");
            string _otherSource = Folder("otherSource");
            string _otherDestination = Folder("otherDestination");
            Write(Path.Combine(_newSource, "x.txt"), "x", Older);
            Write(Path.Combine(_otherSource, "y.txt"), "y", Older);
            // The group's first setting starts with a source that holds no file, while the second
            // setting has y.txt, so a run of the whole group would also copy y.txt.
            Synchronisation _group = AddGroup("group", Setting(Folder("oldSource"), _destination), Setting(_otherSource, _otherDestination));
            QuickSyncSyncronisations _window = OpenSynchronisations(_group, 0, 0);
            Find<TextBox>(_window, "tbSource").Text = _newSource;
            Find<ComboBox>(_window, "cbOverwrite").SelectedItem = "No";

            Find<Button>(_window, "btnSave").PerformClick();
            // Reselecting the edited node checks that it can still be reached after its source
            // changed; the label shows it is displayed as a setting and not as a group.
            Select(_window, 0, 0);
            Assert.Equal("Source:", Find<Label>(_window, "lblSource").Text);
            Find<Button>(_window, "btnSynchroniseNow").PerformClick();
            WaitIdle();

            Assert.True(File.Exists(Path.Combine(_destination, "x.txt")));
            // Only the selected setting may run, so the other setting's file must stay uncopied.
            Assert.False(File.Exists(Path.Combine(_otherDestination, "y.txt")));
            // The setting is now looked up by its new source, and its Ask value comes from the
            // overwrite combo.
            Assert.Equal("No", new Synchronisations()["group"][_newSource].Ask);
        }

        [Fact]
        public void DatePickedOnDateTabIsStoredForGroupAndSetting()
        {
            DateTime _tomorrow = DateTime.Today.AddDays(1);
            Synchronisation _group = AddGroup("group", Setting(Folder("source"), Folder("destination")));
            QuickSyncSyncronisations _window = OpenSynchronisations(_group, 0);
            // The same steps run first on the group node (path 0) and then on its only setting
            // (path 0, 0), saving each separately.
            foreach (int[] _path in new[] { new[] { 0 }, new[] { 0, 0 } })
            {
                Select(_window, _path);
                Find<CheckBox>(_window, "cbActiveDate").Checked = true;
                Find<DateTimePicker>(_window, "dtpQuickSync").Value = _tomorrow;
                Find<NumericUpDown>(_window, "nudHourDate").Value = 7;
                Find<Button>(_window, "btnSave").PerformClick();
            }

            Synchronisation _loaded = new Synchronisations()["group"];
            // The stored date is tomorrow at 07:00, combining the picked day with the hour from
            // the numeric box.
            Assert.Equal(_tomorrow.AddHours(7), DateTime.Parse(_loaded.Date));
            Assert.Equal(_tomorrow.AddHours(7), DateTime.Parse(_loaded.Single().Date));
            // Moving the picker to today and then reselecting the group proves the picker is
            // reloaded from the stored date, not left as typed.
            Find<DateTimePicker>(_window, "dtpQuickSync").Value = DateTime.Today;
            Select(_window, 0);
            Assert.Equal(_tomorrow, Find<DateTimePicker>(_window, "dtpQuickSync").Value.Date);
        }

        [Fact]
        public void GroupRenameRefusesTakenNameAndKeepsFreeOne()
        {
            AddGroup("one", Setting("/s/1", "/d/1"));
            AddGroup("two", Setting("/s/2", "/d/2"));
            // Path 0 selects group "one", and tbSource holds the group name while a group node is
            // selected.
            QuickSyncSyncronisations _window = OpenSynchronisations(null, 0);
            TreeView _tree = Find<TreeView>(_window, "tvQuickSync");
            bool _refused = false;
            // Press's result is recorded, so _refused shows that a dialog with an OK button
            // appeared after the clash with "two".
            WhenWindowOpens(w => _refused = Press(w, "OK"));

            Find<TextBox>(_window, "tbSource").Text = "two";
            Find<Button>(_window, "btnSave").PerformClick();
            Assert.True(_refused);
            Find<TextBox>(_window, "tbSource").Text = "three";
            Find<Button>(_window, "btnSave").PerformClick();

            Assert.Equal("three", _tree.Nodes[0].Nodes[0].Text);
            // The renamed group keeps its place ahead of "two" in the stored order.
            Assert.Equal(new[] { "three", "two" }, new Synchronisations().Select(s => s.Name).ToArray());
        }

        [Fact]
        public void DeletedGroupIsGoneAndNextRunStillCopies()
        {
            string _destination = Folder("destination");
            string _source = Folder("source");
            Write(Path.Combine(_source, "a.txt"), "a", Older);
            AddGroup("deleted", Setting("/s/deleted", "/d/deleted"));
            AddGroup("kept", Setting(_source, _destination));
            QuickSyncSyncronisations _window = OpenSynchronisations(null, 0);
            // "Yes" confirms deleting the selected first group, "deleted".
            WhenWindowOpens(w => Press(w, "Yes"));

            Find<Button>(_window, "btnDelete").PerformClick();
            Find<Button>(Main, "btnSynchroniseNow").PerformClick();
            WaitIdle();

            Assert.Equal(new[] { "kept" }, Find<TreeView>(_window, "tvQuickSync").Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray());
            Assert.Equal(new[] { "kept" }, new Synchronisations().Select(s => s.Name).ToArray());
            // The main window's run after the deletion still finishes and copies the kept group's
            // file.
            Assert.Equal("Syncronization Complete...", Find<Label>(Main, "lblStatus").Text);
            Assert.True(File.Exists(Path.Combine(_destination, "a.txt")));
        }

        /// <summary>
        /// Covers deleting the group's only setting (0, 0) and deleting the only group (0); both
        /// leave no groups on screen, in memory or in storage.
        /// </summary>
        [Theory]
        [InlineData(new[] { 0, 0 })]
        [InlineData(new[] { 0 })]
        public void DeletingLastSettingOrOnlyGroupRemovesGroupAndSaveStillWorks(int[] _path)
        {
            AddGroup("group", Setting("/s/a", "/d/a"));
            QuickSyncSyncronisations _window = OpenSynchronisations(null, _path);
            WhenWindowOpens(w => Press(w, "Yes"));

            Find<Button>(_window, "btnDelete").PerformClick();
            Find<Button>(_window, "btnSave").PerformClick();

            Assert.Empty(Find<TreeView>(_window, "tvQuickSync").Nodes[0].Nodes);
            Assert.Empty(Statics.Synchronisations);
            Assert.Empty(new Synchronisations());
        }

        [Fact]
        public void ClosingSynchronisationsWindowClearsMainReference()
        {
            Find<Button>(Main, "btnSynchronisations").PerformClick();
            // Opening the window through the main button sets the main form's reference, and
            // closing it must clear it again.
            Assert.NotNull(Main.SynchronisationsWindowsOpen);

            Main.SynchronisationsWindowsOpen.Close();

            Assert.Null(Main.SynchronisationsWindowsOpen);
        }

        [Fact]
        public void TrayItemsOpenSettingsAndSynchronisations()
        {
            // The tray items are private fields fetched by reflection; a missing name yields a
            // null field and the test fails with an exception.
            foreach (string _item in new[] { "tsmiSettings", "tsmiSyncronisations" })
            {
                ((ToolStripMenuItem)typeof(QuickSyncMain).GetField(_item, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Main)).PerformClick();
            }

            Assert.Single(Application.OpenForms.OfType<QuickSyncSettings>());
            Assert.Single(Application.OpenForms.OfType<QuickSyncSyncronisations>());
        }

        [Fact]
        public void AboutButtonOpensAboutWindow()
        {
            string _title = null;
            // The About window's title is captured when it opens, since the test holds no other
            // reference to it.
            WhenWindowOpens(w => _title = w.Text);

            Find<Button>(Main, "btnAbout").PerformClick();

            Assert.Equal("QuickSync About - LorriVio Integrations", _title);
        }

        [Fact]
        public void ClosingIdleMainWindowEndsTheProgram()
        {
            // A Synchronisations window is left open so the test shows that closing the main
            // window also closes other forms.
            Find<Button>(Main, "btnSynchronisations").PerformClick();

            Main.Close();

            Assert.Empty(Application.OpenForms);
        }

        [Fact]
        public void ClosingMainWindowDuringRunAndAnsweringNoKeepsItOpen()
        {
            string _big = Path.Combine(Folder("source"), "big.bin");
            // 512 MiB (536,870,912 bytes) keeps the copy running while Close is called, so the run
            // is still in progress when asked.
            WriteSized(_big, 512L * 1024 * 1024);
            AddGroup("group", Setting(Path.GetDirectoryName(_big), Folder("destination")));
            WhenWindowOpens(w => Press(w, "No"));

            Find<Button>(Main, "btnSynchroniseNow").PerformClick();
            Main.Close();

            Assert.False(Main.IsDisposed);
            // A second click during the still-running copy ends with the canceled status once work
            // is idle.
            Find<Button>(Main, "btnSynchroniseNow").PerformClick();
            WaitIdle();
            Assert.Equal("Syncronization Canceled...", Find<Label>(Main, "lblStatus").Text);
        }

        [Fact]
        public void ClosingMainWindowDuringRunCancelsItAndEndsTheProgramOnTheWindowsThread()
        {
            string _big = Path.Combine(Folder("source"), "big.bin");
            string _copy = Path.Combine(Folder("destination"), "big.bin");
            WriteSized(_big, 512L * 1024 * 1024);
            AddGroup("group", Setting(Path.GetDirectoryName(_big), Path.GetDirectoryName(_copy)));
            WhenWindowOpens(w => Press(w, "Yes"));

            Find<Button>(Main, "btnSynchroniseNow").PerformClick();
            Main.Close();
            WaitIdle();

            // The copy must be absent or shorter than the source, showing the run stopped before
            // finishing.
            Assert.False(File.Exists(_copy) && new FileInfo(_copy).Length == new FileInfo(_big).Length);
            Assert.Empty(Application.OpenForms);
            // The exit call must come from the test's own thread, which owns the windows.
            Assert.Equal(Thread.CurrentThread.ManagedThreadId, Main.ExitCallClosingThread);
        }
    }
}
