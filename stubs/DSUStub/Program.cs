// Stand-in for the DSU, the two-frame materials testing unit that DSU Logger talks to over telnet.
// It is not the device: it speaks the protocol in ../shared/dsu-protocol.md from its own state.
using System;
using System.Globalization;
using System.Net;
using System.Threading;

namespace DSUStub
{
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: DSUStub.exe <data folder> [address] [info1 max1 info2 max2]");
                Console.Error.WriteLine("  address defaults to 127.0.0.1; info is a frame's R_TESTINFO hex word, max its sample count (at most 251)");
                Console.Error.WriteLine("  defaults: 25 200 2A 150 (frame 1 Marshall to BS, frame 2 CBR to BS)");
                return 1;
            }
            IPAddress address = IPAddress.Parse(args.Length > 1 ? args[1] : "127.0.0.1");
            ushort info1 = 0x25, info2 = 0x2A;
            int max1 = 200, max2 = 150;
            if (args.Length > 5)
            {
                info1 = ushort.Parse(args[2], NumberStyles.HexNumber);
                max1 = int.Parse(args[3]);
                info2 = ushort.Parse(args[4], NumberStyles.HexNumber);
                max2 = int.Parse(args[5]);
            }
            Stub stub = new Stub(args[0], address, info1, max1, info2, max2);
            stub.Start();
            Console.WriteLine("DSU stand-in listening on {0} port {1}, test files in {2}", address, Stub.Port, args[0]);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
