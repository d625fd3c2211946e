/*
 * Builds a small Lucene index from three sample books, then runs a series of searches against it
 * and prints each result set. Main first deletes any old index directory and writes a fresh one,
 * so every later search depends on BulidIndex having run first. GetDataList turns each BookObj
 * into an array of DataObject fields, which LuceneLib's BulidIndex.WriteIndex consumes. The
 * searches build SearchObject conditions and optional OrderBy settings and pass them to
 * LuneceSearch. Pint then looks up each hit's Title by document ID in the same index.
 */
using LuceneLib.Class;
using System;
using System.Collections.Generic;
using System.Linq;

namespace LuceneTest
{
    class Program
    {
        /// <summary>
        /// Relative directory shared by index building, every search and the per-hit Title lookup
        /// in Pint.
        /// </summary>
        static string indexPath = "index";

        static void Main(string[] args)
        {
            BulidIndex();
            Search();
            SearchAndOrderBy();
            Console.ReadKey();
        }

        private static void BulidIndex()
        {
            // The old index is removed recursively so each run writes only the three sample books
            // and does not build on an earlier run's documents.
            if (System.IO.Directory.Exists(indexPath))
            {
                System.IO.Directory.Delete(indexPath, true);
            }
            // The sequence of counts is enumerated here, and each value is printed as a progress
            // line.
            foreach (var count in LuceneLib.Class.BulidIndex.WriteIndex(indexPath, GetDataList()))
            {
                Console.WriteLine("当前索引记录:"+count);
            }
        }

        private static void Search()
        {
            // totalCount receives the out value from each search but is never read afterwards.
            int totalCount = 0;
            //字符串查询
            var result = LuneceSearch.Search(indexPath, new LuceneLib.Class.SearchObject { Column = "Title", OperatorType = LuceneLib.Class.Operator.QueryString, Value = "计算机" }, null, 1, 10, out totalCount);
            Pint("stringSearch", result);

            //数字查询
            result = LuneceSearch.Search(indexPath, new LuceneLib.Class.SearchObject { Column = "ID", OperatorType = LuceneLib.Class.Operator.IntRange, Value = "0,1000" }, null, 1, 10, out totalCount);
            Pint("intSearch", result);

            //时间查询
            var startTime = (DateTime.Now.AddYears(-5)).Ticks.ToString();
            var endTime = (DateTime.Now).Ticks.ToString();
            result = LuneceSearch.Search(indexPath, new LuceneLib.Class.SearchObject { Column = "Publish_long", OperatorType = LuceneLib.Class.Operator.IntRange, Value = startTime + "," + endTime }, null, 1, 10, out totalCount);
            Pint("timeSearch", result);

            //字符串term查询
            result = LuneceSearch.Search(indexPath, new LuceneLib.Class.SearchObject { Column = "Title", OperatorType = LuceneLib.Class.Operator.Term, Value = "人月神话" }, null, 1, 10, out totalCount);
            Pint("stringTermSearch", result);

            //多条件组合查询
            List<SearchObject> searchs = new List<SearchObject>();
            // Both conditions use Logic.And, so a hit must match the Title query and the Author
            // query.
            searchs.Add(new LuceneLib.Class.SearchObject { Column = "Title", OperatorType = LuceneLib.Class.Operator.QueryString, Value = "人月神话", Logic = LuceneLib.Class.Logic.And });
            searchs.Add(new LuceneLib.Class.SearchObject { Column = "Author", OperatorType = LuceneLib.Class.Operator.QueryString, Value = "李丽", Logic = LuceneLib.Class.Logic.And });
            result = LuneceSearch.Search(indexPath, searchs, null, 1, 10, out totalCount);
            Pint("mutiQuerySearch", result);

            //MultiSearcher查询
            result = LuneceSearch.MultiSearch(new string[] {indexPath}, searchs, null, 1, 10, out totalCount);
            Pint("mutiSearch", result);

            //ParallelMultiReader 查询
            result = LuneceSearch.ParallelMultiSearcher(new string[] { indexPath }, searchs, null, 1, 10, out totalCount);
            Pint("parallelMutiSearch", result);
        }

        /// <summary>
        /// 排序查询
        /// </summary>
        private static void SearchAndOrderBy()
        {
            int totalCount = 0;
            //字符串查询按字符串排序
            var result = LuneceSearch.Search(indexPath, new LuceneLib.Class.SearchObject
            {
                Column = "Title",
                OperatorType = LuceneLib.Class.Operator.QueryString,
                Value = "计算机"
            }, new OrderBy {Coloumn="Title",IsDesc=true,OrderByType=OrderByColumn.STRING}, 1, 10, out totalCount);
            Pint("stringSearchOrderby", result);
            //字符串查询按时间排序
            result = LuneceSearch.Search(indexPath, new LuceneLib.Class.SearchObject
            {
                Column = "Title",
                OperatorType = LuceneLib.Class.Operator.QueryString,
                Value = "计算机"
            }, new OrderBy { Coloumn = "Publish_sort",IsDesc=true, OrderByType = OrderByColumn.LONG }, 1, 10, out totalCount);
            Pint("timeSearchOrderby", result);

            //字符串查询按数字排序
            result = LuneceSearch.Search(indexPath, new LuceneLib.Class.SearchObject
            {
                Column = "Title",
                OperatorType = LuceneLib.Class.Operator.QueryString,
                Value = "计算机"
            }, new OrderBy { Coloumn = "ID", IsDesc = true, OrderByType = OrderByColumn.LONG }, 1, 10, out totalCount);
            Pint("idSearchOrderby", result);
        }

        /// <summary>
        /// Prints the label and hit count, then each hit's Title. The Title comes from a separate
        /// GetValue call on indexPath using the hit's DocID, so it only works while that index is
        /// unchanged.
        /// </summary>
        private static void Pint(string name, List<LuceneLib.Class.Result> result)
        {
            Console.WriteLine(name+","+result.Count);
            foreach (var item in result)
            {
                Console.WriteLine(LuneceSearch.GetValue(indexPath, item.DocID, "Title"));
            }
            Console.WriteLine();
        }

        /// <summary>
        /// 获取一个对象
        /// </summary>
        private static DataObject GetDataObject(string columnName, object value, DataTypes dataType)
        {
            //isSort表示要进行排序的字段
            return new DataObject { Column = columnName, Value = value, IsStore = true, IsSort = true, DataType = dataType };
        }

        //模拟一些索引数据
        private static IEnumerable<DataObject[]> GetDataList()
        {
            // Three fixed sample books serve as the entire data set for every demo search.
            List<BookObj> books = new List<BookObj>();
            books.Add(new BookObj {Author="王明",ID=1,Publish=new DateTime(2011,3,5),Title="计算机理论" });
            books.Add(new BookObj {Author="李丽",ID=2,Publish=new DateTime(2001,1,2),Title="C#编程" });
            books.Add(new BookObj {Author="巍巍",ID=3,Publish=new DateTime(2009,9,5),Title="人月神话" });

            foreach (var book in books)
            {
                List<DataObject> objs = new List<DataObject>();
                // Each book becomes five fields: ID as INT, Title and Author as STRING, Publish as
                // DATETIME, and Publish_long.
                objs.Add(GetDataObject("ID",book.ID,DataTypes.INT));
                objs.Add(GetDataObject("Title", book.Title, DataTypes.STRING));
                objs.Add(GetDataObject("Author", book.Author, DataTypes.STRING));
                objs.Add(GetDataObject("Publish", book.Publish, DataTypes.DATETIME));
                //此处的Publish_long是将时间类型作为数字类型进行存储，目的是希望查询用时间做排序 或时间区间查找
                //用Ticks用于做排序或时间区间查找的字段，查询条件传时间的Ticks
                objs.Add(GetDataObject("Publish_long", book.Publish.Ticks, DataTypes.INT));
                // Because this is an iterator, each book's field array is produced only when
                // WriteIndex enumerates the sequence.
                yield return objs.ToArray();
            }
        }
    }

    /// <summary>
    /// Plain data holder for the sample books; GetDataList reads its properties to build the
    /// indexed fields.
    /// </summary>
    public class BookObj
    {
        private int _id;

        public int ID
        {
            get { return _id; }
            set { _id = value; }
        }

        private string _title;

        /// <summary>
        /// 名称
        /// </summary>
        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        private string _author;

        /// <summary>
        /// 作者
        /// </summary>
        public string Author
        {
            get { return _author; }
            set { _author = value; }
        }

        private DateTime publish;

        /// <summary>
        /// 出版日期
        /// </summary>
        public DateTime Publish
        {
            get { return publish; }
            set { publish = value; }
        }
    }
}
