using System.ServiceModel;
namespace KactusDiscovery
{
    // Abre el canal WCF (net.tcp) hacia el servicio pStServicio del servidor de aplicaciones pStServidor (host:puerto).
    public class ServiceWrapper<T>
    {
        public T Channel { get; private set; }

        public ServiceWrapper(string pStServidor, string pStServicio)
        {
            // The binding must match the server's, which also uses Transport security. The channel
            // connects only on its first call.
            ChannelFactory<T> factory = new ChannelFactory<T>(new NetTcpBinding(SecurityMode.Transport), new EndpointAddress("net.tcp://" + pStServidor + "/" + pStServicio));
            Channel = factory.CreateChannel();
        }
    }
}
