/*
 * Tests LannozoLicenceServiceKeyContainer's equality and hash code over its four fields.
 */
using System;

using WuLiSrvcClient.LannozoLicenceServiceClient;
using Xunit;

namespace WuLiSrvcClient.Tests
{
    public class LannozoLicenceServiceKeyContainerTests
    {
        private static readonly DateTime Created = new DateTime(2026, 1, 2, 3, 4, 5, DateTimeKind.Utc);
        /// <summary>
        /// One shared key. A fresh LannozoLicenceKey() has the same default values, so the second
        /// case below expects Key to be compared by reference.
        /// </summary>
        private static readonly LannozoLicenceKey Key = new LannozoLicenceKey();

        private static LannozoLicenceServiceKeyContainer Container(
            DateTime created, LannozoLicenceKey key, string licenceKey = "abc", string physicalAddress = "001122334455")
        {
            return new LannozoLicenceServiceKeyContainer()
            {
                CreatedUTC = created, Key = key, LicenceKey = licenceKey, PhysicalAddress = physicalAddress
            };
        }

        [Fact]
        public void EqualWithSameHashCodeWhenAllFieldsAreTheSame()
        {
            var a = Container(Created, Key);
            var b = Container(Created, Key);

            // The cast selects the Equals(object) overload.
            Assert.True(a.Equals((object)b));
            Assert.Equal(a.GetHashCode(), b.GetHashCode());
        }

        [Fact]
        public void NotEqualWhenOneFieldDiffersOrToNull()
        {
            var a = Container(Created, Key);

            Assert.False(a.Equals(Container(Created.AddSeconds(1), Key)));
            Assert.False(a.Equals(Container(Created, new LannozoLicenceKey())));
            // "abc" against "ABC": expects LicenceKey to be compared case-sensitively.
            Assert.False(a.Equals(Container(Created, Key, licenceKey: "ABC")));
            Assert.False(a.Equals(Container(Created, Key, physicalAddress: "001122334466")));
            // Comparing with null must give false rather than throw.
            Assert.False(a.Equals(null));
        }
    }
}
