/*
 * Implements the DSUComms link as a Telnet session on TCP port 23. Connect performs the DSU's
 * username and password exchange. After that, WriteLine sends CR-terminated ASCII and ReadLine
 * collects characters up to a CR, dropping LFs and answering option negotiation inline through
 * ParseRxString. ReadLine and ReadBlock poll Available every 10 ms and stop once no byte has
 * arrived for _timeOutMs, so a slow reply comes back short instead of throwing. ClearReceiveBuffer
 * discards whatever has already arrived before a new command.
 */
using System;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace DSULogger
{
    internal class DSUTelnet : DSUComms
    {
        private TcpClient _tcpSocket;
        private String _lastErrorMsg;
        /// <summary>
        /// Inactivity limit in milliseconds for ReadLine and ReadBlock. It is 500 by default and is
        /// changed through SetTimeout.
        /// </summary>
        private Int32 _timeOutMs;
        /// <summary>
        /// Scratch space that ClearReceiveBuffer reads into and discards.
        /// </summary>
        private Byte[] _dumpBuffer;

        public DSUTelnet()
        {
            _tcpSocket = null;
            _timeOutMs = 500;
            _lastErrorMsg = "";
            _dumpBuffer = new byte[1024];
        }

        public Boolean Connect(String[] connectionDetails)
        {
            Boolean ok = false;

            try
            {
                // connectionDetails holds the host, user name and password in elements 0-2.
                _tcpSocket = new TcpConnect(connectionDetails[0], 23, 2000).Connect();
                if (_tcpSocket != null)
                {
                    // Disables Nagle batching, so each short command line is sent at once.
                    _tcpSocket.NoDelay = true;
                    String nameP = ReadLine();
                    if (nameP != null)
                    {
                        if (nameP.Contains("Username:"))
                        {
                            if (WriteLine(connectionDetails[1]))
                            {
                                String pwP = ReadLine();
                                if (pwP != null)
                                {
                                    if (pwP.Contains("Password:"))
                                    {
                                        if (WriteLine(connectionDetails[2]))
                                        {
                                            // The line after the password is read and discarded
                                            // whatever it says; reaching it counts as a successful
                                            // login.
                                            ReadLine();
                                            ok = true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    if (!ok)
                    {
                        _lastErrorMsg = "Invalid DSU response";
                    }
                }
                else
                {
                    _lastErrorMsg = "No response from DSU";
                }
            }
            catch (Exception ex)
            {
                _lastErrorMsg = ex.Message;
            }
            // Any failure, including an exception, closes and drops the socket, so IsConnected
            // then reports false.
            if (!ok)
            {
                if (_tcpSocket != null)
                {
                    _tcpSocket.Close();
                    _tcpSocket = null;
                }
            }
            return (ok);
        }

        public void Disconnect()
        {
            if (_tcpSocket != null)
            {
                _tcpSocket.Close();
                _tcpSocket = null;
            }
        }

        public Boolean IsConnected()
        {
            return ((_tcpSocket != null) && (_tcpSocket.Connected));
        }

        /// <summary>
        /// Reads in chunks of up to 1024 bytes until Available is 0. Bytes still in flight after it
        /// returns are not removed.
        /// </summary>
        public void ClearReceiveBuffer()
        {
            while (true)
            {
                if (_tcpSocket.Available > 0)
                {
                    Int32 avail = _tcpSocket.Available;
                    _tcpSocket.GetStream().Read(_dumpBuffer, 0, Math.Min(_dumpBuffer.Length, avail));
                }
                else break;
            }
        }

        /// <summary>
        /// Copies raw bytes into rxBlock from index 0, with no Telnet IAC handling, until len bytes
        /// arrive or none arrive within _timeOutMs. The count returned may be short, and it is 0
        /// when not connected.
        /// </summary>
        public Int32 ReadBlock(ref Byte[] rxBlock, UInt16 len)
        {
            Int32 totalRead = 0;

            if (_tcpSocket.Connected)
            {
                do
                {
                    if (_tcpSocket.Available > 0)
                    {
                        Int32 fill = Math.Min(_tcpSocket.Available, len - totalRead);
                        Int32 numRead = _tcpSocket.GetStream().Read(rxBlock, totalRead, fill);
                        totalRead += numRead;
                        if (totalRead >= len)
                        {
                            break;
                        }
                    }
                    Int32 ticks = Environment.TickCount;
                    // Waits for more data; the outer loop goes on only if some arrived before the
                    // timeout.
                    while ((Environment.TickCount - ticks) < _timeOutMs)
                    {
                        if (_tcpSocket.Available == 0)
                        {
                            Thread.Sleep(10);
                        }
                        else break;
                    }
                } while (_tcpSocket.Available > 0);
            }
            return (totalRead);
        }

        /// <summary>
        /// Returns null only when disconnected. On timeout it returns whatever text has gathered,
        /// possibly "". For "OK\r\n" it yields "OK"; the LF stays queued and is skipped by the next
        /// read.
        /// </summary>
        public String ReadLine()
        {
            String rxLine = null;
            if (_tcpSocket.Connected)
            {
                StringBuilder rxString = new StringBuilder(32);

                do
                {
                    if (ParseRxString(rxString))
                    {
                        break;
                    }
                    Int32 ticks = Environment.TickCount;
                    while ((Environment.TickCount - ticks) < _timeOutMs)
                    {
                        if (_tcpSocket.Available == 0)
                        {
                            Thread.Sleep(10);
                        }
                        else break;
                    }
                } while (_tcpSocket.Available > 0);

                rxLine = rxString.ToString();
            }
            return (rxLine);
        }

        public Boolean WriteLine(string str)
        {
            Boolean writeOk = _tcpSocket.Connected;
            if (writeOk)
            {
                // A lone CR ends a command, matching what ParseRxString treats as end of line.
                // ASCII encoding turns any non-ASCII character into '?'.
                str += '\r';
                Byte[] byteArray = System.Text.Encoding.ASCII.GetBytes(str);
                try
                {
                    _tcpSocket.GetStream().Write(byteArray, 0, byteArray.Length);
                }
                catch (Exception)
                {
                    writeOk = false;
                }
            }

            return (writeOk);
        }

        /// <summary>
        /// Consumes only bytes already available and returns true when a CR is read, leaving later
        /// bytes queued. Partial text stays in rxString across calls.
        /// </summary>
        private Boolean ParseRxString(StringBuilder rxString)
        {
            Boolean done = false;

            while (!done && (_tcpSocket.Available > 0))
            {
                Int32 nextChar = _tcpSocket.GetStream().ReadByte();

                if (nextChar == -1)
                {
                    continue;
                }

                switch (nextChar)
                {
                    case (Int32)Verbs.IAC:          // Telnet command next
                        Int32 telnetCmd = _tcpSocket.GetStream().ReadByte();
                        // Any other byte after IAC is dropped together with the IAC.
                        switch (telnetCmd)
                        {
                            // IAC IAC stands for a literal 255 byte in the data.
                            case (Int32)Verbs.IAC:          // Escaped
                                rxString.Append((Char)telnetCmd);
                            break;

                            // Option negotiation is answered by agreeing only to SGA and
                            // refusing every other option: WILL/DO for SGA, and WONT/DONT for
                            // the rest.
                            case (Int32)Verbs.WILL:           // Option negotiation
                            case (Int32)Verbs.WONT:
                            case (Int32)Verbs.DO:
                            case (Int32)Verbs.DONT:
                                // For example, IAC DO SGA is answered with IAC WILL SGA, and IAC
                                // WILL ECHO with IAC DONT ECHO.
                                Int32 opt = _tcpSocket.GetStream().ReadByte();
                                if (opt != -1)
                                {
                                    _tcpSocket.GetStream().WriteByte((byte)Verbs.IAC);
                                    if (opt == (Int32)Options.SGA)
                                    {
                                        _tcpSocket.GetStream().WriteByte((byte)((telnetCmd == (Int32)Verbs.DO) ? Verbs.WILL : Verbs.DO));
                                    }
                                    else
                                    {
                                        _tcpSocket.GetStream().WriteByte((byte)((telnetCmd == (Int32)Verbs.DO) ? Verbs.WONT : Verbs.DONT));
                                    }
                                    _tcpSocket.GetStream().WriteByte((byte)opt);
                                }
                                break;
                        }
                        break;

                    default:            // Must be a character
                        done = (nextChar == '\r');
                        if (!done && (nextChar != '\n'))
                        {
                            rxString.Append((Char)nextChar);
                        }
                        break;
                }
            }
            return (done);
        }

        public String GetLastError()
        {
            return (_lastErrorMsg);
        }

        /// <summary>
        /// ReadDirectories uses this and SetTimeout to lengthen the timeout for one listing and
        /// then restore it.
        /// </summary>
        public Int32 GetTimeout()
        {
            return (_timeOutMs);
        }

        public void SetTimeout(Int32 timeout)
        {
            _timeOutMs = timeout;
        }
    }
}
