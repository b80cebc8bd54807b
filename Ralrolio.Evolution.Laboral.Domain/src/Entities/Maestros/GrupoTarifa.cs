/*
 * Holds a tariff group for a year, a starting month and a Regimen, with a list of
 * LimiteGrupoTarifa rows, one per contribution group. AddLimiteGrupoTarifa creates the list on
 * first use and appends rows to it. The rows are then read back by group, or scanned for the
 * lowest positive monthly or hourly minimum.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Laboral.Domain.Validation.Maestros;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Maestros
{
    public class GrupoTarifa : ValidatableEntity
    {
        protected internal GrupoTarifa() { }

        [DomainSignature]
        public int Anyo { get; set; }

        [DomainSignature]
        public int MesInicioAplicacion { get; set; }

        [DomainSignature, Clonable]
        public virtual Regimen Regimen { get; set; }

        public virtual IList<LimiteGrupoTarifa> Limites { get; set; }

        public override InternalValidationResult Validate()
        {
            return new GrupoTarifaValidation().Validate(this);
        }

        public override InternalValidationResult Validate(string ruleSet)
        {
            return DefaultValidators.Validate(new GrupoTarifaValidation(), this, null, ruleSet);
        }

        public override string ToString()
        {
            // String.Format turns a null Regimen into an empty string, so the text then ends in "
            // - ". Otherwise Regimen.ToString supplies the name of its enum value.
            return "Grupo de Tarifa " + Anyo + " - " + MesInicioAplicacion + string.Format(" - {0}", Regimen);
        }

        public LimiteGrupoTarifa ObtenerLimiteDelGrupo(int? grupoCotizacion)
        {
            // Comparing the int group with the nullable argument is false when the argument is
            // null. A null argument therefore yields null, as does a group that has no row.
            return Limites.FirstOrDefault(x => x.GrupoCotizacion == grupoCotizacion);
        }

        /// <summary>
        /// Agregar LimiteGrupoTarifa
        /// </summary>
        public GrupoTarifa AddLimiteGrupoTarifa(LimiteGrupoTarifa limite)
        {
            if (limite == null)
            {
                throw new ArgumentNullException("limite");
            }
            if (Limites == null)
            {
                Limites = new List<LimiteGrupoTarifa>();
            }
            Limites.Add(limite);
            return this;
        }

       

        /// <summary>
        /// Obtiene el mímino mensual de todos los mínimos de la lista de limites
        /// </summary>
        public decimal ObtenerMinimoMensualDeMinimos()
        {
            // new decimal() is zero, and zero is returned when there are no limits or when no
            // limit has a positive MinimoMes.
            decimal minimoMes = new decimal();
            if (this.Limites != null && this.Limites.Count > 0)
            {
                if (this.Limites.Any(x => x.MinimoMes.HasValue && x.MinimoMes.Value > 0))
                {
                    // Null and non-positive minimums are skipped, so the values 900, null, 0 and
                    // 750 give 750.
                    minimoMes = this.Limites.Where(x => x.MinimoMes.HasValue && x.MinimoMes.Value > 0).Select(x => x.MinimoMes.Value).Min();
                }
            }
            return minimoMes;
        }

        /// <summary>
        /// Obtiene el mínimo por hora de todos los mínimos de la lista de limites
        /// </summary>
        internal decimal ObtenerMinimoHoraMensualDeMinimos()
        {
            // Works like the monthly version, but on MinimoHora. It returns zero unless some row
            // has a positive hourly minimum, and then the smallest such value.
            decimal minimoHora = new decimal();
            if (this.Limites != null && this.Limites.Count > 0)
            {
                if (this.Limites.Any(x => x.MinimoHora.HasValue && x.MinimoHora.Value > 0))
                {
                    minimoHora = this.Limites.Where(x => x.MinimoHora.HasValue && x.MinimoHora.Value > 0).Select(x => x.MinimoHora.Value).Min();
                }
            }
            return minimoHora;
        }
    }
}
