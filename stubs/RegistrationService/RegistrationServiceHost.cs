// Stand-in for the registration status service: SOAP 1.2 GetRegistrationStatus answered from
// register.xml, the app version JSON from appversion.json and the app messages JSON from
// appmessages.json.
using System.Security.Cryptography.X509Certificates;
using System.Text.Json;
using System.Xml.Linq;
using Microsoft.AspNetCore.Server.Kestrel.Https;

namespace RegistrationService;

public static class RegistrationServiceHost
{
    static readonly XNamespace Soap = "http://www.w3.org/2003/05/soap-envelope";
    static readonly XNamespace Service = "http://gardania.qld.gov.au/srvc/getregistrationstatus/v3_0/";

    /// <summary>
    /// Builds the service on 127.0.0.1 at the port given as --port (7443 when none is given).
    /// </summary>
    public static WebApplication Create(string[] args)
    {
        var builder = WebApplication.CreateSlimBuilder(args);
        var dataDirectory = AppContext.BaseDirectory;
        var port = builder.Configuration.GetValue("port", 7443);
        var certificate = X509CertificateLoader.LoadPkcs12FromFile(Path.Combine(dataDirectory, "localhost.pfx"), "regocheck-localhost");
        builder.WebHost.ConfigureKestrel(kestrel => kestrel.Listen(System.Net.IPAddress.Loopback, port, listen => listen.UseHttps(https =>
        {
            https.ServerCertificate = certificate;
            // Asked for on every connection; the SOAP endpoint refuses a call that brings none.
            https.ClientCertificateMode = ClientCertificateMode.AllowCertificate;
            https.AllowAnyClientCertificate();
        })));

        var app = builder.Build();
        var register = XDocument.Load(Path.Combine(dataDirectory, "register.xml")).Root!.Elements("Record").ToList();

        app.MapPost("/srvc/getregistrationstatus/v3_0", async (HttpContext context) =>
        {
            if (context.Connection.ClientCertificate == null)
            {
                return Results.StatusCode(StatusCodes.Status403Forbidden);
            }
            var request = (await XDocument.LoadAsync(context.Request.Body, LoadOptions.None, context.RequestAborted))
                .Descendants().FirstOrDefault(e => e.Name.LocalName == "GetRegistrationStatusexecuteRequest1");
            if (request == null)
            {
                return Results.BadRequest();
            }
            var plate = Value(request, "PlateNo");
            var vin = Value(request, "VinNo");
            var record = register.FirstOrDefault(r => plate != "" ? Matches(r, plate, "TransportRegistration/PlateNo/PlateNo") : Matches(r, vin, "*/Vin", "Vessel/Hin", "Vessel/SerialNo"));
            var body = new XElement(Service + "GetRegistrationStatusexecuteResponse1", new XAttribute(XNamespace.Xmlns + "ns2", Service.NamespaceName));
            if (record == null)
            {
                var searched = plate != "" ? $"plate {plate}" : $"VIN {vin}";
                body.Add(Result("E", $"No registration was found for {searched}."));
            }
            else
            {
                body.Add(Result("I", null), record.Elements());
            }
            var envelope = new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Soap.NamespaceName), new XElement(Soap + "Body", body));
            return Results.Text(envelope.ToString(SaveOptions.DisableFormatting), "application/soap+xml; charset=utf-8");
        });

        app.MapGet("/appversion", () => Results.Text(File.ReadAllText(Path.Combine(dataDirectory, "appversion.json")), "application/json"));

        app.MapGet("/appmessages", (string? appName, string? platform) =>
        {
            var messages = JsonSerializer.Deserialize<List<JsonElement>>(File.ReadAllText(Path.Combine(dataDirectory, "appmessages.json")))!;
            return Results.Json(messages.Where(m =>
                string.Equals(m.GetProperty("AppName").GetString(), appName, StringComparison.OrdinalIgnoreCase) &&
                string.Equals(m.GetProperty("Platefomr").GetString(), platform, StringComparison.OrdinalIgnoreCase) &&
                m.GetProperty("IsPublished").GetBoolean() && m.GetProperty("IsActive").GetBoolean()));
        });

        return app;
    }

    static string Value(XElement request, string name)
    {
        return request.Elements().FirstOrDefault(e => e.Name.LocalName == name)?.Value.Trim() ?? "";
    }

    static bool Matches(XElement record, string value, params string[] paths)
    {
        return value != "" && paths.Any(path => System.Xml.XPath.Extensions.XPathSelectElements(record, path)
            .Any(e => string.Equals(e.Value.Trim(), value, StringComparison.OrdinalIgnoreCase)));
    }

    static XElement Result(string code, string? description)
    {
        return new XElement("Result",
            new XElement("SuccessLevelType", new XElement("Code", code)),
            description == null ? null : new XElement("Type", new XElement("Description", description)));
    }
}
