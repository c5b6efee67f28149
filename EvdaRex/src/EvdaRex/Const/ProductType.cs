namespace EvdaRex
{
    /// <summary>
    /// 产品类型, 与宿主 GetProductType() 的值比较 (宿主 Global.PRODUCT_TYPE_EXCHANGE_POWER / PRODUCT_TYPE_STORAGE_ENERGY)
    /// </summary>
    public static class ProductType
    {
        // 换电
        public const int ChangeBattery = 0;
        // 储能
        public const int StorageBattery = 1;
    }

    public static class BmsProductType
    {
        // 储能产品, 带储能限流下拉框
        public const int EFFI_82100_100_V2 = ProductType.StorageBattery;
    }
}
