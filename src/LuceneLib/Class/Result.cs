/*
 * A hit's document number within the index at IndexPath.
 */
namespace LuceneLib.Class
{
    public class Result
    {
        public int DocID { get; set; }

        public string IndexPath { get; set; }
    }
}
