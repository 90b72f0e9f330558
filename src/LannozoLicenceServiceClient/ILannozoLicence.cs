using System;
using System.ServiceModel;

using System.Runtime.Serialization;

namespace WuLiSrvcClient.LannozoLicenceServiceClient
{
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName = "LannozoLicenceServiceClient.ILicenceService")]
    public interface ILicenceService
    {
        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/ILicenceService/GetLicence", ReplyAction = "http://tempuri.org/ILicenceService/GetLicenceResponse")]
        WuLiSrvcClient.LannozoLicenceServiceClient.LannozoLicence GetLicence(WuLiSrvcClient.LannozoLicenceServiceClient.LannozoLicenceKey licenceKey);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/ILicenceService/LogOutLicence", ReplyAction = "http://tempuri.org/ILicenceService/LogOutLicenceResponse")]
        bool LogOutLicence(WuLiSrvcClient.LannozoLicenceServiceClient.LannozoLicenceKey licenceKey);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/ILicenceService/GetLastErrorMessage", ReplyAction = "http://tempuri.org/ILicenceService/GetLastErrorMessageResponse")]
        string GetLastErrorMessage();
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name = "LannozoLicenceKey", Namespace = "http://lannozo.de")]
    public partial class LannozoLicenceKey : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged
    {

        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LicenceKeyPartAField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LicenceKeyPartBField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LicenceSerialNumberField;

        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }

        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LicenceKeyPartA
        {
            get
            {
                return this.LicenceKeyPartAField;
            }
            set
            {
                if ((object.ReferenceEquals(this.LicenceKeyPartAField, value) != true))
                {
                    this.LicenceKeyPartAField = value;
                    this.RaisePropertyChanged("LicenceKeyPartA");
                }
            }
        }

        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LicenceKeyPartB
        {
            get
            {
                return this.LicenceKeyPartBField;
            }
            set
            {
                if ((object.ReferenceEquals(this.LicenceKeyPartBField, value) != true))
                {
                    this.LicenceKeyPartBField = value;
                    this.RaisePropertyChanged("LicenceKeyPartB");
                }
            }
        }

        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LicenceSerialNumber
        {
            get
            {
                return this.LicenceSerialNumberField;
            }
            set
            {
                if ((object.ReferenceEquals(this.LicenceSerialNumberField, value) != true))
                {
                    this.LicenceSerialNumberField = value;
                    this.RaisePropertyChanged("LicenceSerialNumber");
                }
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
