// Stand-in for the DDC XML service and the CIS telemetry service, for tests and tries on this machine.
// Usage: StubServer <port> [name:password:application ...]
// /AppInfo answers the application published to a user, or 401 with the reason it refuses;
// /heartbeat and /upload print what they receive.
using System.Net;
using System.Text;
using System.Xml.Linq;

var users = args.Skip(1).Select(u => u.Split(':', 3)).ToDictionary(u => u[0]);
var listener = new HttpListener();
listener.Prefixes.Add($"http://localhost:{args[0]}/");
listener.Start();
Console.WriteLine($"Listening on http://localhost:{args[0]}/");
while (true)
{
    var context = listener.GetContext();
    string body = new StreamReader(context.Request.InputStream).ReadToEnd();
    string path = context.Request.Url.AbsolutePath;
    string reply = "";
    context.Response.StatusCode = 200;
    if (path == "/AppInfo")
    {
        try
        {
            var request = XElement.Parse(body);
            string name = (string)request.Element("UserName");
            if (!users.TryGetValue(name, out var user) || user[1] != (string)request.Element("Password"))
            {
                context.Response.StatusCode = 401;
                reply = $"The user name or the password of {name} does not match.";
            }
            else
            {
                reply = new XElement("AppInfo", new XElement("App", user[2])).ToString();
            }
        }
        catch (Exception ex)
        {
            context.Response.StatusCode = 400;
            reply = ex.Message;
        }
    }
    else if (path == "/heartbeat" || path == "/upload")
    {
        Console.WriteLine($"{path}: {body}");
    }
    else
    {
        context.Response.StatusCode = 404;
    }

    byte[] bytes = Encoding.UTF8.GetBytes(reply);
    context.Response.OutputStream.Write(bytes);
    context.Response.Close();
}
