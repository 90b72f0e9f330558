// A stand-in for the lannozo licence web service that always refuses.
using System;
using System.ServiceModel;

using WuLiSrvcClient.LannozoLicenceServiceClient;

namespace LicenceServer
{
    /// <summary>
    /// Refuses every licence and every log out, and remembers the last refusal's message.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class RefusingLicenceService : ILicenceService
    {
        private string m_lastErrorMessage = string.Empty;

        public LannozoLicence GetLicence(LannozoLicenceKey licenceKey)
        {
            m_lastErrorMessage = $"No licence for serial number '{licenceKey.LicenceSerialNumber}'.";
            Console.WriteLine($"GetLicence: {m_lastErrorMessage}");
            return new LannozoLicence() { LicenceValid = false, ErrorMessage = m_lastErrorMessage };
        }

        public bool LogOutLicence(LannozoLicenceKey licenceKey)
        {
            Console.WriteLine($"LogOutLicence: refused for serial number '{licenceKey.LicenceSerialNumber}'.");
            return false;
        }

        public string GetLastErrorMessage()
        {
            Console.WriteLine($"GetLastErrorMessage: {m_lastErrorMessage}");
            return m_lastErrorMessage;
        }

        /// <summary>
        /// Opens a host for the service on basicHttpBinding at the address.
        /// </summary>
        public static ServiceHost Open(object service, string address)
        {
            var host = new ServiceHost(service);
            host.AddServiceEndpoint(typeof(ILicenceService), new BasicHttpBinding(), address);
            host.Open();
            return host;
        }
    }
}
