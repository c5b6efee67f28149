namespace CommonTools.TS
{
    /// <summary>
    /// 表示用于处理超时事件的回调方法。
    /// </summary>
    /// <typeparam name="T">与超时事件关联的键对象类型。</typeparam>
    /// <param name="objectKey">导致超时的对象关联键。</param>
    /// <param name="context">与超时事件关联的上下文信息。</param>
    public delegate void TimeoutCallback<T>(T objectKey, object context);
}
