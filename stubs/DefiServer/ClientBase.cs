// Compile-time stand-in for the .NET Framework's ClientBase<TChannel>: WCF's client for .NET
// has no constructor that takes an endpoint configuration name, and the generated proxy in
// Reference.cs calls them. The stand-in server only implements IDefiServerService and never
// makes that proxy, so this class only lets Reference.cs compile here.
namespace System.ServiceModel
{
    public class ClientBase<TChannel> where TChannel : class
    {
        protected ClientBase()
        {
        }

        protected ClientBase(string endpointConfigurationName)
        {
        }

        protected ClientBase(string endpointConfigurationName, string remoteAddress)
        {
        }

        protected ClientBase(string endpointConfigurationName, EndpointAddress remoteAddress)
        {
        }

        protected ClientBase(Channels.Binding binding, EndpointAddress remoteAddress)
        {
        }

        protected TChannel Channel
        {
            // Unlike WCF's ClientBase, which returns a channel, this throws.
            get { throw new NotSupportedException("The stand-in server makes no client."); }
        }
    }
}
