using System.Collections.Generic;
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Maestros
{
    /// <summary>
    /// Variant of GrupoTarifa whose zones carry coefficients for the special maritime scheme.
    /// </summary>
    public class GrupoTarifaRegimenMar : GrupoTarifa
    {
        protected internal GrupoTarifaRegimenMar() { }


        /// <summary>
        /// Obtiene o define Zonas para los coeficientes de sistema Especial Mar
        /// </summary>
        public virtual IList<ZonaGrupoRegimenMar> ZonasGrupoRegimenMar { get; set; } 


        /// <summary>
        /// Añadiendo una nueva zona a la asociación
        /// </summary>
        /// <param name="zonaGrupo"></param>
        /// <returns>La entidad GrupoTarifa</returns>
        public GrupoTarifa AddZonaGrupo(ZonaGrupoRegimenMar zonaGrupo)
        {
            if (this.ZonasGrupoRegimenMar == null)
            {
                this.ZonasGrupoRegimenMar = new List<ZonaGrupoRegimenMar>();
            }
            if (zonaGrupo != null)
            {
                this.ZonasGrupoRegimenMar.Add(zonaGrupo);
            }
            return this;
        }

        /// <summary>
        /// Prints the Social Security code and description instead of the enum name, and prints an
        /// empty suffix when Regimen is null.
        /// </summary>
        public override string ToString()
        {
            return "Grupo de Tarifa " + Anyo + " - " + MesInicioAplicacion + string.Format(" - {0}", Regimen != null ? Regimen.CodigoSeguridadSocial + " - " + Regimen.Descripcion : string.Empty);
        }
    }
}
