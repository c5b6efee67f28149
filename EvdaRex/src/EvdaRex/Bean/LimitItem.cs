namespace EvdaRex.Bean
{
    /// <summary>
    /// 储能限流下拉项: ID 0 无, 1 正向, 2 被动
    /// </summary>
    public class LimitItem
    {
        public int ID { get; }
        public string Name { get; }

        public LimitItem(int id, string name)
        {
            ID = id;
            Name = name;
        }
    }
}
