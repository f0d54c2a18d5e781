/*
 * A plain request description read by the HttpHelper senders: target URI, SOAPAction value, media
 * type, body and an optional client certificate.
 */
using System.Security.Cryptography.X509Certificates;

namespace GARDANIA.RegoCheck.Core.Models
{
    public class ServiceRequest
    {
        public string RequestUri { get; set; }
        public string Method { get; set; }
        public string ContentType { get; set; }
        public string Accept { get; set; }
        public string Body { get; set; }
        public X509Certificate2 Certificate { get; set; }
    }
}
