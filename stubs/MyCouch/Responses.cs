// Stand-in for MyCouch.Responses: the responses the program reads, filled from the server's JSON.
using System.Net;

namespace MyCouch.Responses
{
    public class Response
    {
        public HttpStatusCode StatusCode { get; set; }
        public bool IsSuccess { get; set; }
        public string Error { get; set; }
        public string Reason { get; set; }
        public HttpMethod RequestMethod { get; set; }
        public Uri RequestUri { get; set; }
    }

    public class DocumentHeaderResponse : Response
    {
        public string Id { get; set; }
        public string Rev { get; set; }
    }

    public class DocumentResponse : DocumentHeaderResponse
    {
        public string Content { get; set; }
    }

    public class DatabaseHeaderResponse : Response
    {
        public string DbName { get; set; }
    }

    public class GetDatabaseResponse : Response
    {
        public string DbName { get; set; }
        public string UpdateSeq { get; set; }
        public long DocCount { get; set; }
        public long DocDelCount { get; set; }
    }

    public class BulkResponse : Response
    {
        public Row[] Rows { get; set; } = Array.Empty<Row>();

        public class Row
        {
            public string Id { get; set; }
            public string Rev { get; set; }
            public string Error { get; set; }
            public string Reason { get; set; }
            public bool Succeeded => string.IsNullOrEmpty(Error);
        }
    }

    public class ChangesResponse<TIncludedDoc> : Response
    {
        public string LastSeq { get; set; }
        public long Pending { get; set; }
        public Row[] Results { get; set; } = Array.Empty<Row>();

        public class Row
        {
            public string Id { get; set; }
            public string Seq { get; set; }
            public Change[] Changes { get; set; } = Array.Empty<Change>();
            public bool Deleted { get; set; }
            public TIncludedDoc IncludedDoc { get; set; }
        }

        public class Change
        {
            public string Rev { get; set; }
        }
    }

    public class ChangesResponse : ChangesResponse<string>
    {
    }

    public class ContinuousChangesResponse : Response
    {
    }
}
