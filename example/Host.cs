// Plays SharePoint's part: hosts ASP.NET in the example folder and runs one request for
// Default.aspx, the page that holds the web part.
using System;
using System.IO;
using System.Web;
using System.Web.Hosting;

public class Host : MarshalByRefObject
{
    public static Host Create(string folder)
    {
        return (Host)ApplicationHost.CreateApplicationHost(typeof(Host), "/", folder);
    }

    public string Get(string query)
    {
        StringWriter writer = new StringWriter();
        HttpRuntime.ProcessRequest(new SimpleWorkerRequest("Default.aspx", query, writer));
        return writer.ToString();
    }

    public static void Main(string[] args)
    {
        string folder = Path.GetDirectoryName(Path.GetDirectoryName(typeof(Host).Assembly.Location));
        Console.WriteLine(Create(folder).Get(args.Length > 0 ? args[0] : string.Empty));
    }
}
