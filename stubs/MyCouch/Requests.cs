// Stand-in for MyCouch.Requests: the requests the program builds.
namespace MyCouch.Requests
{
    public class GetChangesRequest
    {
        public ChangesFeed? Feed { get; set; }
        public string Since { get; set; }
        public bool? IncludeDocs { get; set; }
        public bool? Descending { get; set; }
        public int? Limit { get; set; }
        public int? Heartbeat { get; set; }
        public int? Timeout { get; set; }
        public string Filter { get; set; }
        public ChangesStyle? Style { get; set; }
        public IDictionary<string, string> Custom { get; set; }

        internal string ToQueryString()
        {
            var parts = new List<string>();
            if (Feed.HasValue)
                parts.Add("feed=" + Feed.Value.ToString().ToLowerInvariant());
            if (!string.IsNullOrEmpty(Since))
                parts.Add("since=" + Uri.EscapeDataString(Since));
            if (IncludeDocs.HasValue)
                parts.Add("include_docs=" + (IncludeDocs.Value ? "true" : "false"));
            if (Descending.HasValue)
                parts.Add("descending=" + (Descending.Value ? "true" : "false"));
            if (Limit.HasValue)
                parts.Add("limit=" + Limit.Value);
            if (Heartbeat.HasValue)
                parts.Add("heartbeat=" + Heartbeat.Value);
            if (Timeout.HasValue)
                parts.Add("timeout=" + Timeout.Value);
            if (!string.IsNullOrEmpty(Filter))
                parts.Add("filter=" + Uri.EscapeDataString(Filter));
            if (Style.HasValue)
                parts.Add("style=" + (Style.Value == ChangesStyle.AllDocs ? "all_docs" : "main_only"));
            if (Custom != null)
                foreach (var kv in Custom)
                    parts.Add(Uri.EscapeDataString(kv.Key) + "=" + Uri.EscapeDataString(kv.Value ?? string.Empty));
            return parts.Count == 0 ? string.Empty : "?" + string.Join("&", parts);
        }
    }

    public class BulkRequest
    {
        readonly List<string> documents = new List<string>();

        public bool? NewEdits { get; set; }

        public bool IsEmpty => documents.Count == 0;

        public BulkRequest Include(params string[] docs)
        {
            documents.AddRange(docs);
            return this;
        }

        internal string ToJson()
        {
            var body = "{\"docs\":[" + string.Join(",", documents) + "]";
            if (NewEdits.HasValue)
                body += ",\"new_edits\":" + (NewEdits.Value ? "true" : "false");
            return body + "}";
        }
    }

    /// <summary>A view query as the program configures it (the program only builds it).</summary>
    public class QueryViewRequest
    {
        /// <summary>
        /// This stub keeps only reduce, update_seq, include_docs and the start key, while MyCouch's
        /// own view request also carries options such as end key, limit, skip and descending.
        /// </summary>
        public QueryViewRequest(string designDocument, string viewName)
        {
            DesignDocument = designDocument;
            ViewName = viewName;
        }

        public string DesignDocument { get; }
        public string ViewName { get; }
        public bool? Reduce { get; set; }
        public bool? UpdateSeq { get; set; }
        public bool? IncludeDocs { get; set; }
        public object StartKey { get; set; }

        public QueryViewRequest Configure(Action<QueryViewRequestConfigurator> configurator)
        {
            configurator(new QueryViewRequestConfigurator(this));
            return this;
        }
    }

    public class QueryViewRequestConfigurator
    {
        readonly QueryViewRequest request;

        public QueryViewRequestConfigurator(QueryViewRequest request)
        {
            this.request = request;
        }

        public QueryViewRequestConfigurator Reduce(bool value)
        {
            request.Reduce = value;
            return this;
        }

        public QueryViewRequestConfigurator UpdateSeq(bool value)
        {
            request.UpdateSeq = value;
            return this;
        }

        public QueryViewRequestConfigurator IncludeDocs(bool value)
        {
            request.IncludeDocs = value;
            return this;
        }

        public QueryViewRequestConfigurator StartKey<T>(T value)
        {
            request.StartKey = value;
            return this;
        }
    }
}
