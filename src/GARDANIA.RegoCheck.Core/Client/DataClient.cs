/*
 * Fetches app version and message data over plain HTTP GETs and looks up a registration by plate
 * or VIN through a SOAP 1.2 service that requires a client certificate. There are two lookup
 * paths. SearchClient calls the generated WCF client built once in the constructor. Search
 * hand-builds the envelope with GetSearchRequestSoap, posts it with HttpWebRequest and turns the
 * raw reply back into the generated response type with DeserializeSoapResponse. Both paths end in
 * ParseReponse, which flattens the registration, vehicle, trailer and vessel parts into one
 * SearchResult, and both turn any exception into a SearchResponse with IsSuccess false.
 */
using System.IO;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using GARDANIA.RegoCheck.Core.Helpers;
using GARDANIA.RegoCheck.Core.Models;
using GARDANIA.RegoCheck.WebService;

namespace GARDANIA.RegoCheck.Core.Client
{
    public class DataClient
    {
        /// <summary>
        /// One HttpClient per DataClient instance, shared by both GET methods.
        /// </summary>
        readonly HttpClient _httpClient;
        readonly AppConfig _config;
        /// <summary>
        /// Built once in the constructor, with the certificate loaded at that moment; SearchClient
        /// reuses it, while Search loads the certificate again on every call.
        /// </summary>
        readonly GetRegistrationStatusClient _regoCheckClient;

        public DataClient(AppConfig config)
        {
            _httpClient = new HttpClient();
            _config = config;
            // GetWebServiceClient reads _config, so _config has to be assigned before this call.
            _regoCheckClient = GetWebServiceClient();
        }

        public async Task<AppVersion> GetAppVersion()
        {
            // A fresh GUID as the cache value makes every request URL different, so no cached copy
            // of the version data is returned; AppVersionUrl must not already hold a query string,
            // because "?" is appended to it directly.
            string url = _config.Urls.AppVersionUrl + "?cache=" + Guid.NewGuid().ToString();
            return await HttpHelper.GetAsync<AppVersion>(_httpClient, url);
        }

        public async Task<List<AppMessage>> GetAppMessages(string platform)
        {
            var url = $"{_config.Urls.AppMessageServiceUrl}/?appName={_config.Settings.AppName}&platform={platform}";
            return await HttpHelper.GetAsync<List<AppMessage>>(_httpClient, url);
        }


        /// <summary>
        /// Builds text-encoded SOAP 1.2 without WS-Addressing headers over HTTPS, demanding a
        /// client certificate; the encoding element is added before the transport because a custom
        /// binding needs its transport element last.
        /// </summary>
        private GetRegistrationStatusClient GetWebServiceClient()
        {
            CustomBinding binding = new CustomBinding();
            var textBindingElement = new TextMessageEncodingBindingElement
            {
                MessageVersion = MessageVersion.CreateVersion(EnvelopeVersion.Soap12, AddressingVersion.None)
            };
            binding.Elements.Add(textBindingElement);
            HttpsTransportBindingElement securityElement = new HttpsTransportBindingElement
            {
                RequireClientCertificate = true
            };
            binding.Elements.Add(securityElement);
            string serviceUrl = _config.Urls.RegoCheckServiceUrl;
            EndpointAddress endPoint = new EndpointAddress(serviceUrl);
            GetRegistrationStatusClient client = new GetRegistrationStatusClient(binding, endPoint);
            // The certificate is taken from CertName and CertPassword in config; SearchClient
            // checks it for null before each call.
            client.ClientCredentials.ClientCertificate.Certificate = CertificateHelper.GetCertificate(_config.Settings.CertName, _config.Settings.CertPassword);
            return client;
        }

        /// <summary>
        /// The certificate checks, the service call and the parsing share one try block. A missing
        /// or unsuitable certificate, a transport fault or a parse error therefore all end as
        /// IsSuccess false, with the fixed message and the exception kept in InnerException.
        /// </summary>
        public async Task<SearchResponse> SearchClient(SearchRequest model)
        {
            var searchResponse = new SearchResponse();
            try
            {
                var cert = _regoCheckClient.ClientCredentials.ClientCertificate.Certificate;
                if (cert == null)
                {
                    throw new Exception("Certificate not found");
                }
                if (!CertificateHelper.CanUseForRegoCheck(cert))
                {
                    throw new Exception("Certificate is not valid for RegoCheck");
                }

                // The caller identity values are fixed, and GetSearchRequestSoap writes the same
                // three values into its hand-built envelope, so change them in both places
                // together.
                var request = new GetRegistrationStatusRequest
                {
                    UserId = "oakton",
                    OnBehalfOfUserId = "tester",
                    CallerReference = "001",
                };

                // Any SearchBy value other than ByVIN sends the plate, so each request sets
                // exactly one of VinNo and PlateNo.
                if (model.SearchBy == SearchByOption.ByVIN)
                {
                    request.VinNo = model.VIN;
                }
                else
                {
                    request.PlateNo = model.Plate;
                }

                var response = await _regoCheckClient.executeAsync(request);
                // The response type is unwrapped from its message contract before parsing.
                var data = ParseReponse(response.GetRegistrationStatusexecuteResponse1);
                // The Success flag from ParseReponse is kept, so a service error shows as
                // IsSuccess true with Result.Success false.
                searchResponse.Result = data;
                searchResponse.IsSuccess = true;
            }
            catch (Exception ex)
            {
                searchResponse.IsSuccess = false;
                searchResponse.ErrorMessage = "Unable to check your registration details. Please update the application.";
                searchResponse.InnerException = ex;
            }
            return searchResponse;
        }

        public SearchResult ParseReponse(GetRegistrationStatusResponse response)
        {
            if (response.Result.SuccessLevelType.Code.ToString() == SuccessLevelTypeCode.I.ToString() ||
                response.Result.SuccessLevelType.Code.ToString() == SuccessLevelTypeCode.W.ToString())
            {
                // The entity blocks below run in a fixed order, and each present entity overwrites
                // ResultType. The vehicle, trailer and vessel blocks also overwrite VIN and
                // Description. So with both TransportRegistration and MotorVehicle present,
                // ResultType ends as "Vehicle" while the plate and expiry fields from the
                // registration remain.
                var searchResult = new SearchResult();
                searchResult.IsLAM = false;
                searchResult.HasCOI = false;
                searchResult.HasVIN = false;
                if (response.TransportRegistration != null)
                {
                    searchResult.ResultType = "TransportRegistration";

                    searchResult.PlateNumber = response.TransportRegistration.PlateNo.PlateNo;
                    searchResult.PurposeOfUse = response.TransportRegistration.PurposeOfUse.Name;
                    // The "/" in a custom format string becomes the current culture's date
                    // separator, so this text can vary with locale; DateOfExpiry keeps the
                    // DateTime itself for calculations.
                    searchResult.Expiry = response.TransportRegistration.EffectivePeriod.EndTime.ToString("dd/MM/yyyy");
                    searchResult.DateOfExpiry = response.TransportRegistration.EffectivePeriod.EndTime;
                    searchResult.Status = response.TransportRegistration.Status.Name.ToString();
                    searchResult.Success = true;
                }
                if (response.MotorVehicle != null)
                {
                    searchResult.ResultType = "Vehicle";
                    // Convert.ToInt32 turns a null string into 0 and throws FormatException on
                    // non-numeric text. For example, "4600" gives 4600 > 4500 and sets HasGVM,
                    // while "4500" does not.
                    if (response.MotorVehicle.GrossVehicleMass != null && Convert.ToInt32(response.MotorVehicle.GrossVehicleMass) > 4500)
                    {
                        searchResult.HasGVM = true;
                        searchResult.GVM = response.MotorVehicle.GrossVehicleMass;
                    }
                    // This check and the next two test GrossVehicleMass rather than the field they
                    // copy. So GCM, Tare and NRTC are filled only when GrossVehicleMass parses
                    // above 4500, whatever their own values.
                    if (response.MotorVehicle.GrossCombinationMass != null && Convert.ToInt32(response.MotorVehicle.GrossVehicleMass) > 4500)
                    {
                        searchResult.HasGCM = true;
                        searchResult.GCM = response.MotorVehicle.GrossCombinationMass;
                    }
                    if (response.MotorVehicle.TareWeight != null && Convert.ToInt32(response.MotorVehicle.GrossVehicleMass) > 4500)
                    {
                        searchResult.HasTare = true;
                        searchResult.Tare = response.MotorVehicle.TareWeight;
                    }

                    if (response.MotorVehicle.NrtcChargeCode != null && Convert.ToInt32(response.MotorVehicle.GrossVehicleMass) > 4500)
                    {
                        searchResult.HasNRTC = true;
                        searchResult.NRTC = response.MotorVehicle.NrtcChargeCode;
                    }
                    searchResult.VINSINHINLabel = "VIN";
                    string vehicleInspectionType = "";
                    // Only the last certificate in the array is read, at GetUpperBound(0); with
                    // three certificates that is index 2.
                    if (response.MotorVehicle.VehicleInspectionCertificate != null && response.MotorVehicle.VehicleInspectionCertificate.Length > 0)
                    {
                        searchResult.COIEOTExpiry = response.MotorVehicle.VehicleInspectionCertificate[response.MotorVehicle.VehicleInspectionCertificate.GetUpperBound(0)].ValidityPeriod.EndTime;
                        searchResult.COIExpiry = searchResult.COIEOTExpiry.ToString("dd/MM/yyyy");
                        var vehicleInspectionCertificate = response.MotorVehicle.VehicleInspectionCertificate[response.MotorVehicle.VehicleInspectionCertificate.GetUpperBound(0)];
                        if (vehicleInspectionCertificate != null)
                        {
                            vehicleInspectionType = vehicleInspectionCertificate.VehicleInspectionType.Code.ToString();
                        }
                        searchResult.HasTenureExtended = response.MotorVehicle.VehicleInspectionCertificate[response.MotorVehicle.VehicleInspectionCertificate.GetUpperBound(0)].TenureExtended;
                        searchResult.COINumber = response.MotorVehicle.VehicleInspectionCertificate[response.MotorVehicle.VehicleInspectionCertificate.GetUpperBound(0)].CertificateNo;
                    }

                    // HasCOI needs both an expiry year above 2 and the last certificate's type
                    // code text equal to CoiCertificateType from config. With no certificates,
                    // vehicleInspectionType stays empty and COIEOTExpiry keeps the value
                    // SearchResult starts with.
                    if (searchResult.COIEOTExpiry.Year > 2 && vehicleInspectionType == _config.Settings.CoiCertificateType) searchResult.HasCOI = true;
                    else searchResult.HasCOI = false;

                    searchResult.VIN = response.MotorVehicle.Vin;
                    searchResult.Description = response.MotorVehicle.Description;
                    if (response.MotorVehicle.Model != null && response.MotorVehicle.Model.VehicleModelUsage != null)
                    {
                        // The LAM text comes from LearnerApproved while IsLAM takes
                        // LearnerApprovedSpecified; both are left untouched when Model or
                        // VehicleModelUsage is missing.
                        searchResult.LAM = response.MotorVehicle.Model.VehicleModelUsage.LearnerApproved ? "Yes" : "No";
                        searchResult.IsLAM = response.MotorVehicle.Model.VehicleModelUsage.LearnerApprovedSpecified;
                    }
                    searchResult.Success = true;
                }
                if (response.Trailer != null)
                {
                    searchResult.ResultType = "Trailer";
                    // The trailer checks key on AggregateTrailerMass: ATM, Tare and NRTC are
                    // copied only when it parses above 4500, using the same Convert.ToInt32 rules
                    // as the vehicle block.
                    if (response.Trailer.AggregateTrailerMass != null && Convert.ToInt32(response.Trailer.AggregateTrailerMass) > 4500)
                    {
                        searchResult.HasATM = true;
                        searchResult.ATM = response.Trailer.AggregateTrailerMass;
                    }
                    if (response.Trailer.TareWeight != null && Convert.ToInt32(response.Trailer.AggregateTrailerMass) > 4500)
                    {
                        searchResult.HasTare = true;
                        searchResult.Tare = response.Trailer.TareWeight;
                    }

                    if (response.Trailer.NrtcChargeCode != null && Convert.ToInt32(response.Trailer.AggregateTrailerMass) > 4500)
                    {
                        searchResult.HasNRTC = true;
                        searchResult.NRTC = response.Trailer.NrtcChargeCode;
                    }
                    searchResult.VINSINHINLabel = "VIN";
                    string vehicleInspectionType = "";
                    if (response.Trailer.VehicleInspectionCertificate != null && response.Trailer.VehicleInspectionCertificate.Length > 0)
                    {

                        // As with vehicles, only the last certificate is read; unlike the vehicle
                        // block, this block does not set HasTenureExtended.
                        searchResult.COIEOTExpiry = response.Trailer.VehicleInspectionCertificate[response.Trailer.VehicleInspectionCertificate.GetUpperBound(0)].ValidityPeriod.EndTime;
                        searchResult.COIExpiry = searchResult.COIEOTExpiry.ToString("dd/MM/yyyy");
                        var vehicleInspectionCertificate = response.Trailer.VehicleInspectionCertificate[response.Trailer.VehicleInspectionCertificate.GetUpperBound(0)];
                        searchResult.COINumber = response.Trailer.VehicleInspectionCertificate[response.Trailer.VehicleInspectionCertificate.GetUpperBound(0)].CertificateNo;
                        if (vehicleInspectionCertificate != null)
                        {
                            vehicleInspectionType = vehicleInspectionCertificate.VehicleInspectionType.Code.ToString();
                        }
                    }
                    if (searchResult.COIEOTExpiry.Year > 2 && vehicleInspectionType == _config.Settings.CoiCertificateType) searchResult.HasCOI = true;
                    else searchResult.HasCOI = false;

                    searchResult.VIN = response.Trailer.Vin;
                    searchResult.Description = response.Trailer.Description;
                    searchResult.Success = true;
                }
                if (response.Vessel != null)
                {
                    // A null HIN or serial number is replaced with "" on the response object
                    // itself, so the comparisons below treat a missing value and an empty one
                    // alike.
                    if (response.Vessel.Hin == null) response.Vessel.Hin = "";
                    if (response.Vessel.SerialNo == null) response.Vessel.SerialNo = "";
                    searchResult.ResultType = "Vessel";
                    // When both are present, the label is "HIN/SIN" and the two are joined with no
                    // separator; for example, HIN "ABC" and serial "123" give "ABC123". When only
                    // one is present, that one is used with its own label. When both are empty,
                    // the SIN branch is taken with an empty VIN.
                    if (response.Vessel.Hin != "" && response.Vessel.SerialNo != "")
                    {
                        searchResult.VINSINHINLabel = "HIN/SIN";
                        searchResult.VIN = response.Vessel.Hin + response.Vessel.SerialNo;
                    }
                    else
                    {
                        if (response.Vessel.Hin == "")
                        {
                            searchResult.VINSINHINLabel = "SIN";
                            searchResult.VIN = response.Vessel.SerialNo;
                        }
                        else
                        {
                            searchResult.VINSINHINLabel = "HIN";
                            searchResult.VIN = response.Vessel.Hin;
                        }

                    }

                    searchResult.Description = response.Vessel.Description;
                    searchResult.Success = true;
                }
                // HasVIN follows the final VIN, so a lone TransportRegistration, or a vessel with
                // neither HIN nor serial number, leaves it false.
                if (!string.IsNullOrEmpty(searchResult.VIN))
                {
                    searchResult.HasVIN = true;
                }
                return searchResult;
            }
            else
            {
                var message = response.Result.Type.Description;
                return new SearchResult
                {
                    Success = false,
                    ErrorMessage = message
                };
            }

        }

        /// <summary>
        /// Does the same lookup as SearchClient without WCF. It loads the certificate on each call,
        /// posts the envelope from GetSearchRequestSoap and parses the raw reply text.
        /// </summary>
        public async Task<SearchResponse> Search(SearchRequest request)
        {
            var searchResponse = new SearchResponse();
            try
            {
                var certificate = CertificateHelper.GetCertificate(_config.Settings.CertName, _config.Settings.CertPassword);
                if (certificate == null)
                {
                    throw new Exception("Certificate not found");
                }
                if (!CertificateHelper.CanUseForRegoCheck(certificate))
                {
                    throw new Exception("Certificate is not valid for RegoCheck");
                }
                var url = _config.Urls.RegoCheckServiceUrl;
                string req = GetSearchRequestSoap(request);
                // ContentLength must be the UTF-8 byte count rather than the string length;
                // otherwise any multi-byte character would make the declared length disagree with
                // the body sent.
                var byteArray = Encoding.UTF8.GetBytes(req);
                HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(url);
                webRequest.Method = "POST";
                webRequest.ContentType = "application/soap+xml";
                webRequest.ContentLength = byteArray.Length;
                webRequest.ClientCertificates.Add(certificate);
                // The body is written synchronously before the response is awaited.
                // GetResponseAsync throws WebException for error HTTP statuses, and the catch
                // below turns that into a failed SearchResponse.
                using (Stream resStream = webRequest.GetRequestStream())
                {
                    resStream.Write(byteArray, 0, byteArray.Length);
                    resStream.Close();
                }
                var response = await webRequest.GetResponseAsync();
                using (Stream dataStream = response.GetResponseStream())
                {
                    using (StreamReader reader = new StreamReader(dataStream))
                    {
                        // The whole reply is read as one string because DeserializeSoapResponse
                        // works on text.
                        string data = reader.ReadToEnd();
                        var res = DeserializeSoapResponse(data);
                        // As in SearchClient, the parsed Success flag is kept, so a service error
                        // shows as IsSuccess true with Result.Success false.
                        searchResponse.Result = ParseReponse(res);
                        searchResponse.IsSuccess = true;
                    }
                }
            }
            catch (Exception ex)
            {
                searchResponse.IsSuccess = false;
                searchResponse.InnerException = ex;
                searchResponse.ErrorMessage = "Unable to check your registration details. Please update the application.";
            }
            return searchResponse;
        }

        /// <summary>
        /// Turns a raw SOAP envelope into GetRegistrationStatusResponse. It takes the first child
        /// of Body, strips every namespace from that subtree and hands the result to XmlSerializer.
        /// </summary>
        public GetRegistrationStatusResponse DeserializeSoapResponse(string data)
        {
            // This plain text replace renames the wrapper element so it carries the response
            // type's name. For example, ns2:GetRegistrationStatusexecuteResponse1 becomes
            // ns2:GetRegistrationStatusResponse. Any other occurrence of that text in the reply is
            // rewritten too.
            data = data.Replace("GetRegistrationStatusexecuteResponse1", "GetRegistrationStatusResponse");

            var doc = XDocument.Parse(data);

            // Extract the Body content
            var body = doc.Descendants().FirstOrDefault(e => e.Name.LocalName == "Body")?.Elements().FirstOrDefault();
            // The method stops here when there is no Body or the Body has no child element. A SOAP
            // Fault as first child passes this check and fails later in the serializer.
            if (body == null)
            {
                throw new InvalidOperationException("No content inside the SOAP Body.");
            }

            // Remove all namespace attributes
            body.DescendantsAndSelf() // Include child elements
                .Attributes()
                .Where(a => a.IsNamespaceDeclaration || a.Name.LocalName == "ns2")
                .Remove();

            // Normalize all element names by stripping namespace prefixes
            foreach (var element in body.DescendantsAndSelf())
            {
                // Keeping only the local name puts each element in no namespace, matching the
                // unqualified element forms declared on the generated classes.
                element.Name = element.Name.LocalName;
            }

            // The namespace declarations were removed above, so the written fragment has bare
            // element names, no xmlns attributes and no XML declaration.
            var settings = new XmlWriterSettings
            {
                OmitXmlDeclaration = true // Remove XML declaration for deserialization
            };

            var sb = new StringBuilder();
            using (var writer = XmlWriter.Create(sb, settings))
            {
                body.WriteTo(writer);
            }

            // An element the generated type does not expect makes Deserialize throw
            // InvalidOperationException, which Search catches.
            using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(sb.ToString())))
            {
                var serializer = new XmlSerializer(typeof(GetRegistrationStatusResponse));
                return (GetRegistrationStatusResponse)serializer.Deserialize(stream);
            }
        }

        /// <summary>
        /// Builds, as SOAP 1.2 text, the request the WCF client would send: the body element sits
        /// in the target namespace and its children are unqualified, in the 0 to 4 order that
        /// GetRegistrationStatusRequest declares. PlateNo is written only for ByPlate with a
        /// non-blank plate, and VinNo only for ByVIN with a non-blank VIN. So ByPlate with plate "
        /// " sends neither.
        /// </summary>
        public string GetSearchRequestSoap(SearchRequest request)
        {
            // Define namespaces
            string soapNamespace = "http://www.w3.org/2003/05/soap-envelope";
            // This namespace is declared on the envelope under the ns2 prefix, so the body element
            // is written as ns2:GetRegistrationStatusexecuteRequest1.
            string targetNamespace = "http://gardania.qld.gov.au/srvc/getregistrationstatus/v3_0/";

            // Create the XML document
            XDocument xdoc = new XDocument(
                new XElement(XNamespace.Get(soapNamespace) + "Envelope",
                    new XAttribute(XNamespace.Xmlns + "soap", soapNamespace),
                    new XAttribute(XNamespace.Xmlns + "ns2", targetNamespace),

                    // Add Envelope/Header
                    new XElement(XNamespace.Get(soapNamespace) + "Header"),

                    // Add Envelope/Body
                    new XElement(XNamespace.Get(soapNamespace) + "Body",
                        new XElement(XNamespace.Get(targetNamespace) + "GetRegistrationStatusexecuteRequest1",
                            new XElement("CallerReference", "001"),
                            new XElement("OnBehalfOfUserId", "tester"),
                            request.SearchBy == SearchByOption.ByPlate && !string.IsNullOrWhiteSpace(request.Plate) ? new XElement("PlateNo", request.Plate) : "",
                            new XElement("UserId", "oakton"),
                            request.SearchBy == SearchByOption.ByVIN && !string.IsNullOrWhiteSpace(request.VIN) ? new XElement("VinNo", request.VIN) : ""
                        )
                    )
                )
            );


            // Write the XDocument to an indented string without an XML declaration
            var settings = new XmlWriterSettings
            {
                OmitXmlDeclaration = true,
                Indent = true
            };
            using (var stringwriter = new StringWriter())
            using (var xmlWriter = XmlWriter.Create(stringwriter, settings))
            {
                // The writer is flushed before the string is read; reading the StringWriter
                // earlier could return partial output.
                xdoc.Save(xmlWriter);
                xmlWriter.Flush();
                return stringwriter.ToString();
            }
        }
    }
}
