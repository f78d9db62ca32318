/*
 * Moves network events from socket and HTTP callback threads to whichever thread calls Update.
 * Producers take a MsgData from a pool, fill it and enqueue it under m_MsgQueueLock. Update first
 * lets every registered gate run, then drains the queue, dispatching each message to its own gate
 * and returning it to the pool. Close, connect and HTTP error events are built as JSON with cmd
 * and result fields, so handlers can read them like data messages.
 */
using LitJson;
using System;
using System.Collections.Generic;
namespace LNet
{

    public class MsgQueue : ISocketMsgDeal, IHttpMsgDeal
    {
        private static MsgQueue m_MsgQueueInst;
        static public MsgQueue Instance
        {
            get
            {
                if (m_MsgQueueInst == null) {
                    m_MsgQueueInst = new MsgQueue();
                }
                return m_MsgQueueInst;
            }
        }


        public void RegisterGate(Gate gate)
        {
            // Gates are keyed by GateType, so registering the same gate again replaces its entry
            // instead of adding a duplicate.
            m_Gates[gate.GateType] = gate;
        }

        public void Update()
        {
            // m_Gates is enumerated without a lock, so a RegisterGate call made from inside a
            // gate's Update would change it mid-loop and make the enumeration throw.
            foreach (KeyValuePair<int, Gate> gate in m_Gates)
            {
                gate.Value.Update();
            }
            MsgConsumer();
        }

        /// <summary>
        /// Cleared messages are dropped rather than returned to the pool.
        /// </summary>
        public void ClearMsgQueue()
        {
            lock (m_MsgQueueLock)
            {
                m_MsgQueue.Clear();
            }
        }

        private Queue<MsgData> m_MsgQueue = new Queue<MsgData>();
        private object m_MsgQueueLock = new object();
        private object m_MsgPoolLock = new object();
        private Dictionary<int, Gate>  m_Gates = new Dictionary<int, Gate>();
        private Queue<MsgData> m_MsgPool = new Queue<MsgData>();
        private MsgQueue()
        {
        }
        private void Push(MsgData msgData)
        {
            // Cleaning before pooling ensures that a reused object carries no previous gate, data
            // or handler.
            msgData.Clean();
            lock (m_MsgPoolLock)
            {

                m_MsgPool.Enqueue(msgData);
            }
        }

        /// <summary>
        /// The pool grows on demand: an empty pool allocates a new MsgData, and returned objects
        /// stay pooled.
        /// </summary>
        private MsgData Pop()
        {
            lock (m_MsgPoolLock)
            {
                if (m_MsgPool.Count == 0)
                {
                    return new MsgData();
                }
                else
                {
                    return m_MsgPool.Dequeue();
                }
            }
        }

        private void MsgProducer(MsgData msg)
        {
            lock (m_MsgQueueLock)
            {
                m_MsgQueue.Enqueue(msg);
            }
        }

        /// <summary>
        /// Takes one message per lock, so producers wait only briefly and OnDispatcher runs outside
        /// the lock. Messages that a handler enqueues are handled in the same pass, because the
        /// loop stops only when the queue is empty.
        /// </summary>
        private void MsgConsumer()
        {
            while (true)
            {
                MsgData msg = null;
                lock (m_MsgQueueLock)
                {
                    if (m_MsgQueue.Count == 0)
                    {

                        break;
                    }
                    msg = m_MsgQueue.Dequeue();
                }
                // Dispatches through the gate stored in the message rather than the registered
                // set.
                msg.Gate.OnDispatcher(msg);
                // The message is recycled right after dispatch, so a handler must not keep a
                // reference to it.
                Push(msg);
            }
        }





        public void OnRecvData(Gate gate, uint msgId, byte[]  msg)
        {
            MsgData msgData = Pop();
            msgData.Init(gate, (int)msgId, msg);
            // The gate's own OnRecvData sees the message on the receiving thread before it is
            // queued for Update.
            gate.OnRecvData(msgData);
            MsgProducer(msgData);
        }
        public void OnClose(Gate gate, ENetError netError, string eMsg)
        {
            JsonData json = new JsonData();
            json[NetConst.STR_CMD] = NetConst.OnSocketCloseMsg;

            JsonData result = new JsonData();
            result["ENetError"] = netError.ToString();
            result["eMsg"] = eMsg;
            json[NetConst.STR_RESULT] = result;

            MsgData msgData = Pop();
            // Close events use id 0, the same value as MsgType.OnClose.
            msgData.Init(gate, 0, json);
            MsgProducer(msgData);
        }

        public void OnConnect(Gate gate)
        {
            MsgData msgData = Pop();
            JsonData json = new JsonData();
            json[NetConst.STR_CMD] = NetConst.OnSocketConnect;
            msgData.Init(gate, (int)MsgType.OnConnect, json);
            MsgProducer(msgData);
        }

        public void OnRecvData(Gate gate, HttpSession session, byte[] data)
        {
            MsgData msgData = Pop();
            // Replies use the session index as the id and carry the session's OnMsgDeal handler.
            msgData.Init(gate, session.Index, data);
            msgData.OnHttpMsgDeal = session.OnMsgDeal;
            MsgProducer(msgData);
        }

        public void OnExceptionMsg(Gate gate, HttpSession session, ENetError netError, string eMsg)
        {
            JsonData json = new JsonData();
            json[NetConst.STR_CMD] = NetConst.OnHttpErrorMsg;

            JsonData result = new JsonData();
            result["ENetError"] = netError.ToString();
            result["eMsg"] = eMsg;
            json[NetConst.STR_RESULT] = result;

            MsgData msgData = Pop();
            msgData.Init(gate, session.Index, json);
            msgData.OnHttpMsgDeal = session.OnMsgDeal;
            msgData.IsHttpException = true;
            MsgProducer(msgData);
        }
    }
}
