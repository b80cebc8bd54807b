using Ralrolio.Core.Domain.Entities;
using System;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.DocumentosINSS
{
    /// <summary>
    /// Otros Datos de Partes de Confirmación (según R.D. 297/19)
    /// </summary>
    public class ODP : Entity
    {
        /// <summary>
        /// Cabecera del Segmento ODP (3)
        /// </summary>
        public string CabeceraSegmentoODP { get; set; }

        /// <summary>
        /// Fecha del parte de confirmación.
        /// </summary>
        public Nullable<DateTime> FechaParteConfirmacion { get; set; }

        /// <summary>
        /// Número de Parte de Confirmación.
        /// </summary>
        public int NumeroParteConfirmacion { get; set; }

        /// <summary>
        /// Entidad Aseguradora de IT
        /// </summary>
        public Nullable<int> EntidadAseguradoraIT { get; set; }

        /// <summary>
        /// Fecha de Cambio Entidad Aseguradora de IT
        /// </summary>
        public Nullable<DateTime> FechaCambioEntidadAseguradoraIT { get; set; }

        /// <summary>
        /// Fecha en que se cumplimenta los 365 días de baja por enfermedad común.
        /// </summary>
        public Nullable<DateTime> FechaCumplimiento365Dias { get; set; }

        /// <summary>
        /// Para diferenciar el último parte si procede del
        /// Servicio Canario de la Salud, la fecha y el número del parte ya no deben utilizarse.
        /// </summary>
        public Nullable<bool> UltimoParteConfirmacionTraslado { get; set; }

        /// <summary>
        /// Reservado (926)
        /// </summary>
        public string Reservado { get; set; }
    }
}
