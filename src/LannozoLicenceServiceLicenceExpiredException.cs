/*
 * Signals that the service refused a licence whose validity date lies before the current UTC date;
 * GetLicence lets it pass its handlers unchanged, so callers can react to expiry on its own. The
 * constructors follow the usual exception pattern, including serialization.
 */
using System;
using System.Runtime.Serialization;

namespace WuLiSrvcClient
{
    /// <summary>
    /// Derives from Exception, not LannozoLicenceServiceException, so catching that type does not
    /// catch expiry.
    /// </summary>
    [Serializable]
    public class LannozoLicenceServiceLicenceExpiredException : Exception
    {
        public LannozoLicenceServiceLicenceExpiredException()
        {
        }

        public LannozoLicenceServiceLicenceExpiredException(string message)
            : base(message)
        {
        }

        public LannozoLicenceServiceLicenceExpiredException(string message, Exception inner)
            : base(message, inner)
        {
        }

        protected LannozoLicenceServiceLicenceExpiredException(
            SerializationInfo info,
            StreamingContext context) : base(info, context)
        {
        }
    }
}
