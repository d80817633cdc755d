// Stand-in for MyCouch.Contexts: database, documents and changes calls of MyCouchClient, sent over
// the connection and read from the server's JSON replies.
using System.Net;
using MyCouch.Net;
using MyCouch.Requests;
using MyCouch.Responses;
using Newtonsoft.Json.Linq;

namespace MyCouch.Contexts
{
    public abstract class ApiContextBase
    {
        protected ApiContextBase(Connection connection)
        {
            Connection = connection;
        }

        protected Connection Connection { get; }

        protected static async Task<(T response, JToken json)> Read<T>(HttpResponseMessage message, HttpMethod method) where T : Response, new()
        {
            var response = new T
            {
                StatusCode = message.StatusCode,
                IsSuccess = message.IsSuccessStatusCode,
                RequestMethod = method,
                RequestUri = message.RequestMessage?.RequestUri
            };
            JToken json = null;
            var text = message.Content == null ? string.Empty : await message.Content.ReadAsStringAsync().ConfigureAwait(false);
            if (!string.IsNullOrWhiteSpace(text))
            {
                try { json = JToken.Parse(text); } catch (Newtonsoft.Json.JsonException) { }
            }
            if (!response.IsSuccess)
            {
                response.Error = (string)(json as JObject)?["error"] ?? message.StatusCode.ToString();
                response.Reason = (string)(json as JObject)?["reason"] ?? message.ReasonPhrase;
            }
            return (response, json);
        }

        protected static string DocPath(string id)
        {
            foreach (var prefix in new[] { "_design/", "_local/" })
                if (id.StartsWith(prefix, StringComparison.Ordinal))
                    return prefix + Uri.EscapeDataString(id.Substring(prefix.Length));
            return Uri.EscapeDataString(id);
        }

        protected static string RevFromETag(HttpResponseMessage message)
        {
            var tag = message.Headers.ETag?.Tag;
            return tag?.Trim('"');
        }
    }

    public class Database : ApiContextBase
    {
        public Database(Connection connection) : base(connection)
        {
        }

        public async Task<GetDatabaseResponse> GetAsync(CancellationToken cancellationToken = default)
        {
            var message = await Connection.SendAsync(new HttpRequest(HttpMethod.Get), cancellationToken).ConfigureAwait(false);
            var (response, json) = await Read<GetDatabaseResponse>(message, HttpMethod.Get).ConfigureAwait(false);
            if (response.IsSuccess && json is JObject o)
            {
                response.DbName = (string)o["db_name"];
                response.UpdateSeq = o["update_seq"]?.ToString();
                response.DocCount = (long?)o["doc_count"] ?? 0;
                response.DocDelCount = (long?)o["doc_del_count"] ?? 0;
            }
            return response;
        }

        public async Task<DatabaseHeaderResponse> PutAsync(CancellationToken cancellationToken = default)
        {
            var message = await Connection.SendAsync(new HttpRequest(HttpMethod.Put), cancellationToken).ConfigureAwait(false);
            var (response, _) = await Read<DatabaseHeaderResponse>(message, HttpMethod.Put).ConfigureAwait(false);
            response.DbName = Connection.DbName;
            return response;
        }
    }

    public class Documents : ApiContextBase
    {
        public Documents(Connection connection) : base(connection)
        {
        }

        public async Task<DocumentResponse> GetAsync(string id, string rev = null, CancellationToken cancellationToken = default)
        {
            var url = DocPath(id) + (rev == null ? string.Empty : "?rev=" + Uri.EscapeDataString(rev));
            var message = await Connection.SendAsync(new HttpRequest(HttpMethod.Get, url), cancellationToken).ConfigureAwait(false);
            var (response, json) = await Read<DocumentResponse>(message, HttpMethod.Get).ConfigureAwait(false);
            response.Id = id;
            if (response.IsSuccess && json is JObject o)
            {
                response.Rev = (string)o["_rev"];
                response.Content = o.ToString(Newtonsoft.Json.Formatting.None);
            }
            return response;
        }

        public async Task<DocumentHeaderResponse> HeadAsync(string id, string rev = null, CancellationToken cancellationToken = default)
        {
            var url = DocPath(id) + (rev == null ? string.Empty : "?rev=" + Uri.EscapeDataString(rev));
            var message = await Connection.SendAsync(new HttpRequest(HttpMethod.Head, url), cancellationToken).ConfigureAwait(false);
            var (response, _) = await Read<DocumentHeaderResponse>(message, HttpMethod.Head).ConfigureAwait(false);
            response.Id = id;
            if (response.IsSuccess)
                response.Rev = RevFromETag(message);
            return response;
        }

        public Task<DocumentHeaderResponse> PutAsync(string id, string doc, CancellationToken cancellationToken = default)
        {
            return PutAsync(id, null, doc, cancellationToken);
        }

        public async Task<DocumentHeaderResponse> PutAsync(string id, string rev, string doc, CancellationToken cancellationToken = default)
        {
            var url = DocPath(id) + (rev == null ? string.Empty : "?rev=" + Uri.EscapeDataString(rev));
            var request = new HttpRequest(HttpMethod.Put, url).SetJsonContent(doc);
            var message = await Connection.SendAsync(request, cancellationToken).ConfigureAwait(false);
            return await Header(message, HttpMethod.Put, id).ConfigureAwait(false);
        }

        public async Task<DocumentHeaderResponse> DeleteAsync(string id, string rev, CancellationToken cancellationToken = default)
        {
            var url = DocPath(id) + "?rev=" + Uri.EscapeDataString(rev ?? string.Empty);
            var message = await Connection.SendAsync(new HttpRequest(HttpMethod.Delete, url), cancellationToken).ConfigureAwait(false);
            return await Header(message, HttpMethod.Delete, id).ConfigureAwait(false);
        }

        public async Task<BulkResponse> BulkAsync(BulkRequest request, CancellationToken cancellationToken = default)
        {
            var http = new HttpRequest(HttpMethod.Post, "_bulk_docs").SetJsonContent(request.ToJson());
            var message = await Connection.SendAsync(http, cancellationToken).ConfigureAwait(false);
            var (response, json) = await Read<BulkResponse>(message, HttpMethod.Post).ConfigureAwait(false);
            if (response.IsSuccess && json is JArray rows)
            {
                response.Rows = rows.OfType<JObject>().Select(r => new BulkResponse.Row
                {
                    Id = (string)r["id"],
                    Rev = (string)r["rev"],
                    Error = (string)r["error"],
                    Reason = (string)r["reason"]
                }).ToArray();
            }
            return response;
        }

        static async Task<DocumentHeaderResponse> Header(HttpResponseMessage message, HttpMethod method, string id)
        {
            var (response, json) = await Read<DocumentHeaderResponse>(message, method).ConfigureAwait(false);
            response.Id = (string)(json as JObject)?["id"] ?? id;
            response.Rev = (string)(json as JObject)?["rev"];
            return response;
        }
    }

    public class Changes : ApiContextBase
    {
        public Changes(Connection connection) : base(connection)
        {
        }

        public async Task<ChangesResponse> GetAsync(GetChangesRequest request, CancellationToken cancellationToken = default)
        {
            var message = await Connection.SendAsync(new HttpRequest(HttpMethod.Get, "_changes" + request.ToQueryString()), cancellationToken).ConfigureAwait(false);
            var (response, json) = await Read<ChangesResponse>(message, HttpMethod.Get).ConfigureAwait(false);
            if (response.IsSuccess && json is JObject o)
            {
                response.LastSeq = o["last_seq"]?.ToString();
                response.Pending = (long?)o["pending"] ?? 0;
                response.Results = (o["results"] as JArray ?? new JArray()).OfType<JObject>().Select(ToRow).ToArray();
            }
            return response;
        }

        /// <summary>
        /// Continuous feed: every line the server sends (empty heartbeat lines included) goes to
        /// onRead, until the server ends the feed or the token is cancelled.
        /// </summary>
        public async Task<ContinuousChangesResponse> GetAsync(GetChangesRequest request, Action<string> onRead, CancellationToken cancellationToken)
        {
            var message = await Connection.SendAsync(new HttpRequest(HttpMethod.Get, "_changes" + request.ToQueryString()), HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
            if (!message.IsSuccessStatusCode)
                return (await Read<ContinuousChangesResponse>(message, HttpMethod.Get).ConfigureAwait(false)).response;
            try
            {
                using var stream = await message.Content.ReadAsStreamAsync(cancellationToken).ConfigureAwait(false);
                using var reader = new StreamReader(stream);
                while (!cancellationToken.IsCancellationRequested)
                {
                    var line = await reader.ReadLineAsync(cancellationToken).ConfigureAwait(false);
                    if (line == null)
                        break;
                    onRead(line);
                }
            }
            catch (OperationCanceledException) when (cancellationToken.IsCancellationRequested)
            {
            }
            return new ContinuousChangesResponse { StatusCode = message.StatusCode, IsSuccess = true, RequestMethod = HttpMethod.Get };
        }

        static ChangesResponse.Row ToRow(JObject r)
        {
            return new ChangesResponse.Row
            {
                Id = (string)r["id"],
                Seq = r["seq"]?.ToString(),
                Deleted = (bool?)r["deleted"] ?? false,
                Changes = (r["changes"] as JArray ?? new JArray()).Select(c => new ChangesResponse.Change { Rev = (string)c["rev"] }).ToArray(),
                IncludedDoc = r["doc"] is JObject doc ? doc.ToString(Newtonsoft.Json.Formatting.None) : null
            };
        }
    }
}
