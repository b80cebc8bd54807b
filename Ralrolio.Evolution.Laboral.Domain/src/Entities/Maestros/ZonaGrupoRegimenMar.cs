/*
 * Ties a ZonaEnum value and a ZonaMaritima to a GrupoTarifaRegimenMar and its
 * LimiteGrupoRegimenMar entries. AddLimiteGrupoTarifa appends limits fluently and skips null.
 * ObtenerLimiteDelGrupo finds the limit for a contribution group.
 */
using System;
using Ralrolio.Core.Domain.Entities;
using System.Collections.Generic;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Maestros
{
	public class ZonaGrupoRegimenMar : Entity
    {
        protected internal ZonaGrupoRegimenMar()
		{
		}

        public ZonaEnum Zona { get; set; }

        [Clonable]
        public virtual ZonaMaritima ZonaMaritima { get; set; }

        public virtual GrupoTarifaRegimenMar GrupoTarifa { get; set; }

        public virtual IList<LimiteGrupoRegimenMar> LimitesGrupoRegimenMar { get; set; }

        public ZonaGrupoRegimenMar AddLimiteGrupoTarifa(LimiteGrupoRegimenMar limite)
        {
            if (limite != null)
            {
                // The constructor does not create this list, so it must be assigned before a limit
                // is added.
                this.LimitesGrupoRegimenMar.Add(limite);
            }
            return this;
        }

        internal LimiteGrupoRegimenMar ObtenerLimiteDelGrupo(Int32? grupoCotizacion)
        {
            // Returns the first limit whose GrupoCotizacion equals the argument, or null when none
            // matches.
            return LimitesGrupoRegimenMar.FirstOrDefault(x => x.GrupoCotizacion == grupoCotizacion);
        }
    }
}
