/*
 * Forwards every bonus operation to an IBonusService target through the Invoke helper from its
 * base types, passing each argument unchanged inside a lambda and returning what that call
 * returns. The class holds no state of its own. The configuration provider goes straight to the
 * base class, and all work beyond the forwarding happens there or in the target.
 */
using System;
using System.Collections.Generic;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Newtonsoft.Json;
using Task = System.Threading.Tasks.Task;

namespace Ralrolio.Evolution.Laboral.Application.Services.Remotes.Nominas
{
    /// <summary>
    /// Implements the same interface it wraps, so every member added to IBonusService needs a
    /// matching forward here or this class stops compiling.
    /// </summary>
    public class RemoteBonusService : RemoteComplementariaService<Bonus, BonusDto, BonusDto, IBonusService>, IBonusService
    {
        /// <summary>
        /// Only hands the configuration provider to the base constructor, since this class declares
        /// no fields of its own.
        /// </summary>
        public RemoteBonusService(IConfigurationProvider configurationProvider) : base(configurationProvider)
        {
        }

        /// <summary>
        /// Void operations use the Invoke form without a result type, and datosBonus is captured by
        /// the lambda and passed through as is.
        /// </summary>
        public void CalcularBonus(BonusDto datosBonus)
        {
            Invoke<IBonusService>(p => p.CalcularBonus(datosBonus));
        }

        /// <summary>
        /// The entity and DTO overloads each pick their own counterpart on p by the static type of
        /// bonus, so the parameter types must stay as declared.
        /// </summary>
        public void EliminarAtrasos(Bonus bonus)
        {
            Invoke(p => p.EliminarAtrasos(bonus));
        }

        public void EliminarAtrasos(BonusDto bonus)
        {
            Invoke(p => p.EliminarAtrasos(bonus));
        }

        /// <summary>
        /// The nine arguments are forwarded in their declared order. Reordering the parameters
        /// without matching the lambda would still compile, but it would silently swap the three
        /// distribution dates.
        /// </summary>
        public IEnumerable<BonusDto> GetBonus(IList<TrabajadorListadoDto> trabajadores, DateTime fechaDevengo, int numeroBonus, DateTime fechaDistribucionDesde, DateTime fechaDistribucionHasta, DateTime fechaControl, ModoGeneracionBonus modo, MotivoAtrasoEnum motivo, ConceptoSalarialDto conceptoBonus)
        {
            return Invoke<IBonusService, IEnumerable<BonusDto>>(p => p.GetBonus(trabajadores, fechaDevengo, numeroBonus, fechaDistribucionDesde, fechaDistribucionHasta, fechaControl, modo, motivo, conceptoBonus));
        }

        public IEnumerable<BonusDto> GetBonus(IList<TrabajadorListadoDto> trabajadores, DateTime periodoInicial, DateTime periodoFinal)
        {
            return Invoke<IBonusService, IEnumerable<BonusDto>>(p => p.GetBonus(trabajadores, periodoInicial, periodoFinal));
        }

        /// <summary>
        /// The three GetBonusListado overloads select bonuses by DTO list, by workers plus a
        /// period, or by id list. The call on p resolves by these argument types.
        /// </summary>
        public IList<BonusListadoDto> GetBonusListado(IList<BonusDto> bonuses)
        {
            return Invoke(p => p.GetBonusListado(bonuses));
        }

        public IList<BonusListadoDto> GetBonusListado(IList<TrabajadorListadoDto> trabajadores, DateTime periodoInicial, DateTime periodoFinal)
        {
            return Invoke(p => p.GetBonusListado(trabajadores, periodoInicial, periodoFinal));
        }

        public IList<BonusListadoDto> GetBonusListado(IList<int> bonusIds)
        {
            return Invoke(p => p.GetBonusListado(bonusIds));
        }
    }
}
