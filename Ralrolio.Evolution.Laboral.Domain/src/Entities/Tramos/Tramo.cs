/*
 * Models one contribution segment of a Sueldo. A segment is a date range with its day and hour
 * counts and the bases, bonuses and benefits that fall inside it. WithSueldo binds the segment to
 * its Sueldo and worker, and WithBonificacion and AjustarA30Dias then fill in or rescale its
 * figures. Romper and RomperTramo cut a segment at a date: the current object keeps the earlier
 * part with prorated amounts, and a Clone carries the later part, which receives the original
 * totals minus what stayed, so the split amounts add back up. The query methods read the Sueldo's
 * Ficha to decide whether bases apply and which contract rules hold, and UnificarTramo merges a
 * segment into the last one of a list.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Ralrolio.Evolution.Laboral.Domain.Business.Helpers;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Factories.Tramos;
using System.Collections.Generic;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Core.Domain.Entities;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Tramos
{
    /// <summary>
    /// Equality goes through HasSameObjectSignatureAs below. The protected internal constructor
    /// limits creation to this assembly and subclasses, such as Clone.
    /// </summary>
    public class Tramo : Ralrolio.Core.Domain.Entities.Entity
    {
        protected internal Tramo()
        {
        }

        /// <summary>
        /// The owning payroll. Most queries below dereference it and its Ficha, and Romper hands
        /// the later part of a split to it.
        /// </summary>
        public virtual Sueldo Sueldo { get; set; }

        public virtual Trabajador Trabajador { get; set; }

        /// <summary>
        /// Filled by WithSueldo from the Sueldo's affiliation number; Clone does not copy it.
        /// </summary>
        public string NumeroAfiliacion { get; internal set; }

        /// <summary>
        /// Filled by WithSueldo from the worker's NifCif; Clone does not copy it.
        /// </summary>
        public string NIF { get; internal set; }

        /// <summary>
        /// Clone copies the devengo period unchanged into both parts of a split, unlike FechaInicio
        /// and FechaFin, which are cut.
        /// </summary>
        public DateTime InicioPeriodoDevengo { get; set; }

        public DateTime FinPeriodoDevengo { get; set; }

        /// <summary>
        /// Clone normalizes this to the start of the day, and AplicaSolidaridadTramo1 compares it
        /// exactly with the Sueldo's FechaInicio.
        /// </summary>
        public DateTime FechaInicio { get; set; }

        /// <summary>
        /// This is an inclusive end kept at the end of the day; RomperTramo sets it to the day
        /// before the split date.
        /// </summary>
        public DateTime FechaFin { get; set; }

        public DateTime? FechaControl { get; set; }

        public MotivoAtrasoEnum? Motivo { get; set; }

        /// <summary>
        /// The day count between FechaInicio and FechaFin, from TotalDays or from the
        /// real-working-days variant. RomperTramo prorates the benefit amounts per unit of this
        /// value.
        /// </summary>
        public decimal? Dias { get; set; }

        /// <summary>
        /// Starts as Dias plus any DiasDeAjuste and is floored at zero by AjustarA30Dias. It is
        /// raised to the sum of the two partial counts when that sum is larger, and it serves as
        /// the default divisor when bases are prorated.
        /// </summary>
        public decimal? DiasCotizados { get; set; }

        public decimal? Horas { get; set; }

        public decimal? HorasTutoria { get; set; }

        public decimal? HorasFormacion { get; set; }

        public decimal? HorasFormacionDistancia { get; set; }

        public decimal? BaseDesempleoPluriempleo { get; set; }

        public decimal? BaseFOGASAPluriempleo { get; set; }

        public decimal? BaseFormacionProfesionalPluriempleo { get; set; }

        public decimal? BaseDesempleoPluriempleoParcial { get; set; }

        public decimal? BaseFOGASAPluriempleoParcial { get; set; }

        public decimal? BaseFormacionProfesionalPluriempleoParcial { get; set; }

        /// <summary>
        /// Holds the last amount passed to WithBonificacion; each call replaces it rather than
        /// adding to it.
        /// </summary>
        public decimal? Bonificacion { get; set; }

        public TipoTramoEnum TipoTramo { get; set; }

        public TipoTramoEnum? TipoTramoParcial { get; set; }

        public TipoLiquidacionEnum TipoLiquidacion { get; set; }

        /// <summary>
        /// The liquidation type's code as the SILTRA files give it (L00, L13 ...).
        /// </summary>
        public string CodigoTipoLiquidacion { get { return TipoLiquidacion.ToString(); } }

        /// <summary>
        /// Clone starts every new part as Pendiente.
        /// </summary>
        public EstadoTramo Estado { get; set; }

        public decimal? BCC { get; set; }

        public decimal? BCP { get; set; }

        /// <summary>
        /// Paired with DiasCotizadosParcial: the two are only rescaled when both are non-null. For
        /// EREParcial_Trabajado this count is the prorating divisor.
        /// </summary>
        public decimal? DiasCotizadosParcialTrabajado { get; set; }

        public decimal? DiasCotizadosParcial { get; set; }

        public decimal? BCCParcial { get; set; }

        public decimal? BCPParcial { get; set; }

        public decimal? BCCSinPPE { get; set; }

        /// <summary>
        /// Set together with DiasDeAjuste by AjustarA30Dias. When the segment is split, the
        /// adjustment moves to the later part.
        /// </summary>
        public bool AjustadoA30Dias { get; set; }

        public decimal? DiasDeAjuste { get; set; }

        /// <summary>
        /// When this is positive, RomperTramo prorates bases per hour of this value instead of per
        /// DiasCotizados.
        /// </summary>
        public decimal? HorasTiempoParcial { get; set; }

        public decimal? CoeficienteEREParcial { get; set; }

        public decimal? BaseHorasExtra { get; set; }

        public decimal? BaseHorasExtraEstructurales { get; set; }

        public decimal? PrestacionINSSEnfermedad { get; set; }

        public decimal? PrestacionINSSAccidente { get; set; }

        public decimal? HorasComplementarias { get; set; }

        public decimal? BaseHorasComplementarias { get; set; }

        public decimal PorcentajeTrabajado { get; set; }

        public decimal CotizacionAdicionalSolidaridadTramo1 { get; set; }

        public decimal CotizacionAdicionalSolidaridadTramo2 { get; set; }

        public decimal CotizacionAdicionalSolidaridadTramo3 { get; set; }

        #region methods

        /// <summary>
        /// Validates the Sueldo before binding anything. It must have a worker and either a Centro
        /// object or a CodigoCentro; otherwise a translated InvalidOperationException is thrown and
        /// nothing is assigned. Returns this so that calls can be chained.
        /// </summary>
        public Tramo WithSueldo(Sueldo sueldo)
        {
            if (sueldo == null)
            {
                throw new ArgumentNullException("nomina");
            }

            if (sueldo.Trabajador == null)
            {
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoAsignarNominaSinTrabajador"));
            }

            if (sueldo.Centro == null && sueldo.CodigoCentro == null)
            {
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoAsignarNominaSinCentro"));
            }

            this.Trabajador = sueldo.Trabajador;
            this.NumeroAfiliacion = sueldo.NumeroAfiliacionSeguridadSocialTrabajador;
            this.NIF = sueldo.Trabajador.NifCif;
            this.Sueldo = sueldo;

            return this;
        }

        /// <summary>
        /// Shifts DiasCotizados by ajuste and, outside non-agrarian part-time calculations,
        /// rescales the bases in proportion to the new day count. Example: Dias 31 with ajuste -1
        /// gives DiasCotizados 30, so a BCC of 3100 becomes 3100 / 31 * 30 = 3000. Dias 28 with
        /// ajuste 2 turns 2800 into 3000.
        /// </summary>
        internal void AjustarA30Dias(decimal? ajuste, CalculoNominaBase calculo)
        {
            int diasTotales = 30;
            this.DiasDeAjuste = ajuste;
            this.AjustadoA30Dias = true;
            this.DiasCotizados = this.Dias + ajuste;
            // A large negative adjustment is floored: Dias 5 with ajuste -10 gives 0, and the
            // rescale below then brings the bases down to zero.
            this.DiasCotizados = this.DiasCotizados < decimal.Zero ? decimal.Zero : this.DiasCotizados;
            // Part-time calculations outside the agrarian regime keep their bases; only the day
            // counts change.
            if (calculo.Ficha.EsCalculoTiempoParcial && !calculo.EsCalculoNominaRegimenAgrario)
            {
                // No ajustamos
            }
            else
            {
                // Rescaling is skipped when the count did not change, when it falls outside 0 to
                // 30, or for the EREParcial_Trabajado and MaternidadParcial_Trabajado types.
                if (this.Dias != this.DiasCotizados && this.DiasCotizados >= 0 && this.DiasCotizados <= diasTotales && TipoTramo != TipoTramoEnum.EREParcial_Trabajado && TipoTramo != TipoTramoEnum.MaternidadParcial_Trabajado)
                {
                    this.BCC = (this.BCC / this.Dias * this.DiasCotizados).Safe().Redondear();

                    this.BCP = (this.BCP / this.Dias * this.DiasCotizados).Safe().Redondear();

                    this.BCCParcial = (this.BCCParcial / this.Dias * this.DiasCotizados).Safe().Redondear();

                    this.BCPParcial = (this.BCPParcial / this.Dias * this.DiasCotizados).Safe().Redondear();
            
                    this.BCCSinPPE = (this.BCCSinPPE / this.Dias * this.DiasCotizados).Safe().Redondear();

                    this.BaseDesempleoPluriempleo = (this.BaseDesempleoPluriempleo / this.Dias * this.DiasCotizados).Safe().Redondear();

                    this.BaseFOGASAPluriempleo = (this.BaseFOGASAPluriempleo / this.Dias * this.DiasCotizados).Safe().Redondear(); 

                    this.BaseFormacionProfesionalPluriempleo = (this.BaseFormacionProfesionalPluriempleo / this.Dias * this.DiasCotizados).Safe().Redondear();
                }
            }

            // DiasCotizados may not fall below the partial plus partial-worked days: with 20 and
            // 11 against 30, it becomes 31. This runs after the rescale, so the bases keep the
            // earlier proportion.
            decimal buf = this.DiasCotizadosParcial.Safe() + this.DiasCotizadosParcialTrabajado.Safe();
            if (buf > this.DiasCotizados)
            {
                this.DiasCotizados = this.DiasCotizadosParcial.Safe() + this.DiasCotizadosParcialTrabajado.Safe();
            }
        }

        public void CambiarEstado(EstadoTramo nuevoEstado)
        {
            this.Estado = nuevoEstado;
        }

        /// <summary>
        /// Stores the hours in the field that matches the bonus type and replaces Bonificacion with
        /// importe; any other type leaves the segment unchanged. RomperTramo later prorates these
        /// hours and the amount only for Alta and the three partial worked types.
        /// </summary>
        internal Tramo WithBonificacion(TipoBonificacionEnum tipo, decimal cantidad, decimal importe)
        {
            if (tipo == TipoBonificacionEnum.Tutoria)
            {
                this.HorasTutoria = cantidad;
                this.Bonificacion = importe;
            }

            if (tipo == TipoBonificacionEnum.Formacion)
            {
                this.HorasFormacion = cantidad;
                this.Bonificacion = importe;
            }

            if (tipo == TipoBonificacionEnum.FormacionDistancia)
            {
                this.HorasFormacionDistancia = cantidad;
                this.Bonificacion = importe;
            }

            return this;
        }

        /// <summary>
        /// The current object keeps the part before fecha, and the later part is added to the
        /// Sueldo, so Sueldo must be set.
        /// </summary>
        public void Romper(DateTime fecha, CalculoNominaBase calculo)
        {
            Tramo clon = this.RomperTramo(fecha, calculo);
            this.Sueldo.AnyadirTramo(clon);
        }

        /// <summary>
        /// Cuts the segment at fecha without registering the new part. This object keeps
        /// FechaInicio up to the day before fecha, and the returned clone runs from fecha to the
        /// old FechaFin. Amounts become per-unit rates under the old divisor and are multiplied by
        /// the new divisor for the first part. The clone gets the original minus the first part, so
        /// rounding neither loses nor creates any amount.
        /// </summary>
        internal Tramo RomperTramo(DateTime fecha, CalculoNominaBase calculo)
        {
            // Floor for prorated training and complementary hours: a positive count never
            // truncates to zero in the first part.
            int horasMinimas = 1;

            // The per-unit divisor before the cut is the part-time hours when positive, otherwise
            // DiasCotizados. A zero divisor with a non-null base makes the divisions below throw
            // DivideByZeroException.
            decimal divisor = Ralrolio.Core.Infraestructure.Utils.DecimalExtensions.Safe(this.HorasTiempoParcial) > decimal.Zero ? Ralrolio.Core.Infraestructure.Utils.DecimalExtensions.Safe(this.HorasTiempoParcial) : Ralrolio.Core.Infraestructure.Utils.DecimalExtensions.Safe(this.DiasCotizados);

            // For EREParcial_Trabajado the rate is taken per partial worked day instead.
            if (this.TipoTramo == TipoTramoEnum.EREParcial_Trabajado)
            {
                divisor = Ralrolio.Core.Infraestructure.Utils.DecimalExtensions.Safe(this.DiasCotizadosParcialTrabajado);
            }

            decimal? bccPorUnidad = this.BCC / divisor;

            decimal? bcpPorUnidad = this.BCP / divisor;

            decimal? bccSinPPEPorUnidad = this.BCCSinPPE / divisor;

            // Partial bases have their own per-day rate. When there is no positive partial day
            // count, the whole amount is taken as the rate, and below it is multiplied by the new
            // partial day count.
            decimal? bccParcialPorDia = Ralrolio.Core.Infraestructure.Utils.DecimalExtensions.Safe(this.DiasCotizadosParcial) > decimal.Zero ? this.BCCParcial / this.DiasCotizadosParcial : this.BCCParcial;

            decimal? bcpParcialPorDia = Ralrolio.Core.Infraestructure.Utils.DecimalExtensions.Safe(this.DiasCotizadosParcial) > decimal.Zero ? this.BCPParcial / this.DiasCotizadosParcial : this.BCPParcial;

            decimal? baseDesempleoPorUnidad = this.BaseDesempleoPluriempleo / divisor;

            decimal? baseFOGASAPorUnidad = this.BaseFOGASAPluriempleo / divisor;

            decimal? baseFormacionProfesionalPorUnidad = this.BaseFormacionProfesionalPluriempleo / divisor;

            // Benefit amounts are always prorated per Dias, whatever the divisor.
            decimal? prestacionEnfermedadPorDia = this.PrestacionINSSEnfermedad / this.Dias;

            decimal? prestacionAccidentePorDia = this.PrestacionINSSAccidente / this.Dias;

            decimal? baseHorasExtraPorUnidad;
            decimal? baseHorasExtraEstructuralesPorUnidad;
            decimal? baseHorasComplementariasPorUnidad;
            decimal? bonificacionPorUnidad;

            // Snapshot of every value the first part overwrites; these are needed later to give
            // the clone the remainder.
            decimal? horasTutoriaOriginal = this.HorasTutoria;
            decimal? horasFormacionOriginal = this.HorasFormacion;
            decimal? horasFormacionDistanciaOriginal = this.HorasFormacionDistancia;
            decimal? horasTiempoParcialOriginal = this.HorasTiempoParcial;
            decimal? horasComplementariasOriginal = this.HorasComplementarias;
            decimal? diasCotizadosOriginal = this.DiasCotizados;
            decimal? horasOriginal = this.Horas;
            decimal? bccParcialOriginal = this.BCCParcial;
            decimal? bcpParcialOriginal = this.BCPParcial;
            decimal? bccOriginal = this.BCC;
            decimal? bcpOriginal = this.BCP;
            decimal? bccSinPPEOriginal = this.BCCSinPPE;
            decimal? baseDesempleoOriginal = this.BaseDesempleoPluriempleo;
            decimal? baseFOGASAOriginal = this.BaseFOGASAPluriempleo;
            decimal? baseFormacionProfesionalOriginal = this.BaseFormacionProfesionalPluriempleo;
            decimal? baseHorasComplementariasOriginal = this.BaseHorasComplementarias;
            decimal? baseHorasExtraOriginal = this.BaseHorasExtra;
            decimal? baseHorasExtraEstructuralesOriginal = this.BaseHorasExtraEstructurales;
            decimal? prestacionEnfermedadOriginal = this.PrestacionINSSEnfermedad;
            decimal? prestacionAccidenteOriginal = this.PrestacionINSSAccidente;
            decimal? bonificacionOriginal = this.Bonificacion;

            // Extra-hour and complementary-hour bases and the bonus are split only for these four
            // types. For the other types the rates stay null, the first part keeps the whole
            // amounts, and the clone is not given them.
            if ((this.TipoTramo == TipoTramoEnum.Alta
                || this.TipoTramo == TipoTramoEnum.EREParcial_Trabajado
                || this.TipoTramo == TipoTramoEnum.MaternidadParcial_Trabajado
                || this.TipoTramo == TipoTramoEnum.RiesgoEmbarazoParcial_Trabajado))
            {
                if (this.BaseHorasExtra != null)
                {
                    baseHorasExtraPorUnidad = this.BaseHorasExtra / divisor;
                }
                else
                {
                    baseHorasExtraPorUnidad = null;
                }

                if (this.BaseHorasExtraEstructurales != null)
                {
                    baseHorasExtraEstructuralesPorUnidad = this.BaseHorasExtraEstructurales / divisor;
                }
                else
                {
                    baseHorasExtraEstructuralesPorUnidad = null;
                }

                if (this.BaseHorasComplementarias != null)
                {
                    baseHorasComplementariasPorUnidad = this.BaseHorasComplementarias / divisor;
                }
                else
                {
                    baseHorasComplementariasPorUnidad = null;
                }

                if (this.Bonificacion != null)
                {
                    bonificacionPorUnidad = this.Bonificacion / divisor;
                }
                else
                {
                    bonificacionPorUnidad = null;
                }
            }
            else
            {
                baseHorasExtraPorUnidad = null;
                baseHorasExtraEstructuralesPorUnidad = null;
                baseHorasComplementariasPorUnidad = null;
                bonificacionPorUnidad = null;
            }

            DateTime fechaFinOriginal = this.FechaFin;
            decimal? diasDeAjusteOriginal = this.DiasDeAjuste;

            bool ajustadoA30DiasOriginal = this.AjustadoA30Dias;
            // The first part ends at the end of the day before fecha. Dias is then recomputed for
            // the shortened range, using the real-working-days count when that calculation mode is
            // on.
            this.FechaFin = fecha.AddDays(-1).EndOfDay();
            this.Dias = this.FechaInicio.TotalDays(this.FechaFin);

            if (calculo.EsCalculoCotizacionJornadasReales == true)
            {
                this.Dias = this.FechaInicio.TotalDaysConJornadaRealPracticas(this.FechaFin, calculo.VariacionDiasJornadasRealesPracticas.Dias);
            }

            // The partial counts keep their old share of DiasCotizados, so this must run before
            // DiasCotizados is overwritten. Example: 20 partial days of 30, cut to 10 days, gives
            // about 6.67 partial and 3.33 worked.
            if (this.DiasCotizadosParcial != null && this.DiasCotizadosParcialTrabajado != null)
            {
                this.DiasCotizadosParcial = (this.DiasCotizadosParcial / this.DiasCotizados) * this.Dias;
                this.DiasCotizadosParcialTrabajado = this.Dias - this.DiasCotizadosParcial;
            }

            this.DiasCotizados = this.Dias;

            // The new divisor, for part-time, is the old hours scaled by the day share and
            // truncated. It uses diasCotizadosOriginal because DiasCotizados was just overwritten,
            // while HorasTiempoParcial still holds the old value. Example: 80 hours over 30 days
            // cut to 10 days gives (int)26.67 = 26.
            divisor = Ralrolio.Core.Infraestructure.Utils.DecimalExtensions.Safe(this.HorasTiempoParcial) > decimal.Zero ? ((int)((Ralrolio.Core.Infraestructure.Utils.DecimalExtensions.Safe(this.HorasTiempoParcial) * Ralrolio.Core.Infraestructure.Utils.DecimalExtensions.Safe(this.Dias)) / Ralrolio.Core.Infraestructure.Utils.DecimalExtensions.Safe(diasCotizadosOriginal))) : Ralrolio.Core.Infraestructure.Utils.DecimalExtensions.Safe(this.DiasCotizados);

            if (this.TipoTramo == TipoTramoEnum.EREParcial_Trabajado)
            {
                divisor = Ralrolio.Core.Infraestructure.Utils.DecimalExtensions.Safe(this.DiasCotizadosParcialTrabajado);
            }

            // If truncation leaves zero hours, one hour is used so that the first part keeps at
            // least one hour's base.
            if (Ralrolio.Core.Infraestructure.Utils.DecimalExtensions.Safe(this.HorasTiempoParcial) > decimal.Zero && divisor == decimal.Zero)
            {
                divisor = decimal.One;
            }

            // Partial bases are rescaled by the new partial day count, not by divisor.
            if (this.BCCParcial != null && this.BCPParcial != null)
            {
                this.BCCParcial = Ralrolio.Core.Infraestructure.Utils.DecimalExtensions.Safe(bccParcialPorDia * this.DiasCotizadosParcial).Redondear();

                this.BCPParcial = Ralrolio.Core.Infraestructure.Utils.DecimalExtensions.Safe(bcpParcialPorDia * this.DiasCotizadosParcial).Redondear();
            }

            // Example: a BCC of 1200 at 80 hours is 15 per hour; with divisor 26 the first part
            // gets 390 and the clone gets 1200 - 390 = 810.
            this.BCC = Ralrolio.Core.Infraestructure.Utils.DecimalExtensions.Safe(bccPorUnidad * divisor).Redondear();
            this.BCP = Ralrolio.Core.Infraestructure.Utils.DecimalExtensions.Safe(bcpPorUnidad * divisor).Redondear();
            this.BCCSinPPE = Ralrolio.Core.Infraestructure.Utils.DecimalExtensions.Safe(bccSinPPEPorUnidad * divisor).Redondear();
            // The pluriempleo bases and the benefits are stored unrounded, unlike BCC, BCP and
            // BCCSinPPE above.
            this.BaseDesempleoPluriempleo = baseDesempleoPorUnidad * divisor;
            this.BaseFOGASAPluriempleo = baseFOGASAPorUnidad * divisor;
            this.BaseFormacionProfesionalPluriempleo = baseFormacionProfesionalPorUnidad * divisor;
            this.PrestacionINSSEnfermedad = prestacionEnfermedadPorDia * this.Dias;
            this.PrestacionINSSAccidente = prestacionAccidentePorDia * this.Dias;

            if ((this.TipoTramo == TipoTramoEnum.Alta
               || this.TipoTramo == TipoTramoEnum.EREParcial_Trabajado
               || this.TipoTramo == TipoTramoEnum.MaternidadParcial_Trabajado
               || this.TipoTramo == TipoTramoEnum.RiesgoEmbarazoParcial_Trabajado))
            {
                if (bccPorUnidad != null)
                {
                    this.BaseHorasExtra = baseHorasExtraPorUnidad * divisor;
                }

                if (baseHorasExtraEstructuralesPorUnidad != null)
                {
                    this.BaseHorasExtraEstructurales = baseHorasExtraEstructuralesPorUnidad * divisor;
                }

                if (baseHorasComplementariasPorUnidad != null)
                {
                    this.BaseHorasComplementarias = baseHorasComplementariasPorUnidad * divisor;
                }

                if (this.Bonificacion != null)
                {
                    this.Bonificacion = bonificacionPorUnidad * divisor;
                }

                // Hours are scaled by the day share and truncated, after the original is rounded
                // up with RedondearCeiling; 80 hours cut to 10 of 30 days gives 26.
                if (this.HorasTiempoParcial != null && this.HorasTiempoParcial > 0)
                {
                    this.HorasTiempoParcial = ((int)((this.HorasTiempoParcial.Safe().RedondearCeiling() * Ralrolio.Core.Infraestructure.Utils.DecimalExtensions.Safe(this.Dias)) / Ralrolio.Core.Infraestructure.Utils.DecimalExtensions.Safe(diasCotizadosOriginal)));
                }

                if (this.Horas != null && this.Horas > 0)
                {
                    this.Horas = ((int)((Ralrolio.Core.Infraestructure.Utils.DecimalExtensions.Safe(this.Horas) * Ralrolio.Core.Infraestructure.Utils.DecimalExtensions.Safe(this.Dias)) / Ralrolio.Core.Infraestructure.Utils.DecimalExtensions.Safe(diasCotizadosOriginal)));
                }

                // Training and complementary hours are prorated against the original part-time
                // hours, or against the original DiasCotizados for full-time and
                // EREParcial_Trabajado segments. This reads the already-rescaled
                // HorasTiempoParcial, so if that value truncated to zero, the day count is used.
                decimal divisorHoras = (this.HorasTiempoParcial > 0 && this.TipoTramo != TipoTramoEnum.EREParcial_Trabajado) ? Ralrolio.Core.Infraestructure.Utils.DecimalExtensions.Safe(horasTiempoParcialOriginal) : Ralrolio.Core.Infraestructure.Utils.DecimalExtensions.Safe(diasCotizadosOriginal);

                // Example: a full-time segment with 10 tutoring hours over 30 days, cut to 10
                // days, gives (int)(10 * 10 / 30) = 3, and the clone gets 7. A single hour would
                // give 0, which is raised to 1, leaving 0 for the clone.
                if (this.HorasTutoria != null && this.HorasTutoria > 0)
                {
                    this.HorasTutoria = ((int)((Ralrolio.Core.Infraestructure.Utils.DecimalExtensions.Safe((this.HorasTutoria * divisor) / divisorHoras))));

                    if (this.HorasTutoria == 0)
                    {
                        this.HorasTutoria = horasMinimas;
                    }
                }

                if (this.HorasFormacion != null && this.HorasFormacion > 0)
                {
                    this.HorasFormacion = ((int)((Ralrolio.Core.Infraestructure.Utils.DecimalExtensions.Safe((this.HorasFormacion * divisor) / divisorHoras))));

                    if (this.HorasFormacion == 0)
                    {
                        this.HorasFormacion = horasMinimas;
                    }
                }

                if (this.HorasFormacionDistancia != null && this.HorasFormacionDistancia > 0)
                {
                    this.HorasFormacionDistancia = ((int)((Ralrolio.Core.Infraestructure.Utils.DecimalExtensions.Safe((this.HorasFormacionDistancia * divisor) / divisorHoras))));

                    if (this.HorasFormacionDistancia == 0)
                    {
                        this.HorasFormacionDistancia = horasMinimas;
                    }
                }

                if (this.HorasComplementarias != null && this.HorasComplementarias > 0)
                {
                    this.HorasComplementarias = ((int)((Ralrolio.Core.Infraestructure.Utils.DecimalExtensions.Safe((this.HorasComplementarias * divisor) / divisorHoras))));

                    if (this.HorasComplementarias == 0)
                    {
                        this.HorasComplementarias = horasMinimas;
                    }
                }
            }

            // These are reset before Clone runs, because Clone copies both fields into the new
            // part.
            this.AjustadoA30Dias = false;
            this.DiasDeAjuste = 0;

            // The clone covers fecha to the old FechaFin. Clone copies BCC and BCP from this
            // object, which already holds the first part's values.
            Tramo clon = this.Clone(fecha, fechaFinOriginal, calculo);

            // An adjusted segment passes its adjustment to the later part: the clone's
            // DiasCotizados becomes its Dias plus the old DiasDeAjuste, and the partial pair is
            // re-split using the first part's share.
            if (ajustadoA30DiasOriginal)
            {
                clon.DiasCotizados = clon.Dias + diasDeAjusteOriginal;

                if (clon.DiasCotizadosParcial != null && clon.DiasCotizadosParcialTrabajado != null)
                {
                    clon.DiasCotizadosParcial = (this.DiasCotizadosParcial / this.DiasCotizados) * clon.DiasCotizados;
                    clon.DiasCotizadosParcialTrabajado = (clon.DiasCotizados) - (clon.DiasCotizadosParcial);
                }

                clon.AjustadoA30Dias = true;
                clon.DiasDeAjuste = diasDeAjusteOriginal;
            }

            if (this.BCCParcial != null && this.BCPParcial != null)
            {
                clon.BCCParcial = bccParcialOriginal - this.BCCParcial;
                clon.BCPParcial = bcpParcialOriginal - this.BCPParcial;
            }

            // clon.BCC still holds the first part's value copied by Clone, so this gives the
            // remainder, as the other subtractions against this do.
            clon.BCC = bccOriginal - clon.BCC;
            clon.BCP = bcpOriginal - clon.BCP;
            clon.BCCSinPPE = bccSinPPEOriginal - this.BCCSinPPE;
            clon.BaseDesempleoPluriempleo = baseDesempleoOriginal - this.BaseDesempleoPluriempleo;
            clon.BaseFOGASAPluriempleo = baseFOGASAOriginal - this.BaseFOGASAPluriempleo;
            clon.BaseFormacionProfesionalPluriempleo = baseFormacionProfesionalOriginal - this.BaseFormacionProfesionalPluriempleo;
            clon.PrestacionINSSEnfermedad = prestacionEnfermedadOriginal - this.PrestacionINSSEnfermedad;
            clon.PrestacionINSSAccidente = prestacionAccidenteOriginal - this.PrestacionINSSAccidente;

            if ((this.TipoTramo == TipoTramoEnum.Alta
                || this.TipoTramo == TipoTramoEnum.EREParcial_Trabajado
                || this.TipoTramo == TipoTramoEnum.MaternidadParcial_Trabajado
                || this.TipoTramo == TipoTramoEnum.RiesgoEmbarazoParcial_Trabajado))
            {
                if (baseHorasExtraPorUnidad != null)
                {
                    clon.BaseHorasExtra = baseHorasExtraOriginal - this.BaseHorasExtra;
                }

                if (baseHorasExtraEstructuralesPorUnidad != null)
                {
                    clon.BaseHorasExtraEstructurales = baseHorasExtraEstructuralesOriginal - this.BaseHorasExtraEstructurales;
                }

                if (baseHorasComplementariasPorUnidad != null)
                {
                    clon.BaseHorasComplementarias = baseHorasComplementariasOriginal - this.BaseHorasComplementarias;
                }

                if (bonificacionPorUnidad != null)
                {
                    clon.Bonificacion = bonificacionOriginal - this.Bonificacion;
                }

                // The clone gets the rounded-up original hours minus the first part's hours: 80 -
                // 26 = 54.
                if (horasTiempoParcialOriginal != null && horasTiempoParcialOriginal > 0)
                {
                    clon.HorasTiempoParcial = horasTiempoParcialOriginal.Safe().RedondearCeiling() - this.HorasTiempoParcial;
                }

                if (horasOriginal != null && horasOriginal > 0)
                {
                    clon.Horas = horasOriginal - this.Horas;
                }

                // Clone does not copy training or complementary hours, so the clone receives them
                // only when the first part ends with a positive value.
                if (this.HorasTutoria != null && this.HorasTutoria > 0)
                {
                    clon.HorasTutoria = horasTutoriaOriginal - this.HorasTutoria;
                }

                if (this.HorasFormacion != null && this.HorasFormacion > 0)
                {
                    clon.HorasFormacion = horasFormacionOriginal - this.HorasFormacion;
                }

                if (this.HorasFormacionDistancia != null && this.HorasFormacionDistancia > 0)
                {
                    clon.HorasFormacionDistancia = horasFormacionDistanciaOriginal - this.HorasFormacionDistancia;
                }

                if (this.HorasComplementarias != null && this.HorasComplementarias > 0)
                {
                    clon.HorasComplementarias = horasComplementariasOriginal - this.HorasComplementarias;
                }
            }

            return clon;
        }

        /// <summary>
        /// True only for a Vacaciones segment liquidated as L13.
        /// </summary>
        public bool EsVacacionesNoDisfrutadas
        {
            get
            {
                return TipoLiquidacion == TipoLiquidacionEnum.L13 && TipoTramo == TipoTramoEnum.Vacaciones;
            }
        }

        /// <summary>
        /// Builds a new Pendiente segment for the given range, with fresh day counts and copies of
        /// the types, devengo period, adjustment fields, hours, BCC, BCP and the partial bases.
        /// BCCSinPPE, the pluriempleo bases, the benefits, the training hours, Sueldo and the
        /// worker are not copied, so RomperTramo sets the ones it needs afterwards.
        /// </summary>
        public Tramo Clone(DateTime fechaInicio, DateTime fechaFin, CalculoNominaBase calculo)
        {
            // The range is widened to whole days before counting; the real-working-days count
            // replaces it when that calculation mode is on.
            decimal dias = fechaInicio.StartOfDay().TotalDays(fechaFin.EndOfDay());

            if (calculo.EsCalculoCotizacionJornadasReales == true)
            {
                dias = fechaInicio.TotalDaysConJornadaRealPracticas(fechaFin, calculo.VariacionDiasJornadasRealesPracticas.Dias);
            }

            Tramo tramo = new Tramo
            {
                TipoLiquidacion = this.TipoLiquidacion,
                Estado = EstadoTramo.Pendiente,
                TipoTramo = this.TipoTramo,
                FechaInicio = fechaInicio.StartOfDay(),
                FechaFin = fechaFin.EndOfDay(),
                Dias = dias,
                DiasCotizados = dias,
                InicioPeriodoDevengo = this.InicioPeriodoDevengo,
                FinPeriodoDevengo = this.FinPeriodoDevengo,
                TipoTramoParcial = this.TipoTramoParcial,
                CoeficienteEREParcial = this.CoeficienteEREParcial,
                AjustadoA30Dias = this.AjustadoA30Dias,
                DiasDeAjuste = this.DiasDeAjuste,
                HorasTiempoParcial = this.HorasTiempoParcial,
                Horas = this.Horas,
                BCCParcial = this.BCCParcial,
                BCPParcial = this.BCPParcial,
                BCC = this.BCC,
                BCP = this.BCP
            };
            
            // The partial pair is split in the source's ratio: 20 of 30 days applied to 21 new
            // days gives 14 partial and 7 worked.
            if (this.DiasCotizadosParcial != null && this.DiasCotizadosParcialTrabajado != null)
            {
                tramo.DiasCotizadosParcial = ((this.DiasCotizadosParcial / this.DiasCotizados) * tramo.DiasCotizados);
                tramo.DiasCotizadosParcialTrabajado = (tramo.DiasCotizados) - (tramo.DiasCotizadosParcial);
            }

            return tramo;
        }

        /// <summary>
        /// The Ficha must apply contribution bases, and then any positive base, a forced monthly
        /// calculation or a solidarity excess on this segment is enough. Sueldo and its Ficha are
        /// dereferenced without checks.
        /// </summary>
        public bool TieneBases()
        {
            return Sueldo.Ficha.AplicaBasesCotizacion() && (this.TieneSoloBases() || this.EsCalculoMensualForzado() || AplicaSolidaridadTramo1()); 
        }

        /// <summary>
        /// Attaches the solidarity excess only to a segment that starts at exactly the Sueldo's
        /// FechaInicio, when any of the three excess amounts is positive. A null Sueldo gives
        /// false.
        /// </summary>
        public bool AplicaSolidaridadTramo1()
        {
            return this.Sueldo != null
                && (this.Sueldo.ExcesoBCCTramo1 > decimal.Zero 
                    || this.Sueldo.ExcesoBCCTramo2 > decimal.Zero 
                    || this.Sueldo.ExcesoBCCTramo3 > decimal.Zero) 
                && this.FechaInicio == this.Sueldo.FechaInicio;
        }


        /// <summary>
        /// True when the Ficha applies bases and any listed base, hour count or benefit is
        /// positive. By operator precedence the last test stands outside that group, so a positive
        /// CoeficienteEREParcial alone makes the result true even when the Ficha applies no bases.
        /// </summary>
        public bool TieneSoloBases()
        {
            return (Sueldo.Ficha.AplicaBasesCotizacion()
                && ((BaseDesempleoPluriempleo.HasValue && BaseDesempleoPluriempleo.Value > decimal.Zero)
                || (BaseFOGASAPluriempleo.HasValue && BaseFOGASAPluriempleo.Value > decimal.Zero)
                || (BaseFormacionProfesionalPluriempleo.HasValue && BaseFormacionProfesionalPluriempleo.Value > decimal.Zero)
                || (BaseHorasComplementarias.HasValue && BaseHorasComplementarias.Value > decimal.Zero)
                || (BaseHorasExtra.HasValue && BaseHorasExtra.Value > decimal.Zero)
                || (BaseHorasExtraEstructurales.HasValue && BaseHorasExtraEstructurales.Value > decimal.Zero)
                || (BCC.HasValue && BCC.Value > decimal.Zero)
                || (BCP.HasValue && BCP.Value > decimal.Zero)
                || (BCCParcial.HasValue && BCCParcial.Value > decimal.Zero)
                || (BCPParcial.HasValue && BCPParcial.Value > decimal.Zero)
                || (Bonificacion.HasValue && Bonificacion.Value > decimal.Zero)
                || (Bonificacion.HasValue && Bonificacion.Value > decimal.Zero)
                || (HorasComplementarias.HasValue && HorasComplementarias.Value > decimal.Zero)
                || (HorasFormacion.HasValue && HorasFormacion.Value > decimal.Zero)
                || (HorasFormacionDistancia.HasValue && HorasFormacionDistancia.Value > decimal.Zero)
                || (HorasTiempoParcial.HasValue && HorasTiempoParcial.Value > decimal.Zero)
                || (HorasTutoria.HasValue && HorasTutoria.Value > decimal.Zero)
                || (PrestacionINSSAccidente.HasValue && PrestacionINSSAccidente.Value > decimal.Zero)
                || (PrestacionINSSEnfermedad.HasValue && PrestacionINSSEnfermedad.Value > decimal.Zero)))
                || (CoeficienteEREParcial.HasValue && CoeficienteEREParcial.Value > decimal.Zero);
        }

        /// <summary>
        /// Arrears are recognised solely by the L03 liquidation type.
        /// </summary>
        public bool EsAtraso()
        {
            return TipoLiquidacion == TipoLiquidacionEnum.L03;
        }

        /// <summary>
        /// Decides whether this segment is forced to a 30-day month. This is only possible for a
        /// Tarifa above 7, a non-agrarian centre and a non-Vacaciones segment. The worker's setting
        /// wins over the centre's: a worker 30-day setting gives true, a worker days-of-month
        /// setting gives false, and otherwise the centre's 30-day setting decides. Missing Sueldo,
        /// Ficha, contract or identification data gives false.
        /// </summary>
        public bool EsCalculoMensualForzado()
        {
            if (this.Sueldo != null
                && this.Sueldo.Ficha != null
                && this.Sueldo.Ficha.DatosContrato != null)
            {
                if (this.Sueldo.Ficha.DatosContrato.Tarifa > 7
                    && this.Sueldo.Ficha.DatosIdentificacion != null
                    && this.Sueldo.Ficha.DatosIdentificacion.CentroTrabajo.ObtenerRegimen().Value != RegimenEnum.Agrario
                    && TipoTramo != TipoTramoEnum.Vacaciones)
                {
                    if (this.Sueldo.Ficha.AplicaTrabajadorCalculoPor30Dias())
                    {
                        return true;
                    }
                    if (this.Sueldo.Ficha.AplicaTrabajadorCalculoPorDiasDelMes())
                    {
                        return false;
                    }
                    if (this.Sueldo.Ficha.AplicaCentroCalculoPor30Dias())
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        public bool TieneContratoFormacionoEsBecario()
        {
            return TieneContratoFormacion() || EsBecario();
        }

        /// <summary>
        /// Needs the Ficha, contract, contract record and affiliation data all present. It then
        /// matches the contract code against 421 and 521, or the special-situation code, when
        /// present, against the two listed strings.
        /// </summary>
        public bool TieneContratoFormacion()
        {
            return this.Sueldo.Ficha != null && this.Sueldo.Ficha.DatosContrato != null && this.Sueldo.Ficha.DatosContrato.Contrato != null && this.Sueldo.Ficha.DatosContrato.DatosContratoAfiliacion != null && (this.Sueldo.Ficha.DatosContrato.Contrato.Codigo == 421 || this.Sueldo.Ficha.DatosContrato.Contrato.Codigo == 521 ||
                (this.Sueldo.Ficha.DatosContrato.DatosContratoAfiliacion.SituacionDesempleoContratacionCaracterEspecial != null && (this.Sueldo.Ficha.DatosContrato.DatosContratoAfiliacion.SituacionDesempleoContratacionCaracterEspecial.Codigo == "9935"
                                                   || this.Sueldo.Ficha.DatosContrato.DatosContratoAfiliacion.SituacionDesempleoContratacionCaracterEspecial.Codigo == "9936")));
        }

        public bool EsBecario()
        {
            return this.Sueldo.Ficha.AplicaTrabajadorParticipanteProgramaFormacion();
        }

        public bool EsTrabajadorPracticasNoRemuneradas()
        {
            return this.Sueldo.Ficha.AplicaTrabajadorPracticasNoRemuneradas();
        }

        #endregion

        #region other methods

        /// <summary>
        /// Detects a relapse that continues an earlier IT period of the month, so that its segment
        /// can be merged into the last one. Only a VariacionPeriodoIT with Recaida true and a type
        /// other than AccidenteLaboral qualifies; every other case returns false.
        /// </summary>
        internal bool EsNecesarioUnificarTramo(VariacionBase variacionBase, IList<VariacionPeriodoIT> variacionesMes, IList<Tramo> tramos) 
        {
            bool aux = false;
            if (variacionBase is VariacionPeriodoIT)
            {
                var variacion = (variacionBase as VariacionPeriodoIT);

                if (variacion.Recaida != null)
                {
                    if (variacion.Recaida.Value && variacion.Tipo != TipoSituacionPeriodoEnum.AccidenteLaboral) 
                    {
                        // Another variation must have its FechaBaja on the relapse's
                        // FechaBajaInicial day and its FechaAlta on the day before the relapse's
                        // FechaBaja. Example: earlier leave from day 3 with alta on day 9, and a
                        // relapse with initial baja day 3 and baja day 10. The last segment in
                        // tramos must also share this TipoTramo.
                        aux = variacionesMes.Any(x => x.Id != variacion.Id 
                            && variacion.FechaBajaInicial != null 
                            && (variacion.FechaBajaInicial.Value.EndOfDay() == x.FechaBaja.EndOfDay() 
                            && x.FechaAlta != null && variacion.FechaBaja.AddDays(-1).StartOfDay() == x.FechaAlta.Value.StartOfDay()))
                            && tramos != null && tramos.Count > 0 && tramos[tramos.Count - 1].TipoTramo == TipoTramo;
                    }
                }
            }

            return aux;
        }

        /// <summary>
        /// If the last segment has the same TipoTramo, the list entry is replaced in place by the
        /// factory's merge of it with this segment, and the merged segment is returned. Otherwise
        /// this segment is returned and the list is not changed.
        /// </summary>
        internal Tramo UnificarTramo(IList<Tramo> tramos)
        {
            Tramo tramoAUnificar = this;
            if (tramos.Count > 0 && tramos[tramos.Count - 1].TipoTramo == this.TipoTramo)
            {
                tramoAUnificar = TramosFactory.UnificarTramo(tramos[tramos.Count - 1], this);
                tramos[tramos.Count - 1] = tramoAUnificar;
            }

            return tramoAUnificar;
        }

        #endregion

        #region base

        /// <summary>
        /// Two segments match on Id, liquidation type, both dates, both segment types and the
        /// worker's Id. Trabajador is dereferenced on both sides.
        /// </summary>
        public override bool HasSameObjectSignatureAs(BaseObject compareTo)
        {
            Tramo compareToTramo = compareTo as Tramo;
            return compareToTramo != null && Id == compareToTramo.Id
                && TipoLiquidacion == compareToTramo.TipoLiquidacion && FechaInicio == compareToTramo.FechaInicio && FechaFin == compareToTramo.FechaFin && TipoTramo == compareToTramo.TipoTramo && TipoTramoParcial == compareToTramo.TipoTramoParcial
                && Trabajador.Id == compareToTramo.Trabajador.Id;
        }

        #endregion
    }
}
