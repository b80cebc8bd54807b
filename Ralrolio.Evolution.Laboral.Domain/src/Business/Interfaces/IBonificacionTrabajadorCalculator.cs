/*
 * Extends the bonus calculator with the figures of one worker's bonus: the BonificacionTrabajador
 * in use, the bonified days while active, in IT and in ERE, and the proportions for active days
 * and for BCC and BCP under IT and ERE. CalcularPeriodos on the base contract returns this type.
 */
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Interfaces
{
    public interface IBonificacionTrabajadorCalculator : IBonificacionCalculator
    {
        BonificacionTrabajador Bonificacion { get; }
        decimal DiasAltaBonificados { get; }
        decimal DiasBajaITBonificados { get; }
        decimal DiasBajaEREBonificados { get; }
        decimal ProporcionDiasAlta { get; }
        decimal ProporcionBCCIT { get; }
        decimal ProporcionBCPIT { get; }
        decimal ProporcionBCCERE { get; }
        decimal ProporcionBCPERE { get; }
    }
}
