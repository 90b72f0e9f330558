/*
 * Requests a licence from a remote WCF licence service, writes the returned licence data to a
 * local file, and can log a licence out again. The machine is identified by a key container
 * holding the serial number, a hash of the upper-cased licence key, and a hash of the machine's
 * first physical address plus any launch instance name. GetLicence compares this container with
 * one stored earlier, and if the address has changed it logs the old one out before requesting.
 * Before each service call, SetProxy replaces the process-wide default web proxy, and two
 * caller-supplied predicates can force an exception at that point. The constructor creates one WCF
 * client, which both calls share until Dispose closes it.
 */
using System;
using System.Net;
using System.Reflection;
using System.Net.NetworkInformation;

using log4net;
using WuLiTools;
using WuLiTools.Application;

using WuLiSrvcClient.LannozoLicenceServiceClient;

namespace WuLiSrvcClient
{
    public class LannozoLicenceService : IDisposable
    {
        /// <summary>
        /// Logger named after this class; ExtendedLogging writes to it only when its debug level is
        /// enabled.
        /// </summary>
        private static readonly ILog m_log =
            LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Created in the constructor, used by GetLicence and LogOutLicence, and closed and set to
        /// null by Dispose.
        /// </summary>
        private LicenceServiceClient m_client;
        private bool m_disposed = false;

        /// <summary>
        /// Both predicates are required and throw ArgumentNullException when missing; they are
        /// evaluated on every service call, and when one returns true that call throws before
        /// reaching the service.
        /// </summary>
        public LannozoLicenceService(
            Func<bool> throwsLannozoLicenceServiceLicenceExpiredExceptionGenerator,
            Func<bool> throwsLannozoLicenceServiceGeneralExceptionGenerator)
        {
            m_client = new LicenceServiceClient();

            ThrowsLannozoLicenceServiceGeneralExceptionGenerator =
                throwsLannozoLicenceServiceGeneralExceptionGenerator ??
                throw new ArgumentNullException(nameof(throwsLannozoLicenceServiceGeneralExceptionGenerator));

            ThrowsLannozoLicenceServiceLicenceExpiredExceptionGenerator =
                throwsLannozoLicenceServiceLicenceExpiredExceptionGenerator ??
                throw new ArgumentNullException(nameof(throwsLannozoLicenceServiceLicenceExpiredExceptionGenerator));
        }

        private Func<bool> ThrowsLannozoLicenceServiceGeneralExceptionGenerator { get; }
        private Func<bool> ThrowsLannozoLicenceServiceLicenceExpiredExceptionGenerator { get; }

        /// <summary>
        /// Builds the identity the service checks: PartA is the hash of the upper-cased licence
        /// key, PartB the hash of the machine text, and the serial number goes in as given. A null
        /// licenceKey throws at ToUpper.
        /// </summary>
        public static LannozoLicenceServiceKeyContainer CreateLannozoLicenceServiceKeyContainer(
            string serialNumber, string licenceKey)
        {
            // any network interface
            PhysicalAddressList physicalAddressList = new PhysicalAddressList();

            // first (key with best choice ranking)
            string physicalAddress = physicalAddressList.GetFirstAddress().ToString();

            // Add instancename if defined.
            string hardwareKeyText = physicalAddress;

            // With physical address 001122334455 and instance name A, the text hashed for PartB is
            // 001122334455-I:A, so instances on one machine get different hardware text; without a
            // name the address alone is hashed.
            string instanceName = ApplicationContext.ApplicationLaunchArgs.InstanceName;
            if (!string.IsNullOrEmpty(instanceName))
                hardwareKeyText += "-I:" + instanceName;

            String hardwareKey = WuLiTools.MD5Cryptor.GenerateHashKey(hardwareKeyText);
            // Upper-casing first makes PartA independent of the letter case in which the licence
            // key was entered.
            String licenceKeyHash = WuLiTools.MD5Cryptor.GenerateHashKey(licenceKey.ToUpper());

            ExtendedLogging(physicalAddressList, hardwareKey);

            var key = new LannozoLicenceKey() { LicenceKeyPartA = licenceKeyHash, LicenceKeyPartB = hardwareKey, LicenceSerialNumber = serialNumber };

            return new LannozoLicenceServiceKeyContainer()
            {
                Key = key,
                LicenceKey = licenceKey,
                PhysicalAddress = physicalAddress
            };
        }

        /// <summary>
        /// Returns the container actually sent to the service, which the caller can pass back later
        /// as oldKeyContainer. Failures leave as LannozoLicenceServiceException, except
        /// LannozoLicenceServiceLicenceExpiredException and DirectoryNotFoundException, which pass
        /// through unchanged.
        /// </summary>
        public LannozoLicenceServiceKeyContainer GetLicence(
            string serialNumber, string licenceKey,
            string localLicenceFileName,
            LannozoLicenceServiceKeyContainer oldKeyContainer)
        {
            try
            {
                var keyContainer =
                    CreateLannozoLicenceServiceKeyContainer(serialNumber, licenceKey);

                if (oldKeyContainer != null)
                {
                    // On the same address the stored container replaces the fresh one, including
                    // its key built from the earlier serial number and licence key, so this call's
                    // arguments are not sent; a null stored PhysicalAddress throws here and ends
                    // up wrapped.
                    if (oldKeyContainer.PhysicalAddress.Equals(
                        keyContainer.PhysicalAddress))
                    {
                        keyContainer = oldKeyContainer;
                    }
                    else
                    {
                        // When the address has changed, the old registration is released before
                        // requesting with the new key; if the service refuses the log-out, that is
                        // only logged and the request continues.
                        m_log.Info("Performing auto logout (reason: physical address changed).");
                        try
                        {
                            var result =
                                LogOutLicence(oldKeyContainer);

                            if (!result.IsSuccess)
                                m_log.Warn(result.Message);
                            else
                                m_log.Info(result.Message);

                            m_log.Info("Auto logout successfully completed (reason: physical address changed).");
                        }
                        catch (Exception ex)
                        {
                            m_log.Warn("Could not auto logout licence (reason: physical address changed).", ex);
                            // A thrown log-out failure aborts the request; because it is already a
                            // LannozoLicenceServiceException, it passes the outer handler
                            // unchanged.
                            throw;
                        }
                    }
                }

                SetProxy();

                // The predicates are checked in this order; the plain exception is wrapped by the
                // last handler, while the expiry exception passes through.
                if (ThrowsLannozoLicenceServiceGeneralExceptionGenerator())
                    throw new Exception("This Exception is thrown for testing purposes.");

                if (ThrowsLannozoLicenceServiceLicenceExpiredExceptionGenerator())
                    throw new LannozoLicenceServiceLicenceExpiredException(
                        "This LannozoLicenceServiceLicenceExpiredException is thrown for testing purposes.");

                var licence = m_client.GetLicence(keyContainer.Key);

                // LicenceData is Base64, and invalid text throws FormatException, which is then
                // wrapped; FileMode.Create replaces any existing file, and the file is written
                // only for a valid licence.
                if (licence.LicenceValid)
                {
                    byte[] licenceData =
                        Convert.FromBase64String(licence.LicenceData);

                    using (var licenceFileStream =
                        new System.IO.FileStream(localLicenceFileName, System.IO.FileMode.Create, System.IO.FileAccess.Write))
                    {
                        licenceFileStream.Write(licenceData, 0, licenceData.Length);
                    }
                }
                else
                {
                    // An invalid licence counts as expired only if GueltigBis is set and lies
                    // before today's UTC date; a date one day earlier gives the expiry exception,
                    // while no date or today's date gives the general one, both carrying the
                    // service's ErrorMessage.
                    if ((licence.GueltigBis != null) &&
                        ((DateTime)licence.GueltigBis < DateTime.UtcNow.Date))
                    {
                        throw new LannozoLicenceServiceLicenceExpiredException(licence.ErrorMessage);
                    }
                    else
                    {
                        throw new LannozoLicenceServiceException(licence.ErrorMessage);
                    }
                }

                return keyContainer;
            }
            catch (LannozoLicenceServiceException)
            {
                throw;
            }
            catch (LannozoLicenceServiceLicenceExpiredException)
            {
                throw;
            }
            catch (System.UnauthorizedAccessException ex)
            {
                // Converted to the service exception carrying only the text; the original is not
                // attached as inner exception.
                throw new LannozoLicenceServiceException("Unauthorized access exception: " + ex.Message);
            }
            catch (System.IO.DirectoryNotFoundException)
            {
                throw;
            }
            catch (Exception ex)
            {
                // Every other failure is logged and wrapped, with the original kept as inner
                // exception.
                m_log.Error(ex);
                throw new LannozoLicenceServiceException(
                    "Error while getting a licence from the lannozo licence web service. See inner exception for details.", ex);
            }
        }

        /// <summary>
        /// Log out a licence from the server.
        /// </summary>
        /// <returns>The result of the log out, with success flag and message.</returns>
        public LannozoLicenceServiceLogOutResult LogOutLicence(LannozoLicenceServiceKeyContainer keyContainer)
        {
            // Every failure, including the test hook, becomes a LannozoLicenceServiceException; a
            // refused log-out is returned as a false result, not thrown.
            try
            {
                // The same proxy setup as GetLicence, so a direct log-out does not depend on an
                // earlier request having set it.
                SetProxy();

                if (ThrowsLannozoLicenceServiceGeneralExceptionGenerator())
                    throw new Exception("This Exception is thrown for testing purposes.");

                var result = m_client.LogOutLicence(keyContainer.Key);
                string message = string.Empty;

                if (result)
                {
                    message = $"The log out process with serialnumber '{keyContainer.Key.LicenceSerialNumber}' " +
                        $"and was successfully completed.";
                }
                else
                {
                    message = $"Could not log out out licence with serialnumber '{keyContainer.Key.LicenceSerialNumber}'.";
                }

                return new LannozoLicenceServiceLogOutResult(result, message);
            }
            catch (Exception ex)
            {
                throw new LannozoLicenceServiceException(
                    "Error while removing the licence from the lannozo licence web service. See inner exception for details.", ex);
            }
        }

        /// <summary>
        /// The flag makes repeated calls no-ops; the client is closed only on the Dispose() path,
        /// and an error from Close is swallowed so disposal completes and the reference is dropped.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!m_disposed)
            {
                if (disposing)
                {
                    if (m_client != null)
                    {
                        try { m_client.Close(); }
                        catch { }
                    }
                }

                m_disposed = true;
                m_client = null;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);      // suppress finalization since dispose has been called
        }

        /// <summary>
        /// Logs the chosen address with its hardware hash, then every listed address with the hash
        /// of its text alone; those lack the instance suffix, so they match the chosen hash only
        /// when no instance name is set.
        /// </summary>
        private static void ExtendedLogging(PhysicalAddressList physicalAddressList,
            string hardwareKey)
        {
            if (m_log.IsDebugEnabled)
            {
                m_log.Debug(@"Start ****************************************************");
                m_log.Debug(string.Format("Selected Key(Phy) {0}, Key(Hash) {1}",
                    physicalAddressList.GetFirstAddress(),
                    hardwareKey));
                m_log.Debug(string.Format("List of all keys (count = {0})",
                    physicalAddressList.PhysicalAddresses.Count));

                foreach (PhysicalAddress physicalAddress in physicalAddressList.PhysicalAddresses)
                {
                    m_log.Debug(string.Format("Key(Phy) {0}, Key(Hash) {1}",
                        physicalAddress,
                        MD5Cryptor.GenerateHashKey(physicalAddress.ToString())));
                }

                m_log.Debug(@"**************************************************** End");
            }
        }

        /// <summary>
        /// Loads the stored settings on each call and replaces WebRequest.DefaultWebProxy, which is
        /// shared by the whole process: either an explicit proxy with the stored credentials and
        /// local-bypass flag, or the system proxy when UseDefaultProxy is set.
        /// </summary>
        private static void SetProxy()
        {
            var pSettings = ProxySettings.Load();

            if (!pSettings.UseDefaultProxy)
            {
                WebRequest.DefaultWebProxy =
                    new WebProxy(pSettings.ProxyUri, pSettings.BypassOnLocal)
                    { Credentials = new NetworkCredential(pSettings.UserName, pSettings.Passwort, pSettings.Domain) };
            }
            else
            {
                // use system settings
                WebRequest.DefaultWebProxy = WebRequest.GetSystemWebProxy();
            }
        }
    }
}
