/*
 * Passes INSS company file requests to ILecturaFicheroINSSEmpresaService through Invoke and keeps
 * no state between calls.
 */
using Ralrolio.Evolution.Laboral.Application.Dto.Siltra.FIE;
using Ralrolio.Evolution.Laboral.Application.Dto.Siltra.LecturaFicheros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Siltra.LecturaFicheros;
using Ralrolio.Evolution.WCF.Client;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using System;
using System.Collections.Generic;

namespace Ralrolio.Evolution.Laboral.Application.Services.Remotes.Siltra.LecturaFicheros
{
    /// <summary>
    /// Proxy for ILecturaFicheroINSSEmpresaService. Unlike the other file readers here, it derives
    /// from InvokationService directly rather than from RemoteLecturaFicheroSiltraService.
    /// </summary>
    public class RemoteLecturaFicheroINSSEmpresaService : InvokationService, ILecturaFicheroINSSEmpresaService
    {
        public RemoteLecturaFicheroINSSEmpresaService(IConfigurationProvider configurationProvider) : base(configurationProvider)
        {
        }
        #region ILecturaFicheroINSSEmpresaService

        public FicheroINSSEmpresaDto LeerDatosDeFichero(string fichero)
        {
            // The file string is forwarded as is, and the FicheroINSSEmpresaDto the server returns
            // is handed straight back.
            return Invoke<ILecturaFicheroINSSEmpresaService, FicheroINSSEmpresaDto>(p => p.LeerDatosDeFichero(fichero));
        }

        #endregion ILecturaFicheroINSSEmpresaService

        public IList<FicheroRespuestaDto> ObtenerFicheros(AutorizadoSistemaRedDto autorizado, DateTime? periodo)
        {
            // The whole AutorizadoSistemaRedDto is sent, not just its id, and a null periodo is
            // forwarded as null. The file list comes back from the server.
            return Invoke<ILecturaFicheroINSSEmpresaService, IList<FicheroRespuestaDto>>(p => p.ObtenerFicheros(autorizado, periodo));
        }
    }
}
