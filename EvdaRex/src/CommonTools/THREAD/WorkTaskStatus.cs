/*
 * Three task lifecycle stages; default(WorkTaskStatus) is Created, value 0.
 */
namespace CommonTools.THREAD
{
    public enum WorkTaskStatus
    {
        Created,
        Running,
        RanToCompleted
    }
}
