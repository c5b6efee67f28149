using System;

namespace CommonTools.TS {
    /// <summary>
    /// 超时的回调函数
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="objectKey"></param>
    /// <param name="context"></param>
    public delegate void TimeoutCallback<T>(T objectKey, Object context);
}
