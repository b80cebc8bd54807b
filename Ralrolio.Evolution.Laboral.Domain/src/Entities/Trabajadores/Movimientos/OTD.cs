using Ralrolio.Core.Domain.Entities;
using System;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Movimientos
{
    /// <summary>
    /// Otros Datos.
    /// </summary>
    public class OTD : Entity
    {
        /// <summary>
        /// Cabecera del Segmento OTD (3)
        /// </summary>
        public string CabeceraSegmentoOTD { get; set; }

        /// <summary>
        /// Expendiente CASIA
        /// </summary>
        public string ExpedienteCASIA { get; set; }

        /// <summary>
        /// Reservado (7 - 15).
        ///	Anteriormente se identificaba como
        ///	Reservado para Inspección de Empresas y Lugar de Trabajo.
        /// </summary>
        public string Reservado2 { get; set; }

        /// <summary>
        /// Fecha inicio de excedencia
        /// </summary>
        public Nullable<DateTime> FechaInicioExcedencia { get; set; }

        /// <summary>
        /// Régimen de de la seguridad social y CCC origen, que ostentaba el trabajador que se da de
        /// baja en la empresa destinataria.
        /// </summary>
        public string RegimenFechaInicioExcedencia { get; set; }

        /// <summary>
        /// CCC origen, que ostentaba el trabajador que se da de baja en la empresa destinataria.
        /// </summary>
        public string CCCInicioExcedencia { get; set; }

        /// <summary>
        /// Fecha de notificación de la situación.
        /// </summary>
        public Nullable<DateTime> FechaNotificacion { get; set; }

        /// <summary>
        /// Indicativo de readmisión (extinto).
        /// </summary>
        public string IndicativoReadmision { get; set; }

        /// <summary>
        /// Fecha prevista fin de contrato
        /// </summary>
        public Nullable<DateTime> FechaPrevistaFinContrato { get; set; }

        /// <summary>
        /// Tipo de embarcación.
        ///	Si informado, campo obligatorio
        ///	FAB.Declaración responsable formación =”O”
        /// </summary>
        public string TipoEmbarcacion { get; set; }

        /// <summary>
        /// Identificador de embarcación.
        /// Obligatorio si (FAB-Grupo cotización del trabajador = 3 o si Dato Adicional del Movimiento:
        /// CNAE-93 comprendido entre 0501 y 0502)
        /// </summary>
        public string IdentificadorEmbarcacion { get; set; }

        /// <summary>
        /// Reservado (42)
        /// </summary>
        public string Reservado { get; set; }
    }
}
