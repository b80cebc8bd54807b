/*
 * Implements IPorcentajeIRPFService by routing its two factory-style members through the inherited
 * Invoke helper, each returning the DTO the invoked service creates. Its base takes a fourth type
 * argument, PorcentajeIRPFListDto, besides entity, DTO and interface.
 */
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.WCF.Client;

namespace Ralrolio.Evolution.Laboral.Application.Services.Remotes.Maestros
{
    public class RemotePorcentajeIRPFService : RemoteBaseService<PorcentajeIRPF, PorcentajeIRPFDto, PorcentajeIRPFListDto, IPorcentajeIRPFService>, IPorcentajeIRPFService
    {
        public RemotePorcentajeIRPFService(IConfigurationProvider configurationProvider)
            : base(configurationProvider)
        {
        }


        /// <summary>
        /// The new line DTO is obtained from the invoked service rather than constructed locally.
        /// </summary>
        public LineaPorcentajeIRPFDto NewLineaDto()
        {
            return Invoke<IPorcentajeIRPFService, LineaPorcentajeIRPFDto>(p => p.NewLineaDto());
        }

        public MinoracionDiscapacitadosDto NewMinoracion()
        {
            return Invoke<IPorcentajeIRPFService, MinoracionDiscapacitadosDto>(p => p.NewMinoracion());
        }
    }

}
