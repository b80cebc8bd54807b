/*
 * Declares the base contract that IFicheroBasesService, the three IFicheroSolicitud services and
 * ILecturaFicheroSiltraService inherit. It implements ITransientDependency, ILifetimeDependency
 * and IDbContextScoped and adds a list of AutorizadoSistemaRedDto, lookups by NAF or CCC,
 * EjecutarSiltraApp for one autorizado id, and a void member taking a
 * FicheroRespuestaSiltraListDto.
 */
using System.Collections.Generic;

using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;

namespace Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Siltra
{
    public interface IFicheroSiltraService : ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        IList<AutorizadoSistemaRedDto> GetAutorizadosSistemaRed();

        void EjecutarSiltraApp(int autorizadoSistemaRedId);

        void GetBasesCuotasDCLRLC(FicheroRespuestaSiltraListDto selectedFichero);

        string GetNombreDePersonaPorNAF(string NAF);

        string GetCodigoEmpresaPorCcc(string ccc);

        string ObtenerNombreEmpresaPorCcc(string ccc);
    }
}
