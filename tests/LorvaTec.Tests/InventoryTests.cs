using System.Net;
using System.Net.Http.Json;
using System.Text.Json.Nodes;
using ClosedXML.Excel;

namespace LorvaTec.Tests;

/// <summary>Inventory counts (J51–J55).</summary>
[Collection("api")]
public class InventoryTests(ApiFixture api)
{
    private HttpClient Client => api.Client;

    /// <summary>No counts and no uncounted list; three products of one name.</summary>
    private string[] Start()
    {
        api.Sql("Shop", "delete from Inventory");
        api.Sql("Sklad", "drop table if exists inventuraList");
        var name = "Inv " + Guid.NewGuid().ToString("N")[..8];
        // Each barcode is "31", the last nine digits of the current ticks and the index 1–3. For
        // example, ticks ending 123456789 give 311234567891 for the first product.
        var barcodes = Enumerable.Range(1, 3).Select(i => "31" + DateTime.Now.Ticks.ToString()[^9..] + i).ToArray();
        foreach (var barcode in barcodes)
            api.Sql("Sklad", "insert into Sklad (Nazov,Barcode,Cena,Surplus,Reserved) values (@name,@barcode,1.5,4,0)", new { name, barcode });
        // The name comes first and the three barcodes follow, in the order Split unpacks them.
        return barcodes.Prepend(name).ToArray();
    }

    private async Task<HttpResponseMessage> Count(int id, string name, string barcode, float actual) =>
        await Client.PostAsJsonAsync("api/Inventory", new { Id = id, Nazov = name, Barcode = barcode, Cena = 1.5m, Surplus = 4, Actual = actual, Byuser = "eva" });

    /// <summary>
    /// Reads inventuraList, which the API fills with barcodes of the counted name that have no
    /// count yet.
    /// </summary>
    private List<string> Uncounted() => api.ScalarList("Sklad", "select barcode from inventuraList order by barcode");

    [Fact]
    public async Task J51_record_a_count_keeps_the_uncounted_items_of_the_name()
    {
        var (name, a, b, c) = Split(Start());
        Assert.Equal("OK 1 Added", await (await Count(1, name, a, 3)).Content.ReadAsStringAsync());
        Assert.Equal(new List<string> { b, c }, Uncounted());
        await Count(2, name, b, 4);
        Assert.Equal(new List<string> { c }, Uncounted());
    }

    [Fact]
    public async Task J52_all_counts_then_the_uncounted_list()
    {
        var (name, a, _, c) = Split(Start());
        await Count(1, name, a, 3);
        var all = await Client.GetFromJsonAsync<JsonArray>("api/Inventory");
        Assert.Equal(a, (string)all[0]["barcode"]);
        Assert.Equal(3f, (float)all[0]["actual"]);
        // Both uncounted barcodes of the name appear in the list, marked by that literal byuser
        // value rather than a user.
        Assert.Equal(2, all.Count(i => (string)i["byuser"] == "未盘点"));
        Assert.Contains(all, i => (string)i["barcode"] == c && (string)i["byuser"] == "未盘点");
    }

    [Fact]
    public async Task J53_remove_a_count_needs_its_id_and_barcode()
    {
        var (name, a, b, _) = Split(Start());
        await Count(7, name, a, 3);
        // The id is right but the barcode is not, so nothing is deleted. Both must match.
        var wrong = await Client.DeleteAsync($"api/Inventory/7?barcode={b}");
        Assert.Equal("0 Records deleted", await wrong.Content.ReadAsStringAsync());
        Assert.Equal("OK", await (await Client.DeleteAsync($"api/Inventory/7?barcode={a}")).Content.ReadAsStringAsync());
        Assert.Equal(0, api.Scalar<int>("Shop", "select count(*) from Inventory"));
    }

    [Fact]
    public async Task J54_clear_drops_the_counts_and_the_list()
    {
        var (name, a, _, _) = Split(Start());
        await Count(1, name, a, 3);
        Assert.Equal("OK 1 deleted!", await (await Client.DeleteAsync("api/Inventory")).Content.ReadAsStringAsync());
        // Clear also removes the inventuraList table itself, so INFORMATION_SCHEMA no longer lists
        // it.
        Assert.Equal(0, api.Scalar<int>("Sklad", "select count(*) from INFORMATION_SCHEMA.TABLES where TABLE_NAME='inventuraList'"));
    }

    [Fact]
    public async Task J55_excel_merges_counts_of_one_barcode_with_a_difference_column()
    {
        var (name, a, b, _) = Split(Start());
        await Count(1, name, a, 3);
        await Count(2, name, a, 2.5f);
        await Count(3, name, b, 1);
        var response = await Client.GetAsync("api/Inventory/excel");
        using var workbook = new XLWorkbook(await response.Content.ReadAsStreamAsync());
        var sheet = workbook.Worksheet(1);
        Assert.Equal("条码", sheet.Cell(1, 3).GetString());
        Assert.Equal("差值", sheet.Cell(1, 9).GetString());
        Assert.Equal(a, sheet.Cell(2, 3).GetString());
        // The two counts of a, 3 and 2.5, are merged into one row: column 7 is 5.5 and the
        // difference in column 9 is 5.5 − 4 = 1.5.
        Assert.Equal(5.5, sheet.Cell(2, 7).GetDouble());
        Assert.Equal(1.5, sheet.Cell(2, 9).GetDouble());
        Assert.Equal(b, sheet.Cell(3, 3).GetString());
        // b was counted once at 1 against a surplus of 4, which gives 1 − 4 = −3.
        Assert.Equal(-3, sheet.Cell(3, 9).GetDouble());
    }

    [Fact]
    public async Task Counts_refuse_a_line_without_barcode()
    {
        var response = await Client.PostAsJsonAsync("api/Inventory", new { Id = 1, Nazov = "X" });
        Assert.Contains("Barcode is required!", await response.Content.ReadAsStringAsync());
    }

    /// <summary>
    /// Turns Start's array (name, then three barcodes) into a tuple so that tests can discard the
    /// barcodes they don't use.
    /// </summary>
    private static (string, string, string, string) Split(string[] values) => (values[0], values[1], values[2], values[3]);
}
