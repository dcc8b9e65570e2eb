/*
 * Declares the DSUComms contract for a connection to connect, disconnect, read and write lines or
 * blocks, clear input, and manage timeouts and errors, plus Telnet negotiation codes.
 */
using System.Net.Sockets;
using System.IO.Ports;

namespace DSULogger
{
    interface DSUComms
    {
        bool Connect(string[] connectionDetails);
        void Disconnect();
        bool IsConnected();
        void ClearReceiveBuffer();
        int ReadBlock(ref byte[] rxBlock, ushort len);
        string ReadLine();
        bool WriteLine(string str);
        string GetLastError();
        int GetTimeout();
        void SetTimeout(int timeout);
    }

    /// <summary>
    /// Telnet negotiation command bytes, where IAC introduces each command sequence.
    /// </summary>
    enum Verbs : int
    {
        WILL = 251,
        WONT = 252,
        DO = 253,
        DONT = 254,
        IAC = 255
    }

    enum Options : int
    {
        SGA = 3
    }
}
