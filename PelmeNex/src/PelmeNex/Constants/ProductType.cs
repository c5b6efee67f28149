namespace PelmeNex.Constants {
    /// <summary>
    /// 产品类型, 与 IHostForm.GetProductType() 比较
    /// </summary>
    internal static class ProductType {
        // 换电电池
        public const int ExchangeBattery = 0;
        // 储能
        public const int StorageEnergy = 1;
    }
}
