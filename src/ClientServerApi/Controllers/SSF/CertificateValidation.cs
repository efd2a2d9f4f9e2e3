using System.Net;
using System.Net.Security;

namespace ClientServerApi.Controllers.SSF
{
    /// <summary>
    /// The insurers' certificate check that the SSF/HIB calls set on ServicePointManager: a
    /// certificate is taken when it has no policy errors. Registered once, however many requests
    /// ask for it.
    /// </summary>
    public static class CertificateValidation
    {
        private static readonly object Lock = new object();
        private static readonly RemoteCertificateValidationCallback Callback = (sender, cert, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;

        public static void Register()
        {
            lock (Lock)
            {
                ServicePointManager.ServerCertificateValidationCallback -= Callback;
                ServicePointManager.ServerCertificateValidationCallback += Callback;
            }
        }
    }
}
