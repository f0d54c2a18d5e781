using System;
using System.IO;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;

namespace GARDANIA.RegoCheck.Core.Helpers
{
    /// <summary>
    /// Helper class for actions rtelated to certificates
    /// </summary>
    public static class CertificateHelper
    {
        /// <summary>
        /// Returns a X509Certificate2 certificate based on the arguments passed.
        /// </summary>
        /// <param name="certificateFileName">The certificate file name, embedded in the Certificates folder of this assembly.
        /// Eg if TestCert.pfx is the certificate file name and the assembly is named Test.Core.1 then the resource loaded is 
        /// Test.Core.1.Certificates.TestCert.pfx</param>
        /// <param name="certificatePassword">The password for the certificate.</param>
        /// <returns></returns>
        /// <exception cref="System.IO.FileNotFoundException"></exception>
        public static X509Certificate2 GetCertificate(string certificateFileName, string certificatePassword)
        {

            // With an assembly named Test.Core and file TestCert.pfx, the resource looked up is
            // Test.Core.Certificates.TestCert.pfx.
            var assembly = typeof(CertificateHelper).Assembly;
            string fullName = $"{assembly.GetName().Name}.Certificates.{certificateFileName}";
            using (Stream resourceStream = assembly.GetManifestResourceStream(fullName))
            {
                // A missing resource is reported as FileNotFoundException carrying the full
                // resource name, so the caller can see the exact name tried.
                if (resourceStream == null)
                {
                    throw new System.IO.FileNotFoundException("Certificate file not found in the embedded resources.", fullName);
                }
                // The buffer is sized to the whole resource, so the stream must report its Length.
                byte[] certBytes = new byte[resourceStream.Length];
                resourceStream.Read(certBytes, 0, certBytes.Length);

                try
                {
                    return new X509Certificate2(certBytes, certificatePassword, X509KeyStorageFlags.DefaultKeySet);
                }
                catch (System.Security.Cryptography.CryptographicException ex)
                {
                    // The message is logged and then the original exception is rethrown with its
                    // stack intact.
                    Console.WriteLine("Error loading certificate: " + ex.Message);
                    throw;
                }
            }
        }

        /// <summary>
        /// Determine if the state "service certificate" (not the app cert) can be used
        /// </summary>
        /// <param name="cert"></param>
        /// <returns></returns>
        public static bool CanUseForRegoCheck(X509Certificate2 cert)
        {
            // Check certificate validity
            if (cert.NotAfter < DateTime.Now || cert.NotBefore > DateTime.Now)
                return false;

            // Only the validity window is checked against local time; the chain and key usage are
            // not.
            return true;
        }
    }
}
