/*
 * Runs DataClient and the generic SOAP helper against the running registration service. A plate
 * and a VIN must each bring back the same record through both SearchClient and Search. An unknown
 * plate must come back as a successful call carrying the service's own message, and a missing
 * certificate file must become a failed response with a fixed text. The version and message feeds
 * must give the values in their data files.
 */
using System.Net;
using GARDANIA.RegoCheck.Core.Client;
using GARDANIA.RegoCheck.Core.Helpers;
using GARDANIA.RegoCheck.Core.Models;

namespace GARDANIA.RegoCheck.Tests;

[Collection("App")]
public class DataClientTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so LoadConfig runs again and a new DataClient is
    /// made from its result each time.
    /// </summary>
    readonly AppConfig _config = ServiceFixture.LoadConfig();
    readonly DataClient _client;

    public DataClientTests()
    {
        _client = new DataClient(_config);
    }

    /// <summary>
    /// Fills only the field for the chosen option: a plate search leaves VIN unset and a VIN search
    /// leaves Plate unset.
    /// </summary>
    static SearchRequest Request(SearchByOption searchBy, string value) => searchBy == SearchByOption.ByPlate
        ? new SearchRequest { SearchBy = searchBy, Plate = value }
        : new SearchRequest { SearchBy = searchBy, VIN = value };

    [Theory]
    [InlineData(SearchByOption.ByPlate, "123HVY")]
    [InlineData(SearchByOption.ByVIN, "6F9T610AAK0123456")]
    public async Task BothPathsReturnTheRegisterRecord(SearchByOption searchBy, string value)
    {
        // Sends the same request through SearchClient and then Search, and holds both responses to
        // the same checks.
        foreach (var response in new[] { await _client.SearchClient(Request(searchBy, value)), await _client.Search(Request(searchBy, value)) })
        {
            Assert.True(response.IsSuccess, response.InnerException?.ToString());
            Assert.True(response.Result.IsValid);
            Assert.Equal(("123HVY", "6F9T610AAK0123456", "KENWORTH T610 PRIME MOVER", "REGISTERED", "30/06/2030"),
                (response.Result.PlateNumber, response.Result.VIN, response.Result.Description, response.Result.Status, response.Result.Expiry));
        }
    }

    [Fact]
    public async Task AnUnknownPlateComesBackAsTheServiceMessageOnBothPaths()
    {
        var client = await _client.SearchClient(Request(SearchByOption.ByPlate, "ZZZ999"));
        var search = await _client.Search(Request(SearchByOption.ByPlate, "ZZZ999"));

        Assert.True(client.IsSuccess && search.IsSuccess);
        Assert.False(client.Result.IsValid);
        Assert.False(client.Result.Success || search.Result.Success);
        Assert.Equal("No registration was found for plate ZZZ999.", client.Result.ErrorMessage);
        Assert.Equal(client.Result.ErrorMessage, search.Result.ErrorMessage);
    }

    [Fact]
    public async Task AMissingCertificateIsAFailedResponse()
    {
        _config.Settings.CertName = "Missing.pfx";

        var response = await _client.Search(Request(SearchByOption.ByPlate, "123HVY"));

        Assert.False(response.IsSuccess);
        Assert.Equal("Unable to check your registration details. Please update the application.", response.ErrorMessage);
        // The cause stays available as InnerException: the certificate file now named in the
        // config can't be found.
        Assert.IsType<FileNotFoundException>(response.InnerException);
    }

    [Fact]
    public async Task TheGenericSoapPostPassesOnTheServiceRefusal()
    {
        // The generic helper is expected to let the service's refusal out as a WebException rather
        // than wrap it in a response.
        await Assert.ThrowsAsync<WebException>(() => HttpHelper.SendSoapRequestAsync<SearchRequest, SearchResult>(_config.Urls.RegoCheckServiceUrl, Request(SearchByOption.ByPlate, "123HVY")));
    }

    [Fact]
    public async Task AppVersionAndMessagesComeFromTheDataFiles()
    {
        var version = await _client.GetAppVersion();
        var messages = await _client.GetAppMessages("android");

        Assert.Equal((10, 9, 3), (version.Android.Major, version.Android.Minor, version.Android.Build));
        Assert.Equal(new[] { 1 }, messages.Select(m => m.Id));
    }
}
