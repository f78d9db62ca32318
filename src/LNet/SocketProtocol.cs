/*
 * Frames a text-header protocol on top of LNSocket. Every frame starts with four characters
 * holding a hex number. The first frame from the server is only such a header: its value becomes
 * the Security seed, and it is announced as an OnFirstMsg message with no data. Later headers give
 * the body length, and each body is decoded and handed to the ISocketMsgDeal as an Others message.
 * Request builds outgoing frames the same way. rspHead and m_ReadState carry a partly read frame
 * across receive callbacks.
 */
using System;
using System.Text;
using System.Collections.Generic;

namespace LNet
{
    public struct RspHead
    {
        public int PackSize;
        public ushort MsgId;

        public void Reset()
        {
            PackSize = 0;
            MsgId = 0;
        }
    };

    public class LNSocketMsg : LNSocket
    {
        /// <summary>
        /// The largest frame accepted, header included. It equals the 60 KB receive buffer, so any
        /// accepted frame fits in it.
        /// </summary>
        private const int MaxPackSize = 61440;
        public const int HEADER_SIZE = 4;

        private RspHead rspHead;
        private const int READ_HEAD = 1;
        private const int READ_DATA = 2;

      
        private ISocketMsgDeal m_MsgDeal; 
        private Gate m_gate;

        private Security m_Security;
        private int m_ReadState = READ_HEAD;
        public LNSocketMsg(Gate gate,ISocketMsgDeal msgDeal)
        {
            Reset();
            m_MsgDeal = msgDeal;
            m_gate = gate;
        }

        public void SetSecurity(Security security)
        {
            m_Security = security;
        }
        private void Reset()
        {
            rspHead.Reset();
            m_ReadState = READ_HEAD;
        }

        protected override void OnConnect()
        {
            base.OnConnect();
            m_MsgDeal.OnConnect(m_gate);

        }

        protected override void OnClose(ENetError socketError, string errMsg)
        {
            base.OnClose(socketError, errMsg);
            m_MsgDeal.OnClose(m_gate, socketError, errMsg);
            m_gate = null;
        }

        System.Text.StringBuilder m_stringBuild = new System.Text.StringBuilder();

        protected override void OnData()
        {
            // Loops so that several frames from one read are all handled. Each pass consumes a
            // frame, closes, or returns after asking for more bytes.
            while (m_RecvSize > 0)
            {
                switch (m_ReadState)
                {
                    case READ_HEAD:
                        if (m_RecvSize >= HEADER_SIZE)
                        {
                            if(m_Security == null)
                            {
                                byte[] tmpByte = new byte[4];
                                Array.Copy(m_RecvBuffer, 0, tmpByte, 0, HEADER_SIZE);
                                // Handshake: the four header characters are parsed as hex, so
                                // "00ff" gives a seed of 255. Non-hex text throws, and
                                // ReceiveCallback's handler closes with Abort.
                                int seed = Convert.ToInt32(Encoding.UTF8.GetString(tmpByte), 16);
                                m_Security = new Security(seed);  

                                // A PackSize of zero lets the handshake pass the size check below.
                                // The state stays READ_HEAD, so the next four bytes are read as a
                                // length header.
                                rspHead.PackSize = 0;
                                m_MsgDeal.OnRecvData(m_gate, (ushort)MsgType.OnFirstMsg, null);
                                RemoveOnePack((uint)HEADER_SIZE);
                            }
                            else 
                            {
                                byte[] packSizeByte = new byte[HEADER_SIZE];
                                Array.Copy(m_RecvBuffer, 0, packSizeByte, 0, HEADER_SIZE);
                                string packSizeStr = Encoding.UTF8.GetString(packSizeByte);
                                // For example, "0010" means a 16-byte body in a 20-byte frame.
                                rspHead.PackSize = Convert.ToInt32(packSizeStr, 16);
                                m_ReadState = READ_DATA; 
                            }
                             
                            // Header plus body must fit MaxPackSize. For example, "ffff" gives
                            // 65539 and closes the connection.
                            int packTotalSize = rspHead.PackSize + HEADER_SIZE;
                            if (packTotalSize > MaxPackSize || packTotalSize < HEADER_SIZE)
                            {
                                Close(ENetError.ReceiveFail, "[LNSocketMsg:OnData]read head pack size err!");
                                return;
                            }
                        }
                        else
                        {
                            Receive();
                            return;
                        }
                        break;

                    case READ_DATA:
                        uint dataPackSize = (uint)rspHead.PackSize + HEADER_SIZE;
                        // Repeats the limit check using the literal 61440, which is the same value
                        // as MaxPackSize.
                        if (dataPackSize > 61440)
                        {
                            Close(ENetError.ReceiveFail, "[LNSocketMsg:OnData]read data pack size err!");
                            return;
                        }
                        // Waits until the whole frame is buffered, and a frame split across reads
                        // resumes here. The header bytes stay at the buffer start until
                        // RemoveOnePack, which is why the body is copied from index HEADER_SIZE.
                        if (m_RecvSize >= dataPackSize)
                        {
                            // A zero-length frame is consumed without being dispatched.
                            if (rspHead.PackSize > 0)
                            {
                                byte[] data = new byte[rspHead.PackSize];
                                Array.Copy(m_RecvBuffer, HEADER_SIZE, data, 0, rspHead.PackSize);
                                byte[] data1 = m_Security.Decode(data, rspHead.PackSize);
                                m_MsgDeal.OnRecvData(m_gate, (ushort)MsgType.Others, data1);
                            }
                            RemoveOnePack(dataPackSize);
                        }
                        else
                        {
                            Receive();
                            return;
                        }
                        break;
                }
            }
            // The buffer is drained, so the next read starts. Every non-closing exit re-arms
            // Receive, which keeps one read outstanding.
            Receive();
        }

        /// <summary>
        /// Shifts leftover bytes to the front so that the next frame starts at index 0, and
        /// Array.Copy handles the overlap within one array. For example, holding 50 bytes and
        /// removing a 20-byte frame moves 30 bytes down.
        /// </summary>
        private void RemoveOnePack(uint packSize)
        {
            m_RecvSize -= packSize;
            if (m_RecvSize > 0)
            {
                Array.Copy(m_RecvBuffer, packSize, m_RecvBuffer, 0, m_RecvSize);
            }
            m_ReadState = READ_HEAD;
        }

        //四位的头，16进制数
        //数据体为字节
        public void Request(byte[] bytes)
        {
            if (bytes == null)
            {
                UnityEngine.Debug.LogError("bytes=null");
                return;
            }


            // The hex length is left-padded with zeros to four characters: 300 bytes gives "12c",
            // then "012c".
            string packSizeStr = Convert.ToString(bytes.Length, 16);
            m_stringBuild.Remove(0, m_stringBuild.Length);
            for (int i = 0, j = HEADER_SIZE - packSizeStr.Length; i < j; i++)
            {
                m_stringBuild.Append('0');
            }
            m_stringBuild.Append(packSizeStr);

            byte[] headByte = System.Text.Encoding.UTF8.GetBytes(m_stringBuild.ToString());

            // Without a seed the handshake has not arrived yet, so nothing is sent.
            if (m_Security == null)
            {
                UnityEngine.Debug.LogWarning("m_Security=null");
                return;
            }
            // The header was built from the length before encryption, while the frame size below
            // uses the array Encrypt returns.
            bytes = m_Security.Encrypt(bytes);
            byte[] netData = new byte[HEADER_SIZE + bytes.Length];

            // Copies the header right-aligned into the first four bytes of the frame.
            int headIndex = headByte.Length - 1;
            int netDataIndex = HEADER_SIZE - 1;
            while (headIndex >= 0)
            {
                netData[netDataIndex] = headByte[headIndex];
                headIndex--;
                netDataIndex--;
            }
            Array.Copy(bytes, 0, netData, HEADER_SIZE, bytes.Length);


            // The frame waits behind any frame already in flight.
            Send(netData);

        }


    }
}
