using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace PayrollApp.Core
{
    /// <summary>
    /// JSON over HTTP with a bearer token, for the payroll service and the ERP's REST service.
    /// </summary>
    internal class JsonRestClient : IDisposable
    {
        private readonly HttpClient _Client;

        public JsonRestClient(string baseAddress)
        {
            // Paths are relative to the base address, which must end in a slash for that.
            _Client = new HttpClient { BaseAddress = new Uri(baseAddress.TrimEnd('/') + "/") };
        }

        public string Token
        {
            set { _Client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", value); }
        }

        public HttpStatusCode Send(HttpMethod method, string path, object body, out JToken answer)
        {
            var _Request = new HttpRequestMessage(method, path);
            if (body != null)
                _Request.Content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
            // Run off the caller's thread, so that a UI thread waiting here can't block the reply.
            var _Response = Task.Run(() => _Client.SendAsync(_Request)).GetAwaiter().GetResult();
            answer = JToken.Parse(_Response.Content.ReadAsStringAsync().GetAwaiter().GetResult());
            return _Response.StatusCode;
        }

        /// <summary>
        /// Throws with the service's message unless it answers with success.
        /// </summary>
        public T Send<T>(HttpMethod method, string path, object body = null)
        {
            if (!IsSuccess(Send(method, path, body, out var _Answer)))
                throw new HttpRequestException(Message(_Answer));
            return _Answer.ToObject<T>();
        }

        public static bool IsSuccess(HttpStatusCode status)
        {
            return (int)status >= 200 && (int)status < 300;
        }

        public static string Message(JToken answer)
        {
            return (string)answer["message"];
        }

        public void Dispose()
        {
            _Client.Dispose();
        }
    }
}
