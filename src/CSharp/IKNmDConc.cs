/*
 * Declares the COM-visible contract through which COM clients set the service endpoint, log in,
 * and make the program, date, SQL and company calls that KNmDConc forwards to its service channel.
 */
using System;
using System.Runtime.InteropServices;
namespace KNmDConcBD
{
    [ComVisible(true)]
    [Guid("CB1740D9-6671-4186-A2F7-8F4B9E86E193")]	
    public interface IKNmDConc
    {

		void Set_Appserver (string valueA, string valueB);
		int ProgramLogin (object p_data_in, out object p_data_out, out string p_txtError);
		int Generic (Object pDataIN, out Object pDataOUT);
		DateTime BuscarFechaServidor();
		void ActualizarSalidas(string pStCodProg);
		void BuscarPathProgramaArreglo(object pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object pDataOUT);
		int GenerarRMT(object pDataIN);
		void AsignaEmpresa(object pDataIN);
	    int EjecutarSQL(object pDataIN, out object pDataOUT, out string pStError);
    }
}
