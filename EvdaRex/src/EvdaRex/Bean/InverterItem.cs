namespace EvdaRex.Bean
{
    /// <summary>
    /// 逆变器协议下拉项: ID 为 inverter_item.ini 中的键, Name 为显示名称
    /// </summary>
    public class InverterItem
    {
        public string ID { get; }
        public string Name { get; }

        public InverterItem(string id, string name)
        {
            ID = id;
            Name = name;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
