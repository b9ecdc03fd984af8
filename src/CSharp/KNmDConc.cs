/*
 * Exposes a remote service to COM clients. Set_Appserver builds a channel from two values through
 * ServiceWrapper and keeps those values, and ProgramLogin logs in and keeps its input, so both
 * must run before the other calls. The remote-call methods reshape COM values such as DBNull or a
 * lone value into the object arrays the contract expects, forward them to the channel, and wrap
 * most failures in a COMException, with a FaultException passing on its own message. On a
 * communication or timeout failure, AS_ApplyUpdates, AS_GetRecords and EjecutarSQL reconnect and
 * log in again through InicializaServer and then retry once. The other AS_ data methods do this
 * only on communication failure, and most remaining methods report the failure with the stored
 * inactivity message. Dispose closes the channel, or aborts it when it is faulted.
 */
using System;
using System.Runtime.InteropServices;
using Midas;
using System.ServiceModel;
namespace KNmDConcBD
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("856EF112-12C6-4C27-BE8E-6C7322DF2DCA")]	
    [ProgId("KNmDConcBD.KNmDConc")]
    public class KNmDConc :IKNmDConc, IAppServer,IDisposable
    {
        /// <summary>
        /// Fixed message (session inactivity exceeded, please log in again) appended to the
        /// exception's type name when a communication or timeout failure is reported instead of
        /// retried; the underlying exception text is dropped in those cases.
        /// </summary>
        private string Message = "El tiempo de inactividad ha sido superado, por favor ingrese nuevamente";
        /// <summary>
        /// Channel proxy that every remote call goes through. It stays null until Set_Appserver
        /// runs, so a call made earlier fails inside its try block with a NullReferenceException,
        /// which the general catch wraps in a COMException.
        /// </summary>
        ServiceReference.IKNmDConcWCF com;
        /// <summary>
        /// Login input kept by ProgramLogin so that InicializaServer can replay the same login
        /// after a reconnect; g_data_out only receives the output of that replay.
        /// </summary>
        object g_data_in, g_data_out;
        /// <summary>
        /// Endpoint values kept by Set_Appserver for rebuilding the channel, plus the error text
        /// returned by the last replayed login.
        /// </summary>
        string g_Txterror,g_valueA,g_valueB;
        public KNmDConc()
        {
        }

        /// <summary>
        /// Rebuilds the channel from the stored endpoint values and logs in again with the stored
        /// input, so it depends on Set_Appserver and ProgramLogin having run first. Only a return
        /// value of 1 counts as a failed login. A transport failure during the login makes
        /// ProgramLogin return 0, so nothing is thrown here and the retried call that follows meets
        /// the failure instead.
        /// </summary>
        private void InicializaServer()
        {
            Set_Appserver(g_valueA, g_valueB);
            if (ProgramLogin(g_data_in, out g_data_out, out g_Txterror) == 1)
            {
                throw new System.Runtime.InteropServices.COMException(g_Txterror);
            }
        }
        public void Set_Appserver(string valueA, string valueB)
        {
            // Values are stored before the channel is built so that a later reconnect reuses the
            // same endpoint.
            g_valueA=valueA;
            g_valueB=valueB;         
            KactusDiscovery.ServiceWrapper<ServiceReference.IKNmDConcWCF> factory = new KactusDiscovery.ServiceWrapper<ServiceReference.IKNmDConcWCF>(valueA, valueB);
            // Each call replaces com with a fresh channel; every call after this point goes to the
            // new one.
            com = factory.Channel;
}
        private void OnChannelFaulted(object sender, System.EventArgs e)
        {
        }
        /// <summary>
        /// Forwards a delta of updates. A null result is returned as DBNull.Value rather than as a
        /// null reference.
        /// </summary>
        public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData)
        {
            try
            {
                object data = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                return (data != null) ? data : DBNull.Value;
            }
            catch (FaultException e)
            {
                // FaultException derives from CommunicationException, so this catch must stay
                // before the CommunicationException one; otherwise a fault reported by the service
                // would trigger a reconnect and retry.
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException)
            {
                // Reconnect and retry once. The retry runs inside the catch block, so if it fails
                // again its exception is not caught by the handlers below and reaches the caller
                // unwrapped.
                InicializaServer();
                object data = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                return (data != null) ? data : DBNull.Value;
            }
            catch (System.TimeoutException)
            {
                // TimeoutException is not a CommunicationException, so it needs its own handler to
                // get the same reconnect and retry.
                InicializaServer();
                object data = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                return (data != null) ? data : DBNull.Value;
            }
            catch (Exception e1)
            {
                throw new System.Runtime.InteropServices.COMException(e1.GetType().FullName + e1.Message);
            }
        }
        /// <summary>
        /// Normalizes the COM inputs first, because the service takes CommandText as a string and
        /// Params as an object array.
        /// </summary>
        public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object Params, ref object OwnerData)
        {
            // A missing command text is sent as an empty string.
            if (CommandText == null)
                CommandText = "";

            if (Params is DBNull)
                Params = "";

            object[] _Params;

            // An object array is passed as is; any other value, including the empty string that
            // DBNull was just turned into, is wrapped in a one-element array. DBNull becomes {""}
            // and 5 becomes {5}.
            if (Params is object[] && !(Params is DBNull))
                _Params = (object[])Params;
            else
            {
                _Params = new object[1];
                _Params[0] = Params;
            }

            try
            {
                object data = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref _Params, ref OwnerData);
                // Params is reset to an empty string on each successful path, so whatever the
                // service writes back into _Params is not handed back to the caller.
                Params = "";
                return data;
            }
            catch (FaultException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException)
            {
                InicializaServer();
                object data = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref _Params, ref OwnerData);
                Params = "";
                return data;
            }
            catch (System.TimeoutException)
            {
                InicializaServer();
                object data = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref _Params, ref OwnerData);
                Params = "";
                return data;
            }
            catch (Exception e1)
            {
                throw new System.Runtime.InteropServices.COMException(e1.GetType().FullName + e1.Message);
            }
        }
        /// <summary>
        /// The reshaping runs before the try block, so a non-DBNull Data that is not an object
        /// array throws InvalidCastException straight to the caller instead of a COMException.
        /// DBNull is sent as {""}.
        /// </summary>
        public object AS_DataRequest(string ProviderName, object Data)
        {
            object[] _Data;

            if (!(Data is DBNull))
                _Data = (object[])Data;
            else
            {
                _Data = new object[1];
                _Data[0] = "";
            }
            try
            {
                return com.AS_DataRequest(ProviderName, _Data);
            }
            catch (FaultException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException)
            {
                // Only communication failures reconnect and retry here; a timeout is reported with
                // the inactivity message instead.
                InicializaServer();
                return com.AS_DataRequest(ProviderName, _Data);
            }
            catch (System.TimeoutException e1)
            {
                throw new System.Runtime.InteropServices.COMException(e1.GetType().FullName + Message);
            }
            catch (Exception e1)
            {
                throw new System.Runtime.InteropServices.COMException(e1.GetType().FullName + e1.Message);
            }
        }
        /// <summary>
        /// Takes no input, so nothing needs reshaping; its error handling matches AS_DataRequest.
        /// </summary>
        public object AS_GetProviderNames()
        {
            try
            {
                return com.AS_GetProviderNames();
            }
            catch (FaultException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException)
            {
                InicializaServer();
                return com.AS_GetProviderNames();
            }
            catch (System.TimeoutException e1)
            {
                throw new System.Runtime.InteropServices.COMException(e1.GetType().FullName + Message);
            }
            catch (Exception e1)
            {
                throw new System.Runtime.InteropServices.COMException(e1.GetType().FullName + e1.Message);
            }
        }
        /// <summary>
        /// OwnerData is passed by reference, so values the service writes to it reach the COM
        /// caller, including on the retry after a reconnect.
        /// </summary>
        public object AS_GetParams(string ProviderName, ref object OwnerData)
        {
            try
            {
                return com.AS_GetParams(ProviderName, ref OwnerData);
            }
            catch (FaultException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException)
            {
                InicializaServer();
                return com.AS_GetParams(ProviderName, ref OwnerData);
            }
            catch (System.TimeoutException e1)
            {
                throw new System.Runtime.InteropServices.COMException(e1.GetType().FullName + Message);
            }
            catch (Exception e1)
            {
                throw new System.Runtime.InteropServices.COMException(e1.GetType().FullName + e1.Message);
            }
        }
        /// <summary>
        /// Row is passed as received, without the DBNull or array reshaping that other calls apply.
        /// </summary>
        public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData)
        {
            try
            {
                return com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
            }
            catch (FaultException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException)
            {
                InicializaServer();
                return com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
            }
            catch (System.TimeoutException e1)
            {
                throw new System.Runtime.InteropServices.COMException(e1.GetType().FullName + Message);
            }
            catch (Exception e1)
            {
                throw new System.Runtime.InteropServices.COMException(e1.GetType().FullName + e1.Message);
            }
        }
        /// <summary>
        /// Unlike the other AS_ methods it never reconnects: a communication failure is reported
        /// with its own message, and a timeout with the inactivity message.
        /// </summary>
        public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
        {
            try
            {
                com.AS_Execute(ProviderName, CommandText, ref Params, ref OwnerData);
            }
            catch (FaultException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }
            catch (System.TimeoutException e1)
            {
                throw new System.Runtime.InteropServices.COMException(e1.GetType().FullName + Message);
            }
            catch (Exception e1)
            {
                throw new System.Runtime.InteropServices.COMException(e1.GetType().FullName + e1.Message);
            }
        }
        /// <summary>
        /// Keeps the input before calling so that InicializaServer can replay it. The cast to
        /// object[] is inside the try block, so a non-array input ends up as a COMException
        /// carrying the cast's message.
        /// </summary>
        public int ProgramLogin(object p_data_in, out object p_data_out, out string p_txtError)
        {
            try
            {
                g_data_in = p_data_in;
                object[] __arrOut;
                int _retVal = com.ProgramLogin((object[])p_data_in, out __arrOut, out p_txtError);
                p_data_out = __arrOut;
                return _retVal;
            }
            catch (FaultException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException e)
            {
                // On a transport failure it returns 0 with the exception text and a boxed 0 as
                // output instead of throwing, so a 0 result alone does not show that the login
                // reached the service.
                p_data_out = 0;
                p_txtError = e.Message;
                return 0;
            }
            catch (System.TimeoutException e)
            {
                p_data_out = 0;
                p_txtError = e.Message;
                return 0;
            }
            catch (Exception e1)
            {
                throw new System.Runtime.InteropServices.COMException(e1.Message);
            }
        }
        /// <summary>
        /// DBNull is sent as {""}. Any other input must already be an object array, and because
        /// that cast is outside the try block, a wrong type throws InvalidCastException past the
        /// handlers below.
        /// </summary>
        public int Generic(object pDataIN, out object pDataOUT)
        {
            object[] __arrIn;
            if (pDataIN is DBNull)
            {
                __arrIn = new object[1];
                __arrIn[0] = "";
            }
            else
            {
                __arrIn = (object[])pDataIN;
            }
            try
            {
                object[] __arrOut;

                int _retVal = com.Generic(__arrIn, out __arrOut);
                pDataOUT = __arrOut;
                return _retVal;
            }
            catch (FaultException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException e)
            {
                // Generic never reconnects; both kinds of transport failure are reported with the
                // inactivity message.
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + Message);
            }
            catch (System.TimeoutException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + Message);
            }
            catch (Exception e1)
            {
                throw new System.Runtime.InteropServices.COMException(e1.GetType().FullName + e1.Message);
            }
        }
        public DateTime BuscarFechaServidor()
        {
            try
            {
                // The service's DateTime is returned as is, with no reconnect on any failure.
                return com.BuscarFechaServidor();
            }
            catch (FaultException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }

            catch (System.ServiceModel.CommunicationException e)
            {
                // Here and in the methods that follow, the type name and the message are separated
                // by two spaces.
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + Message);
            }
            catch (System.TimeoutException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + Message);
            }
            catch (Exception e1)
            {
                throw new System.Runtime.InteropServices.COMException(e1.GetType().FullName + "  " + e1.Message);
            }
        }
        
        public void ActualizarSalidas(string pStCodProg)
        {
            try
            {
                com.ActualizarSalidas(pStCodProg);

            }
            catch (FaultException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }

            catch (System.ServiceModel.CommunicationException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + Message);
            }
            catch (System.TimeoutException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + Message);
            }
            catch (Exception e1)
            {
            throw new System.Runtime.InteropServices.COMException(e1.GetType().FullName + "  " + e1.Message);
            }
        }

        /// <summary>
        /// The array cast sits inside the try block, so a wrong input type reaches the caller as a
        /// COMException naming InvalidCastException.
        /// </summary>
        public void BuscarPathProgramaArreglo(object pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object pDataOUT)
        {
            try
            {
                object[] _objDataOUT;
                com.BuscarPathProgramaArreglo((object[])pArrPrograma, pStParams, pStTipUsua, pStCodUsua, out _objDataOUT);
                pDataOUT = _objDataOUT;
                return;

            }
            catch (FaultException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + Message);
            }
            catch (System.TimeoutException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + Message);
            }
            catch (Exception e1)
            {
                throw new System.Runtime.InteropServices.COMException(e1.GetType().FullName + "  " + e1.Message);
            }
        }
 
        /// <summary>
        /// Same handling as BuscarPathProgramaArreglo: no reconnect, and a non-array input becomes
        /// a COMException.
        /// </summary>
        public int GenerarRMT(object pDataIN)
        {
            try
            {
                return com.GenerarRMT((object[])pDataIN);
            }
            catch (FaultException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + Message);
            }
            catch (System.TimeoutException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + Message);
            }
            catch (Exception e1)
            {
                throw new System.Runtime.InteropServices.COMException(e1.GetType().FullName + "  " + e1.Message);
            }
        }
 
        /// <summary>
        /// Same handling again: the input is cast to an object array inside the try block, and no
        /// failure leads to a reconnect.
        /// </summary>
        public void AsignaEmpresa(object pDataIN)
        {
            try
            {
                com.AsignaEmpresa((object[])pDataIN);
            }
            catch (FaultException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }

            catch (System.ServiceModel.CommunicationException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + Message);
            }
            catch (System.TimeoutException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + Message);
            }
            catch (Exception e1)
            {
                throw new System.Runtime.InteropServices.COMException(e1.GetType().FullName + "  " + e1.Message);
            }
     }
        /// <summary>
        /// The only method outside the AS_ group that reconnects and retries on both communication
        /// and timeout failures. The cast is redone in each retry path, and pDataOUT and pStError
        /// come from whichever call succeeded.
        /// </summary>
        public int EjecutarSQL(object pDataIN, out object pDataOUT, out string pStError)
        {
            object[] __arrIn;
            object[] __arrOut;
            int _retVal;
            try
            {
                // A non-array input throws InvalidCastException here, and the general catch wraps
                // it in a COMException.
                __arrIn = (object[])pDataIN;
                
                _retVal = com.EjecutarSQL(__arrIn, out __arrOut, out pStError);
                pDataOUT = __arrOut;
                return _retVal;
            }
            catch (FaultException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException)
            {
                InicializaServer();
                __arrIn = (object[])pDataIN;
                _retVal = com.EjecutarSQL(__arrIn, out __arrOut, out pStError);
                pDataOUT = __arrOut;
                return _retVal;
            }
            catch (System.TimeoutException)
            {
                InicializaServer();
                __arrIn = (object[])pDataIN;
                _retVal = com.EjecutarSQL(__arrIn, out __arrOut, out pStError);
                pDataOUT = __arrOut;
                return _retVal;
            }
            catch (Exception e1)
            {
                throw new System.Runtime.InteropServices.COMException(e1.GetType().FullName + "  " + e1.Message);
            }
        }

        #region IDisposable Members

        /// <summary>
        /// A faulted channel has to be aborted because closing it would throw; any other channel is
        /// closed normally. The cast assumes the proxy also implements IClientChannel.
        /// </summary>
        public void Dispose()
        {
            if (com != null)
            {
                IClientChannel channel = (IClientChannel)com;
                if (channel.State == CommunicationState.Faulted)
                {
                    channel.Abort();
                    return;
                }
                channel.Close();
            }
        }
        #endregion
    }
}
