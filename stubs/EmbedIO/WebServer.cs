// Stand-in for EmbedIO: a web server on HttpListener, bound to the URL prefix it is given, that
// runs its modules in order for every request: basic authentication, then Web API controllers
// whose [Route] methods answer the declared verb and path. Results of methods that return a value
// are written as JSON; an HttpException gives its status code. Requests are logged through
// Swan.Logging.
using System.Net;
using System.Text;
using Swan.Logging;

namespace EmbedIO
{
    public enum HttpListenerMode
    {
        EmbedIO,
        Microsoft
    }

    public enum HttpVerbs
    {
        Any,
        Delete,
        Get,
        Head,
        Options,
        Patch,
        Post,
        Put
    }

    public class HttpException : Exception
    {
        public HttpException(HttpStatusCode statusCode, string message = null) : base(message)
        {
            StatusCode = (int)statusCode;
        }

        public int StatusCode { get; }
    }

    public interface IHttpRequest
    {
        string HttpMethod { get; }
        Uri Url { get; }
        System.Collections.Specialized.NameValueCollection QueryString { get; }
        System.Collections.Specialized.NameValueCollection Headers { get; }
        Stream InputStream { get; }
    }

    public interface IHttpResponse
    {
        int StatusCode { get; set; }
        string ContentType { get; set; }
        Stream OutputStream { get; }
    }

    public interface IHttpContext
    {
        IHttpRequest Request { get; }
        IHttpResponse Response { get; }
    }

    public interface IWebModule
    {
        string BaseRoute { get; }

        /// <summary>True when the module answered the request, so no later module runs.</summary>
        Task<bool> HandleAsync(IHttpContext context, string path);
    }

    public interface IWebServer : IDisposable
    {
        Task RunAsync(CancellationToken cancellationToken = default);
    }

    public static class HttpContextExtensions
    {
        public static async Task<string> GetRequestBodyAsStringAsync(this IHttpContext context)
        {
            using var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8);
            return await reader.ReadToEndAsync().ConfigureAwait(false);
        }

        /// <summary>A writer on the response body; disposing it ends the response.</summary>
        public static TextWriter OpenResponseText(this IHttpContext context, Encoding encoding = null, bool disableCaching = false, bool preferCompression = true)
        {
            var response = (ListenerResponse)context.Response;
            if (disableCaching)
                response.Inner.Headers["Cache-Control"] = "no-cache, no-store, must-revalidate";
            response.Written = true;
            return new StreamWriter(response.OutputStream, encoding ?? new UTF8Encoding(false));
        }
    }

    public class WebServerOptions
    {
        internal List<string> Prefixes { get; } = new List<string>();
        internal HttpListenerMode Mode { get; private set; }

        public WebServerOptions WithUrlPrefix(string urlPrefix)
        {
            Prefixes.Add(urlPrefix.EndsWith("/") ? urlPrefix : urlPrefix + "/");
            return this;
        }

        /// <summary>
        /// The mode is stored but never read. Requests always go through System.Net.HttpListener,
        /// where EmbedIO serves HttpListenerMode.EmbedIO with its own listener.
        /// </summary>
        public WebServerOptions WithMode(HttpListenerMode mode)
        {
            Mode = mode;
            return this;
        }
    }

    public class WebServer : IWebServer
    {
        readonly WebServerOptions options = new WebServerOptions();
        readonly List<IWebModule> modules = new List<IWebModule>();
        readonly HttpListener listener = new HttpListener();
        readonly CancellationTokenSource stopping = new CancellationTokenSource();

        public WebServer(Action<WebServerOptions> configure)
        {
            configure(options);
        }

        public WebServer WithModule(IWebModule module)
        {
            modules.Add(module);
            return this;
        }

        public WebServer WithWebApi(string baseRoute, Action<WebApi.WebApiModule> configure)
        {
            var module = new WebApi.WebApiModule(baseRoute);
            configure(module);
            return WithModule(module);
        }

        public async Task RunAsync(CancellationToken cancellationToken = default)
        {
            foreach (var prefix in options.Prefixes)
                listener.Prefixes.Add(prefix);
            listener.Start();
            ("Web server started, listening on " + string.Join(", ", options.Prefixes)).Info(nameof(WebServer));
            using var link = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken, stopping.Token);
            using var registration = link.Token.Register(() => { try { listener.Stop(); } catch (Exception) { } });
            while (!link.IsCancellationRequested)
            {
                HttpListenerContext context;
                try
                {
                    context = await listener.GetContextAsync().ConfigureAwait(false);
                }
                catch (Exception) when (link.IsCancellationRequested || !listener.IsListening)
                {
                    break;
                }
                _ = Task.Run(() => HandleAsync(context));
            }
            "Web server stopped".Info(nameof(WebServer));
        }

        async Task HandleAsync(HttpListenerContext listenerContext)
        {
            var context = new ListenerContext(listenerContext);
            var path = listenerContext.Request.Url.AbsolutePath;
            try
            {
                bool handled = false;
                foreach (var module in modules)
                {
                    if (!path.StartsWith(module.BaseRoute.TrimEnd('/'), StringComparison.Ordinal))
                        continue;
                    if (await module.HandleAsync(context, path).ConfigureAwait(false))
                    {
                        handled = true;
                        break;
                    }
                }
                if (!handled)
                    throw new HttpException(HttpStatusCode.NotFound, "Not found");
            }
            catch (HttpException e)
            {
                await WriteError(context, e.StatusCode, e.Message).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                e.Message.Error(nameof(WebServer));
                await WriteError(context, 500, e.Message).ConfigureAwait(false);
            }
            finally
            {
                $"{listenerContext.Request.HttpMethod} {listenerContext.Request.Url}: {context.Response.StatusCode}".Info(nameof(WebServer));
                try { listenerContext.Response.Close(); } catch (Exception) { }
            }
        }

        static async Task WriteError(ListenerContext context, int status, string message)
        {
            var response = (ListenerResponse)context.Response;
            if (response.Written)
                return;
            response.StatusCode = status;
            response.ContentType = "text/plain";
            var bytes = Encoding.UTF8.GetBytes(message ?? string.Empty);
            try { await response.OutputStream.WriteAsync(bytes).ConfigureAwait(false); } catch (Exception) { }
        }

        public void Dispose()
        {
            stopping.Cancel();
            try { listener.Close(); } catch (Exception) { }
        }
    }

    sealed class ListenerContext : IHttpContext
    {
        public ListenerContext(HttpListenerContext context)
        {
            Request = new ListenerRequest(context.Request);
            Response = new ListenerResponse(context.Response);
        }

        public IHttpRequest Request { get; }
        public IHttpResponse Response { get; }
    }

    sealed class ListenerRequest : IHttpRequest
    {
        readonly HttpListenerRequest request;

        public ListenerRequest(HttpListenerRequest request)
        {
            this.request = request;
        }

        public string HttpMethod => request.HttpMethod;
        public Uri Url => request.Url;
        public System.Collections.Specialized.NameValueCollection QueryString => request.QueryString;
        public System.Collections.Specialized.NameValueCollection Headers => request.Headers;
        public Stream InputStream => request.InputStream;
    }

    sealed class ListenerResponse : IHttpResponse
    {
        public ListenerResponse(HttpListenerResponse response)
        {
            Inner = response;
        }

        public HttpListenerResponse Inner { get; }
        public bool Written { get; set; }

        public int StatusCode
        {
            get => Inner.StatusCode;
            set => Inner.StatusCode = value;
        }

        public string ContentType
        {
            get => Inner.ContentType;
            set => Inner.ContentType = value;
        }

        public Stream OutputStream => Inner.OutputStream;
    }
}
