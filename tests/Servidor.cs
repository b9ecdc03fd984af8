using System;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using Xunit;

// El WCF de Mono no abre servidores en paralelo sin riesgo.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
namespace KNmDConcBD.Tests
{
    // Abre el servidor de aplicaciones de stubs/KNmDConcWCF en un puerto libre, una vez por prueba.
    public abstract class Servidor : IDisposable
    {
        protected readonly int Puerto;
        protected ServiceHost Host;
        protected int Login;
        protected object DataOUT;
        protected string Error;

        protected Servidor()
        {
            // Port 0 lets the system pick a free port. Stopping the listener releases it so the
            // host can bind it.
            TcpListener libre = new TcpListener(IPAddress.Loopback, 0);
            libre.Start();
            Puerto = ((IPEndPoint)libre.LocalEndpoint).Port;
            libre.Stop();
            // xUnit creates this class again for each test, so each test gets its own host, and
            // Dispose aborts it.
            Host = KNmDConcWCF.Program.AbrirServidor(Puerto);
        }

        protected KNmDConc Conectar(string pStUsuario = "ana")
        {
            KNmDConc server = new KNmDConc();
            server.Set_Appserver("localhost:" + Puerto, "KNmDConcWCF");
            Login = server.ProgramLogin(new object[] { pStUsuario, "clave" }, out DataOUT, out Error);
            return server;
        }

        // Cierra el servidor, cortando sus conexiones, y lo abre de nuevo en el mismo puerto.
        protected void Caer()
        {
            // Abort, unlike Close, drops open sessions at once, the way a crash would look to the
            // client.
            Host.Abort();
            // Reopening on the same port lets the client reconnect to the same address.
            Host = KNmDConcWCF.Program.AbrirServidor(Puerto);
        }

        public void Dispose()
        {
            Host.Abort();
        }
    }
}
