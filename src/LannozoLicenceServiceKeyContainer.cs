/*
 * Holds the key sent to the service together with the raw licence key, the physical address it was
 * built from and its creation time, so GetLicence can later see whether the machine's address
 * changed. Equality and hashing use all four values.
 */
using System;
using System.Collections.Generic;

using WuLiSrvcClient.LannozoLicenceServiceClient;

namespace WuLiSrvcClient
{
    public class LannozoLicenceServiceKeyContainer : IEquatable<LannozoLicenceServiceKeyContainer>
    {
        private string m_physicalAddress;

        public LannozoLicenceServiceKeyContainer()
        {
        }

        public LannozoLicenceKey Key { get; set; }

        /// <summary>
        /// Set when the object is constructed, so containers built at different moments differ
        /// under Equals even with identical keys.
        /// </summary>
        public DateTime CreatedUTC { get; set; } = DateTime.UtcNow;

        public string LicenceKey { get; set; }

        public string PhysicalAddress
        {
            set
            {
                m_physicalAddress = value;
            }

            get
            {
                return m_physicalAddress;
            }
        }

        /// <summary>
        /// Compares CreatedUTC, PhysicalAddress, LicenceKey and Key in turn and stops at the first
        /// difference; a null PhysicalAddress, LicenceKey or Key on the other container throws
        /// NullReferenceException instead of returning false.
        /// </summary>
        public bool Equals(LannozoLicenceServiceKeyContainer other)
        {
            var result = true;

            if (other == null)
            {
                result = false;
            }
            else if (!other.CreatedUTC.Equals(this.CreatedUTC))
            {
                result = false;
            }
            else if (!other.PhysicalAddress.Equals(this.PhysicalAddress))
            {
                result = false;
            }
            else if (!other.LicenceKey.Equals(this.LicenceKey))
            {
                result = false;
            }
            else if (!other.Key.Equals(this.Key))
            {
                result = false;
            }

            return result;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as LannozoLicenceServiceKeyContainer);
        }

        /// <summary>
        /// Combines the same four fields as Equals; EqualityComparer.Default accepts null values
        /// here.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = -204804102;
            hashCode = hashCode * -1521134295 + CreatedUTC.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<LannozoLicenceKey>.Default.GetHashCode(Key);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(LicenceKey);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(PhysicalAddress);
            return hashCode;
        }
    }
}
