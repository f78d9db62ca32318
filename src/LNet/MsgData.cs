/*
 * Holds one message in up to three forms: raw bytes, a string or parsed JSON. It converts between
 * them lazily and caches each result so that later reads reuse it. Each Init overload stores one
 * form, clears the others and records the gate, the id and the gate's current GateState. Clean
 * blanks the object so that MsgQueue can pool and reuse it. Replies to HTTP requests also carry a
 * handler and an exception flag.
 */
using LitJson;
using System.Text;

namespace LNet
{
    public class MsgData
    {
        private int m_id;
        private Gate m_gate;
        private int m_gateState;
        public MsgHandle OnHttpMsgDeal;
        public bool IsHttpException { get; internal set; }
        public int Id {  get { return m_id; } }
        public Gate Gate { get { return m_gate; } }
        public int GateState { get { return m_gateState; } }
        private byte[] m_data;
        private string m_dataStr;
        private JsonData m_dataJd;
        public void SetDataJd(JsonData jd)
        {
            m_dataJd = jd;
        }
        /// <summary>
        /// Returns cached bytes first. Otherwise it UTF-8 encodes DataStr, which itself serializes
        /// the JSON when that is the only form held. It returns null only when no form is set.
        /// </summary>
        public byte[] Data
        {
            get
            {
                if (m_data != null)
                {
                    return m_data;
                }
                if (DataStr != null)
                {
                    m_data = Encoding.UTF8.GetBytes(DataStr);
                    return m_data;
                }
                if (m_dataJd != null)
                {
                    m_dataStr = JsonMapper.ToJson(m_dataJd);
                    m_data = Encoding.UTF8.GetBytes(DataStr);
                    return m_data;
                }
                return null;
            }
        }

        /// <summary>
        /// Decodes cached bytes as UTF-8 or serializes the JSON with LitJson. The result is cached,
        /// so repeated reads return the same string instance.
        /// </summary>
        public string DataStr
        {
            get
            {
                if (m_dataStr != null)
                {
                    return m_dataStr;
                }
                if (m_data != null)
                {
                    m_dataStr = Encoding.UTF8.GetString(m_data, 0, m_data.Length);
                    return m_dataStr;
                }
                if (m_dataJd != null)
                {
                    m_dataStr = JsonMapper.ToJson(m_dataJd);
                    return m_dataStr;
                }
                return null;
            }
        }

        /// <summary>
        /// Parses DataStr with LitJson, so text that is not valid JSON makes this getter throw.
        /// </summary>
        public JsonData DataJs
        {
            get
            {
                if (m_dataJd != null)
                {
                    return m_dataJd;
                }
                if (DataStr != null)
                {
                    m_dataJd = JsonMapper.ToObject(DataStr);
                    return m_dataJd;
                }
                if (m_data != null)
                {
                    m_dataStr = Encoding.UTF8.GetString(m_data, 0, m_data.Length);
                    m_dataJd = JsonMapper.ToObject(DataStr);
                    return m_dataJd;
                }
                return null;
            }
        }

        public void Init(Gate gate, int id, byte[] data)
        {
            m_id = id;
            m_gate = gate;
            m_data = data;
            m_dataStr = null;
            m_dataJd = null;
            OnHttpMsgDeal = null;
            IsHttpException = false;
            // The gate must be non-null because its GateState is read here. Later AddState calls
            // on the gate do not change this copy.
            m_gateState = gate.GateState;
        }

        public void Init(Gate gate, int id, string dataStr)
        {
            m_id = id;
            m_gate = gate;
            m_dataStr = dataStr;
            m_data = null;
            m_dataJd = null;
            OnHttpMsgDeal = null;
            IsHttpException = false;
            m_gateState = gate.GateState;
        }

        public void Init(Gate gate, int id, JsonData dataJs)
        {
            m_id = id;
            m_gate = gate;
            m_dataStr = null;
            m_data = null;
            m_dataJd = dataJs;
            OnHttpMsgDeal = null;
            IsHttpException = false;
            m_gateState = gate.GateState;
        }


    
        /// <summary>
        /// An id and gate state of -1 mark an empty, pooled message.
        /// </summary>
        public void Clean()
        {
            m_id = -1;
            m_gate = null;
            m_dataStr = null;
            m_data = null;
            m_dataJd = null;
            OnHttpMsgDeal = null;
            IsHttpException = false;
            m_gateState = -1;
        }
    }
}
