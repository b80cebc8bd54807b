/*
 * Implements IFLCService without doing any work locally: each method wraps the matching
 * IFLCService call, with its arguments unchanged, in a lambda and hands it to the Invoke helper
 * inherited from InvokationService, then returns whatever Invoke returns. The class keeps no state
 * of its own, since the configuration provider goes straight to the base class, so nothing here
 * imposes an order on the calls.
 */
using Ralrolio.Evolution.Laboral.Application.Dto.Impresos;
using Ralrolio.Evolution.WCF.Client;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Implementation.Impresos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Impresos;
using System;
using System.Collections.Generic;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Impresos;
using System.ServiceModel;

namespace Ralrolio.Evolution.Laboral.Application.Services.Remotes.Impresos
{
    public class RemoteFLCService : InvokationService, IFLCService
    {
        /// <summary>
        /// The provider is only passed to the base constructor; nothing in this class reads it.
        /// </summary>
        public RemoteFLCService(IConfigurationProvider configurationProvider) : base(configurationProvider)
        {
        }

        public FLCCreadoDto CreateFLC(int idEmpresa)
        {
            return Invoke<IFLCService, FLCCreadoDto>(p => p.CreateFLC(idEmpresa));
        }

        /// <summary>
        /// The date range, the decimal and the four inclusion flags are not checked here; they are
        /// captured by the lambda and reach the target CreateFLC exactly as given.
        /// </summary>
        public IList<FLCCreadoDto> CreateFLC(EmpresaLaboralListadoDto empresaLaboral, DateTime periodoLiquidacionDesde, DateTime periodoLiquidacionHasta, decimal tipoFueraDePlazo, bool incluirNominas, bool incluirAtrasos, bool incluirBonus, bool incluirComplementarias)
        {
            return Invoke<IFLCService, IList<FLCCreadoDto>>(p => p.CreateFLC(empresaLaboral, periodoLiquidacionDesde, periodoLiquidacionHasta, tipoFueraDePlazo, incluirNominas, incluirAtrasos, incluirBonus, incluirComplementarias));
        }

        public IList<InfoCCCDeCentrosDto> GetAllCCC(int idEmpresa)
        {
            return Invoke<IFLCService, IList<InfoCCCDeCentrosDto>>(p => p.GetAllCCC(idEmpresa));
        }

        public IList<EmpresaLaboralListadoDto> GetEmpresas(FormaPagoFLCEnum? formaPago)
        {
            return Invoke<IFLCService, IList<EmpresaLaboralListadoDto>>(p => p.GetEmpresas(formaPago));
        }

        public IList<FLCCreadoDto> GetFLCCreadosOfEmpresa(int idEmpresa, int ejercicio)
        {
            return Invoke<IFLCService, IList<FLCCreadoDto>>(p => p.GetFLCCreadosOfEmpresa(idEmpresa, ejercicio));
        }

        public FLCCreadoDto SaveFLCCreado(FLCCreadoDto dto)
        {
            return Invoke<IFLCService, FLCCreadoDto>(p => p.SaveFLCCreado(dto));
        }
    }
}
