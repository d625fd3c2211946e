/*
 * One search condition. Every condition is required, and the format of Value depends on
 * OperatorType, e.g. "min,max" for IntRange.
 */
namespace LuceneLib.Class
{
    //查询条件
    public class SearchObject
    {
        public string Column { get; set; }

        public Operator OperatorType { get; set; }

        public string Value { get; set; }

        public Logic Logic { get; set; }
    }

    public enum Operator
    {
        QueryString,
        IntRange,
        Term
    }

    public enum Logic
    {
        And
    }
}
