/*
 * Drives the main window's drop sequence through TestMain.Drop, which raises the same DragDrop
 * event a real drag would. Each test then checks the groups left in Statics.Synchronisations and
 * in the config file. The first drop gives the sources and the second gives the destinations. With
 * DropBackupPath set to Yes, a third drop must give a backup folder, and with SynchroniseOnDrop
 * set to Yes, a run starts once the group is made.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace QuickSync.Tests
{
    public class DropTests : ProgramTest
    {
        [Fact]
        public void SourceThenDestinationFolderDropCreatesSavedGroupShownInWindow()
        {
            string _source = Folder("source");
            string _destination = Folder("destination");

            Main.Drop(_source);
            Main.Drop(_destination);

            SynchronisationSetting _setting = Statics.Synchronisations.Single().Single();
            // A folder drop leaves Ask at Ask, no backup path and IsFile False.
            Assert.Equal(new[] { _source, _destination, "Ask", "", "False" }, new[] { _setting.Source, _setting.Destination, _setting.Ask, _setting.BackupPath, _setting.IsFile });
            // A fresh Synchronisations reads the config file again, so this checks that the group
            // was saved and not only listed.
            Synchronisation _loaded = new Synchronisations().Single();
            Assert.Equal(_destination, _loaded[_source].Destination);
            // The tree holds groups under its first root node, and each group's child nodes show
            // their sources.
            TreeNode _groupNode = Find<TreeView>(Main.SynchronisationsWindowsOpen, "tvQuickSync").Nodes[0].Nodes[0];
            Assert.Equal(new[] { _loaded.Name, _source }, new[] { _groupNode.Text, _groupNode.Nodes[0].Text });
            Assert.Equal("Drop Source Files or Folders...", Find<Label>(Main, "lblDropHere").Text);
        }

        [Fact]
        public void BackupDropRefusesFileThenTakesFolderAndSynchronisesOnDrop()
        {
            string _source = Folder("source");
            string _destination = Folder("destination");
            string _backup = Folder("backup");
            Write(Path.Combine(_source, "a.txt"), "a", Older);
            Statics.Synchronisations.SynchroniseOnDrop = Statics.Answer.Yes;
            Statics.Synchronisations.DropBackupPath = Statics.Answer.Yes;

            Main.Drop(_source);
            Main.Drop(_destination);
            Assert.Equal("Drop Backup Folder...", Find<Label>(Main, "lblDropHere").Text);
            bool _refused = false;
            // The refusal is a modal message box that blocks Drop, so its OK is pressed from a
            // timer set up before the drop.
            WhenWindowOpens(w => _refused = Press(w, "OK"));
            Main.Drop(Path.Combine(_source, "a.txt"));
            Assert.True(_refused);
            Assert.Empty(Statics.Synchronisations);
            Main.Drop(_backup);
            // The run started by the drop is waited out before its copy is checked.
            WaitIdle();

            Assert.Equal(_backup, Statics.Synchronisations.Single().Single().BackupPath);
            Assert.Equal("a", File.ReadAllText(Path.Combine(_destination, "a.txt")));

            Statics.Synchronisations.SynchroniseOnDrop = Statics.Answer.No;
            Statics.Synchronisations.DropBackupPath = Statics.Answer.No;
            Main.Drop(_source);
            Main.Drop(_destination);
            // With both answers set to No, the pair is saved at once without asking for a backup
            // folder.
            Assert.Equal("", Statics.Synchronisations.Last().Single().BackupPath);
        }

        [Fact]
        public void SeveralFoldersWithNoMatchingNamesArePairedUnderTheOtherSidesFolder()
        {
            string _sources = Folder("sources") + "\\";
            string _destinations = Folder("destinations") + "\\";
            foreach (string _name in new[] { "sources/alpha", "sources/beta", "destinations/one", "destinations/two" })
            {
                Folder(_name);
            }

            Main.Drop(_sources + "alpha", _sources + "beta");
            Main.Drop(_destinations + "one", _destinations + "two");

            // No dropped name appears on the other side, so each folder is paired with a folder of
            // the same name under the other side's folder, the sources' folders first and then the
            // destinations'.
            Assert.Equal(new[] { "alpha", "beta", "one", "two" }.Select(n => _sources + n + ">" + _destinations + n).ToArray(),
                Statics.Synchronisations.Single().Select(s => s.Source + ">" + s.Destination).ToArray());

            Write(Path.Combine(Root, "f.txt"), "f", Older);
            Main.Drop(_sources + "alpha");
            Main.Drop(Path.Combine(Root, "f.txt"));
            // A folder dropped against a file gives a new group with no settings.
            Assert.Empty(Statics.Synchronisations.Last());
        }
    }
}
