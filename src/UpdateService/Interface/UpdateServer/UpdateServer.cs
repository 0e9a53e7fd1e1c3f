namespace Tobii.UpdateService.Interface.UpdateServer {
    /// <summary>
    /// Update class containing information about an update.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="Update", Namespace="http://schemas.datacontract.org/2004/07/Tobii.UpdateService")]
    public partial class Update : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DescriptionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string VersionField;

        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        /// <summary>
        /// Description of the update.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Description {
            get {
                return this.DescriptionField;
            }
            set {
                if ((object.ReferenceEquals(this.DescriptionField, value) != true)) {
                    this.DescriptionField = value;
                    this.RaisePropertyChanged("Description");
                }
            }
        }
        
        /// <summary>
        /// Name of the update.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name {
            get {
                return this.NameField;
            }
            set {
                if ((object.ReferenceEquals(this.NameField, value) != true)) {
                    this.NameField = value;
                    this.RaisePropertyChanged("Name");
                }
            }
        }
        
        /// <summary>
        /// Version of the update.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Version {
            get {
                return this.VersionField;
            }
            set {
                if ((object.ReferenceEquals(this.VersionField, value) != true)) {
                    this.VersionField = value;
                    this.RaisePropertyChanged("Version");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="UpdateErrorCode", Namespace="http://schemas.datacontract.org/2004/07/Tobii.UpdateService")]
    public enum UpdateErrorCode {
        
        /// <summary>
        /// No Error
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NoError = 0,
        
        /// <summary>
        /// An error occured while transferring update
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TransferError = 1,
        
        /// <summary>
        /// A error occured while installing the update
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InstallError = 2,
        
        /// <summary>
        /// Unknown Error
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UnknownError = 3,
    }
    
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://Tobii.UpdateService", ConfigurationName="UpdateServer.IUpdateServer", CallbackContract=typeof(IUpdateServerCallback))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface IUpdateServer {
        
        /// <summary>
        /// Call this method to begin update process.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://Tobii.UpdateService/IUpdateServer/BeginUpdate", ReplyAction="http://Tobii.UpdateService/IUpdateServer/BeginUpdateResponse")]
        void BeginUpdate();
        
        /// <summary>
        /// Call this method to begin update process.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://Tobii.UpdateService/IUpdateServer/BeginUpdate", ReplyAction="http://Tobii.UpdateService/IUpdateServer/BeginUpdateResponse")]
        System.Threading.Tasks.Task BeginUpdateAsync();
        
        /// <summary>
        /// Call this method to search for available updates. OnGetAvailableUpdatesCompleted will be called 
        /// with the result.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://Tobii.UpdateService/IUpdateServer/BeginGetAvailableUpdates", ReplyAction="http://Tobii.UpdateService/IUpdateServer/BeginGetAvailableUpdatesResponse")]
        void BeginGetAvailableUpdates();
        
        /// <summary>
        /// Call this method to search for available updates. OnGetAvailableUpdatesCompleted will be called 
        /// with the result.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://Tobii.UpdateService/IUpdateServer/BeginGetAvailableUpdates", ReplyAction="http://Tobii.UpdateService/IUpdateServer/BeginGetAvailableUpdatesResponse")]
        System.Threading.Tasks.Task BeginGetAvailableUpdatesAsync();
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface IUpdateServerCallback {
        
        /// <summary>
        /// Is called when the update process has been completed.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://Tobii.UpdateService/IUpdateServer/OnUpdateCompleted")]
        void OnUpdateCompleted(UpdateStatus status);
        
        /// <summary>
        /// Callback method triggered when completed search for updates. No-updates are considered a success, and in that case
        /// the list of available updates will be empty.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://Tobii.UpdateService/IUpdateServer/OnGetAvailableUpdatesCompleted")]
        void OnGetAvailableUpdatesCompleted(UpdateStatus status);
    }
    
    /// <summary>
    /// UpdateStatus class containing information about the current update status.  It tells the client
    /// if the server have successfully performed the call, or if some error have occured.  The call
    /// GetAvailableUpdate also returns a list of available updates in this struct.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="UpdateStatus", Namespace="http://schemas.datacontract.org/2004/07/Tobii.UpdateService")]
    public partial class UpdateStatus : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private UpdateErrorCode ErrorCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string MessageField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Update[] UpdatesField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        /// <summary>
        /// Status code that describes the status of the last call.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public UpdateErrorCode ErrorCode {
            get {
                return this.ErrorCodeField;
            }
            set {
                if ((this.ErrorCodeField.Equals(value) != true)) {
                    this.ErrorCodeField = value;
                    this.RaisePropertyChanged("ErrorCode");
                }
            }
        }
        
        /// <summary>
        /// If available, this field contains an optional error message.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Message {
            get {
                return this.MessageField;
            }
            set {
                if ((object.ReferenceEquals(this.MessageField, value) != true)) {
                    this.MessageField = value;
                    this.RaisePropertyChanged("Message");
                }
            }
        }
        
        /// <summary>
        /// If the call was successful, this field will be updated with a list over available Updates.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Update[] Updates {
            get {
                return this.UpdatesField;
            }
            set {
                if ((object.ReferenceEquals(this.UpdatesField, value) != true)) {
                    this.UpdatesField = value;
                    this.RaisePropertyChanged("Updates");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    /// <summary>
    /// This class is used to communicate with server in a duplex way.  Use the BeginUpdate or BeginGetAvailableUpdates to communicate. The system will
    /// report back using the IUpdateServerCallback interface.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class UpdateServerClient : System.ServiceModel.DuplexClientBase<IUpdateServer>, IUpdateServer {
        
        public UpdateServerClient(System.ServiceModel.InstanceContext callbackInstance) : 
                base(callbackInstance) {
        }
        
        public UpdateServerClient(System.ServiceModel.InstanceContext callbackInstance, string endpointConfigurationName) : 
                base(callbackInstance, endpointConfigurationName) {
        }
        
        public UpdateServerClient(System.ServiceModel.InstanceContext callbackInstance, string endpointConfigurationName, string remoteAddress) : 
                base(callbackInstance, endpointConfigurationName, remoteAddress) {
        }
        
        public UpdateServerClient(System.ServiceModel.InstanceContext callbackInstance, string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(callbackInstance, endpointConfigurationName, remoteAddress) {
        }
        
        public UpdateServerClient(System.ServiceModel.InstanceContext callbackInstance, System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(callbackInstance, binding, remoteAddress) {
        }
        
        /// <summary>
        /// Call this method to begin update process.
        /// </summary>
        public void BeginUpdate() {
            base.Channel.BeginUpdate();
        }
        
        /// <summary>
        /// Call this method to begin update process.
        /// </summary>
        public System.Threading.Tasks.Task BeginUpdateAsync() {
            return base.Channel.BeginUpdateAsync();
        }
        
        /// <summary>
        /// Call this method to search for available updates. OnGetAvailableUpdatesCompleted will be called 
        /// with the result.
        /// </summary>
        public void BeginGetAvailableUpdates() {
            base.Channel.BeginGetAvailableUpdates();
        }
        
        /// <summary>
        /// Call this method to search for available updates. OnGetAvailableUpdatesCompleted will be called 
        /// with the result.
        /// </summary>
        public System.Threading.Tasks.Task BeginGetAvailableUpdatesAsync() {
            return base.Channel.BeginGetAvailableUpdatesAsync();
        }
    }
}
