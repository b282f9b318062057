using System;
using System.Text;
using System.Net.Sockets;
using System.Net;
using System.IO;
using System.Timers;

namespace RFIDApplication.Common.Helper
{
    /// <summary>
    /// 功能描述：Socket连接类
    /// </summary>
    public class BytesSocket
    {
        /// <summary>
        /// 告警计时器
        /// </summary>
        System.Timers.Timer timer;

        /// <summary>
        /// Socket对象
        /// </summary>
        Socket socket;

        /// <summary>
        /// 服务器
        /// </summary>
        private string server = "";

        /// <summary>
        /// 端口
        /// </summary>
        private int port;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="_server">服务器</param>
        /// <param name="_port">端口</param>
        public BytesSocket(string _server, int _port)
        {
            // The 5-second timer watches the connect attempt and closes the socket if it is still
            // unconnected.
            server = _server;
            port = _port;
            timer = new System.Timers.Timer(5000);
            timer.Elapsed += new ElapsedEventHandler(this.OnTimedEvent);
        }

        /// <summary>
        /// 连接服务器指定端口
        /// </summary>
        /// <param name="server">服务器IP</param>
        /// <param name="port">端口号</param>
        /// <returns>是否成功</returns>
        private bool ConnectSocket(string server, int port)
        {
            // The server must be a literal IP address. IPAddress.Parse throws on a host name.
            IPAddress ip = IPAddress.Parse(server);
            IPEndPoint point = new IPEndPoint(ip, port);
            socket = new Socket(point.AddressFamily, SocketType.Stream,
                                ProtocolType.Tcp);
            // Send and receive each time out after 10 seconds, so a silent peer raises an
            // exception instead of blocking forever.
            socket.SetSocketOption(SocketOptionLevel.Socket,
                            SocketOptionName.SendTimeout, 10000);
            socket.SetSocketOption(SocketOptionLevel.Socket,
                            SocketOptionName.ReceiveTimeout, 10000);
            // The timer starts before Connect, so it can close a connect that hangs.
            timer.Start();
            try
            {
                socket.Connect(point);
            }
            catch (System.Exception)
            {
                timer.Enabled = false;
                socket.Close();
                return false;
            }
            return true;
        }

        /// <summary>
        /// 通过Socket发送并获取返回结果
        /// </summary>
        /// <param name="server">IP地址</param>
        /// <param name="port">端口号</param>
        /// <param name="request">发送数据</param>
        /// <returns>返回数据集合</returns>
        public string SocketSendReceive(string server, int port, string request)
        {
            //生成CRC32校验码
            ulong ulCrc32 = CRC32.GetCRC32(request);

            //将发送数据添加校验码
            request += "~";
            // The frame is request, then "~", then the CRC32 in lowercase hex, then a newline. For
            // example, a CRC of 255 is sent as "~ff".
            request += ulCrc32.ToString("x"); //16进制
            request += "\n";

            //从request字符串获取字节
            Byte[] RequestBytes = System.Text.Encoding.Default.GetBytes(request);

            //创建文件保存接收到的数据
            string strFileName = ".\\RecvFile\\" + System.DateTime.Now.ToString("yyyyMMddhhmmss") + ".txt";
            // Replies go into a temporary file named after the current second.
            if (!System.IO.Directory.Exists(".\\RecvFile")) //建立接收数据临时文件夹 及时删除接收的数据文件
            {
                System.IO.Directory.CreateDirectory(".\\RecvFile");
            }
            FileStream fs = new FileStream(strFileName, FileMode.Create);

            //连接服务器
            if (!ConnectSocket(server, port))
            {
                //连接服务器失败
                MessageHelper.MsgInfo("与工业管理机连接失败！请检查参数设置并保证与工业管理机连接成功！");
                fs.Close();
                File.Delete(strFileName);
                return "";
            }

            if (socket.Connected)
            {
                try
                {
                    //发送数据
                    socket.Send(RequestBytes, RequestBytes.Length, SocketFlags.None);
                    //将每次从服务器接收的数据保存到文件中
                    int count = 0;
                    // The loop reads until the peer closes the connection and Receive returns 0. A
                    // reply therefore ends only when the server closes the socket.
                    do
                    {
                        Byte[] receiveBytes = new Byte[1024];
                        count = socket.Receive(receiveBytes);
                        // Only the bytes actually received are written, because a chunk can be
                        // shorter than the 1024-byte buffer.
                        fs.Write(receiveBytes, 0, count);
                    }
                    while (count > 0);
                }
                catch (Exception ex)
                {
                    MessageHelper.MsgError(ex.Message);
                }
                finally
                {
                    // The file and the socket are closed before the file is reopened for reading, even
                    // after a receive error. Whatever was received up to that point is then returned.
                    fs.Close();
                    socket.Close();
                }

                // 从文件中读取数据
                StreamReader m_reader = new StreamReader(strFileName, Encoding.Default);
                string result;
                try
                {
                    // The file is decoded with the same Encoding.Default that encoded the request.
                    result = m_reader.ReadToEnd();//接收到的字符数据       
                    return result;
                }
                catch (Exception ex)
                {
                    MessageHelper.MsgError(ex.Message);
                    return "";
                }
                finally
                {
                    m_reader.Close();
                    // The temporary file is deleted once it has been read, whether or not the read
                    // succeeded.
                    File.Delete(strFileName);//删除读取到的文件
                }
            }
            return "";
        }

        /// <summary>
        /// 告警计时器事件，5秒后检测Socket是否已连接，未连接则关闭Socket，并停止计时器
        /// </summary>
        /// <param name="source">事件对象</param>
        /// <param name="e">计时器数据</param>
        public void OnTimedEvent(object source, ElapsedEventArgs e)
        {
            // Runs on a timer thread 5 seconds after the timer starts. An unconnected socket is
            // closed, which ends a pending Connect.
            if (!socket.Connected)
            {
                socket.Close();
                // The timer is only stopped, not disposed, so this instance's later connects can
                // start it again.
                timer.Enabled = false;
                return;
            }
            timer.Enabled = false;
        }
    }
}
