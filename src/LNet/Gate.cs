/*
 * Base class for message gates. Each new instance takes the next value of a static counter shared
 * by all subclasses as its GateType, so the first gate built gets 0 and the second gets 1. It also
 * has a state counter that subclasses raise through AddState and that MsgData copies when it is
 * filled.
 */
using System;

namespace LNet
{
    public abstract class Gate
    {
        static private int m_autoInc = 0;
        private int m_gateType;
        private int m_gateState;

     
        public Gate()
        {
            int newType = m_autoInc++;
            if (newType == int.MaxValue)
            {
                throw new Exception("GateType more then MaxValue");
            }
            m_gateType = newType;
        }

        public  abstract void Update();
        public  abstract void OnDispatcher(MsgData msgData);

        public virtual void OnRecvData(MsgData msgData)
        {
        }

        public int GateType { get { return m_gateType; } }

        protected void AddState()
        {
            m_gateState++;
        }

        public int GateState { get { return m_gateState; } }
    }
}
