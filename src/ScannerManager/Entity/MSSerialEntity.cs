/*
 * Wraps one serial port, driven through the MSComm COM control, as a barcode source. The
 * constructor turns a semicolon-separated parameter string into a port number and line settings.
 * The read methods pull characters from the control into the _recvBarcode accumulator and cut
 * complete barcodes off at each CR LF pair. Text after the last CR LF stays in the accumulator, so
 * all read methods share it and their calls interleave. The open, close, read and clear methods
 * lock on the control object.
 */
using System;

namespace RFIDApplication.Common.Helper.ScannerManager.Entity
{
    public class MSSerialEntity
    {
        private string serialCode     = null;
        private string serialName     = null;
        private  MSCommLib.MSCommClass _msComm  = null;
        private string serialState    = null;//state '0' is lose efficacy
        public string RecvBarcode
        {
            get { return _recvBarcode; }
            set { _recvBarcode = value; }
        }
        /// <summary>
        /// Accumulates received text across calls and holds any partial barcode that follows the
        /// last CR LF.
        /// </summary>
        private string _recvBarcode = "";
        public MSSerialEntity(string code, string name, string paras, string state)
        {
            try
            {
                serialCode = code;
                serialName = name;
                serialState = state;

                string[] setting;
                string commportStr, settingStr, handshakingStr, sdatabitStr, sstopbitStr;
                // Expects at least five fields: port name, speed, data bits, stop bits and
                // handshake. For "COM3;9600;8;1;None" the port number is 3 (the text after the
                // first three characters), Settings becomes "9600,N,8,1" and handshaking is none.
                // Fewer fields throw IndexOutOfRangeException.
                setting = paras.Split(new Char[] { ';' });
                _msComm = new MSCommLib.MSCommClass();
                commportStr = setting[0].Trim();
                _msComm._CommPort = Convert.ToInt16(commportStr.Substring(3, commportStr.Length - 3));
                settingStr = setting[1].Trim();
                // Parity is always N, because no field of the parameter string sets it.
                string parityStr = "N";
                // An unrecognised handshake name leaves the control's handshaking unchanged.
                switch (setting[4].Trim())
                {
                    case "None":
                        _msComm.Handshaking = MSCommLib.HandshakeConstants.comNone;
                        break;
                    case "XOnXOff":
                        _msComm.Handshaking = MSCommLib.HandshakeConstants.comXOnXOff;
                        break;
                    case "RequestToSend":
                        _msComm.Handshaking = MSCommLib.HandshakeConstants.comRTS;
                        break;
                    case "RequestToSendXOnXOff":
                        _msComm.Handshaking = MSCommLib.HandshakeConstants.comRTSXOnXOff;
                        break;
                }

                sdatabitStr = setting[2].Trim();
                sstopbitStr = "";
                // An unrecognised stop-bit value leaves sstopbitStr empty, so Settings ends with a
                // trailing comma.
                switch (setting[3].Trim())
                {
                    case "0":
                        sstopbitStr = "0";
                        break;
                    case "1":
                        sstopbitStr = "1";
                        break;
                    case "1.5":
                        sstopbitStr = "1.5";
                        break;
                    case "2":
                        sstopbitStr = "2";
                        break;
                }

                _msComm.Settings = settingStr + "," + parityStr + "," + sdatabitStr + "," + sstopbitStr;
                _msComm.OutBufferSize = 4096;
                _msComm.InBufferSize = 4096;

            }
            catch (Exception e)
            {
                throw e;
            }

        }

        public string GetName()
        {
            return this.serialName;
        }

        public string GetCode()
        {
            return this.serialCode;
        }

        public void OpenSerial()
        {
            lock (_msComm)
            {
                if (!_msComm.PortOpen)
                {
                    try
                    {
                        _msComm.PortOpen = true;
                        // Discards anything already waiting in the control's input buffer, but
                        // does not clear _recvBarcode.
                        _msComm.InBufferCount = 0;//清空缓冲区
                    }
                    catch (System.IO.IOException ex)
                    {
                        throw new Exception(ex.Message);
                    }
                }
            }
        }

        public void CloseSerial()
        {
            lock (_msComm)
            {
                try
                {
                    if (_msComm.PortOpen)
                    {
                        _msComm.PortOpen = false;
                    }
                }
                catch (System.IO.IOException ex)
                {
                    throw new Exception(ex.Message);
                }
            }
        }

        public bool IsOpen()
        {
            return this._msComm.PortOpen;
        }

        public bool IsUsable()
        {
            // Any state other than "0" counts as usable. A null state throws
            // NullReferenceException here.
            if (this.serialState.Equals("0"))
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        //读取一个条码
        public string ReadBuffer()
        {
            lock (_msComm)
            {
                string result = "";
                try
                {
                    int dStart = System.Environment.TickCount;

                    #region  超时 200毫秒
                    // Polls every 50 ms until the accumulator holds a CR LF or 200 ms have passed.
                    // On timeout it returns an empty string and keeps the partial text for the
                    // next call. The lock is held the whole time, so other locked methods wait.
                    while (!this._recvBarcode.Contains("\r\n"))
                    {
                        if (_msComm.PortOpen && _msComm.InBufferCount > 0)
                        {
                            _recvBarcode += _msComm.Input.ToString();
                            int start = 0;
                            if ((start = _recvBarcode.IndexOf("\r\n")) >= 0)
                            {
                                // Returns the first line with its CR LF. For an accumulator of
                                // "A1\r\nB2", the result is "A1\r\n" and "B2" stays.
                                result = _recvBarcode.Substring(0, start) + "\r\n";
                                _recvBarcode = _recvBarcode.Substring(start + 2);
                                return result;
                            }
                        }

                        int dEnd = System.Environment.TickCount;

                        int elapsed = dEnd - dStart;
                        if (elapsed > 200)
                        {
                            return result;
                        }
                        System.Threading.Thread.Sleep(50);
                    }
                    #endregion

                    #region 原始解析部分
                    // Reached only when the accumulator already held a CR LF before any reading,
                    // so a barcode left over from an earlier read is returned without touching the
                    // port.
                    int index = 0;
                    if ((index = _recvBarcode.IndexOf("\r\n")) >= 0)
                    {
                        result = _recvBarcode.Substring(0, index) + "\r\n";
                        _recvBarcode = _recvBarcode.Substring(index + 2);
                        return result;
                    }
                    else
                    {
                        return result;
                    }
                    #endregion
                }
                catch (Exception e)
                {
                    throw e;
                }
            }
        }

        public string GetLastBarcodeFromCOMBuffer(ref string strRawCOMBuffer)
        {
            string rcmdBarcode = "";

            lock (_msComm)
            {
                try
                {
                    if (_msComm.PortOpen)
                    {
                        // Reads until the control's buffer is empty, pausing 100 ms after each
                        // read so that bytes still arriving are picked up in the same call.
                        while (_msComm.InBufferCount > 0)
                        {
                            _recvBarcode += _msComm.Input.ToString();
                            System.Threading.Thread.Sleep(100);
                        }
                    }
                    else
                    {
                        return "";
                    }

                    // The caller receives the whole accumulated text, including leftovers from
                    // earlier calls, before it is split.
                    strRawCOMBuffer = _recvBarcode;

                    if (_recvBarcode.Contains("\r\n"))
                    {
                        string[] vecInfrotech = _recvBarcode.Split(new string[] { "\r\n" }, System.StringSplitOptions.None);
                        // The second-to-last element is the newest complete barcode and the last
                        // element is the unterminated tail. "A\r\nB\r\nC" gives "B" and keeps "C",
                        // while "A\r\nB\r\n" gives "B" and keeps "". Earlier barcodes such as A
                        // are dropped, and the result has no CR LF.
                        rcmdBarcode = vecInfrotech[vecInfrotech.Length - 1 - 1];//最后一个barcode
                        _recvBarcode = vecInfrotech[vecInfrotech.Length - 1];//剩余的部分
                    }
                    else
                    {
                        return "";

                    }
                    return rcmdBarcode;
                }
                catch (Exception)
                {
                    // Any failure empties the accumulator and is reported as an empty result.
                    _recvBarcode = "";
                    return "";
                }
            }
        }

        public string ReadBufferAll()
        {
            lock (_msComm)
            {
                string result = "";
                try
                {
                    if (_msComm.PortOpen && _msComm.InBufferCount > 0)
                    {
                        _recvBarcode += _msComm.Input.ToString();

                        int index = 0;
                        // LastIndexOf returns every complete line at once, ending with the final
                        // CR LF: "A\r\nB\r\nC" yields "A\r\nB\r\n" and keeps "C". Nothing is
                        // returned unless new input arrived in this call, even if the accumulator
                        // already holds complete lines.
                        if ((index = _recvBarcode.LastIndexOf("\r\n")) >= 0)
                        {
                            result = _recvBarcode.Substring(0, index) + "\r\n";
                            _recvBarcode = _recvBarcode.Substring(index + 2, _recvBarcode.Length - index - 2);
                        }
                    }
                    return result;
                }
                catch (Exception e)
                {
                    throw e;
                }
            }
        }

        public string ReadExisting()
        {
            lock (_msComm)
            {
                string result = "";
                try
                {
                    if (_msComm.PortOpen && _msComm.InBufferCount > 0)
                    {
                        // Returns the raw received text and leaves _recvBarcode untouched, so it
                        // bypasses the barcode splitting.
                        result = _msComm.Input.ToString();
                    }
                    return result;
                }
                catch (Exception e)
                {
                    throw e;
                }
            }
        }
        public void ClearBuffer()
        {
            lock (_msComm)
            {
                try
                {
                    // Clears only the control's input buffer, so text already moved into
                    // _recvBarcode remains. Errors are ignored.
                    _msComm.InBufferCount = 0;
                }
                catch
                {
                }
            }
        }

        public void ClearBufferAll()
        {
            lock (_msComm)
            {
                try
                {
                    _msComm.InBufferCount = 0;
                    _recvBarcode = "";
                }
                catch
                {
                }
            }
        }

        public int GetCOMInBufferCount()
        {
            return _msComm.InBufferCount;

        }

    }
}
