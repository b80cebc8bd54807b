/*
 * Log container holding a list of HRInfinityDataLog rows. Each row stores an employee, company,
 * date span, state, processes, observations, measure, reason and description as plain values.
 */
using Ralrolio.Core.Domain.Entities;
using System;
using System.Collections.Generic;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Domain.Entities.Bancos;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Interoperability
{
    public class HRInfinityLog
    {
        public IList<HRInfinityDataLog> Log { get; set; }

    }

    /// <summary>
    /// Estado here is a plain string, not the EstadoEnum used by the entities, so log states are
    /// kept as received.
    /// </summary>
    public class HRInfinityDataLog
    {

        public string Empleado { get; set; }
        public string Empresa { get; set; }
        public DateTime FechaIni { get; set; }
        public DateTime FechaFin { get; set; }
        public string Estado { get; set; }
        public string Procesos { get; set; }
        public string Observaciones { get; set; }
        public string Medida { get; set; }
        public string Motivo { get; set; }
        public string Descripcion { get; set; }
    }
}
