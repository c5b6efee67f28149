/*
 * Handler signature taking a key of type T and an untyped context.
 */
namespace CommonTools.TS
{
    public delegate void TimeoutCallback<T>(T objectKey, object context);
}
