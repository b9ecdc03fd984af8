/*
 * Checks what ProgramLogin returns. It gives 0 with the echoed user, 1 with the server's text for
 * an empty user, and 0 with an error text once the connection is lost.
 */
using Xunit;
namespace KNmDConcBD.Tests
{
    public class LoginTests : Servidor
    {
        [Fact]
        public void SetAppserverYProgramLoginDevuelvenElUsuario()
        {
            Conectar("ana");
            Assert.Equal(0, Login);
            Assert.Equal(new object[] { "ana" }, (object[])DataOUT);
        }

        [Fact]
        public void UsuarioVacioDevuelveUnoConElTextoDelServidor()
        {
            Conectar("");
            Assert.Equal(1, Login);
            Assert.Equal("Se requiere un usuario", Error);
        }

        [Fact]
        public void ConexionPerdidaDevuelveCeroConElError()
        {
            KNmDConc server = Conectar();
            Caer();
            // A lost connection still gives 0, so only the non-empty Error shows the failure.
            Assert.Equal(0, server.ProgramLogin(new object[] { "ana", "clave" }, out DataOUT, out Error));
            Assert.NotEmpty(Error);
        }
    }
}
