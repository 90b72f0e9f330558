// A stand-in for the lannozo licence web service that always refuses.
using System;
using System.Configuration;
using System.Threading;

namespace LicenceServer
{
    public static class Program
    {
        /// <summary>
        /// LicenceServer [address]: hosts the refusing service at the address (default: the
        /// setting "address" of App.config) until it is stopped.
        /// </summary>
        public static void Main(string[] args)
        {
            string address = args.Length > 0 ? args[0] : ConfigurationManager.AppSettings["address"];

            using (RefusingLicenceService.Open(new RefusingLicenceService(), address))
            {
                Console.WriteLine($"Licence service stand-in (always refuses) at {address}; stop it with Ctrl+C.");
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
