/*
 * Import incidence for day-and-hour variations. It adds a Tipo from the workers' TipoDiaYHoraEnum
 * to the inherited CodAppExt and MesVencido.
 */
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Core.Infraestructure.Utils;
using FluentValidation;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Empresas
{
    public class IncidenciaImportacionDiaYHora : IncidenciaImportacion
    {
        public Domain.Entities.Trabajadores.Variaciones.TipoDiaYHoraEnum Tipo { get; set; }
    }

}
