/*
 * A generic queue that reuses objects of type T, with a lock around it. Pop dequeues an object or
 * constructs a new one, Push runs OnPushInit and enqueues, and Clear drains the pool. Subclasses
 * reset objects through the virtual hooks. OnPopInit and OnPushInit run outside the lock.
 */
using System.Collections;
using System.Collections.Generic;
 
namespace MiniPool
{
    public class ObjectPool<T> where T : new()
    {
        public string name;
        private object m_Lock = new object();
        Queue<T> m_Pool;
        //------------------------------Public method -----------------------------
        public ObjectPool()
        {
            m_Pool = new Queue<T>();
        }
 
        public ObjectPool(int capacity)
        {
            m_Pool = new Queue<T>(capacity);
            // Each preallocated object goes through Push, so a subclass OnPushInit already runs on
            // it here.
            for (int i = 0; i < capacity; ++i)
            {
                Push(new T());
            }
        }
        public int Count
        {
            get { return m_Pool.Count; }
        }
        ///<summary>
        ///取出对象时的初始化
        ///</summary>
        protected virtual void OnPopInit(T obj)
        { 
        }
 
        ///<summary>
        ///放入对象时的初始化
        ///</summary>
        protected virtual void OnPushInit(T obj)
        {
        }
 
        ///<summary>
        ///释放对象时执行，回收Push的过程不会调用
        ///返回是否继续释放对象
        ///</summary>
        protected virtual bool OnDestory(T obj)
        {
            return false;
        }
 
        //Pop出一个T，很显然，如果m_Pool为空，就直接new一个出来供他使用
        //用完通过Push放回去
        public T Pop()
        {
            T obj = default(T);
            lock (m_Lock)
            {
                if (m_Pool.Count > 0)
                {
                    obj = m_Pool.Dequeue();                    
                }
                else
                {
                    // An empty pool grows by allocating instead of failing, so Count only reflects
                    // idle objects waiting in the queue.
                    obj = new T();
                }
            }

            OnPopInit(obj);

            return obj;
        }

        //释放得到的对象
        public void Push(T obj)
        {
            // Null is dropped rather than queued, so a later Pop never gets null back from the
            // queue.
            if (obj == null)
            {
                return;
            }

            OnPushInit(obj);

            lock (m_Lock)
            {
                m_Pool.Enqueue(obj);
            }
        }
 
        //释放对象池
        public void Clear()
        {
            lock (m_Lock)
            {
                if (m_Pool.Count > 0)
                {
                    while (m_Pool.Count > 0)
                    {
                        //判定回收对象是否继续释放
                        //用于内嵌二级池子
                        if(OnDestory(m_Pool.Dequeue()))
                        {
                            continue;
                        }
                        else
                        {
                            break;
                        }
                    }
                    m_Pool.Clear();
                }
            }
        }
    }
}
