/*
 * In force while the UTC now lies between FechaAplicacion and FechaCaducidad, both included; no
 * expiry means no end, and no application date means never in force.
 */
using System;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios
{
    class ConvenioVigenciaCalculatorMesVigente : BaseConvenioVigenciaCalculator
    {
        public override bool ConvenioIsVigente(Convenio convenio)
        {
            var fechaField = convenio.FechaAplicacion ?? DateTime.MaxValue;
            var fechaCaducidad = convenio.FechaCaducidad ?? DateTime.MaxValue;

            return DateTime.UtcNow <= fechaCaducidad && DateTime.UtcNow >= fechaField;
        }
    }
}
