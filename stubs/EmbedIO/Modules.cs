// Stand-in for EmbedIO: the basic authentication module and the Web API module with its controller
// base, route and query-field attributes.
using System.Net;
using System.Reflection;
using System.Text;
using EmbedIO.Routing;

namespace EmbedIO.Authentication
{
    /// <summary>Answers 401 to a request under its route without one of its accounts.</summary>
    public class BasicAuthenticationModule : IWebModule
    {
        readonly Dictionary<string, string> accounts = new Dictionary<string, string>(StringComparer.Ordinal);

        public BasicAuthenticationModule(string baseRoute)
        {
            BaseRoute = baseRoute;
        }

        public string BaseRoute { get; }

        public BasicAuthenticationModule WithAccount(string userName, string password)
        {
            accounts[userName] = password;
            return this;
        }

        public async Task<bool> HandleAsync(IHttpContext context, string path)
        {
            var header = context.Request.Headers["Authorization"];
            if (header != null && header.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase))
            {
                try
                {
                    var pair = Encoding.UTF8.GetString(Convert.FromBase64String(header.Substring(6).Trim()));
                    var colon = pair.IndexOf(':');
                    if (colon > 0 && accounts.TryGetValue(pair.Substring(0, colon), out var password) && password == pair.Substring(colon + 1))
                        return false;
                }
                catch (FormatException)
                {
                }
            }
            var response = (ListenerResponse)context.Response;
            response.Inner.Headers["WWW-Authenticate"] = "Basic realm=\"Realm\" charset=UTF-8";
            response.StatusCode = (int)HttpStatusCode.Unauthorized;
            response.Written = true;
            await Task.CompletedTask;
            return true;
        }
    }
}

namespace EmbedIO.Routing
{
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class RouteAttribute : Attribute
    {
        public RouteAttribute(HttpVerbs verb, string route)
        {
            Verb = verb;
            Route = route;
        }

        public HttpVerbs Verb { get; }
        public string Route { get; }
    }
}

namespace EmbedIO.WebApi
{
    [AttributeUsage(AttributeTargets.Parameter)]
    public class QueryFieldAttribute : Attribute
    {
        public QueryFieldAttribute()
        {
        }

        public QueryFieldAttribute(string fieldName)
        {
            FieldName = fieldName;
        }

        public string FieldName { get; }
    }

    public abstract class WebApiController
    {
        public IHttpContext HttpContext { get; internal set; }
        public IHttpRequest Request => HttpContext.Request;
        public IHttpResponse Response => HttpContext.Response;
    }

    public class WebApiModule : IWebModule
    {
        readonly List<(HttpVerbs verb, string path, Type controller, MethodInfo method)> routes = new List<(HttpVerbs, string, Type, MethodInfo)>();

        public WebApiModule(string baseRoute)
        {
            BaseRoute = baseRoute;
        }

        public string BaseRoute { get; }

        public WebApiModule WithController<TController>() where TController : WebApiController, new()
        {
            foreach (var method in typeof(TController).GetMethods(BindingFlags.Instance | BindingFlags.Public))
                foreach (var route in method.GetCustomAttributes<RouteAttribute>())
                    routes.Add((route.Verb, BaseRoute.TrimEnd('/') + "/" + route.Route.TrimStart('/'), typeof(TController), method));
            return this;
        }

        public async Task<bool> HandleAsync(IHttpContext context, string path)
        {
            var verb = Enum.TryParse<HttpVerbs>(context.Request.HttpMethod, true, out var v) ? v : HttpVerbs.Any;
            // Paths are compared literally, so a route with {parameters} never matches in this
            // stub, where EmbedIO fills them from the path.
            var match = routes.FirstOrDefault(r => string.Equals(r.path.TrimEnd('/'), path.TrimEnd('/'), StringComparison.Ordinal) && (r.verb == verb || r.verb == HttpVerbs.Any));
            if (match.method == null)
            {
                if (routes.Any(r => string.Equals(r.path.TrimEnd('/'), path.TrimEnd('/'), StringComparison.Ordinal)))
                    throw new HttpException(HttpStatusCode.MethodNotAllowed, "Method not allowed");
                return false;
            }

            var controller = (WebApiController)Activator.CreateInstance(match.controller);
            controller.HttpContext = context;
            var arguments = match.method.GetParameters().Select(p => Bind(p, context.Request)).ToArray();
            object result;
            try
            {
                result = match.method.Invoke(controller, arguments);
            }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
            var returns = match.method.ReturnType;
            if (result is Task task)
            {
                await task.ConfigureAwait(false);
                if (!returns.IsGenericType)
                    return true;
                result = task.GetType().GetProperty("Result").GetValue(task);
            }
            else if (returns == typeof(void))
                return true;
            await WriteJson(context, result).ConfigureAwait(false);
            return true;
        }

        static async Task WriteJson(IHttpContext context, object result)
        {
            context.Response.ContentType = "application/json";
            using var writer = context.OpenResponseText(new UTF8Encoding(false));
            await writer.WriteAsync(Newtonsoft.Json.JsonConvert.SerializeObject(result)).ConfigureAwait(false);
        }

        static object Bind(ParameterInfo parameter, IHttpRequest request)
        {
            var attribute = parameter.GetCustomAttribute<QueryFieldAttribute>();
            var name = attribute?.FieldName ?? parameter.Name;
            var text = request.QueryString[name];
            var type = Nullable.GetUnderlyingType(parameter.ParameterType) ?? parameter.ParameterType;
            if (string.IsNullOrEmpty(text))
                return parameter.ParameterType.IsValueType && Nullable.GetUnderlyingType(parameter.ParameterType) == null ? Activator.CreateInstance(parameter.ParameterType) : null;
            try
            {
                if (type == typeof(string))
                    return text;
                if (type.IsEnum)
                    return Enum.Parse(type, text, true);
                return Convert.ChangeType(text, type, System.Globalization.CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                throw new HttpException(HttpStatusCode.BadRequest, "Cannot convert query field '" + name + "'");
            }
        }
    }
}
