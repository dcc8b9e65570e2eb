// Stand-in for the DSU, the two-frame materials testing unit that DSU Logger talks to over telnet.
// It is not the device: it keeps two frames, takes a made-up sample every 100 ms on each running
// frame, writes a test file when a test ends and answers each command from that state.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace DSUStub
{
    public class Stub : IDisposable
    {
        public const int Port = 23;                 // Fixed in the logger's DSUTelnet
        const int MaxBlockSamples = 251;
        const int StopUserPC = 4, StopMaxPoints = 7;
        static readonly string[] TestTypes = { "UNASSIGNED", "MARSHALL", "CBR", "USER" };
        static readonly string[] TestStds = { "COMBINED", "BS", "ASTM", "QQ", "QU" };
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        // Units per ADC count of Load 1, Displacement 1, Load 2, Displacement 2 (kN and mm)
        readonly float[] _scaling = { 0.001f, 0.0005f, 0.002f, 0.001f };
        readonly Frame[] _frames;
        readonly string _dataFolder;
        readonly TcpListener _listener;
        readonly object _sync = new object();
        Timer _sampler;
        TcpClient _client;

        class Frame
        {
            public ushort Info;
            public int MaxSamples;
            public bool Running;
            public int StopReason;
            public List<short[]> Samples = new List<short[]>();     // { displacement, load } counts
            public int FrameType { get { return Info & 0x03; } }
            public int TestType { get { return (Info >> 2) & 0x07; } }
            public bool IsMarshall { get { return TestType == 1; } }
        }

        public Stub(string dataFolder, IPAddress address, ushort info1, int max1, ushort info2, int max2)
        {
            _dataFolder = dataFolder;
            _frames = new[] { new Frame { Info = info1, MaxSamples = max1 }, new Frame { Info = info2, MaxSamples = max2 } };
            _listener = new TcpListener(address, Port);
            _listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
        }

        public void Start()
        {
            Directory.CreateDirectory(_dataFolder);
            _listener.Start();
            _sampler = new Timer(TakeSamples, null, 100, 100);
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            _sampler.Dispose();
            _listener.Stop();
            lock (_sync)
            {
                if (_client != null) _client.Close();
            }
        }

        // One client at a time; the next is taken after a disconnect.
        void Serve()
        {
            while (true)
            {
                TcpClient client;
                try { client = _listener.AcceptTcpClient(); }
                catch (Exception) { return; }
                lock (_sync) _client = client;
                try { Session(client.GetStream()); }
                catch (Exception) { }
                client.Close();
            }
        }

        void Session(NetworkStream stream)
        {
            Send(stream, Line("Username:"));
            ReadLine(stream);
            Send(stream, Line("Password:"));
            ReadLine(stream);
            Send(stream, Line("DSU ready"));
            string command;
            while ((command = ReadLine(stream)) != null)
            {
                if (command.Trim().Length > 0)
                {
                    Send(stream, Answer(command.Trim()));
                }
            }
        }

        static void Send(NetworkStream stream, byte[] reply)
        {
            stream.Write(reply, 0, reply.Length);
        }

        // A command ends at CR; LF is dropped. Null when the client has gone.
        static string ReadLine(NetworkStream stream)
        {
            StringBuilder line = new StringBuilder();
            int c;
            while ((c = stream.ReadByte()) != '\r')
            {
                if (c == -1) return null;
                if (c != '\n') line.Append((char)c);
            }
            return line.ToString();
        }

        static byte[] Line(string text)
        {
            return Encoding.ASCII.GetBytes(text + "\r\n");
        }

        static byte[] Lines(IEnumerable<string> lines, string last)
        {
            return Encoding.ASCII.GetBytes(string.Concat(lines.Concat(new[] { last }).Select(l => l + "\r\n")));
        }

        byte[] Answer(string command)
        {
            string[] words = command.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            int a, b;
            lock (_sync)
            {
                switch (words[0])
                {
                    case "R_UNITS":
                        return Line("2");
                    case "R_SCALING":
                        return Line(string.Join(" ", _scaling.Select(s => s.ToString(Inv))));
                    case "R_TESTINFO":
                        return Line(string.Join(" ", _frames.Select(f => f.Info.ToString("X2") + " " + f.MaxSamples)));
                    case "R_SEN":
                        return Line(Readings());
                    case "R_STATUS":
                        return Line(string.Join(" ", _frames.Select(f => StatusWord(f).ToString("X4"))) + " " + Readings());
                    case "W_START":
                        if (FrameArg(words, out a)) return Line(StartTest(_frames[a]));
                        break;
                    case "W_STOP":
                        if (FrameArg(words, out a)) return Line(StopTest(a));
                        break;
                    case "R_DATA":
                        if (FrameArg(words, out a) && words.Length == 3 && int.TryParse(words[2], out b) && b >= 0)
                            return DataBlock(_frames[a], b);
                        break;
                    case "NVCLR":
                        return Line(ClearData());
                    case "R_ALLDIRS":
                        return Lines(Directories().Select(d => Path.GetFileName(d)), "END");
                    case "R_FILES":
                        if (words.Length == 2 && int.TryParse(words[1], out a))
                            return Lines(Files(a).Select(f => Path.GetFileName(f)), "END");
                        break;
                    case "R_FILE":
                        if (words.Length == 2)
                            return Lines(FileLines(words[1]), "EOF");
                        break;
                }
            }
            return Line("COMMAND SYNTAX");
        }

        static bool FrameArg(string[] words, out int frame)
        {
            return int.TryParse(words.Length > 1 ? words[1] : "", out frame) && frame >= 0 && frame < 2;
        }

        // Bit 15 running, bits 9-12 stop reason, bits 0-8 samples taken
        static int StatusWord(Frame f)
        {
            return (f.Running ? 0x8000 : 0) | ((f.StopReason & 0x0F) << 9) | (f.Samples.Count & 0x1FF);
        }

        // The latest counts of each frame, in the order Load 1, Displacement 1, Load 2, Displacement 2
        string Readings()
        {
            return string.Join(" ", _frames.Select(f =>
            {
                short[] last = f.Samples.Count > 0 ? f.Samples[f.Samples.Count - 1] : new short[2];
                return last[1] + " " + last[0];
            }));
        }

        static string StartTest(Frame f)
        {
            if (f.FrameType == 0) return "Error: no frame detected";
            if (f.TestType == 0) return "Error: no test assigned";
            if (f.Running) return "Error: test already running";
            f.Samples.Clear();
            f.StopReason = 0;
            f.Running = true;
            return "Test started";
        }

        string StopTest(int frame)
        {
            if (!_frames[frame].Running) return "Error: no test running";
            EndTest(frame, StopUserPC);
            return "Test stopped";
        }

        string ClearData()
        {
            if (_frames.Any(f => f.Running)) return "Error: test running";
            foreach (Frame f in _frames)
            {
                f.Samples.Clear();
                f.StopReason = 0;
            }
            return "Test data cleared";
        }

        void TakeSamples(object state)
        {
            lock (_sync)
            {
                for (int i = 0; i < _frames.Length; i++)
                {
                    Frame f = _frames[i];
                    if (!f.Running) continue;
                    int n = f.Samples.Count;
                    // Displacement 0.05 mm a sample; a Marshall load rises to a 15 kN peak at 60%
                    // of the samples and falls, a CBR load rises with penetration towards 20 kN.
                    double displacement = n * 0.05;
                    double x = n / (0.6 * f.MaxSamples);
                    double load = f.IsMarshall ? 15.0 * x * Math.Exp(1.0 - x) : 20.0 * (1.0 - Math.Exp(-displacement / 3.0));
                    f.Samples.Add(new[] { (short)Math.Round(displacement / _scaling[i * 2 + 1]), (short)Math.Round(load / _scaling[i * 2]) });
                    if (f.Samples.Count >= f.MaxSamples)
                    {
                        EndTest(i, StopMaxPoints);
                    }
                }
            }
        }

        // Writes the test file into today's MM-dd-yy directory.
        void EndTest(int frame, int reason)
        {
            Frame f = _frames[frame];
            f.Running = false;
            f.StopReason = reason;
            DateTime now = DateTime.Now;
            string dir = Path.Combine(_dataFolder, now.ToString("MM-dd-yy", Inv));
            Directory.CreateDirectory(dir);
            List<string> lines = new List<string>
            {
                "Frame No.," + (frame + 1),
                "Units,SI",
                "Test type," + TestTypes[f.TestType],
                "Standard," + TestStds[(f.Info >> 5) & 0x07],
                "Samples," + f.Samples.Count,
                "Control value,Displacement (mm),Load (kN)"
            };
            for (int n = 0; n < f.Samples.Count; n++)
            {
                double displacement = f.Samples[n][0] * _scaling[frame * 2 + 1];
                double load = f.Samples[n][1] * _scaling[frame * 2];
                double control = f.IsMarshall ? n * 0.1 : displacement;
                lines.Add(string.Format(Inv, "{0:0.000},{1:0.000},{2:0.000}", control, displacement, load));
            }
            File.WriteAllLines(Path.Combine(dir, string.Format("F{0}{1:HHmmss}.CSV", frame + 1, now)), lines);
        }

        // From sample start, at most 251 samples: 0xAA 0x55, displacement and load counts
        // big-endian, then the CRC16 of all before it. The count line ends with CR alone.
        byte[] DataBlock(Frame f, int start)
        {
            int count = Math.Max(0, Math.Min(MaxBlockSamples, f.Samples.Count - start));
            byte[] block = new byte[4 + count * 4];
            block[0] = 0xAA;
            block[1] = 0x55;
            for (int i = 0; i < count; i++)
            {
                short[] sample = f.Samples[start + i];
                for (int j = 0; j < 2; j++)
                {
                    block[2 + i * 4 + j * 2] = (byte)(sample[j] >> 8);
                    block[3 + i * 4 + j * 2] = (byte)sample[j];
                }
            }
            ushort crc = DSULogger.CRC.CalcCRC16(ref block, 0, block.Length - 2);
            block[block.Length - 2] = (byte)(crc >> 8);
            block[block.Length - 1] = (byte)crc;
            byte[] line = Encoding.ASCII.GetBytes(block.Length + "\r");
            return line.Concat(block).ToArray();
        }

        // Directories named MM-dd-yy, oldest first; a directory's place here is its index.
        List<string> Directories()
        {
            SortedList<DateTime, string> dated = new SortedList<DateTime, string>();
            foreach (string dir in Directory.GetDirectories(_dataFolder))
            {
                DateTime date;
                if (DateTime.TryParseExact(Path.GetFileName(dir), "MM-dd-yy", Inv, DateTimeStyles.None, out date))
                    dated.Add(date, dir);
            }
            return dated.Values.ToList();
        }

        IEnumerable<string> Files(int dirIndex)
        {
            List<string> dirs = Directories();
            if (dirIndex < 0 || dirIndex >= dirs.Count) return new string[0];
            return Directory.GetFiles(dirs[dirIndex])
                .Where(f => Path.GetFileName(f).Contains(".CSV"))
                .OrderBy(f => File.GetLastWriteTime(f)).ThenBy(f => f);
        }

        // name is \dir\file; a file that does not exist has no lines.
        IEnumerable<string> FileLines(string name)
        {
            string path = Path.Combine(new[] { _dataFolder }.Concat(name.Split(new[] { '\\' }, StringSplitOptions.RemoveEmptyEntries)).ToArray());
            return File.Exists(path) ? File.ReadAllLines(path) : new string[0];
        }
    }
}
