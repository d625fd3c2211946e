/*
 * Runs AND-combined conditions over one or more indexes and returns one page of hits as per-index
 * document numbers. Every public search goes through the private Search, which differs only by an
 * optional TaskScheduler for parallel search. Stored values are read afterwards with GetValue,
 * which opens its own reader.
 */
using Lucene.Net.Index;
using Lucene.Net.QueryParsers.Classic;
using Lucene.Net.Search;
using Lucene.Net.Store;
using Lucene.Net.Util;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace LuceneLib.Class
{
    public class LuneceSearch
    {
        public static List<Result> Search(string indexPath, SearchObject search, OrderBy orderBy, int pageIndex, int pageSize, out int total)
        {
            return Search(indexPath, new List<SearchObject> { search }, orderBy, pageIndex, pageSize, out total);
        }

        public static List<Result> Search(string indexPath, List<SearchObject> searchs, OrderBy orderBy, int pageIndex, int pageSize, out int total)
        {
            return MultiSearch(new string[] { indexPath }, searchs, orderBy, pageIndex, pageSize, out total);
        }

        //多个索引一起查询
        public static List<Result> MultiSearch(string[] indexPaths, List<SearchObject> searchs, OrderBy orderBy, int pageIndex, int pageSize, out int total)
        {
            return Search(indexPaths, searchs, orderBy, pageIndex, pageSize, out total, null);
        }

        //多个索引并行查询
        public static List<Result> ParallelMultiSearcher(string[] indexPaths, List<SearchObject> searchs, OrderBy orderBy, int pageIndex, int pageSize, out int total)
        {
            return Search(indexPaths, searchs, orderBy, pageIndex, pageSize, out total, TaskScheduler.Default);
        }

        //取文档某列存储的值
        public static string GetValue(string indexPath, int docID, string column)
        {
            // Opens a fresh reader on each call and returns null when the document has no stored
            // value for column.
            using (var reader = DirectoryReader.Open(FSDirectory.Open(indexPath)))
            {
                return reader.Document(docID).Get(column);
            }
        }

        private static List<Result> Search(string[] indexPaths, List<SearchObject> searchs, OrderBy orderBy, int pageIndex, int pageSize, out int total, TaskScheduler scheduler)
        {
            // Every condition is added as MUST, so the Logic property is not read. An empty list
            // gives a query that matches nothing.
            var query = new BooleanQuery();
            foreach (var search in searchs)
            {
                query.Add(GetQuery(search), Occur.MUST);
            }
            // Sub-readers follow the order of indexPaths, which the OrdInParent lookup below
            // depends on. Disposing the MultiReader closes them all.
            using (var reader = new MultiReader(indexPaths.Select(path => DirectoryReader.Open(FSDirectory.Open(path))).ToArray()))
            {
                var searcher = new IndexSearcher(reader, scheduler);
                // Fetches every hit up to the end of the requested 1-based page, then skips the
                // earlier pages: pageIndex 2 with pageSize 3 asks for 6 hits and skips 3. Any
                // OrderByType other than STRING sorts as INT64.
                var top = orderBy == null
                    ? searcher.Search(query, pageIndex * pageSize)
                    : searcher.Search(query, null, pageIndex * pageSize, new Sort(new SortField(orderBy.Coloumn, orderBy.OrderByType == OrderByColumn.STRING ? SortFieldType.STRING : SortFieldType.INT64, orderBy.IsDesc)));
                total = top.TotalHits;
                return top.ScoreDocs.Skip((pageIndex - 1) * pageSize).Select(doc =>
                {
                    //DocID 是所在索引内的编号
                    var index = reader.Leaves[ReaderUtil.SubIndex(doc.Doc, reader.Leaves)].Parent;
                    // SubIndex finds the segment that holds the global number, and its Parent is
                    // the per-path reader. For example, with 4 documents in the first index,
                    // global number 4 becomes DocID 0 of indexPaths[1].
                    return new Result { DocID = doc.Doc - index.DocBaseInParent, IndexPath = indexPaths[index.OrdInParent] };
                }).ToList();
            }
        }

        private static Query GetQuery(SearchObject search)
        {
            switch (search.OperatorType)
            {
                case Operator.IntRange:
                    var range = search.Value.Split(',');
                    // Value must be "min,max", with both ends inclusive and parsed as long. It
                    // matches Int64Field values only.
                    return NumericRangeQuery.NewInt64Range(search.Column, long.Parse(range[0]), long.Parse(range[1]), true, true);
                case Operator.Term:
                    //整值匹配，用排序时存的不分词副本
                    return new ConstantScoreQuery(new FieldCacheTermsFilter(search.Column, search.Value));
                default:
                    //中文按词组匹配
                    return new QueryParser(LuceneVersion.LUCENE_48, search.Column, BulidIndex.analyzer) { AutoGeneratePhraseQueries = true }.Parse(search.Value);
            }
        }
    }
}
