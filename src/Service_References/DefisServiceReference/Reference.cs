namespace Defis.ServiceClient.DefisServiceReference {
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class DefiServerServiceClient : System.ServiceModel.ClientBase<IDefiServerService>, IDefiServerService {
        
        public DefiServerServiceClient() {
        }
        
        public DefiServerServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public DefiServerServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public DefiServerServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public DefiServerServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public string IntegrateStream(string _streamType, string _streamContent) {
            return base.Channel.IntegrateStream(_streamType, _streamContent);
        }
        
        public string IntegrateEncapsulatedStream(string _xmlEncapsulatedStream) {
            return base.Channel.IntegrateEncapsulatedStream(_xmlEncapsulatedStream);
        }
        
        public string ReadNews(string _beginDate, string _endDate) {
            return base.Channel.ReadNews(_beginDate, _endDate);
        }
    }
}

namespace Defis.ServiceClient.DefisServiceReference {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="DefisServiceReference.IDefiServerService")]
    public interface IDefiServerService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDefiServerService/IntegrateStream", ReplyAction="http://tempuri.org/IDefiServerService/IntegrateStreamResponse")]
        string IntegrateStream(string _streamType, string _streamContent);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDefiServerService/IntegrateEncapsulatedStream", ReplyAction="http://tempuri.org/IDefiServerService/IntegrateEncapsulatedStreamResponse")]
        string IntegrateEncapsulatedStream(string _xmlEncapsulatedStream);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDefiServerService/ReadNews", ReplyAction="http://tempuri.org/IDefiServerService/ReadNewsResponse")]
        string ReadNews(string _beginDate, string _endDate);
    }
}
