namespace WuLiSrvcClient.LannozoLicenceServiceClient
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name = "LannozoLicence", Namespace = "http://lannozo.de")]
    public partial class LannozoLicence : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged
    {

        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int AnzahlLizenzenField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ErrorMessageField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> GueltigBisField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LicenceDataField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool LicenceValidField;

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
        public int AnzahlLizenzen
        {
            get
            {
                return this.AnzahlLizenzenField;
            }
            set
            {
                if ((this.AnzahlLizenzenField.Equals(value) != true))
                {
                    this.AnzahlLizenzenField = value;
                    this.RaisePropertyChanged("AnzahlLizenzen");
                }
            }
        }

        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ErrorMessage
        {
            get
            {
                return this.ErrorMessageField;
            }
            set
            {
                if ((object.ReferenceEquals(this.ErrorMessageField, value) != true))
                {
                    this.ErrorMessageField = value;
                    this.RaisePropertyChanged("ErrorMessage");
                }
            }
        }

        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> GueltigBis
        {
            get
            {
                return this.GueltigBisField;
            }
            set
            {
                if ((this.GueltigBisField.Equals(value) != true))
                {
                    this.GueltigBisField = value;
                    this.RaisePropertyChanged("GueltigBis");
                }
            }
        }

        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LicenceData
        {
            get
            {
                return this.LicenceDataField;
            }
            set
            {
                if ((object.ReferenceEquals(this.LicenceDataField, value) != true))
                {
                    this.LicenceDataField = value;
                    this.RaisePropertyChanged("LicenceData");
                }
            }
        }

        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool LicenceValid
        {
            get
            {
                return this.LicenceValidField;
            }
            set
            {
                if ((this.LicenceValidField.Equals(value) != true))
                {
                    this.LicenceValidField = value;
                    this.RaisePropertyChanged("LicenceValid");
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
