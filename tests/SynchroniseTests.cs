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
            Write(Path.Combine(_source, "a.txt"), "only in source", Older);
            Write(Path.Combine(_source, "sub", "c.txt"), "in a subfolder", Older);
            Write(Path.Combine(_destination, "b.txt"), "only in destination", Older);
            Write(Path.Combine(_source, "x.txt"), "newer and longer", Newer);
            Write(Path.Combine(_destination, "x.txt"), "older", Older);
            Directory.CreateDirectory(Path.Combine(_destination, "empty"));
            AddGroup("group", Setting(_source, _destination, "Yes", _backup));

            Find<Button>(Main, "btnSynchroniseNow").PerformClick();
            Assert.Equal("Cancel", Find<Button>(Main, "btnSynchroniseNow").Text);
            WaitIdle();

            Assert.Equal("only in source", File.ReadAllText(Path.Combine(_destination, "a.txt")));
            Assert.Equal("in a subfolder", File.ReadAllText(Path.Combine(_destination, "sub", "c.txt")));
            Assert.Equal("only in destination", File.ReadAllText(Path.Combine(_source, "b.txt")));
            Assert.Equal("newer and longer", File.ReadAllText(Path.Combine(_destination, "x.txt")));
            Assert.Equal(Older, File.GetLastWriteTime(Path.Combine(_source, "b.txt")));
            Assert.True(Directory.Exists(Path.Combine(_source, "empty")));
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
            string _destination = Path.Combine(Root, "destination", "f.txt");
            Write(_source, "first", Older);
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
            Synchronisation _group = AddGroup("group", Setting(_source, _destination, "No"));

            Main.SynchroniseSynchronise(_group);
            WaitIdle();

            Assert.Equal("older", File.ReadAllText(Path.Combine(_destination, "x.txt")));
            Assert.Equal("a", File.ReadAllText(Path.Combine(_destination, "a.txt")));
        }

        [Fact]
        public void ScheduledIntervalRunsGroupAndSavesLastRun()
        {
            string _source = Folder("source");
            string _destination = Folder("destination");
            Write(Path.Combine(_source, "a.txt"), "a", Older);
            Synchronisation _group = AddGroup("group", Setting(_source, _destination));
            _group.Interval = "0:0:0:1";
            _group.Save();

            Pump(() => File.Exists(Path.Combine(_destination, "a.txt")));
            _group.Interval = "";
            Pump(() => false, 2);
            WaitIdle();

            Assert.True(File.Exists(Path.Combine(_destination, "a.txt")));
            Assert.NotEqual("", new Synchronisations()["group"].LastRun);
        }
    }
}
