using System;
using System.Collections.Generic;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Maestros
{
    /// <summary>
    /// Variant of GrupoTarifa that adds per-pay-band daily contributions kept in LimitesArtistas
    /// alongside the inherited Limites.
    /// </summary>
    public class GrupoTarifaRegimenArtistas : GrupoTarifa
    {
        protected internal GrupoTarifaRegimenArtistas() { }

        /// <summary>
        /// Indica los saltos y contribuciones adicionales para el Grupo Tarifa en el REgimen de Artistas, suponemos que el Regimen de este GrupoTarifa debera ser el de Artistas
        /// </summary>
        public virtual IList<LimiteRegimenArtistas> LimitesArtistas { get; set; }

        /// <summary>
        /// Agregar LimiteRegimenArtistas
        /// </summary>
        public GrupoTarifaRegimenArtistas AddLimiteRegimenArtistas(LimiteRegimenArtistas limiteArtistas)
        {
            if (limiteArtistas == null)
            {
                throw new ArgumentNullException("limiteArtistas");
            }
            if (this.LimitesArtistas == null)
            {
                this.LimitesArtistas = new List<LimiteRegimenArtistas>();
            }
            this.LimitesArtistas.Add(limiteArtistas);
            return this;
        }



    }
}
