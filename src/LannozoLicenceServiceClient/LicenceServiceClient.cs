namespace WuLiSrvcClient.LannozoLicenceServiceClient
{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class LicenceServiceClient : System.ServiceModel.ClientBase<WuLiSrvcClient.LannozoLicenceServiceClient.ILicenceService>, WuLiSrvcClient.LannozoLicenceServiceClient.ILicenceService
    {

        public LicenceServiceClient()
        {
        }

        public LicenceServiceClient(string endpointConfigurationName) :
                base(endpointConfigurationName)
        {
        }

        public LicenceServiceClient(string endpointConfigurationName, string remoteAddress) :
                base(endpointConfigurationName, remoteAddress)
        {
        }

        public LicenceServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) :
                base(endpointConfigurationName, remoteAddress)
        {
        }

        public LicenceServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
                base(binding, remoteAddress)
        {
        }

        public WuLiSrvcClient.LannozoLicenceServiceClient.LannozoLicence GetLicence(WuLiSrvcClient.LannozoLicenceServiceClient.LannozoLicenceKey licenceKey)
        {
            return base.Channel.GetLicence(licenceKey);
        }

        public bool LogOutLicence(WuLiSrvcClient.LannozoLicenceServiceClient.LannozoLicenceKey licenceKey)
        {
            return base.Channel.LogOutLicence(licenceKey);
        }

        public string GetLastErrorMessage()
        {
            return base.Channel.GetLastErrorMessage();
        }
    }
}
