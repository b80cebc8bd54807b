/*
 * Builds a professional invoice whose Profesional comes from ProfesionalFactory's defaults and
 * whose FechaLiquidacion is the current local time.
 */
using Ralrolio.Evolution.Laboral.Domain.Entities.Profesionales;
using System;

namespace Ralrolio.Evolution.Laboral.Domain.Factories.Profesionales {
    public class FacturaProfesionalFactory {
        public static FacturaProfesional CreateFacturaProfesional() {
            return new FacturaProfesional() { Profesional = ProfesionalFactory.CreateProfesional(),
            FechaLiquidacion = DateTime.Now};
        }
    }
}
