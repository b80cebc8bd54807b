using Ralrolio.Core.Domain.Entities;
using System;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Movimientos
{
    /// <summary>
    /// Datos Asociados al Movimiento
    /// </summary>
    public class DAM : Entity
    {
        /// <summary>
        /// Cabecera del Segmento DAM (3)
        /// </summary>
        public string CabeceraSegmentoDAM { get; set; }

        /// <summary>
        /// Fecha de inicio de contrato de trabajo
        /// </summary>
        public Nullable<DateTime> FechaInicioContrato { get; set; }

        /// <summary>
        /// FIC Específico ( Fijo Discontinuo )
        ///		0 - NO
        ///		1 - SI
        ///	Campo Consulta para detectar FIC Espec y sólo aplicable para
        ///	campo FIC: 4= Contrato de duración indefinida fijos discontinuos
        /// </summary>
        public string FICEspecifico { get; set; }

        /// <summary>
        /// Nss del Trabajador sustituido.
        /// </summary>
        [Obsolete]
        public string NUSSTrabajadorSustituido { get; set; }

        /// <summary>
        /// Causa de la sustitución
        /// </summary>
        public string CausaSustitucion { get; set; }

        /// <summary>
        /// Parte entera del coeficiente de permanencia.
        /// </summary>
        public string ParteEnteraCoeficientePermanencia { get; set; }

        /// <summary>
        /// Parte decimal del coeficiente de permanencia.
        /// </summary>
        public string ParteDecimalCoeficientePermanencia { get; set; }

        /// <summary>
        /// Coeficiente reductor de edad de jubilación.
        /// </summary>
        public string CoeficienteReductorEdadJubilacion { get; set; }

        /// <summary>
        /// Indicativo de relevo
        /// </summary>
        public string Relevo { get; set; }

        /// <summary>
        /// Días de trabajo efectuados en el contrato de relevo.
        /// </summary>
        public string DiasTrabajados { get; set; }

        /// <summary>
        /// Indicativo de régimen especial.
        /// </summary>
        public string SistemaEspecial { get; set; }

        /// <summary>
        /// Indicativo de exclusión de cotización.
        /// </summary>
        public string ExclusionCotizacion { get; set; }

        /// <summary>
        /// Indicativo de cambio de puesto de trabajo.
        /// </summary>
        public string CambioPuestoTrabajo { get; set; }

        /// <summary>
        /// Indicativo de pérdida de beneficios
        /// </summary>
        public string IndicativoPerdidaBeneficios { get; set; }

        /// <summary>
        /// Indicativo de vínculo familiar
        /// </summary>
        public string VinculoFamiliar { get; set; }

        /// <summary>
        /// NSS de la persona física vinculada.
        /// </summary>
        public string NSSPersonaFisicaVinculada { get; set; }

        /// <summary>
        /// Programa de fomento del empleo agrario.
        /// </summary>
        public int ProgramaFomentoEmpleoAgrario { get; set; }

        /// <summary>
        /// Modalidad de Cotización
        /// </summary>
        public int ModalidadCotizacion { get; set; }

        /// <summary>
        /// Beneficios
        /// </summary>
        public string Beneficios { get; set; }

        /// <summary>
        /// Ocupación
        /// </summary>
        public string Ocupacion { get; set; }

        /// <summary>
        /// Excedente del sector industrial
        /// </summary>
        public string ExcedenteSectorIndustrial { get; set; }

        /// <summary>
        /// Reducción de Jornada
        /// </summary>
        public string ReduccionJornada { get; set; }

        /// <summary>
        /// Coeficiente de tiempo Parcial
        /// </summary>
        public string CoeficienteTiempoParcialInicial { get; set; }
    }
}
