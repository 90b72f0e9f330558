/*
 * Exception raised by GetLicence and LogOutLicence for service refusals and wrapped failures; the
 * protected constructor restores an instance during serialization, alongside the three usual ones.
 */
using System;
using System.Runtime.Serialization;

namespace WuLiSrvcClient
{
    [Serializable]
    public class LannozoLicenceServiceException : Exception
    {
        public LannozoLicenceServiceException()
        {
        }

        public LannozoLicenceServiceException(string message)
            : base(message)
        {
        }

        public LannozoLicenceServiceException(string message, Exception inner)
            : base(message, inner)
        {
        }

        protected LannozoLicenceServiceException(
            SerializationInfo info,
            StreamingContext context) : base(info, context)
        {
        }
    }
}
