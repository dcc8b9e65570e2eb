/*
 * Main window of a logger for a unit with two test frames. It keeps a command interface open to
 * the unit and polls it twice a second through updateTimer. Each poll turns the raw ADC readings
 * into scaled load and displacement values, tracks whether each frame's test is running, and
 * appends newly logged sample pairs to that frame's chart. Stored test files are listed in a tree
 * and loaded into a third chart. The order of setup matters: the constructor only loads saved
 * settings, the Shown event builds the chart objects and control arrays, and Connect must read
 * units, scaling and test info before the timer starts.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;

namespace DSULogger
{
    public partial class MainForm : Form
    {
        // Constant indexes
        private const int FRAME_1    = 0;
        private const int FRAME_2    = 1;
        /// <summary>
        /// Index of the results-tab chart inside _results; RESULTS_GRAPHS is the array length, one
        /// past the last index.
        /// </summary>
        private const int RESULTS_HISTORICAL = 2;
        private const int RESULTS_GRAPHS     = 3;
        public enum CommsType { Ethernet, RS232 };
        /// <summary>
        /// These tables are indexed by casting DSU enum values to int in InitialiseFrameGraphs, so
        /// their entry order has to line up with those enums' numeric values, and a value past the
        /// end would throw IndexOutOfRangeException.
        /// </summary>
        private readonly string[] _frameTypes = { "Undetected", "Marshall", "CBR", "Multiplex" };
        private readonly string[] _testTypes  = { "Unassigned", "Marshall", "CBR", "User" };
        private readonly string[] _testStds   = { "Combined", "BS", "ASTM", "QQ", "QU" };

        // Controls updated for each frame
        public struct FrameControls
        {
            /// <summary>
            /// Lets per-frame code reach either frame's widgets by index. The array is only filled
            /// in InitialiseForm, so its entries hold null references until the form has been
            /// shown.
            /// </summary>
            public Button StartButton;
            public Label LblStatus;
            public Label LblNumSamples;
            public CheckBox CbxLoadVsTime;
        }

        // Sample buffers for each frame
        public struct FrameSamples
        {
            /// <summary>
            /// Number of displacement/load pairs already added to the chart. It is also the read
            /// offset passed to ReadData, so it must be reset to 0 whenever the chart is cleared.
            /// </summary>
            public int SamplesDisplayed;
            /// <summary>
            /// Raw values as read from the unit, interleaved: even entries are displacement and odd
            /// entries are load.
            /// </summary>
            public short[] ADCSamples;
            public float[] Samples;
        }
        
        // Private Fields
        private string _hostName;
        private string _serialPort;
        private bool _isEthernet;
        private DSUCommand _cmdIfc;
        private Units _currentUnits;
        /// <summary>
        /// Null until Connect reads it; UpdateFrameStatus indexes it, so status polling must not
        /// run before a successful connect.
        /// </summary>
        private DSU.TestInfo[] _testInfo;
        private Label[] _sensorLabels;
        private FrameControls[] _frameControls;
        private short[] _adcReadings;
        /// <summary>
        /// Replaced as a whole by ReadScaling's out parameter; entry i multiplies raw reading i.
        /// </summary>
        private float[] _sensorScaling;
        private float[] _sensorValues;
        private NVSettings _nvSettings;
        /// <summary>
        /// Last polled status per frame, compared with each new poll to detect tests starting or
        /// stopping.
        /// </summary>
        private DSU.FrameStatus[] _frameStatus;
        private FrameSamples[] _frameSamples;
        private TestResults[] _results;
        private InfoForm _infoWindow;
        /// <summary>
        /// Cleared while this code expands tree nodes itself, so the BeforeExpand handler does not
        /// fetch file lists for those nodes.
        /// </summary>
        private bool _fetchOnNodeExpand = false;
        /// <summary>
        /// Set while a loaded file resets the results checkbox, so the CheckedChanged handler does
        /// not redraw the chart for that change.
        /// </summary>
        private bool _isChangingTestResults = false;
        /// <summary>
        /// Re-entrancy guard: if a tick arrives while the previous one is still inside
        /// ReadFrameStatus, it is skipped rather than nested.
        /// </summary>
        private bool _isHandlingTimerTick = false;

        // Constructor
        public MainForm()
        {
            // The form needs the ZedGraph controls, so without the library beside the program it
            // shows a message and throws instead of building.
            if (System.IO.File.Exists(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ZedGraph.dll")))
            {
                // Initialise screen
                InitializeComponent();

                // Initialsie fields
                _cmdIfc = new DSUCommand();
                // Starts in SI units; ReadUnits replaces the setting once connected.
                _currentUnits = new Units(Units.Setting.SI);
                _adcReadings = new short[DSU.NUM_SENSORS];
                _sensorScaling = new float[DSU.NUM_SENSORS];
                _sensorValues = new float[DSU.NUM_SENSORS];
                _results = new TestResults[RESULTS_GRAPHS];              // Name status - frame1, frame2, historical
                _sensorLabels = new Label[DSU.NUM_SENSORS];
                _nvSettings = new NVSettings("Settings");
                _frameControls = new FrameControls[DSU.NUM_FRAMES];
                _frameStatus = new DSU.FrameStatus[DSU.NUM_FRAMES];
                _frameSamples = new FrameSamples[DSU.NUM_FRAMES];
                // Each pair of entries is one displacement/load reading, so 502 entries hold 251
                // pairs per ReadData call.
                _frameSamples[FRAME_1].ADCSamples = new short[502];
                _frameSamples[FRAME_2].ADCSamples = new short[502];
                _frameSamples[FRAME_1].Samples = new float[502];
                _frameSamples[FRAME_2].Samples = new float[502];
                // Only fills the fields; InitialiseCommsControls copies them into the controls
                // later, once the form is shown.
                LoadSettings();
            }
            else
            {
                MessageBox.Show("Unable to locate ZedGraph.dll.\nDSU Logger will now exit.", "File Missing", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                // The exception escapes the constructor, so no form is created.
                throw new System.Exception();
            }
        }

        // Private Methods
        private void LoadSettings()
        {
            _nvSettings.ReadString("HostName", out _hostName, "BRAMEDEX-DSU01");
            _nvSettings.ReadString("COMPort", out _serialPort, "COM1");
            _nvSettings.ReadBool("IsEthernet", out _isEthernet, true);
        }

        private void SaveSettings()
        {
            int i = cbSerialPort.SelectedIndex;
            // With no port selected (index -1, as when no serial ports exist) "COM1" is written,
            // so the key always gets a value.
            string com = (i >= 0) ? cbSerialPort.Items[i].ToString() : "COM1";
            _nvSettings.WriteString("HostName", txtHostname.Text);
            _nvSettings.WriteString("COMPort", com);
            _nvSettings.WriteBool("IsEthernet", rbEthernet.Checked);
        }

        /// <summary>
        /// Run from the Shown handler; it builds the chart wrappers and per-frame control arrays
        /// that every later poll and click handler depends on.
        /// </summary>
        public void InitialiseForm()
        {
            // Initialise results graphs
            _results[FRAME_1] = new TestResults(FRAME_1, zedGraphFrame1, "Frame 1");
            _results[FRAME_2] = new TestResults(FRAME_2, zedGraphFrame2, "Frame 2");
            // The results-tab chart reuses frame index 0 and starts with a placeholder title until
            // a file is loaded.
            _results[RESULTS_HISTORICAL] = new TestResults(FRAME_1, zedGraphHistory, "No file loaded");

            // Initialise sensor text boxes
            _sensorLabels[0] = labelCh1;
            _sensorLabels[1] = labelCh2;
            _sensorLabels[2] = labelCh3;
            _sensorLabels[3] = labelCh4;

            // Collect references to things we update for frame 1 & 2
            _frameControls[FRAME_1].StartButton = btnStartTest1;
            _frameControls[FRAME_1].LblStatus = lblFrameStatus1;
            _frameControls[FRAME_1].LblNumSamples = lblFrameSamples1;
            _frameControls[FRAME_1].CbxLoadVsTime = cbxLoadAgainstTime1;

            _frameControls[FRAME_2].StartButton = btnStartTest2;
            _frameControls[FRAME_2].LblStatus = lblFrameStatus2;
            _frameControls[FRAME_2].LblNumSamples = lblFrameSamples2;
            _frameControls[FRAME_2].CbxLoadVsTime = cbxLoadAgainstTime2;
            InitialiseCommsControls();
            // ToggleConnection shows this window while connecting, so connecting needs
            // InitialiseForm to have run.
            _infoWindow = new InfoForm();
        }

        /// <summary>
        /// Restores the saved connection choice. The saved port is looked up by name; for example,
        /// a saved "COM3" with ports {COM1, COM3} selects index 1. A name not found falls back to
        /// index 0, and an empty list leaves the selection at -1.
        /// </summary>
        public void InitialiseCommsControls()
        {
            txtHostname.Text = _hostName;
            PopulateSerialPortListbox();
            int i = -1;
            if(cbSerialPort.Items.Count > 0)
            {
                i = 0;
                for(int x = 0; x < cbSerialPort.Items.Count; ++x)
                {
                    if( (cbSerialPort.Items[x].ToString() == _serialPort))
                    {
                        i = x;
                        break;
                    }
                }
            }
            cbSerialPort.SelectedIndex = i;
            // Setting Checked raises both radio buttons' CheckedChanged handlers, which call
            // SelectComms with a fixed channel regardless of state; the explicit call below sets
            // the final state from the saved value.
            rbEthernet.Checked = _isEthernet;
            rbRS232.Checked = !_isEthernet;
            SelectComms( _isEthernet ? CommsType.Ethernet : CommsType.RS232 );
        }

        /// <summary>
        /// Titles each frame's chart from the test info. For example, Frame=1, Type=1, Std=1 on
        /// frame 0 gives "Frame 1 (Marshall, Test: Marshall-BS)" through the lookup tables.
        /// </summary>
        private void InitialiseFrameGraphs(DSU.TestInfo[] testInfo)
        {
            string longTestDesc;
            for(int x = 0; x < DSU.NUM_FRAMES; ++ x)
            {
                string typeDesc = _frameTypes[(int)(testInfo[x].Frame)];
                string testDesc = _testTypes[(int)(testInfo[x].Type)];
                bool isMarshall = (testInfo[x].Type == DSU.TestType.MARSHALL);
                // An unassigned test has no standard, so the suffix is added only for assigned
                // tests.
                if(testInfo[x].Type != DSU.TestType.UNASSIGNED)
                {
                    testDesc += ("-" + _testStds[(int)testInfo[x].Std]);
                }
                longTestDesc = String.Format("Frame {0} ({1}, Test: {2})", x + 1, typeDesc, testDesc);
                _results[x].SetTestDetails(longTestDesc, _currentUnits.GetSetting(), isMarshall, false);
                _frameControls[x].CbxLoadVsTime.Enabled = isMarshall;   // Marshall results can be viewed as load Vs time
            }
        }

        /// <summary>
        /// For RS232 the port list is refreshed first, and Connect is enabled only if a port ends
        /// up selected.
        /// </summary>
        private void SelectComms(CommsType channel)
        {
            if (channel == CommsType.Ethernet)
            {
                txtHostname.Enabled = true;
                cbSerialPort.Enabled = false;
                btnConnect.Enabled = true;
            }
            else
            {
                txtHostname.Enabled = false;
                cbSerialPort.Enabled = true;
                PopulateSerialPortListbox();
                btnConnect.Enabled = cbSerialPort.SelectedIndex >= 0;
            }
        }

        private void PopulateSerialPortListbox()
        {
            string[] ports = SerialPort.GetPortNames();
            // The list is rebuilt only when the number of ports changes; a different set with the
            // same count leaves the list as it is. A rebuild resets the selection to the first
            // port.
            if (ports.Length != cbSerialPort.Items.Count)
            {
                cbSerialPort.Items.Clear();
                foreach (string p in ports)
                {
                    cbSerialPort.Items.Add(p);
                }
                if (ports.Length > 0)
                {
                    cbSerialPort.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Opens the link and then reads the unit's configuration. Any read failure closes the link
        /// again. The return value is the timer state, which is set from IsConnected only on the
        /// full success path.
        /// </summary>
        private bool Connect(bool isTelnet, string[] connectionInfo)
        {
            if (_cmdIfc.Connect(isTelnet, connectionInfo))
            {
                // The && chain runs in order and stops at the first failure: units, then scaling,
                // then test info.
                if (ReadUnits() && _cmdIfc.ReadScaling(out _sensorScaling) &&
                    _cmdIfc.ReadTestInfo(out _testInfo))
                {
                    // Must follow the reads above: the chart titles need _testInfo, and the first
                    // status read needs both _testInfo and _sensorScaling.
                    InitialiseFrameGraphs(_testInfo);
                    PopulateDirs();
                    ReadFrameStatus(true);
                    updateTimer.Enabled = IsConnected();
                }
                else
                {
                    Disconnect(false);
                    MessageBox.Show("Unable to read DSU configuration\nMake sure the DSU is running in DU mode.", "Read Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
            else
            {
                MessageBox.Show("Unable to connect\n" + _cmdIfc.GetLastError(), "Connect Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            return updateTimer.Enabled;
        }

        private bool IsConnected()
        {
            return (_cmdIfc != null) && (_cmdIfc.IsConnected());
        }

        private void Disconnect(bool isExit)
        {
            // The timer is stopped first, so no tick polls a closed link.
            updateTimer.Enabled = false;
            _cmdIfc.Disconnect();
            // On exit the widgets are left alone because the form is closing.
            if (!isExit)
            {
                for (int x = 0; x < DSU.NUM_FRAMES; ++x)
                {
                    UpdateStartBtnState(_frameControls[x].StartButton, false, false);
                    _frameControls[x].CbxLoadVsTime.Checked = false;
                    _results[x].ClearSamples(true);
                    // Reset with the chart so the next sample read starts from offset 0.
                    _frameSamples[x].SamplesDisplayed = 0;
                }
            }
        }

        private bool ToggleConnection()
        {
            bool isConnected = IsConnected();
            if (!isConnected)
            {
                // Connect blocks the UI thread, so Refresh paints the info window before the
                // blocking call starts.
                _infoWindow.Show(this);
                _infoWindow.Refresh();
                string[] conInfo = { txtHostname.Text, "00010001", "BRAMEDEX-GDSU" };
                Connect(true, conInfo);
                _infoWindow.Hide();
            }
            else
            {
                Disconnect(false);
            }
            // Reads the interface state again after either branch, so the button text and the
            // comms lock reflect the real outcome.
            isConnected = _cmdIfc.IsConnected();
            btnConnect.Text = isConnected ? "Disconnect" : "Connect";
            // Comms settings are locked while connected.
            commsSettings.Enabled = !isConnected;
            return isConnected;
        }

        private bool ReadUnits()
        {
            // On a failed read _currentUnits keeps its previous setting; newUnits is only a ref
            // placeholder.
            Units.Setting newUnits = Units.Setting.Metric;
            bool readSucceeded = _cmdIfc.ReadUnits(ref newUnits);
            if (readSucceeded)
            {
                _currentUnits.Select(newUnits);
            }
            return readSucceeded;
        }

        private void ReadFrameStatus(bool initialUpdate)
        {
            // A fresh array on each poll; UpdateFrameStatus stores it as _frameStatus for the next
            // comparison.
            DSU.FrameStatus[] newStatus = new DSU.FrameStatus[DSU.NUM_FRAMES];
            newStatus[FRAME_1] = new DSU.FrameStatus();
            newStatus[FRAME_2] = new DSU.FrameStatus();
            if (_cmdIfc.ReadStatus(ref newStatus, ref _adcReadings))
            {
                for (int i = 0; i < DSU.NUM_SENSORS; ++i)
                {
                    // Even sensor indices are loads and odd ones are displacements, matching the
                    // on-screen order Load 1, Displacement 1, Load 2, Displacement 2.
                    string units = ((i & 1) == 0) ? _currentUnits.LoadLegend(false) : _currentUnits.DisplacementLegend(false);
                    // Example: a raw reading of 1234 with scaling 0.01 shows as "12.34" followed
                    // by the legend.
                    _sensorValues[i] = _adcReadings[i] * _sensorScaling[i];
                    _sensorLabels[i].Text = _sensorValues[i].ToString("0.00") + units;
                }
                UpdateFrameStatus( newStatus, initialUpdate);
            }
            else
            {
                // Check if comms channel closed
                if (!_cmdIfc.IsConnected())
                {
                    Disconnect(false);
                    btnConnect.Text = "Connect";
                    commsSettings.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Frames with no assigned test are skipped, except on the first update after connecting,
        /// which sets every frame's controls once.
        /// </summary>
        private void UpdateFrameStatus(DSU.FrameStatus[] newStatus, bool initialUpdate)
        {
            bool refreshFileList = false;
            for (int x = 0; x < DSU.NUM_FRAMES; ++x)
            {
                bool isTestDefined = (_testInfo[x].Type != DSU.TestType.UNASSIGNED);
                if (isTestDefined || initialUpdate)
                {
                    DSU.FrameStatus status = newStatus[x];
                    if (status.isRunning != _frameStatus[x].isRunning || initialUpdate)
                    {
                        // A test that has just started clears its chart and sample offset; one
                        // that has just stopped means a new file may exist on the unit.
                        if(status.isRunning)
                        {
                            _results[x].ClearSamples(true);
                            _frameSamples[x].SamplesDisplayed = 0;
                        }
                        else
                        {
                            refreshFileList = true;
                        }
                        DisplayFrameStatus(x, isTestDefined, status);
                    }
                    _frameControls[x].LblNumSamples.Text = status.samplesTaken.ToString();
                    DisplayFrameSamples(x, status.samplesTaken);
                }
            }
            // The file list is not refreshed on the initial update because Connect has just called
            // PopulateDirs.
            if(!initialUpdate && refreshFileList)
            {
                RefreshFileList();
            }
            _frameStatus = newStatus;
        }

        /// <summary>
        /// samplesTaken counts pairs, while ReadData returns a count of raw shorts. Example: 10
        /// taken and 4 shown reads from offset 4; a return of 12 shorts adds 6 pairs, and
        /// SamplesDisplayed becomes 10.
        /// </summary>
        private void DisplayFrameSamples(int frame, int samplesTaken)
        {
            int displayCount = _frameSamples[frame].SamplesDisplayed;
            if(samplesTaken > displayCount)
            {
                int sampleCount = _cmdIfc.ReadData(frame, displayCount, ref _frameSamples[frame].ADCSamples);
                if (sampleCount > 0)
                {
                    int x;
                    TestResults.Sample newSample = new TestResults.Sample();
                    // Frame 1 uses the LOAD_1/POSN_1 scale factors and frame 2 uses LOAD_2/POSN_2.
                    float loadScale = (frame == FRAME_1) ? _sensorScaling[(int)DSU.Sensor.LOAD_1] : _sensorScaling[(int)DSU.Sensor.LOAD_2];
                    float displaceScale = (frame == FRAME_1) ? _sensorScaling[(int)DSU.Sensor.POSN_1] : _sensorScaling[(int)DSU.Sensor.POSN_2];
                    for (x = 0; x < sampleCount; x += 2)
                    {
                        newSample.Displacement = displaceScale * (_frameSamples[frame].ADCSamples[x]);
                        newSample.Load = loadScale * (_frameSamples[frame].ADCSamples[x + 1]);
                        _results[frame].AddSample(newSample);
                    }
                    // The chart is redrawn once per batch, not once per sample.
                    _results[frame].RefreshChart();
                    _frameSamples[frame].SamplesDisplayed += sampleCount / 2;
                }
            }
        }

        private void DisplayFrameStatus(int frame, bool isTestEnabled, DSU.FrameStatus status)
        {
            UpdateStartBtnState(_frameControls[frame].StartButton, isTestEnabled, status.isRunning);
            if (isTestEnabled)
            {
                // A stopped test shows the unit's stop reason as text.
                _frameControls[frame].LblStatus.Text = status.isRunning ? "Test in progress" : DSU.GetStopReason(status.stopReason);
            }
            else
            {
                _frameControls[frame].LblStatus.Text = "No test selected";
            }
        }

        /// <summary>
        /// When enabled the button shows red STOP while running and green START while idle; when
        /// disabled it shows plain START in system colours.
        /// </summary>
        private void UpdateStartBtnState(Button startBtn, bool isBtnEnabled, bool isRunning)
        {
            startBtn.Enabled = isBtnEnabled;
            if (isBtnEnabled)
            {
                if (isRunning)
                {
                    startBtn.Text = "STOP";
                    startBtn.BackColor = Color.Red;
                    startBtn.ForeColor = Color.White;
                }
                else
                {
                    startBtn.Text = "START";
                    startBtn.BackColor = Color.Lime;
                    startBtn.ForeColor = Color.Black;
                }
            }
            else
            {
                startBtn.Text = "START";
                startBtn.BackColor = SystemColors.Control;
                startBtn.ForeColor = Color.Black;
            }
        }

        private void ToggleTestState(int frame)
        {
            bool success;
            string message;
            string description = "";
            // The timer is paused so a tick cannot poll the unit in the middle of the start/stop
            // exchange. It is re-enabled only after the status has been re-read, and only if that
            // read did not find the link closed.
            updateTimer.Enabled = false;
            // Whether to stop or start is decided from the last polled status, not from a fresh
            // read.
            if (_frameStatus[frame].isRunning)
            {
                success = _cmdIfc.StopTest(frame, ref description);
                message = "Stopping...";
            }
            else
            {
                success = _cmdIfc.StartTest(frame, ref description);
                message = "Starting...";
            }
            
            if (success)
            {
                _frameControls[frame].LblStatus.Text = message;
            }
            else
            {
                MessageBox.Show(description, "Test Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            Thread.Sleep(50);
            ReadFrameStatus(false);
            updateTimer.Enabled = IsConnected();
        }

        /// <summary>
        /// Each directory gets an empty placeholder child so the tree shows an expand glyph;
        /// ExpandDirectoryNode replaces it on first expand. A failed read leaves the existing tree
        /// untouched.
        /// </summary>
        private void PopulateDirs()
        {
            List<String> dirList;
            if (_cmdIfc.ReadDirectories(out dirList, false))
            {
                treeViewTests.Nodes.Clear();
                TreeNode testNode = new TreeNode("Tests");
                foreach (string s in dirList)
                {
                    TreeNode node = new TreeNode(s);
                    node.Nodes.Add("");
                    testNode.Nodes.Add(node);
                }
                treeViewTests.Nodes.Add(testNode);
                // The flag is cleared around the root expand so BeforeExpand does not try to fetch
                // files for the "Tests" root.
                _fetchOnNodeExpand = false;
                treeViewTests.Nodes[0].Expand();
                _fetchOnNodeExpand = true;
            }
        }

        /// <summary>
        /// After a test stops, only the last directory is re-read, and only when it is named after
        /// today's date in either month-first or day-first form. In every other case, including an
        /// empty refreshed list, the whole directory list is re-read.
        /// </summary>
        private void RefreshFileList()
        {
            bool refreshDirs = true;
            if (treeViewTests.Nodes.Count > 0)
            {                   
                string date1 = DateTime.Now.ToString("MM-dd-yy");
                string date2 = DateTime.Now.ToString("dd-MM-yy");
                if (treeViewTests.Nodes[0].Nodes.Count > 0)
                {
                    int lastIndex = treeViewTests.Nodes[0].Nodes.Count - 1;
                    TreeNode lastDirNode = treeViewTests.Nodes[0].Nodes[lastIndex];
                    if ((lastDirNode.Text == date1) || (lastDirNode.Text == date2))
                    {
                        List<String> newFileList;
                        // Passes the tree position as the directory index, which relies on the
                        // tree keeping the unit's directory order.
                        if (_cmdIfc.ReadFilelist(lastIndex, out newFileList))
                        {
                            bool lastNodeExpanded = lastDirNode.IsExpanded;
                            lastDirNode.Nodes.Clear();
                            if (newFileList.Count > 0)
                            {
                                for (int x = 0; x < newFileList.Count; ++x)
                                {
                                    TreeNode node = new TreeNode(newFileList[x]);
                                    lastDirNode.Nodes.Add(node);
                                }
                                // Restores the expanded state lost by clearing the children and
                                // scrolls to the newest file, without triggering a fetch.
                                if (lastNodeExpanded)
                                {
                                    _fetchOnNodeExpand = false;
                                    lastDirNode.Expand();
                                    lastDirNode.Nodes[newFileList.Count - 1].EnsureVisible();
                                    _fetchOnNodeExpand = true;
                                }
                                refreshDirs = false;
                            }
                        }
                    }
                }
            }
            if (refreshDirs)
            {
                PopulateDirs();
            }
        }

        private void DisplayTestResults(string filename)
        {
            // The timer is off during the file download so polls do not interleave with it, and it
            // is turned back on at the end whatever the read result.
            updateTimer.Enabled = false;
            List<String> sampleList;
            if (_cmdIfc.ReadFile(filename, out sampleList))
            {
                _isChangingTestResults = true;
                // The checkbox is enabled from DisplayTestResults' return value and is then
                // unchecked under the guard flag, so the chart is not redrawn a second time.
                cbxLoadAgainstTimeResults.Enabled = _results[RESULTS_HISTORICAL].DisplayTestResults(filename, sampleList, listViewTestSummary, listViewDataset);
                cbxLoadAgainstTimeResults.Checked = false;
                _isChangingTestResults = false;
            }
            updateTimer.Enabled = true;
        }

        /// <summary>
        /// Fetches a directory's files only on its first real expand, or after an earlier "FILE
        /// ERROR". The node index is used as the directory index. An empty result keeps the
        /// placeholder, so the next expand tries again.
        /// </summary>
        private void ExpandDirectoryNode(TreeNode node)
        {
            // Only try to read files of they have not been fetched
            if (_fetchOnNodeExpand && IsConnected() && (node.Text != "Tests") && ((node.Nodes[0].Text == "") || (node.Nodes[0].Text == "FILE ERROR")))
            {
                List<String> fileList;
                if (_cmdIfc.ReadFilelist(node.Index, out fileList))
                {
                    // Change placeholder node to hold the first filename
                    if (fileList.Count > 0)
                    {
                        // The first file reuses the placeholder node and the rest are appended.
                        node.Nodes[0].Text = fileList[0];
                        for (int i = 1; i < fileList.Count; ++i)
                        {
                            TreeNode newNode = new TreeNode(fileList[i]);
                            node.Nodes.Add(newNode);
                        }
                    }
                }
            }
        }

        private void ClearNVData()
        {
            // Needs the user's OK before anything is sent to the unit.
            DialogResult response = MessageBox.Show("WARNING: This will clear any partial or on-going test data.\n\n" + 
                                                    "Ensure there are no tests running then press OK or cancel to quit.", "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);
            if(response == System.Windows.Forms.DialogResult.OK)
            {
                string errDescription = "";
                if (_cmdIfc.ClearNVData(ref errDescription)) 
                {
                    MessageBox.Show("Test data has been cleared.\n\n" +
                                   "The logger application will now disconnect from the DSU.\n" + 
                                   "Power cycle the DSU then press the logger 'Connect' button to resume.", "Reset DSU", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    // Called while connected, so this disconnects and resets the UI.
                    ToggleConnection();
                }
                else
                {
                    MessageBox.Show("An error has occurred while attemping to clear test data.\n\n" +
                                    "The DSU error response:\n " + errDescription, 
                                    "Error clearing data", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
        }

        private void MainForm_Shown(object sender, EventArgs e)
        {
            // Controls and their handles exist by now, unlike during the constructor.
            InitialiseForm();
        }

        // Event handlers
        private void updateTimer_Tick(object sender, EventArgs e)
        {
            if (!_isHandlingTimerTick)
            {
                _isHandlingTimerTick = true;
                ReadFrameStatus(false);
                _isHandlingTimerTick = false;
            }
        }

        private void buttonConnect_Click(object sender, EventArgs e)
        {
            ToggleConnection();
        }

        private void btnRefreshDirs_Click(object sender, EventArgs e)
        {
            if (IsConnected())
            {
                PopulateDirs();
            }
        }

        private void treeViewTests_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            ExpandDirectoryNode(e.Node);
        }

        private void treeViewTests_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            string filename = e.Node.Text;
            if (IsConnected() && filename != "Tests" && filename != "" && filename != "FILE ERROR")
            {
                // Node try to download a test file, insert directory name into filename
                filename = filename.Insert(0, "\\" + e.Node.Parent.Text + "\\");
                DisplayTestResults(filename);
            }
        }

        private void buttonSaveFile_Click(object sender, EventArgs e)
        {
        }

        private void radioButtonEthernet_CheckedChanged(object sender, EventArgs e)
        {
            // Both radio handlers ignore Checked; see the note in InitialiseCommsControls.
            SelectComms(CommsType.Ethernet);
        }

        private void radioButtonRS232_CheckedChanged(object sender, EventArgs e)
        {
            SelectComms(CommsType.RS232);
        }

        private void btnRefreshSerialPorts_Click(object sender, EventArgs e)
        {
            PopulateSerialPortListbox();
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Save current settings
            SaveSettings();
            // isExit is true, so only the timer and the link are shut down.
            Disconnect(true);
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnStartTest1_Click(object sender, EventArgs e)
        {
            ToggleTestState(FRAME_1);
        }

        private void btnStartTest2_Click(object sender, EventArgs e)
        {
            ToggleTestState(FRAME_2);
        }

        private void btnTest_Click(object sender, EventArgs e)
        {

        }

        private void cbxLoadAgainstTime1_CheckedChanged(object sender, EventArgs e)
        {
            
            // Switches the frame 1 chart between load over time and load against displacement; the
            // box is enabled only for Marshall tests.
            _results[FRAME_1].SetDisplayMode(cbxLoadAgainstTime1.Checked ?  TestResults.DisplayMode.LoadOverTime : TestResults.DisplayMode.LoadVsDisplacement);
        }

        private void cbxLoadAgainstTime2_CheckedChanged(object sender, EventArgs e)
        {
            _results[FRAME_2].SetDisplayMode(cbxLoadAgainstTime2.Checked ?  TestResults.DisplayMode.LoadOverTime : TestResults.DisplayMode.LoadVsDisplacement);
        }

        private void cbxLoadAgainstTimeResults_CheckedChanged(object sender, EventArgs e)
        {
            // Ignores the programmatic uncheck made while a new file is being loaded.
            if(!_isChangingTestResults)
            {
                _results[RESULTS_HISTORICAL].SetDisplayMode(cbxLoadAgainstTimeResults.Checked ? TestResults.DisplayMode.LoadOverTime : TestResults.DisplayMode.LoadVsDisplacement);
            }
        }

        private void treeViewTests_ItemDrag(object sender, ItemDragEventArgs e)
        {
             string[] fileDrop = { "E:\\Firmware\\DSU\\Source\\_Template.c", "E:\\Firmware\\DSU\\Source\\_Scn_TEMPLATE.c" };
             DataObject dataObj = new DataObject(DataFormats.FileDrop, fileDrop);
             dataObj.SetData(DataFormats.StringFormat, fileDrop);
             DoDragDrop(dataObj, DragDropEffects.Copy);
        }

        private void treeViewTests_QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {
            if (e.Action == DragAction.Drop)
            {
                int i = 0;
                i = i + 1;
            }
        }

        private void btnClearNVData_Click(object sender, EventArgs e)
        {
            // The button does nothing unless a link is open.
            if (IsConnected())
            {
                ClearNVData();
            }
        }
    }
}
