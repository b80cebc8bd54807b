/*
 * Monthly contribution amount per year, contribution group, zone, tariff group and regime; only
 * GrupoCotizacion carries the domain signature and clonable attributes.
 */
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Maestros
{
    public class LimiteGrupoRegimenMar : Entity
    {      
        public decimal CotizacionMensual { get; set; }
        [DomainSignature]
        [Clonable]
        public int GrupoCotizacion { get; set; }
        public string Descripcion { get; set;}
        public virtual GrupoTarifaRegimenMar GrupoTarifa { get; set; }
        public virtual ZonaGrupoRegimenMar ZonaGrupoRegimenMar { get; set; }
        public int Anyo { get; set; }
        public virtual Regimen Regimen { get; set; }
    }
}
