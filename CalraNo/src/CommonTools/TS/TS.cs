namespace CommonTools.TS
{
    /// <summary>
    /// 超时回调委托，用于处理定时任务超时事件。
    /// </summary>
    /// <typeparam name="T">回调对象的类型。</typeparam>
    /// <param name="objectKey">定时任务的键。</param>
    /// <param name="context">回调上下文。</param>
    public delegate void TimeoutCallback<T>(T objectKey, object context);
}
