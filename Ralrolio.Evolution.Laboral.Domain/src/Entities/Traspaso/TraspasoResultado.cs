/*
 * Records one result line per company, centre and worker code, with an error text, extra log text
 * and a flag marking whether it has been reviewed.
 */
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Traspaso
{
    public class TraspasoResultado : Entity
    {
        public bool Revisado { get; set; }
        public string Error { get; set; }
        public string CodigoEmpresa { get; set; }
        public string CodigoCentro { get; set; }
        public string CodigoTrabajador { get; set; }
        public string ExtraLog { get; set; }
    }
}
