/*
 * Checks how ParseReponse turns a registration reply into the flags and display strings of a
 * SearchResult. Each test passes record XML, and optionally a result code, to Parse. Parse wraps
 * it in a SOAP envelope, deserializes it with DeserializeSoapResponse and hands that to
 * ParseReponse, as a Search reads a reply. Certificate builds certificate fragments so that one
 * record can carry several of them in order.
 */
using GARDANIA.RegoCheck.Core.Client;
using GARDANIA.RegoCheck.Core.Models;

namespace GARDANIA.RegoCheck.Tests;

/// <summary>
/// ParseReponse's branches, fed through DeserializeSoapResponse as the Search path reads a reply.
/// </summary>
public class ParseReponseTests
{
    /// <summary>
    /// Built from the app's own settings, but these tests call only the parsing methods, so no
    /// request is ever sent.
    /// </summary>
    readonly DataClient _client = new DataClient(ServiceFixture.LoadConfig());

    /// <summary>
    /// Code defaults to "I", the value every passing test relies on; the error test passes "E"
    /// instead, and the fixed Description text is what should come back as ErrorMessage.
    /// </summary>
    SearchResult Parse(string records, string code = "I")
    {
        // The envelope and response element wrap the Result and the records, so the deserializer
        // finds both where a real reply would put them.
        var reply = "<soap:Envelope xmlns:soap=\"http://www.w3.org/2003/05/soap-envelope\"><soap:Body>"
            + "<ns2:GetRegistrationStatusexecuteResponse1 xmlns:ns2=\"http://gardania.qld.gov.au/srvc/getregistrationstatus/v3_0/\">"
            + $"<Result><SuccessLevelType><Code>{code}</Code></SuccessLevelType><Type><Description>Service says no</Description></Type></Result>"
            + records + "</ns2:GetRegistrationStatusexecuteResponse1></soap:Body></soap:Envelope>";
        return _client.ParseReponse(_client.DeserializeSoapResponse(reply));
    }

    /// <summary>
    /// Every certificate built here has TenureExtended set to true, so any record holding one
    /// should report HasTenureExtended.
    /// </summary>
    static string Certificate(string type, string number, string end) =>
        $"<VehicleInspectionCertificate><CertificateNo>{number}</CertificateNo><TenureExtended>true</TenureExtended><ValidityPeriod><EndTime>{end}</EndTime></ValidityPeriod><VehicleInspectionType><Code>{type}</Code></VehicleInspectionType></VehicleInspectionCertificate>";

    [Fact]
    public void VehicleMassesShowOnlyAbove4500()
    {
        // A GVM of 22500 is above 4500 and 1800 is not, so the heavy truck shows its GVM, GCM,
        // tare and NRTC while the light car hides all four; only the car carries a Vin and
        // LearnerApproved.
        var heavy = Parse("<MotorVehicle><Description>TRUCK</Description><GrossCombinationMass>70000</GrossCombinationMass><GrossVehicleMass>22500</GrossVehicleMass><NrtcChargeCode>3A</NrtcChargeCode><TareWeight>9800</TareWeight></MotorVehicle>");
        var light = Parse("<MotorVehicle><Description>CAR</Description><GrossCombinationMass>3000</GrossCombinationMass><GrossVehicleMass>1800</GrossVehicleMass><Model><VehicleModelUsage><LearnerApproved>true</LearnerApproved></VehicleModelUsage></Model><NrtcChargeCode>1</NrtcChargeCode><TareWeight>1300</TareWeight><Vin>V1</Vin></MotorVehicle>");

        Assert.Equal(("Vehicle", true, true, true, true, "22500"), (heavy.ResultType, heavy.HasGVM, heavy.HasGCM, heavy.HasTare, heavy.HasNRTC, heavy.GVM));
        Assert.False(heavy.HasVIN || heavy.IsLAM);
        Assert.False(light.HasGVM || light.HasGCM || light.HasTare || light.HasNRTC);
        Assert.Equal((true, "Yes", true, "VIN"), (light.IsLAM, light.LAM, light.HasVIN, light.VINSINHINLabel));
    }

    [Fact]
    public void TrailerMassesFollowTheAggregateTrailerMass()
    {
        // Trailers are judged on the aggregate trailer mass: 12000 shows tare, NRTC and ATM, while
        // 750 hides them.
        var heavy = Parse("<Trailer><AggregateTrailerMass>12000</AggregateTrailerMass><Description>FLAT TOP</Description><NrtcChargeCode>2T</NrtcChargeCode><TareWeight>4000</TareWeight><Vin>T1</Vin></Trailer>");
        var light = Parse("<Trailer><AggregateTrailerMass>750</AggregateTrailerMass><Description>BOX</Description><NrtcChargeCode>1</NrtcChargeCode><TareWeight>300</TareWeight></Trailer>");

        Assert.Equal(("Trailer", true, true, true, "12000", "T1"), (heavy.ResultType, heavy.HasATM, heavy.HasTare, heavy.HasNRTC, heavy.ATM, heavy.VIN));
        Assert.False(light.HasATM || light.HasTare || light.HasNRTC);
    }

    /// <summary>
    /// An empty Hin or SerialNo counts as absent; when both are given the VIN joins them in order,
    /// so H1 and S1 become H1S1 under the HIN/SIN label.
    /// </summary>
    [Theory]
    [InlineData("H1", "S1", "HIN/SIN", "H1S1")]
    [InlineData("", "S1", "SIN", "S1")]
    [InlineData("H1", "", "HIN", "H1")]
    public void VesselLabelFollowsTheNumbersGiven(string hin, string serial, string label, string vin)
    {
        var vessel = Parse($"<Vessel><Description>BOAT</Description><Hin>{hin}</Hin><SerialNo>{serial}</SerialNo></Vessel>");

        Assert.Equal(("Vessel", label, vin, true), (vessel.ResultType, vessel.VINSINHINLabel, vessel.VIN, vessel.HasVIN));
    }

    [Fact]
    public void TheLastCertificateDecidesTheCoi()
    {
        // Only the last certificate counts: the programmed inspection ending 2030-03-31 sets
        // HasCOI and gives the expiry 31/03/2030, while a record holding only a safety certificate
        // keeps its number but has no COI.
        var programmed = Parse("<MotorVehicle><Description>BUS</Description>" + Certificate("SAFETY_CERTIFICATE", "SC1", "2029-01-01T00:00:00") + Certificate("PROGRAMMED_INSPECTION", "PI2", "2030-03-31T00:00:00") + "</MotorVehicle>");
        var safety = Parse("<Trailer><Description>TRAILER</Description>" + Certificate("SAFETY_CERTIFICATE", "SC3", "2030-01-15T00:00:00") + "</Trailer>");

        Assert.Equal((true, "31/03/2030", "PI2", true, true), (programmed.HasCOI, programmed.COIExpiry, programmed.COINumber, programmed.HasCOINumber, programmed.HasTenureExtended));
        Assert.Equal((false, "SC3", true), (safety.HasCOI, safety.COINumber, safety.HasCOINumber));
    }

    [Fact]
    public void AnErrorResultCarriesTheServiceDescription()
    {
        // There are no records, and code E should yield an unsuccessful result.
        var result = Parse("", "E");

        Assert.False(result.Success);
        Assert.Equal("Service says no", result.ErrorMessage);
    }
}
