/*
 * Wraps the DSU's line-based text command protocol in typed calls. Each read or write sends one
 * command through _commsIfc and turns the reply into numbers, decoded status words, directory or
 * file listings, or a CRC-checked binary block. Connect with isTelnet set is what assigns the
 * link, so it must come before any command. All traffic is serialised on _commandLock, and the
 * multi-line readers hold it for the whole listing so another thread's command cannot interleave.
 * The nested SendCommand calls take the same lock again, which Monitor allows on the same thread.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace DSULogger
{
    public class DSUCommand
    {
        private DSUTelnet _telnet;
        /// <summary>
        /// Active link. It is null until Connect and after Disconnect, which is why IsConnected
        /// tests it first.
        /// </summary>
        private DSUComms _commsIfc;
        private object _commandLock;
        private Char[] _replyDelimiters;
        /// <summary>
        /// Receive buffer for ReadData; its 2048-byte length is the largest binary reply accepted.
        /// </summary>
        byte[] _rxBlock;

        public DSUCommand()
        {
            _telnet = new DSUTelnet();
            _commsIfc = null;
            _commandLock = new Object();
            _replyDelimiters = new Char[] { ' ', '\r' };
            _rxBlock = new byte[2048];
        }

        public Boolean Connect(Boolean isTelnet, String[] connectionInfo)
        {
            if (isTelnet)
            {
                _commsIfc = _telnet;
            }

            return (_commsIfc.Connect(connectionInfo));
        }

        public Boolean IsConnected()
        {
            return ((_commsIfc != null) &&  _commsIfc.IsConnected());
        }
        public void Disconnect()
        {
            if (_commsIfc != null)
            {
                _commsIfc.Disconnect();
                _commsIfc = null;
            }
        }

        /// <summary>
        /// Empties the receive buffer first, so leftover bytes from an earlier reply are not read
        /// as this answer. An empty reply, which ReadLine gives when nothing arrives within the
        /// timeout, counts as failure, although replyString is still set to "".
        /// </summary>
        public Boolean SendCommand(String command, out String replyString)
        {
            Boolean isOk;

            lock (_commandLock)
            {
                _commsIfc.ClearReceiveBuffer();

                isOk = _commsIfc.WriteLine(command);
                if (isOk)
                {
                    replyString = _commsIfc.ReadLine();
                    if (replyString == "")
                    {
                        isOk = false;
                    }
                }
                else
                {
                    replyString = null;
                }
            }
            return (isOk);
        }

        /// <summary>
        /// Splits on spaces and carriage returns and drops empty pieces, so "12 -3 40 7" gives four
        /// tokens. A reply of only spaces returns false, so callers may index tokens[0] whenever
        /// this returns true.
        /// </summary>
        public Boolean SendCommand(String command, out String[] tokens)
        {
            Boolean isOk = false;

            lock (_commandLock)
            {
                String reply = null;
                if (SendCommand(command, out reply))
                {
                    tokens = reply.Split(_replyDelimiters, StringSplitOptions.RemoveEmptyEntries);
                    if (tokens.Length > 0)
                    {
                        isOk = true;
                    }
                }
                else
                {
                    tokens = null;
                }
            }
            return (isOk);
        }

        /// <summary>
        /// Returns false if the reply is not a decimal Int32; TryParse then leaves param at 0.
        /// </summary>
        public Boolean SendCommand(String command, out Int32 param)
        {
            Boolean isOk = false;

            lock (_commandLock)
            {
                String reply = null;
                if (SendCommand(command, out reply))
                {
                    isOk = Int32.TryParse(reply, out param);
                }
                else
                {
                    param = 0;
                }
            }
            return (isOk);
        }

        /// <summary>
        /// With isHex the reply must be bare hex digits, so "1F" gives 31; NumberStyles.HexNumber
        /// rejects a "0x" prefix.
        /// </summary>
        public Boolean SendCommand(String command, out UInt32 param, Boolean isHex)
        {
            Boolean isOk = false;

            lock (_commandLock)
            {
                String reply = null;
                if (SendCommand(command, out reply))
                {
                    if (isHex)
                    {
                        isOk = UInt32.TryParse(reply, System.Globalization.NumberStyles.HexNumber, CultureInfo.InvariantCulture, out param);
                    }
                    else
                    {
                        isOk = UInt32.TryParse(reply, out param);
                    }
                }
                else
                {
                    param = 0;
                }
            }
            return (isOk);
        }

        /// <summary>
        /// Fills adcReadings[0..3] in DSU.Sensor order, so the array must hold at least four
        /// entries. A token that is not a valid Int16 makes the result false, and earlier entries
        /// may already have been written by then.
        /// </summary>
        public Boolean ReadADCChannels(ref Int16[] adcReadings)
        {
            String[] tokens =  null;
            Boolean isOk  = SendCommand("R_SEN", out tokens) && (tokens.Length >= ((Int32)DSU.Sensor.POSN_2 + 1));
            if (isOk)
            {
                try
                {
                    for (UInt16 i = (UInt16)DSU.Sensor.LOAD_1; i <= (UInt16)DSU.Sensor.POSN_2; i++)
                    {
                        adcReadings[i] = Convert.ToInt16(tokens[i]);
                    }
                }
                catch (Exception)
                {
                    isOk = false;
                }
            }
            return (isOk);
        }

        public Boolean ReadStatus(ref DSU.FrameStatus[] frameStatus, ref Int16[] adcReadings)
        {
            String[] tokens = null;
            // The reply must hold one hex status word per frame, followed by one decimal reading
            // per sensor, so at least six tokens; sensor i is token i + 2.
            Boolean isOk = SendCommand("R_STATUS", out tokens) && (tokens.Length >= (DSU.NUM_FRAMES + DSU.NUM_SENSORS));
            if (isOk)
            {
                try
                {
                    UInt16[] u16Status = new UInt16[DSU.NUM_FRAMES];

                    for (UInt16 i = 0; i < DSU.NUM_FRAMES; i++)
                    {
                        // Bit 15 is the running flag, bits 9-12 the StopReason and bits 0-8 the
                        // samples taken. For example, 0x8A05 decodes as running, reason 5
                        // (BREAK_DETECT) and 5 samples. samplesToTake is left untouched.
                        u16Status[i] = Convert.ToUInt16(tokens[i], 16);
                        frameStatus[i].isRunning = ((u16Status[i] & 0x8000) != 0);
                        frameStatus[i].stopReason = (DSU.StopReason)((u16Status[i] >> 9) & 0x0F);
                        frameStatus[i].samplesTaken = (UInt16)(u16Status[i] & 0x1FF);
                    }
                    for (UInt16 i = 0; i < DSU.NUM_SENSORS; i++)
                    {
                        adcReadings[i] = Convert.ToInt16(tokens[i + DSU.NUM_FRAMES]);
                    }
                }
                catch (Exception)
                {
                    isOk = false;
                }
            }
            return (isOk);
        }

        public Boolean ReadUnits(ref Units.Setting units)
        {
            String[] tokens;
            Boolean isOk = SendCommand("R_UNITS", out tokens);

            if (isOk)
            {
                // Only the first character of the first token is checked. Any other code leaves
                // units unchanged and returns false.
                switch (tokens[0][0])
                {
                    case '0':
                        units = Units.Setting.Metric;
                        break;
                    case '1':
                        units = Units.Setting.Imperial;
                        break;
                    case '2':
                        units = Units.Setting.SI;
                        break;
                    default:
                        isOk = false;
                        break;
                }
            }
            return (isOk);
        }

        /// <summary>
        /// sensorScaling is null if the command fails or the reply has fewer than four tokens, and
        /// in that short case isOk is still true. Values are parsed with the invariant culture, so
        /// '.' is the decimal point whatever the PC's locale.
        /// </summary>
        public Boolean ReadScaling(out Single[] sensorScaling)
        {
            String[] tokens;
            Boolean isOk = SendCommand("R_SCALING", out tokens);
            Single[] scaling = null;
            if (isOk && tokens.Length >= DSU.NUM_SENSORS)
            {
                scaling = new Single[DSU.NUM_SENSORS];
                try
                {
                    for (Int32 i = 0; i < DSU.NUM_SENSORS; i++)
                    {
                        scaling[i] = Convert.ToSingle(tokens[i], CultureInfo.InvariantCulture);
                    }
                }
                catch (Exception)
                {
                    isOk = false;
                }
            }
            sensorScaling = scaling;
            return (isOk);
        }

        public Boolean ReadTestInfo(out DSU.TestInfo[] testInfo)
        {
            testInfo = new DSU.TestInfo[DSU.NUM_FRAMES];
            String[] tokens;
            Boolean isOk = SendCommand("R_TESTINFO", out tokens);
            // testInfo was allocated before the command, so it is never null. With fewer than four
            // tokens its entries keep their default values while true is returned.
            if (isOk && tokens.Length >= 2*DSU.NUM_FRAMES)
            {
                try
                {
                    for (Int32 i = 0; i < DSU.NUM_FRAMES; i++)
                    {
                        // Tokens come in pairs per frame: a hex info word, then a decimal
                        // MaxSamples. The word holds FrameType in bits 0-1, TestType in bits 2-4
                        // and TestStd in bits 5-7, so 0x45 gives MARSHALL frame, MARSHALL test and
                        // ASTM.
                        UInt16 u16Info = Convert.ToUInt16(tokens[i * 2], 16);
                        testInfo[i].Frame = (DSU.FrameType)(u16Info & 0x03);
                        testInfo[i].Type = (DSU.TestType)((u16Info >> 2) & 0x07);
                        testInfo[i].Std = (DSU.TestStd)((u16Info >> 5) & 0x07);
                        testInfo[i].MaxSamples = Convert.ToUInt16(tokens[i * 2 + 1]);
                    }
                }
                catch
                {
                    isOk = false;
                }
            }
            return (isOk);
        }

        public Boolean ReadDirectories(out List<String> dirs, Boolean bRefresh)
        {
            Boolean isOk = false;
            lock (_commandLock)
            {
                String replyStr;

                // Download from the DSU
                Int32 timeout = _commsIfc.GetTimeout();
                // Each ReadLine of the listing waits up to 1000 ms; the saved timeout is restored
                // at the end on both paths.
                _commsIfc.SetTimeout(1000);
                if (SendCommand("R_ALLDIRS", out replyStr))
                {
                    List<String> dirList = new List<String>();
                    Char[] delim  = new Char[] { '-' };

                    // The first reply line is itself the first entry. Reading stops at "null", at
                    // an empty line (timeout) or at "END".
                    while ((replyStr != "null") && (replyStr != "") && (replyStr != "END"))
	                {
                        String[] tokens = replyStr.Split(delim);
                        // Only 8-character names that split on '-' into three parts, such as
                        // "AB-CD-EF", are kept; other lines are skipped without error.
                        if ((replyStr.Length == 8) &&(tokens.Length == 3))
                        {
                            dirList.Add(replyStr);
                        }
                        replyStr = _commsIfc.ReadLine();
	                }
                    dirs = dirList;
                    isOk = true;
                }
                else
                {
                    dirs = null;
                }
                _commsIfc.SetTimeout(timeout);
            }
            return (isOk);
        }

        /// <summary>
        /// Uses the same loop as ReadDirectories but with the default timeout. It keeps lines
        /// containing ".CSV", case-sensitive.
        /// </summary>
        public Boolean ReadFilelist(Int32 dirIdx, out List<String> files)
        {
            Boolean isOk = false;
            lock (_commandLock)
            {
                String replyStr;

                // Download from the DSU
                if (SendCommand("R_FILES " + dirIdx.ToString(), out replyStr))
                {
                    List<String> fileList = new List<String>();

                    while ((replyStr != "null") && (replyStr != "") && (replyStr != "END"))
                    {
                        if (replyStr.Contains(".CSV"))
                        {
                            fileList.Add(replyStr);
                        }
                        replyStr = _commsIfc.ReadLine();
                    }
                    files = fileList;
                    isOk = true;
                }
                else
                {
                    files = null;
                }
            }
            return (isOk);
        }

        /// <summary>
        /// Returns every line before the first line containing "EOF". A timeout also ends the read,
        /// and true is still returned with whatever lines arrived.
        /// </summary>
        public Boolean ReadFile(string filename, out List<String> contents)
        {
            Boolean isOk = false;
            lock (_commandLock)
            {
                String replyStr;

                // Download from the DSU
                if (SendCommand("R_FILE " + filename, out replyStr))
                {
                    List<String> fileContents = new List<String>();

                    while ((replyStr != "") && (!replyStr.Contains("EOF")))
                    {
                        fileContents.Add(replyStr);
                        replyStr = _commsIfc.ReadLine();
                    }
                    contents = fileContents;
                    isOk = true;
                }
                else
                {
                    contents = null;
                }
            }
            return (isOk);
        }

        /// <summary>
        /// Returns -1 if the command, the byte-count reply (which must be 4 to 2048) or the block
        /// read fails. It returns 0 if the block arrived but its length, header, CRC or the size of
        /// dataPoints rejects it; otherwise it returns the point count.
        /// </summary>
        public Int32 ReadData(Int32 frame, Int32 start, ref short[] dataPoints)
        {
            Int32 numPoints = -1;
            lock (_commandLock)
            {
                Int32 bytesToRead;

                // Download from the DSU
                if (SendCommand("R_DATA " + frame.ToString() + " " + start.ToString(), out bytesToRead) &&
                    (bytesToRead >= 4) && (bytesToRead <= _rxBlock.Length))
                {
                    Int32 bytesRead = _commsIfc.ReadBlock(ref _rxBlock, (UInt16)bytesToRead);
                    if (bytesRead == bytesToRead)
                    {
                        // CRC expected is transmitted as the last 2 bytes
                        numPoints = 0;
                        // The layout is a 0xAA 0x55 header, big-endian points, then a big-endian
                        // CRC. For 12 bytes that gives points in bytes 2-9 and the CRC in bytes
                        // 10-11, so numPoints = (12 - 4) / 2 = 4.
                        if ((bytesToRead % 4) == 0)
                        {
                            if ((_rxBlock[0] == 0xAA) && (_rxBlock[1] == 0x55))
                            {
                                // The CRC is computed from offset 0 with bytesRead - 2 and must
                                // equal the last two bytes taken high byte first.
                                UInt16 crcCalc = CRC.CalcCRC16(ref _rxBlock, 0, bytesRead - 2);
                                UInt16 crcExpect = (UInt16)((_rxBlock[bytesRead - 2] << 8) | _rxBlock[bytesRead - 1]);
                                if ((crcCalc == crcExpect) && (dataPoints != null) && (((bytesRead - 4) / 2) <= dataPoints.Length))
                                {
                                    numPoints = (bytesRead - 4) / 2;
                                    Int32 txPtr = 0x02;
                                    for (Int32 i = 0; i < numPoints; i++)
                                    {
                                        // Points are signed and high byte first, so 0xFF 0x38
                                        // gives -200.
                                        Int16 point = (Int16)((_rxBlock[txPtr] << 8) | _rxBlock[txPtr + 1]);
                                        dataPoints[i] = point;
                                        txPtr += 2;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return (numPoints);
        }

        /// <summary>
        /// A reply containing "Error:" is copied to errorMsg and returns false. On a comms failure
        /// errorMsg is left as it was.
        /// </summary>
        public Boolean StartTest(Int32 frame, ref String errorMsg)
        {
            String statusMsg;
            Boolean isOk = SendCommand("W_START " + frame.ToString(), out statusMsg);
            if (isOk)
            {
                if (statusMsg.Contains("Error:"))
                {
                    errorMsg = statusMsg;
                    isOk = false;
                }   
            }
            return (isOk);
        }

        public Boolean StopTest(Int32 frame, ref String errorMsg)
        {
            String statusMsg;
            Boolean isOk = SendCommand("W_STOP " + frame.ToString(), out statusMsg);
            if (isOk)
            {
                if (statusMsg.Contains("Error:"))
                {
                    errorMsg = statusMsg;
                    isOk = false;
                }
            }
            return (isOk);
        }

        /// <summary>
        /// Besides "Error:", a reply containing "COMMAND SYNTAX" also counts as failure.
        /// </summary>
        public Boolean ClearNVData(ref String errorMsg)
        {
            String statusMsg;
            Boolean isOk = SendCommand("NVCLR", out statusMsg);
            if (isOk)
            {
                if (statusMsg.Contains("Error:") || statusMsg.Contains("COMMAND SYNTAX"))
                {
                    errorMsg = statusMsg;
                    isOk = false;
                }
            }
            return (isOk);
        }

        /// <summary>
        /// For the Telnet link this text is set only by Connect.
        /// </summary>
        public String GetLastError()
        {
            return (_commsIfc.GetLastError());
        }
    }
}
