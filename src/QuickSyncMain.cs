/*
 * Main window of a two-way file and folder synchroniser. Drag-and-drop builds new synchronisation
 * pairs, and buttons, the tray menu and a one-second timer start runs of saved pairs on background
 * threads. A run passes through HandleDrop or HandleDropSetting, which list every relative path
 * found on either side, estimate the bytes to be moved, create missing folders and then let
 * SynchroniseDirectoriesNow or SynchroniseFileNow pick a winner per file and call CopyFile. Worker
 * threads change controls only through Control.Invoke with the delegate types declared here. The
 * shared flags in ApplicationSettings (IsBusy, FinishOperation, ShouldExit) coordinate starting,
 * cancelling and exiting, while the fields total and dateTimeRecoredForBackup hold the progress
 * count and the backup folder stamp of the run in progress.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace QuickSync
{
    public partial class QuickSyncMain : Form
    {
        #region Vars

        /// <summary>
        /// Timestamp of the current run in "yyyy-MM-dd HH-mm-ss" form, with colons swapped for
        /// hyphens because Windows file names cannot contain colons. Every backup made during one
        /// run is written under a folder with this name, so it is set once at the start of each
        /// run, before any copy starts.
        /// </summary>
        private string dateTimeRecoredForBackup;
        /// <summary>
        /// Running count of bytes handled in the current run, passed by ref into the copy methods.
        /// Divided by 1024 it is the progress bar value, so it is reset to zero at the start of
        /// each run to match the range that was set from the size estimate.
        /// </summary>
        private long total;
        /// <summary>
        /// Set by Check right after it launches a scheduled synchronisation. The next scan in Check
        /// clears it at the first synchronisation in the list and stops there.
        /// </summary>
        public Synchronisation stopAtSynchronisation;
        /// <summary>
        /// Same marker for a single SynchronisationSetting launched by Check, tested in the same
        /// way inside the loop over a synchronisation's settings.
        /// </summary>
        public SynchronisationSetting stopAtSynchronisationSetting;

        /// <summary>
        /// Signature used with Invoke so that worker threads can call EnableForm on the UI thread.
        /// </summary>
        public delegate void EnableFormDelegate(bool _enabled);

        /// <summary>
        /// Scope of a manual run chosen in SynchroniseNow: Root runs every saved synchronisation,
        /// Synchronisation runs one, and SynchronisationSetting runs a single setting within one.
        /// </summary>
        private enum SynchronisationType
        {
            Root,
            Synchronisation,
            SynchronisationSetting
        }

        /// <summary>
        /// Used with Invoke to call SetButtonTextSynchroniseNow from worker threads. The text it
        /// sets is also the idle or running state that SynchroniseNow reads.
        /// </summary>
        public delegate void SetButtonTextSynchroniseNowDelegate(string _text);

        #endregion Vars

        #region Constructor

        public QuickSyncMain(string[] args)
        {
            // The config file is written before anything else, so the section declaration it
            // contains is in place before the Synchronisations collection is created at the end of
            // this constructor.
            CheckConfigFile();

            InitializeComponent();

            ApplicationArguments(args);

            // Windows Forms timer ticks are raised through the message loop on the UI thread. So
            // although the timer starts here, its first tick cannot run before SetDefaults below
            // has created ApplicationSettings, which the tick handler reads.
            StartSynchronisationTimer();

            SetDefaults();

            // Collection of saved synchronisations shared through Statics. HandleFileSync adds to
            // it, and the timer, Check and the Synchronise Now path all read it.
            Statics.Synchronisations = new Synchronisations();
        }

        /// <summary>
        /// Creates fresh drop state and shared run flags. ApplicationSettings must exist before any
        /// handler that tests IsBusy, FinishOperation or ShouldExit runs.
        /// </summary>
        private void SetDefaults()
        {
            ApplicationIsHidingMessageWasShown = false;
            DropSettings = new Classes.DropSettings();
            ApplicationSettings = new Classes.ApplicationSettings();
        }

        private void CheckConfigFile()
        {
            // A minimal config file is written only when none exists beside the executable, so an
            // existing file is left untouched.
            if (!File.Exists(Application.ExecutablePath + ".config"))
            {
                // The section entry maps the name "Synchronisations" to the
                // QuickSync.Synchronisations type in the QuickSync assembly. This is how
                // System.Configuration resolves the handler for that section.
                string _contents =
                    @"<?xml version=""1.0"" encoding=""utf-8""?>
<configuration>
    <configSections>
    <section name=""Synchronisations"" type=""QuickSync.Synchronisations, QuickSync"" />
    </configSections>
</configuration>";
                File.WriteAllText(Application.ExecutablePath + ".config", _contents);
            }
        }

        private void StartSynchronisationTimer()
        {
            tmrQuickSync.Start();
        }

        #endregion Constructor

        #region Public Methods

        private void ApplicationArguments(string[] _args)
        {
        }

        /// <summary>
        /// This Method will enable/disable dropping on the form
        /// </summary>
        public void EnableForm(bool _enabled)
        {
            // Both the form and the drop picture are switched, so no new drop sequence can begin
            // while a run is using the controls. Runs turn this off in ComparingFiles and back on
            // when they finish.
            this.AllowDrop = _enabled;
            this.pbDropHere.Enabled = _enabled;
        }

        #endregion Public Methods

        #region Properties

        /// <summary>
        /// True once the hide-to-tray balloon has been shown, so later minimises hide the window
        /// without repeating the message.
        /// </summary>
        private bool ApplicationIsHidingMessageWasShown { get; set; }

        /// <summary>
        /// Records which of the three drops (source, destination, backup) have happened.
        /// QuickSyncMain_DragDrop reads its flags to decide what the next drop means.
        /// </summary>
        private Classes.DropSettings DropSettings { get; set; }

        /// <summary>
        /// Shared run flags that are read and written from both the UI thread and worker threads:
        /// IsBusy, FinishOperation (a cancel request) and ShouldExit.
        /// </summary>
        public Classes.ApplicationSettings ApplicationSettings { get; set; }

        #endregion Properties

        #region Private Helpers

        /// <summary>
        /// Shows a tray balloon. The timeout is in milliseconds, as NotifyIcon.ShowBalloonTip
        /// expects.
        /// </summary>
        private void ShowNotificationMessage(string _title, string _text, int _balloonTimeout)
        {
            this.niQuickSync.BalloonTipTitle = _title;
            this.niQuickSync.BalloonTipText = _text;
            this.niQuickSync.BalloonTipIcon = ToolTipIcon.Info;
            this.niQuickSync.ShowBalloonTip(_balloonTimeout);
        }

        #region Form Events

        private void QuickSyncMain_LocationChanged(object sender, EventArgs e)
        {
            // Minimising hides the window completely, so only the tray icon remains.
            // Double-clicking the icon restores it.
            if (this.WindowState == FormWindowState.Minimized)
            {
                this.Visible = false;
                if (!ApplicationIsHidingMessageWasShown)
                {
                    string _title = "Hiding Application";
                    string _text = "Application will be hidden in notification area. Click this icon to show application.";
                    ShowNotificationMessage(_title, _text, 2000);
                    ApplicationIsHidingMessageWasShown = true;
                }
            }
        }

        /// <summary>
        /// Only file-drop data gets the copy cursor. Anything else shows the no-drop cursor, and
        /// DragDrop then receives nothing to act on.
        /// </summary>
        private void QuickSyncMain_DragEnter(object sender, DragEventArgs e)
        {
            //allow copying
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
                e.Effect = DragDropEffects.Copy;
            else
                e.Effect = DragDropEffects.None;
        }

        private void QuickSyncMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A close during a run asks first. When idle, the application ends straight away
            // through Exit, unless this close already comes from Application.Exit.
            if (ApplicationSettings.IsBusy)
            {
                DialogResult _result = MessageBox.Show("The application is currently in a syncronisation, do you wish to close the application?", "Application Busy", MessageBoxButtons.YesNo);
                if (_result == DialogResult.Yes)
                {
                    // Answering Yes cancels this close and calls Exit, which only raises
                    // ShouldExit and FinishOperation. The worker thread sees them, stops, and
                    // has this form's thread call Application.Exit once it has unwound.
                    SetApplicationToFinishOnClosing(e);
                }
                else
                {
                    // Answering No keeps the window, and the run goes on.
                    e.Cancel = true;
                }
            }
            else if (e.CloseReason != CloseReason.ApplicationExitCall)
            {
                Exit();
            }
        }

        /// <summary>
        /// Three-step drop sequence driven by the DropSettings flags. The first drop is the source
        /// list, the second is the destination list followed by the backup question, and the third,
        /// made only when a backup was requested, is the backup folder.
        /// </summary>
        private void QuickSyncMain_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                if (!DropSettings.SourceDropped)
                {
                    SetSourceDropped(e);
                }
                else
                    if (!DropSettings.DestinationDropped)
                    {
                        SetDestinationDropped(e);

                        // AskShouldDropBackup either calls HandleFileSync at once or changes the
                        // prompt and waits for a third drop.
                        AskShouldDropBackup();
                    }
                    else
                        if (SetBackupDropped(e))
                        {
                            // SetBackupDropped returns false for a rejected drop and leaves the
                            // flags as they are, so the user can drop another folder.
                            HandleFileSync();
                        }
            }
        }

        private void tsmiAbout_Click(object sender, EventArgs e)
        {
            ShowAbout();
        }

        private void tsmiSyncroniseNow_Click(object sender, EventArgs e)
        {
            // Both the tray item and the button go through SynchroniseNow, which starts a full run
            // when idle and requests a cancel when a run is already going.
            SynchroniseNow(SynchronisationType.Root);
        }

        private void tsmiExit_Click(object sender, EventArgs e)
        {
            Exit();
        }

        private void btnAbout_Click(object sender, EventArgs e)
        {
            ShowAbout();
        }

        private void btnSynchronisations_Click(object sender, EventArgs e)
        {
            // The open window is kept in SynchronisationsWindowsOpen so that
            // SetButtonTextSynchroniseNow can keep its button text in step. ClearWindow drops the
            // reference.
            SynchronisationsWindowsOpen = new QuickSyncSyncronisations(this, null);
            SynchronisationsWindowsOpen.Show(this);
        }

        private void btnSynchroniseNow_Click(object sender, EventArgs e)
        {
            SynchroniseNow(SynchronisationType.Root);
        }

        private void tmrQuickSync_Tick(object sender, EventArgs e)
        {
            // Fires every 1000 ms, as set in the designer. Scheduled checks are skipped while a
            // run is in progress or an exit is pending. Any run that Check launches sets IsBusy,
            // so later ticks skip until that run ends.
            if (!ApplicationSettings.IsBusy && !ApplicationSettings.ShouldExit)
            {
                // Each tick that passes the test starts a new thread running Check, off the UI
                // thread.
                Thread _thread = new Thread(Check);
                // The collection is wrapped in an object array because ParameterizedThreadStart
                // takes a single object. Check unwraps element 0.
                _thread.Start(new object[] { Statics.Synchronisations });
            }
        }

        private void niQuickSync_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Restores from the tray by making the window visible first and then setting the
            // Normal state, which reverses what LocationChanged did on minimise.
            Visible = true;
            WindowState = FormWindowState.Normal;
        }

        private void SetApplicationToFinishOnClosing(FormClosingEventArgs e)
        {
            // Setting e.Cancel keeps the window open, so the worker can finish and have the form's
            // thread call Application.Exit later.
            e.Cancel = true;
            Exit();
        }

        #endregion Form Events

        #region Syncronisation Environment

        /// <summary>
        /// Accepts the third drop only if it is a single folder. Returns true once the backup
        /// folder is stored, so the caller can build the synchronisation, and false after showing
        /// why the drop was refused.
        /// </summary>
        private bool SetBackupDropped(DragEventArgs e)
        {
            //check if more than one folder was dropped
            if (Statics.IsDroppedDataLengthGreaterThatOne(e))
            {
                MessageBox.Show("You can only select one backup folder");
                return false;
            }

            //Check if dropped data is a file
            if (Statics.IsFile((((string[])e.Data.GetData(DataFormats.FileDrop))[0])))
            {
                MessageBox.Show("The backup data that you have specified is a file, please select a folder");
                return false;
            }

            //set backup folder
            DropSettings.BackupFolder = ((string[])e.Data.GetData(DataFormats.FileDrop))[0];
            DropSettings.BackupDropped = true;

            return true;
        }

        private void AskShouldDropBackup()
        {
            // DropBackupPath is a three-way preference. Ask shows a Yes/No prompt, No builds the
            // synchronisation straight away without a backup drop, and any other value waits for a
            // backup folder drop.
            if (Statics.Synchronisations.DropBackupPath == Statics.Answer.Ask)
            {
                DialogResult _result = MessageBox.Show("Would you like to select a backup path for the files that will be synchronised?", "Backup Path", MessageBoxButtons.YesNo);
                if (_result == DialogResult.Yes)
                {
                    // Changing the prompt is the only state change here. The next drop goes to
                    // SetBackupDropped because SourceDropped and DestinationDropped are now both
                    // true.
                    lblDropHere.Text = "Drop Backup Folder...";
                }
                else
                {
                    // Without a backup, the synchronisation is built straight after the
                    // destination drop.
                    HandleFileSync();
                }
            }
            else
            {
                if (Statics.Synchronisations.DropBackupPath == Statics.Answer.No)
                {
                    HandleFileSync();
                }
                else
                {
                    lblDropHere.Text = "Drop Backup Folder...";
                }
            }
        }

        private void SetDestinationDropped(DragEventArgs e)
        {
            // The whole dropped list is kept as is. Files and folders are separated later in
            // HandleFileSync.
            DropSettings.DestinationData = (string[])e.Data.GetData(DataFormats.FileDrop);
            DropSettings.DestinationDropped = true;
        }

        private void SetSourceDropped(DragEventArgs e)
        {
            // The source list is kept as dropped, and the prompt now asks for the destination, so
            // the next drop goes to SetDestinationDropped.
            DropSettings.SourceData = (string[])e.Data.GetData(DataFormats.FileDrop);
            DropSettings.SourceDropped = true;
            lblDropHere.Text = "Drop Destination Files or Folders...";
        }

        #endregion Syncronisation Environment

        #region Progress Bar Update Delegates

        /// <summary>
        /// Delegate types for the progress and status updates below. Worker threads must reach
        /// progressBar1 and the labels through Invoke with these, because Windows Forms controls
        /// may only be changed on the thread that created them.
        /// </summary>
        public delegate void UpdateStatusProgressbarDelegate(int _progressBarValue);
        public delegate void UpdateStatusProgressbarMinMaxDelegate(int _min, int _max);
        public delegate void UpdateStatusProgressbarStyleDelegate(ProgressBarStyle _style);
        public delegate void UpdateStatusLabelDelegate(string _label, string _progress);

        public void UpdateProgressBarMinMax(int _min, int _max)
        {
            // The range is in kilobytes. HandleDrop sets it to 0 up to totalSize/1024, and the
            // copy methods report total/1024 against it.
            progressBar1.Minimum = _min;
            progressBar1.Maximum = _max;
        }

        public void UpdateProgressBar(int _progressBarValue)
        {
            // Clamps to Maximum because the running byte count can pass the estimate, for example
            // when a file grows between the size pass and the copy. ProgressBar.Value throws
            // ArgumentOutOfRangeException above Maximum. Example: Maximum 4882 and a total of
            // 5,100,000 bytes gives 4980, which is shown as 4882.
            if (_progressBarValue > progressBar1.Maximum)
            {
                progressBar1.Value = progressBar1.Maximum;
            }
            else
            {
                progressBar1.Value = _progressBarValue;
            }
        }

        public void UpdateProgressBarStyle(ProgressBarStyle _style)
        {
            // Marquee is used while comparing and sizing, when no range is known yet. Blocks is
            // used while copying against the kilobyte range.
            progressBar1.Style = _style;
        }

        public void UpdateStatusLabel(string _status, string _progress)
        {
            // A null status leaves the upper label unchanged. This is how per-file updates from
            // CopyFile and the sync methods change only the lower progress line.
            this.lblStatus.Text = _status ?? lblStatus.Text;
            this.lblProgress.Text = _progress;
        }

        #endregion Progress Bar Update Delegates

        #endregion Private Helpers

        #region Syncronisation

        #region Setting

        private void HandleFileSync()
        {
            //seperate all the dropped directories from files and put them in a seperate array
            string[] _sourceFolders = null;
            string[] _sourceFiles = null;
            // SeparateFoldersAndFiles splits each dropped list into folders and files through its
            // ref outputs. Folders and files are then paired separately by the two Map methods,
            // giving source-to-destination pairs for each kind.
            Statics.SeparateFoldersAndFiles(ref _sourceFolders, ref _sourceFiles, DropSettings.SourceData);
            string[] _destinationFolders = null;
            string[] _destinationFiles = null;
            Statics.SeparateFoldersAndFiles(ref _destinationFolders, ref _destinationFiles, DropSettings.DestinationData);
            //map them out so that the corrosponding items are placed next to each other
            List<KeyValuePair<string, string>> _mapDirs = Statics.MapSyncronisationsDirectories(_sourceFolders, _destinationFolders);
            List<KeyValuePair<string, string>> _mapFiles = Statics.MapSyncronisationsFiles(_sourceFiles, _destinationFiles);

            //create a new Synchronization to add these files / folders to
            Synchronisation _synchronisation = new Synchronisation();
            // The name is the creation time in the current culture's default format. Empty
            // Interval, Date and LastRun mean Check never schedules this synchronisation until
            // they are edited.
            _synchronisation.Name = DateTime.Now.ToString();
            _synchronisation.Interval = "";
            _synchronisation.LastRun = "";
            _synchronisation.Date = "";
            // The synchronisation is added to the shared collection before it has any settings.
            // The settings are added to the same object afterwards.
            Statics.Synchronisations.Add(_synchronisation);

            //create the actual syncronisation settings for the syncronisation
            foreach (KeyValuePair<string, string> _map in _mapDirs)
            {
                SynchronisationSetting _synchronisationSetting = new SynchronisationSetting();
                _synchronisationSetting.Source = _map.Key;
                _synchronisationSetting.Destination = _map.Value;
                // Values are stored as strings. Ask is the enum name, later restored with
                // Enum.Parse, and the booleans are "True" or "False" from bool.ToString, read back
                // with Convert.ToBoolean.
                _synchronisationSetting.Ask = Statics.Answer.Ask.ToString();
                // Only folder pairs get the dropped backup folder. File pairs below get an empty
                // BackupPath, which the sync methods treat as no backup, because they test it with
                // string.IsNullOrEmpty.
                _synchronisationSetting.BackupPath = DropSettings.BackupFolder;
                _synchronisationSetting.Interval = "";
                _synchronisationSetting.MatchBinary = false.ToString();
                _synchronisationSetting.IsFile = false.ToString();
                _synchronisationSetting.Date = "";
                _synchronisationSetting.LastRun = "";
                _synchronisation.Add(_synchronisationSetting);
            }
            foreach (KeyValuePair<string, string> _map in _mapFiles)
            {
                SynchronisationSetting _synchronisationSetting = new SynchronisationSetting();
                _synchronisationSetting.Source = _map.Key;
                _synchronisationSetting.Destination = _map.Value;
                _synchronisationSetting.Ask = Statics.Answer.Ask.ToString();
                _synchronisationSetting.BackupPath = "";
                _synchronisationSetting.Interval = "";
                _synchronisationSetting.MatchBinary = false.ToString();
                // IsFile "True" sends the pair down the single-file route in Syncronise,
                // SynchroniseFolderStructure and CalculatingSize.
                _synchronisationSetting.IsFile = true.ToString();
                _synchronisationSetting.LastRun = "";
                _synchronisationSetting.Date = "";
                _synchronisation.Add(_synchronisationSetting);
            }

            //check if the synchronisation should start now
            if (Statics.Synchronisations.SynchroniseOnDrop == Statics.Answer.Yes)
            {
                // RunSynchroniseSynchronise starts the worker thread and returns at once. So the
                // reset below and the window opening happen while the run is going.
                RunSynchroniseSynchronise(_synchronisation);
            }
            else
            {
                if (Statics.Synchronisations.SynchroniseOnDrop == Statics.Answer.Ask)
                {
                    DialogResult _result = MessageBox.Show("Would you like to synchronise this data now?", "Sync Current?", MessageBoxButtons.YesNo);
                    if (_result == DialogResult.Yes)
                    {
                        RunSynchroniseSynchronise(_synchronisation);
                    }
                }
            }

            // Clearing these flags, the backup folder and the prompt makes the next drop a source
            // drop again, with no backup until one is dropped.
            DropSettings.SourceDropped = false;
            DropSettings.DestinationDropped = false;
            DropSettings.BackupDropped = false;
            DropSettings.BackupFolder = string.Empty;
            lblDropHere.Text = "Drop Source Files or Folders...";

            //open the syncronisations window showing the new synchronisation
            SynchronisationsWindowsOpen = new QuickSyncSyncronisations(this, _synchronisation);
            SynchronisationsWindowsOpen.Show(this);
        }

        /// <summary>
        /// Run pipeline for one setting, mirroring HandleDrop. It runs on the worker thread started
        /// by RunSynchroniseSetting, so every UI change goes through Invoke. FinishOperation is
        /// checked between phases, so a cancel takes effect at the next phase boundary.
        /// </summary>
        public void HandleDropSetting(SynchronisationSetting _synchronisationSetting)
        {
            if (!ApplicationSettings.FinishOperation)
            {
                // ComparingFiles disables dropping and switches the bar to marquee before the
                // directory walk, which can take a long time.
                ComparingFiles();

                //get all directories and files within each folder we are synchronizing

                string[] _filesToSync = null;
                List<KeyValuePair<SynchronisationSetting, string[]>> synchronisationSettingAndDirectories = new List<KeyValuePair<SynchronisationSetting, string[]>>();
                List<KeyValuePair<SynchronisationSetting, string[]>> synchronisationSettingAndFiles = new List<KeyValuePair<SynchronisationSetting, string[]>>();
                // Fills the two parallel lists and the flat key array that all later phases read.
                CamparingFilesSetting(ref _filesToSync, _synchronisationSetting, synchronisationSettingAndDirectories, synchronisationSettingAndFiles);

                // On a cancel or exit request, SetFinish clears IsBusy and returns true. The
                // worker's own ending code (status text, button reset) still runs after this
                // return.
                if (SetFinish())
                {
                    return;
                }

                //calculating total size
                UpdateStatusLabelDelegate _updateStatusLabelDelegate;
                _updateStatusLabelDelegate = new UpdateStatusLabelDelegate(UpdateStatusLabel);
                this.Invoke(_updateStatusLabelDelegate, new object[] { "Calculating total size...", string.Empty });
                // The estimate counts every byte that will be read and written, including backup
                // copies, so the bar reaches its end when all copies are done.
                long _totalSize = CalculatingSize(_filesToSync, synchronisationSettingAndDirectories, synchronisationSettingAndFiles);
                UpdateStatusProgressbarMinMaxDelegate _updateStatusProgressbarMinMaxDelegate;
                _updateStatusProgressbarMinMaxDelegate = new UpdateStatusProgressbarMinMaxDelegate(UpdateProgressBarMinMax);
                // Example: an estimate of 5,000,000 bytes gives a range of 0 to 4882, since
                // 5,000,000/1024 truncates. Dividing by 1024 keeps totals up to about 2 TB inside
                // int range.
                this.Invoke(_updateStatusProgressbarMinMaxDelegate, new object[] { 0, (int)(_totalSize / 1024) });

                if (SetFinish())
                {
                    return;
                }

                // check all folders and create them in the source and destination if they do not exist, do the same for backup
                _updateStatusLabelDelegate = new UpdateStatusLabelDelegate(UpdateStatusLabel);
                this.Invoke(_updateStatusLabelDelegate, new object[] { "Syncronizing folder stucture...", string.Empty });
                // Folders are created on both sides before any file is copied, because copies open
                // destination paths directly and need their parent folders to exist.
                SynchroniseFolderStructure(synchronisationSettingAndDirectories, synchronisationSettingAndFiles);

                //Syncronising files
                UpdateStatusProgressbarStyleDelegate _updateStatusProgressbarStyleDelegate;
                _updateStatusProgressbarStyleDelegate = new UpdateStatusProgressbarStyleDelegate(UpdateProgressBarStyle);
                // The bar switches from marquee to blocks now that the range is set and progress
                // can be measured.
                this.Invoke(_updateStatusProgressbarStyleDelegate, new object[] { ProgressBarStyle.Blocks });

                if (SetFinish())
                {
                    return;
                }

                _updateStatusLabelDelegate = new UpdateStatusLabelDelegate(UpdateStatusLabel);
                this.Invoke(_updateStatusLabelDelegate, new object[] { "Syncronising Files...", String.Empty });
                // Copying runs last. It still checks FinishOperation before each file and inside
                // each copy loop.
                SynchroniseFoldersAndFileNowSetting(_synchronisationSetting, synchronisationSettingAndFiles);
            }
        }

        /// <summary>
        /// Walks each (setting, relative paths) pair and hands it to Syncronise, converting the
        /// string-stored MatchBinary, IsFile and Ask values back to their types. The status label
        /// shows the name of the setting's source.
        /// </summary>
        private void SynchroniseFoldersAndFileNowSetting(SynchronisationSetting _synchronisationSetting, List<KeyValuePair<SynchronisationSetting, string[]>> synchronisationSettingAndFiles)
        {
            for (int i = 0; i < synchronisationSettingAndFiles.Count; i++)
            {
                //check this calculated size with the actual files in the directories when syncronizing
                UpdateStatusLabelDelegate _updateStatusLabelDelegate;
                _updateStatusLabelDelegate = new UpdateStatusLabelDelegate(UpdateStatusLabel);
                this.Invoke(_updateStatusLabelDelegate, new object[] { new FileInfo(_synchronisationSetting.Source).Name, string.Empty });
                Syncronise(synchronisationSettingAndFiles[i].Key.Source, synchronisationSettingAndFiles[i].Key.Destination, synchronisationSettingAndFiles[i].Value, true, Convert.ToBoolean(synchronisationSettingAndFiles[i].Key.MatchBinary), Statics.FilterOutBackSlashEnd(synchronisationSettingAndFiles[i].Key.BackupPath), Convert.ToBoolean(synchronisationSettingAndFiles[i].Key.IsFile), (Statics.Answer)Enum.Parse(typeof(Statics.Answer), synchronisationSettingAndFiles[i].Key.Ask));
            }
        }

        /// <summary>
        /// Builds the work list for one setting. A folder setting records the recursive union of
        /// relative directories and files on both sides, and a file setting records one entry.
        /// _filesToSync receives the Source+Destination+relative key for each file, which
        /// CalculatingSize matches against. Example: Source "C:\A", Destination "D:\B" and "\x.txt"
        /// give "C:\AD:\B\x.txt".
        /// </summary>
        private void CamparingFilesSetting(ref string[] _filesToSync,SynchronisationSetting _synchronisationSetting, List<KeyValuePair<SynchronisationSetting, string[]>> synchronisationSettingAndDirectories, List<KeyValuePair<SynchronisationSetting, string[]>> synchronisationSettingAndFiles)
        {
            ArrayList _directoriesToSync = new ArrayList();
            ArrayList _filesToSyncArrayList = new ArrayList();
            List<string> _dataToSyncList = new List<string>();

            // IsFile is stored as text, so Convert.ToBoolean turns "True" or "False" back into a
            // flag.
            if (!Convert.ToBoolean(_synchronisationSetting.IsFile))
            {
                string[] _currentDirectoriesToSync = null;
                string[] _currentFilesToSync = null;
                SelectFoldersAndFilesToSynchronise(ref _currentDirectoriesToSync, ref _currentFilesToSync, _synchronisationSetting.Source, _synchronisationSetting.Destination, _synchronisationSetting.Source, _synchronisationSetting.Destination);
                // The directory list and the file list each get one entry for this setting, at the
                // same position.
                synchronisationSettingAndDirectories.Add(new KeyValuePair<SynchronisationSetting, string[]>(_synchronisationSetting, _currentDirectoriesToSync));
                synchronisationSettingAndFiles.Add(new KeyValuePair<SynchronisationSetting, string[]>(_synchronisationSetting, _currentFilesToSync));
                // Each relative directory is kept only once in _directoriesToSync, compared by
                // exact string equality.
                foreach (string _directory in _currentDirectoriesToSync)
                {
                    bool _exists = false;
                    foreach (string _dir in _directoriesToSync)
                    {
                        if (_directory == _dir)
                        {
                            _exists = true;
                            break;
                        }
                    }
                    if (!_exists)
                    {
                        _directoriesToSync.Add(_directory);
                    }
                }

                foreach (string _file in _currentFilesToSync)
                {
                    bool _exists = false;
                    foreach (string _fil in _filesToSyncArrayList)
                    {
                        if ((_synchronisationSetting.Source + _synchronisationSetting.Destination + _file) == _fil)
                        {
                            _exists = true;
                            break;
                        }
                    }
                    if (!_exists)
                    {
                        _filesToSyncArrayList.Add(_file);
                        _dataToSyncList.Add(_synchronisationSetting.Source + _synchronisationSetting.Destination + _file);
                    }
                }
            }
            else
            {
                // For a file pair the entry is whichever path exists, source first, or null when
                // neither exists. It is used only as status text in SynchroniseFileNow.
                string _fileToSync = DataToSync(_synchronisationSetting.Source, _synchronisationSetting.Destination);
                _filesToSyncArrayList.Add(_fileToSync);
                _dataToSyncList.Add(_synchronisationSetting.Source + _synchronisationSetting.Destination);
                // The key is Source+Destination with no relative part, which matches the
                // comparison used for file pairs in CalculatingSize.
                synchronisationSettingAndFiles.Add(new KeyValuePair<SynchronisationSetting, string[]>(_synchronisationSetting, new string[1] { _fileToSync }));
            }
            _filesToSync = _dataToSyncList.ToArray();
        }
        #endregion Setting

        #region All

        /// <summary>
        /// Runs every setting of one synchronisation through the same phases as HandleDropSetting.
        /// It is called on worker threads from SyncronizeWithThread and SyncronizeAllWithThread.
        /// </summary>
        public void HandleDrop(Synchronisation _synchronisation)
        {
            if (!ApplicationSettings.FinishOperation)
            {
                ComparingFiles();

                //get all directories and files within each folder we are synchronizing

                string[] _filesToSync = null;
                List<KeyValuePair<SynchronisationSetting, string[]>> synchronisationSettingAndDirectories = new List<KeyValuePair<SynchronisationSetting, string[]>>();
                List<KeyValuePair<SynchronisationSetting, string[]>> synchronisationSettingAndFiles = new List<KeyValuePair<SynchronisationSetting, string[]>>();
                // Settings are read in collection order, so list positions follow the order in
                // which the settings were added.
                CamparingFiles(ref _filesToSync, _synchronisation, synchronisationSettingAndDirectories, synchronisationSettingAndFiles);

                if (SetFinish())
                {
                    return;
                }

                //calculating total size
                UpdateStatusLabelDelegate _updateStatusLabelDelegate;
                _updateStatusLabelDelegate = new UpdateStatusLabelDelegate(UpdateStatusLabel);
                this.Invoke(_updateStatusLabelDelegate, new object[] { "Calculating total size...", string.Empty });
                long _totalSize = CalculatingSize(_filesToSync, synchronisationSettingAndDirectories, synchronisationSettingAndFiles);
                UpdateStatusProgressbarMinMaxDelegate _updateStatusProgressbarMinMaxDelegate;
                _updateStatusProgressbarMinMaxDelegate = new UpdateStatusProgressbarMinMaxDelegate(UpdateProgressBarMinMax);
                // The range covers the whole synchronisation, so progress keeps climbing across
                // all of its settings, because total is not reset between them.
                this.Invoke(_updateStatusProgressbarMinMaxDelegate, new object[] { 0, (int)(_totalSize / 1024) });

                if (SetFinish())
                {
                    return;
                }

                // check all folders and create them in the source and destination if they do not exist, do the same for backup
                _updateStatusLabelDelegate = new UpdateStatusLabelDelegate(UpdateStatusLabel);
                this.Invoke(_updateStatusLabelDelegate, new object[] { "Syncronizing folder stucture...", string.Empty });
                // Creates every relative folder under both roots of each folder setting, and the
                // parent folders of each file pair.
                SynchroniseFolderStructure(synchronisationSettingAndDirectories, synchronisationSettingAndFiles);

                //Syncronising files
                UpdateStatusProgressbarStyleDelegate _updateStatusProgressbarStyleDelegate;
                _updateStatusProgressbarStyleDelegate = new UpdateStatusProgressbarStyleDelegate(UpdateProgressBarStyle);
                this.Invoke(_updateStatusProgressbarStyleDelegate, new object[] { ProgressBarStyle.Blocks });

                if (SetFinish())
                {
                    return;
                }

                _updateStatusLabelDelegate = new UpdateStatusLabelDelegate(UpdateStatusLabel);
                this.Invoke(_updateStatusLabelDelegate, new object[] { "Syncronising Files...", String.Empty });
                // One Syncronise call per setting, with the synchronisation's name shown as the
                // status label.
                SynchroniseFoldersAndFileNow(_synchronisation, synchronisationSettingAndFiles);
            }
        }

        /// <summary>
        /// Same as SynchroniseFoldersAndFileNowSetting, but the label shows the synchronisation's
        /// name for every setting.
        /// </summary>
        private void SynchroniseFoldersAndFileNow(Synchronisation _synchronisation, List<KeyValuePair<SynchronisationSetting, string[]>> synchronisationSettingAndFiles)
        {
            for (int i = 0; i < synchronisationSettingAndFiles.Count; i++)
            {
                //check this calculated size with the actual files in the directories when syncronizing
                UpdateStatusLabelDelegate _updateStatusLabelDelegate;
                _updateStatusLabelDelegate = new UpdateStatusLabelDelegate(UpdateStatusLabel);
                this.Invoke(_updateStatusLabelDelegate, new object[] { _synchronisation.Name, string.Empty });
                Syncronise(synchronisationSettingAndFiles[i].Key.Source, synchronisationSettingAndFiles[i].Key.Destination, synchronisationSettingAndFiles[i].Value, true, Convert.ToBoolean(synchronisationSettingAndFiles[i].Key.MatchBinary), Statics.FilterOutBackSlashEnd(synchronisationSettingAndFiles[i].Key.BackupPath), Convert.ToBoolean(synchronisationSettingAndFiles[i].Key.IsFile), (Statics.Answer)Enum.Parse(typeof(Statics.Answer), synchronisationSettingAndFiles[i].Key.Ask));
            }
        }

        /// <summary>
        /// Index i of both lists is assumed to describe the same setting. Folder settings create
        /// every relative directory under both roots, file settings create the parent folders of
        /// both paths, and both also pass the setting's BackupPath to CreateBackUpFolder.
        /// </summary>
        private void SynchroniseFolderStructure(List<KeyValuePair<SynchronisationSetting, string[]>> synchronisationSettingAndDirectories, List<KeyValuePair<SynchronisationSetting, string[]>> synchronisationSettingAndFiles)
        {
            for (int i = 0; i < synchronisationSettingAndFiles.Count; i++)
            {
                KeyValuePair<SynchronisationSetting, string[]> _synchronisationKvp = synchronisationSettingAndFiles[i];
                if (!Convert.ToBoolean(_synchronisationKvp.Key.IsFile))
                {
                    CreateFolderStructureDirectory(synchronisationSettingAndDirectories[i].Value, synchronisationSettingAndDirectories[i].Key.Source, synchronisationSettingAndDirectories[i].Key.Destination, synchronisationSettingAndDirectories[i].Key.BackupPath);
                }
                else
                {
                    CreateFolderStructureFile(synchronisationSettingAndFiles[i].Key.Source, synchronisationSettingAndFiles[i].Key.Destination, synchronisationSettingAndFiles[i].Key.BackupPath);
                }
            }
        }

        /// <summary>
        /// Returns the estimated number of bytes the run will read and write. It sums CalculateSize
        /// for folder settings and CalculateSizeFile for file settings, and the total becomes the
        /// progress range. Per-key sizes are placed by comparing each composed
        /// Source+Destination+relative key with filesToSync.
        /// </summary>
        private long CalculatingSize(string[] filesToSync, List<KeyValuePair<SynchronisationSetting, string[]>> synchronisationSettingAndDirectories, List<KeyValuePair<SynchronisationSetting, string[]>> synchronisationSettingAndFiles)
        {
            long[] _filesToSyncSizes = new long[filesToSync.Length];
            long _totalSize = 0;

            //handle files
            for (int _synchronisationsIndex = 0; _synchronisationsIndex < synchronisationSettingAndFiles.Count; _synchronisationsIndex++)
            {
                if (!Convert.ToBoolean(synchronisationSettingAndFiles[_synchronisationsIndex].Key.IsFile))
                {
                    long[] _filesToSyncSize = new long[synchronisationSettingAndFiles[_synchronisationsIndex].Value.Length];
                    // The backup flag is true whenever the setting has a non-empty BackupPath.
                    // Backed-up overwrites then also count the losing file's length, matching the
                    // extra bytes CopyFile counts while writing the backup.
                    _totalSize += CalculateSize(synchronisationSettingAndDirectories[_synchronisationsIndex].Key.Source, synchronisationSettingAndDirectories[_synchronisationsIndex].Key.Destination, synchronisationSettingAndFiles[_synchronisationsIndex].Value, true, Convert.ToBoolean(synchronisationSettingAndDirectories[_synchronisationsIndex].Key.MatchBinary), ref _filesToSyncSize, !string.IsNullOrEmpty(synchronisationSettingAndDirectories[_synchronisationsIndex].Key.BackupPath));
                    for (int _filesIndex = 0; _filesIndex < synchronisationSettingAndFiles[_synchronisationsIndex].Value.Length; _filesIndex++)
                    {
                        for (int _fileToSyncIndex = 0; _fileToSyncIndex < filesToSync.Length; _fileToSyncIndex++)
                        {
                            // A key matches when it equals Source+Destination+relative path for
                            // this setting, the same form CamparingFiles put in filesToSync.
                            if (filesToSync[_fileToSyncIndex] == synchronisationSettingAndFiles[_synchronisationsIndex].Key.Source + synchronisationSettingAndFiles[_synchronisationsIndex].Key.Destination + synchronisationSettingAndFiles[_synchronisationsIndex].Value[_filesIndex])
                            {
                                _filesToSyncSizes[_fileToSyncIndex] = _filesToSyncSize[_filesIndex];
                            }
                        }
                    }
                }
                else
                {
                    long _filesToSyncSize = 0;
                    // A file pair contributes through CalculateSizeFile, which fills
                    // _filesToSyncSize with the winning file's length.
                    _totalSize += CalculateSizeFile(synchronisationSettingAndFiles[_synchronisationsIndex].Key.Source, synchronisationSettingAndFiles[_synchronisationsIndex].Key.Destination, ref _filesToSyncSize, true, Convert.ToBoolean(synchronisationSettingAndFiles[_synchronisationsIndex].Key.MatchBinary), !string.IsNullOrEmpty(synchronisationSettingAndFiles[_synchronisationsIndex].Key.BackupPath));
                    for (int _fileToSyncIndex = 0; _fileToSyncIndex < filesToSync.Length; _fileToSyncIndex++)
                    {
                        // File pairs are keyed by Source+Destination alone. The first match is
                        // taken and the search stops.
                        if (filesToSync[_fileToSyncIndex] == synchronisationSettingAndFiles[_synchronisationsIndex].Key.Source + synchronisationSettingAndFiles[_synchronisationsIndex].Key.Destination)
                        {
                            _filesToSyncSizes[_fileToSyncIndex] = _filesToSyncSize;
                            break;
                        }
                    }
                }
            }
            return _totalSize;
        }


        /// <summary>
        /// Returns true and clears IsBusy when a cancel or exit has been requested, so callers can
        /// return straight away.
        /// </summary>
        private bool SetFinish()
        {
            if (ApplicationSettings.FinishOperation || ApplicationSettings.ShouldExit)
            {
                ApplicationSettings.IsBusy = false;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same as CamparingFilesSetting, applied to every setting of the synchronisation and
        /// appending to the shared lists in setting order. This is why folder settings must come
        /// before file settings for the list positions to match.
        /// </summary>
        private void CamparingFiles(ref string[] _filesToSync,Synchronisation _synchronisation, List<KeyValuePair<SynchronisationSetting, string[]>> synchronisationSettingAndDirectories, List<KeyValuePair<SynchronisationSetting, string[]>> synchronisationSettingAndFiles)
        {
            ArrayList _directoriesToSync = new ArrayList();
            ArrayList _filesToSyncArrayList = new ArrayList();
            List<string> _dataToSyncList = new List<string>();

            foreach (SynchronisationSetting _setting in _synchronisation)
            {
                if (!Convert.ToBoolean(_setting.IsFile))
                {
                    string[] _currentDirectoriesToSync = null;
                    string[] _currentFilesToSync = null;
                    SelectFoldersAndFilesToSynchronise(ref _currentDirectoriesToSync, ref _currentFilesToSync, _setting.Source, _setting.Destination, _setting.Source, _setting.Destination);
                    synchronisationSettingAndDirectories.Add(new KeyValuePair<SynchronisationSetting, string[]>(_setting, _currentDirectoriesToSync));
                    synchronisationSettingAndFiles.Add(new KeyValuePair<SynchronisationSetting, string[]>(_setting, _currentFilesToSync));
                    foreach (string _directory in _currentDirectoriesToSync)
                    {
                        bool _exists = false;
                        foreach (string _dir in _directoriesToSync)
                        {
                            if (_directory == _dir)
                            {
                                _exists = true;
                                break;
                            }
                        }
                        if (!_exists)
                        {
                            _directoriesToSync.Add(_directory);
                        }
                    }

                    foreach (string _file in _currentFilesToSync)
                    {
                        bool _exists = false;
                        foreach (string _fil in _filesToSyncArrayList)
                        {
                            if ((_setting.Source + _setting.Destination + _file) == _fil)
                            {
                                _exists = true;
                                break;
                            }
                        }
                        if (!_exists)
                        {
                            _filesToSyncArrayList.Add(_file);
                            _dataToSyncList.Add(_setting.Source + _setting.Destination + _file);
                        }
                    }
                }
                else
                {
                    string _fileToSync = DataToSync(_setting.Source, _setting.Destination);
                    _filesToSyncArrayList.Add(_fileToSync);
                    _dataToSyncList.Add(_setting.Source + _setting.Destination);
                    synchronisationSettingAndFiles.Add(new KeyValuePair<SynchronisationSetting, string[]>(_setting, new string[1] { _fileToSync }));
                }
            }
            _filesToSync = _dataToSyncList.ToArray();

        }

        /// <summary>
        /// Compare dropped file arrays...
        /// </summary>
        private void ComparingFiles()
        {
            // Runs on a worker thread, so each of the three UI changes is sent with Invoke. Invoke
            // blocks until the UI thread has applied the change, so the form is disabled before
            // the directory walk begins.
            EnableFormDelegate _enableFormDelegate;
            _enableFormDelegate = new EnableFormDelegate(EnableForm);
            this.Invoke(_enableFormDelegate, new object[] { false });
            UpdateStatusProgressbarStyleDelegate _updateStatusProgressbarStyle;
            _updateStatusProgressbarStyle = new UpdateStatusProgressbarStyleDelegate(UpdateProgressBarStyle);
            this.Invoke(_updateStatusProgressbarStyle, new object[] { ProgressBarStyle.Marquee });
            UpdateStatusLabelDelegate _updateStatusLabelDelegate;
            _updateStatusLabelDelegate = new UpdateStatusLabelDelegate(UpdateStatusLabel);
            this.Invoke(_updateStatusLabelDelegate, new object[] { "Comparing files...", string.Empty });
        }

        private void SyncronizeAllWithThread(object _object)
        {
            // Worker for a full run. Each synchronisation gets its own timestamp, byte count and
            // progress range, and the form is re-enabled and the bar emptied after each one.
            Synchronisations _synchronisations = (Synchronisations)((object[])_object)[0];

            foreach (Synchronisation _synchronisation in _synchronisations)
            {
                //record the date and time that this backup started at
                dateTimeRecoredForBackup = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss").Replace(":", "-");

                total = 0;
                // HandleDrop returns early on cancel. The loop still continues, and each later
                // HandleDrop returns at once because FinishOperation stays set until the end of
                // this method.
                HandleDrop(_synchronisation);
                UpdateStatusProgressbarStyleDelegate _updateStatusProgressbarStyleDelegate;
                _updateStatusProgressbarStyleDelegate = new UpdateStatusProgressbarStyleDelegate(UpdateProgressBarStyle);
                this.Invoke(_updateStatusProgressbarStyleDelegate, new object[] { ProgressBarStyle.Blocks });
                UpdateStatusProgressbarDelegate _updateStatusProgressbarDelegate;
                _updateStatusProgressbarDelegate = new UpdateStatusProgressbarDelegate(UpdateProgressBar);
                this.Invoke(_updateStatusProgressbarDelegate, new object[] { 0 });
                UpdateStatusLabelDelegate _updateStatusLabelDelegate;
                _updateStatusLabelDelegate = new UpdateStatusLabelDelegate(UpdateStatusLabel);
                // FinishOperation is read here, before it is cleared at the end, so a cancelled
                // run reports "Canceled".
                this.Invoke(_updateStatusLabelDelegate, new object[] { "Syncronization " + (ApplicationSettings.FinishOperation ? "Canceled" : "Complete") + "...", String.Empty });
                EnableFormDelegate _enableFormDelegate;
                _enableFormDelegate = new EnableFormDelegate(EnableForm);
                this.Invoke(_enableFormDelegate, new object[] { true });
            }

            // Cleared only after every synchronisation has been handled, so timer ticks do not
            // start a scheduled run in the meantime.
            ApplicationSettings.IsBusy = false;

            // When an exit was requested during the run, the worker has the form's thread end the
            // application now that copying has stopped. Otherwise it restores the idle button
            // text, which SynchroniseNow reads, and clears the cancel flag so the next run is not
            // stopped at its first check.
            if (ApplicationSettings.ShouldExit)
            {
                this.Invoke(new MethodInvoker(Application.Exit));
            }
            else
            {
                SetButtonTextSynchroniseNowDelegate _setButtonTextSynchroniseNowDelegate;
                _setButtonTextSynchroniseNowDelegate = new SetButtonTextSynchroniseNowDelegate(SetButtonTextSynchroniseNow);
                this.Invoke(_setButtonTextSynchroniseNowDelegate, new object[] { "Synchronise Now" });
                ApplicationSettings.FinishOperation = false;
            }
        }

        private void SyncronizeWithThreadSetting(object _object)
        {
            // Worker for a single setting, started by RunSynchroniseSetting. It sets IsBusy itself
            // on entry as well as in the launcher.
            ApplicationSettings.IsBusy = true;

            total = 0;

            //record the date and time that this backup started at
            dateTimeRecoredForBackup = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss").Replace(":", "-");

            SynchronisationSetting _setting = (SynchronisationSetting)((object[])_object)[0];
            HandleDropSetting(_setting);
            UpdateStatusProgressbarStyleDelegate _updateStatusProgressbarStyleDelegate;
            _updateStatusProgressbarStyleDelegate = new UpdateStatusProgressbarStyleDelegate(UpdateProgressBarStyle);
            this.Invoke(_updateStatusProgressbarStyleDelegate, new object[] { ProgressBarStyle.Blocks });
            UpdateStatusProgressbarDelegate _updateStatusProgressbarDelegate;
            _updateStatusProgressbarDelegate = new UpdateStatusProgressbarDelegate(UpdateProgressBar);
            this.Invoke(_updateStatusProgressbarDelegate, new object[] { 0 });
            UpdateStatusLabelDelegate _updateStatusLabelDelegate;
            _updateStatusLabelDelegate = new UpdateStatusLabelDelegate(UpdateStatusLabel);
            this.Invoke(_updateStatusLabelDelegate, new object[] { "Syncronization " + (ApplicationSettings.FinishOperation ? "Canceled" : "Complete") + "...", String.Empty });
            EnableFormDelegate _enableFormDelegate;
            _enableFormDelegate = new EnableFormDelegate(EnableForm);
            this.Invoke(_enableFormDelegate, new object[] { true });

            ApplicationSettings.IsBusy = false;

            // Same ending as the other workers: either exit the application or restore the idle
            // state and clear the cancel flag.
            if (ApplicationSettings.ShouldExit)
            {
                this.Invoke(new MethodInvoker(Application.Exit));
            }
            else
            {
                SetButtonTextSynchroniseNowDelegate _setButtonTextSynchroniseNowDelegate;
                _setButtonTextSynchroniseNowDelegate = new SetButtonTextSynchroniseNowDelegate(SetButtonTextSynchroniseNow);
                this.Invoke(_setButtonTextSynchroniseNowDelegate, new object[] { "Synchronise Now" });
                ApplicationSettings.FinishOperation = false;
            }
        }

        private void SyncronizeWithThread(object _object)
        {
            // Worker for one synchronisation, started by RunSynchroniseSynchronise from a drop, a
            // manual start or Check.
            ApplicationSettings.IsBusy = true;

            total = 0;

            //record the date and time that this backup started at
            dateTimeRecoredForBackup = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss").Replace(":", "-");

            Synchronisation _synchronisation = (Synchronisation)((object[])_object)[0];
            // The object array built by RunSynchroniseSynchronise carries the synchronisation in
            // element 0.
            HandleDrop(_synchronisation);
            UpdateStatusProgressbarStyleDelegate _updateStatusProgressbarStyleDelegate;
            _updateStatusProgressbarStyleDelegate = new UpdateStatusProgressbarStyleDelegate(UpdateProgressBarStyle);
            this.Invoke(_updateStatusProgressbarStyleDelegate, new object[] { ProgressBarStyle.Blocks });
            UpdateStatusProgressbarDelegate _updateStatusProgressbarDelegate;
            _updateStatusProgressbarDelegate = new UpdateStatusProgressbarDelegate(UpdateProgressBar);
            this.Invoke(_updateStatusProgressbarDelegate, new object[] { 0 });
            UpdateStatusLabelDelegate _updateStatusLabelDelegate;
            _updateStatusLabelDelegate = new UpdateStatusLabelDelegate(UpdateStatusLabel);
            this.Invoke(_updateStatusLabelDelegate, new object[] { "Syncronization " + (ApplicationSettings.FinishOperation ? "Canceled" : "Complete") + "...", String.Empty });
            EnableFormDelegate _enableFormDelegate;
            _enableFormDelegate = new EnableFormDelegate(EnableForm);
            this.Invoke(_enableFormDelegate, new object[] { true });

            // IsBusy is cleared before the idle text is restored, so the timer can schedule again
            // from this point on.
            ApplicationSettings.IsBusy = false;

            if (ApplicationSettings.ShouldExit)
            {
                this.Invoke(new MethodInvoker(Application.Exit));
            }
            else
            {
                SetButtonTextSynchroniseNowDelegate _setButtonTextSynchroniseNowDelegate;
                _setButtonTextSynchroniseNowDelegate = new SetButtonTextSynchroniseNowDelegate(SetButtonTextSynchroniseNow);
                this.Invoke(_setButtonTextSynchroniseNowDelegate, new object[] { "Synchronise Now" });
                ApplicationSettings.FinishOperation = false;
            }
        }

        private void CreateBackUpFolder(string _backup)
        {
            if (!string.IsNullOrEmpty(_backup))
            {
                if (_backup.EndsWith(@"\"))
                {
                    _backup.Substring(0, _backup.Length - 1);
                }
                // FileInfo.DirectoryName is the parent of the given path, and
                // Directory.CreateDirectory makes every missing level. Example: for the backup
                // file "E:\Bk\S\DestinationBackup\docs\x.txt" the folder
                // "E:\Bk\S\DestinationBackup\docs" is created. An empty path creates nothing.
                if (!Directory.Exists(new FileInfo(_backup).DirectoryName))
                {
                    Directory.CreateDirectory(new FileInfo(_backup).DirectoryName);
                }
            }
        }

        /// <summary>
        /// Copy from one file to another.  It is better that file length check only happens in caller method; and if this method only copy one single file.
        /// </summary>
        private bool CopyFile(ref long _total, string _source, string _destination, Statics.Answer _answer, string _backup, bool _backupDestination)
        {
            // 32 KB buffer. Each chunk read is written at once, added to _total, and reported to
            // the bar, so the bar moves once per chunk.
            byte[] _buffer = new byte[32768];
            FileStream _sourceFileStream = null;
            FileStream _destinationFileStream = null;
            FileStream _destinationOriginalFileStream = null;
            FileStream _destinationBackupFileStream = null;
            int _sourceByteCount = 0;
            int _destinationByteCount = 0;
            bool _overwrite = false;

            try
            {
                // The source is opened for reading only, with no sharing, so a read-only file can
                // be copied. A source that another program holds open fails here and lands in the
                // catch below.
                _sourceFileStream = File.Open(_source, FileMode.Open, FileAccess.Read);
                // Answer.Yes overwrites without asking. Ask shows a Yes/No box from this worker
                // thread, and its answer decides. Any other answer leaves _overwrite false.
                if (_answer == Statics.Answer.Yes)
                {
                    _overwrite = true;
                }
                else
                {
                    if (_answer == Statics.Answer.Ask)
                    {
                        DialogResult _result = MessageBox.Show("Overwrite " + _source + " with " + _destination + "?", "Overwrite File?", MessageBoxButtons.YesNo);

                        _overwrite = _result == DialogResult.Yes;

                    }
                }
            }
            catch // For example, the source file cannot be opened.
            {
                // When the source cannot be opened, the bytes that would have been handled are
                // still added to _total, so the bar keeps pace with the estimate from
                // CalculateSize. Returning false makes callers leave the timestamps alone.
                if (_backupDestination)
                {
                    _total = _total + new FileInfo(_destination).Length;
                }
                _total = _total + new FileInfo(_source).Length;

                return false;
            }

            try
            {
                if (_overwrite)
                {
                    if (_backupDestination)
                    {
                        // With a backup, the backup file is created and the current destination is
                        // opened for reading only. The destination is truncated only after its
                        // contents have been copied.
                        CreateBackUpFolder(_backup);
                        _destinationBackupFileStream = File.Open(_backup, FileMode.Create);
                        _destinationOriginalFileStream = File.Open(_destination, FileMode.Open);
                    }
                    else
                    {
                        _destinationFileStream = File.Open(_destination, FileMode.Create);
                    }
                }
                else // Not overwrite, jump to the next one.
                {
                    // When the overwrite is declined, the source length, plus the destination
                    // length when backed up, is counted as done to match the estimate. False is
                    // returned, so callers leave the destination's timestamps alone and the pair
                    // still differs on the next run.
                    _total = _total + _sourceFileStream.Length;
                    if (_backupDestination)
                    {
                        _total = _total + new FileInfo(_destination).Length;
                    }
                    _sourceFileStream.Close();
                    return false;
                }
            }
            catch
            {
                // If the backup or destination cannot be opened, both lengths are counted so the
                // bar still advances, the streams already open are closed, and false is returned.
                _total = _total + new FileInfo(_destination).Length;
                _total = _total + new FileInfo(_source).Length;
                _sourceFileStream.Close();
                if (_destinationBackupFileStream != null)
                {
                    _destinationBackupFileStream.Close();
                }

                return false;
            }

            if (_backupDestination)
            {
                UpdateStatusLabelDelegate _updateStatusLabelDelegate;
                _updateStatusLabelDelegate = new UpdateStatusLabelDelegate(UpdateStatusLabel);
                this.Invoke(_updateStatusLabelDelegate, new object[] { null, "Backing up File- " + new FileInfo(_destination).Name });
                // Copies the existing destination into the backup file chunk by chunk, counting
                // those bytes toward _total.
                do
                {
                    _sourceByteCount = _destinationOriginalFileStream.Read(_buffer, 0, _buffer.Length);
                    _destinationBackupFileStream.Write(_buffer, 0, _sourceByteCount);
                    _destinationByteCount += _sourceByteCount;
                    _total = _total + _sourceByteCount;
                    UpdateStatusProgressbarDelegate _updateStatusProgressbarDelegate;
                    _updateStatusProgressbarDelegate = new UpdateStatusProgressbarDelegate(UpdateProgressBar);
                    this.Invoke(_updateStatusProgressbarDelegate, new object[] { (int)(_total / 1024) });
                } while (_sourceByteCount >= (_buffer.Length) && (_sourceByteCount != 0 && !ApplicationSettings.FinishOperation));
                _destinationBackupFileStream.Close();
                _destinationOriginalFileStream.Close();
                // Only now, and only when no cancel cut the backup short, is the destination
                // reopened with FileMode.Create, which truncates it, so its old contents are
                // already in the backup.
                if (!ApplicationSettings.FinishOperation)
                {
                    _destinationFileStream = File.Open(_destination, FileMode.Create);
                }
            }

            UpdateStatusLabelDelegate _updateStatusLabelDelegate1;
            _updateStatusLabelDelegate1 = new UpdateStatusLabelDelegate(UpdateStatusLabel);
            this.Invoke(_updateStatusLabelDelegate1, new object[] { null, "Synchronising File- " + new FileInfo(_source).Name });

            // A cancel before the copy ends here. A destination already truncated is deleted, as
            // after a failed copy; one the cancel left untouched is kept, and a backup that does
            // not hold all of it is deleted.
            if (ApplicationSettings.FinishOperation)
            {
                _sourceFileStream.Close();
                if (_destinationFileStream != null)
                {
                    _destinationFileStream.Close();
                    File.Delete(_destination);
                }
                else if (new FileInfo(_destination).Length != new FileInfo(_backup).Length)
                {
                    File.Delete(_backup);
                }
                return false;
            }

            // Same chunk loop for the actual copy from source to destination, with the same
            // stopping rule and progress updates.
            do
            {
                _destinationByteCount = _sourceFileStream.Read(_buffer, 0, _buffer.Length);
                _destinationFileStream.Write(_buffer, 0, _destinationByteCount);
                _sourceByteCount = _sourceByteCount + _destinationByteCount;
                _total = _total + _destinationByteCount;
                UpdateStatusProgressbarDelegate _updateStatusProgressbarDelegate1;
                _updateStatusProgressbarDelegate1 = new UpdateStatusProgressbarDelegate(UpdateProgressBar);
                this.Invoke(_updateStatusProgressbarDelegate1, new object[] { (int)(_total / 1024) });
            } while (_destinationByteCount >= (_buffer.Length) && (_destinationByteCount != 0 && !ApplicationSettings.FinishOperation));

            bool _failed = false;

            // The length comparison is the success test. When a cancel stops the loop before the
            // end of the source, the two lengths differ.
            if (_sourceFileStream.Length != _destinationFileStream.Length)
            {
                _failed = true;
            }

            _sourceFileStream.Close();
            _destinationFileStream.Close();

            if (_failed) // Copy failed, so delete the fail-copied destination file.
            {
                // Callers apply timestamps only on a true result, so after a failed copy the pair
                // does not match by date and is compared again on the next run.
                File.Delete(_destination);
                if (_backupDestination)
                {
                    File.Delete(_backup);
                }
                return false;
            }

            else
            {
                return true;
            }
        }

        /// <summary>
        /// Actual method that perform the syncronisation.
        /// </summary>
        private void Syncronise(string _source, string _destination, string[] _filesToSync, bool _matchDate, bool _matchBinary, string _backup, bool _isFile, Statics.Answer _overwrite)
        {
            // For a file pair, _filesToSync holds the single entry from DataToSync and is used
            // only for the status text. The field total is passed by ref, so progress builds up
            // across every pair of the run.
            if (_isFile) // If it is matching file pairs.
            {
                SynchroniseFileNow(_source, _destination, _filesToSync[0], _matchDate, _matchBinary, ref total, _backup, _overwrite);
            }
            else // If it is matching folder pairs. Need further recursive checking down to sub items.
            {
                // Folder pairs with an empty source or destination root are skipped.
                if ((_source.Length > 0) && (_destination.Length > 0))
                {
                    SynchroniseDirectoriesNow(_source, _destination, _filesToSync, _matchDate, _matchBinary, ref total, _backup, _overwrite);
                }
            }
        }

        /// <summary>
        /// Calculate size of a dropped folder. Recursively decend into all sub directories to calculate size of every file.
        /// </summary>
        private long CalculateSize(string _source, string _destination, string[] _filesToSync, bool _matchDate, bool _matchBinary, ref long[] totalSizes, bool _backup)
        {
            // Size pass for a folder pair. It follows the same decision tree as
            // SynchroniseDirectoriesNow, puts the winning file's length in totalSizes[i], and adds
            // the losing file's length when a backup will be written.
            long _totalSize = 0;

            for (int i = 0; i < _filesToSync.Length; i++) // Initialize files size array.
            {
                // Once a cancel is requested, the remaining entries are skipped and only the sum
                // so far is returned.
                if (!ApplicationSettings.FinishOperation)
                {
                    if (!File.Exists(_source + _filesToSync[i])) // Missing a file.
                    {
                        totalSizes[i] = new FileInfo(_destination + _filesToSync[i]).Length; // Copy from the destination.
                        _totalSize = _totalSize + totalSizes[i];
                    }

                    else if (!File.Exists(_destination + _filesToSync[i])) // Missing a file.
                    {
                        totalSizes[i] = new FileInfo(_source + _filesToSync[i]).Length; // Copy from the source.
                        _totalSize = _totalSize + totalSizes[i];
                    }

                    else // Both files exist and path same relatively.
                    {
                        long _sourceLength = new FileInfo(_source + _filesToSync[i]).Length;
                        long _destinationLength = new FileInfo(_destination + _filesToSync[i]).Length;

                        // For different lengths, the source wins if its last write time is newer.
                        // Otherwise the destination wins if the source's write time is earlier
                        // than the destination's last access time. If neither test fires, the
                        // larger file wins. This mirrors the copy pass, so the estimate follows
                        // the same choice.
                        if (_sourceLength != _destinationLength) // Pick length larger than and if timestamp is newer.
                        {
                            if (File.GetLastWriteTime(_source + _filesToSync[i]) > File.GetLastWriteTime(_destination + _filesToSync[i]))
                            {
                                totalSizes[i] = new FileInfo(_source + _filesToSync[i]).Length;
                                _totalSize = _totalSize + totalSizes[i];
                                // Example: the source is 3,000 bytes and newer, the destination is
                                // 2,000 bytes, and a backup is set. That counts 3,000 for the copy
                                // plus 2,000 for the backup, 5,000 in all.
                                if (_backup)
                                {
                                    _totalSize = _totalSize + new FileInfo(_destination + _filesToSync[i]).Length;
                                }
                            }
                            else if (File.GetLastWriteTime(_source + _filesToSync[i]) < File.GetLastAccessTime(_destination + _filesToSync[i]))
                            {
                                totalSizes[i] = new FileInfo(_destination + _filesToSync[i]).Length;
                                _totalSize = _totalSize + totalSizes[i];
                                if (_backup)
                                {
                                    _totalSize = _totalSize + new FileInfo(_source + _filesToSync[i]).Length;
                                }
                            }
                            else if (new FileInfo(_source + _filesToSync[i]).Length > new FileInfo(_destination + _filesToSync[i]).Length)
                            {
                                totalSizes[i] = new FileInfo(_source + _filesToSync[i]).Length;
                                _totalSize = _totalSize + totalSizes[i];
                                if (_backup)
                                {
                                    _totalSize = _totalSize + new FileInfo(_destination + _filesToSync[i]).Length;
                                }
                            }
                            else
                            {
                                totalSizes[i] = new FileInfo(_destination + _filesToSync[i]).Length;
                                _totalSize = _totalSize + totalSizes[i];
                                if (_backup)
                                {
                                    _totalSize = _totalSize + new FileInfo(_source + _filesToSync[i]).Length;
                                }
                            }
                        }

                        else // Compare create or write history.
                        {
                            // Equal lengths are compared by dates only when _matchDate is set.
                            // Callers here always pass true.
                            if (_matchDate)
                            {
                                if (((File.GetCreationTime(_source + _filesToSync[i])) != (File.GetCreationTime(_destination + _filesToSync[i])))
                                    || ((File.GetLastWriteTime(_source + _filesToSync[i])) != (File.GetLastWriteTime(_destination + _filesToSync[i])))) // If not same of both create and write timestamps.
                                {
                                    if (!_matchBinary)
                                    {
                                        if (File.GetLastWriteTime(_source + _filesToSync[i]) > File.GetLastWriteTime(_destination + _filesToSync[i]))
                                        {
                                            totalSizes[i] = new FileInfo(_source + _filesToSync[i]).Length;
                                            _totalSize = _totalSize + totalSizes[i];
                                            if (_backup)
                                            {
                                                _totalSize = _totalSize + new FileInfo(_destination + _filesToSync[i]).Length;
                                            }
                                        }
                                        else if (File.GetLastWriteTime(_source + _filesToSync[i]) < File.GetLastWriteTime(_destination + _filesToSync[i]))
                                        {
                                            totalSizes[i] = new FileInfo(_destination + _filesToSync[i]).Length;
                                            _totalSize = _totalSize + totalSizes[i];
                                            if (_backup)
                                            {
                                                _totalSize = _totalSize + new FileInfo(_source + _filesToSync[i]).Length;
                                            }
                                        }
                                        else
                                        {
                                            // Equal write times but different creation times: the
                                            // source length is counted once, with no backup bytes,
                                            // since the copy pass does not copy in this case.
                                            totalSizes[i] = new FileInfo(_source + _filesToSync[i]).Length;
                                            _totalSize = _totalSize + totalSizes[i];
                                        }
                                    }
                                    else
                                    {
                                        if (BinaryMatches(_source + _filesToSync[i], _destination + _filesToSync[i])) // If two files are the same in binary.
                                        {
                                            // As a side effect of this size pass, matching files
                                            // get the destination's creation and write times set
                                            // on the source. The copy pass that follows then finds
                                            // equal dates and only counts the file.
                                            File.SetCreationTime(_source + _filesToSync[i], File.GetCreationTime(_destination + _filesToSync[i]));
                                            File.SetLastWriteTime(_source + _filesToSync[i], File.GetLastWriteTime(_destination + _filesToSync[i]));
                                            totalSizes[i] = new FileInfo(_source + _filesToSync[i]).Length;
                                            _totalSize = _totalSize + totalSizes[i];
                                        }
                                        else
                                        {
                                            if (File.GetLastWriteTime(_source + _filesToSync[i]) > File.GetLastWriteTime(_destination + _filesToSync[i]))
                                            {
                                                totalSizes[i] = new FileInfo(_source + _filesToSync[i]).Length;
                                                _totalSize = _totalSize + totalSizes[i];
                                                if (_backup)
                                                {
                                                    _totalSize = _totalSize + new FileInfo(_destination + _filesToSync[i]).Length;
                                                }
                                            }
                                            else if (File.GetLastWriteTime(_source + _filesToSync[i]) < File.GetLastWriteTime(_destination + _filesToSync[i]))
                                            {
                                                totalSizes[i] = new FileInfo(_destination + _filesToSync[i]).Length;
                                                _totalSize = _totalSize + totalSizes[i];
                                                if (_backup)
                                                {
                                                    _totalSize = _totalSize + new FileInfo(_source + _filesToSync[i]).Length;
                                                }
                                            }
                                            else
                                            {
                                                totalSizes[i] = new FileInfo(_source + _filesToSync[i]).Length;
                                                _totalSize = _totalSize + totalSizes[i];
                                            }
                                        }
                                    }
                                }
                                else // Essentially identical.
                                {
                                    // Equal lengths and equal dates: counted once, because the
                                    // copy pass only advances the bar by this length.
                                    totalSizes[i] = new FileInfo(_source + _filesToSync[i]).Length;
                                    _totalSize = _totalSize + totalSizes[i];
                                }
                            }
                            else
                            {
                                // With date matching off, equal lengths are counted once.
                                totalSizes[i] = new FileInfo(_source + _filesToSync[i]).Length;
                                _totalSize = _totalSize + totalSizes[i];
                            }
                        }
                    }
                }
            }
            return _totalSize;
        }

        /// <summary>
        /// Synchronise the files passed in and their contents... This is different to the SynchroniseNow called after this one, because this one does any different file actions
        /// </summary>
        private long SynchroniseFileNow(string _source, string _destination, string _filesToSync, bool _matchDate, bool _matchBinary, ref long total, string _backup, Statics.Answer _overwrite)
        {
            // Single-file counterpart of SynchroniseDirectoriesNow, working on full paths. Backups
            // go to <backup>\<stamp>\DestinationBackup or SourceBackup followed by the file name
            // alone. Returns the updated running total.
            if (!ApplicationSettings.FinishOperation)
            {
                UpdateStatusLabelDelegate _updateStatusLabelDelegate;
                _updateStatusLabelDelegate = new UpdateStatusLabelDelegate(UpdateStatusLabel);
                this.Invoke(_updateStatusLabelDelegate, new object[] { null, "Synchronising- " + _filesToSync });

                if (!File.Exists(_source)) // Missing a file.
                {
                    // When the source path is missing, the existing destination is passed to
                    // CopyFile as the copy source, with Answer.Yes (nothing to overwrite) and no
                    // backup path.
                    bool _copySuccessful = CopyFile(ref total, _destination, _source, Statics.Answer.Yes, string.Empty, false);
                    if (_copySuccessful)
                    {
                        File.SetCreationTime(_source, File.GetCreationTime(_destination));
                        File.SetLastWriteTime(_source, File.GetLastWriteTime(_destination));
                    }
                }

                else if (!File.Exists(_destination)) // Missing a file.
                {
                    // When the destination path is missing, the source is passed as the copy
                    // source, with Answer.Yes and no backup path.
                    bool _copySuccessful = CopyFile(ref total, _source, _destination, Statics.Answer.Yes, string.Empty, false);
                    if (_copySuccessful)
                    {
                        File.SetCreationTime(_destination, File.GetCreationTime(_source));
                        File.SetLastWriteTime(_destination, File.GetLastWriteTime(_source));
                    }
                }

                else // Both files exist and paths are same relatively.
                {
                    long _sourceFileLength = new FileInfo(_source).Length;
                    long _destinationFileLength = new FileInfo(_destination).Length;

                    if (_sourceFileLength != _destinationFileLength) // Pick length larger file and those with newer timestamp.
                    {
                        if (File.GetLastWriteTime(_source) > File.GetLastWriteTime(_destination))
                        {
                            // Example: BackupPath "E:\Bk", stamp S and destination "D:\B\x.txt"
                            // give "E:\Bk\S\DestinationBackup\x.txt". The backup is written only
                            // when BackupPath is non-empty.
                            string _backupDestination = _backup + @"\" + dateTimeRecoredForBackup + @"\DestinationBackup\" + new FileInfo(_destination).Name;
                            bool _copySuccessful = CopyFile(ref total, _source, _destination, _overwrite, _backupDestination, !string.IsNullOrEmpty(_backup));
                            if (_copySuccessful)
                            {
                                // After a successful copy the target takes the winner's creation
                                // and last write times. On the next run the pair then has equal
                                // lengths and equal dates, and is only counted.
                                File.SetCreationTime(_destination, File.GetCreationTime(_source));
                                File.SetLastWriteTime(_destination, File.GetLastWriteTime(_source));
                            }
                        }
                        else if (File.GetLastWriteTime(_source) < File.GetLastAccessTime(_destination))
                        {
                            string _backupSource = _backup + @"\" + dateTimeRecoredForBackup + @"\SourceBackup\" + new FileInfo(_source).Name;
                            bool _copySuccessful = CopyFile(ref total, _destination, _source, _overwrite, _backupSource, !string.IsNullOrEmpty(_backup));
                            if (_copySuccessful)
                            {
                                File.SetCreationTime(_source, File.GetCreationTime(_destination));
                                File.SetLastWriteTime(_source, File.GetLastWriteTime(_destination));
                            }
                        }
                        else if (new FileInfo(_source).Length > new FileInfo(_destination).Length)
                        {
                            string _backupDestination = _backup + @"\" + dateTimeRecoredForBackup + @"\DestinationBackup\" + new FileInfo(_destination).Name;
                            bool _copySuccessful = CopyFile(ref total, _source, _destination, _overwrite, _backupDestination, !string.IsNullOrEmpty(_backup));
                            if (_copySuccessful)
                            {
                                File.SetCreationTime(_destination, File.GetCreationTime(_source));
                                File.SetLastWriteTime(_destination, File.GetLastWriteTime(_source));
                            }
                        }
                        else
                        {
                            string _backupSource = _backup + @"\" + dateTimeRecoredForBackup + @"\SourceBackup\" + new FileInfo(_source).Name;
                            bool _copySuccessful = CopyFile(ref total, _destination, _source, _overwrite, _backupSource, !string.IsNullOrEmpty(_backup));
                            if (_copySuccessful)
                            {
                                File.SetCreationTime(_source, File.GetCreationTime(_destination));
                                File.SetLastWriteTime(_source, File.GetLastWriteTime(_destination));
                            }
                        }
                    }

                    else // Compare create or write history.
                    {
                        // Unlike CalculateSize, this joins _matchDate and the date test in one
                        // condition. With _matchDate false the pair goes to the identical branch
                        // and is only counted.
                        if (_matchDate && (((File.GetCreationTime(_source)) != (File.GetCreationTime(_destination)))
                            || ((File.GetLastWriteTime(_source)) != (File.GetLastWriteTime(_destination))))) // If not same of both create and write timestamps.
                        {
                            if (!_matchBinary)
                            {
                                if (File.GetLastWriteTime(_source) > File.GetLastWriteTime(_destination))
                                {
                                    string _backupDestination = _backup + @"\" + dateTimeRecoredForBackup + @"\DestinationBackup\" + new FileInfo(_destination).Name;
                                    bool _copySuccessful = CopyFile(ref total, _source, _destination, _overwrite, _backupDestination, !string.IsNullOrEmpty(_backup));
                                    if (_copySuccessful)
                                    {
                                        File.SetCreationTime(_destination, File.GetCreationTime(_source));
                                        File.SetLastWriteTime(_destination, File.GetLastWriteTime(_source));
                                    }
                                }
                                else if (File.GetLastWriteTime(_source) < File.GetLastWriteTime(_destination))
                                {
                                    string _backupSource = _backup + @"\" + dateTimeRecoredForBackup + @"\SourceBackup\" + new FileInfo(_source).Name;
                                    bool _copySuccessful = CopyFile(ref total, _destination, _source, _overwrite, _backupSource, !string.IsNullOrEmpty(_backup));
                                    if (_copySuccessful)
                                    {
                                        File.SetCreationTime(_source, File.GetCreationTime(_destination));
                                        File.SetLastWriteTime(_source, File.GetLastWriteTime(_destination));
                                    }
                                }
                                else
                                {
                                    // Equal write times with different creation times: nothing is
                                    // copied. The file's length is counted and the bar moved, so
                                    // progress still reaches the estimate.
                                    total = total + new FileInfo(_source).Length;
                                    UpdateStatusLabelDelegate _updateStatusLabelDelegate2;
                                    _updateStatusLabelDelegate2 = new UpdateStatusLabelDelegate(UpdateStatusLabel);
                                    this.Invoke(_updateStatusLabelDelegate2, new object[] { null, "Synchronising File- " + new FileInfo(_source).Name });
                                    UpdateStatusProgressbarDelegate _updateStatusProgressbarDelegate1;
                                    _updateStatusProgressbarDelegate1 = new UpdateStatusProgressbarDelegate(UpdateProgressBar);
                                    this.Invoke(_updateStatusProgressbarDelegate1, new object[] { (int)(total / 1024) });
                                }
                            }
                            else
                            {
                                // BinaryMatches is reached only for equal lengths, and a
                                // difference leads to the same write-time choice as the non-binary
                                // branch.
                                if (!BinaryMatches(_source, _destination)) // If two files differ in binary.
                                {
                                    if (File.GetLastWriteTime(_source) > File.GetLastWriteTime(_destination))
                                    {
                                        string _backupDestination = _backup + @"\" + dateTimeRecoredForBackup + @"\DestinationBackup\" + new FileInfo(_destination).Name;
                                        bool _copySuccessful = CopyFile(ref total, _source, _destination, _overwrite, _backupDestination, !string.IsNullOrEmpty(_backup));
                                        if (_copySuccessful)
                                        {
                                            File.SetCreationTime(_destination, File.GetCreationTime(_source));
                                            File.SetLastWriteTime(_destination, File.GetLastWriteTime(_source));
                                        }
                                    }
                                    else if (File.GetLastWriteTime(_source) < File.GetLastWriteTime(_destination))
                                    {
                                        string _backupSource = _backup + @"\" + dateTimeRecoredForBackup + @"\SourceBackup\" + new FileInfo(_source).Name;
                                        bool _copySuccessful = CopyFile(ref total, _destination, _source, _overwrite, _backupSource, !string.IsNullOrEmpty(_backup));
                                        if (_copySuccessful)
                                        {
                                            File.SetCreationTime(_source, File.GetCreationTime(_destination));
                                            File.SetLastWriteTime(_source, File.GetLastWriteTime(_destination));
                                        }
                                    }
                                    else
                                    {
                                        total = total + new FileInfo(_source).Length;
                                        UpdateStatusLabelDelegate _updateStatusLabelDelegate2;
                                        _updateStatusLabelDelegate2 = new UpdateStatusLabelDelegate(UpdateStatusLabel);
                                        this.Invoke(_updateStatusLabelDelegate2, new object[] { null, "Synchronising File- " + new FileInfo(_source).Name });
                                        UpdateStatusProgressbarDelegate _updateStatusProgressbarDelegate1;
                                        _updateStatusProgressbarDelegate1 = new UpdateStatusProgressbarDelegate(UpdateProgressBar);
                                        this.Invoke(_updateStatusProgressbarDelegate1, new object[] { (int)(total / 1024) });
                                    }
                                }
                                else // Essentially identical.
                                {
                                    // Matching content: the source takes the destination's dates,
                                    // so later runs see the pair as identical without reading the
                                    // bytes again.
                                    File.SetCreationTime(_source, File.GetCreationTime(_destination));
                                    File.SetLastWriteTime(_source, File.GetLastWriteTime(_destination));
                                    total = total + new FileInfo(_source).Length;
                                    UpdateStatusLabelDelegate _updateStatusLabelDelegate2;
                                    _updateStatusLabelDelegate2 = new UpdateStatusLabelDelegate(UpdateStatusLabel);
                                    this.Invoke(_updateStatusLabelDelegate2, new object[] { null, "Synchronising File- " + new FileInfo(_source).Name });
                                    UpdateStatusProgressbarDelegate _updateStatusProgressbarDelegate1;
                                    _updateStatusProgressbarDelegate1 = new UpdateStatusProgressbarDelegate(UpdateProgressBar);
                                    this.Invoke(_updateStatusProgressbarDelegate1, new object[] { (int)(total / 1024) });
                                }
                            }
                        }

                        else // Essentially identical.
                        {
                            // Equal lengths and equal dates: counted only, with the status and bar
                            // updated.
                            total = total + new FileInfo(_source).Length;
                            UpdateStatusLabelDelegate _updateStatusLabelDelegate2;
                            _updateStatusLabelDelegate2 = new UpdateStatusLabelDelegate(UpdateStatusLabel);
                            this.Invoke(_updateStatusLabelDelegate2, new object[] { null, "Synchronising File- " + new FileInfo(_source).Name });
                            UpdateStatusProgressbarDelegate _updateStatusProgressbarDelegate1;
                            _updateStatusProgressbarDelegate1 = new UpdateStatusProgressbarDelegate(UpdateProgressBar);
                            this.Invoke(_updateStatusProgressbarDelegate1, new object[] { (int)(total / 1024) });
                        }
                    }
                }
            }
            return total;
        }

        /// <summary>
        /// Synchronise the files chosen- This in realtion to Files, will just call the Files method for each file, but in relation to Folders, will do a few things (look at code)
        /// </summary>
        private long SynchroniseDirectoriesNow(string _source, string _destination, string[] _filesToSync, bool _matchDate, bool _matchBinary, ref long total, string _backup, Statics.Answer _overwrite)
        {
            // Works through every relative path gathered for this folder pair. It stops before the
            // next file once a cancel is requested, and returns the updated running total.
            for (int i = 0; i < _filesToSync.Length; i++)
            {
                if (ApplicationSettings.FinishOperation)
                {
                    break;
                }

                // Each file is handled inside its own try, and the empty catch moves on to the
                // next path. So one locked or vanished file does not end the run.
                try
                {
                    if (!File.Exists(_source + _filesToSync[i])) // Missing a file.
                    {
                        // When the source file is missing, the destination copy is passed to
                        // CopyFile as the copy source, with Answer.Yes (nothing to overwrite) and
                        // no backup.
                        bool _copySuccessful = CopyFile(ref total, _destination + _filesToSync[i], _source + _filesToSync[i], Statics.Answer.Yes, string.Empty, false);
                        if (_copySuccessful)
                        {
                            File.SetCreationTime(_source + _filesToSync[i], File.GetCreationTime(_destination + _filesToSync[i]));
                            File.SetLastWriteTime(_source + _filesToSync[i], File.GetLastWriteTime(_destination + _filesToSync[i]));
                        }
                    }

                    else if (!File.Exists(_destination + _filesToSync[i])) // Missing a file.
                    {
                        // When the destination file is missing, the source is passed as the copy
                        // source, with Answer.Yes and no backup.
                        bool _copySuccessful = CopyFile(ref total, _source + _filesToSync[i], _destination + _filesToSync[i], Statics.Answer.Yes, string.Empty, false);
                        if (_copySuccessful)
                        {
                            File.SetCreationTime(_destination + _filesToSync[i], File.GetCreationTime(_source + _filesToSync[i]));
                            File.SetLastWriteTime(_destination + _filesToSync[i], File.GetLastWriteTime(_source + _filesToSync[i]));
                        }
                    }

                    else // Both files exist and paths are same relatively.
                    {
                        long _sourceFileLength = new FileInfo(_source + _filesToSync[i]).Length;
                        long _destinationFileLength = new FileInfo(_destination + _filesToSync[i]).Length;

                        // Same tree as in SynchroniseFileNow: newer write time, then the
                        // destination's last access time, then the larger length.
                        if (_sourceFileLength != _destinationFileLength) // Pick length larger file and those with newer timestamp.
                        {
                            if (File.GetLastWriteTime(_source + _filesToSync[i]) > File.GetLastWriteTime(_destination + _filesToSync[i]))
                            {
                                // Relative paths start with a backslash because they are made by
                                // removing the root from full paths, so they are appended
                                // directly. Example: "E:\Bk" + "\" + S + "\DestinationBackup" +
                                // "\docs\x.txt" gives "E:\Bk\S\DestinationBackup\docs\x.txt".
                                string _backupDestination = _backup + @"\" + dateTimeRecoredForBackup + @"\DestinationBackup" + _filesToSync[i];
                                bool _copySuccessful = CopyFile(ref total, _source + _filesToSync[i], _destination + _filesToSync[i], _overwrite, _backupDestination, !string.IsNullOrEmpty(_backup));
                                if (_copySuccessful)
                                {
                                    File.SetCreationTime(_destination + _filesToSync[i], File.GetCreationTime(_source + _filesToSync[i]));
                                    File.SetLastWriteTime(_destination + _filesToSync[i], File.GetLastWriteTime(_source + _filesToSync[i]));
                                }
                            }
                            else if (File.GetLastWriteTime(_source + _filesToSync[i]) < File.GetLastAccessTime(_destination + _filesToSync[i]))
                            {
                                string _backupSource = _backup + @"\" + dateTimeRecoredForBackup + @"\SourceBackup" + _filesToSync[i];
                                bool _copySuccessful = CopyFile(ref total, _destination + _filesToSync[i], _source + _filesToSync[i], _overwrite, _backupSource, !string.IsNullOrEmpty(_backup));
                                if (_copySuccessful)
                                {
                                    File.SetCreationTime(_source + _filesToSync[i], File.GetCreationTime(_destination + _filesToSync[i]));
                                    File.SetLastWriteTime(_source + _filesToSync[i], File.GetLastWriteTime(_destination + _filesToSync[i]));
                                }
                            }
                            else if (new FileInfo(_source + _filesToSync[i]).Length > new FileInfo(_destination + _filesToSync[i]).Length)
                            {
                                string _backupDestination = _backup + @"\" + dateTimeRecoredForBackup + @"\DestinationBackup" + _filesToSync[i];
                                bool _copySuccessful = CopyFile(ref total, _source + _filesToSync[i], _destination + _filesToSync[i], _overwrite, _backupDestination, !string.IsNullOrEmpty(_backup));
                                if (_copySuccessful)
                                {
                                    File.SetCreationTime(_destination + _filesToSync[i], File.GetCreationTime(_source + _filesToSync[i]));
                                    File.SetLastWriteTime(_destination + _filesToSync[i], File.GetLastWriteTime(_source + _filesToSync[i]));
                                }
                            }
                            else
                            {
                                string _backupSource = _backup + @"\" + dateTimeRecoredForBackup + @"\SourceBackup" + _filesToSync[i];
                                bool _copySuccessful = CopyFile(ref total, _destination + _filesToSync[i], _source + _filesToSync[i], _overwrite, _backupSource, !string.IsNullOrEmpty(_backup));
                                if (_copySuccessful)
                                {
                                    File.SetCreationTime(_source + _filesToSync[i], File.GetCreationTime(_destination + _filesToSync[i]));
                                    File.SetLastWriteTime(_source + _filesToSync[i], File.GetLastWriteTime(_destination + _filesToSync[i]));
                                }
                            }
                        }

                        else // Compare create or write history.
                        {
                            // The date test is skipped when _matchDate is false, which sends
                            // equal-length files straight to the counting branch.
                            if (_matchDate && (((File.GetCreationTime(_source + _filesToSync[i])) != (File.GetCreationTime(_destination + _filesToSync[i])))
                                || ((File.GetLastWriteTime(_source + _filesToSync[i])) != (File.GetLastWriteTime(_destination + _filesToSync[i]))))) // If not same of both create and write timestamps.
                            {
                                if (!_matchBinary)
                                {
                                    if (File.GetLastWriteTime(_source + _filesToSync[i]) > File.GetLastWriteTime(_destination + _filesToSync[i]))
                                    {
                                        string _backupDestination = _backup + @"\" + dateTimeRecoredForBackup + @"\DestinationBackup" + _filesToSync[i];
                                        bool _copySuccessful = CopyFile(ref total, _source + _filesToSync[i], _destination + _filesToSync[i], _overwrite, _backupDestination, !string.IsNullOrEmpty(_backup));
                                        if (_copySuccessful)
                                        {
                                            File.SetCreationTime(_destination + _filesToSync[i], File.GetCreationTime(_source + _filesToSync[i]));
                                            File.SetLastWriteTime(_destination + _filesToSync[i], File.GetLastWriteTime(_source + _filesToSync[i]));
                                        }
                                    }
                                    else if (File.GetLastWriteTime(_source + _filesToSync[i]) < File.GetLastWriteTime(_destination + _filesToSync[i]))
                                    {
                                        string _backupSource = _backup + @"\" + dateTimeRecoredForBackup + @"\SourceBackup" + _filesToSync[i];
                                        bool _copySuccessful = CopyFile(ref total, _destination + _filesToSync[i], _source + _filesToSync[i], _overwrite, _backupSource, !string.IsNullOrEmpty(_backup));
                                        if (_copySuccessful)
                                        {
                                            File.SetCreationTime(_source + _filesToSync[i], File.GetCreationTime(_destination + _filesToSync[i]));
                                            File.SetLastWriteTime(_source + _filesToSync[i], File.GetLastWriteTime(_destination + _filesToSync[i]));
                                        }
                                    }
                                    else
                                    {
                                        // Equal write times with different creation times: counted
                                        // without copying, so the bar keeps pace with
                                        // CalculateSize.
                                        total = total + new FileInfo(_source + _filesToSync[i]).Length;
                                        UpdateStatusLabelDelegate _updateStatusLabelDelegate2;
                                        _updateStatusLabelDelegate2 = new UpdateStatusLabelDelegate(UpdateStatusLabel);
                                        this.Invoke(_updateStatusLabelDelegate2, new object[] { null, "Synchronising File- " + new FileInfo(_source + _filesToSync[i]).Name });
                                        UpdateStatusProgressbarDelegate _updateStatusProgressbarDelegate1;
                                        _updateStatusProgressbarDelegate1 = new UpdateStatusProgressbarDelegate(UpdateProgressBar);
                                        this.Invoke(_updateStatusProgressbarDelegate1, new object[] { (int)(total / 1024) });
                                    }
                                }
                                else
                                {
                                    if (!BinaryMatches(_source + _filesToSync[i], _destination + _filesToSync[i])) // If two files differ in binary.
                                    {
                                        if (File.GetLastWriteTime(_source + _filesToSync[i]) > File.GetLastWriteTime(_destination + _filesToSync[i]))
                                        {
                                            string _backupDestination = _backup + @"\" + dateTimeRecoredForBackup + @"\DestinationBackup" + _filesToSync[i];
                                            bool _copySuccessful = CopyFile(ref total, _source + _filesToSync[i], _destination + _filesToSync[i], _overwrite, _backupDestination, !string.IsNullOrEmpty(_backup));
                                            if (_copySuccessful)
                                            {
                                                File.SetCreationTime(_destination + _filesToSync[i], File.GetCreationTime(_source + _filesToSync[i]));
                                                File.SetLastWriteTime(_destination + _filesToSync[i], File.GetLastWriteTime(_source + _filesToSync[i]));
                                            }
                                        }
                                        else if (File.GetLastWriteTime(_source + _filesToSync[i]) < File.GetLastWriteTime(_destination + _filesToSync[i]))
                                        {
                                            string _backupSource = _backup + @"\" + dateTimeRecoredForBackup + @"\SourceBackup" + _filesToSync[i];
                                            bool _copySuccessful = CopyFile(ref total, _destination + _filesToSync[i], _source + _filesToSync[i], _overwrite, _backupSource, !string.IsNullOrEmpty(_backup));
                                            if (_copySuccessful)
                                            {
                                                File.SetCreationTime(_source + _filesToSync[i], File.GetCreationTime(_destination + _filesToSync[i]));
                                                File.SetLastWriteTime(_source + _filesToSync[i], File.GetLastWriteTime(_destination + _filesToSync[i]));
                                            }
                                        }
                                        else
                                        {
                                            total = total + new FileInfo(_source + _filesToSync[i]).Length;
                                            UpdateStatusLabelDelegate _updateStatusLabelDelegate2;
                                            _updateStatusLabelDelegate2 = new UpdateStatusLabelDelegate(UpdateStatusLabel);
                                            this.Invoke(_updateStatusLabelDelegate2, new object[] { null, "Synchronising File- " + new FileInfo(_source + _filesToSync[i]).Name });
                                            UpdateStatusProgressbarDelegate _updateStatusProgressbarDelegate1;
                                            _updateStatusProgressbarDelegate1 = new UpdateStatusProgressbarDelegate(UpdateProgressBar);
                                            this.Invoke(_updateStatusProgressbarDelegate1, new object[] { (int)(total / 1024) });
                                        }
                                    }
                                    else // Essentially identical.
                                    {
                                        // Identical content: the source takes the destination's
                                        // dates, so the next run goes through the cheap date test
                                        // instead of a byte comparison.
                                        File.SetCreationTime(_source + _filesToSync[i], File.GetCreationTime(_destination + _filesToSync[i]));
                                        File.SetLastWriteTime(_source + _filesToSync[i], File.GetLastWriteTime(_destination + _filesToSync[i]));
                                        total = total + new FileInfo(_source + _filesToSync[i]).Length;
                                        UpdateStatusLabelDelegate _updateStatusLabelDelegate2;
                                        _updateStatusLabelDelegate2 = new UpdateStatusLabelDelegate(UpdateStatusLabel);
                                        this.Invoke(_updateStatusLabelDelegate2, new object[] { null, "Synchronising File- " + new FileInfo(_source + _filesToSync[i]).Name });
                                        UpdateStatusProgressbarDelegate _updateStatusProgressbarDelegate1;
                                        _updateStatusProgressbarDelegate1 = new UpdateStatusProgressbarDelegate(UpdateProgressBar);
                                        this.Invoke(_updateStatusProgressbarDelegate1, new object[] { (int)(total / 1024) });
                                    }
                                }
                            }
                            else
                            {
                                // Equal lengths and equal dates, or date matching off: the file is
                                // only counted.
                                total = total + new FileInfo(_source + _filesToSync[i]).Length;
                                UpdateStatusLabelDelegate _updateStatusLabelDelegate;
                                _updateStatusLabelDelegate = new UpdateStatusLabelDelegate(UpdateStatusLabel);
                                this.Invoke(_updateStatusLabelDelegate, new object[] { null, "Synchronising File- " + new FileInfo(_source + _filesToSync[i]).Name });
                                UpdateStatusProgressbarDelegate _updateStatusProgressbarDelegate;
                                _updateStatusProgressbarDelegate = new UpdateStatusProgressbarDelegate(UpdateProgressBar);
                                this.Invoke(_updateStatusProgressbarDelegate, new object[] { (int)(total / 1024) });
                            }
                        }
                    }
                }
                catch // File might be used by another process.
                {
                }
            }
            return total;
        }

        /// <summary>
        /// Curt compare the raw binary data of two files.
        /// </summary>
        private bool BinaryMatches(string _source, string _destination)
        {
            FileStream _sourceFileStream = new FileStream(_source, FileMode.Open, FileAccess.Read);
            FileStream _destinationFileStream = new FileStream(_destination, FileMode.Open, FileAccess.Read);

            bool _matches = true;

            // Reads one byte from each stream per step until the first stream reaches its end,
            // stopping at the first difference. Callers reach this only when both lengths are
            // equal.
            while (_sourceFileStream.Position != _sourceFileStream.Length)
            {
                if (_sourceFileStream.ReadByte() != _destinationFileStream.ReadByte())
                {
                    _matches = false;
                    break;
                }
            }

            _sourceFileStream.Close();
            _destinationFileStream.Close();

            return _matches;
        }

        /// <summary>
        /// This method creates the folder structure in which files will sit if they are going to be created... Both the source and destination folder structure gets created...
        /// </summary>
        private void CreateFolderStructureFile(string _source, string _destination, string _backup)
        {
            // Creates the parent folders of both file paths, so a copy in either direction can
            // create its target file.
            if (!Directory.Exists(Path.GetDirectoryName(_source)))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(_source));
            }
            if (!Directory.Exists(Path.GetDirectoryName(_destination)))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(_destination));
            }
            // CreateBackUpFolder creates the parent of the backup path here. The stamped
            // subfolders are created per file in CopyFile.
            CreateBackUpFolder(_backup);
        }

        /// <summary>
        /// This method creates the folder structure in which files will sit if they are going to be created... Both the source and destination folder structure gets created...
        /// </summary>
        private void CreateFolderStructureDirectory(string[] _directoriesToSync, string _source, string _destination, string _backup)
        {
            // Each relative directory, such as "\docs\img", is created under both roots. The list
            // is the union from both sides, and CreateDirectory also creates missing parents, so
            // afterwards both trees have the same folders.
            foreach (string _directory in _directoriesToSync)
            {
                if (!Directory.Exists(_source + _directory))
                {
                    Directory.CreateDirectory(_source + _directory);
                }
                if (!Directory.Exists(_destination + _directory))
                {
                    Directory.CreateDirectory(_destination + _directory);
                }
            }
            CreateBackUpFolder(_backup);
        }

        private long CalculateSizeFile(string _source, string _destination, ref long totalSizes, bool _matchDate, bool _matchBinary, bool _backup)
        {
            // Single-pair version of CalculateSize. totalSizes receives the winning file's length,
            // and the return value also includes the losing file's length for a backed-up
            // overwrite.
            long _totalSize = 0;

                if (!ApplicationSettings.FinishOperation)
                {
                    if (!File.Exists(_source)) // Missing a file.
                    {
                        totalSizes = new FileInfo(_destination).Length; // Copy from the destination.
                        _totalSize = _totalSize + totalSizes;
                    }

                    else if (!File.Exists(_destination)) // Missing a file.
                    {
                        totalSizes = new FileInfo(_source).Length; // Copy from the source.
                        _totalSize = _totalSize + totalSizes;
                    }

                    else // Both files exist and path same relatively.
                    {
                        long _sourceLength = new FileInfo(_source).Length;
                        long _destinationLength = new FileInfo(_destination).Length;

                        // Different lengths follow the same newer-write, then last-access, then
                        // larger-file order as the copy pass.
                        if (_sourceLength != _destinationLength) // Pick length larger than and if timestamp is newer.
                        {
                            if (File.GetLastWriteTime(_source) > File.GetLastWriteTime(_destination))
                            {
                                totalSizes = new FileInfo(_source).Length;
                                _totalSize = _totalSize + totalSizes;
                                if (_backup)
                                {
                                    _totalSize = _totalSize + new FileInfo(_destination).Length;
                                }
                            }
                            else if (File.GetLastWriteTime(_source) < File.GetLastAccessTime(_destination))
                            {
                                totalSizes = new FileInfo(_destination).Length;
                                _totalSize = _totalSize + totalSizes;
                                if (_backup)
                                {
                                    _totalSize = _totalSize + new FileInfo(_source).Length;
                                }
                            }
                            else if (new FileInfo(_source).Length > new FileInfo(_destination).Length)
                            {
                                totalSizes = new FileInfo(_source).Length;
                                _totalSize = _totalSize + totalSizes;
                                if (_backup)
                                {
                                    _totalSize = _totalSize + new FileInfo(_destination).Length;
                                }
                            }
                            else
                            {
                                totalSizes = new FileInfo(_destination).Length;
                                _totalSize = _totalSize + totalSizes;
                                if (_backup)
                                {
                                    _totalSize = _totalSize + new FileInfo(_source).Length;
                                }
                            }
                        }

                        else // Compare create or write history.
                        {
                            // With _matchDate set, equal lengths go through the date comparison
                            // below. Otherwise the source length is counted once.
                            if (_matchDate)
                            {
                                if (((File.GetCreationTime(_source)) != (File.GetCreationTime(_destination)))
                                    || ((File.GetLastWriteTime(_source)) != (File.GetLastWriteTime(_destination)))) // If not same of both create and write timestamps.
                                {
                                    if (!_matchBinary)
                                    {
                                        if (File.GetLastWriteTime(_source) > File.GetLastWriteTime(_destination))
                                        {
                                            totalSizes = new FileInfo(_source).Length;
                                            _totalSize = _totalSize + totalSizes;
                                            if (_backup)
                                            {
                                                _totalSize = _totalSize + new FileInfo(_destination).Length;
                                            }
                                        }
                                        else if (File.GetLastWriteTime(_source) < File.GetLastWriteTime(_destination))
                                        {
                                            totalSizes = new FileInfo(_destination).Length;
                                            _totalSize = _totalSize + totalSizes;
                                            if (_backup)
                                            {
                                                _totalSize = _totalSize + new FileInfo(_source).Length;
                                            }
                                        }
                                        else
                                        {
                                            totalSizes = new FileInfo(_source).Length;
                                            _totalSize = _totalSize + totalSizes;
                                        }
                                    }
                                    else
                                    {
                                        // Equal content gets the destination's dates set on the
                                        // source during this size pass, so the copy pass then only
                                        // counts it.
                                        if (BinaryMatches(_source, _destination)) // If two files are the same in binary.
                                        {
                                            File.SetCreationTime(_source, File.GetCreationTime(_destination));
                                            File.SetLastWriteTime(_source, File.GetLastWriteTime(_destination));
                                            totalSizes = new FileInfo(_source).Length;
                                            _totalSize = _totalSize + totalSizes;
                                        }
                                        else
                                        {
                                            if (File.GetLastWriteTime(_source) > File.GetLastWriteTime(_destination))
                                            {
                                                totalSizes = new FileInfo(_source).Length;
                                                _totalSize = _totalSize + totalSizes;
                                                if (_backup)
                                                {
                                                    _totalSize = _totalSize + new FileInfo(_destination).Length;
                                                }
                                            }
                                            else if (File.GetLastWriteTime(_source) < File.GetLastWriteTime(_destination))
                                            {
                                                totalSizes = new FileInfo(_destination).Length;
                                                _totalSize = _totalSize + totalSizes;
                                                if (_backup)
                                                {
                                                    _totalSize = _totalSize + new FileInfo(_source).Length;
                                                }
                                            }
                                            else
                                            {
                                                totalSizes = new FileInfo(_source).Length;
                                                _totalSize = _totalSize + totalSizes;
                                            }
                                        }
                                    }
                                }
                                else // Essentially identical.
                                {
                                    totalSizes = new FileInfo(_source).Length;
                                    _totalSize = _totalSize + totalSizes;
                                }
                            }
                            else
                            {
                                totalSizes = new FileInfo(_source).Length;
                                _totalSize = _totalSize + totalSizes;
                            }
                        }
                    }
                }
            return _totalSize;
        }

        /// <summary>
        /// This method calculates the size of the folder. Loops through the passed in folder and gets the size of each folder/file.
        /// </summary>
        private long CalculateSizeDirectory(string _source, string _destination, string[] _filesToSync, ref long[] _filesToSyncSizes)
        {
            long _totalSize = 0;

            for (int i = 0; i < _filesToSync.Length; i++) // Initialize files size array.
            {

                // -1 marks a side where the file does not exist, so the side that exists always
                // wins the comparison below. Example: source missing and destination 500 bytes
                // gives 500.
                long _sourceSize = -1;
                long _destinationSize = -1;

                if (File.Exists(_source + _filesToSync[i]))
                {
                    _sourceSize = new FileInfo(_source + _filesToSync[i]).Length;
                }
                if (File.Exists(_destination + _filesToSync[i]))
                {
                    _destinationSize = new FileInfo(_destination + _filesToSync[i]).Length;
                }

                // Ties go to the source. The chosen length is stored per entry and added to the
                // total.
                if (_sourceSize >= _destinationSize)
                {
                    _filesToSyncSizes[i] = _sourceSize;
                    _totalSize = _totalSize + _sourceSize;
                }

                else
                {
                    _filesToSyncSizes[i] = _destinationSize;
                    _totalSize = _totalSize + _destinationSize;
                }
            }

            return _totalSize;
        }

        /// <summary>
        /// This method select folders and files to syncronise... The subsequent methods will do the folders and files one at a time recursively... members of _filesToSync get assigned values in this method
        /// </summary>
        private void SelectFoldersAndFilesToSynchronise(ref string[] _directoriesToSync, ref string[] _filesToSync, string _sourceOriginal, string _destinationOriginal, string _source, string _destination)
        {
            // Recursive union walk. It collects every relative directory and file path found under
            // either root, so each path is handled once whichever side holds it. _sourceOriginal
            // and _destinationOriginal stay the top roots across the recursion, while _source and
            // _destination move down the tree.
            List<string> _directoriesToSyncArray = new List<string>();
            List<string> _filesToSyncArray = new List<string>();

            if (Directory.Exists(_source))
            {
                foreach (string _currentSourceFolder in Directory.GetDirectories(_source)) // Directories existing in source folder.
                {
                    // Replace removes the root to form a relative path. Root "C:\A" and folder
                    // "C:\A\docs" give "\docs".
                    _directoriesToSyncArray.Add(_currentSourceFolder.Replace(_sourceOriginal, string.Empty));

                    string[] _currentDirectoriesToSync = null;
                    string[] _currentFilesToSync = null;
                    // The matching destination folder is the destination root plus the same
                    // relative part, and it may not exist yet. The recursive call then finds
                    // nothing on that side.
                    SelectFoldersAndFilesToSynchronise(ref _currentDirectoriesToSync, ref _currentFilesToSync, _sourceOriginal, _destinationOriginal, _currentSourceFolder, _destinationOriginal + _currentSourceFolder.Replace(_sourceOriginal, string.Empty));

                    foreach (string _currentDirectory in _currentDirectoriesToSync)
                    {
                        // IndexOf checks keep each relative path once, because the same folders
                        // are reached both from the source walk and from the destination walk
                        // below.
                        if (_directoriesToSyncArray.IndexOf(_currentDirectory) == -1)
                        {
                            _directoriesToSyncArray.Add(_currentDirectory);
                        }
                    }
                    foreach (string _currentFile in _currentFilesToSync)
                    {
                        if (_filesToSyncArray.IndexOf(_currentFile) == -1)
                        {
                            _filesToSyncArray.Add(_currentFile);
                        }
                    }
                }

                foreach (string _currentSourceFile in Directory.GetFiles(_source)) // Files existing in source folder.
                {
                    // Files directly in this source folder cannot already be in the list, which so
                    // far holds only paths from subfolders.
                    _filesToSyncArray.Add(_currentSourceFile.Replace(_sourceOriginal, string.Empty));
                }
            }

            if (Directory.Exists(_destination))
            {
                foreach (string _currentDestinationFolder in Directory.GetDirectories(_destination)) // Directories existing in destination folder not existing in source folder.
                {
                    // Destination paths are made relative to the destination root, so a file
                    // present on both sides gives the same relative string and is kept once.
                    string _normalized = _currentDestinationFolder.Replace(_destinationOriginal, string.Empty);
                    if (_directoriesToSyncArray.IndexOf(_normalized) == -1)
                    {
                        _directoriesToSyncArray.Add(_normalized);
                    }

                    string[] _currentDirectoriesToSync = null;
                    string[] _currentFilesToSync = null;
                    // Walks the folder from the destination side with its mirrored source path,
                    // which picks up files and folders that exist only in the destination.
                    SelectFoldersAndFilesToSynchronise(ref _currentDirectoriesToSync, ref _currentFilesToSync, _sourceOriginal, _destinationOriginal, _sourceOriginal + _currentDestinationFolder.Replace(_destinationOriginal, string.Empty), _currentDestinationFolder);

                    foreach (string _currentDirectory in _currentDirectoriesToSync)
                    {
                        if (_directoriesToSyncArray.IndexOf(_currentDirectory) == -1)
                        {
                            _directoriesToSyncArray.Add(_currentDirectory);
                        }
                    }
                    foreach (string _currentFile in _currentFilesToSync)
                    {
                        if (_filesToSyncArray.IndexOf(_currentFile) == -1)
                        {
                            _filesToSyncArray.Add(_currentFile);
                        }
                    }
                }

                foreach (string _currentDestinationFile in Directory.GetFiles(_destination)) // Files existing in destination folder, not existing in source folder.
                {
                    string _normalized = _currentDestinationFile.Replace(_destinationOriginal, string.Empty);
                    if (_filesToSyncArray.IndexOf(_normalized) == -1)
                    {
                        _filesToSyncArray.Add(_normalized);
                    }
                }
            }

            // The outputs are never null, only empty when nothing is found, so callers can loop
            // over them directly.
            if (_filesToSyncArray.Count == 0)
            {
                _filesToSync = new string[0];
            }
            else
            {
                _filesToSync = _filesToSyncArray.ToArray();
            }

            if (_directoriesToSyncArray.Count == 0)
            {
                _directoriesToSync = new string[0];
            }
            else
            {
                _directoriesToSync = _directoriesToSyncArray.ToArray();
            }
        }

        private string DataToSync(string _source, string _destination)
        {
            // Returns the source path when that file exists, otherwise the destination path when
            // it exists, otherwise null.
            if (File.Exists(_source))
            {
                return _source;
            }
            else
            {
                if (File.Exists(_destination))
                {
                    return _destination;
                }
                else
                {
                    return null;
                }
            }
        }

        public void SynchroniseSynchronise(Synchronisation _synchronisation)
        {
            // Public entry that goes through SynchroniseNow, so a request made while a run is
            // going becomes a cancel request instead of a second run.
            SynchroniseNow(SynchronisationType.Synchronisation, _synchronisation);
        }

        private void RunSynchroniseSynchronise(Synchronisation _synchronisation)
        {
            SetButtonTextSynchroniseNowDelegate _setButtonTextSynchroniseNowDelegate;
            _setButtonTextSynchroniseNowDelegate = new SetButtonTextSynchroniseNowDelegate(SetButtonTextSynchroniseNow);
            // Invoke is used because Check calls this from its worker thread. Called on the UI
            // thread, Invoke runs the delegate directly.
            this.Invoke(_setButtonTextSynchroniseNowDelegate, new object[] { "Cancel" });
            Thread _thread = new Thread(SyncronizeWithThread);
            _thread.Start(new object[] { _synchronisation });
            // IsBusy is set after the thread starts. The worker also sets it on entry, so both
            // orders leave it true during the run.
            ApplicationSettings.IsBusy = true;
        }

        public void SynchroniseSetting(SynchronisationSetting _setting)
        {
            // Routed through SynchroniseNow, so a request made during a run is treated as a
            // cancel.
            SynchroniseNow(SynchronisationType.SynchronisationSetting, null, _setting);
        }

        private void RunSynchroniseSetting(SynchronisationSetting _setting)
        {
            SetButtonTextSynchroniseNowDelegate _setButtonTextSynchroniseNowDelegate;
            _setButtonTextSynchroniseNowDelegate = new SetButtonTextSynchroniseNowDelegate(SetButtonTextSynchroniseNow);
            this.Invoke(_setButtonTextSynchroniseNowDelegate, new object[] { "Cancel" });
            Thread _thread = new Thread(SyncronizeWithThreadSetting);
            _thread.Start(new object[] { _setting });
            // Marks the application busy so timer ticks stop starting scheduled checks until the
            // worker clears it.
            ApplicationSettings.IsBusy = true;
        }

        public void SetButtonTextSynchroniseNow(string _text)
        {
            // The main button text is the run state that SynchroniseNow compares with "Synchronise
            // Now", so the idle text must be exactly that string.
            btnSynchroniseNow.Text = _text;
            tsmiSyncroniseNow.Text = _text;
            if (SynchronisationsWindowsOpen != null)
            {
                SynchronisationsWindowsOpen.ResetBtnText(_text);
            }
        }

        private void SynchroniseNow(SynchronisationType _synchronisationType, Synchronisation _synchronisation = null, SynchronisationSetting _setting = null)
        {

            // The button text is the state. "Synchronise Now" means idle and starts the chosen
            // scope. Any other text, "Cancel" during a run, sets FinishOperation, which workers
            // poll between phases, before each file and inside the copy loops. The tray item's
            // text is not read here, so its initial "Syncronise Now" spelling has no effect.
            if (btnSynchroniseNow.Text == "Synchronise Now")
            {
                switch (_synchronisationType)
                {
                    case SynchronisationType.Root:
                        RunSynchroniseAllSettings();
                        break;
                    case SynchronisationType.Synchronisation:
                        RunSynchroniseSynchronise(_synchronisation);
                        break;
                    case SynchronisationType.SynchronisationSetting:
                        RunSynchroniseSetting(_setting);
                        break;
                    default:
                        break;
                }
            }
            else
            {
                if (!ApplicationSettings.FinishOperation)
                {
                    ApplicationSettings.FinishOperation = true;
                }
            }
        }

        public void SynchroniseAllSettings()
        {
            SynchroniseNow(SynchronisationType.Root);
        }

        private void RunSynchroniseAllSettings()
        {
            // Called on the UI thread from SynchroniseNow, so the controls are set directly
            // without Invoke.
            btnSynchroniseNow.Text = "Cancel";
            tsmiSyncroniseNow.Text = "Cancel";
            if (SynchronisationsWindowsOpen != null)
            {
                SynchronisationsWindowsOpen.ResetBtnTextToCancel();
            }
            Thread _thread = new Thread(SyncronizeAllWithThread);
            // The shared collection is passed to the worker, which runs every synchronisation in
            // it in turn.
            _thread.Start(new object[] { Statics.Synchronisations });
            ApplicationSettings.IsBusy = true;
        }

        #endregion All

        #endregion Syncronisation

        #region Helpers

        private void Exit()
        {
            // While busy, exiting is put off. Both flags make the worker stop at its next check
            // and have the form's thread call Application.Exit. When idle, the application ends
            // at once.
            if (ApplicationSettings.IsBusy)
            {
                ApplicationSettings.ShouldExit = true;
                ApplicationSettings.FinishOperation = true;
            }
            else
            {
                Application.Exit();
            }
        }

        public QuickSyncSyncronisations SynchronisationsWindowsOpen { get; set; }

        public void ClearWindow()
        {
            // Called when the synchronisations window goes away, so later button-text updates no
            // longer reach it.
            SynchronisationsWindowsOpen = null;
        }

        #endregion Helpers

        #region Menu Bar Code

        private void ShowAbout()
        {
            // Shown modally, so the main window waits until the About box is closed.
            new QuickSyncAbout().ShowDialog();
        }

        private void Check(object _synchronisations)
        {
            // Scheduler run on a fresh background thread on each timer tick. It finds at most one
            // due synchronisation or setting, stamps and saves LastRun, and starts it through the
            // Run methods.
            Synchronisations _synchronisationsList = (Synchronisations)((object[])_synchronisations)[0];
            foreach (Synchronisation _synchronisation in _synchronisationsList)
            {
                // A run that a setting of an earlier synchronisation started ends the scan, so at
                // most one run is started.
                if (ApplicationSettings.IsBusy)
                {
                    break;
                }
                if (stopAtSynchronisation != null)
                {
                    if (stopAtSynchronisation == _synchronisation)
                    {
                        stopAtSynchronisation = null;
                        break;
                    }
                    else
                    {
                        stopAtSynchronisation = null;
                        break;
                    }
                }
                // A schedule seen for the first time, with an empty LastRun, only stamps the
                // current time without running, so intervals are counted from then. That stamp is
                // saved only when a run later happens.
                if (string.IsNullOrEmpty(_synchronisation.LastRun))
                {
                    if (!string.IsNullOrEmpty(_synchronisation.Interval) || !string.IsNullOrEmpty(_synchronisation.Date))
                    {
                        _synchronisation.LastRun = DateTime.Now.ToString();
                    }
                }
                else
                {
                    if (!string.IsNullOrEmpty(_synchronisation.Date))
                    {
                        // Date is parsed with DateTime.Parse in the current culture. Once it is at
                        // or before now, and after the last run, the synchronisation runs and the
                        // scan stops.
                        if (DateTime.Parse(_synchronisation.Date) <= DateTime.Now && DateTime.Parse(_synchronisation.LastRun) < DateTime.Parse(_synchronisation.Date))
                        {
                            // LastRun is written with DateTime.ToString and read back with
                            // DateTime.Parse, both in the current culture, so the stored text
                            // parses only while the culture stays the same.
                            _synchronisation.LastRun = DateTime.Now.ToString();
                            _synchronisation.Save();
                            RunSynchroniseSynchronise(_synchronisation);
                            stopAtSynchronisation = _synchronisation;
                            break;
                        }
                    }
                    if (!string.IsNullOrEmpty(_synchronisation.Interval))
                    {
                        //check the date of the last run plus the interval to the current date, if it is greater then run the synchronise function for this synchronisation
                        DateTime _lastRun = DateTime.Parse(_synchronisation.LastRun);
                        DateTime _dateNow = DateTime.Now;
                        TimeSpan _timeDifference = _dateNow.Subtract(_lastRun);
                        // Interval is "days:hours:minutes:seconds", matching TimeSpan(int, int,
                        // int, int). Example: "0:1:30:0" is 1 hour 30 minutes, so a LastRun 1 hour
                        // 45 minutes ago exceeds it and the run starts.
                        string[] _intervalSplit = _synchronisation.Interval.Split(':');
                        TimeSpan _interval = new TimeSpan(int.Parse(_intervalSplit[0]), int.Parse(_intervalSplit[1]), int.Parse(_intervalSplit[2]), int.Parse(_intervalSplit[3]));
                        // A run that starts ends the scan, so only one run is started per tick;
                        // otherwise the scan goes on to this synchronisation's settings and the
                        // synchronisations after it.
                        if (_timeDifference >= _interval)
                        {
                            _synchronisation.LastRun = DateTime.Now.ToString();
                            _synchronisation.Save();
                            RunSynchroniseSynchronise(_synchronisation);
                            stopAtSynchronisation = _synchronisation;
                            break;
                        }
                    }
                }

                // Settings are scheduled individually with the same rules, using their own Date,
                // Interval and LastRun.
                foreach (SynchronisationSetting _setting in _synchronisation)
                {
                    // While a launched setting is remembered, the inner scan clears the marker at
                    // the first setting and stops there.
                    if (stopAtSynchronisationSetting != null)
                    {
                        if (stopAtSynchronisationSetting == _setting)
                        {
                            stopAtSynchronisationSetting = null;
                            break;
                        }
                        else
                        {
                            stopAtSynchronisationSetting = null;
                            break;
                        }
                    }
                    // A setting seen for the first time with a schedule gets LastRun stamped now,
                    // so its interval is counted from this tick.
                    if (string.IsNullOrEmpty(_setting.LastRun))
                    {
                        if (!string.IsNullOrEmpty(_setting.Interval) || !string.IsNullOrEmpty(_setting.Date))
                        {
                            _setting.LastRun = DateTime.Now.ToString();
                        }
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(_setting.Date))
                        {
                            if (DateTime.Parse(_setting.Date) <= DateTime.Now && DateTime.Parse(_setting.LastRun) < DateTime.Parse(_setting.Date))
                            {
                                _setting.LastRun = DateTime.Now.ToString();
                                _setting.Save();
                                RunSynchroniseSetting(_setting);
                                stopAtSynchronisationSetting = _setting;
                                break;
                            }
                        }
                        if (!string.IsNullOrEmpty(_setting.Interval))
                        {
                            //check the date of the last run plus the interval to the current date, if it is greater then run the synchronise function for this setting
                            DateTime _lastRun = DateTime.Parse(_setting.LastRun);
                            DateTime _dateNow = DateTime.Now;
                            TimeSpan _timeDifference = _dateNow.Subtract(_lastRun);
                            string[] _intervalSplit = _setting.Interval.Split(':');
                            // Same "days:hours:minutes:seconds" format as the synchronisation
                            // interval, parsed into a TimeSpan and compared with the time since
                            // LastRun.
                            TimeSpan _interval = new TimeSpan(int.Parse(_intervalSplit[0]), int.Parse(_intervalSplit[1]), int.Parse(_intervalSplit[2]), int.Parse(_intervalSplit[3]));
                            // As with synchronisations, a setting whose run starts ends the inner
                            // scan on this tick.
                            if (_timeDifference >= _interval)
                            {
                                _setting.LastRun = DateTime.Now.ToString();
                                _setting.Save();
                                RunSynchroniseSetting(_setting);
                                stopAtSynchronisationSetting = _setting;
                                break;
                            }
                        }
                    }
                }
            }
        }

        #endregion Menu Bar Code

        private void btnSettings_Click(object sender, EventArgs e)
        {
            // The settings window is shown modelessly and given this form, so it can reach the
            // main window's public members.
            new QuickSyncSettings(this).Show();
        }
    }
}
