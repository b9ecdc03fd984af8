// Stand-in for the Kactus application server, which this library only calls and which is not rebuilt here:
// it serves the contract IKNmDConcWCF over net.tcp, one instance per session, with plain in-memory behaviour.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using KNmDConcBD.ServiceReference;
namespace KNmDConcWCF
{
    public class Program
    {
        public static ServiceHost AbrirServidor(int pIntPuerto)
        {
            ServiceHost host = new ServiceHost(typeof(KNmDConcWCF));
            host.AddServiceEndpoint(typeof(IKNmDConcWCF), new NetTcpBinding(SecurityMode.Transport), "net.tcp://localhost:" + pIntPuerto + "/KNmDConcWCF");
            host.Open();
            return host;
        }

        public static void Main(string[] args)
        {
            ServiceHost host = AbrirServidor(args.Length > 0 ? int.Parse(args[0]) : 8523);
            Console.WriteLine("KNmDConcWCF escuchando en " + host.Description.Endpoints[0].Address);
            Thread.Sleep(Timeout.Infinite);
        }
    }

    // IncludeExceptionDetailInFaults: Mono's WCF hands a FaultException's message to the client only with it.
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession, IncludeExceptionDetailInFaults = true)]
    public class KNmDConcWCF : IKNmDConcWCF
    {
        // Un paquete de datos es, en este servidor, texto con un registro por línea.
        static readonly Dictionary<string, List<string>> proveedores = new Dictionary<string, List<string>>();
        string usuario, empresa;

        void VerificarLogin()
        {
            if (usuario == null)
                throw new FaultException("La sesión no ha iniciado el login");
        }

        List<string> Registros(string ProviderName)
        {
            VerificarLogin();
            lock (proveedores)
            {
                List<string> registros;
                if (!proveedores.TryGetValue(ProviderName, out registros))
                    proveedores[ProviderName] = registros = new List<string>();
                return registros;
            }
        }

        public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData)
        {
            List<string> registros = Registros(ProviderName);
            lock (proveedores)
                registros.AddRange(((string)Delta).Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries));
            ErrorCount = 0;
            return null;
        }

        public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object[] Params, ref object OwnerData)
        {
            List<string> registros = Registros(ProviderName);
            lock (proveedores)
            {
                string[] leidos = registros.Take(Count == -1 ? registros.Count : Count).ToArray();
                RecsOut = leidos.Length;
                return string.Join("\n", leidos);
            }
        }

        public object AS_DataRequest(string ProviderName, object[] Data)
        {
            VerificarLogin();
            return Data.Length;
        }

        public object AS_GetProviderNames()
        {
            VerificarLogin();
            lock (proveedores)
                return string.Join(",", proveedores.Where(p => p.Value.Count > 0).Select(p => p.Key));
        }

        public object AS_GetParams(string ProviderName, ref object OwnerData)
        {
            return Registros(ProviderName).Count;
        }

        public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData)
        {
            List<string> registros = Registros(ProviderName);
            lock (proveedores)
                return registros.FirstOrDefault(r => r.StartsWith((string)Row));
        }

        public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
        {
            VerificarLogin();
            OwnerData = CommandText;
        }

        public int ProgramLogin(object[] pDataIN, out object[] pDataOUT, out string pStError)
        {
            pDataOUT = null;
            pStError = "";
            if (string.IsNullOrEmpty(pDataIN[0] as string))
            {
                pStError = "Se requiere un usuario";
                return 1;
            }
            usuario = (string)pDataIN[0];
            pDataOUT = new object[] { usuario };
            return 0;
        }

        public int Generic(object[] pDataIN, out object[] pDataOUT)
        {
            VerificarLogin();
            pDataOUT = new object[] { usuario, empresa }.Concat(pDataIN).ToArray();
            return 0;
        }

        public DateTime BuscarFechaServidor()
        {
            VerificarLogin();
            return DateTime.Now;
        }

        public void ActualizarSalidas(string pStCodProg)
        {
            VerificarLogin();
            if (string.IsNullOrEmpty(pStCodProg))
                throw new FaultException("Se requiere el código del programa");
            Console.WriteLine("Salida de " + pStCodProg + " por " + usuario);
        }

        public void BuscarPathProgramaArreglo(object[] pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object[] pDataOUT)
        {
            VerificarLogin();
            pDataOUT = pArrPrograma.Select(p => (object)Path.Combine(Environment.CurrentDirectory, p + ".exe")).ToArray();
        }

        public int GenerarRMT(object[] pDataIN)
        {
            VerificarLogin();
            return pDataIN.Length;
        }

        public void AsignaEmpresa(object[] pDataIN)
        {
            VerificarLogin();
            empresa = (string)pDataIN[0];
        }

        public int EjecutarSQL(object[] pDataIN, out object[] pDataOUT, out string pStError)
        {
            VerificarLogin();
            pDataOUT = pDataIN;
            pStError = "";
            if (string.IsNullOrEmpty(pDataIN[0] as string))
            {
                pStError = "Se requiere una sentencia SQL";
                return 1;
            }
            return 0;
        }
    }
}
