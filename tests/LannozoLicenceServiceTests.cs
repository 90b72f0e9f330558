/*
 * Unit tests of LannozoLicenceService that need no running server. They cover the key container's
 * hashes, the rejection of null hooks, the expired and general test hooks, how ProxySettings.xml
 * is applied to the process-wide proxy, and calls after Dispose. Tests that set ApplicationContext
 * or the proxy change process-wide state, so they restore it afterwards.
 */
using System;
using System.IO;
using System.Net;

using WuLiSrvcClient.LannozoLicenceServiceClient;
using WuLiTools;
using WuLiTools.Application;
using Xunit;

// The tests host services on one address and change the process-wide proxy.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WuLiSrvcClient.Tests
{
    public class LannozoLicenceServiceTests
    {
        /// <summary>
        /// The lambdas capture the flags, so each hook always answers with the flag given here.
        /// </summary>
        private static LannozoLicenceService CreateService(bool expired = false, bool general = false)
        {
            return new LannozoLicenceService(() => expired, () => general);
        }

        [Fact]
        public void KeyContainerCarriesHashesOfAddressInstanceAndLicenceKey()
        {
            // Computes the address the same way the service is expected to, via the first physical
            // address.
            string address = new PhysicalAddressList().GetFirstAddress().ToString();

            var container = LannozoLicenceService.CreateLannozoLicenceServiceKeyContainer("SN-1", "abc");

            Assert.Equal(MD5Cryptor.GenerateHashKey(address), container.Key.LicenceKeyPartB);
            // Part A is the MD5 of the upper-cased licence key, so "abc" and "ABC" give the same
            // part A.
            Assert.Equal(MD5Cryptor.GenerateHashKey("ABC"), container.Key.LicenceKeyPartA);
            Assert.Equal(container.Key.LicenceKeyPartA,
                LannozoLicenceService.CreateLannozoLicenceServiceKeyContainer("SN-1", "ABC").Key.LicenceKeyPartA);
            Assert.Equal("SN-1", container.Key.LicenceSerialNumber);
            Assert.Equal("abc", container.LicenceKey);
            Assert.Equal(address, container.PhysicalAddress);

            // With instance name "B", part B becomes the hash of the address plus "-I:B", for
            // example "001122334455-I:B".
            ApplicationContext.ApplicationLaunchArgs.InstanceName = "B";
            try
            {
                Assert.Equal(MD5Cryptor.GenerateHashKey(address + "-I:B"),
                    LannozoLicenceService.CreateLannozoLicenceServiceKeyContainer("SN-1", "abc").Key.LicenceKeyPartB);
            }
            finally
            {
                // ApplicationContext is static, so the name is reset even when an assertion fails,
                // leaving the other tests unaffected.
                ApplicationContext.ApplicationLaunchArgs.InstanceName = null;
            }
        }

        [Fact]
        public void NullHookIsRejected()
        {
            Assert.Throws<ArgumentNullException>(() => new LannozoLicenceService(null, () => false));
            Assert.Throws<ArgumentNullException>(() => new LannozoLicenceService(() => false, null));
        }

        /// <summary>
        /// Both calls are expected to wrap the hook's test exception in a
        /// LannozoLicenceServiceException. No host is open here, so the hook must fire before any
        /// service call.
        /// </summary>
        [Fact]
        public void GeneralHookThrowsWrappedTestExceptionBeforeTheServiceIsContacted()
        {
            using (var service = CreateService(general: true))
            {
                var container = LannozoLicenceService.CreateLannozoLicenceServiceKeyContainer("SN-1", "abc");

                var getError = Assert.Throws<LannozoLicenceServiceException>(
                    () => service.GetLicence("SN-1", "abc", "licence.lic", null));
                Assert.Equal("This Exception is thrown for testing purposes.", getError.InnerException.Message);

                var logOutError = Assert.Throws<LannozoLicenceServiceException>(() => service.LogOutLicence(container));
                Assert.Equal("This Exception is thrown for testing purposes.", logOutError.InnerException.Message);
            }
        }

        [Fact]
        public void ExpiredHookThrowsExpiredExceptionUnchanged()
        {
            using (var service = CreateService(expired: true))
            {
                // Unlike the general hook, the expired exception is expected to come through
                // unwrapped, so it has no inner exception.
                var error = Assert.Throws<LannozoLicenceServiceLicenceExpiredException>(
                    () => service.GetLicence("SN-1", "abc", "licence.lic", null));
                Assert.Null(error.InnerException);
            }
        }

        [Fact]
        public void ProxySettingsAreAppliedBeforeEachCall()
        {
            string settingsFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ProxySettings.xml");
            var target = new Uri("http://lannozo.example/");
            // Written where ProxySettings.Load looks, so the service's next call reads these
            // values.
            File.WriteAllText(settingsFile,
                "<ProxySettings><UseDefaultProxy>false</UseDefaultProxy><ProxyUri>http://localhost:3128/</ProxyUri>" +
                "<BypassOnLocal>true</BypassOnLocal><UserName>user</UserName><Passwort>secret</Passwort>" +
                "<Domain>lannozo</Domain></ProxySettings>");
            try
            {
                // The general hook makes the call fail, yet the proxy is already expected to be
                // set, so the settings are applied before the hook is checked.
                using (var service = CreateService(general: true))
                {
                    Assert.Throws<LannozoLicenceServiceException>(() => service.GetLicence("SN-1", "abc", "licence.lic", null));

                    // xUnit's IsType requires exactly WebProxy. The property is process-wide,
                    // which is why test parallelization is disabled.
                    var proxy = Assert.IsType<WebProxy>(WebRequest.DefaultWebProxy);
                    Assert.Equal(new Uri("http://localhost:3128/"), proxy.Address);
                    Assert.True(proxy.BypassProxyOnLocal);
                    var credentials = Assert.IsType<NetworkCredential>(proxy.Credentials);
                    Assert.Equal("user", credentials.UserName);
                    Assert.Equal("secret", credentials.Password);
                    Assert.Equal("lannozo", credentials.Domain);

                    // Without the file, Load returns the defaults, where UseDefaultProxy is true.
                    File.Delete(settingsFile);
                    Assert.Throws<LannozoLicenceServiceException>(() => service.GetLicence("SN-1", "abc", "licence.lic", null));

                    Assert.NotSame(proxy, WebRequest.DefaultWebProxy);
                    // After the defaults are applied, a new proxy is expected that routes the
                    // target the same way the system proxy does.
                    Assert.Equal(WebRequest.GetSystemWebProxy().GetProxy(target), WebRequest.DefaultWebProxy.GetProxy(target));
                }
            }
            finally
            {
                // Leaves later tests with the defaults. File.Delete does nothing when the file is
                // already gone.
                File.Delete(settingsFile);
            }
        }

        [Fact]
        public void GetLicenceFailsAfterDispose()
        {
            var service = CreateService();
            service.Dispose();

            // After Dispose the call is expected to fail with exactly
            // LannozoLicenceServiceException.
            Assert.Throws<LannozoLicenceServiceException>(() => service.GetLicence("SN-1", "abc", "licence.lic", null));
        }
    }
}
