/*
 * Holds one log entry's message, stack trace, type and an index, all set together by the
 * constructor.
 */
namespace UnityLogHelper
{
    using UnityEngine;
    /// <summary>
    /// UCenter中所需要使用的Log信息
    /// 记录Log信息，为了方便统一显示
    /// </summary>
    public class LogScreenInfo
    {
        // 记录下标
        public int index;

        // log信息
        public string Condition { get; set; }
        /// <summary>
        /// StackTrace and Type are fixed after construction, while Condition and index stay
        /// publicly writable.
        /// </summary>
        public string StackTrace { get; private set; }
        public LogType Type { get; private set; }

        /// <summary>
        /// 构建LogScreenInfo
        /// </summary>
        /// <param name="condition">log信息</param>
        /// <param name="stackTrace">log堆栈信息</param>
        /// <param name="type">log类型</param>
        public LogScreenInfo(string condition, string stackTrace, LogType type, int index)
        {
            Condition = condition;
            StackTrace = stackTrace;
            Type = type;
            this.index = index;
        }
    }
}
