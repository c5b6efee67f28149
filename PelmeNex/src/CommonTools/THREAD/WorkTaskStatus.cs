using CommonTools.TS;

namespace CommonTools.THREAD {
    /// <summary>
    /// 工作状态
    /// </summary>
    public enum WorkTaskStatus {

        /// <summary>
        /// 已建立
        /// </summary>
        Created,

        /// <summary>
        /// 正在运行
        /// </summary>
        Running,

        /// <summary>
        /// 跑完
        /// </summary>
        RanToCompleted
    }

}
