// Stand-in for MyCouch.Net.HttpRequest: a request relative to the connection's address.
using System.Text;

namespace MyCouch.Net
{
    public class HttpRequest
    {
        public HttpRequest(HttpMethod method, string relativeUrl = null)
        {
            Method = method;
            RelativeUrl = relativeUrl;
        }

        public HttpMethod Method { get; }
        public string RelativeUrl { get; }
        public Dictionary<string, string> Headers { get; } = new Dictionary<string, string>();
        public HttpContent Content { get; set; }

        public HttpRequest SetJsonContent(string json)
        {
            Content = new StringContent(json ?? string.Empty, Encoding.UTF8, "application/json");
            return this;
        }
    }
}
