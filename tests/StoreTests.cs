/*
 * Checks that groups and settings survive a round trip through the config file. Each test edits
 * through the shared Statics.Synchronisations and the objects it returns, then builds a fresh
 * Synchronisations to read what the file holds. The base class deletes the config first, so the
 * first test here sees what a first start writes.
 */
using System.IO;
using System.Linq;
using System.Xml;
using Xunit;

namespace QuickSync.Tests
{
    public class StoreTests : ProgramTest
    {
        [Fact]
        public void FirstStartWritesConfigWithSynchronisationsElement()
        {
            XmlDocument _config = new XmlDocument();
            _config.Load(ConfigPath);
            // The section must name the Synchronisations type so the configuration system can load
            // the element.
            Assert.Equal("QuickSync.Synchronisations, QuickSync", _config.SelectSingleNode("/configuration/configSections/section[@name='Synchronisations']/@type").Value);
            XmlNode _synchronisations = _config.SelectSingleNode("/configuration/Synchronisations");
            Assert.Equal("No", _synchronisations.Attributes["synchroniseOnDrop"].Value);
            Assert.Equal("No", _synchronisations.Attributes["dropBackupPath"].Value);
        }

        [Fact]
        public void SavedGroupsAndSettingsLoadBackAsWritten()
        {
            // The positional arguments are source, destination, Ask, backup path, IsFile and
            // MatchBinary.
            SynchronisationSetting _folders = Setting("/s/a", "/d/a", "Ask", "/bk", "False", "True");
            Synchronisation _group = AddGroup("group", _folders, Setting("/s/f.txt", "/d/f.txt", "No", "", "True"));
            // Property changes stay in memory until Save writes them to the element and the file.
            _group.Interval = "0:1:30:0";
            _group.Save();
            _folders.Date = "2030-Jan-02 3:4:5";
            _folders.Save();

            Synchronisations _loaded = new Synchronisations();

            Synchronisation _loadedGroup = _loaded.Single();
            Assert.Equal("group", _loadedGroup.Name);
            Assert.Equal("0:1:30:0", _loadedGroup.Interval);
            Assert.Equal(2, _loadedGroup.Count);
            SynchronisationSetting _loadedFolders = _loadedGroup["/s/a"];
            Assert.Equal(new[] { "/d/a", "Ask", "/bk", "False", "True", "2030-Jan-02 3:4:5" },
                new[] { _loadedFolders.Destination, _loadedFolders.Ask, _loadedFolders.BackupPath, _loadedFolders.IsFile, _loadedFolders.MatchBinary, _loadedFolders.Date });
            Assert.Equal("True", _loadedGroup["/s/f.txt"].IsFile);
        }

        [Fact]
        public void RemovedSettingsAndGroupsAndEmptyGroupsAreNotLoadedBack()
        {
            SynchronisationSetting _kept = Setting("/s/kept", "/d/kept");
            SynchronisationSetting _removed = Setting("/s/removed", "/d/removed");
            Synchronisation _group = AddGroup("kept", _removed, _kept);
            Statics.Synchronisations.Remove(AddGroup("removed", Setting("/s/x", "/d/x")));
            // Removing a group's last setting leaves an empty group, which must not load back.
            AddGroup("emptied", Setting("/s/y", "/d/y")).RemoveAt(0);

            _group.Remove(_removed);

            Synchronisations _loaded = new Synchronisations();
            Assert.Equal(new[] { "kept" }, _loaded.Select(s => s.Name).ToArray());
            Assert.Equal(new[] { "/s/kept" }, _loaded["kept"].Select(s => s.Source).ToArray());
        }

        [Fact]
        public void ListChangesThroughRepopulateInsertAndClearReachTheConfigFile()
        {
            AddGroup("first", Setting("/s/1", "/d/1"));
            Statics.Synchronisations.Repopulate();
            Assert.Single(Statics.Synchronisations);

            Synchronisation _inserted = new Synchronisation { Name = "inserted", Interval = "", LastRun = "", Date = "" };
            Statics.Synchronisations.Insert(0, _inserted);
            // Settings added after Insert must reach the file just like those of an added group.
            _inserted.Add(Setting("/s/2", "/d/2"));
            // The group is expected to load back after first, even though it was inserted at index
            // 0.
            Assert.Equal(new[] { "first", "inserted" }, new Synchronisations().Select(s => s.Name).ToArray());

            Statics.Synchronisations.Clear();
            Assert.Empty(new Synchronisations());
            // Clear also empties the list, so removing a group it held reports false.
            Assert.False(Statics.Synchronisations.Remove(_inserted));
        }
    }
}
