/*
 * Drives the ProofReading HTTP endpoints through the shared fixture's client: creating a check
 * with lines, adding, updating and deleting lines, editing the header, looking lines up by
 * barcode, exporting to Excel and the validation messages. Each test makes its own check through
 * Create, which posts a header with items and parses the new id from the "OK <id>" reply, so every
 * later call addresses that id. Some tests also read or clear tables in the "Sklad" database
 * through api.Sql and api.Scalar, so classes in the "api" collection share that database state.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text.Json.Nodes;
using ClosedXML.Excel;

namespace LorvaTec.Tests;

/// <summary>Receiving checks (J41–J50).</summary>
[Collection("api")]
public class ProofReadingTests(ApiFixture api)
{
    private HttpClient Client => api.Client;

    /// <summary>
    /// Builds one anonymous line: expected goes to Mnozstvo and received to Surplus, with Cena
    /// fixed at 2.5 and Kod made from the id, so id 1 gives "K1".
    /// </summary>
    private static object Item(int id, string name, string barcode, float expected, float received = 0) =>
        new { Id = id, Nazov = name, Barcode = barcode, Cena = 2.5m, Mnozstvo = expected, Surplus = received, Kod = "K" + id };

    private async Task<int> Create(params object[] items)
    {
        // The check is created with its lines in one request; the reply body carries the new id.
        var response = await Client.PostAsJsonAsync("api/ProofReading", new { WareHouseName = "Sklad A", ByUser = "eva", Items = items });
        var text = await response.Content.ReadAsStringAsync();
        // The body is passed as the assertion message so a refused create shows the server's error
        // text.
        Assert.True(text.StartsWith("OK "), text);
        // text[3..] skips the three characters "OK ", so a reply "OK 17" yields 17.
        return int.Parse(text[3..]);
    }

    [Fact]
    public async Task J41_J42_J44_create_add_a_line_and_read_the_check_with_its_lines()
    {
        var id = await Create(Item(1, "Cukor", "8581", 10));
        // Adding a line goes to the check's id in the route, and the body repeats it as ProofId.
        var added = await Client.PostAsJsonAsync($"api/ProofReading/{id}", new { ProofId = id, Id = 2, Nazov = "Soľ", Barcode = "8582", Mnozstvo = 5 });
        Assert.Equal("OK", await added.Content.ReadAsStringAsync());

        var check = await Client.GetFromJsonAsync<JsonObject>($"api/ProofReading/{id}");
        Assert.Equal("Sklad A", (string)check["wareHouseName"]);
        // Names are sorted before comparing, so the test passes whatever order the lines come back
        // in.
        Assert.Equal(new[] { "Cukor", "Soľ" }, check["items"].AsArray().Select(i => (string)i["nazov"]).OrderBy(n => n));
    }

    [Fact]
    public async Task J43_all_checks_and_404_when_there_are_none()
    {
        // Emptying the ProofReading table first is what makes the list endpoint answer 404, and it
        // leaves exactly one check after the Create below for Assert.Single to find.
        api.Sql("Sklad", "delete from ProofReading");
        Assert.Equal(HttpStatusCode.NotFound, (await Client.GetAsync("api/ProofReading")).StatusCode);
        var id = await Create(Item(1, "Cukor", "8581", 10));
        var all = await Client.GetFromJsonAsync<JsonArray>("api/ProofReading");
        Assert.Equal(id, (int)Assert.Single(all)["proofId"]);
    }

    [Fact]
    public async Task J45_lines_by_barcode_across_checks()
    {
        // "85" plus the last ten digits of the tick count gives a barcode unlikely to match lines
        // from earlier runs, so the lookup should find only the two checks made here.
        var barcode = "85" + DateTime.Now.Ticks.ToString()[^10..];
        var first = await Create(Item(1, "Ryza", barcode, 4));
        var second = await Create(Item(1, "Ryza", barcode, 6), Item(2, "Other", "1", 1));
        var lines = await Client.GetFromJsonAsync<JsonArray>("api/ProofReading/Detail/" + barcode);
        Assert.Equal(new[] { first, second }, lines.Select(l => (int)l["proofId"]).OrderBy(i => i));
    }

    [Fact]
    public async Task J46_update_the_header()
    {
        var id = await Create(Item(1, "Cukor", "8581", 10));
        // The header update carries the check id in the body, not the route, and sends no items.
        var response = await Client.PutAsJsonAsync("api/ProofReading", new { ProofId = id, WareHouseName = "Sklad B", ByUser = "jan" });
        Assert.Equal("OK", await response.Content.ReadAsStringAsync());
        var check = await Client.GetFromJsonAsync<JsonObject>($"api/ProofReading/{id}");
        Assert.Equal("Sklad B", (string)check["wareHouseName"]);
        Assert.Equal("jan", (string)check["byUser"]);
    }

    [Fact]
    public async Task J47_update_a_line_adds_the_received_quantity_and_refuses_an_unknown_one()
    {
        // The line starts with 10 expected and 3 received.
        var id = await Create(Item(1, "Cukor", "8581", 10, 3));
        var update = new { ProofId = id, Id = 1, Nazov = "Cukor biely", Barcode = "8581", Mnozstvo = 10, Surplus = 2 };
        var updated = await Client.PutAsJsonAsync($"api/ProofReading/{id}", update);
        Assert.Equal("OK", await updated.Content.ReadAsStringAsync());
        var line = (await Client.GetFromJsonAsync<JsonObject>($"api/ProofReading/{id}"))["items"][0];
        // The update sent Surplus 2, and the stored value 5 = 3 + 2 shows the received quantity is
        // added rather than replaced, while the name is overwritten.
        Assert.Equal(5f, (float)line["surplus"]);
        Assert.Equal("Cukor biely", (string)line["nazov"]);

        var unknown = await Client.PutAsJsonAsync($"api/ProofReading/{id}", new { ProofId = id, Id = 99, Nazov = "X", Barcode = "1", Surplus = 1 });
        Assert.Equal(HttpStatusCode.BadRequest, unknown.StatusCode);
        Assert.Contains("Not effected", await unknown.Content.ReadAsStringAsync());
    }

    [Fact]
    public async Task J48_J49_deleting_the_last_line_or_the_check_removes_it()
    {
        var id = await Create(Item(1, "Cukor", "8581", 10), Item(2, "Sol", "8582", 1));
        Assert.Equal("OK", await (await Client.DeleteAsync($"api/ProofReading/{id}/1")).Content.ReadAsStringAsync());
        Assert.Equal(1, api.Scalar<int>("Sklad", "select count(*) from ProofReading where ProofId=@id", new { id }));
        Assert.Equal("OK", await (await Client.DeleteAsync($"api/ProofReading/{id}/2")).Content.ReadAsStringAsync());
        // Deleting the last line also removes the header row.
        Assert.Equal(0, api.Scalar<int>("Sklad", "select count(*) from ProofReading where ProofId=@id", new { id }));

        var other = await Create(Item(1, "Cukor", "8581", 10));
        Assert.Equal("OK", await (await Client.DeleteAsync($"api/ProofReading/{other}")).Content.ReadAsStringAsync());
        // Deleting the whole check must leave no detail rows with its id.
        Assert.Equal(0, api.Scalar<int>("Sklad", "select count(*) from ProofReadingDetails where ProofId=@other", new { other }));
    }

    [Fact]
    public async Task J50_excel_writes_received_minus_expected()
    {
        var id = await Create(Item(1, "Cukor", "8581", 10, 7));
        var response = await Client.GetAsync($"api/ProofReading/excel/{id}");
        // The export is checked as an .xlsx by its media type before being opened with ClosedXML.
        Assert.Equal("application/vnd.openxmlformats-officedocument.spreadsheetml.sheet", response.Content.Headers.ContentType.MediaType);
        using var workbook = new XLWorkbook(await response.Content.ReadAsStreamAsync());
        var sheet = workbook.Worksheet(1);
        Assert.Equal("Cukor", sheet.Cell(2, 3).GetString());
        // Row 2 holds the line; column 7 is received minus expected, 7 - 10 = -3, and column 11
        // holds the expected 10.
        Assert.Equal(-3, sheet.Cell(2, 7).GetDouble());
        Assert.Equal(10, sheet.Cell(2, 11).GetDouble());
    }

    [Fact]
    public async Task Validators_refuse_lines_without_check_or_name_and_check_0()
    {
        // Each request below breaks one rule and checks only that the validator's message appears
        // in the body.
        var noCheck = await Client.PostAsJsonAsync("api/ProofReading/0", new { Id = 1, Nazov = "Cukor", Barcode = "1" });
        Assert.Contains("ProofId is required!", await noCheck.Content.ReadAsStringAsync());
        var noName = await Client.PostAsJsonAsync("api/ProofReading/1", new { ProofId = 1, Id = 1, Barcode = "1" });
        Assert.Contains("Nazov is required!", await noName.Content.ReadAsStringAsync());
        var unnamedItem = await Client.PostAsJsonAsync("api/ProofReading", new { WareHouseName = "A", Items = new[] { new { Id = 1, Barcode = "1" } } });
        Assert.Contains("product Name is required!", await unnamedItem.Content.ReadAsStringAsync());
        Assert.Contains("ProofId is required!", await (await Client.DeleteAsync("api/ProofReading/0")).Content.ReadAsStringAsync());
    }
}
