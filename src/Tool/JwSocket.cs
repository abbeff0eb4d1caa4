/*
 * Wraps one TCP client socket for exchanging text with a server, and reconnects it when a send or
 * receive fails. JwConnect stores the IP and port it was given. JwCloseSocket closes the current
 * socket and, when asked, calls JwConnect again with those saved values; JwSend and JwReceive use
 * this as their recovery step. Timeouts arrive as strings of seconds and are turned into
 * microseconds for Socket.Poll. Outgoing text is encoded with Encoding.Default, and incoming bytes
 * are decoded as Shift-JIS.
 */
using System;
using System.Net.Sockets;
using System.Net;
using System.Threading;
using System.Text;

namespace Tool
{
	public class JwSocket
	{
        private Socket socket = null;

        /// <summary>
        /// Endpoint of the last JwConnect call, reused by JwCloseSocket to reconnect.
        /// </summary>
        private string sSaveIP = "";
        private string sSavePort = "";

		public JwSocket()
		{
		}
		/// <summary>
		/// サーバー接続
		/// </summary>
		public bool JwConnect(string sIP,string sPort)
		{
            sSaveIP = sIP;
            sSavePort = sPort;
			bool sRet = true;
			int errCode = 0;

			//Create a socket connection to the specified host on the specified port.
            socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

			if (socket.Connected)
			{
				return sRet;
			}
			try
			{
				IPAddress IP = IPAddress.Parse(sIP);
				int Port = Convert.ToInt32(sPort);
				IPEndPoint remote_ep = new IPEndPoint(IP, Port);
				socket.Connect(remote_ep);			
			}
            catch(SocketException sockE)
            {
                errCode = sockE.ErrorCode;
                //ネットワーク障害、何秒後にリトライ　
                if (sockE.ErrorCode != 10060)
                {
                    Thread.Sleep(10000);
                }
                Define.Log.WriteLog("JwConnect:" + sockE.ToString()); 
                Define.Log.WriteLog("JwConnectCode:" + sockE.ErrorCode.ToString()); 
                sRet = false;
            }
			finally
			{
                try
                {
                    // errCode stays 0 after a successful first connect, so this retry runs only
                    // after a caught SocketException.
                    if (errCode > 0 && errCode != 10060)
                    {
                        IPAddress IP = IPAddress.Parse(sIP);
                        int Port = Convert.ToInt32(sPort);
                        IPEndPoint remote_ep = new IPEndPoint(IP, Port);
                        socket.Connect(remote_ep);	
                        sRet = true;
                    }
                }
                catch
                {
                    sRet = false;
                }
				
			}
							
			return sRet;
		}
		/// <summary>
		/// サーバー送る
		/// </summary>
		public int JwSend(string sStr,int iLen,string timeout)
		{
			int ret=1;

			// Seconds to microseconds for Poll: "5" gives 5,000,000.
			int mtimeout =Convert.ToInt32(timeout) * 1000000;

			// Only the first iLen bytes of this buffer are sent, so callers pass a byte count no
			// larger than the encoded length.
			byte[] sByte= Encoding.Default.GetBytes(sStr);

			Define.Log.WriteLog("JwSend:" + sStr); 

			try
			{

				// If the socket is not writable within the timeout, it is closed and reconnected
				// before sending; a failed reconnect returns -1.
				if ( !socket.Poll( mtimeout , SelectMode.SelectWrite) )
				{
					if (!JwCloseSocket(true))
					{
						return -1;
					}
				}
				socket.Send( sByte ,0,iLen ,SocketFlags.None);
			}
			catch ( Exception ex)
			{
                try
                {
                    Define.Log.WriteLog("JwSend Error:" + ex.ToString()); 
                    //再接続
                    if (JwCloseSocket(true))
                    {
                        if (socket.Connected)
                        {
                            socket.Send(sByte, 0, iLen, SocketFlags.None);
                            ret = 1;
                        }
                        else
                        {
                            ret = -1;
                        }
                    }
                    else
                    {
                        ret = -1;
                    }
                }
                catch
                {
                    ret = -1;
                }
			}
			return ret;
		}
		/// <summary>
		/// サーバ受
		/// </summary>
		public string JwReceive(int iLen,string timeout)
		{
			
			// Up to iLen bytes are read into this fixed buffer, so iLen has to be 2048 or less.
			byte[] buffer= new byte[2048];
			string recv = "";
			int len = 0;
			int mtimeout = Convert.ToInt32(timeout) * 1000000;
			
			// 接続判定して受信を安定化する
			try
			{

                
				if ( socket.Connected)
				{

                    // With no data within the timeout, the connection is rebuilt and an empty
                    // string is returned, the same result every other failure here gives.
                    if (!socket.Poll(mtimeout, SelectMode.SelectRead))
                    {
                        JwCloseSocket(true);
                        return recv;
                    }
                    
                    // A socket that Poll reports readable but that has nothing available means the
                    // peer has closed, so the connection is rebuilt.
                    if (socket.Available > 0)
					{
						len = socket.Receive( buffer, 0, iLen, SocketFlags.None ) ;
					}
					else
					{
						JwCloseSocket(true);
						return recv;
					}

				}
                else
                {
                    JwCloseSocket(true);
                    return recv;
                }
			}
			catch ( Exception ex)
			{
				Define.Log.WriteLog("Receive Exception:" + ex.ToString()); 
				JwCloseSocket(true);
				len = -1;
			}

			if(len<0)
			{
				return recv;
			}
            recv = Encoding.GetEncoding("shift-jis").GetString(buffer,0,len);
			// A zero-length read decodes to an empty string and is handled like a remote close:
			// logged, then reconnected.
			if (recv.Length == 0)
			{
				Define.Log.WriteLog("JwReceive:Remote host shuts down" + "\r\n" + recv ); 
				JwCloseSocket(true);
			}
			else
				Define.Log.WriteLog("JwReceive:" + recv); 
			return recv;
		}
		/// <summary>
		/// サーバから切断
		/// </summary>
        public bool JwCloseSocket(bool restart)
		{
			bool ret = true;
			try
			{
				socket.Shutdown( SocketShutdown.Both );
			}
			catch(Exception ex)
			{
				Define.Log.WriteLog("JwCloseSocket:" + ex.ToString());
			}
            finally
            {
				socket.Close(); 
                //再接続
                if (restart)
                {
                    ret = JwConnect(sSaveIP, sSavePort);
                }
            }

			return ret;
		}

	}
}
