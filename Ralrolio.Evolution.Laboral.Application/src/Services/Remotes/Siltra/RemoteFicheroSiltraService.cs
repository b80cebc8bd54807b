/*
 * Implements the Siltra file service for callers by handing every call to the inherited Invoke
 * helper, which runs a lambda against an IFicheroSiltraService instance it supplies. Each method
 * passes its arguments unchanged into that lambda and returns whatever the helper returns, so this
 * class holds no state of its own.
 */
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Ficheros;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Siltra;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Siltra;
using Ralrolio.Evolution.WCF.Client;
using System.Collections.Generic;

namespace Ralrolio.Evolution.Laboral.Application.Services.Remotes.Siltra
{
    public class RemoteFicheroSiltraService : InvokationService, IFicheroSiltraService
    {
        /// <summary>
        /// The configuration provider goes only to the base class, which uses it to make the
        /// invocations.
        /// </summary>
        public RemoteFicheroSiltraService(IConfigurationProvider configurationProvider) : base(configurationProvider)
        {
        }

        #region IFicheroSiltraService
        public IList<AutorizadoSistemaRedDto> GetAutorizadosSistemaRed()
        {
            return Invoke<IFicheroSiltraService, IList<AutorizadoSistemaRedDto>>(p => p.GetAutorizadosSistemaRed());
        }

        /// <summary>
        /// The overload with one type argument is used because nothing comes back, so the caller
        /// gets no result from this call.
        /// </summary>
        public void GetBasesCuotasDCLRLC(FicheroRespuestaSiltraListDto selectedFichero)
        {
            Invoke<IFicheroSiltraService>(p => p.GetBasesCuotasDCLRLC(selectedFichero));
        }

        public string GetCodigoEmpresaPorCcc(string ccc)
        {
            return Invoke<IFicheroSiltraService, string>(p => p.GetCodigoEmpresaPorCcc(ccc));
        }

        public string GetNombreDePersonaPorNAF(string NAF)
        {
            return Invoke<IFicheroSiltraService, string>(p => p.GetNombreDePersonaPorNAF(NAF));
        }     
        public string ObtenerNombreEmpresaPorCcc(string ccc)
        {
            return Invoke<IFicheroSiltraService, string>(p => p.ObtenerNombreEmpresaPorCcc(ccc));
        }
        #endregion

        /// <summary>
        /// This method sits outside the region but is still called through the same interface, so
        /// it is forwarded in the same way.
        /// </summary>
        public void EjecutarSiltraApp(int autorizadoSistemaRedId)
        {
            Invoke<IFicheroSiltraService>(p => p.EjecutarSiltraApp(autorizadoSistemaRedId));
        }
    }
}
