/*
 * Implements the AsesorDesk parametrization contract by passing each call to the inherited Invoke,
 * with a lambda that calls the matching method on that same contract. No data is changed here:
 * results come back exactly as Invoke returns them, and arguments are passed through untouched.
 */
using System.Collections.Generic;
using Ralrolio.Evolution.Application.Dto.AsesorDesk;
using Ralrolio.Evolution.Domain.Entities.AsesorDesk;
using Ralrolio.Evolution.Laboral.Application.Dto.AsesorDesk;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.AsesorDesk;
using Ralrolio.Evolution.WCF.Client;

namespace Ralrolio.Evolution.Laboral.Application.Services.Remotes.AsesorDesk
{
    public class RemoteParametrizacionAsesorDeskService : RemoteBaseService<ParametrizacionAsesorDesk, ParametrizacionAsesorDeskDto, IParametrizacionAsesorDeskService>, IParametrizacionAsesorDeskService
    {
        /// <summary>
        /// The configuration provider goes straight to the base class, and this class keeps no
        /// fields of its own.
        /// </summary>
        public RemoteParametrizacionAsesorDeskService(IConfigurationProvider configurationProvider) : base(configurationProvider) 
        { 
        }

        public IList<EmpresaLaboralParametrizacionListDto> GetEmpresas() 
        {
            return Invoke<IParametrizacionAsesorDeskService, IList<EmpresaLaboralParametrizacionListDto>>(p => p.GetEmpresas());
        }

        public ParametrizacionAsesorDeskDto GetParametrizacionGenerica()
        {
            return Invoke<IParametrizacionAsesorDeskService, ParametrizacionAsesorDeskDto>(p => p.GetParametrizacionGenerica());
        }        

        /// <summary>
        /// The caller's list is captured by the lambda and passed on as is. The overload of Invoke
        /// without a result type is used because the contract method returns nothing.
        /// </summary>
        public void SaveEmpresas(IList<EmpresaLaboralParametrizacionListDto> empresasParamDto)                
        {
            Invoke<IParametrizacionAsesorDeskService>(p => p.SaveEmpresas(empresasParamDto));
        }
    }
}
