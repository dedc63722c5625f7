// Stand-in for IIS: an HttpListener on the address given on the command line hands each request to
// Mono's own ASP.NET, which runs the web folder (the parent of this bin/) with its Web.config.
namespace StubServer
{
    using System;
    using System.IO;
    using System.Net;
    using System.Text;
    using System.Threading;
    using System.Web;
    using System.Web.Hosting;

    public class Host : MarshalByRefObject
    {
        public static void Main(string[] args)
        {
            string site = Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/'));
            Host host = (Host)ApplicationHost.CreateApplicationHost(typeof(Host), "/", site);
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(args[0]);
            listener.Start();
            Console.WriteLine("Serving " + site + " at " + args[0]);
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                int status;
                string contentType;
                byte[] body = Encoding.UTF8.GetBytes(host.Process(context.Request.Url.AbsolutePath.TrimStart('/'), context.Request.Url.Query.TrimStart('?'), out status, out contentType));
                context.Response.StatusCode = status;
                context.Response.ContentType = contentType;
                context.Response.Close(body, false);
            }
        }

        public string Process(string page, string query, out int status, out string contentType)
        {
            StringWriter output = new StringWriter();
            // SimpleWorkerRequest reports every request as GET and passes no headers or body, so
            // unlike IIS only the path and query string reach the site.
            Request request = new Request(page, query, output);
            HttpRuntime.ProcessRequest(request);
            request.Done.WaitOne();
            status = request.Status;
            contentType = request.ContentType;
            return output.ToString();
        }

        private class Request : SimpleWorkerRequest
        {
            public readonly ManualResetEvent Done = new ManualResetEvent(false);
            public int Status = 200;
            public string ContentType;

            public Request(string page, string query, TextWriter output) : base(page, query, output)
            {
            }

            public override void SendStatus(int statusCode, string statusDescription)
            {
                Status = statusCode;
            }

            public override void SendKnownResponseHeader(int index, string value)
            {
                // Only Content-Type is kept; IIS would send the other response headers too.
                if (index == HeaderContentType)
                {
                    ContentType = value;
                }
            }

            public override void EndOfRequest()
            {
                Done.Set();
            }
        }
    }
}
