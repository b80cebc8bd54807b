/*
 * Declares a service that also implements ITransientDependency, ILifetimeDependency and
 * IDbContextScoped, whose three members chain by type: GetAutorizados yields
 * AutorizadoSistemaRedDto values, GetEmpresasComunicacionDatosBancarios takes one of them, and
 * GenerarFicheroComunicacionDatosBancarios takes centres, that autorizado, a
 * TipoComunicacionDatosBancariosEnum and a directory, returning a string.
 */
using System.Collections.Generic;

using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Siltra;
using Ralrolio.Evolution.Laboral.Domain.Enums.Siltra;

namespace Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Siltra
{
    public interface ISiltraService : ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        IList<AutorizadoSistemaRedDto> GetAutorizados();

        IList<EmpresaComunicacionDatosBancariosDto> GetEmpresasComunicacionDatosBancarios(AutorizadoSistemaRedDto autorizado);

        string GenerarFicheroComunicacionDatosBancarios(IList<CentroComunicacionDatosBancariosDto> centros, AutorizadoSistemaRedDto autorizado, TipoComunicacionDatosBancariosEnum tipoComunicacion, string directorio);
    }
}
