using Ralrolio.Core.Domain.Entities;
using System;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.DocumentosINSS
{
    /// <summary>
    /// Datos a de Riesgos durante el embarazo y cuidado del menor enfermo
    /// (según R.D. 297/19).
    /// </summary>
    public class DRC : Entity
    {
        /// <summary>
        /// Cabecera del Segmento DRC (3)
        /// </summary>
        public string CabeceraSegmentoDRC { get; set; }

        /// <summary>
        /// Acción:
        ///	1= Inicio del suspenso del contrato por violencia de género.
        ///     Campos obligatorios: Fecha Inicio fase de suspenso del contrato,
        ///     Tipo de Contrato, Indicativo Funcionariado o personal estatutario (T/F),
        ///     Indicativo de retribuciones completas por este concepto (T/F).
        ///	2= Comunicación de la finalización de la fase de suspensión del
        ///     contrato por violencia de género, sin incorporación. Será campo
        ///     obligatorio la fecha de inicio establecida en el movimiento de
        ///     suspensión del contrato.
        ///	3= Finalización fase de suspensión del contrato por violencia de
        ///     género por incorporación a la empresa.
        ///     Campos obligatorios:Fecha Inicio fase de suspenso del contrato,
        ///     Fecha de inicio de la fase de trabajo....
        ///	4= Inicio reducción de jornada por violencia de género
        ///     Campos obligatorios:Fecha Inicio fase de suspenso del contrato,
        ///     Fecha de Inicio reducción de jornada, Porcentaje de reducción de...
        ///	5= Comunicación de la finalización de la fase de reducción de la jornada...
        ///     Será campo obligatorio la fecha de inicio establecida en el movimiento...
        ///	6= Finalización del horario reducido por violencia de género por...
        ///     Campos obligatorios: Fecha Inicio fase de suspenso del contrato,
        ///     Fecha de Inicio reducción de jornada, Porcentaje de reducción de...
        ///	7= Fase especial de suspensión del contrato de trabajadoras autónomas...
        /// </summary>
        public AccionINSSEnum Accion { get; set; }

        /// <summary>
        /// Fecha Inicio Suspensión de Contrato
        /// </summary>
        public Nullable<DateTime> FechaInicioSuspensionContrato { get; set; }

        /// <summary>
        /// Fecha inicio Reducción de Jornada
        /// </summary>
        public Nullable<DateTime> FechaInicioReduccionJornada { get; set; }

        /// <summary>
        /// Porcentaje de reducción de jornada
        /// </summary>
        public Nullable<int> PorcentajeReduccionJornada { get; set; }

        /// <summary>
        /// Indicativo de Funcionariado o personal estatutario"S" o "N".
        /// </summary>
        public Nullable<bool> IndicativoFuncionarioPublico { get; set; }

        /// <summary>
        /// Indicativo de Personal laboral"S" o "N".
        /// </summary>
        public Nullable<bool> IndicativoPersonalEstatuarioLaboral { get; set; }

        /// <summary>
        /// Indicativo de retribuciones completas por este concepto "S" o "N".
        /// </summary>
        public Nullable<bool> IndicativoRetribucionesCompletasPorEsteConcepto { get; set; }

        /// <summary>
        /// Tipo de Contrato
        /// </summary>
        public TipoContratoINSSEnum TipoContrato { get; set; }

        /// <summary>
        /// Cotizacion horas extra
        /// </summary>
        public Nullable<decimal> CotizacionHorasExtras { get; set; }

        /// <summary>
        /// Cotizacion otros conceptos/Salarios de tramitación del trabajador
        /// </summary>
        public Nullable<decimal> CotizacionOtrosConceptos { get; set; }

        /// <summary>
        /// Modalidad de contrato
        /// </summary>
        public Nullable<ModalidadContratoDRCEnum> ModalidadContrato { get; set; }

        /// <summary>
        /// Nº de jornadas reales del mes anterior
        /// </summary>
        public Nullable<int> NumeroJornadasRealesMesAnterior { get; set; }

        /// <summary>
        /// Salario Real
        /// </summary>
        public Nullable<decimal> SalarioReal { get; set; }

        /// <summary>
        /// Reservado (55)
        /// </summary>
        public string Reservado { get; set; }
    }
}
