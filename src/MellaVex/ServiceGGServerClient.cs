namespace ZenviNia.MellaVex {
    using System.ServiceModel;


    /// <summary>
    /// ServiceGGServer
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class ServiceGGServerClient : System.ServiceModel.ClientBase<IServiceGGServer>, IServiceGGServer {
        public ServiceGGServerClient() {
        }
        public ServiceGGServerClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        public ServiceGGServerClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        public ServiceGGServerClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        public ServiceGGServerClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        public string LicenseRequest(string client, string xmlString, string appName, string userName) {
            return base.Channel.LicenseRequest(client, xmlString, appName, userName);
        }
    }
}
