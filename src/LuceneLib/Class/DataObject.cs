/*
 * One value for BulidIndex: DataType picks the field kind, and IsStore and IsSort add a stored
 * copy and sortable doc values.
 */
namespace LuceneLib.Class
{
    //索引字段
    public class DataObject
    {
        public string Column { get; set; }

        public object Value { get; set; }

        public bool IsStore { get; set; }

        //是否可排序
        public bool IsSort { get; set; }

        public DataTypes DataType { get; set; }
    }

    public enum DataTypes
    {
        INT,
        STRING,
        DATETIME
    }
}
