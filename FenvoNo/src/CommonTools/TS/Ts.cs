namespace CommonTools.TS
{
    /// <summary>
    /// 超时回调处理
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="objectKey"></param>
    public delegate void TimeoutCallback<T>(T objectKey, object context);
}
