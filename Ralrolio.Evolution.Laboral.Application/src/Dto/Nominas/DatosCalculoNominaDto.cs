/*
 * A data-transfer object that carries one payroll calculation: dates, names, day and hour counts,
 * contribution bases, gross, deduction, income-tax and net amounts. Alongside these it holds lists
 * of tramos, bonuses, extra-pay amounts, IT periods and debt discounts. The read-only properties
 * are recomputed from those lists on every read, with nothing cached. They treat a null list as
 * empty, returning null, false or zero instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;


using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Deudas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Contratos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;

using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Deudas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Nominas
{
    /// <summary>
    /// Pairs this DTO with the DatosCalculoNomina domain entity for attribute-driven object
    /// mapping, so property names here are what that mapping matches on.
    /// </summary>
    [MapFrom(typeof(DatosCalculoNomina))]
    public class DatosCalculoNominaDto : BaseDto
    {
        #region Properties
        /// <summary>
        /// The scalar properties from here on are plain auto-properties with no validation or
        /// cross-checks, so ranges and consistency between them depend entirely on whoever fills
        /// the DTO.
        /// </summary>
        public DateTime FechaCalculo { get; set; }
        public String NombreTrabajador { get; set; }
        public String NombreCentro { get; set; }
        public String NombreEmpresa { get; set; }
        public String NombreRegimen { get; set; }
        public Decimal PorcentajeIT { get; set; }
        public Decimal PorcentajeIMS { get; set; }
        public String DescripcionLimiteTarifa { get; set; }
        public String Contrato { get; set; }
        public Decimal CoefTParcial { get; set; }
        public Int32 Tarifa { get; set; }
        public DateTime FechaAlta { get; set; }
        /// <summary>
        /// The only nullable date here, so readers must check HasValue before using it; the other
        /// dates default to DateTime.MinValue when unset.
        /// </summary>
        public DateTime? FechaBaja { get; set; }
        public DateTime FechaInicio { get; set; }
        public DateTime FechaFin { get; set; }
        public Decimal LimiteMinCotizacion { get; set; }
        public Decimal LimiteMaxCotizacionCC { get; set; }
        public Decimal LimiteMaxCotizacionCP { get; set; }
        public Decimal BC { get; set; }
        /// <summary>
        /// Stored independently of BccTramos further down, which sums the tramos' own BCC values;
        /// nothing keeps the two equal. For example, tramos with BCC 1000, null and 250.5 give
        /// BccTramos 1250.5 whatever is stored here.
        /// </summary>
        public Decimal BCC { get; set; }
        public Decimal BCCNormalizada { get; set; }
        /// <summary>
        /// Likewise independent of BcpTramos, which skips tramos whose BCP is null and yields 0
        /// when Tramos is null.
        /// </summary>
        public Decimal BCP { get; set; }
        public Decimal BCPNormalizada { get; set; }
        public Decimal BCCIncapacidadTemporal { get; set; }
        public Decimal BCPIncapacidadTemporal { get; set; }
        public Decimal DiasAlta { get; set; }
        public Decimal DiasCotizados { get; set; }
        public Decimal DiasCotizadosAlta { get; set; }
        public Decimal DiasDevengados { get; set; }
        public Decimal DiasMes { get; set; }
        public Decimal NumSemanas { get; set; }
        public Decimal DiasLunesAViernes { get; set; }
        public Decimal DiasLunesASabado { get; set; }
        public Decimal DiasFestivos { get; set; }
        public Decimal NumDomingos { get; set; }
        public Decimal DiasSancion { get; set; }
        public Decimal DiasAbsentismo { get; set; }
        public Decimal DiasHuelga { get; set; }
        public Decimal DiasVacaciones { get; set; }
        public Decimal DiasAsuntosPropios { get; set; }
        public Decimal DiasEreTotal { get; set; }
        public Decimal DiasEreParcial { get; set; }
        public Decimal DiasPermisoNoRetribuido { get; set; }
        public Decimal HorasDevengadas { get; set; }
        public Decimal HorasCotizadas { get; set; }
        public Decimal HorasNocturnas { get; set; }
        public Decimal HorasExtraTipo1 { get; set; }
        public Decimal HorasExtraTipo2 { get; set; }
        public Decimal HorasExtraEstructuralesTipo1 { get; set; }
        public Decimal HorasExtraEstructuralesTipo2 { get; set; }
        public Decimal HorasComplementarias { get; set; }
        public Decimal CuotaFLC { get; set; }
        public Decimal VacacionesNoDisfrutadas { get; set; }
        public Decimal DiasHuelgaParcial { get; set; }
        public Decimal DiasEnfermedad { get; set; }
        public Decimal DiasAccidente { get; set; }
        public Decimal DiasMaternidad { get; set; }
        public Decimal DiasRiesgoEmbarazo { get; set; }
        public Decimal DiasSalarioTramitacion { get; set; }
        public Decimal DiasPagaVerano { get; set; }
        public Decimal DiasPagaNavidad { get; set; }
        public Decimal DiasPagaBeneficios { get; set; }
        public Decimal DiasPagaEspecial1 { get; set; }
        public Decimal DiasPagaEspecial2 { get; set; }
        public Decimal DiasPagaEspecial3 { get; set; }
        public Decimal HorasCotizadasSalariosTramitacion { get; set; }
        public Decimal HorasTrabajadasExpRegEmpParcial { get; set; }
        public Decimal BrutoNominaMes { get; set; }
        public Decimal BruotPagaVerano { get; set; }
        public Decimal BrutoPagaNavidad { get; set; }
        public Decimal BrutoPagaEspecial1 { get; set; }
        public Decimal BrutoPagaEspecial2 { get; set; }
        public Decimal BrutoPagaEspecial3 { get; set; }
        public Decimal BrutoPagaEspecial4 { get; set; }
        public Decimal BrutoPagaEspecial5 { get; set; }
        public Decimal RemuneracionTotal { get; set; }
        public Decimal ProrrataTagasExtra { get; set; }
        public Decimal BaseSeguridadSocial { get; set; }
        public Decimal PorcentajeSeguridadSocial { get; set; }
        public Decimal DescuentoSeguridadSocial { get; set; }
        public Decimal BaseAccidentesTrabajo { get; set; }
        public Decimal PorcentajeAccidentesTrabajo { get; set; }
        public Decimal DescuentoAccidentesTrabajo { get; set; }
        /// <summary>
        /// Stored, not derived: nothing here adds up the Descuento properties above or
        /// TotalDescuentosDeudas into it.
        /// </summary>
        public Decimal TotalDescuentos { get; set; }

        public Decimal BaseIRPFNominaMes { get; set; }
        public Decimal BaseIRPFPagaNavidad { get; set; }
        public Decimal PorcentajeIRPFNomina { get; set; }
        public Decimal PorcentajeIRPFPagaExtra { get; set; }
        public Decimal PorcentajeIRPFEspecie { get; set; }
        public Decimal DescuentoIRPFNomina { get; set; }
        public Decimal BaseIRPFPagaVerano { get; set; }
        public Decimal BaseIRPFPagaEspecial1 { get; set; }
        public Decimal BaseIRPFPagaEspecial2 { get; set; }
        public Decimal BaseIRPFPagaEspecial3 { get; set; }
        public Decimal BaseIRPFPagaEspecial4 { get; set; }
        public Decimal BaseIRPFPagaEspecial5 { get; set; }
        public Decimal DescuentoIRPFPagaVerano { get; set; }
        public Decimal DescuentoIRPFPagaNavidad { get; set; }
        public Decimal DescuentoIRPFPagaEspecial1 { get; set; }
        public Decimal DescuentoIRPFPagaEspecial2 { get; set; }
        public Decimal DescuentoIRPFPagaEspecial3 { get; set; }
        public Decimal DescuentoIRPFPagaEspecial4 { get; set; }
        public Decimal DescuentoIRPFPagaEspecial5 { get; set; }

        /// <summary>
        /// The net amounts are stored values too; none is computed from the matching gross, IRPF
        /// and Social Security figures in this class.
        /// </summary>
        public Decimal NetoNominaMes { get; set; }
        public Decimal NetoPagaVerano { get; set; }
        public Decimal NetoPagaNavidad { get; set; }
        public Decimal NetoPagaEspecial1 { get; set; }
        public Decimal NetoPagaEspecial2 { get; set; }
        public Decimal NetoPagaEspecial3 { get; set; }
        public Decimal NetoPagaEspecial4 { get; set; }
        public Decimal NetoPagaEspecial5 { get; set; }
        public Decimal CuotaSeguridadSocialEmpresa { get; set; }

        /// <summary>
        /// Source for every derived tramo property. TramosL00 and TramosL13 build a new filtered
        /// list on each read, returning null when this is null and an empty list when no tramo
        /// matches. TieneTramosL13 reads TramosL13 twice, so it filters twice.
        /// TieneTramoPluriempleo is true when any tramo has a positive value in any of its three
        /// pluriempleo bases. For example, a tramo with BaseDesempleoPluriempleo 0 and
        /// BaseFOGASAPluriempleo 12.5 makes it true, while null or zero bases are ignored.
        /// </summary>
        public IList<TramoDto> Tramos { get; set; }

        ///<summary>
        ///tramos de liquidacion tipo l00
        ///</summary>
        public IList<TramoDto> TramosL00 { get { return this.Tramos != null ? this.Tramos.Where(x => x.TipoLiquidacion == TipoLiquidacionEnum.L00).ToList() : null; } }
        ///<summary>
        ///lista de tramos de liquidacion tipo l13
        ///</summary>
        public IList<TramoDto> TramosL13 { get { return this.Tramos != null ? this.Tramos.Where(x => x.TipoLiquidacion == TipoLiquidacionEnum.L13).ToList() : null; } }
        ///<summary>
        ///tiene tramos de liquidacion tipo l13
        ///</summary>
        public Boolean TieneTramosL13 { get { return this.TramosL13 != null && this.TramosL13.Count > 0; } }
        ///<summary>
        ///tiene bonificaciones tipo l13
        ///</summary>
        public Boolean TieneBonificacionesL13 { get { return this.BonificacionesL13 != null && this.BonificacionesL13.Count > 0; } }
        ///<summary>
        ///tiene tramos de tipo parcial
        ///</summary>
        public Boolean TieneTramoParcial { get { return this.Tramos != null && this.Tramos.Any(x => x.TieneTramoParcial); } }
        ///<summary>
        ///calcula si tiene tramos de pluriempleo
        ///</summary>
        public Boolean TieneTramoPluriempleo { get { return this.Tramos != null && this.Tramos.Any(x => (x.BaseDesempleoPluriempleo.HasValue && x.BaseDesempleoPluriempleo.Value > 0) || (x.BaseFOGASAPluriempleo.HasValue && x.BaseFOGASAPluriempleo.Value > 0) || (x.BaseFormacionProfesionalPluriempleo.HasValue && x.BaseFormacionProfesionalPluriempleo.Value > 0)); } }

        /// <summary>
        /// Independent of BonificacionesL13; only the L13 list is inspected by
        /// TieneBonificacionesL13, which is false for null or empty.
        /// </summary>
        public IList<BonificacionNominaDto> Bonificaciones { get; set; }
        public IList<BonificacionNominaDto> BonificacionesL13 { get; set; }

        /// <summary>
        /// Drives HasPagasExtra and HasPagasExtraDistribuidas below; their results change as soon
        /// as this list is replaced or modified.
        /// </summary>
        public IList<DatosCalculoPagaExtraDto> ImportesPagaExtra { get; set; }
        /// <summary>
        /// Declared virtual like Deudas, so a derived class can override the accessors.
        /// </summary>
        public virtual IList<DatosCalculoPeriodosITDto> ImportesPeriodoIT { get; set; }

        /// <summary>
        /// Summed by TotalDescuentosDeudas using each entry's Importe; a null list yields 0 and an
        /// empty list also sums to 0.
        /// </summary>
        public virtual IList<DescuentoDeudaDto> Deudas { get; set; }

        /// <summary>
        /// True only when the list exists and has at least one entry, regardless of its
        /// distribution types.
        /// </summary>
        public Boolean HasPagasExtra
        {
            get
            {
                // Guards the Count access below, since a null list must read as having no extra
                // pays rather than throw.
                if (this.ImportesPagaExtra == null)
                    return false;
                else
                    return this.ImportesPagaExtra.Count > 0;
            }
        }

        /// <summary>
        /// True when at least one extra-pay entry is distributed month by month (AbonarMesAMes),
        /// even if others are not.
        /// </summary>
        public Boolean HasPagasExtraDistribuidas
        {
            get
            {
                // Going through HasPagasExtra first guarantees ImportesPagaExtra is non-null and
                // non-empty before the LINQ Count, which would throw on null.
                if (!this.HasPagasExtra)
                    return false;
                else
                    return this.ImportesPagaExtra.Count(x => x.TipoDistribucion == DistribucionPagasExtra.AbonarMesAMes) > 0;
            }
        }
        ///<summary>
        ///total de BCC de los tramos de liquidacion
        ///</summary>
        public Decimal BccTramos { get { return this.Tramos == null ? 0.0m : this.Tramos.Where(x => x.BCC.HasValue).Sum(x => x.BCC.Value); } }
        ///<summary>
        ///total de BCP de los tramos de liquidacion
        ///</summary>
        public Decimal BcpTramos { get { return this.Tramos == null ? 0.0m : this.Tramos.Where(x => x.BCP.HasValue).Sum(x => x.BCP.Value); } }
        ///<summary>
        ///total de descuentos de deudas
        ///</summary>
        public Decimal TotalDescuentosDeudas { get { return this.Deudas == null ? 0.0m : this.Deudas.Sum(x => x.Importe); } }
        #endregion
    }
}
