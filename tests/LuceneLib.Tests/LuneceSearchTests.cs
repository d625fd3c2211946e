/*
 * Builds one shared temporary index of four books and checks it for writing, each query kind, AND
 * combination, sorting, paging and multi-index search. Results are compared as "ids/total" strings
 * built from each hit's stored ID.
 */
using LuceneLib.Class;
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace LuceneLib.Tests
{
    public class LuneceSearchTests
    {
        /// <summary>
        /// Author 李丽 wrote books 2 and 4, and titles 1 and 4 both start with 计算.
        /// </summary>
        static readonly string indexPath = Write(1, "计算机理论", "王明", 2011, 2, "机器学习", "李丽", 2001, 3, "人月神话", "巍巍", 2009, 4, "计算方法", "李丽", 2005);

        //每本书: ID, 名称, 作者, 出版年
        static string Write(params object[] books)
        {
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            // Each group of four values becomes a five-field book. Publish_long holds the date as
            // ticks so IntRange can test dates.
            var counts = BulidIndex.WriteIndex(path, books.Chunk(4).Select(b => new[]
            {
                Column("ID", b[0], DataTypes.INT),
                Column("Title", b[1], DataTypes.STRING),
                Column("Author", b[2], DataTypes.STRING),
                Column("Publish", new DateTime((int)b[3], 1, 1), DataTypes.DATETIME),
                Column("Publish_long", new DateTime((int)b[3], 1, 1).Ticks, DataTypes.INT)
            }));
            // Enumerating the lazy counts here is what actually writes the index. The counts must
            // run 1, 2, and so on up to the number of books.
            Assert.Equal(Enumerable.Range(1, books.Length / 4), counts);
            return path;
        }

        static DataObject Column(string column, object value, DataTypes dataType)
        {
            return new DataObject { Column = column, Value = value, IsStore = true, IsSort = true, DataType = dataType };
        }

        static SearchObject Where(string column, Operator operatorType, string value)
        {
            return new SearchObject { Column = column, OperatorType = operatorType, Value = value, Logic = Logic.And };
        }

        static OrderBy Order(string column, bool isDesc, OrderByColumn orderByType)
        {
            return new OrderBy { Coloumn = column, IsDesc = isDesc, OrderByType = orderByType };
        }

        //返回 ID列表/总数
        static string Ids(SearchObject[] searchs, OrderBy orderBy = null, int pageIndex = 1, int pageSize = 10)
        {
            int total;
            var result = LuneceSearch.Search(indexPath, searchs.ToList(), orderBy, pageIndex, pageSize, out total);
            return string.Join(",", result.Select(r => LuneceSearch.GetValue(indexPath, r.DocID, "ID"))) + "/" + total;
        }

        [Fact]
        public void WriteIndexStoresValues()
        {
            // Documents are numbered from 0 in write order, so 2 is the third book.
            Assert.Equal("人月神话", LuneceSearch.GetValue(indexPath, 2, "Title"));
        }

        [Fact]
        public void QueryStringMatchesChineseWords()
        {
            // 计算机 becomes a phrase of its three characters, which 计算方法 lacks.
            Assert.Equal("1/1", Ids(new[] { Where("Title", Operator.QueryString, "计算机") }));
        }

        [Fact]
        public void IntRangeIncludesBothEnds()
        {
            Assert.Equal("2,3/2", Ids(new[] { Where("ID", Operator.IntRange, "2,3") }));
            var ticks = new DateTime(2009, 1, 1).Ticks;
            // A range with equal ends matches only that exact value, here the 2009 book.
            Assert.Equal("3/1", Ids(new[] { Where("Publish_long", Operator.IntRange, ticks + "," + ticks) }));
        }

        [Fact]
        public void TermMatchesWholeValue()
        {
            Assert.Equal("3/1", Ids(new[] { Where("Title", Operator.Term, "人月神话") }));
            // A prefix of the whole title is not a match.
            Assert.Equal("/0", Ids(new[] { Where("Title", Operator.Term, "人月") }));
        }

        [Fact]
        public void AndNeedsEveryCondition()
        {
            var title = Where("Title", Operator.QueryString, "计算");
            var author = Where("Author", Operator.QueryString, "李丽");
            // 计算 matches books 1 and 4 and 李丽 matches books 2 and 4, so only book 4 passes. Adding
            // IDs 1 to 3 removes it.
            Assert.Equal("4/1", Ids(new[] { title, author }));
            Assert.Equal("/0", Ids(new[] { title, author, Where("ID", Operator.IntRange, "1,3") }));
        }

        [Fact]
        public void MultiSearchReadsAllIndexes()
        {
            // In the MultiReader, the second index is numbered after the first four documents, yet
            // its hit comes back as DocID 0 with its own path.
            var paths = new[] { indexPath, Write(5, "计算机网络", "王明", 2020) };
            var searchs = new[] { Where("Title", Operator.QueryString, "计算机") }.ToList();
            var orderBy = Order("ID", true, OrderByColumn.LONG);
            int total;
            Assert.Equal(new[] { "5", "1" }, LuneceSearch.MultiSearch(paths, searchs, orderBy, 1, 10, out total).Select(r => LuneceSearch.GetValue(r.IndexPath, r.DocID, "ID")));
            Assert.Equal(2, total);
            Assert.Equal(new[] { "5", "1" }, LuneceSearch.ParallelMultiSearcher(paths, searchs, orderBy, 1, 10, out total).Select(r => LuneceSearch.GetValue(r.IndexPath, r.DocID, "ID")));
            Assert.Equal(2, total);
        }

        [Fact]
        public void OrderBySortsByColumn()
        {
            var all = new[] { Where("ID", Operator.IntRange, "1,4") };
            // Titles sort by character code: 计 above 机 above 人, and 计算机 above 计算方 on the third
            // character.
            Assert.Equal("1,4,2,3/4", Ids(all, Order("Title", true, OrderByColumn.STRING)));
            Assert.Equal("3,2,4,1/4", Ids(all, Order("Title", false, OrderByColumn.STRING)));
            // Dates sort through the Publish_sort ticks in ascending order: 2001, 2005, 2009,
            // 2011.
            Assert.Equal("2,4,3,1/4", Ids(all, Order("Publish_sort", false, OrderByColumn.LONG)));
            // With descending IDs and pageSize 3, page 1 would be 4,3,2 and page 2 only 1, while
            // the total stays 4.
            Assert.Equal("4,3,2,1/4", Ids(all, Order("ID", true, OrderByColumn.LONG)));
            //第2页是剩下的
            Assert.Equal("1/4", Ids(all, Order("ID", true, OrderByColumn.LONG), 2, 3));
        }
    }
}
