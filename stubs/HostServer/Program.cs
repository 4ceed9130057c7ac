// Stand-in for the three outside systems the library talks to over HTTP: the HIS back end (/his),
// the hospital's insurance platform database (/insu) and the insurance center (/center).
// One loopback HTTP program; its data lives in SQLite, created at each start from schema.sql and seed.sql.
// Usage: mono HostServer.exe [port=8090] [database file=hostserver.db]
using System;
using System.IO;
using System.Net;
using System.Text;
using Newtonsoft.Json.Linq;

namespace HostServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            string port = args.Length > 0 ? args[0] : "8090";
            string dbFile = args.Length > 1 ? args[1] : "hostserver.db";
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            Db.Open(dbFile, File.ReadAllText(Path.Combine(dir, "schema.sql")), File.ReadAllText(Path.Combine(dir, "seed.sql")));
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Console.WriteLine("HostServer listening on http://127.0.0.1:" + port + "/ (his, insu, center)");
            while (true)
            {
                HttpListenerContext ctx = listener.GetContext();
                try { Serve(ctx); }
                catch (Exception ex) { Console.WriteLine(ex); }
                finally { ctx.Response.Close(); }
            }
        }

        private static void Serve(HttpListenerContext ctx)
        {
            string body = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
            string path = ctx.Request.Url.AbsolutePath.TrimEnd('/').ToLower();
            object reply;
            lock (Db.Conn)
            {
                try
                {
                    JObject req = JObject.Parse(body);
                    if (path == "/center") reply = Center.Handle(req);
                    else if (path == "/insu") reply = Insu.Handle(req);
                    else if (path == "/his") reply = His.Handle(req);
                    else reply = Db.Error(-1, "未知路径 " + path);
                }
                catch (Exception ex)
                {
                    reply = path == "/center" ? new JObject { { "infcode", -1 }, { "err_msg", ex.Message } } : Db.Error(-1, ex.Message);
                }
            }
            byte[] data;
            if (reply is byte[] file)
            {
                ctx.Response.ContentType = "application/octet-stream";
                data = file;
            }
            else
            {
                ctx.Response.ContentType = "application/json;charset=utf-8";
                data = Encoding.UTF8.GetBytes(reply.ToString());
            }
            Console.WriteLine(path + " " + body.Length + "B -> " + data.Length + "B");
            ctx.Response.OutputStream.Write(data, 0, data.Length);
        }
    }
}
