/*
 * Declares a batch-detail record whose properties are all strings, so dates and quantities are
 * carried as text.
 */
namespace Entity
{
    /// <summary>
    /// 批次明细（表 input_data_item），AddObject 按属性名插入各列
    /// </summary>
    public class input_data_item
    {
        public string ID { get; set; }
        public string BILL_NO { get; set; }
        public string SN { get; set; }
        /// <summary>
        /// A string, like the date fields, so any numeric check needs a parse.
        /// </summary>
        public string Check_QTY { get; set; }
        public string create_by { get; set; }
        public string create_date { get; set; }
        public string update_by { get; set; }
        public string update_date { get; set; }
        public string REMARK { get; set; }
    }
}
