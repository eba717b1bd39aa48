using System.Data.SqlClient;
using Dapper;
using LorvaTec.Api;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.Configuration;
using SqlServerStandIn;

namespace LorvaTec.Tests;

/// <summary>
/// Starts the SQL Server stand-in on a free port with a fresh data folder, and the program as
/// Program and Startup join it, with its settings pointed at that stand-in.
/// </summary>
public class ApiFixture : IDisposable
{
    /// <summary>
    /// FindRoot climbs from the test binaries until it finds a folder with LorvaTec.sln, and it
    /// ends in an exception if no ancestor has one.
    /// </summary>
    public readonly string Root = FindRoot();
    /// <summary>
    /// A fresh GUID folder per fixture keeps databases, web files and PDFs apart from other runs.
    /// Dispose deletes it.
    /// </summary>
    public readonly string Data = Path.Combine(Path.GetTempPath(), "lorvatec-" + Guid.NewGuid().ToString("N"));
    public readonly string WebRoot;
    private readonly TdsServer server;
    private readonly List<IDisposable> factories = new();

    public ApiFixture()
    {
        server = new TdsServer(0, Path.Combine(Data, "db"), Path.Combine(Root, "003_LorvaTecInfrastructure", "Database"));
        server.Start();
        WebRoot = Path.Combine(Data, "wwwroot");
        // Files are copied with their paths relative to the source wwwroot, so the folder layout
        // is the same under WebRoot.
        foreach (var file in Directory.GetFiles(Path.Combine(Root, "001_LorvaTecApi", "wwwroot"), "*", SearchOption.AllDirectories))
        {
            var target = Path.Combine(WebRoot, Path.GetRelativePath(Path.Combine(Root, "001_LorvaTecApi", "wwwroot"), file));
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            File.Copy(file, target);
        }
        Directory.CreateDirectory(Path.Combine(Data, "pdf"));
        // This comes last because CreateClient reads WebRoot, Data and server.Port, which are set
        // above.
        Client = CreateClient(new Dictionary<string, string>());
    }

    public HttpClient Client { get; }

    /// <summary>A client of the program with these settings over the test ones.</summary>
    public HttpClient CreateClient(Dictionary<string, string> settings)
    {
        var values = new Dictionary<string, string>
        {
            ["ConnectionStrings:DefalutConnection"] = ConnectionString("Sklad"),
            ["ConnectionStrings:Shop"] = ConnectionString("Shop"),
            ["ConnectionStrings:Licence"] = ConnectionString("Licence"),
            ["ConnectionStrings:Customer"] = Path.Combine(Data, "db", "Customer.db"),
            ["Pdf:Path"] = Path.Combine(Data, "pdf"),
        };
        // Caller settings replace defaults with the same key and add new ones, for example
        // ThirdPart:Enabled.
        foreach (var setting in settings) values[setting.Key] = setting.Value;
        var factory = new WebApplicationFactory<Program>().WithWebHostBuilder(builder =>
        {
            builder.UseWebRoot(WebRoot);
            builder.ConfigureAppConfiguration((_, config) => config.AddInMemoryCollection(values));
        });
        // Factories are kept so that Dispose can shut each hosted program down.
        factories.Add(factory);
        return factory.CreateClient();
    }

    public string ConnectionString(string database) =>
        $"Data Source=127.0.0.1,{server.Port};Initial Catalog={database};User ID=sa;Password=local;Encrypt=False";

    /// <summary>Runs SQL on a database of the stand-in, as the shop's own installation would.</summary>
    public void Sql(string database, string sql, object parameters = null)
    {
        using var connection = new SqlConnection(ConnectionString(database));
        connection.Execute(sql, parameters);
    }

    public T Scalar<T>(string database, string sql, object parameters = null)
    {
        using var connection = new SqlConnection(ConnectionString(database));
        return connection.ExecuteScalar<T>(sql, parameters);
    }

    public List<string> ScalarList(string database, string sql, object parameters = null)
    {
        using var connection = new SqlConnection(ConnectionString(database));
        return connection.Query<string>(sql, parameters).ToList();
    }

    /// <summary>
    /// The programs stop first, while the server they talk to is still up; the folder goes last,
    /// once nothing holds its files.
    /// </summary>
    public void Dispose()
    {
        foreach (var factory in factories) factory.Dispose();
        server.Stop();
        Directory.Delete(Data, true);
    }

    private static string FindRoot()
    {
        var folder = new DirectoryInfo(AppContext.BaseDirectory);
        while (!File.Exists(Path.Combine(folder.FullName, "LorvaTec.sln"))) folder = folder.Parent;
        return folder.FullName;
    }
}

[CollectionDefinition("api")]
public class ApiCollection : ICollectionFixture<ApiFixture> { }
