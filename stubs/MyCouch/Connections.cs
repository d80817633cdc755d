// Stand-in for MyCouch: connection settings, the two clients and their HTTP connection. A
// connection to an address on this machine (localhost or 127.0.0.1) starts the local store of
// MyCouch.Local on that port when nothing answers there yet.
using System.Net.Http.Headers;
using System.Text;
using MyCouch.Contexts;
using MyCouch.Net;

namespace MyCouch
{
    public enum ChangesFeed
    {
        Normal,
        Longpoll,
        Continuous
    }

    public enum ChangesStyle
    {
        MainOnly,
        AllDocs
    }

    public class BasicAuthString
    {
        public BasicAuthString(string user, string password)
        {
            Value = Convert.ToBase64String(Encoding.UTF8.GetBytes(user + ":" + password));
        }

        public string Value { get; }
    }

    public abstract class ConnectionInfo
    {
        protected ConnectionInfo(string serverAddress)
        {
            var address = serverAddress ?? string.Empty;
            if (!address.EndsWith("/"))
                address += "/";
            Address = new Uri(address);
            // As MyCouch does: user info in the address (user:password@) is taken out of it and
            // sent as basic authentication.
            if (!string.IsNullOrWhiteSpace(Address.UserInfo))
            {
                var parts = Address.UserInfo.Split(':', StringSplitOptions.RemoveEmptyEntries).Select(Uri.UnescapeDataString).ToArray();
                BasicAuth = new BasicAuthString(parts[0], parts[1]);
                Address = new Uri(Address.GetComponents(UriComponents.AbsoluteUri & ~UriComponents.UserInfo, UriFormat.UriEscaped));
            }
        }

        public Uri Address { get; protected set; }
        public TimeSpan? Timeout { get; set; }
        public BasicAuthString BasicAuth { get; set; }
    }

    public class ServerConnectionInfo : ConnectionInfo
    {
        public ServerConnectionInfo(string serverAddress) : base(serverAddress)
        {
        }
    }

    public class DbConnectionInfo : ConnectionInfo
    {
        public DbConnectionInfo(string serverAddress, string dbName) : base(serverAddress)
        {
            DbName = dbName;
            Address = new Uri(Address, Uri.EscapeDataString(dbName) + "/");
        }

        public string DbName { get; }
    }

    public class Connection : IDisposable
    {
        readonly HttpClient client;
        readonly Uri serverAddress;

        internal Connection(ConnectionInfo info, Uri serverAddress)
        {
            this.serverAddress = serverAddress;
            client = new HttpClient { BaseAddress = info.Address };
            if (info.Timeout.HasValue)
                client.Timeout = info.Timeout.Value.TotalMilliseconds < 0 ? System.Threading.Timeout.InfiniteTimeSpan : info.Timeout.Value;
            if (info.BasicAuth != null)
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", info.BasicAuth.Value);
            Address = info.Address;
            DbName = (info as DbConnectionInfo)?.DbName;
        }

        public Uri Address { get; }
        public string DbName { get; }

        public Task<HttpResponseMessage> SendAsync(HttpRequest httpRequest, CancellationToken cancellationToken = default)
        {
            return SendAsync(httpRequest, HttpCompletionOption.ResponseContentRead, cancellationToken);
        }

        public async Task<HttpResponseMessage> SendAsync(HttpRequest httpRequest, HttpCompletionOption completionOption, CancellationToken cancellationToken = default)
        {
            Local.LocalCouchServer.EnsureRunningFor(serverAddress);
            var message = new HttpRequestMessage(httpRequest.Method, httpRequest.RelativeUrl ?? string.Empty) { Content = httpRequest.Content };
            foreach (var header in httpRequest.Headers)
                message.Headers.TryAddWithoutValidation(header.Key, header.Value);
            return await client.SendAsync(message, completionOption, cancellationToken).ConfigureAwait(false);
        }

        public void Dispose()
        {
            client.Dispose();
        }
    }

    public class MyCouchServerClient : IDisposable
    {
        public MyCouchServerClient(ServerConnectionInfo connectionInfo)
        {
            Connection = new Connection(connectionInfo, connectionInfo.Address);
        }

        public Connection Connection { get; }

        public void Dispose()
        {
            Connection.Dispose();
        }
    }

    public class MyCouchClient : IDisposable
    {
        public MyCouchClient(DbConnectionInfo connectionInfo)
        {
            Connection = new Connection(connectionInfo, new Uri(connectionInfo.Address, ".."));
            Database = new Database(Connection);
            Documents = new Documents(Connection);
            Changes = new Changes(Connection);
        }

        public Connection Connection { get; }
        public Database Database { get; }
        public Documents Documents { get; }
        public Changes Changes { get; }

        public void Dispose()
        {
            Connection.Dispose();
        }
    }
}
