/*
 * Licence clears the Licence table and stores one row with a chosen LastQueryDate, so the licence
 * endpoints read known values. J69 writes the customer data straight into the SQLite file that the
 * fixture names. J70 runs its own HttpListener on a free port, gives a client ThirdPart settings
 * that point at it, creates and then updates a product, and checks the two JSON bodies it
 * receives. It then points a client at a port with no listener and checks that creating a product
 * still succeeds.
 */
using System.Net;
using System.Net.Http.Json;
using System.Net.Sockets;
using System.Text.Json.Nodes;
using Microsoft.Data.Sqlite;

namespace LorvaTec.Tests;

/// <summary>Licence data (J64–J68), customer VAT numbers (J69) and third-party mode (J70).</summary>
[Collection("api")]
public class LicenceCustomerThirdPartTests(ApiFixture api)
{
    private HttpClient Client => api.Client;

    private void Licence(string lastQuery)
    {
        // Deleting first leaves exactly one licence row for the endpoints to read.
        api.Sql("Licence", "delete from Licence");
        api.Sql("Licence", "insert into Licence (UserName,UserID,LastQueryDate,EndDate) values ('Potraviny Eva','SK-4411',@lastQuery,@end)",
            new { lastQuery, end = new DateTime(2027, 6, 30) });
    }

    private async Task<DateTime> LastQuery() => await Client.GetFromJsonAsync<DateTime>("api/LicenceId/lastquery");

    [Fact]
    public async Task J64_J65_J68_licence_user_id_name_and_end_date_as_stored()
    {
        Licence("");
        Assert.Equal("SK-4411", await Client.GetStringAsync("api/LicenceId"));
        Assert.Equal("Potraviny Eva", await Client.GetStringAsync("api/LicenceId/user"));
        Assert.Equal(new DateTime(2027, 6, 30), await Client.GetFromJsonAsync<DateTime>("api/LicenceId/Enddate"));
    }

    [Fact]
    public async Task J66_J67_last_query_empty_gives_ten_days_ago_and_a_stored_value_stays_behind_its_check()
    {
        Licence("");
        // An empty LastQueryDate makes the endpoint report ten days before today.
        Assert.Equal(DateTime.Today.AddDays(-10), await LastQuery());
        var response = await Client.PutAsJsonAsync("api/LicenceId/lastquery", new { Value = "c3RvcmVk" });
        Assert.Equal("OK", await response.Content.ReadAsStringAsync());
        // The PUT stores the sent text unchanged, yet the next read of lastquery gives today
        // rather than that text.
        Assert.Equal("c3RvcmVk", api.Scalar<string>("Licence", "select LastQueryDate from Licence"));
        Assert.Equal(DateTime.Today, await LastQuery());
    }

    [Fact]
    public async Task J69_vat_numbers_of_the_customer_file()
    {
        using (var connection = new SqliteConnection("Data Source=" + Path.Combine(api.Data, "db", "Customer.db")))
        {
            connection.Open();
            using var command = connection.CreateCommand();
            command.CommandText = "delete from firmclient; insert into firmclient (firmicdph) values ('SK2020123456'), ('SK2020654321');";
            command.ExecuteNonQuery();
        }
        Assert.Equal(new[] { "SK2020123456", "SK2020654321" }, await Client.GetFromJsonAsync<string[]>("api/Customer"));
    }

    private static int FreePort()
    {
        // Port 0 lets the system choose a port. The listener is stopped before returning, so the
        // port is only likely to be free when it is used.
        var listener = new TcpListener(System.Net.IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    [Fact]
    public async Task J70_third_party_mode_sends_created_and_updated_products_as_Tovar_json()
    {
        var port = FreePort();
        var received = new List<JsonObject>();
        using var listener = new HttpListener();
        listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        listener.Start();
        // The loop accepts exactly two requests, one for the create and one for the update. Its
        // list is read only after WaitAsync, which throws if ten seconds pass first.
        var receiving = Task.Run(async () =>
        {
            for (int i = 0; i < 2; i++)
            {
                var context = await listener.GetContextAsync();
                received.Add(JsonNode.Parse(context.Request.InputStream).AsObject());
                context.Response.StatusCode = 200;
                context.Response.Close();
            }
        });
        var client = api.CreateClient(new() { ["ThirdPart:Enabled"] = "true", ["ThirdPart:Url"] = $"http://127.0.0.1:{port}/" });
        // "41" and the last eleven digits of the ticks give a barcode that earlier runs are
        // unlikely to share.
        var barcode = "41" + DateTime.Now.Ticks.ToString()[^11..];
        await client.PostAsJsonAsync("api/Sklads", new { Nazov = "Olej", Barcode = barcode, Kod = "OL1", Cena = 3m, PovCena = 4m, Cena2 = 2.5m });
        await client.PutAsJsonAsync("api/Sklads", new { Nazov = "Olej 1l", Barcode = barcode, Kod = "OL1", Cena = 4m, PovCena = 4m, Cena2 = 2.5m });
        await receiving.WaitAsync(TimeSpan.FromSeconds(10));

        Assert.Equal("OL1", (string)received[0]["product_model"]);
        Assert.Equal(barcode, (string)received[0]["product_barcode"]);
        Assert.Equal("Olej", (string)received[0]["product_description"]);
        Assert.Equal("3.00", (string)received[0]["unit_price_102"]);
        Assert.Equal("2.50", (string)received[0]["unit_price_10201"]);
        // With Cena 3 and PovCena 4 the created product's discount_percent_102 is expected to be
        // 25.00, and prices are sent as text with two decimals.
        Assert.Equal("25.00", (string)received[0]["discount_percent_102"]);
        Assert.False(received[0].ContainsKey("unit_price"));
        Assert.Equal("Olej 1l", (string)received[1]["product_description"]);
        Assert.Equal("0.00", (string)received[1]["discount_percent_10201"]);

        // No listener is started on this new free port, so every post to the third party fails.
        var unreachable = api.CreateClient(new() { ["ThirdPart:Enabled"] = "true", ["ThirdPart:Url"] = $"http://127.0.0.1:{FreePort()}/" });
        var other = "42" + DateTime.Now.Ticks.ToString()[^11..];
        var created = await unreachable.PostAsJsonAsync("api/Sklads", new { Nazov = "Ocot", Barcode = other, Cena = 1m });
        // The create still answers "1" while the third-party post fails.
        Assert.Equal("1", await created.Content.ReadAsStringAsync());
    }
}
