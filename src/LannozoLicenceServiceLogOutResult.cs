namespace WuLiSrvcClient
{
    /// <summary>
    /// The result of a log out: whether the service logged the licence out, and a message that
    /// names the serial number.
    /// </summary>
    public class LannozoLicenceServiceLogOutResult
    {
        public LannozoLicenceServiceLogOutResult(bool isSuccess, string message)
        {
            IsSuccess = isSuccess;
            Message = message;
        }

        public bool IsSuccess { get; }

        public string Message { get; }
    }
}
