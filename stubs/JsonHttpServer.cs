// Part of the stand-ins in stubs/: a small JSON server on HttpListener, under the payroll service replacement
// and the ERP's REST service stand-in.
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Net;
using System.Text;
using System.Threading;

namespace Stubs
{
    /// <summary>
    /// Ends a request with a status and a JSON message.
    /// </summary>
    public class JsonHttpException : Exception
    {
        public int Status { get; private set; }

        public JsonHttpException(int status, string message) : base(message)
        {
            Status = status;
        }
    }

    /// <summary>
    /// Answers the requests under a prefix one at a time, with Handle's answer as JSON.
    /// </summary>
    public abstract class JsonHttpServer : IDisposable
    {
        private readonly HttpListener _Listener = new HttpListener();
        private readonly string _PrefixPath;

        protected JsonHttpServer(string prefix)
        {
            _PrefixPath = new Uri(prefix).AbsolutePath;
            _Listener.Prefixes.Add(prefix);
            _Listener.Start();
            // A thread of its own, so that no caller's context waits for it, and a caller's UI thread may wait for an answer.
            new Thread(Listen) { IsBackground = true }.Start();
        }

        /// <summary>
        /// path: the URL's segments after the prefix; token: the bearer token, or null.
        /// </summary>
        protected abstract object Handle(string method, string[] path, JToken body, string token);

        private void Listen()
        {
            while (true)
            {
                HttpListenerContext _Context;
                try
                {
                    _Context = _Listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                var _Request = _Context.Request;
                int _Status = 200;
                object _Answer;
                try
                {
                    string _Text;
                    using (var _Reader = new System.IO.StreamReader(_Request.InputStream, Encoding.UTF8))
                        _Text = _Reader.ReadToEnd();
                    var _Auth = _Request.Headers["Authorization"];
                    var _Path = _Request.Url.AbsolutePath.Substring(_PrefixPath.Length).Split('/');
                    _Answer = Handle(_Request.HttpMethod, _Path, _Text.Length > 0 ? JToken.Parse(_Text) : null, _Auth?.Substring("Bearer ".Length));
                }
                catch (JsonHttpException ex)
                {
                    _Status = ex.Status;
                    _Answer = new JObject { { "message", ex.Message } };
                }
                catch (Exception ex)
                {
                    _Status = 500;
                    _Answer = new JObject { { "message", ex.Message } };
                }
                var _Bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(_Answer));
                _Context.Response.StatusCode = _Status;
                _Context.Response.ContentType = "application/json; charset=utf-8";
                _Context.Response.OutputStream.Write(_Bytes, 0, _Bytes.Length);
                _Context.Response.Close();
            }
        }

        public void Dispose()
        {
            _Listener.Close();
        }
    }
}
