/*
 * Creates a TipoRelacionLaboralCaracterEspecial by passing the code string and enum value straight
 * to its constructor, with no checks on either.
 */
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores
{
    public static class TipoRelacionLaboralCaracterEspecialFactory
    {
        public static TipoRelacionLaboralCaracterEspecial CreateTipoRelacionLaboralCaracterEspecial(string codigo,
            TipoRelacionLaboralCaracterEspecialEnum TipoRelacionLaboralCaracterEspecial)
        {
            return new TipoRelacionLaboralCaracterEspecial(codigo, TipoRelacionLaboralCaracterEspecial);
        }
    }
}
