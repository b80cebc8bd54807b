/*
 * Declares the bonus service over BonusDto: calculation, removal of arrears, retrieval and
 * listing. GetBonus has two overloads: one takes workers with devengo, distribution and control
 * dates, a generation mode, a motive and a bonus concept, and the other takes workers and a period
 * only. GetBonusListado accepts bonus DTOs, workers with a period, or bonus ids, and returns
 * BonusListadoDto rows in each case.
 */
using System;
using System.Collections.Generic;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
namespace Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas
{
    public interface IBonusService : IBaseService<BonusDto>
    {
        /// <summary>
        /// Returns nothing, so callers only see effects that reach them through the BonusDto passed
        /// in.
        /// </summary>
        void CalcularBonus(BonusDto datosBonus);

        /// <summary>
        /// EliminarAtrasos is overloaded for the domain Bonus entity and for BonusDto, so callers
        /// holding either layer's object can use it directly.
        /// </summary>
        void EliminarAtrasos(Bonus bonus);

        void EliminarAtrasos(BonusDto bonus);

        /// <summary>
        /// The distribution range is given by fechaDistribucionDesde and fechaDistribucionHasta,
        /// separate from fechaDevengo and fechaControl. The result is a lazy-capable IEnumerable,
        /// not a list.
        /// </summary>
        IEnumerable<BonusDto> GetBonus(IList<TrabajadorListadoDto> trabajadores,
            DateTime fechaDevengo, int numeroBonus,
            DateTime fechaDistribucionDesde, DateTime fechaDistribucionHasta,
            DateTime fechaControl,
            ModoGeneracionBonus modo,
            MotivoAtrasoEnum motivo, ConceptoSalarialDto conceptoBonus);

        IEnumerable<BonusDto> GetBonus(IList<TrabajadorListadoDto> trabajadores, DateTime periodoInicial, DateTime periodoFinal);


        IList<BonusListadoDto> GetBonusListado(IList<BonusDto> bonuses);

        /// <summary>
        /// The listing of the bonuses of the given workers within a period, or of the bonuses
        /// with the given ids.
        /// </summary>
        IList<BonusListadoDto> GetBonusListado(IList<TrabajadorListadoDto> trabajadores, DateTime periodoInicial, DateTime periodoFinal);

        /// <summary>
        /// Takes bare int ids, for callers that hold identifiers rather than DTOs or workers.
        /// </summary>
        IList<BonusListadoDto> GetBonusListado(IList<int> bonusIds);
    }
}
