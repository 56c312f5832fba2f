/*
 * Runs synchronisations against real temporary folders and checks the files, timestamps, backups
 * and status text they leave. A run starts from the Synchronise Now button, from
 * Main.SynchroniseSynchronise, or from a group's Interval or Date, and WaitIdle pumps messages
 * until it ends. A second press of the same button while it reads Cancel cancels the run. Several
 * tests first pump until a given progress or status text shows, so the cancel lands in that stage.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace QuickSync.Tests
{
    public class SynchroniseTests : ProgramTest
    {
        [Fact]
        public void SynchroniseNowCopiesBothWaysNewerWinsAndBacksUpOverwrittenFile()
        {
            string _source = Folder("source");
            string _destination = Folder("destination");
            string _backup = Folder("backup");
            // Each file tests one rule: a.txt and sub/c.txt exist only in the source, b.txt only
            // in the destination, and x.txt is newer and longer in the source.
            Write(Path.Combine(_source, "a.txt"), "only in source", Older);
            Write(Path.Combine(_source, "sub", "c.txt"), "in a subfolder", Older);
            Write(Path.Combine(_destination, "b.txt"), "only in destination", Older);
            Write(Path.Combine(_source, "x.txt"), "newer and longer", Newer);
            Write(Path.Combine(_destination, "x.txt"), "older", Older);
            // An empty destination folder must be recreated on the source side.
            Directory.CreateDirectory(Path.Combine(_destination, "empty"));
            AddGroup("group", Setting(_source, _destination, "Yes", _backup));

            Find<Button>(Main, "btnSynchroniseNow").PerformClick();
            // The button reads Cancel straight after the click, before the run has finished.
            Assert.Equal("Cancel", Find<Button>(Main, "btnSynchroniseNow").Text);
            WaitIdle();

            Assert.Equal("only in source", File.ReadAllText(Path.Combine(_destination, "a.txt")));
            Assert.Equal("in a subfolder", File.ReadAllText(Path.Combine(_destination, "sub", "c.txt")));
            Assert.Equal("only in destination", File.ReadAllText(Path.Combine(_source, "b.txt")));
            Assert.Equal("newer and longer", File.ReadAllText(Path.Combine(_destination, "x.txt")));
            // Copying b.txt back keeps its last write time instead of stamping it with the copy
            // time.
            Assert.Equal(Older, File.GetLastWriteTime(Path.Combine(_source, "b.txt")));
            Assert.True(Directory.Exists(Path.Combine(_source, "empty")));
            // The run makes one subfolder in the backup folder; its name is not checked, only that
            // the overwritten destination copy sits under DestinationBackup inside it.
            string _stamp = Directory.GetDirectories(_backup)[0];
            Assert.Equal("older", File.ReadAllText(Path.Combine(_stamp, "DestinationBackup", "x.txt")));
            Assert.Equal("Syncronization Complete...", Find<Label>(Main, "lblStatus").Text);
        }

        [Fact]
        public void SecondPressCancelsRunAndNextRunCopies()
        {
            string _source = Folder("source");
            string _destination = Folder("destination");
            Write(Path.Combine(_source, "a.txt"), "a", Older);
            AddGroup("group", Setting(_source, _destination));
            Button _synchroniseNow = Find<Button>(Main, "btnSynchroniseNow");

            _synchroniseNow.PerformClick();
            // The second click comes before any messages are pumped, and the run must end with
            // a.txt not copied.
            _synchroniseNow.PerformClick();
            WaitIdle();

            Assert.False(File.Exists(Path.Combine(_destination, "a.txt")));
            Assert.Equal("Syncronization Canceled...", Find<Label>(Main, "lblStatus").Text);
            _synchroniseNow.PerformClick();
            WaitIdle();
            Assert.True(File.Exists(Path.Combine(_destination, "a.txt")));
        }

        [Fact]
        public void FilePairCopiesToMissingSideThenNewerWins()
        {
            string _source = Path.Combine(Folder("source"), "f.txt");
            // The test never creates the destination folder, so the first run must create it.
            string _destination = Path.Combine(Root, "destination", "f.txt");
            Write(_source, "first", Older);
            // IsFile True makes the pair two file paths rather than two folders.
            Synchronisation _group = AddGroup("group", Setting(_source, _destination, "Yes", "", "True"));

            Main.SynchroniseSynchronise(_group);
            WaitIdle();
            Assert.Equal("first", File.ReadAllText(_destination));

            Write(_destination, "second, longer", Newer);
            Main.SynchroniseSynchronise(_group);
            WaitIdle();
            Assert.Equal("second, longer", File.ReadAllText(_source));
        }

        [Fact]
        public void MatchOnBinaryCopiesNewerOfEqualLengthsWithOtherContent()
        {
            string _source = Folder("source");
            string _destination = Folder("destination");
            Write(Path.Combine(_source, "x.txt"), "aaaa", Older);
            // Both files are four bytes long, so only their contents differ; MatchBinary True is
            // the last argument to Setting.
            Write(Path.Combine(_destination, "x.txt"), "bbbb", Newer);
            Synchronisation _group = AddGroup("group", Setting(_source, _destination, "Yes", "", "False", "True"));

            Main.SynchroniseSynchronise(_group);
            WaitIdle();

            Assert.Equal("bbbb", File.ReadAllText(Path.Combine(_source, "x.txt")));
        }

        [Fact]
        public void OverwriteNoKeepsDifferingFileButCopiesMissingOne()
        {
            string _source = Folder("source");
            string _destination = Folder("destination");
            Write(Path.Combine(_source, "x.txt"), "newer source", Newer);
            Write(Path.Combine(_destination, "x.txt"), "older", Older);
            Write(Path.Combine(_source, "a.txt"), "a", Older);
            // With Ask set to No, a file that differs on both sides is left as it is, down to its
            // timestamp, while a file missing on one side is still copied.
            Synchronisation _group = AddGroup("group", Setting(_source, _destination, "No"));

            Main.SynchroniseSynchronise(_group);
            WaitIdle();

            Assert.Equal("older", File.ReadAllText(Path.Combine(_destination, "x.txt")));
            Assert.Equal(Older, File.GetLastWriteTime(Path.Combine(_destination, "x.txt")));
            Assert.Equal("a", File.ReadAllText(Path.Combine(_destination, "a.txt")));
        }

        [Fact]
        public void CancelDuringBackupKeepsDestinationAndDropsPartialBackup()
        {
            string _source = Folder("source");
            string _destination = Path.Combine(Folder("destination"), "x.bin");
            string _backup = Folder("backup");
            Write(Path.Combine(_source, "x.bin"), "newer", Newer);
            // WriteSized makes a 16 MiB file (16 × 1024 × 1024 = 16,777,216 bytes) without writing
            // its bytes, so backing it up lasts long enough to cancel.
            WriteSized(_destination, 16L * 1024 * 1024);
            File.SetLastWriteTime(_destination, Older);
            AddGroup("group", Setting(_source, Path.GetDirectoryName(_destination), "Yes", _backup));
            Button _synchroniseNow = Find<Button>(Main, "btnSynchroniseNow");

            _synchroniseNow.PerformClick();
            // Waits for the progress label to report the backup stage, so the second click cancels
            // in the middle of the backup.
            Pump(() => Find<Label>(Main, "lblProgress").Text.StartsWith("Backing up"));
            _synchroniseNow.PerformClick();
            WaitIdle();

            Assert.Equal("Syncronization Canceled...", Find<Label>(Main, "lblStatus").Text);
            // The destination keeps its full length, and the backup folder holds no files, partial
            // or whole.
            Assert.Equal(16L * 1024 * 1024, new FileInfo(_destination).Length);
            Assert.Empty(Directory.GetFiles(_backup, "*", SearchOption.AllDirectories));
        }

        [Fact]
        public void CancelWhileOverwriteIsAskedWithoutBackupEndsRunAndRemovesTruncatedFile()
        {
            string _source = Folder("source");
            string _destination = Folder("destination");
            Write(Path.Combine(_source, "x.txt"), "newer source", Newer);
            Write(Path.Combine(_destination, "x.txt"), "older", Older);
            AddGroup("group", Setting(_source, _destination, "Ask"));
            // Registered before the click, because the overwrite prompt is modal and holds the run
            // until it is answered.
            WhenWindowOpens(w =>
            {
                // The prompt is modal, so the cancel comes as the main window's button sets it.
                Main.ApplicationSettings.FinishOperation = true;
                Press(w, "Yes");
            });

            Find<Button>(Main, "btnSynchroniseNow").PerformClick();
            WaitIdle();

            Assert.Equal("Syncronization Canceled...", Find<Label>(Main, "lblStatus").Text);
            Assert.Equal("newer source", File.ReadAllText(Path.Combine(_source, "x.txt")));
            // Answering Yes after the cancel flag is set leaves the source intact and no x.txt in
            // the destination.
            Assert.False(File.Exists(Path.Combine(_destination, "x.txt")));
        }

        [Fact]
        public void CancelWhileSizesAreCalculatedCancelsRunOnly()
        {
            string _first = Path.Combine(Folder("first"), "x.bin");
            string _second = Path.Combine(Folder("second"), "x.bin");
            foreach (string _path in new[] { _first, _second })
            {
                // Two equal 2 MiB files, the second made older, form a file pair with MatchBinary
                // True; a second pair follows, so the run has more than one setting to size.
                WriteSized(_path, 2L * 1024 * 1024);
            }
            File.SetLastWriteTime(_second, Older);
            string _other = Path.Combine(Folder("other"), "y.txt");
            Write(_other, "y", Older);
            AddGroup("group", Setting(_first, _second, "Yes", "", "True", "True"), Setting(_other, Path.Combine(Root, "otherCopy", "y.txt"), "Yes", "", "True"));
            Button _synchroniseNow = Find<Button>(Main, "btnSynchroniseNow");

            _synchroniseNow.PerformClick();
            Pump(() => Find<Label>(Main, "lblStatus").Text == "Calculating total size...");
            _synchroniseNow.PerformClick();
            WaitIdle();

            // A cancel in the size stage must end the run and leave the main window open.
            Assert.False(Main.IsDisposed);
            Assert.Equal("Syncronization Canceled...", Find<Label>(Main, "lblStatus").Text);
        }

        [Fact]
        public void ScheduledIntervalRunsGroupAndSavesLastRun()
        {
            string _source = Folder("source");
            string _destination = Folder("destination");
            Write(Path.Combine(_source, "a.txt"), "a", Older);
            // This group's interval is set only in memory, without Save, and its paths do not
            // exist.
            AddGroup("daily", Setting("/s/daily", "/d/daily")).Interval = "1:0:0:0";
            Synchronisation _group = AddGroup("group", Setting(_source, _destination));
            // Once saved with Interval 0:0:0:1, the group is expected to run on its own within the
            // pump's twenty seconds, without any click.
            _group.Interval = "0:0:0:1";
            _group.Save();

            Pump(() => File.Exists(Path.Combine(_destination, "a.txt")));
            WaitIdle();
            // Deleting the copy and waiting for it to reappear shows the interval fires more than
            // once.
            File.Delete(Path.Combine(_destination, "a.txt"));
            Pump(() => File.Exists(Path.Combine(_destination, "a.txt")));
            // The interval is cleared in memory, then pumping for two seconds and waiting idle
            // lets any run already started finish before the asserts and cleanup.
            _group.Interval = "";
            Pump(() => false, 2);
            WaitIdle();

            Assert.True(File.Exists(Path.Combine(_destination, "a.txt")));
            // A fresh load shows that the scheduled run stored a LastRun value in the config file.
            Assert.NotEqual("", new Synchronisations()["group"].LastRun);
        }

        [Fact]
        public void ScheduledDateRunsGroupOnce()
        {
            string _source = Folder("source");
            string _destination = Folder("destination");
            Write(Path.Combine(_source, "a.txt"), "a", Older);
            Synchronisation _group = AddGroup("group", Setting(_source, _destination));
            // The date is set in memory only, two seconds ahead, in the yyyy-MMM-dd H:m:s form.
            _group.Date = DateTime.Now.AddSeconds(2).ToString("yyyy-MMM-dd H:m:s");

            Pump(() => File.Exists(Path.Combine(_destination, "a.txt")));
            WaitIdle();
            File.Delete(Path.Combine(_destination, "a.txt"));
            // Three more seconds without a fresh copy shows that a Date run happens only once.
            Pump(() => false, 3);

            Assert.False(File.Exists(Path.Combine(_destination, "a.txt")));
        }
    }
}
