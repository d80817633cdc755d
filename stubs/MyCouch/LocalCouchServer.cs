// Stand-in for the CouchDB server that MyCouch talks to (CouchDB is not packaged here): a small
// CouchDB-like store served over HTTP on this machine (HttpListener on 127.0.0.1), started by a
// MyCouch connection to localhost or 127.0.0.1 when nothing answers on that port. It keeps its
// databases and documents for real: each database is an append-only file of JSON lines under
// $COUCHLITE_DATA (else the user's local application data folder, couchlite/<port>), replayed at
// start. It serves the calls the program makes: server info, _config, databases, documents
// (_design and _local too), _bulk_docs, _bulk_get, _revs_diff, _all_docs and the _changes feed
// (normal, longpoll and continuous with heartbeats).
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MyCouch.Local
{
    public sealed class LocalCouchServer : IDisposable
    {
        static readonly Dictionary<int, LocalCouchServer> running = new Dictionary<int, LocalCouchServer>();
        static readonly HashSet<int> checkedPorts = new HashSet<int>();

        readonly HttpListener listener = new HttpListener();
        readonly string folder;
        readonly Dictionary<string, Db> dbs = new Dictionary<string, Db>(StringComparer.Ordinal);
        readonly JObject config;
        readonly object gate = new object();
        readonly CancellationTokenSource stopping = new CancellationTokenSource();

        public int Port { get; }

        /// <summary>
        /// Starts the store on the port of a loopback address when nothing listens there yet;
        /// addresses of other machines are left alone.
        /// </summary>
        public static void EnsureRunningFor(Uri address)
        {
            if (address == null || !(address.Host == "127.0.0.1" || address.Host == "localhost") || address.Scheme != Uri.UriSchemeHttp)
                return;
            lock (running)
            {
                if (running.ContainsKey(address.Port) || checkedPorts.Contains(address.Port))
                    return;
                checkedPorts.Add(address.Port);
                if (IsListening(address.Port))
                    return;
                var dataRoot = Environment.GetEnvironmentVariable("COUCHLITE_DATA");
                if (string.IsNullOrEmpty(dataRoot))
                    dataRoot = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "couchlite");
                try
                {
                    running[address.Port] = new LocalCouchServer(address.Port, Path.Combine(dataRoot, address.Port.ToString()));
                }
                catch (HttpListenerException)
                {
                }
            }
        }

        static bool IsListening(int port)
        {
            try
            {
                using var probe = new TcpClient();
                return probe.ConnectAsync(IPAddress.Loopback, port).Wait(300) && probe.Connected;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public LocalCouchServer(int port, string dataFolder)
        {
            Port = port;
            folder = dataFolder;
            Directory.CreateDirectory(folder);
            var configFile = Path.Combine(folder, "_config.json");
            config = File.Exists(configFile) ? JObject.Parse(File.ReadAllText(configFile)) : new JObject();
            foreach (var file in Directory.GetFiles(folder, "*.couch"))
            {
                var name = Uri.UnescapeDataString(Path.GetFileNameWithoutExtension(file));
                dbs[name] = Db.Load(name, file);
            }
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Prefixes.Add("http://localhost:" + port + "/");
            listener.Start();
            Task.Run(AcceptLoop);
        }

        public void Dispose()
        {
            stopping.Cancel();
            listener.Close();
            lock (running)
                running.Remove(Port);
        }

        async Task AcceptLoop()
        {
            while (!stopping.IsCancellationRequested)
            {
                HttpListenerContext context;
                try
                {
                    context = await listener.GetContextAsync().ConfigureAwait(false);
                }
                catch (Exception)
                {
                    return;
                }
                _ = Task.Run(() => Handle(context));
            }
        }

        #region http
        async Task Handle(HttpListenerContext context)
        {
            var response = context.Response;
            try
            {
                response.Headers["Server"] = "CouchDB/3.3.3 (stand-in)";
                response.Headers["Date"] = DateTime.UtcNow.ToString("R");
                var request = context.Request;
                string body;
                using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
                    body = await reader.ReadToEndAsync().ConfigureAwait(false);
                var raw = request.RawUrl ?? "/";
                var queryAt = raw.IndexOf('?');
                var path = queryAt < 0 ? raw : raw.Substring(0, queryAt);
                var query = ParseQuery(queryAt < 0 ? string.Empty : raw.Substring(queryAt + 1));
                var parts = path.Split('/', StringSplitOptions.RemoveEmptyEntries).Select(Uri.UnescapeDataString).ToList();

                if (!IsAuthorized(request, parts))
                {
                    response.Headers["WWW-Authenticate"] = "Basic realm=\"server\"";
                    await Send(response, 401, Error("unauthorized", "Authentication required.")).ConfigureAwait(false);
                    return;
                }
                await Route(context, request.HttpMethod, parts, query, body).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                try { await Send(response, 500, Error("unknown_error", e.Message)).ConfigureAwait(false); } catch (Exception) { }
            }
        }

        static (string user, string password) Credentials(HttpListenerRequest request)
        {
            var header = request.Headers["Authorization"];
            if (header == null || !header.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase))
                return (null, null);
            var pair = Encoding.UTF8.GetString(Convert.FromBase64String(header.Substring(6).Trim()));
            var colon = pair.IndexOf(':');
            return colon < 0 ? (pair, string.Empty) : (pair.Substring(0, colon), pair.Substring(colon + 1));
        }

        bool IsAuthorized(HttpListenerRequest request, List<string> parts)
        {
            var admins = config["admins"] as JObject;
            var (user, password) = Credentials(request);
            // Admin passwords are kept and compared here as plain text. CouchDB hashes an admin
            // password when it is set and checks requests against that hash.
            bool validUser = user != null && admins != null && (string)admins[user] == password;
            bool requireValidUser = (string)config["chttpd"]?["require_valid_user"] == "true"
                || (string)config["couch_httpd_auth"]?["require_valid_user"] == "true";
            if (requireValidUser)
                return validUser;
            bool adminParty = admins == null || !admins.HasValues;
            bool isConfig = parts.Count > 0 && (parts[0] == "_config" || parts[0] == "_node");
            // When require_valid_user is off, Basic credentials that do not match are ignored here
            // except under _config and _node. CouchDB answers any request carrying wrong Basic
            // credentials with 401, whatever the path.
            return !isConfig || adminParty || validUser;
        }

        async Task Route(HttpListenerContext context, string method, List<string> parts, Dictionary<string, string> query, string body)
        {
            var response = context.Response;
            if (parts.Count == 0)
            {
                await Send(response, 200, new JObject { ["couchdb"] = "Welcome", ["version"] = "3.3.3", ["vendor"] = new JObject { ["name"] = "stand-in" } }).ConfigureAwait(false);
                return;
            }
            if (parts[0] == "_config" || parts[0] == "_node")
            {
                // Here /_config is served as well as /_node/<name>/_config, and any node name is
                // accepted. CouchDB 3 serves only the _node form.
                var rest = parts[0] == "_config" ? parts.Skip(1).ToList() : parts.Skip(3).ToList();
                await Config(response, method, rest, body, Credentials(context.Request)).ConfigureAwait(false);
                return;
            }
            if (parts[0] == "_all_dbs")
            {
                JArray all;
                lock (gate)
                    all = new JArray(dbs.Keys.OrderBy(k => k, StringComparer.Ordinal));
                await Send(response, 200, all).ConfigureAwait(false);
                return;
            }
            if (parts[0] == "_up")
            {
                await Send(response, 200, new JObject { ["status"] = "ok" }).ConfigureAwait(false);
                return;
            }

            var dbName = parts[0];
            Db db;
            lock (gate)
                dbs.TryGetValue(dbName, out db);

            if (parts.Count == 1)
            {
                switch (method)
                {
                    // Any name is accepted for a database here. CouchDB refuses names that do not
                    // start with a lowercase letter or that hold characters outside its allowed
                    // set, answering 400 illegal_database_name.
                    case "PUT":
                        lock (gate)
                        {
                            if (db == null)
                                dbs[dbName] = Db.Create(dbName, Path.Combine(folder, Uri.EscapeDataString(dbName) + ".couch"));
                        }
                        if (db != null)
                            await Send(response, 412, Error("file_exists", "The database could not be created, the file already exists.")).ConfigureAwait(false);
                        else
                            await Send(response, 201, new JObject { ["ok"] = true }).ConfigureAwait(false);
                        return;
                    case "DELETE":
                        if (db == null) { await NoDb(response).ConfigureAwait(false); return; }
                        lock (gate)
                            dbs.Remove(dbName);
                        db.Drop();
                        await Send(response, 200, new JObject { ["ok"] = true }).ConfigureAwait(false);
                        return;
                    case "POST":
                        if (db == null) { await NoDb(response).ConfigureAwait(false); return; }
                        var posted = JObject.Parse(body);
                        if (posted["_id"] == null)
                            posted["_id"] = Guid.NewGuid().ToString("N");
                        await SendWrite(response, db.Put((string)posted["_id"], posted, null, true)).ConfigureAwait(false);
                        return;
                    default:
                        if (db == null) { await NoDb(response).ConfigureAwait(false); return; }
                        await Send(response, 200, db.Info(), method == "HEAD").ConfigureAwait(false);
                        return;
                }
            }
            if (db == null)
            {
                await NoDb(response).ConfigureAwait(false);
                return;
            }

            switch (parts[1])
            {
                case "_changes":
                    await Changes(context, db, query, body).ConfigureAwait(false);
                    return;
                case "_bulk_docs":
                    var bulk = JObject.Parse(body);
                    bool newEdits = (bool?)bulk["new_edits"] ?? true;
                    var results = new JArray();
                    foreach (var doc in (bulk["docs"] as JArray ?? new JArray()).OfType<JObject>())
                    {
                        var id = (string)doc["_id"] ?? Guid.NewGuid().ToString("N");
                        var written = db.Put(id, doc, null, newEdits);
                        if (written.error == null)
                        {
                            if (newEdits)
                                results.Add(new JObject { ["ok"] = true, ["id"] = id, ["rev"] = written.rev });
                        }
                        else
                            results.Add(new JObject { ["id"] = id, ["error"] = written.error, ["reason"] = written.reason });
                    }
                    await Send(response, 201, results).ConfigureAwait(false);
                    return;
                case "_bulk_get":
                    await Send(response, 200, db.BulkGet(JObject.Parse(body), query.ContainsKey("revs") && query["revs"] == "true")).ConfigureAwait(false);
                    return;
                case "_revs_diff":
                    await Send(response, 200, db.RevsDiff(JObject.Parse(body))).ConfigureAwait(false);
                    return;
                case "_all_docs":
                    JArray keys = null;
                    if (method == "POST" && !string.IsNullOrWhiteSpace(body))
                        keys = JObject.Parse(body)["keys"] as JArray;
                    await Send(response, 200, db.AllDocs(query, keys)).ConfigureAwait(false);
                    return;
                case "_ensure_full_commit":
                    await Send(response, 201, new JObject { ["ok"] = true, ["instance_start_time"] = "0" }).ConfigureAwait(false);
                    return;
            }

            // Every second segment not matched above is read as a document id. So an id starting
            // with an underscore other than _design/ or _local/ is stored, and paths such as
            // _security are treated as documents. CouchDB rejects such ids with 400 and serves its
            // own endpoints at those paths.
            var docId = parts[1] == "_design" || parts[1] == "_local"
                ? parts[1] + "/" + string.Join("/", parts.Skip(2))
                : string.Join("/", parts.Skip(1));
            query.TryGetValue("rev", out var rev);
            switch (method)
            {
                case "GET":
                case "HEAD":
                    var found = db.Get(docId, rev, query.TryGetValue("revs", out var revs) && revs == "true");
                    if (found == null)
                    {
                        await Send(response, 404, Error("not_found", db.Exists(docId) ? "deleted" : "missing"), method == "HEAD").ConfigureAwait(false);
                        return;
                    }
                    response.Headers["ETag"] = "\"" + (string)found["_rev"] + "\"";
                    await Send(response, 200, found, method == "HEAD").ConfigureAwait(false);
                    return;
                case "PUT":
                    var doc = JObject.Parse(body);
                    doc["_id"] = docId;
                    bool edits = !(query.TryGetValue("new_edits", out var ne) && ne == "false");
                    await SendWrite(response, db.Put(docId, doc, rev ?? context.Request.Headers["If-Match"]?.Trim('"'), edits)).ConfigureAwait(false);
                    return;
                case "DELETE":
                    var tomb = new JObject { ["_id"] = docId, ["_deleted"] = true };
                    await SendWrite(response, db.Put(docId, tomb, rev ?? context.Request.Headers["If-Match"]?.Trim('"'), true), 200).ConfigureAwait(false);
                    return;
            }
            await Send(response, 405, Error("method_not_allowed", "Only GET,HEAD,PUT,DELETE allowed")).ConfigureAwait(false);
        }

        /// <summary>
        /// Values are kept as text. A store has no admin until one is set; when require_valid_user
        /// is turned on with credentials while there is none, those credentials become the admin,
        /// as a CouchDB install sets its admin up, so the account that secured the server can go on.
        /// </summary>
        async Task Config(HttpListenerResponse response, string method, List<string> rest, string body, (string user, string password) credentials)
        {
            JToken result;
            lock (gate)
            {
                if (rest.Count == 0)
                    result = config.DeepClone();
                else if (rest.Count == 1)
                    result = config[rest[0]]?.DeepClone() ?? new JObject();
                else
                {
                    var section = config[rest[0]] as JObject;
                    var old = (string)section?[rest[1]];
                    if (method == "PUT")
                    {
                        if (section == null)
                            config[rest[0]] = section = new JObject();
                        section[rest[1]] = JToken.Parse(body).ToString();
                        var admins = config["admins"] as JObject;
                        if (rest[1] == "require_valid_user" && (string)section[rest[1]] == "true" && credentials.user != null && (admins == null || !admins.HasValues))
                            config["admins"] = new JObject { [credentials.user] = credentials.password };
                        File.WriteAllText(Path.Combine(folder, "_config.json"), config.ToString());
                        result = old ?? string.Empty;
                    }
                    else if (method == "DELETE")
                    {
                        section?.Remove(rest[1]);
                        File.WriteAllText(Path.Combine(folder, "_config.json"), config.ToString());
                        result = old;
                    }
                    else
                        result = old;
                }
            }
            if (result == null)
                await Send(response, 404, Error("not_found", "unknown_config_value")).ConfigureAwait(false);
            else
                await Send(response, 200, result).ConfigureAwait(false);
        }

        async Task Changes(HttpListenerContext context, Db db, Dictionary<string, string> query, string body)
        {
            var response = context.Response;
            query.TryGetValue("feed", out var feed);
            long since = 0;
            if (query.TryGetValue("since", out var sinceText))
                since = sinceText == "now" ? db.UpdateSeq : ParseSeq(sinceText);
            int? limit = query.TryGetValue("limit", out var l) && int.TryParse(l, out var li) && li > 0 ? li : null;
            bool descending = query.TryGetValue("descending", out var d) && d == "true";
            bool includeDocs = query.TryGetValue("include_docs", out var inc) && inc == "true";
            bool allDocs = query.TryGetValue("style", out var style) && style == "all_docs";
            HashSet<string> onlyIds = null;
            if (query.TryGetValue("filter", out var filter) && filter == "_doc_ids")
            {
                var ids = query.TryGetValue("doc_ids", out var q) ? JArray.Parse(q) : JObject.Parse(body)["doc_ids"] as JArray;
                onlyIds = new HashSet<string>(ids.Select(i => (string)i));
            }

            if (feed == "continuous")
            {
                // Without a heartbeat parameter this sends an empty line every 60 seconds, and the
                // feed ends only when the store stops or a write fails. CouchDB sends no heartbeat
                // unless one is asked for; in that case it ends the feed with a last_seq line once
                // its timeout, 60 seconds by default, has passed.
                int heartbeat = query.TryGetValue("heartbeat", out var hb) && int.TryParse(hb, out var h) && h > 0 ? h : 60000;
                response.StatusCode = 200;
                response.ContentType = "application/json";
                response.SendChunked = true;
                using var writer = new StreamWriter(response.OutputStream, new UTF8Encoding(false));
                try
                {
                    while (!stopping.IsCancellationRequested)
                    {
                        var rows = db.ChangesSince(since, false, null, includeDocs, allDocs, onlyIds);
                        foreach (var row in rows)
                        {
                            await writer.WriteAsync(row.ToString(Formatting.None) + "\n").ConfigureAwait(false);
                            since = ParseSeq((string)row["seq"]);
                        }
                        await writer.FlushAsync().ConfigureAwait(false);
                        if (!await db.WaitForChange(since, heartbeat).ConfigureAwait(false))
                        {
                            await writer.WriteAsync("\n").ConfigureAwait(false);
                            await writer.FlushAsync().ConfigureAwait(false);
                        }
                    }
                }
                catch (Exception)
                {
                }
                try { response.Close(); } catch (Exception) { }
                return;
            }

            var found = db.ChangesSince(since, descending, limit, includeDocs, allDocs, onlyIds);
            if (feed == "longpoll" && found.Count == 0)
            {
                int timeout = query.TryGetValue("timeout", out var t) && int.TryParse(t, out var ti) ? ti : 60000;
                await db.WaitForChange(since, timeout).ConfigureAwait(false);
                found = db.ChangesSince(since, descending, limit, includeDocs, allDocs, onlyIds);
            }
            var lastSeq = found.Count > 0 ? (string)found.Last()["seq"] : (descending ? db.UpdateSeq : since).ToString();
            var pending = found.Count > 0 && !descending ? db.CountChangesAfter(ParseSeq(lastSeq)) : 0;
            await Send(response, 200, new JObject { ["results"] = new JArray(found), ["last_seq"] = lastSeq, ["pending"] = pending }).ConfigureAwait(false);
        }

        /// <summary>
        /// Sequences here are plain numbers written as text. CouchDB 2 and later gives opaque
        /// strings that start with a number and a dash, so only that leading number is read.
        /// </summary>
        static long ParseSeq(string text)
        {
            if (string.IsNullOrEmpty(text))
                return 0;
            var dash = text.IndexOf('-');
            return long.TryParse(dash < 0 ? text : text.Substring(0, dash), out var n) ? n : 0;
        }

        static Dictionary<string, string> ParseQuery(string query)
        {
            var result = new Dictionary<string, string>(StringComparer.Ordinal);
            foreach (var pair in query.Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                var eq = pair.IndexOf('=');
                var key = Uri.UnescapeDataString((eq < 0 ? pair : pair.Substring(0, eq)).Replace('+', ' '));
                var value = eq < 0 ? string.Empty : Uri.UnescapeDataString(pair.Substring(eq + 1).Replace('+', ' '));
                result[key] = value;
            }
            return result;
        }

        static JObject Error(string error, string reason) => new JObject { ["error"] = error, ["reason"] = reason };

        static Task NoDb(HttpListenerResponse response) => Send(response, 404, Error("not_found", "Database does not exist."));

        static Task SendWrite(HttpListenerResponse response, (string rev, string error, string reason, string id) written, int okStatus = 201)
        {
            if (written.error == null)
            {
                response.Headers["ETag"] = "\"" + written.rev + "\"";
                return Send(response, okStatus, new JObject { ["ok"] = true, ["id"] = written.id, ["rev"] = written.rev });
            }
            int status = written.error == "conflict" ? 409 : written.error == "not_found" ? 404 : 400;
            return Send(response, status, Error(written.error, written.reason));
        }

        static async Task Send(HttpListenerResponse response, int status, JToken json, bool headOnly = false)
        {
            response.StatusCode = status;
            response.ContentType = "application/json";
            var bytes = Encoding.UTF8.GetBytes(json.ToString(Formatting.None) + "\n");
            if (headOnly)
            {
                response.ContentLength64 = 0;
            }
            else
            {
                response.ContentLength64 = bytes.Length;
                await response.OutputStream.WriteAsync(bytes).ConfigureAwait(false);
            }
            response.Close();
        }
        #endregion

        #region store
        sealed class DocState
        {
            public string Id;
            public long Seq;
            public bool Deleted;
            public List<string> History = new List<string>();   // newest first
            public Dictionary<string, JObject> Bodies = new Dictionary<string, JObject>();
            public string Rev => History.Count == 0 ? null : History[0];
        }

        sealed class Db
        {
            readonly object sync = new object();
            readonly Dictionary<string, DocState> docs = new Dictionary<string, DocState>(StringComparer.Ordinal);
            readonly Dictionary<string, DocState> locals = new Dictionary<string, DocState>(StringComparer.Ordinal);
            string file;
            TaskCompletionSource<bool> changed = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            public string Name;
            public long UpdateSeq;

            public static Db Create(string name, string file)
            {
                File.WriteAllText(file, string.Empty);
                return new Db { Name = name, file = file };
            }

            public static Db Load(string name, string file)
            {
                var db = new Db { Name = name };
                foreach (var line in File.ReadLines(file))
                {
                    if (string.IsNullOrWhiteSpace(line))
                        continue;
                    var entry = JObject.Parse(line);
                    db.Apply(entry);
                }
                db.file = file;
                return db;
            }

            public void Drop()
            {
                lock (sync)
                {
                    if (File.Exists(file))
                        File.Delete(file);
                    file = null;
                }
            }

            void Apply(JObject entry)
            {
                var id = (string)entry["id"];
                var isLocal = id.StartsWith("_local/", StringComparison.Ordinal);
                var table = isLocal ? locals : docs;
                if (!table.TryGetValue(id, out var state))
                    table[id] = state = new DocState { Id = id };
                state.History = entry["history"].Select(h => (string)h).ToList();
                state.Deleted = (bool)entry["deleted"];
                state.Bodies[state.Rev] = (JObject)entry["doc"];
                if (!isLocal)
                {
                    state.Seq = (long)entry["seq"];
                    UpdateSeq = Math.Max(UpdateSeq, state.Seq);
                }
            }

            public bool Exists(string id)
            {
                lock (sync)
                    return docs.ContainsKey(id) || locals.ContainsKey(id);
            }

            public JObject Info()
            {
                lock (sync)
                    return new JObject
                    {
                        ["db_name"] = Name,
                        ["doc_count"] = docs.Values.Count(s => !s.Deleted),
                        ["doc_del_count"] = docs.Values.Count(s => s.Deleted),
                        ["update_seq"] = UpdateSeq.ToString(),
                        ["instance_start_time"] = "0",
                        ["sizes"] = new JObject { ["file"] = file != null && File.Exists(file) ? new FileInfo(file).Length : 0 }
                    };
            }

            public JObject Get(string id, string rev, bool withRevisions)
            {
                lock (sync)
                {
                    var table = id.StartsWith("_local/", StringComparison.Ordinal) ? locals : docs;
                    if (!table.TryGetValue(id, out var state))
                        return null;
                    if (rev == null && state.Deleted)
                        return null;
                    var wanted = rev ?? state.Rev;
                    if (!state.Bodies.TryGetValue(wanted, out var body))
                        return null;
                    var result = (JObject)body.DeepClone();
                    if (withRevisions)
                        result["_revisions"] = Revisions(state, wanted);
                    return result;
                }
            }

            static JObject Revisions(DocState state, string rev)
            {
                var from = state.History.IndexOf(rev);
                var chain = from < 0 ? new List<string> { rev } : state.History.Skip(from).ToList();
                return new JObject
                {
                    ["start"] = RevGeneration(chain[0]),
                    ["ids"] = new JArray(chain.Select(r => r.Substring(r.IndexOf('-') + 1)))
                };
            }

            static int RevGeneration(string rev)
            {
                var dash = rev?.IndexOf('-') ?? -1;
                return dash > 0 && int.TryParse(rev.Substring(0, dash), out var g) ? g : 0;
            }

            /// <summary>
            /// Writes one document. With newEdits the given rev must be the current one and a new
            /// rev is made; without (replication) the document's own _rev and _revisions are kept
            /// and win when their generation is higher.
            /// </summary>
            public (string rev, string error, string reason, string id) Put(string id, JObject doc, string rev, bool newEdits)
            {
                lock (sync)
                {
                    if (file == null)
                        return (null, "not_found", "Database does not exist.", id);
                    var isLocal = id.StartsWith("_local/", StringComparison.Ordinal);
                    var table = isLocal ? locals : docs;
                    table.TryGetValue(id, out var state);
                    var body = (JObject)doc.DeepClone();
                    body["_id"] = id;
                    bool deleted = (bool?)body["_deleted"] ?? false;
                    var givenRev = rev ?? (string)body["_rev"];
                    body.Remove("_revisions");
                    List<string> history;

                    if (newEdits)
                    {
                        if (state != null && !(state.Deleted && givenRev == null) && givenRev != state.Rev && !isLocal)
                            return (null, "conflict", "Document update conflict.", id);
                        if (state == null && deleted)
                            return (null, "not_found", "missing", id);
                        int generation = RevGeneration(state?.Rev) + 1;
                        body.Remove("_rev");
                        // Revision ids come from the MD5 of the compact JSON body with the
                        // previous rev appended. CouchDB hashes a different encoding of the
                        // revision, so the same edit gets a different rev id here than it would
                        // there.
                        var hash = Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(body.ToString(Formatting.None) + state?.Rev))).ToLowerInvariant();
                        var newRev = generation + "-" + hash;
                        history = new List<string> { newRev };
                        if (state != null)
                            history.AddRange(state.History);
                    }
                    else
                    {
                        if (givenRev == null)
                            return (null, "bad_request", "Document must have a _rev when new_edits is false.", id);
                        history = new List<string> { givenRev };
                        if (doc["_revisions"] is JObject revisions)
                        {
                            int start = (int)revisions["start"];
                            history = revisions["ids"].Select((h, i) => (start - i) + "-" + (string)h).ToList();
                        }
                        if (state != null)
                        {
                            if (state.Bodies.ContainsKey(givenRev))
                                return (givenRev, null, null, id);
                            var current = state.Rev;
                            bool wins = RevGeneration(givenRev) > RevGeneration(current)
                                || (RevGeneration(givenRev) == RevGeneration(current) && string.CompareOrdinal(givenRev, current) > 0);
                            if (!wins)
                            {
                                var keep = (JObject)body.DeepClone();
                                keep["_rev"] = givenRev;
                                state.Bodies[givenRev] = keep;
                                return (givenRev, null, null, id);
                            }
                            foreach (var old in state.History)
                                if (!history.Contains(old))
                                    history.Add(old);
                        }
                    }

                    body["_rev"] = history[0];
                    if (deleted)
                        body = new JObject { ["_id"] = id, ["_rev"] = history[0], ["_deleted"] = true };
                    long seq = isLocal ? 0 : ++UpdateSeq;
                    var entry = new JObject
                    {
                        ["id"] = id,
                        ["seq"] = seq,
                        ["deleted"] = deleted,
                        ["history"] = new JArray(history),
                        ["doc"] = body
                    };
                    File.AppendAllText(file, entry.ToString(Formatting.None) + "\n");
                    Apply(entry);
                    var done = changed;
                    changed = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
                    done.TrySetResult(true);
                    return (history[0], null, null, id);
                }
            }

            public List<JObject> ChangesSince(long since, bool descending, int? limit, bool includeDocs, bool allRevs, HashSet<string> onlyIds)
            {
                lock (sync)
                {
                    IEnumerable<DocState> found = docs.Values.Where(s => s.Seq > since && (onlyIds == null || onlyIds.Contains(s.Id)));
                    found = descending ? found.OrderByDescending(s => s.Seq) : found.OrderBy(s => s.Seq);
                    if (limit.HasValue)
                        found = found.Take(limit.Value);
                    return found.Select(s =>
                    {
                        // With allRevs, every losing revision ever stored is listed, not only the
                        // tips of branches as CouchDB lists. A losing branch written twice
                        // therefore shows both of its revisions.
                        var changes = new JArray(new JObject { ["rev"] = s.Rev });
                        if (allRevs)
                            foreach (var other in s.Bodies.Keys.Where(r => r != s.Rev && !s.History.Contains(r)))
                                changes.Add(new JObject { ["rev"] = other });
                        var row = new JObject { ["seq"] = s.Seq.ToString(), ["id"] = s.Id, ["changes"] = changes };
                        if (s.Deleted)
                            row["deleted"] = true;
                        if (includeDocs)
                            row["doc"] = s.Bodies[s.Rev].DeepClone();
                        return row;
                    }).ToList();
                }
            }

            public long CountChangesAfter(long seq)
            {
                lock (sync)
                    return docs.Values.Count(s => s.Seq > seq);
            }

            /// <summary>True when a change after since came within the time, else false.</summary>
            public async Task<bool> WaitForChange(long since, int milliseconds)
            {
                Task signal;
                lock (sync)
                {
                    if (UpdateSeq > since)
                        return true;
                    signal = changed.Task;
                }
                var first = await Task.WhenAny(signal, Task.Delay(milliseconds)).ConfigureAwait(false);
                return first == signal;
            }

            public JObject BulkGet(JObject request, bool withRevisions)
            {
                var results = new JArray();
                lock (sync)
                {
                    foreach (var wanted in (request["docs"] as JArray ?? new JArray()).OfType<JObject>())
                    {
                        var id = (string)wanted["id"];
                        var rev = (string)wanted["rev"];
                        JObject doc = null;
                        if (docs.TryGetValue(id, out var state))
                        {
                            var r = rev ?? state.Rev;
                            if (state.Bodies.TryGetValue(r, out var body))
                            {
                                doc = (JObject)body.DeepClone();
                                if (withRevisions)
                                    doc["_revisions"] = Revisions(state, r);
                            }
                        }
                        var entry = doc != null
                            ? new JObject { ["ok"] = doc }
                            : new JObject { ["error"] = new JObject { ["id"] = id, ["rev"] = rev, ["error"] = "not_found", ["reason"] = "missing" } };
                        results.Add(new JObject { ["id"] = id, ["docs"] = new JArray(entry) });
                    }
                }
                return new JObject { ["results"] = results };
            }

            public JObject RevsDiff(JObject request)
            {
                var result = new JObject();
                lock (sync)
                {
                    foreach (var property in request.Properties())
                    {
                        docs.TryGetValue(property.Name, out var state);
                        var missing = property.Value.Select(r => (string)r)
                            .Where(r => state == null || (!state.Bodies.ContainsKey(r) && !state.History.Contains(r))).ToList();
                        if (missing.Count > 0)
                            result[property.Name] = new JObject { ["missing"] = new JArray(missing) };
                    }
                }
                return result;
            }

            public JObject AllDocs(Dictionary<string, string> query, JArray keys)
            {
                bool includeDocs = query.TryGetValue("include_docs", out var inc) && inc == "true";
                bool descending = query.TryGetValue("descending", out var d) && d == "true";
                int skip = query.TryGetValue("skip", out var s) && int.TryParse(s, out var si) ? si : 0;
                int? limit = query.TryGetValue("limit", out var l) && int.TryParse(l, out var li) ? li : null;
                string startKey = query.TryGetValue("startkey", out var sk) ? JsonConvert.DeserializeObject<string>(sk) : null;
                string endKey = query.TryGetValue("endkey", out var ek) ? JsonConvert.DeserializeObject<string>(ek) : null;
                if (query.TryGetValue("keys", out var k))
                    keys = JArray.Parse(k);
                lock (sync)
                {
                    IEnumerable<DocState> found;
                    if (keys != null)
                        found = keys.Select(key => docs.TryGetValue((string)key, out var st) ? st : new DocState { Id = (string)key });
                    else
                    {
                        found = docs.Values.Where(st => !st.Deleted);
                        found = descending ? found.OrderByDescending(st => st.Id, StringComparer.Ordinal) : found.OrderBy(st => st.Id, StringComparer.Ordinal);
                        if (startKey != null)
                            found = found.Where(st => descending ? string.CompareOrdinal(st.Id, startKey) <= 0 : string.CompareOrdinal(st.Id, startKey) >= 0);
                        if (endKey != null)
                            found = found.Where(st => descending ? string.CompareOrdinal(st.Id, endKey) >= 0 : string.CompareOrdinal(st.Id, endKey) <= 0);
                    }
                    found = found.Skip(skip);
                    if (limit.HasValue)
                        found = found.Take(limit.Value);
                    var rows = new JArray(found.Select(st =>
                    {
                        if (st.Rev == null)
                            return new JObject { ["key"] = st.Id, ["error"] = "not_found" };
                        var row = new JObject { ["id"] = st.Id, ["key"] = st.Id, ["value"] = new JObject { ["rev"] = st.Rev } };
                        if (st.Deleted)
                            row["value"]["deleted"] = true;
                        if (includeDocs)
                            row["doc"] = st.Deleted ? JValue.CreateNull() : st.Bodies[st.Rev].DeepClone();
                        return row;
                    }));
                    return new JObject { ["total_rows"] = docs.Values.Count(st => !st.Deleted), ["offset"] = skip, ["rows"] = rows };
                }
            }
        }
        #endregion
    }
}
