/*
 * Sends HTTP requests and builds and reads SOAP XML. GetAsync<T> is an HttpClient extension that
 * turns a JSON body into T and throws on a failed status. The two ServiceRequest methods each
 * build their own HttpClient and attach the request's client certificate when one is set. They
 * wrap the outcome in a ServiceResponse instead of throwing for HTTP failures. The other methods
 * produce SOAP 1.2 envelopes, from a string template, from XDocument or with
 * DataContractSerializer, and read XML back into a typed object.
 */
using GARDANIA.RegoCheck.Core.Models;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;
using System.Text.Json;
using System;
using System.Xml.Linq;
using System.Runtime.Serialization;
using System.Xml;
using Microsoft.Maui.Controls;

namespace GARDANIA.RegoCheck.Core.Helpers
{
    public static class HttpHelper
    {
        /// <summary>
        /// Asynchronous Http method that performs Get request and converts the result into an object of type T.
        /// </summary>
        /// <param name="client">HttpClient client to use</param>
        /// <param name="url">The url to get from</param>
        /// <typeparam name="T">Expected return type</typeparam>
        /// <returns>A task of the type T</returns>
        public static async Task<T> GetAsync<T>(this HttpClient client, string url)
        {
            // The caller's client is used as given, so its base address, headers and timeout all
            // apply to this call.
            var response = await client.GetAsync(url);
            if (response.IsSuccessStatusCode)
            {
                var json = await response.Content.ReadAsStringAsync();
                // A body of only the JSON literal null gives null or default(T); malformed JSON
                // throws a JsonException.
                return JsonSerializer.Deserialize<T>(json);
            }
            // Any non-success status ends in an HttpRequestException whose message carries the
            // status code; the body is not read.
            throw new HttpRequestException($"Failed to GET data: {response.StatusCode}");
        }

        /// <summary>
        /// Posts request.Body as XML and reports success or failure in a ServiceResponse. Only
        /// HttpRequestException is caught, so a timeout, which HttpClient raises as a
        /// TaskCanceledException, still propagates to the caller.
        /// </summary>
        public static async Task<ServiceResponse> SendSoapRequestAsync(ServiceRequest request)
        {
            // A new handler is made on each call because client certificates belong to the
            // handler, not to the request.
            HttpClientHandler handler = new HttpClientHandler();
            if (request.Certificate != null)
            {
                handler.ClientCertificates.Add(request.Certificate);
            }
            // Disposing this client also disposes the handler it was built with.
            using (var localClient = new HttpClient(handler))
            {
                // StringContent sends the body as UTF-8 under the text/xml media type unless
                // ContentType overrides it below.
                var content = new StringContent(request.Body, Encoding.UTF8, "text/xml");
                localClient.DefaultRequestHeaders.Clear();

                if (!string.IsNullOrWhiteSpace(request.Method))
                {
                    // A non-blank Method is sent as the SOAPAction header; with none set, no
                    // SOAPAction header is sent.
                    localClient.DefaultRequestHeaders.Add("SOAPAction", request.Method);
                }

                if (!string.IsNullOrWhiteSpace(request.ContentType))
                {
                    // This replaces the whole Content-Type header, so the charset=utf-8 that
                    // StringContent added is dropped. The value must be a bare media type such as
                    // application/soap+xml, because parameters make this constructor throw a
                    // FormatException.
                    content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue(request.ContentType);
                }
                try
                {

                    var serviceUrl = request.RequestUri;
                    var response = await localClient.PostAsync(serviceUrl, content);

                    if (response.IsSuccessStatusCode)
                    {
                        var responseContent = await response.Content.ReadAsStringAsync();
                        return new ServiceResponse
                        {
                            IsSuccess = true,
                            Body = responseContent
                        };
                    }
                    else
                    {
                        // A non-success status becomes a failed response with the status and
                        // reason phrase in ErrorMessage, and Body stays null.
                        return new ServiceResponse
                        {
                            IsSuccess = false,
                            ErrorMessage = $"Server error (HTTP {response.StatusCode}): {response.ReasonPhrase}"
                        };
                    }
                }
                catch (HttpRequestException e)
                {
                    // Network and TLS failures that surface as HttpRequestException are folded
                    // into a failed response rather than thrown.
                    return new ServiceResponse
                    {
                        IsSuccess = false,
                        ErrorMessage = $"Request exception: " + e.Message
                    };
                }
            }
        }

        /// <summary>
        /// Sends a GET to RequestUri and wraps the result the same way as the POST above, with the
        /// same certificate handling.
        /// </summary>
        public static async Task<ServiceResponse> SendGetRequestAsync(ServiceRequest request)
        {
            HttpClientHandler handler = new HttpClientHandler();
            if (request.Certificate != null)
            {
                handler.ClientCertificates.Add(request.Certificate);
            }
            using (var localClient = new HttpClient(handler))
            {

                try
                {
                    if (!string.IsNullOrWhiteSpace(request.Method))
                    {
                        // Method is still sent as a SOAPAction header, even on a GET.
                        localClient.DefaultRequestHeaders.Add("SOAPAction", request.Method);
                    }

                    if (!string.IsNullOrWhiteSpace(request.ContentType))
                    {
                        // Here ContentType is sent as an Accept header, because a GET carries no
                        // body to label.
                        localClient.DefaultRequestHeaders.Accept.Add(
                        new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue(request.ContentType));
                    }

                    var serviceUrl = request.RequestUri;

                    var response = await localClient.GetAsync(serviceUrl);

                    if (response.IsSuccessStatusCode)
                    {
                        var responseContent = await response.Content.ReadAsStringAsync();
                        return new ServiceResponse
                        {
                            IsSuccess = true,
                            Body = responseContent
                        };
                    }
                    else
                    {
                        return new ServiceResponse
                        {
                            IsSuccess = false,
                            ErrorMessage = $"Server error (HTTP {response.StatusCode}): {response.ReasonPhrase}"
                        };
                    }
                }
                catch (HttpRequestException e)
                {
                    return new ServiceResponse
                    {
                        IsSuccess = false,
                        ErrorMessage = $"Request exception: " + e.Message
                    };
                }
            }
        }

        /// <summary>
        /// Fills a fixed SOAP 1.2 request template with one identifier element and returns the XML
        /// text.
        /// </summary>
        public static string GetRequestV3Envelope(string plate)
        {
            // The {0} placeholder is filled by string.Format, so any other braces added to this
            // template would have to be doubled.
            string envelopeStringOriginal = @"<soap:Envelope xmlns:soap=""http://www.w3.org/2003/05/soap-envelope"" xmlns:ns2=""http://registry.example/srvc/getregistrationstatus/v3_0/"">
                       <soap:Header />
                       <soap:Body>
                          <ns2:GetRegistrationStatusexecuteRequest1>
                             <CallerReference>001</CallerReference>
                             <OnBehalfOfUserId>tester</OnBehalfOfUserId>
                             <UserId>oakton</UserId>
                             {0}

                          </ns2:GetRegistrationStatusexecuteRequest1>
                       </soap:Body>
                    </soap:Envelope>
                    ";
            // The value goes into a VinNo element, even though the parameter is named plate.
            string plateNoString = "<VinNo>{0}</VinNo>";
            // The value is upper-cased and has its spaces removed before it is inserted, so "ab 12
            // cd" becomes AB12CD; a null plate throws a NullReferenceException at ToUpper.
            return string.Format(envelopeStringOriginal, string.Format(plateNoString, plate.ToUpper().Replace(" ", "")));
        }
        // Generic SOAP POST
        public static async Task<Resp> SendSoapRequestAsync<Req, Resp>(string url, Req request, X509Certificate2 certificate = null)
        {
            try
            {
                // The serializer output has no XML declaration, so it can sit directly inside the
                // Body element.
                var requestXml = SerializeToSoapXml(request);
                // The soap prefix is bound to the 2003/05 envelope namespace, which marks the
                // message as SOAP 1.2.
                var req = $@"<soap:Envelope xmlns:soap=""http://www.w3.org/2003/05/soap-envelope""><soap:Body>{requestXml}</soap:Body></soap:Envelope>";
                byte[] byteArray = Encoding.UTF8.GetBytes(req);

                // Create a request using a URL that can receive a post. 
                HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(url);
                webRequest.Method = "POST";

                // application/soap+xml is the SOAP 1.2 media type, which matches the envelope
                // namespace above.
                webRequest.ContentType = "application/soap+xml";
                // ContentLength is the UTF-8 byte count, not the string length, so non-ASCII
                // characters are counted correctly.
                webRequest.ContentLength = byteArray.Length;

                if (certificate != null)
                {
                    webRequest.ClientCertificates.Add(certificate);
                }

                // Get the request stream.   
                try
                {
                    using (Stream resStream = webRequest.GetRequestStream())
                    {
                        // Write the data to the request stream.  
                        resStream.Write(byteArray, 0, byteArray.Length);
                        // Close the Stream object. 
                        resStream.Close();

                    }
                }
                catch (Exception ex)
                {
                    throw;
                }

                try
                {
                    var response = await webRequest.GetResponseAsync();
                    // Get the stream containing content returned by the server.  
                    // The using block ensures the stream is automatically closed.
                    using (Stream dataStream = response.GetResponseStream())
                    {
                        // Open the stream using a StreamReader for easy access.  
                        using (StreamReader reader = new StreamReader(dataStream))
                        {
                            // Read the content.  
                            string data = reader.ReadToEnd();
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw;
                }

            }
            catch (Exception ex)
            {
                throw;
            }
            return default;
        }

        /// <summary>
        /// Builds a SOAP 1.2 envelope with LINQ to XML whose body holds a
        /// GetRegistrationStatusexecuteRequest1 element in the ns2 namespace, with fixed child
        /// values.
        /// </summary>
        public static string CreateSoapEnvelope<Req>(Req request)
        {
            // The child elements are created without a namespace, so they serialize unqualified
            // under the ns2 element, as in the string template above.
            var soapEnvelope = new XDocument(
                   new XDeclaration("1.0", "utf-8", null),
                   new XElement(XNamespace.Get("http://www.w3.org/2003/05/soap-envelope") + "Envelope",
                       new XAttribute(XNamespace.Xmlns + "soap", "http://www.w3.org/2003/05/soap-envelope"),
                       new XAttribute(XNamespace.Xmlns + "ns2", "http://registry.example/srvc/getregistrationstatus/v3_0/"),
                       new XElement(XNamespace.Get("http://www.w3.org/2003/05/soap-envelope") + "Body",
                           new XElement(XNamespace.Get("http://registry.example/srvc/getregistrationstatus/v3_0/") + "GetRegistrationStatusexecuteRequest1",
                               new XElement("CallerReference", "001"),
                               new XElement("OnBehalfOfUserId", "tester"),
                               new XElement("UserId", "oakton"),
                               new XElement("PlateNo", "123456")
                               )
                           )
                       )
                   );
            using (StringWriter stringWriter = new StringWriter())
            {
                // Saving through a StringWriter writes encoding="utf-16" in the declaration,
                // because that is the writer's encoding, in place of the utf-8 given to
                // XDeclaration.
                soapEnvelope.Save(stringWriter);
                return stringWriter.ToString();
            }
        }

        /// <summary>
        /// Serializes any data-contract object to an XML fragment meant to be placed inside a SOAP
        /// Body.
        /// </summary>
        public static string SerializeToSoapXml<T>(T request)
        {

            // The second argument is the root element's local name, not a prefix: a type named Foo
            // gets a root element named ns2Foo in the v3_0 namespace.
            DataContractSerializer serializer = new DataContractSerializer(typeof(T), "ns2" + typeof(T).Name, "http://registry.example/srvc/getregistrationstatus/v3_0/");
            StringBuilder sb = new StringBuilder();
            // The declaration is omitted so the fragment can be embedded, and output is indented;
            // the StringBuilder target produces a UTF-16 string whatever Encoding is set here.
            using (XmlWriter writer = XmlWriter.Create(sb, new XmlWriterSettings { Indent = true, OmitXmlDeclaration = true, NamespaceHandling = NamespaceHandling.OmitDuplicates, Encoding = System.Text.Encoding.UTF8 }))
            {
                serializer.WriteObject(writer, request);
                writer.Flush();
            }

            return sb.ToString();
        }

        /// <summary>
        /// Reads XML into T with the type's default data contract, so the root element must carry
        /// T's contract name and namespace.
        /// </summary>
        public static T DeserializeFromSoapXml<T>(string xml)
        {
            DataContractSerializer deserializer = new DataContractSerializer(typeof(T));
            using (StringReader stringReader = new StringReader(xml))
            using (XmlReader xmlReader = XmlReader.Create(stringReader))
            {
                // XML whose root does not match T's contract makes ReadObject throw a
                // SerializationException.
                return (T)deserializer.ReadObject(xmlReader);
            }
        }
    }
}
