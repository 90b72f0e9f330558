/*
 * Integration tests that host an ILicenceService at a local address and call it through
 * LannozoLicenceService. They check refusals, reuse or log out of an old key container, log out
 * results, the last error message, and the expiry decision. Each test opens its own host; Dispose
 * disposes the client service, closes the host and deletes the licence file.
 */
using System;
using System.IO;
using System.ServiceModel;

using LicenceServer;
using WuLiSrvcClient.LannozoLicenceServiceClient;
using Xunit;

namespace WuLiSrvcClient.Tests
{
    /// <summary>
    /// Each test hosts a service at the address of the test's App.config.
    /// </summary>
    public class LannozoLicenceServiceWithServerTests : IDisposable
    {
        /// <summary>
        /// Must match the client endpoint address in the test's App.config, or the calls reach no
        /// host.
        /// </summary>
        private const string Address = "http://localhost:8733/LicenceService";

        /// <summary>
        /// A fresh temporary path for each test instance, because xUnit creates one instance per
        /// test.
        /// </summary>
        private readonly string m_licenceFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".lic");
        private ServiceHost m_host;
        private readonly LannozoLicenceService m_service = new LannozoLicenceService(() => false, () => false);

        /// <summary>
        /// m_host is null when a test fails before opening a host.
        /// </summary>
        public void Dispose()
        {
            m_service.Dispose();
            m_host?.Close();
            File.Delete(m_licenceFile);
        }

        private string RefusalOf(string serialNumber, LannozoLicenceServiceKeyContainer oldKeyContainer = null)
        {
            return Assert.Throws<LannozoLicenceServiceException>(
                () => m_service.GetLicence(serialNumber, "abc", m_licenceFile, oldKeyContainer)).Message;
        }

        [Fact]
        public void RefusedLicenceThrowsServiceMessageAndWritesNoFile()
        {
            m_host = RefusingLicenceService.Open(new RefusingLicenceService(), Address);

            // A refused licence must leave no file behind.
            Assert.Equal("No licence for serial number 'SN-1'.", RefusalOf("SN-1"));
            Assert.False(File.Exists(m_licenceFile));
        }

        [Fact]
        public void OldKeyContainerIsReusedOnSameAddressAndLoggedOutOtherwise()
        {
            m_host = RefusingLicenceService.Open(new RefusingLicenceService(), Address);
            var old = LannozoLicenceService.CreateLannozoLicenceServiceKeyContainer("SN-OLD", "abc");

            // The old container was built on this machine's address, so it is reused and the
            // refusal names its serial number SN-OLD.
            Assert.Contains("SN-OLD", RefusalOf("SN-NEW", old));

            // On a different address, the old container is expected to be logged out and a new key
            // for SN-NEW sent instead.
            old.PhysicalAddress = "AABBCCDDEEFF";
            Assert.Contains("SN-NEW", RefusalOf("SN-NEW", old));
        }

        [Fact]
        public void RefusedLogOutIsReturnedAsFalseResult()
        {
            m_host = RefusingLicenceService.Open(new RefusingLicenceService(), Address);

            var result = m_service.LogOutLicence(LannozoLicenceService.CreateLannozoLicenceServiceKeyContainer("SN-1", "abc"));

            Assert.False(result.IsSuccess);
            Assert.Contains("SN-1", result.Message);
        }

        [Fact]
        public void LastErrorMessageIsTheLastRefusal()
        {
            m_host = RefusingLicenceService.Open(new RefusingLicenceService(), Address);
            string refusal = RefusalOf("SN-1");

            // The default constructor takes the endpoint from App.config. The host's single
            // service instance keeps the message from the earlier call.
            using (var client = new LicenceServiceClient())
            {
                Assert.Equal(refusal, client.GetLastErrorMessage());
            }
        }

        [Fact]
        public void RefusalIsExpiredOnlyWhenGueltigBisIsBeforeToday()
        {
            // A GueltigBis of yesterday makes the refusal an expired exception, whose message is
            // the service's ErrorMessage.
            var service = new DatedRefusalService() { GueltigBis = DateTime.UtcNow.Date.AddDays(-1) };
            m_host = RefusingLicenceService.Open(service, Address);

            var expired = Assert.Throws<LannozoLicenceServiceLicenceExpiredException>(
                () => m_service.GetLicence("SN-1", "abc", m_licenceFile, null));
            Assert.Equal("Expired.", expired.Message);

            // A GueltigBis of today is not before today, so the same refusal becomes a plain
            // LannozoLicenceServiceException.
            service.GueltigBis = DateTime.UtcNow.Date;
            Assert.Equal("Expired.", RefusalOf("SN-1"));
        }

        /// <summary>
        /// Refuses with a GueltigBis; answers no valid licence.
        /// </summary>
        [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
        private class DatedRefusalService : ILicenceService
        {
            /// <summary>
            /// Settable between calls because the host serves this one instance.
            /// </summary>
            public DateTime GueltigBis { get; set; }

            public LannozoLicence GetLicence(LannozoLicenceKey licenceKey)
            {
                return new LannozoLicence() { LicenceValid = false, ErrorMessage = "Expired.", GueltigBis = GueltigBis };
            }

            public bool LogOutLicence(LannozoLicenceKey licenceKey) => false;

            public string GetLastErrorMessage() => string.Empty;
        }
    }
}
