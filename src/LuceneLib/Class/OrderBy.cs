/*
 * Sort for a search: STRING sorts by the whole text, and any other type by 64-bit doc values.
 */
namespace LuceneLib.Class
{
    //排序
    public class OrderBy
    {
        public string Coloumn { get; set; }

        public bool IsDesc { get; set; }

        public OrderByColumn OrderByType { get; set; }
    }

    public enum OrderByColumn
    {
        STRING,
        LONG
    }
}
