/*
 * Turns each array of DataObject values into one Lucene document in the index at the given path,
 * and yields the running count after each add. Each value gets a field chosen by its DataType.
 * When IsSort is set, it also gets a doc-values copy, which LuneceSearch uses for sorting and for
 * whole-value Term matches.
 */
using Lucene.Net.Analysis;
using Lucene.Net.Analysis.Standard;
using Lucene.Net.Documents;
using Lucene.Net.Index;
using Lucene.Net.Store;
using Lucene.Net.Util;
using System;
using System.Collections.Generic;

namespace LuceneLib.Class
{
    public class BulidIndex
    {
        /// <summary>
        /// Used both here and by LuneceSearch's query parser, so query text is split into tokens
        /// the same way as indexed text.
        /// </summary>
        internal static readonly Analyzer analyzer = new StandardAnalyzer(LuceneVersion.LUCENE_48);

        /// <summary>
        /// 写索引，每写一条返回当前记录数
        /// </summary>
        public static IEnumerable<int> WriteIndex(string indexPath, IEnumerable<DataObject[]> dataList)
        {
            // Because this is an iterator, nothing is written until the caller enumerates the
            // result. The writer is disposed, committing the documents, when enumeration finishes
            // or is abandoned.
            using (var writer = new IndexWriter(FSDirectory.Open(indexPath), new IndexWriterConfig(LuceneVersion.LUCENE_48, analyzer)))
            {
                int count = 0;
                foreach (var objs in dataList)
                {
                    var doc = new Document();
                    foreach (var obj in objs)
                    {
                        var store = obj.IsStore ? Field.Store.YES : Field.Store.NO;
                        switch (obj.DataType)
                        {
                            case DataTypes.INT:
                                // Convert.ToInt64 accepts any convertible value, such as a numeric
                                // string. The Int64Field is what IntRange queries match.
                                long number = Convert.ToInt64(obj.Value);
                                doc.Add(new Int64Field(obj.Column, number, store));
                                if (obj.IsSort)
                                {
                                    doc.Add(new NumericDocValuesField(obj.Column, number));
                                }
                                break;
                            case DataTypes.STRING:
                                string text = Convert.ToString(obj.Value);
                                doc.Add(new TextField(obj.Column, text, store));
                                //不分词的副本，用于排序和Term查询
                                if (obj.IsSort)
                                {
                                    doc.Add(new SortedDocValuesField(obj.Column, new BytesRef(text)));
                                }
                                break;
                            case DataTypes.DATETIME:
                                // The value must already be a DateTime, or the cast throws. The
                                // indexed form is a yyyyMMddHHmmss string.
                                var time = (DateTime)obj.Value;
                                doc.Add(new StringField(obj.Column, DateTools.DateToString(time, DateResolution.SECOND), store));
                                //排序字段名为 列名_sort，存Ticks
                                if (obj.IsSort)
                                {
                                    doc.Add(new NumericDocValuesField(obj.Column + "_sort", time.Ticks));
                                }
                                break;
                        }
                    }
                    writer.AddDocument(doc);
                    yield return ++count;
                }
            }
        }
    }
}
