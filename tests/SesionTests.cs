/*
 * Each test gets a server connected and logged in as ana, and checks one session call against the
 * stub's answer. The stub runs in this same process, so its console output and its clock are the
 * test's own.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using Xunit;
namespace KNmDConcBD.Tests
{
    public class SesionTests : Servidor
    {
        readonly KNmDConc server;

        public SesionTests()
        {
            server = Conectar();
        }

        [Fact]
        public void GenericConLaEmpresaAsignada()
        {
            server.AsignaEmpresa(new object[] { "EMP1" });
            Assert.Equal(0, server.Generic(new object[] { "x", "y" }, out DataOUT));
            Assert.Equal(new object[] { "ana", "EMP1", "x", "y" }, (object[])DataOUT);
            server.Generic(DBNull.Value, out DataOUT);
            // DBNull.Value reaches the stub as one empty string, so it adds just "" after the user
            // and company.
            Assert.Equal(new object[] { "ana", "EMP1", "" }, (object[])DataOUT);
        }

        [Fact]
        public void BuscarFechaServidor()
        {
            // The stub returns its own DateTime.Now, so a one-minute window allows for the round
            // trip.
            Assert.InRange(server.BuscarFechaServidor(), DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
        }

        [Fact]
        public void ActualizarSalidas()
        {
            StringWriter salida = new StringWriter();
            TextWriter consola = Console.Out;
            // Console.Out is swapped because the stub writes the exit line to this process's
            // console. It is restored before the assert.
            Console.SetOut(salida);
            server.ActualizarSalidas("KNM001");
            Console.SetOut(consola);
            Assert.Contains("Salida de KNM001 por ana", salida.ToString());
        }

        [Fact]
        public void BuscarPathProgramaArreglo()
        {
            server.BuscarPathProgramaArreglo(new object[] { "KNM001", "KNM002" }, "", "U", "ana", out DataOUT);
            Assert.Equal(new object[] { Path.Combine(Environment.CurrentDirectory, "KNM001.exe"), Path.Combine(Environment.CurrentDirectory, "KNM002.exe") }, (object[])DataOUT);
        }

        [Fact]
        public void GenerarRMT()
        {
            Assert.Equal(3, server.GenerarRMT(new object[] { "a", "b", "c" }));
        }

        [Fact]
        public void EjecutarSQL()
        {
            Assert.Equal(0, server.EjecutarSQL(new object[] { "SELECT 1", "p1" }, out DataOUT, out Error));
            Assert.Equal(new object[] { "SELECT 1", "p1" }, (object[])DataOUT);
        }

        [Fact]
        public void LasFallasDelServidorLleganComoCOMException()
        {
            // The text of the stub's FaultException arrives as the COMException message.
            Assert.Equal("Se requiere el código del programa", Assert.Throws<COMException>(() => server.ActualizarSalidas("")).Message);
            KNmDConc sinLogin = new KNmDConc();
            // No ProgramLogin follows, so the stub session has no user and refuses the call.
            sinLogin.Set_Appserver("localhost:" + Puerto, "KNmDConcWCF");
            Assert.Equal("La sesión no ha iniciado el login", Assert.Throws<COMException>(() => sinLogin.BuscarFechaServidor()).Message);
        }
    }
}
