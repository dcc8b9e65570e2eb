extern alias stub;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

namespace DSULogger.Tests
{
    /// <summary>
    /// The logger's DSU side as MainForm joins it, against the DSU stand-in on loopback port 23.
    /// One class, so that no two tests hold the port at once.
    /// </summary>
    public class DSUCommandTests : IDisposable
    {
        private static readonly string[] Login = { "127.0.0.1", "00010001", "password" };
        private const int MarshallFrame = 0, CbrFrame = 1;
        /// <summary>
        /// A new GUID per instance keeps each test's files apart, and Dispose removes the folder
        /// with its dated subdirectories.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "dsu-" + Guid.NewGuid());
        private readonly stub::DSUStub.Stub _stub;
        private readonly DSUCommand _dsu = new DSUCommand();

        public DSUCommandTests()
        {
            // Frame 1 a Marshall test of 200 samples, frame 2 a CBR test that ends after 5.
            _stub = new stub::DSUStub.Stub(_folder, IPAddress.Loopback, 0x25, 200, 0x2A, 5);
            _stub.Start();
            Assert.True(_dsu.Connect(true, Login));
        }

        public void Dispose()
        {
            _dsu.Disconnect();
            _stub.Dispose();
            Directory.Delete(_folder, true);
        }

        /// <summary>
        /// Asserts that ReadStatus succeeds and returns both frames' statuses. The caller's
        /// readings array only sees writes made into it, because the ref here is to this method's
        /// own parameter.
        /// </summary>
        private DSU.FrameStatus[] ReadStatus(short[] readings)
        {
            var status = new DSU.FrameStatus[2];
            Assert.True(_dsu.ReadStatus(ref status, ref readings));
            return status;
        }

        /// <summary>
        /// Polls every 100 ms, at most 40 times (about four seconds), while the frame reports
        /// running. It then reads once more, so the result is the status after the loop. A test
        /// that never ends is returned still running.
        /// </summary>
        private DSU.FrameStatus WaitForEnd(int frame)
        {
            for (int i = 0; i < 40 && ReadStatus(new short[4])[frame].isRunning; i++)
                Thread.Sleep(100);
            return ReadStatus(new short[4])[frame];
        }

        /// <summary>
        /// When a start is refused, the DSU's error text becomes the assertion message.
        /// </summary>
        private void Start(int frame)
        {
            string error = "";
            Assert.True(_dsu.StartTest(frame, ref error), error);
        }

        [Fact]
        public void ConnectReadsConfigurationAndFailsWhereNothingListens()
        {
            Units.Setting units = Units.Setting.Metric;
            Assert.True(_dsu.ReadUnits(ref units));
            Assert.Equal(Units.Setting.SI, units);
            float[] scaling;
            CultureInfo before = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("fr-FR");     // a decimal-comma PC
            bool scalingRead = _dsu.ReadScaling(out scaling);
            Thread.CurrentThread.CurrentCulture = before;
            Assert.True(scalingRead);
            Assert.Equal(new[] { 0.001f, 0.0005f, 0.002f, 0.001f }, scaling);
            DSU.TestInfo[] info;
            Assert.True(_dsu.ReadTestInfo(out info));
            // For 0x25, the frame bits (&3) are 1, the test bits (>>2 &7) are 1 and the standard
            // bits (>>5 &7) are 1: MARSHALL, MARSHALL, BS. For 0x2A they are 2, 2 and 1, which
            // gives CBR.
            Assert.Equal(DSU.FrameType.MARSHALL, info[0].Frame);
            Assert.Equal(DSU.TestType.MARSHALL, info[0].Type);
            Assert.Equal(DSU.TestStd.BS, info[0].Std);
            Assert.Equal(200, info[0].MaxSamples);
            Assert.Equal(DSU.FrameType.CBR, info[1].Frame);
            Assert.Equal(DSU.TestType.CBR, info[1].Type);
            Assert.Equal(5, info[1].MaxSamples);

            _dsu.Disconnect();
            _stub.Dispose();
            var nothing = new DSUCommand();
            Assert.False(nothing.Connect(true, Login));
            Assert.False(nothing.IsConnected());
            Assert.Contains("refused", nothing.GetLastError());
        }

        [Fact]
        public void StatusAndSensorsWhileRunningAndAfterTheTestEnds()
        {
            Start(CbrFrame);
            // At one sample per 100 ms tick, about 250 ms gives two samples; the range 1 to 4
            // leaves room for timer jitter.
            Thread.Sleep(250);
            var readings = new short[4];
            DSU.FrameStatus running = ReadStatus(readings)[CbrFrame];
            Assert.True(running.isRunning);
            Assert.InRange(running.samplesTaken, 1, 4);
            // A CBR load is 0 at the first sample and positive after it. At 0.05 mm it is 20 x (1
            // - e^(-0.05/3)) ≈ 0.33 kN, about 165 counts at 0.002 kN a count.
            Assert.True(readings[(int)DSU.Sensor.LOAD_2] > 0);

            DSU.FrameStatus ended = WaitForEnd(CbrFrame);
            Assert.False(ended.isRunning);
            Assert.Equal(DSU.StopReason.MAX_POINTS, ended.stopReason);
            Assert.Equal(5, ended.samplesTaken);
            // After the end, R_STATUS and R_SEN report the same last sample, so both reads must
            // agree. Frame 1 never ran, so its load and displacement counts are zero.
            ReadStatus(readings);
            var sensors = new short[4];
            Assert.True(_dsu.ReadADCChannels(ref sensors));
            Assert.Equal(readings, sensors);
            Assert.Equal(new short[] { 0, 0 }, new[] { sensors[0], sensors[1] });
            Assert.Equal(200, sensors[(int)DSU.Sensor.POSN_2]);     // 5th sample: 0.2 mm at 0.001 mm a count
        }

        [Fact]
        public void StartAndStopATestWithARefusal()
        {
            Start(MarshallFrame);
            string error = "";
            // A second start on a running frame is refused with text beginning "Error:", which
            // reaches the caller through the ref error string.
            Assert.False(_dsu.StartTest(MarshallFrame, ref error));
            Assert.Contains("Error:", error);
            Assert.True(ReadStatus(new short[4])[MarshallFrame].isRunning);

            Assert.True(_dsu.StopTest(MarshallFrame, ref error));
            DSU.FrameStatus stopped = ReadStatus(new short[4])[MarshallFrame];
            Assert.False(stopped.isRunning);
            Assert.Equal(DSU.StopReason.USERPC, stopped.stopReason);
            Assert.Equal("Test stopped", DSU.GetStopReason(stopped.stopReason));
        }

        [Fact]
        public void ReadDataReturnsTheSamplesAndABadCrcGivesNone()
        {
            Start(CbrFrame);
            WaitForEnd(CbrFrame);
            var readings = new short[4];
            ReadStatus(readings);
            var points = new short[502];
            // ReadData returns the number of shorts filled, displacement then load for each
            // sample. Five samples give 10, so points[8] and points[9] are the fifth sample.
            Assert.Equal(10, _dsu.ReadData(CbrFrame, 0, ref points));
            Assert.Equal(readings[(int)DSU.Sensor.POSN_2], points[8]);
            Assert.Equal(readings[(int)DSU.Sensor.LOAD_2], points[9]);
            // Both displacement and load grow from the first sample to the second.
            Assert.True(points[2] > points[0] && points[3] > points[1]);
            var tail = new short[502];
            // Starting at sample 3 leaves samples 3 and 4, four shorts, so tail[0] is points[6]
            // and tail[3] is points[9].
            Assert.Equal(4, _dsu.ReadData(CbrFrame, 3, ref tail));
            Assert.Equal(points[6], tail[0]);
            Assert.Equal(points[9], tail[3]);

            _dsu.Disconnect();
            _stub.Dispose();
            var listener = new TcpListener(IPAddress.Loopback, 23);
            listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            listener.Start();
            byte[] good = { (byte)'8', (byte)'\r', 0xAA, 0x55, 0x00, 0x10, 0x00, 0x20, 0, 0 };
            // The CRC covers the header and the sample (bytes 2 to 7) and is stored high byte
            // first.
            ushort crc = CRC.CalcCRC16(ref good, 2, 6);
            good[8] = (byte)(crc >> 8);
            good[9] = (byte)crc;
            // These are the same bytes with the CRC replaced by 0x1234; the test expects this
            // reply to yield no samples.
            byte[] badCrc = { (byte)'8', (byte)'\r', 0xAA, 0x55, 0x00, 0x10, 0x00, 0x20, 0x12, 0x34 };
            // The server runs on a background thread so it can serve the login while Connect
            // waits.
            var sender = new Thread(() => Answer(listener, good, badCrc)) { IsBackground = true };
            sender.Start();
            var dsu = new DSUCommand();
            Assert.True(dsu.Connect(true, Login));
            // The good block yields one sample, two shorts; the bad CRC yields 0.
            Assert.Equal(2, dsu.ReadData(CbrFrame, 0, ref points));
            Assert.Equal(new short[] { 0x10, 0x20 }, new[] { points[0], points[1] });
            Assert.Equal(0, dsu.ReadData(CbrFrame, 0, ref points));
            dsu.Disconnect();
            // The join waits at most two seconds; the server ends once it reads the close after
            // the last reply.
            sender.Join(2000);
            listener.Stop();
        }

        // Logs in, then answers each command with the next reply, split over two segments 100 ms
        // apart.
        private static void Answer(TcpListener listener, params byte[][] replies)
        {
            using (TcpClient client = listener.AcceptTcpClient())
            {
                // NoDelay sends each half at once, so the client really receives every reply in
                // two pieces.
                client.NoDelay = true;
                NetworkStream stream = client.GetStream();
                var prompts = new List<byte[]>();
                // The three login prompts go first, then one canned reply per command.
                foreach (string prompt in new[] { "Username:\r\n", "Password:\r\n", "ready\r\n" })
                    prompts.Add(Encoding.ASCII.GetBytes(prompt));
                prompts.AddRange(replies);
                foreach (byte[] text in prompts)
                {
                    // A 10-byte data reply goes out as its first 5 bytes (count, CR, header and
                    // one byte of the sample), then the other 5 bytes after 100 ms.
                    stream.Write(text, 0, text.Length / 2);
                    Thread.Sleep(100);
                    stream.Write(text, text.Length / 2, text.Length - text.Length / 2);
                    int next;
                    while ((next = stream.ReadByte()) != '\r' && next != -1) { }   // name, password, command, or the close
                }
            }
        }

        [Fact]
        public void FinishedTestIsListedAndDownloaded()
        {
            Start(CbrFrame);
            WaitForEnd(CbrFrame);

            List<string> dirs, files, lines;
            Assert.True(_dsu.ReadDirectories(out dirs, false));
            string today = DateTime.Now.ToString("MM-dd-yy");
            Assert.Equal(new[] { today }, dirs);
            // Directory index 0 is the oldest dated directory, here the only one.
            Assert.True(_dsu.ReadFilelist(0, out files));
            Assert.Single(files);
            Assert.EndsWith(".CSV", files[0]);

            Assert.True(_dsu.ReadFile("\\" + today + "\\" + files[0], out lines));
            Assert.Equal("Frame No.,2", lines[0]);
            Assert.Contains("Units,SI", lines);
            // Frame 2 runs a CBR test, so its test type line reads CBR.
            Assert.DoesNotContain(lines, l => l.Contains("MARSHALL"));
            int header = lines.FindIndex(l => l.Contains("Control value"));
            // The data rows follow the Control value header, one per sample: five.
            Assert.Equal(5, lines.Count - header - 1);
            // For CBR the control value is the displacement. The fifth sample is 4 x 0.05 = 0.2 mm
            // (200 counts x 0.001), written as 0.200.
            Assert.Equal("0.200,0.200,", lines[lines.Count - 1].Substring(0, 12));

            Assert.True(_dsu.ReadFile("\\" + today + "\\MISSING.CSV", out lines));
            Assert.Empty(lines);
        }

        [Fact]
        public void ClearingTestDataIsRefusedWhileATestRuns()
        {
            Start(MarshallFrame);
            string error = "";
            // Clearing while frame 1 runs is refused with an "Error:" text.
            Assert.False(_dsu.ClearNVData(ref error));
            Assert.Contains("Error:", error);
            Assert.True(_dsu.StopTest(MarshallFrame, ref error));

            // After the stop, clearing sets the sample count to 0 and the stop reason to 0
            // (NOT_STARTED), replacing the USERPC left by the stop.
            Assert.True(_dsu.ClearNVData(ref error));
            DSU.FrameStatus cleared = ReadStatus(new short[4])[MarshallFrame];
            Assert.Equal(0, cleared.samplesTaken);
            Assert.Equal(DSU.StopReason.NOT_STARTED, cleared.stopReason);
        }
    }
}
