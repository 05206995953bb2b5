// Stand-in for the map service that the program's download screen calls (a SOAP web service and
// zip downloads). The real service can't be had here, so this small server answers the two calls
// the program makes, GetMapList and GetMapLink_ByGUID, from a folder of .cax maps, and serves each
// map as a zip of the map and its logos built on request.
//
// Usage: dotnet run --project stubs/MapService -- [folder of maps] [port]
// (by default its own maps folder and port 8085, where the program's config file points).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Security;
using System.Text;
using System.Xml;

namespace MapService
{
    public static class Program
    {
        private const string ServiceNamespace = "http://tempuri.org/";

        public static void Main(string[] args)
        {
            string folder = args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "maps");
            string port = args.Length > 1 ? args[1] : "8085";
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://localhost:" + port + "/");
            listener.Start();
            Console.WriteLine("Map service stand-in on http://localhost:" + port + "/ serving " + folder);
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                try
                {
                    Answer(context, folder);
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                    context.Response.StatusCode = 500;
                }
                context.Response.Close();
            }
        }

        private static void Answer(HttpListenerContext context, string folder)
        {
            string path = context.Request.Url.AbsolutePath;
            if (context.Request.HttpMethod == "GET" && path.StartsWith("/maps/") && path.EndsWith(".zip"))
            {
                string map = Path.Combine(folder, Path.GetFileNameWithoutExtension(path) + ".cax");
                if (!File.Exists(map))
                {
                    context.Response.StatusCode = 404;
                    return;
                }
                byte[] zip = BuildZip(map);
                // Built on request, so sent in chunks with no length given beforehand.
                context.Response.ContentType = "application/zip";
                context.Response.SendChunked = true;
                context.Response.OutputStream.Write(zip, 0, zip.Length);
                return;
            }

            XmlDocument request = new XmlDocument();
            request.Load(context.Request.InputStream);
            XmlElement call = (XmlElement)request.GetElementsByTagName("Body", "http://schemas.xmlsoap.org/soap/envelope/")[0].FirstChild;
            StringBuilder result = new StringBuilder();
            if (call.LocalName == "GetMapList")
            {
                int productId = 0;
                foreach (string map in Maps(folder))
                {
                    string[] header = File.ReadAllLines(map);
                    productId++;
                    result.Append("<MapInfo><ProductId>" + productId + "</ProductId><Name>" + SecurityElement.Escape(header[5])
                        + "</Name><Guid>" + SecurityElement.Escape(header[2]) + "</Guid></MapInfo>");
                }
            }
            else if (call.LocalName == "GetMapLink_ByGUID")
            {
                string guid = call.GetElementsByTagName("guid", ServiceNamespace)[0].InnerText;
                foreach (string map in Maps(folder))
                {
                    string[] lines = File.ReadAllLines(map);
                    if (lines[2] == guid)
                        result.Append(SecurityElement.Escape("http://" + context.Request.Url.Authority + "/maps/"
                            + Path.GetFileNameWithoutExtension(map) + ".zip|" + lines[6]));
                }
            }
            else
            {
                context.Response.StatusCode = 400;
                return;
            }

            byte[] body = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?>"
                + "<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>"
                + "<" + call.LocalName + "Response xmlns=\"" + ServiceNamespace + "\"><" + call.LocalName + "Result>"
                + result + "</" + call.LocalName + "Result></" + call.LocalName + "Response></soap:Body></soap:Envelope>");
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
        }

        private static string[] Maps(string folder)
        {
            string[] maps = Directory.GetFiles(folder, "*.cax");
            Array.Sort(maps, StringComparer.Ordinal);
            return maps;
        }

        /// <summary>
        /// A zip of the map and the logos it names: the city's logo in its header, and the line
        /// logos in its last section, found by skipping the sections that the count line sizes.
        /// </summary>
        private static byte[] BuildZip(string map)
        {
            string[] lines = File.ReadAllLines(map);
            List<string> files = new List<string>();
            files.Add(Path.GetFileName(map));
            files.Add(lines[8]);
            int[] counts = Array.ConvertAll(lines[12].Split('\t'), int.Parse);
            // stations, lines and arcs, then the arc hash with its own count line
            int index = 13 + counts[0] + counts[1] + counts[2];
            index += 1 + int.Parse(lines[index]);
            // tourist sites, transport modes and modifiers come before the logos
            index += counts[4] + counts[3] + counts[5];
            for (int i = 0; i < counts[6]; i++)
                files.Add(lines[index + i].Split('\t')[1]);

            MemoryStream stream = new MemoryStream();
            using (ZipArchive archive = new ZipArchive(stream, ZipArchiveMode.Create, true))
            {
                foreach (string file in files)
                {
                    string source = Path.Combine(Path.GetDirectoryName(map), file);
                    if (File.Exists(source))
                        archive.CreateEntryFromFile(source, file);
                }
            }
            return stream.ToArray();
        }
    }
}
