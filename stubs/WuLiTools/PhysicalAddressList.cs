// Stands in for the maker's WuLiTools library, which can't be had.
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;

namespace WuLiTools
{
    /// <summary>
    /// The physical addresses of the machine's network interfaces, without loopback and empty
    /// ones, best choice first: interfaces that are up before those that are not.
    /// </summary>
    public class PhysicalAddressList
    {
        public PhysicalAddressList()
        {
            PhysicalAddresses = NetworkInterface.GetAllNetworkInterfaces()
                .Where(ni => ni.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                .OrderBy(ni => ni.OperationalStatus == OperationalStatus.Up ? 0 : 1)
                .Select(ni => ni.GetPhysicalAddress())
                .Where(address => address.GetAddressBytes().Length > 0)
                .ToList();
        }

        public List<PhysicalAddress> PhysicalAddresses { get; }

        public PhysicalAddress GetFirstAddress()
        {
            return PhysicalAddresses.Count > 0 ? PhysicalAddresses[0] : PhysicalAddress.None;
        }
    }
}
