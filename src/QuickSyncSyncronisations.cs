/*
 * Edits the synchronisation groups held in Statics.Synchronisations. The tree has a fixed root,
 * one node per group titled with its name, and one child per setting titled with its source. The
 * panel beside it shows different controls depending on the selected node's level. Every button
 * handler and the selection handler call SelectedRoot to turn the selected node back into model
 * objects by name, then branch three ways: root, group or setting. Edits are written to those
 * objects and persisted through their Save methods, and deletes update both the model and the tree
 * so they stay aligned. Synchronising is handed to Main, which can set the button caption back
 * through ResetBtnText or ResetBtnTextToCancel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace QuickSync
{
    public partial class QuickSyncSyncronisations : Form
    {
        #region Contructor

        /// <summary>
        /// Builds the tree from the loaded settings and fills the overwrite choices before anything
        /// is selected. It then stores Main and finally selects the requested group. Main is
        /// assigned before SetSelectedNode because tvQuickSync_AfterSelect reads Main when the
        /// selection changes.
        /// </summary>
        public QuickSyncSyncronisations(QuickSyncMain _main, Synchronisation _synchronisation)
        {
            InitializeComponent();

            CreateTreeView();
            CreateOverwrite();
            SetMain(_main);
            SetSelectedNode(_synchronisation);
        }

        #endregion Contructor

        #region Common

        #region SetSelectedNode

        /// <summary>
        /// Searches only the root's direct children, matching the node text against the group name.
        /// If several nodes share the name, the last match wins. When _synchronisation is null or
        /// nothing matches, the selection stays on the root chosen by CreateTreeView, so
        /// SelectedNode is never null when ExpandAll runs.
        /// </summary>
        private void SetSelectedNode(Synchronisation _synchronisation)
        {
            if ( _synchronisation != null)
            {
                for (int i = 0; i < tvQuickSync.Nodes[0].Nodes.Count; i++)
                {
                    if (tvQuickSync.Nodes[0].Nodes[i].Text == _synchronisation.Name)
                    {
                        tvQuickSync.SelectedNode = tvQuickSync.Nodes[0].Nodes[i];
                    }
                }
            }
            tvQuickSync.SelectedNode.ExpandAll();
        }
   
        #endregion SetSelectedNode

        #region SetMain

        /// <summary>
        /// Main is the only link back to the owning form; delete, synchronise and selection
        /// handling all dereference it.
        /// </summary>
        private void SetMain(QuickSyncMain _main)
        {
            Main = _main;
        }

        #endregion SetMain

        #region CreateTreeView

        /// <summary>
        /// Creates the treeview based on settings loaded previously
        /// </summary>
        private void CreateTreeView()
        {
            // Node 0 is the designer-created root, and it is assumed to exist. Group nodes go at
            // level 1 and setting nodes at level 2, which is the layout SelectedRoot decodes.
            TreeNode root = tvQuickSync.Nodes[0];

            foreach (Synchronisation sync in Statics.Synchronisations)
            {
                TreeNode syncNode = new TreeNode(sync.Name);

                foreach (SynchronisationSetting syncSet in sync)
                {
                    // The node text is the setting's Source, and SelectedRoot later uses that text
                    // as the key to find the setting again, so it must match Source exactly.
                    syncNode.Nodes.Add(new TreeNode(syncSet.Source));
                }

                root.Nodes.Add(syncNode);
            }

            // Starts on the root so that the constructor's SetSelectedNode falls back to it when
            // no group is requested.
            tvQuickSync.SelectedNode = root;
        }

        #endregion CreateTreeView

        #endregion Common

        #region Properties

        /// <summary>
        /// Set once by the constructor. Besides the synchronise calls, it supplies
        /// ApplicationSettings and the stopAtSynchronisation markers that tvQuickSync_AfterSelect
        /// compares against.
        /// </summary>
        public QuickSyncMain Main { get; set; }

        #endregion Properties

        #region Private Functions

        #region CreateSettingScreen

        /// <summary>
        /// Create the settings screen display
        /// </summary>
        /// <param name="_synchronisationSetting"></param>
        private void CreateSettingScreen(SynchronisationSetting _synchronisationSetting)
        {
            // Shows all setting controls and the schedule tabs first, then restores the source
            // label and button captions, because the group screen renames them to "Group Name:".
            SetControlShowing(true);
            HideShowRoot(true);
            lblSource.Text = "Source:";
            btnSource.Text = "Browse";
            SetControlTexts(_synchronisationSetting);
        }

        #endregion CreateSettingScreen

        #region SetControlTexts

        /// <summary>
        /// Sets the control screen
        /// </summary>
        /// <param name="_synchronisationSetting"></param>
        private void SetControlTexts(SynchronisationSetting _synchronisationSetting)
        {
            tbSource.Text = _synchronisationSetting.Source;
            tbDestination.Text = _synchronisationSetting.Destination;
            SetOverwrite(_synchronisationSetting.Ask);
            // A missing MatchBinary counts as unticked. Any other value goes through
            // Convert.ToBoolean, which accepts "True"/"False" in any case and throws on anything
            // else; SaveSynchronisationSetting writes it back as Checked.ToString(), so saved
            // values round-trip.
            cbMatchOnBinary.Checked = (string.IsNullOrEmpty(_synchronisationSetting.MatchBinary) ? false : Convert.ToBoolean(_synchronisationSetting.MatchBinary));
            SetSelectedIntervalDateSetting(_synchronisationSetting);
            tbBackupPath.Text = _synchronisationSetting.BackupPath;
        }

        #endregion SetControlTexts

        #region SetSelectedIntervalDateSetting

        private void SetSelectedIntervalDateSetting(SynchronisationSetting _synchronisationSetting)
        {
            // Date and Interval are trimmed before testing, so both must be non-null;
            // whitespace-only values count as empty. The date and interval are handled
            // independently, so a setting can show both checkboxes ticked.
            if (!string.IsNullOrEmpty(_synchronisationSetting.Date.Trim())) 
                CreateDateSetting(_synchronisationSetting);
            else
                CreateEmptyDate();

            if (!string.IsNullOrEmpty(_synchronisationSetting.Interval.Trim())) 
                CreateIntervalSetting(_synchronisationSetting);
            else
            CreateEmptyInterval();
        }

        #endregion SetSelectedIntervalDateSetting

        #region CreateIntervalSetting

        private void CreateIntervalSetting(SynchronisationSetting _synchronisationSetting)
        {
            // Expects the four-part "days:hours:minutes:seconds" form that the save methods
            // produce; for example, "1:2:0:30" puts 1, 2, 0 and 30 into the four boxes. Fewer than
            // four parts throws IndexOutOfRangeException, a non-numeric part throws
            // FormatException, and a part above a box's Maximum throws when the value is assigned.
            string[] values = _synchronisationSetting.Interval.Trim().Split(':');
            nudDays.Value = int.Parse(values[0]);
            nudHours.Value = int.Parse(values[1]);
            nudMinutes.Value = int.Parse(values[2]);
            nudSeconds.Value = int.Parse(values[3]);
            cbActiveInterval.Checked = true;
        }

        #endregion CreateIntervalSetting

        #region CreateDateSetting

        private void CreateDateSetting(SynchronisationSetting _synchronisationSetting)
        {
            // Parses with the current culture the "yyyy-MMM-dd H:m:s" text the save methods build.
            // The hour, minute and second boxes have maximums of 23, 59 and 59, so any parsed time
            // fits them.
            DateTime date = DateTime.Parse(_synchronisationSetting.Date);
            dtpQuickSync.Value = date;
            nudHourDate.Value  = date.Hour;
            nudMinuteDate.Value = date.Minute;
            nudSecondsDate.Value = date.Second;
            cbActiveDate.Checked = true;
        }

        #endregion CreateDateSetting

        #region CreateOverwrite

        /// <summary>
        /// Create the Options and sets the default overwrite option
        /// </summary>
        private void CreateOverwrite()
        {
            // The item texts are also the stored values of Ask: SaveSynchronisationSetting writes
            // SelectedItem.ToString() and SetOverwrite matches on the same strings.
            cbOverwrite.Items.Add("Yes");
            cbOverwrite.Items.Add("Ask");
            cbOverwrite.Items.Add("No");

            // Index 0 ("Yes") is the default until SetOverwrite finds a match.
            cbOverwrite.SelectedIndex = 0;
        }

        #endregion CreateOverwrite

        #region SetOverwrite

        /// <summary>
        /// Selects the overwrite option matching the given value
        /// </summary>
        /// <param name="_ask"></param>
        private void SetOverwrite(string _ask)
        {
            // The comparison is exact and case-sensitive. If Ask matches no item, the combo keeps
            // whatever it showed for the previously selected node. If it matches more than one,
            // the last match is selected.
            for (int i = 0; i < cbOverwrite.Items.Count; i++)
                if (cbOverwrite.Items[i].ToString() == _ask)
                    cbOverwrite.SelectedIndex = i;
        }


        #endregion SetOverwrite

        #region SetControlShowing

        /// <summary>
        /// Sets the show and hide of controls due to the selected node
        /// </summary>
        /// <param name="_show"></param>
        private void SetControlShowing(bool _show)
        {
            // One switch for every control that belongs only to a source/destination setting. The
            // group screen calls it with false and then re-shows the source label and box for the
            // name.
            lblDestination.Visible = _show;
            tbDestination.Visible = _show;
            btnDestination.Visible = _show;

            lblOverwrite.Visible = _show;
            cbOverwrite.Visible = _show;

            lblMatchOnBinary.Visible = _show;
            cbMatchOnBinary.Visible = _show;

            lblBackupPath.Visible = _show;
            tbBackupPath.Visible = _show;
            btnBackupPath.Visible = _show;

            btnSource.Visible = _show;
            lblSource.Visible = _show;
            tbSource.Visible = _show;
        }

        #endregion SetControlShowing

        #region btnDelete_Click

        /// <summary>
        /// Deletes the selected root, synchronisation or setting
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            // A run that is going is cancelled before the confirmation dialog, even when the user
            // answers No. When idle the flag stays down, since only the end of a run lowers it.
            if (Main.ApplicationSettings.IsBusy)
                Main.ApplicationSettings.FinishOperation = true;

            Synchronisation synchronisation = null;
            SynchronisationSetting synchronisationSetting = null;
    
            // SelectedRoot fills synchronisation for levels 1 and 2 and synchronisationSetting
            // only for level 2. A non-null setting therefore means a setting node; otherwise a
            // group node is selected.
            if (SelectedRoot(ref synchronisation, ref synchronisationSetting))
                DeleteRootChildren();
            else if (synchronisationSetting != null)
                DeleteSynchronisationSetting(synchronisation, synchronisationSetting);
            else
                DeleteSynchronisationChildren(synchronisation);
        }

        #endregion btnDelete_Click

        #region DeleteSynchronisationSetting

        private void DeleteSynchronisationSetting(Synchronisation synchronisation, SynchronisationSetting synchronisationSetting)
        {
            DialogResult result = MessageBox.Show("Are you sure you want to delete all synchronisation settings", "Are you sure?", MessageBoxButtons.YesNo);

            if (result == DialogResult.Yes)
            {
                // The setting leaves the model before the tree changes. SelectedNode still points
                // at its node here, so Parent can be read for the check that follows.
                synchronisation.Remove(synchronisationSetting);

                // When the deleted setting was the group's only child, the group node and the
                // group itself are removed too, so the model never keeps an empty group that the
                // tree no longer shows.
                if (tvQuickSync.SelectedNode.Parent.Nodes.Count == 1)
                {
                    RemoveNode(tvQuickSync.SelectedNode.Parent);
                    Statics.Synchronisations.Remove(synchronisation);
                }
                else
                    RemoveNode(tvQuickSync.SelectedNode);
            }
        }

        #endregion DeleteSynchronisationSetting

        #region DeleteSynchronisationChildren

        private void DeleteSynchronisationChildren(Synchronisation synchronisation)
        {
            DialogResult result = MessageBox.Show("Are you sure you want to delete the selected group", "Are you sure?", MessageBoxButtons.YesNo);

            if (result == DialogResult.Yes)
            {
                // Removes settings from the last index down so that each RemoveAt leaves the lower
                // indices unchanged. Removing from index 0 upward would skip every other item.
                for (int i = synchronisation.Count - 1; i >= 0; i--)
                    synchronisation.RemoveAt(i);

                Statics.Synchronisations.Remove(synchronisation);
                RemoveNode(tvQuickSync.SelectedNode);
            }
        }

        #endregion DeleteSynchronisationChildren

        #region DeleteRootChildren

        /// <summary>
        /// Calls the remove children function
        /// </summary>
        private void DeleteRootChildren()
        {
            DialogResult result = MessageBox.Show("Are you sure you want to delete all the synchronisation groups", "Are you sure?", MessageBoxButtons.YesNo);

            if (result == DialogResult.Yes)
            {
                // Empties the group collection from the back, for the same index reason, and then
                // clears the root's children so the tree matches; the root node itself stays.
                for (int i = Statics.Synchronisations.Count - 1; i >= 0; i--)
                    Statics.Synchronisations.RemoveAt(i);
                RemoveChildren(tvQuickSync.Nodes[0]);
            }
        }

        #endregion DeleteRootChildren

        #region RemoveNode

        /// <summary>
        /// Removes a Node from a treeview
        /// </summary>
        /// <param name="_node"></param>
        private void RemoveNode(TreeNode _node)
        {
            // Moves the selection to the parent first, so that SelectedNode never stays on a
            // detached node or becomes null, and then detaches the node with all its children.
            tvQuickSync.SelectedNode = _node.Parent;
            _node.Remove();
        }

        #endregion RemoveNode

        #region RemoveChildren

        /// <summary>
        /// Removes all the children from a parent node
        /// </summary>
        /// <param name="_node"></param>
        private void RemoveChildren(TreeNode _node)
        {
            _node.Nodes.Clear();
        }

        #endregion RemoveChildren

        #region btnSource_Click

        /// <summary>
        /// Calls the source button, either from root, synchronisation or settings
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSource_Click(object sender, EventArgs e)
        {
            Synchronisation synchronisation = null;
            SynchronisationSetting synchronisationSetting = null;

            // The root has no paths to browse, so that branch does nothing. Setting nodes open a
            // file or folder dialog, while group nodes rename the group from the text box.
            if (SelectedRoot(ref synchronisation, ref synchronisationSetting))
                Dummy();
            else if (synchronisationSetting != null)
                HandleSynchronisationSetting(synchronisationSetting, BrosweType.Source);
            else
                HandleSynchronisation(synchronisation, BrosweType.Source);
        }

        #endregion btnSource_Click

        #region Dummy

        /// <summary>
        /// Just a dummy function for Browsing Root
        /// </summary>
        private void Dummy()
        {
         
        }

        #endregion Dummy

        #region HandleSynchronisationSetting

        /// <summary>
        /// Each successful pick is stored on the setting and saved through setting.Save
        /// immediately, without waiting for btnSave. Cancelling a dialog changes nothing.
        /// </summary>
        private void HandleSynchronisationSetting(SynchronisationSetting setting, BrosweType _brosweType)
        {
            DialogResult result = DialogResult.Cancel;
            // IsFile is kept as the text "True"/"False". When it is empty, it is derived from the
            // source through Statics.IsFile and mapped to the same two strings, so the comparison
            // below is case-sensitive against "True".
            string isFile = setting.IsFile;

            if (string.IsNullOrEmpty(isFile))
                isFile = (Statics.IsFile(setting.Source) ? "True" : "False");

            // Backup paths always use the folder browser, even for file settings; that is why the
            // file branch's switch has no Backup case.
            if (isFile == "True"  && _brosweType != BrosweType.Backup)
            {
                // Prefilling FileName opens the dialog at the current path. CheckFileExists
                // rejects names that do not exist.
                ofdSelectFile.CheckFileExists = true;
                ofdSelectFile.FileName = (_brosweType == BrosweType.Source ? setting.Source : setting.Destination);
                result = ofdSelectFile.ShowDialog();

                if (result == DialogResult.OK)
                {
                    switch (_brosweType)
                    {
                        case BrosweType.Source:
                            tbSource.Text = ofdSelectFile.FileName;
                            setting.Source = ofdSelectFile.FileName;
                            ChangeNodeName(setting.Source);
                            setting.Save();
                            break;
                        case BrosweType.Destination:
                            tbDestination.Text = ofdSelectFile.FileName;
                            setting.Destination = ofdSelectFile.FileName;
                            setting.Save();
                            break;
                    }
                }
            }
            else
            {
                // Preselects the folder matching the browse type: Destination, Backup, or
                // otherwise Source.
                fbdSelectFolder.SelectedPath = (_brosweType == BrosweType.Destination ? setting.Destination : (_brosweType == BrosweType.Backup ? setting.BackupPath : setting.Source));
                result = fbdSelectFolder.ShowDialog();

                if (result == DialogResult.OK)
                {
                    switch (_brosweType)
                    {
                        case BrosweType.Source:
                            tbSource.Text = fbdSelectFolder.SelectedPath;
                            setting.Source = fbdSelectFolder.SelectedPath;
                            ChangeNodeName(setting.Source);
                            setting.Save();
                            break;
                        case BrosweType.Destination:
                            tbDestination.Text = fbdSelectFolder.SelectedPath;
                            setting.Destination = fbdSelectFolder.SelectedPath;
                            setting.Save();
                            break;
                        case BrosweType.Backup:
                            tbBackupPath.Text = fbdSelectFolder.SelectedPath;
                            setting.BackupPath = fbdSelectFolder.SelectedPath;
                            setting.Save();
                            break;
                    }
                }
            }
        }

        #endregion HandleSynchronisationSetting

        #region ChangeNodeName

        /// <summary>
        /// Renames the selected node. Because node text is the key SelectedRoot uses, callers must
        /// change the model name or setting source at the same time, as HandleSynchronisation,
        /// SaveSynchronisation, SaveSynchronisationSetting and HandleSynchronisationSetting do.
        /// </summary>
        public void ChangeNodeName(string _name)
        {
            tvQuickSync.SelectedNode.Text = _name;
        }

        #endregion ChangeNodeName

        #region HandleSynchronisation

        /// <summary>
        /// Handle the selected type from the synchronisation group
        /// </summary>
        /// <param name="_synchronisation"></param>
        /// <param name="_brosweType"></param>
        private void HandleSynchronisation(Synchronisation _synchronisation, BrosweType _brosweType)
        {
            // Picks the new group name from the text box tied to the browse type: Source uses
            // tbSource, Destination uses tbDestination, anything else uses tbBackupPath.
            string _name = (_brosweType == BrosweType.Source ? tbSource.Text : (_brosweType == BrosweType.Destination ? tbDestination.Text : tbBackupPath.Text));

            // Rejects any name already in use, including the group's own current name, so
            // re-entering the unchanged name shows the message and saves nothing.
            foreach (Synchronisation sync in Statics.Synchronisations)
            {
                if (sync.Name == _name)
                {
                    MessageBox.Show("Name already exists");
                    return;
                }
            }
            // The node and the model are renamed together so the next SelectedRoot lookup by node
            // text still finds the group.
            ChangeNodeName(_name);
            _synchronisation.Name = _name;
            _synchronisation.Save();
        }

        #endregion HandleSynchronisation

        #region btnDestination_Click

        /// <summary>
        /// Calls the destination button, either from root, synchronisation or settings
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDestination_Click(object sender, EventArgs e)
        {
            Synchronisation synchronisation = null;
            SynchronisationSetting synchronisationSetting = null;

            if (SelectedRoot(ref synchronisation, ref synchronisationSetting))
                Dummy();
            else if (synchronisationSetting != null)
                HandleSynchronisationSetting(synchronisationSetting, BrosweType.Destination);
            else
                HandleSynchronisation(synchronisation, BrosweType.Destination);
        }

        #endregion btnDestination_Click

        #region btnBackupPath_Click

        private void btnBackupPath_Click(object sender, EventArgs e)
        {
            Synchronisation synchronisation = null;
            SynchronisationSetting synchronisationSetting = null;

            if (SelectedRoot(ref synchronisation, ref synchronisationSetting))
                Dummy();
            else if (synchronisationSetting != null)
                HandleSynchronisationSetting(synchronisationSetting, BrosweType.Backup);
            else
                HandleSynchronisation(synchronisation, BrosweType.Backup);
        }

        #endregion btnBackupPath_Click

        #region btnSave_Click

        /// <summary>
        /// Calls the save button, either from root, synchronisation or settings
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSave_Click(object sender, EventArgs e)
        {
            Synchronisation synchronisation = null;
            SynchronisationSetting synchronisationSetting = null;

            if (SelectedRoot(ref synchronisation, ref synchronisationSetting))
                SaveRoot();
            else if (synchronisationSetting != null)
                SaveSynchronisationSetting(synchronisationSetting);
            else
                SaveSynchronisation(synchronisation);
        }

        #endregion btnSave_Click

        #region SaveRoot

        /// <summary>
        /// Empty save for the root
        /// </summary>
        private void SaveRoot()
        {

        }

        #endregion SaveRoot

        #region SaveSynchronisation

        private void SaveSynchronisation(Synchronisation _synchronisation)
        {
            // The NumericUpDown values are joined with colons; for example, 1 day, 2 hours, 0
            // minutes and 30 seconds gives "1:2:0:30", which CreateInterval splits back apart.
            string interval = nudDays.Value + ":" + nudHours.Value + ":" + nudMinutes.Value + ":" + nudSeconds.Value;
            // The date part comes from dtpQuickSync formatted as yyyy-MMM-dd, followed by the
            // unpadded hour, minute and second boxes. Setting 7, 5 and 0 gives "<date> 7:5:0",
            // which CreateDate parses back.
            string date = dtpQuickSync.Value.ToString("yyyy-MMM-dd") + " " + nudHourDate.Value.ToString() + ":" + nudMinuteDate.Value.ToString() + ":" + nudSecondsDate.Value.ToString();
           
            // An unticked box, or a ticked one with all four values at zero ("0:0:0:0"), stores an
            // empty interval. That empty value reloads as unticked.
            _synchronisation.Interval = (cbActiveInterval.Checked == true) ? (interval == "0:0:0:0" ? string.Empty : interval) : string.Empty;
            _synchronisation.Date = (cbActiveDate.Checked == true  ? date : string.Empty);
            // The schedule is saved before the name check, so it persists even when the rename
            // below is refused.
            _synchronisation.Save();

            string _name = tbSource.Text;

            foreach (Synchronisation sync in Statics.Synchronisations)
            {
                // Unlike HandleSynchronisation, this check skips a clash with the node's own
                // current text, so saving with an unchanged name goes through.
                if (sync.Name == _name && _name != tvQuickSync.SelectedNode.Text)
                {
                    MessageBox.Show("Name already exists");
                    return;
                }
            }
            ChangeNodeName(_name);
            _synchronisation.Name = _name;
            _synchronisation.Save();
        }

        #endregion SaveSynchronisation

        #region SaveSynchronisationSetting

        private void SaveSynchronisationSetting(SynchronisationSetting synchronisationSetting)
        {
            // Builds the interval in the same "d:h:m:s" form as SaveSynchronisation.
            string interval = nudDays.Value + ":" + nudHours.Value + ":" + nudMinutes.Value + ":" + nudSeconds.Value;
            // Copies every control back onto the setting, so whatever is shown on screen replaces
            // all stored fields on save.
            synchronisationSetting.Ask = cbOverwrite.SelectedItem.ToString();
            synchronisationSetting.BackupPath = tbBackupPath.Text;
            synchronisationSetting.Destination = tbDestination.Text;
            synchronisationSetting.Interval = (cbActiveInterval.Checked ? (interval == "0:0:0:0" ? string.Empty : interval)  : string.Empty);
            synchronisationSetting.MatchBinary = cbMatchOnBinary.Checked.ToString();
            synchronisationSetting.Source = tbSource.Text;
            ChangeNodeName(synchronisationSetting.Source);
           // Uses the same dtpQuickSync-based "yyyy-MMM-dd H:m:s" text as SaveSynchronisation, or
           // an empty string when the date box is unticked.
           synchronisationSetting.Date = ( cbActiveDate.Checked ? dtpQuickSync.Value.ToString("yyyy-MMM-dd")  + " "  +  nudHourDate.Value.ToString() + ":" +  nudMinuteDate.Value.ToString() + ":" + nudSecondsDate.Value.ToString() : string.Empty ); 
            synchronisationSetting.Save();
        }

        #endregion SaveSynchronisationSetting

        #region btnSynchroniseNow_Click

        /// <summary>
        /// Synchronises the selected root, synchronisation or setting
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSynchroniseNow_Click(object sender, EventArgs e)
        {
            Synchronisation synchronisation = null;
            SynchronisationSetting synchronisationSetting = null;
            // Root runs every setting, a setting node runs just that setting, and a group node
            // runs the whole group. The dispatch does not depend on the button's current caption.
            if (SelectedRoot(ref synchronisation, ref synchronisationSetting))
                Main.SynchroniseAllSettings();
            else if (synchronisationSetting != null)
                Main.SynchroniseSetting(synchronisationSetting);
            else
                Main.SynchroniseSynchronise(synchronisation);

            // The caption changes only after the call into Main returns.
            btnSynchroniseNow.Text = "Cancel";
        }

        #endregion btnSynchroniseNow_Click

        #region ResetBtnText

        /// <summary>
        /// Lets Main put back any caption once a run ends; this form never restores it itself.
        /// </summary>
        public void ResetBtnText(string _text)
        {
            btnSynchroniseNow.Text = _text;
        }

        #endregion ResetBtnText

        #region SelectedRoot

        /// <summary>
        /// Which node is selected
        /// </summary>
        /// <param name="_synchronisation"></param>
        /// <param name="_synchronisationSetting"></param>
        /// <returns></returns>
        public bool SelectedRoot(ref Synchronisation _synchronisation, ref SynchronisationSetting _synchronisationSetting)
        {
            // Reads SelectedNode without a null check, so a node must always be selected when any
            // handler runs. Level 0 returns true and leaves both ref arguments untouched.
            if (tvQuickSync.SelectedNode.Level == 0)
                return true;

            // Looks up the group by name through the collection's string indexer, so the node text
            // must equal the group's Name.
            if (tvQuickSync.SelectedNode.Level == 1)
                _synchronisation = Statics.Synchronisations[tvQuickSync.SelectedNode.Text];

            if (tvQuickSync.SelectedNode.Level == 2)
            {
                _synchronisation = Statics.Synchronisations[tvQuickSync.SelectedNode.Parent.Text];
                // Looks up the parent group by name, then the setting inside it by the node text,
                // which must equal the setting's Source.
                _synchronisationSetting = Statics.Synchronisations[tvQuickSync.SelectedNode.Parent.Text][tvQuickSync.SelectedNode.Text];
            }

            return false;
        }

        #endregion SelectedRoot

        #region tvQuickSync_AfterSelect

        /// <summary>
        /// Alters the treeview when it selcts on another node
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tvQuickSync_AfterSelect(object sender, TreeViewEventArgs e)
        {
            Synchronisation synchronisation = null;
            SynchronisationSetting synchronisationSetting = null;

            // Rebuilds the panel for the new node's level, because each screen hides and relabels
            // the same shared controls.
            if (SelectedRoot(ref synchronisation, ref synchronisationSetting))
                CreateRootScreen();
            else if (synchronisationSetting != null)
                CreateSettingScreen(synchronisationSetting);
            else
                CreateSynchronisationScreen(synchronisation);

            // Shows "Cancel" when the selected group or setting is the one Main has recorded in
            // stopAtSynchronisation or stopAtSynchronisationSetting. The root never matches,
            // because both locals stay null for it. Otherwise the caption is left as it was.
            if ((Main.stopAtSynchronisation != null && synchronisation != null && synchronisation == Main.stopAtSynchronisation) || (Main.stopAtSynchronisationSetting != null && synchronisationSetting != null && synchronisationSetting == Main.stopAtSynchronisationSetting))
                btnSynchroniseNow.Text = "Cancel";
            
        }

        #endregion tvQuickSync_AfterSelect

        #region CreateSynchronisationScreen

        private void CreateSynchronisationScreen(Synchronisation _synchronisation)
        {
            // Starts from the setting layout with all path controls hidden, then reuses lblSource
            // and tbSource as the group name field. Save passes that text to SaveSynchronisation
            // as the new name.
            SetControlShowing(false);
            HideShowRoot(true);
            lblSource.Text = "Group Name:";
            tbSource.Text = _synchronisation.Name;
            lblSource.Visible = true;
            tbSource.Visible = true;

            if (!string.IsNullOrEmpty(_synchronisation.Date.Trim()))
                CreateDate(_synchronisation);
            else
                CreateEmptyDate();
            

            if (!string.IsNullOrEmpty(_synchronisation.Interval.Trim()))
                CreateInterval(_synchronisation);
            else
                CreateEmptyInterval();
            

            // Hiding the browse button leaves btnSave as the only way to rename a group from this
            // screen.
            btnSource.Visible = false;
        }

        #endregion CreateSynchronisationScreen

        #region CreateDate

        /// <summary>
        /// Group counterpart of CreateDateSetting, with the same parse rules and box ranges.
        /// </summary>
        private void CreateDate(Synchronisation _synchronisation)
        {
            DateTime date = DateTime.Parse(_synchronisation.Date);
            dtpQuickSync.Value = date;
            nudHourDate.Value  = date.Hour;
            nudMinuteDate.Value = date.Minute;
            nudSecondsDate.Value = date.Second;
            cbActiveDate.Checked = true;
        }

        #endregion CreateDate

        #region CreateInterval

        /// <summary>
        /// Group counterpart of CreateIntervalSetting, with the same four-part format and the same
        /// exceptions on malformed text.
        /// </summary>
        private void CreateInterval(Synchronisation _synchronisation)
        {
            string[] values = _synchronisation.Interval.Trim().Split(':');
            nudDays.Value = int.Parse(values[0]);
            nudHours.Value = int.Parse(values[1]);
            nudMinutes.Value = int.Parse(values[2]);
            nudSeconds.Value = int.Parse(values[3]);
            cbActiveInterval.Checked = true;
        }

        #endregion CreateInterval

        #region CreateEmptyInterval

        /// <summary>
        /// Zeroes the boxes and unticks the checkbox so that saving without changes writes an empty
        /// interval.
        /// </summary>
        private void CreateEmptyInterval()
        {
            nudDays.Value = 0;
            nudHours.Value = 0;
            nudMinutes.Value = 0;
            nudSeconds.Value = 0;
            cbActiveInterval.Checked = false;
        }

        #endregion CreateEmptyInterval

        #region CreateEmptyDate

        /// <summary>
        /// Resets only the time boxes and the checkbox. dtpQuickSync keeps its last value.
        /// </summary>
        private void CreateEmptyDate()
        {
            nudHourDate.Value = 0;
            nudMinuteDate.Value = 0;
            nudSecondsDate.Value = 0;
            cbActiveDate.Checked = false;
        }

        #endregion CreateEmptyDate

        #region CreateRootScreen

        /// <summary>
        /// The root has nothing to edit, so every editor control and action button is hidden and
        /// the logo picture and title are shown instead.
        /// </summary>
        private void CreateRootScreen()
        {
            SetControlShowing(false);
            HideShowRoot(false);
        }

        #endregion CreaterootScreen

        #region HideShowRoot

        /// <summary>
        /// Passing true shows the schedule tabs and the Save, Delete and Synchronise Now buttons
        /// and hides the logo. Passing false does the reverse.
        /// </summary>
        private void HideShowRoot(bool _show)
        {
            tcQuickSync.Visible = _show;
            btnSave.Visible = _show;
            btnDelete.Visible = _show;
            btnSynchroniseNow.Visible = _show;
            pbQuickSync.Visible = !_show;
            lblQuickSync.Visible = !_show;
            // The title label sits over the picture box's area, so it is brought to the front to
            // stay visible when the picture is shown.
            lblQuickSync.BringToFront();
        }

        #endregion HideShowRoot

        private void QuickSyncSyncronisations_FormClosing(object sender, FormClosingEventArgs e)
        {
            Main.ClearWindow();
        }

        /// <summary>
        /// Gives Main a direct way to show "Cancel" while a run it started is still going.
        /// </summary>
        internal void ResetBtnTextToCancel()
        {
            btnSynchroniseNow.Text = "Cancel";
        }
        #endregion Private Functions

        /// <summary>
        /// Tells the shared browse and rename handlers which path field a click belongs to: Source,
        /// Destination or Backup.
        /// </summary>
        private enum BrosweType
        {
            Source, 
            Destination,
            Backup
        }
    }
}
