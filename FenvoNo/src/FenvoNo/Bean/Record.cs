using System.Collections.Generic;

namespace FenvoNo.Bean
{
    /// <summary>
    /// Rows passed to a constructor get the index prepended, so every stored row is one cell longer
    /// than the columns given.
    /// </summary>
    public class Record
    {
        private List<string> columnData = new List<string>();
        //保存 最小与最大电池包包电压值下标
        private int minVolIndex = -1;
        /// <summary>
        /// A value of -1 passed to a constructor becomes 0 after the shift, which is the index
        /// cell.
        /// </summary>
        private int maxVolIndex = -1;
        /// <summary>
        /// 按顺序添加一行数据
        /// </summary>
        /// <param name="index"></param>
        /// <param name="columns"></param>
        public Record(string index, List<string> columns, int minVolIndex, int maxVolIndex)
        {
            columnData = columns;
            columnData.Insert(0, index);
            // Example: a minVolIndex of 3 becomes 4, because cell 0 now holds the index.
            this.minVolIndex = minVolIndex + 1;//添加记录下标时，index - 1, 所以此处为 +1;
            this.maxVolIndex = maxVolIndex + 1;
        }

        public Record(string index, ICollection<string> columns, int minVolIndex, int maxVolIndex)
        {
            // Copies into a new list, so the caller's collection is not changed; the List overload
            // above keeps the caller's list and inserts into it.
            columnData = new List<string>(columns);
            columnData.Insert(0, index);
            this.minVolIndex = minVolIndex + 1;//添加记录下标时，index - 1, 所以此处为 +1;
            this.maxVolIndex = maxVolIndex + 1;
        }

        public int MinVolIndex
        {
            get
            {
                return minVolIndex;
            }
        }

        public int MaxVolIndex
        {
            get
            {
                return maxVolIndex;
            }
        }

        public List<string> ColumnData
        {
            get
            {
                return columnData;
            }
        }

        /// <summary>
        /// Includes the index cell.
        /// </summary>
        public int Count
        {
            get
            {
                return columnData.Count;
            }
        }
    }
}
