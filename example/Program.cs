/*
 * Command-line example that takes a serial number, a licence key, a licence file path and an
 * optional instance name. It requests a licence into that file, then logs the licence out and
 * prints each step's result.
 */
using System;

using log4net.Config;
using WuLiSrvcClient;
using WuLiTools.Application;

namespace Example
{
    /// <summary>
    /// Gets a licence from the service and logs it out again.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            // With fewer than three arguments it prints the usage line and exits with code 1.
            if (args.Length < 3)
            {
                Console.WriteLine("Usage: Example <serialNumber> <licenceKey> <licenceFile> [instanceName]");
                return 1;
            }

            XmlConfigurator.Configure();
            // Set before the key container is built, because the tests show the instance name is
            // folded into the hardware key.
            ApplicationContext.ApplicationLaunchArgs.InstanceName = args.Length > 3 ? args[3] : null;

            using (var service = new LannozoLicenceService(() => false, () => false))
            {
                var keyContainer = LannozoLicenceService.CreateLannozoLicenceServiceKeyContainer(args[0], args[1]);
                Console.WriteLine($"Hardware key: {keyContainer.Key.LicenceKeyPartB}");

                // A failed GetLicence is printed, not rethrown, so the log out below still runs.
                try
                {
                    service.GetLicence(args[0], args[1], args[2], null);
                    Console.WriteLine($"Licence file written: {args[2]}");
                }
                catch (Exception ex)
                {
                    Console.WriteLine($"{ex.GetType().Name}: {ex.Message}");
                }

                Console.WriteLine(service.LogOutLicence(keyContainer).Message);
            }

            // Returns 0 even when GetLicence failed.
            return 0;
        }
    }
}
