using System;

namespace QuickSync.Classes {
    /// <summary>
    /// State of the drop sequence on the main window: source, destination, then backup folder.
    /// </summary>
    public class DropSettings {
        public DropSettings() {
            BackupFolder = string.Empty;
        }
        public bool SourceDropped { get; set; }
        public bool DestinationDropped { get; set; }
        public bool BackupDropped { get; set; }
        public string[] SourceData { get; set; }
        public string[] DestinationData { get; set; }
        public string BackupFolder { get; set; }
    }
}
