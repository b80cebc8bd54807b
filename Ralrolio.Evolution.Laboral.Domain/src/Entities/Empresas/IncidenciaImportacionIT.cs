/*
 * Import incidence for IT situations. It adds a period-situation Tipo from
 * TipoSituacionPeriodoEnum and a Hospitalizacion flag to the inherited CodAppExt and MesVencido.
 */
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Core.Infraestructure.Utils;
using FluentValidation;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Empresas
{
    public class IncidenciaImportacionIT : IncidenciaImportacion
    {
        public Domain.Entities.Trabajadores.Variaciones.TipoSituacionPeriodoEnum Tipo { get; set; }
        public bool Hospitalizacion { get; set; }
    }

}
