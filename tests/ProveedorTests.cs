/*
 * xUnit builds a new instance for each test. So each test connects and first applies three records
 * to a provider of its own. It then checks one provider call against what the stub keeps for those
 * records.
 */
using System;
using Xunit;
namespace KNmDConcBD.Tests
{
    public class ProveedorTests : Servidor
    {
        /// <summary>
        /// The name is new for each instance because the stub's provider store is static and shared
        /// by every test in the process.
        /// </summary>
        readonly string proveedor = "Prov" + Guid.NewGuid().ToString("N");
        readonly KNmDConc server;
        readonly object aplicado;
        int errorCount;
        object ownerData;

        public ProveedorTests()
        {
            server = Conectar();
            aplicado = server.AS_ApplyUpdates(proveedor, "1 Ana\n2 Luis\n3 Eva", -1, out errorCount, ref ownerData);
        }

        [Fact]
        public void AplicarYLeerRegistros()
        {
            int recsOut;
            object param = DBNull.Value;
            // The stub returns null, so DBNull.Value here is what KNmDConc is expected to hand
            // back in its place.
            Assert.Equal(DBNull.Value, aplicado);
            Assert.Equal(0, errorCount);
            Assert.Equal("1 Ana\n2 Luis", server.AS_GetRecords(proveedor, 2, out recsOut, 0, null, ref param, ref ownerData));
            Assert.Equal(2, recsOut);
            Assert.Equal("", param);
        }

        [Fact]
        public void NombresYParametrosDelProveedor()
        {
            Assert.Contains(proveedor, ((string)server.AS_GetProviderNames()).Split(','));
            Assert.Equal(3, server.AS_GetParams(proveedor, ref ownerData));
        }

        [Fact]
        public void PeticionesDeDatosYDeFila()
        {
            Assert.Equal("2 Luis", server.AS_RowRequest(proveedor, "2", 0, ref ownerData));
            Assert.Equal(3, server.AS_DataRequest(proveedor, new object[] { "a", "b", "c" }));
            // The stub answers with Data.Length, so 1 means DBNull.Value reaches it as a
            // one-element array.
            Assert.Equal(1, server.AS_DataRequest(proveedor, DBNull.Value));
        }

        [Fact]
        public void EjecutarDevuelveParamsYOwnerData()
        {
            object param = "p1";
            server.AS_Execute(proveedor, "UPDATE x", ref param, ref ownerData);
            Assert.Equal("UPDATE x", ownerData);
            Assert.Equal("p1", param);
        }
    }
}
