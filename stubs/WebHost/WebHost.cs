// Stand-in for xsp4, Mono's Web Forms server, whose Debian build does not load under Mono 6.8
// (its Mono.Security TLS types are gone): serves the web app folder on 127.0.0.1 through
// HttpListener and System.Web's own hosting API. Usage: mono WebHost.exe <folder> <port>
using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Web;
using System.Web.Hosting;

/// <summary>
/// Main creates the application's domain over the given folder and calls Serve inside it. There,
/// each HttpListener request is wrapped in a ListenerWorkerRequest, which reads the whole body
/// first and passes System.Web's reads and writes on to the listener's request and response.
/// Returning null from InitializeLifetimeService gives the host an unlimited remoting lease, so its
/// proxy keeps working for as long as Serve runs.
/// </summary>
public class WebHost : MarshalByRefObject
{
    static void Main(string[] args)
    {
        string root = Path.GetFullPath(args[0]);
        var host = (WebHost)ApplicationHost.CreateApplicationHost(typeof(WebHost), "/", root);
        host.Serve(int.Parse(args[1]));
    }

    public override object InitializeLifetimeService() { return null; }

    // Runs inside the application's domain.
    public void Serve(int port)
    {
        var listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        Console.WriteLine("Serving on http://127.0.0.1:" + port + "/");
        while (true)
        {
            HttpListenerContext context = listener.GetContext();
            // Each request on its own thread, so a progress poll is answered while a radio read runs.
            new Thread(() =>
            {
                try { HttpRuntime.ProcessRequest(new ListenerWorkerRequest(context)); }
                catch (Exception e) { Console.Error.WriteLine(e); context.Response.Abort(); }
            }) { IsBackground = true }.Start();
        }
    }

    class ListenerWorkerRequest : SimpleWorkerRequest
    {
        readonly HttpListenerContext context;
        readonly byte[] body;

        public ListenerWorkerRequest(HttpListenerContext context)
            : base(context.Request.Url.AbsolutePath.TrimStart('/'), context.Request.Url.Query.TrimStart('?'), TextWriter.Null)
        {
            this.context = context;
            var buffer = new MemoryStream();
            context.Request.InputStream.CopyTo(buffer);
            body = buffer.ToArray();
        }

        public override string GetHttpVerbName() { return context.Request.HttpMethod; }
        public override string GetRawUrl() { return context.Request.RawUrl; }
        public override string GetKnownRequestHeader(int index) { return context.Request.Headers[GetKnownRequestHeaderName(index)]; }
        public override string GetUnknownRequestHeader(string name) { return context.Request.Headers[name]; }
        public override string[][] GetUnknownRequestHeaders()
        {
            string[][] headers = new string[context.Request.Headers.Count][];
            for (int i = 0; i < headers.Length; i++)
                headers[i] = new[] { context.Request.Headers.GetKey(i), context.Request.Headers.Get(i) };
            return headers;
        }
        public override byte[] GetPreloadedEntityBody() { return body; }
        public override bool IsEntireEntityBodyIsPreloaded() { return true; }
        public override void SendStatus(int statusCode, string statusDescription) { context.Response.StatusCode = statusCode; }
        public override void SendKnownResponseHeader(int index, string value) { SendUnknownResponseHeader(GetKnownResponseHeaderName(index), value); }
        public override void SendUnknownResponseHeader(string name, string value)
        {
            if (name == "Content-Length") context.Response.ContentLength64 = long.Parse(value);
            else if (name != "Transfer-Encoding" && name != "Connection") context.Response.AddHeader(name, value);
        }
        public override void SendResponseFromMemory(byte[] data, int length) { context.Response.OutputStream.Write(data, 0, length); }
        public override void SendResponseFromFile(string filename, long offset, long length)
        {
            byte[] buffer = new byte[length];
            using (var file = File.OpenRead(filename)) { file.Seek(offset, SeekOrigin.Begin); SendResponseFromMemory(buffer, file.Read(buffer, 0, (int)length)); }
        }
        public override void FlushResponse(bool finalFlush) { context.Response.OutputStream.Flush(); }
        public override void EndOfRequest() { context.Response.Close(); }
    }
}
