// Stand-in for the third-party product service that SkladRepositoryThirdParty posts to: it
// listens on 127.0.0.1 at the port given on its command line, prints each product JSON it
// receives and answers 200.
using System;
using System.IO;
using System.Net;

var listener = new HttpListener();
listener.Prefixes.Add($"http://127.0.0.1:{args[0]}/");
listener.Start();
Console.WriteLine($"Third-party stand-in listening on 127.0.0.1:{args[0]}");
while (true)
{
    var context = listener.GetContext();
    using (var reader = new StreamReader(context.Request.InputStream))
        Console.WriteLine(reader.ReadToEnd());
    context.Response.StatusCode = 200;
    context.Response.Close();
}
