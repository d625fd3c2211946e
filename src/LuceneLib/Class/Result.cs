namespace LuceneLib.Class
{
    public class Result
    {
        public int DocID { get; set; }
    }
}
