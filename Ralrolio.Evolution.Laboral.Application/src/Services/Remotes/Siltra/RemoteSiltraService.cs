/*
 * Routes company bank-data communication requests to ISiltraService via Invoke. GetAutorizados
 * returns AutorizadoSistemaRedDto values, which is the type the other two methods take as their
 * autorizado argument.
 */
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Siltra;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Siltra;
using Ralrolio.Evolution.WCF.Client;
using System.Collections.Generic;
using Ralrolio.Evolution.Laboral.Domain.Enums.Siltra;

namespace Ralrolio.Evolution.Laboral.Application.Services.Remotes.Siltra
{
    /// <summary>
    /// Proxy for ISiltraService. GetAutorizados here and GetAutorizadosSistemaRed in
    /// RemoteFicheroSiltraService both return AutorizadoSistemaRedDto lists, but they go to
    /// different contracts.
    /// </summary>
    public class RemoteSiltraService : InvokationService, ISiltraService
    {
        public RemoteSiltraService(IConfigurationProvider configurationProvider)
            : base(configurationProvider)
        {
        }

        #region Methods

        public IList<AutorizadoSistemaRedDto> GetAutorizados()
        {
            return Invoke<ISiltraService, IList<AutorizadoSistemaRedDto>>(p => p.GetAutorizados());
        }

        public IList<EmpresaComunicacionDatosBancariosDto> GetEmpresasComunicacionDatosBancarios(AutorizadoSistemaRedDto autorizado)
        {
            // The whole autorizado object is forwarded; any selection of companies happens on the
            // server side.
            return Invoke<ISiltraService, IList<EmpresaComunicacionDatosBancariosDto>>(p => p.GetEmpresasComunicacionDatosBancarios(autorizado));
        }

        #endregion

        public string GenerarFicheroComunicacionDatosBancarios(IList<CentroComunicacionDatosBancariosDto> centros, AutorizadoSistemaRedDto autorizado, TipoComunicacionDatosBancariosEnum tipoComunicacion, string directorio)
        {
            // Sends the centre list, the autorizado object, the communication type and the
            // directory in one call, and returns the string the server produces. The directory is
            // not checked on this side.
            return Invoke<ISiltraService, string>(p => p.GenerarFicheroComunicacionDatosBancarios(centros, autorizado, tipoComunicacion, directorio));
        }
    }
}
