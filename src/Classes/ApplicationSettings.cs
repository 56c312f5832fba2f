using System;

namespace QuickSync.Classes {
    /// <summary>
    /// Run flags shared by the UI thread and the worker threads.
    /// </summary>
    public class ApplicationSettings {
        public bool IsBusy { get; set; }
        public bool FinishOperation { get; set; }
        public bool ShouldExit { get; set; }
    }
}
