using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace QuickSync.Tests
{
    /// <summary>
    /// The main window as the program starts it, with drops sent through its own DragDrop event.
    /// </summary>
    public class TestMain : QuickSyncMain
    {
        public TestMain() : base(new string[0])
        {
        }

        public void Drop(params string[] _paths)
        {
            OnDragDrop(new DragEventArgs(new DataObject(DataFormats.FileDrop, _paths), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
        }

        private int closingDepth;

        public int ExitCallClosingThread { get; private set; }

        /// <summary>
        /// A close that re-enters itself fails the test at once instead of overflowing the stack.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (++closingDepth > 5)
            {
                throw new InvalidOperationException("FormClosing re-entered");
            }
            if (e.CloseReason == CloseReason.ApplicationExitCall)
            {
                ExitCallClosingThread = Thread.CurrentThread.ManagedThreadId;
            }
            base.OnFormClosing(e);
            closingDepth--;
        }
    }

    /// <summary>
    /// Each test starts the program afresh: no config file beside the runner, a shown main window
    /// and an empty temporary folder. The windows run on the test's thread, which pumps their
    /// messages while a run or a dialog is going.
    /// </summary>
    public abstract class ProgramTest : IDisposable
    {
        protected static readonly string ConfigPath = Application.ExecutablePath + ".config";
        protected static readonly DateTime Older = new DateTime(2024, 1, 1, 10, 0, 0);
        protected static readonly DateTime Newer = new DateTime(2024, 6, 1, 10, 0, 0);
        protected readonly string Root;
        protected readonly TestMain Main;

        protected ProgramTest()
        {
            File.Delete(ConfigPath);
            Root = Path.Combine(Path.GetTempPath(), "quicksync-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Root);
            Main = new TestMain();
            Main.Show();
        }

        public void Dispose()
        {
            WaitIdle();
            foreach (Form _form in Application.OpenForms.Cast<Form>().ToList())
            {
                _form.Dispose();
            }
            Directory.Delete(Root, true);
        }

        protected string Folder(string _name)
        {
            return Directory.CreateDirectory(Path.Combine(Root, _name)).FullName;
        }

        protected static void Write(string _path, string _text, DateTime _time)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(_path));
            File.WriteAllText(_path, _text);
            File.SetLastWriteTime(_path, _time);
        }

        /// <summary>
        /// Creates a file of the given length without writing its bytes, for runs long enough to cancel.
        /// </summary>
        protected static void WriteSized(string _path, long _length)
        {
            using (FileStream _stream = File.Create(_path))
            {
                _stream.SetLength(_length);
            }
        }

        protected static SynchronisationSetting Setting(string _source, string _destination, string _ask = "Yes", string _backupPath = "", string _isFile = "False", string _matchBinary = "False")
        {
            return new SynchronisationSetting { Source = _source, Destination = _destination, Ask = _ask, BackupPath = _backupPath, Interval = "", MatchBinary = _matchBinary, IsFile = _isFile, Date = "", LastRun = "" };
        }

        /// <summary>
        /// Saves a group the way HandleFileSync does: the group first, then its settings.
        /// </summary>
        protected static Synchronisation AddGroup(string _name, params SynchronisationSetting[] _settings)
        {
            Synchronisation _synchronisation = new Synchronisation { Name = _name, Interval = "", LastRun = "", Date = "" };
            Statics.Synchronisations.Add(_synchronisation);
            foreach (SynchronisationSetting _setting in _settings)
            {
                _synchronisation.Add(_setting);
            }
            return _synchronisation;
        }

        protected static T Find<T>(Control _parent, string _name) where T : Control
        {
            return (T)_parent.Controls.Find(_name, true)[0];
        }

        protected static void Pump(Func<bool> _done, int _seconds = 20)
        {
            DateTime _until = DateTime.Now.AddSeconds(_seconds);
            while (!_done() && DateTime.Now < _until)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Pumps until no run is going and the main button reads its idle text again.
        /// </summary>
        protected void WaitIdle()
        {
            Pump(() => Main.IsDisposed || !Main.ApplicationSettings.IsBusy && Find<Button>(Main, "btnSynchroniseNow").Text == "Synchronise Now");
        }

        /// <summary>
        /// Answers the next window that opens (a message box or a dialog) from within its modal loop.
        /// </summary>
        protected static void WhenWindowOpens(Action<Form> _answer)
        {
            List<Form> _before = Application.OpenForms.Cast<Form>().ToList();
            System.Windows.Forms.Timer _timer = new System.Windows.Forms.Timer { Interval = 100 };
            _timer.Tick += (sender, e) =>
            {
                Form _opened = Application.OpenForms.Cast<Form>().FirstOrDefault(f => !_before.Contains(f) && f.Visible);
                if (_opened != null)
                {
                    _timer.Dispose();
                    _answer(_opened);
                    if (_opened.Visible)
                    {
                        _opened.Close();
                    }
                }
            };
            _timer.Start();
        }

        /// <summary>
        /// Presses the button with this text, as a person would in that window.
        /// </summary>
        protected static bool Press(Control _parent, string _text)
        {
            foreach (Control _control in _parent.Controls)
            {
                if (_control is Button && _control.Text.Replace("&", "") == _text)
                {
                    ((Button)_control).PerformClick();
                    return true;
                }
                if (Press(_control, _text))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
