/*
 * Keeps one shared pool of JsonData nodes. Init passes its Pop to JsonData.SetFactoryCall.
 * Returning a node first pushes its whole subtree back into the pool, then queues the node itself.
 */
using UnityEngine;
using LitJson;
 
namespace MiniPool
{
    public class JsonDataPool : ObjectPool<JsonData>
    {
 
        private static JsonDataPool m_instance;
        public static JsonDataPool Instance
        {
            get
            {
                if (m_instance == null) 
                {
                    m_instance = new JsonDataPool();
                }
                return m_instance;
            }
        }
 
        public void Init()
        {
            JsonData.SetFactoryCall(Pop);
        }
 
        /// <summary>
        /// Children are pushed before this node is cleared, so a nested tree is pooled depth-first.
        /// Running Clear first would drop the child references before they could be pooled.
        /// </summary>
        protected override void OnPushInit(JsonData obj)
        {
            if (obj.IsObject)
            {
                foreach (var item in obj.Inst_Object)
                {
                    Push(item.Value);
                }
            }
            if (obj.IsArray)
            {
                foreach (var item in obj.Inst_Array)
                {
                    Push(item);
                }
            }
 
            //回收前必须清空
            obj.Clear();
 
            //清理类型标识
            obj.SetJsonType(JsonType.None);
        }
    }
}
