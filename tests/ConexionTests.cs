/*
 * Each test drops the server with Caer, which aborts the host and reopens it on the same port. It
 * then checks how KNmDConc recovers: either it reconnects and logs in again, or it throws
 * COMException.
 */
using System;
using System.Runtime.InteropServices;
using Xunit;
namespace KNmDConcBD.Tests
{
    public class ConexionTests : Servidor
    {
        [Fact]
        public void ConectaDeNuevoYRepiteLaLlamada()
        {
            KNmDConc server = Conectar();
            int errorCount, recsOut;
            object ownerData = null, param = DBNull.Value;
            // The port in the name keeps it unique, since the stub's record store is static and
            // survives each reopened host in this process.
            server.AS_ApplyUpdates("Reconexion" + Puerto, "1 Ana", -1, out errorCount, ref ownerData);
            Caer();
            Assert.Equal("1 Ana", server.AS_GetRecords("Reconexion" + Puerto, -1, out recsOut, 0, null, ref param, ref ownerData));
            Caer();
            Assert.Equal(0, server.EjecutarSQL(new object[] { "SELECT 1" }, out DataOUT, out Error));
            Assert.Equal(new object[] { "SELECT 1" }, (object[])DataOUT);
            server.Generic(new object[] { "x" }, out DataOUT);
            // The reopened host's session starts with no user, so getting "ana" shows that the
            // reconnect logged in again.
            Assert.Equal("ana", ((object[])DataOUT)[0]);
        }

        [Fact]
        public void GenericSinConexionDevuelveLaInactividad()
        {
            KNmDConc server = Conectar();
            Caer();
            Assert.Contains("El tiempo de inactividad ha sido superado", Assert.Throws<COMException>(() => server.Generic(new object[] { "x" }, out DataOUT)).Message);
        }

        [Fact]
        public void NuevoLoginFallidoEsCOMException()
        {
            // An empty user makes the re-login after Caer fail too, and that login's text becomes
            // the exception message.
            KNmDConc server = Conectar("");
            Caer();
            Assert.Equal("Se requiere un usuario", Assert.Throws<COMException>(() => server.EjecutarSQL(new object[] { "SELECT 1" }, out DataOUT, out Error)).Message);
        }

        [Fact]
        public void DisposeCierraLaConexion()
        {
            KNmDConc server = Conectar();
            server.Dispose();
            Assert.Throws<COMException>(() => server.BuscarFechaServidor());
        }
    }
}
