/*
 * Contract for AsesorDesk parametrisation. It extends the generic base service, using
 * ParametrizacionAsesorDeskDto for both type arguments, and adds reading the generic settings and
 * reading and saving per-company settings as lists.
 */
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Application.Dto.AsesorDesk;
using Ralrolio.Evolution.Laboral.Application.Dto.AsesorDesk;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using System.Collections.Generic;

namespace Ralrolio.Evolution.Laboral.Application.Services.Interfaces.AsesorDesk
{
    public interface IParametrizacionAsesorDeskService :
        IBaseService<ParametrizacionAsesorDeskDto, ParametrizacionAsesorDeskDto>,
        ITransientDependency, IDbContextScoped
    {
        ParametrizacionAsesorDeskDto GetParametrizacionGenerica();

        IList<EmpresaLaboralParametrizacionListDto> GetEmpresas();

        /// <summary>
        /// Saves the whole list of company settings in one call.
        /// </summary>
        void SaveEmpresas(IList<EmpresaLaboralParametrizacionListDto> empresasParamDto);
    }
}
