// Does the host's part, as the Delphi MIDAS client does through COM:
// Example.exe <servidor host:puerto> <servicio> <usuario> <clave>
using System;
using KNmDConcBD;
namespace Example
{
    public class Program
    {
        public static void Main(string[] args)
        {
            KNmDConc server = new KNmDConc();
            // Connects to the service named by args[1] at args[0], which is given as host:port.
            server.Set_Appserver(args[0], args[1]);
            object dataOut;
            string txtError;
            // The user and password log in. 0 means success, with the echoed data in dataOut. 1
            // means the login was refused, with the server's text in txtError.
            int login = server.ProgramLogin(new object[] { args[2], args[3] }, out dataOut, out txtError);
            Console.WriteLine("ProgramLogin: " + login + " " + (login == 0 ? string.Join(",", (object[])dataOut) : txtError));
            if (login == 1)
                return;
            Console.WriteLine("BuscarFechaServidor: " + server.BuscarFechaServidor());
            int errorCount, recsOut;
            object ownerData = null, param = DBNull.Value;
            // Each newline-separated line of the delta becomes one record of the provider
            // Empleados. -1 is passed as MaxErrors.
            server.AS_ApplyUpdates("Empleados", "001 Ana\n002 Luis", -1, out errorCount, ref ownerData);
            // A Count of -1 asks for all records, which come back joined by newlines.
            Console.WriteLine("AS_GetRecords:\n" + server.AS_GetRecords("Empleados", -1, out recsOut, 0, null, ref param, ref ownerData));
            object sqlOut;
            int sql = server.EjecutarSQL(new object[] { "SELECT * FROM Empleados", args[2] }, out sqlOut, out txtError);
            Console.WriteLine("EjecutarSQL: " + sql + " " + string.Join(",", (object[])sqlOut));
            // After Dispose the connection is closed and any later call throws COMException.
            server.Dispose();
        }
    }
}
