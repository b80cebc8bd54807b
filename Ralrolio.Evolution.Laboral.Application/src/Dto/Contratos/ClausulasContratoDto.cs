/*
 * Holds the clauses of an employment contract as one bindable data object. It covers the job, the
 * working day, part-time and complementary hours, pay, collective agreement, bonuses,
 * fixed-discontinuous terms, data on a replaced worker, and contract registration numbers. Most
 * members are plain auto-properties. Only HorasComplementarias and
 * NumeroRegistroContratoTrabajador raise change notifications through the base
 * NotifyOfPropertyChange. Setting HorasComplementarias also recomputes
 * PorcentajeHorasComplementarias from the current HorasAnuales. Because of that, HorasAnuales must
 * be set first for the percentage to reflect it.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Ralrolio.Evolution.Laboral.Domain.Enums.Siltra;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Contratos
{
    public class ClausulasContratoDto : BaseDto
    {
        /// <summary>
        /// Backing field for HorasComplementarias, so every change goes through the setter that
        /// keeps PorcentajeHorasComplementarias in step.
        /// </summary>
        private int horasComplementarias;

        #region Parte IV
        public string PuestoTrabajo { get; set; }

        public CategoriaDto Categoria { get; set; }

        public string FuncionesCategoria { get; set; }

        public string DireccionDomSocCentro { get; set; }

        public string ADistancia { get; set; }

        public string DomicilioADistancia { get; set; }

        public string JornadaDeTrabajo { get; set; }

        public decimal HorasJornadaCompleta { get; set; }

        /// <summary>
        /// The start and end of the full working day are kept as free text and are not parsed or
        /// checked against HorasJornadaCompleta.
        /// </summary>
        public string InicioJornadaCompleta { get; set; }

        public string FinjornadaCompleta { get; set; }

        public int HorasTiempoParcial { get; set; }

        public int HorasComplementarias
        {
            get
            {
                return this.horasComplementarias;
            }
            set
            {
                // Assigning the value it already holds does nothing, so it neither notifies nor
                // recomputes, even if HorasAnuales has changed since.
                if (this.horasComplementarias != value)
                {
                    this.horasComplementarias = value;
                    NotifyOfPropertyChange("HorasComplementarias");
                    // A null HorasAnuales counts as 0 annual hours.
                    decimal horasAnuales = Convert.ToDecimal(this.HorasAnuales.HasValue ? this.HorasAnuales.Value : 0);
                    decimal horasComplementariasDecimal = Convert.ToDecimal(horasComplementarias);
                    // Percentage is complementary / (complementary + annual) * 100, with zero
                    // complementary short-circuiting to 0. For example, 20 complementary and 80
                    // annual give 20 / 100 * 100 = 20. Nonzero hours with HorasAnuales null give
                    // 100.
                    PorcentajeHorasComplementarias = (horasComplementariasDecimal == 0 ? 0 : (horasComplementariasDecimal / ((decimal)this.HorasComplementarias + horasAnuales)) * 100);
                    // Needed because PorcentajeHorasComplementarias is an auto-property whose own
                    // setter raises no notification.
                    base.NotifyOfPropertyChange(() => this.PorcentajeHorasComplementarias);
                }
            }
        }

        /// <summary>
        /// These minutes are not used in the percentage calculation above.
        /// </summary>
        public int MinutosHorasComplementarias { get; set; }

        /// <summary>
        /// Derived value written by the HorasComplementarias setter. Setting it directly works, but
        /// the next change of complementary hours overwrites it.
        /// </summary>
        public decimal PorcentajeHorasComplementarias { get; set; }

        public int MinutosTiempoParcial { get; set; }

        public string TipoJornada { get; set; }

        public string DistribucionJornadaTrabajo { get; set; }

        public string RealizacionHorasComplementarias { get; set; }

        public string DiasPeriodoPrueba { get; set; }

        public int? DuracionContrato { get; set; }

        /// <summary>
        /// Read by the HorasComplementarias setter. Changing this later does not recompute
        /// PorcentajeHorasComplementarias.
        /// </summary>
        public int? HorasAnuales { get; set; }

        public string RetribucionTotal { get; set; }

        public string TipoRetribucionTotal { get; set; }

        public string ConceptosSalariales { get; set; }

        public string PagasExtrasDistribuidas { get; set; }

        public string DiasVacacionesAnuales { get; set; }

        public string ServicioPublicoEmpleo { get; set; }

        public ConvenioEmpresaDto ConvenioColectivo { get; set; }

        public List<int> Bonificaciones { get; set; }

        public decimal PorcentajeMinusvalia { get; set; }

        public TipoRelacionLaboralCaracterEspecial RelacionLaboralCaracterEspecial { get; set; }

        /// <summary>
        /// Nullable, so an unset unemployment situation is distinguishable from any enum member.
        /// </summary>
        public TipoSituacionDesempleoContratacion? SituacionDesempleado { get; set; }

        public bool EsPrimerTrabajadorContratado { get; set; }

        public bool EsContratoFijoDiscontinuo { get; set; }

        public string ActividadProfesionalTrabajadorFijoDiscontinuo { get; set; }

        public string ActividadProfesionalEmpresaFijoDiscontinuo { get; set; }

        public string DuracionActividadProfesionalFijoDiscontinuo { get; set; }

        public string DuracionEstimadaActividadProfesionalFijoDiscontinuo { get; set; }

        public string JornadaEstimadaFijoDiscontinuo { get; set; }

        public string TipoJornadaEstimadaFijoDiscontinuo { get; set; }

        public string DistribucionHorariaFijoDiscontinuo { get; set; }

        public string PermiteModalidadTiempoParcialFijoDiscontinuo { get; set; }

        public string ContratoRelevo { get; set; }

        public string ServicioPublicoEmpleoDemandante { get; set; }

        public string ServicioPublicoEmpleoContratoDuracionDeterminada { get; set; }

        public string NumeroContratoDuracionDeterminada { get; set; }

        public string FechaContratoDuracionDeterminada { get; set; }

        public string NifNieTrabajadorSustituido { get; set; }

        public string FechaNacimientoTrabajadorSustituido { get; set; }

        public string DireccionCentroTrabajadorSustituido { get; set; }

        public string PuestoTrabajoTrabajadorSustituido { get; set; }

        public string CategoriaTrabajadorSustituido { get; set; }

        public string ReduccionJornadaTrabajadorSustituido { get; set; }

        public string FechaAltaTrabajadorSustituido { get; set; }

        public string FechaBajaTrabajadorSustituido { get; set; }

        public string ServicioPublicoEmpleoTrabajadorSustituido { get; set; }

        public string NumeroContratoTrabajadorSustituido { get; set; }

        public string FechaRegistroContratoTrabajadorSustituido { get; set; }

        public TipoTrabajadoresDiscapacitadosConSinDiscapacidadSeveraEnum TipoTrabajadorDiscapacitadosConSinDiscapacidadSevera { get; set; }

        public TipoTrabajadoresInscritosOficinaEmpleoEnum TipoTrabajadoresInscritosOficinaEmpleo { get; set; }

        public TipoTrabajadorDesempleadoEnum TipoTrabajador { get; set; }

        public TiposituacionExclusionSocial TipoExclusionSocialVictimas { get; set; }

        public string ServicioPublicoEmpleoTrabajador { get; set; }

        /// <summary>
        /// Unlike the registration number below, this date raises no change notification.
        /// </summary>
        public DateTime? FechaRegistroContratoTrabajador { get; set; }

        private string numeroRegistroContratoTrabajador;

        /// <summary>
        /// Accepts 14 to 16 characters. The format in the message is E (1) + province (2) + year
        /// (4) + sequence (7) = 14 characters, and an optional 2-character suffix brings it to 16.
        /// </summary>
        [StringLength(16, ErrorMessage = "E+Provincia(2)+Año(4)+Número secuencial(7). En caso de transformación añadir 55 al final y 00 en el caso de ser un contrato inicial", MinimumLength = 14)]
        public string NumeroRegistroContratoTrabajador
        {
            get
            {
                return this.numeroRegistroContratoTrabajador;
            }
            set
            {
                // String comparison is by value, so reassigning an equal string raises no
                // notification.
                if (value != this.numeroRegistroContratoTrabajador)
                {
                    this.numeroRegistroContratoTrabajador = value;
                    NotifyOfPropertyChange("NumeroRegistroContratoTrabajador");
                }
            }
        }

        /// <summary>
        /// These previous-record fields mirror the current registration fields but are plain
        /// auto-properties, so neither the length check nor change notification applies to them.
        /// </summary>
        public string ContratoFichaAnterior { get; set; }

        public DateTime? FechaAltaFichaAnterior { get; set; }

        public DateTime? FechaRegistroContratoTrabajadorFichaAnterior { get; set; }

        public string NumeroRegistroContratoTrabajadorFichaAnterior { get; set; }

        public string ServicioPublicoEmpleoTrabajadorFichaAnterior { get; set; }

        public string NombreObra { get; set; }

        public string DireccionObra { get; set; }

        public bool TrabajadorAmparoProgramasFomentoEmpleoAgrario { get; set; }

        public bool AyuntamientosFuncionarios { get; set; }

        /// <summary>
        /// Contact details are free text with no format validation.
        /// </summary>
        public string Email { get; set; }

        public string Telefono { get; set; }

        public string Fax { get; set; }
        #endregion

        /// <summary>
        /// Worker collective (fixed-discontinuous, permanent...) printed on the contract.
        /// </summary>
        public T61Enum? ColectivoTrabajador { get; set; }

        /// <summary>
        /// Seniority date printed on the contract.
        /// </summary>
        public DateTime? FechaAntiguedad { get; set; }

        /// <summary>
        /// Work or service that justifies the contract.
        /// </summary>
        public string NombreObraJustificacionContrato { get; set; }

        /// <summary>
        /// Register number of the contract of a call-up of a fixed-discontinuous worker.
        /// </summary>
        public string NumeroRegistroContratoTrabajadorLlamamiento { get; set; }
    }
}
