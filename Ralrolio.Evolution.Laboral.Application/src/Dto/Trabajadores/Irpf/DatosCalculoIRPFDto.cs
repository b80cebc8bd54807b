/*
 * Holds the inputs, every intermediate figure and the results of an income-tax withholding (IRPF)
 * calculation for one worker and period, and runs that calculation over its own properties.
 * CargaTrabajador fills the inputs from the worker, the ficha's IRPF data, the annual amounts and
 * an earlier calculation. That earlier calculation supplies the "before" values that a mid-year
 * regularisation needs. Validacion then reports the first broken rule as a message.
 * GenerarCalculos either applies a loaded regional percentage table or runs the national chain of
 * steps, which ends in the regularisation. The steps pass data to each other only through the
 * instance's properties, so ANYO must be set before CargaTrabajador and the steps must keep the
 * order GenerarCalculosIRPFNormal uses.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Irpf;
using Caliburn.Micro;
using Ralrolio.Core.Infraestructure.Utils;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Irpf
{
    [MapFrom(typeof(DatosCalculoIRPF))]
    public class DatosCalculoIRPFDto : BaseDto, IDatosCalculoIRPFDto
    {
        #region Construtores

        /// <summary>
        /// The constructor starts with empty lists, so Validacion and the counting steps can
        /// iterate over an instance that was never loaded without meeting null. CargaTrabajador
        /// replaces all three collections.
        /// </summary>
        public DatosCalculoIRPFDto()
        {
            CausasRegularizacion = new ObservableCollection<CausaRegularizacionImporteIrpfCalculadoDto>();
            // The change handler is attached to this initial collection only. The collection that
            // CargaTrabajador assigns later is not subscribed here.
            CausasRegularizacion.CollectionChanged += NotifyCollectionChanged;

            DESCENDIENTES = new List<DatosCalculoDescendienteDto>();
            ASCENDIENTES = new List<DatosCalculoAscendienteDto>();
        }

        #endregion


        #region FICHA

        /// <summary>
        /// Free text set through SetNotas. No calculation step reads it.
        /// </summary>
        public string Notas { get; set; }

        /// <summary>
        /// Backing field for FechaCreacion. The setter raises a change notification only when the
        /// new value differs from the stored one.
        /// </summary>
        protected DateTime fechaCreacion;
        public DateTime FechaCreacion
        {
            get
            {
                return fechaCreacion;
            }
            set
            {
                if (value == fechaCreacion) return;
                fechaCreacion = value;
                NotifyOfPropertyChange(() => FechaCreacion);
            }
        }

        /// <summary>
        /// In a custom format string, "/" and ":" are replaced by the current culture's date and
        /// time separators, so this text follows the machine's culture settings.
        /// </summary>
        public string FechaCreacionFormateado
        {
            get { return string.Format("{0:dd/MM/yyyy HH:mm:ss}", this.FechaCreacion); }
        }

        /// <summary>
        /// Reading Periodo needs Mes between 1 and 12 and ANYO of at least 1. With the default
        /// values of 0, the DateTime constructor throws, so SetANYO and SetMes must run first. For
        /// example, Mes 3 gives "03/" followed by the four-digit year.
        /// </summary>
        public string Periodo
        {
            get { return new DateTime(ANYO, Mes, 1).ToString("MM/yyyy"); }
        }


        /// <summary>
        /// Set from the ficha's Id in CargaTrabajador, which ties the calculation to the ficha it
        /// was built from.
        /// </summary>
        public int IdFicha { get; set; }

        #endregion


        /// <summary>
        /// Month of the calculation. Within this class only Periodo reads it.
        /// </summary>
        public int Mes { get; set; }

        /// <summary>
        /// Reference year for every age in the calculation. Descendant and ascendant ages are ANYO
        /// minus the birth year, and the fixed annual amounts are looked up by it, so it must be
        /// set before CargaTrabajador runs.
        /// </summary>
        public int ANYO { get; set; }

        public ObservableCollection<CausaRegularizacionImporteIrpfCalculadoDto> CausasRegularizacion { get; set; }

        /// <summary>
        /// When this is non-null, GenerarCalculos takes the regional table path and none of the
        /// national step methods run.
        /// </summary>
        protected PorcentajeIRPF PorcentajeIRPFForal { get; set; }

        public string NIF { get; set; }
        /// <summary>
        /// Birth year of the perceptor. ANYO minus this value is the age used for the 65 and 75
        /// increments of the personal minimum.
        /// </summary>
        public int ANOPER { get; set; }
        public SITUACION_FAMILIAR SITUFAM { get; set; }
        public string NIFCON { get; set; }
        public bool DISCAPACITADO { get; set; }
        public DISCAPACIDAD DISCAPER { get; set; }
        public bool MOVILPER { get; set; }
        public SITUACION_LABORAL SITUPER { get; set; }
        /// <summary>
        /// Nullable, so "no contract type" can be told apart from every real type. It stays null
        /// when none of the four situation flags on the ficha is set. Validacion requires a value
        /// exactly when SITUPER is TrabajadorActivo.
        /// </summary>
        public TIPO_CONTRATO? CONTRATO { get; set; }
        public bool MOVIL { get; set; }
        public bool RESICEME { get; set; }
        /// <summary>
        /// Holds the descendants kept by CargaTrabajador. ComputoDescendientes re-sorts them by
        /// birth year, and each one's position in this list decides its per-child amount.
        /// </summary>
        public IList<DatosCalculoDescendienteDto> DESCENDIENTES { get; set; }
        public IList<DatosCalculoAscendienteDto> ASCENDIENTES { get; set; }
        public decimal RETRIB { get; set; }
        public decimal IRREGULAR1 { get; set; }
        public decimal IRREGULAR2 { get; set; }
        public decimal COTIZACIONES { get; set; }
        public decimal GASTOSGEN { get; set; }
        public decimal INCREGASMOVIL { get; set; }
        public decimal INCREGASDISTRA { get; set; }
        /// <summary>
        /// Always reads as the sum of GASTOSGEN, INCREGASMOVIL and INCREGASDISTRA. For example,
        /// 2000 + 2000 + 3500 gives 7500.
        /// </summary>
        public decimal OTROSGASTOS { get { return this.GASTOSGEN + this.INCREGASMOVIL + this.INCREGASDISTRA; } set {} }
        public decimal GASTOS { get; set; }
        public bool RENCEME { get; set; }
        public bool PRESVIV { get; set; }

        protected decimal rNT;
        /// <summary>
        /// Unlike most figures here, RNT raises a change notification on every assignment, even
        /// when the value is unchanged.
        /// </summary>
        public decimal RNT
        {
            get
            {
                return rNT;
            }
            set
            {
                rNT = value;
                NotifyOfPropertyChange(() => RNT);
            }
        }
        /// <summary>
        /// RED20 is the earned-income reduction and RNTREDU is the net income after that reduction
        /// and the other expenses. Consecutive steps in GenerarCalculosIRPFNormal set them.
        /// </summary>
        public decimal RED20 { get; set; }
        public decimal RNTREDU { get; set; }
        public decimal PENSION { get; set; }
        public decimal HIJOS { get; set; }

        /// <summary>
        /// The fixed reductions and the pieces of the personal and family minimum are all rewritten
        /// on each national run. MinimoPersonalYFamiliar sums the minimum pieces into MINPERFA.
        /// </summary>
        public decimal DESEM { get; set; }
        public decimal MINPER { get; set; }
        public decimal _65PER { get; set; }
        public decimal _75PER { get; set; }
        public decimal MINCON { get; set; }
        public decimal MINDESG { get; set; }
        public decimal MINDES3 { get; set; }
        public decimal MINDES { get; set; }
        public decimal _65AS { get; set; }
        public decimal _75AS { get; set; }
        public decimal MINAS { get; set; }
        public decimal DISPER { get; set; }
        public decimal ASISPER { get; set; }
        public decimal MINDISC { get; set; }
        public decimal DISDES { get; set; }
        public decimal DISAS { get; set; }
        public decimal ASISDES { get; set; }
        public decimal ASISAS { get; set; }
        public decimal MDISDEAS { get; set; }
        public decimal MINDIS { get; set; }
        public decimal MINPERFA { get; set; }
        /// <summary>
        /// Computed on read from MINAS and MINDES, so the value is current only after
        /// MinimoPersonalYFamiliar has set both.
        /// </summary>
        public decimal MINFA { get { return this.MINAS + this.MINDES; } }

        /// <summary>
        /// CONYUGE and ANUALIDADES come only from the ficha's fixed annual entry. CONYUGE lowers
        /// the base, and ANUALIDADES splits it before the scale is applied.
        /// </summary>
        public decimal CONYUGE { get; set; }
        /// <summary>
        /// BASE is the amount taken through the scale, and CUOTA is the scale result on BASE minus
        /// the scale result on the minimum, after the low-pay cap.
        /// </summary>
        public decimal BASE { get; set; }
        public decimal ANUALIDADES { get; set; }
        public decimal CUOTA { get; set; }
        /// <summary>
        /// TIPO is the rate for the whole year. TIPOREG is the rate for the remaining pay after a
        /// regularisation. GetTIPO returns whichever one is in force.
        /// </summary>
        public decimal TIPO { get; set; }
        public decimal TIPOREG { get; set; }
        /// <summary>
        /// Annual withholding amount. After a regularisation it also includes the amount already
        /// withheld.
        /// </summary>
        public decimal IMPORTE { get; set; }
        /// <summary>
        /// True only when earlier pay exists and at least one cause is applied. It gates both the
        /// A-suffixed "before" values and the Regularizacion step.
        /// </summary>
        public bool REGULARIZACION { get; set; }
        /// <summary>
        /// PERCIBIDO is the pay already received this year and RETENIDO is the amount already
        /// withheld on it. The regularised rate subtracts both.
        /// </summary>
        public decimal PERCIBIDO { get; set; }
        public decimal RETENIDO { get; set; }
        /// <summary>
        /// The A-suffixed fields hold the earlier calculation's figures as they stood before this
        /// regularisation. CargaTrabajador fills them only when REGULARIZACION is true, except
        /// MINOPAGOA, which it computes in every case.
        /// </summary>
        public decimal RETRIBA { get; set; }
        public decimal IMPORTEA { get; set; }
        public bool RENCEMEA { get; set; }
        public decimal BASEA { get; set; }
        public decimal MINPERFAA { get; set; }
        public decimal TIPOA { get; set; }
        /// <summary>
        /// MINORADO records that a home-loan reduction was applied before. MINOPAGOA is that
        /// earlier reduction, and MINOPAGO is the reduction computed now.
        /// </summary>
        public bool MINORADO { get; set; }
        public decimal MINOPAGOA { get; set; }
        public decimal MINOPAGO { get; set; }
        /// <summary>
        /// CargaTrabajador only ever sets these flags to true, so a second call on the same
        /// instance keeps any flags set by the first call.
        /// </summary>
        public bool CAUSA1 { get; set; }
        public bool CAUSA2 { get; set; }
        public bool CAUSA3 { get; set; }
        public bool CAUSA4 { get; set; }
        public bool CAUSA5 { get; set; }
        public bool CAUSA6 { get; set; }
        public bool CAUSA7 { get; set; }
        public bool CAUSA8 { get; set; }
        public bool CAUSA9 { get; set; }
        public bool CAUSA10 { get; set; }
        public bool CAUSA11 { get; set; }
        /// <summary>
        /// Counters for children under 3 and for children aged 3 to 25. The EN variants count only
        /// children whose ENTERO is 1.
        /// </summary>
        public int NUMDES3 { get; set; }
        public int NUMDES3EN { get; set; }
        public int NUMDES325 { get; set; }
        public int NUMDES325EN { get; set; }
        /// <summary>
        /// Records whether each of the first three children under 25 counts whole or half.
        /// ComputoDescendientes writes these fields.
        /// </summary>
        public DETALLE_COMPUTO_HIJO COMHIJO1 { get; set; }
        public DETALLE_COMPUTO_HIJO COMHIJO2 { get; set; }
        public DETALLE_COMPUTO_HIJO COMHIJO3 { get; set; }

        /// <summary>
        /// Counts children in positions 4 to 13, and separately those of them counted whole.
        /// </summary>
        public int NUMDESMAS3 { get; set; }
        public int NUMDESMASEN { get; set; }
        public decimal NUMDES3365 { get; set; }
        public decimal NUMDES3365EN { get; set; }
        public decimal NUMDESMOV { get; set; }
        public decimal NUMDESMOVEN { get; set; }
        public decimal NUMDES65 { get; set; }
        public decimal NUMDES65EN { get; set; }
        public decimal NUMAS { get; set; }
        public decimal NUMAS65A { get; set; }
        public decimal NUMAS65AEN { get; set; }
        public decimal NUMAS75A { get; set; }
        public decimal NUMAS75AEN { get; set; }
        public decimal NUMAS3365 { get; set; }
        public decimal NUMAS3365EN { get; set; }
        public decimal NUMASMOV { get; set; }
        public decimal NUMASMOVEN { get; set; }
        public decimal NUMAS65 { get; set; }
        public decimal NUMAS65EN { get; set; }
        public int NUMDES { get; set; }
        public decimal REDU { get; set; }

        /// <summary>
        /// Set by CuotaDeRetencion. When true, CUOTA and TIPO are forced to 0 and the scale is
        /// skipped.
        /// </summary>
        public bool EXENTOS { get; set; }
        /// <summary>
        /// Used only when maintenance annuities split the base. BASE1 is the base without the
        /// annuities and BASE2 is the annuities, and each goes through the scale separately.
        /// </summary>
        public decimal BASE1 { get; set; }
        public decimal BASE2 { get; set; }
        public decimal CUOTA1_1 { get; set; }
        public decimal CUOTA1_2 { get; set; }
        public decimal CUOTA1 { get; set; }
        public decimal CUOTA2 { get; set; }
        public decimal LIMITE { get; set; }

        /// <summary>
        /// True only when the perceptor both lives in Ceuta or Melilla and earns income there. It
        /// halves the quota and changes the rate limits and minimums.
        /// </summary>
        public bool CEUMELI { get; set; }

        /// <summary>
        /// Quota after the Ceuta/Melilla halving and the home-loan reduction, never below 0.
        /// TipoRetencionAplicable divides it by RETRIB to get the rate.
        /// </summary>
        public decimal DIFERENCIAPOSITIVA { get; set; }
        public decimal DIFERENCIA { get; set; }
        /// <summary>
        /// Annual withholding that Regularizacion uses before it subtracts what was already
        /// withheld.
        /// </summary>
        public decimal IMPORTEREG { get; set; }

        /// <summary>
        /// Set when the limit on the rate increase in Regularizacion changed TIPOREG. A true value
        /// triggers reapplying the contract minimums afterwards.
        /// </summary>
        public bool REVISAR { get; set; }

        /// <summary>
        /// Working values for that limit: INCREBASEMIN is the allowed rise in base minus minimum,
        /// and INCREIMPORTE is the actual rise in the annual amount.
        /// </summary>
        public decimal INCREBASEMIN { get; set; }
        public decimal INCREIMPORTE { get; set; }

        /// <summary>
        /// Either the earlier calculation or, when there is none, this same instance. Validacion
        /// tells the two cases apart by comparing references.
        /// </summary>
        protected DatosCalculoIRPFDto datosCalculoAnterior { get; set; }

        /// <summary>
        /// RENCEME: rendimientos obtenidos en Ceuta o Melilla.
        /// </summary>
        protected virtual void SetRENCEME(FichaDto ficha)
        {
            // Called from CargaTrabajador after the annual amounts are copied. An override changes
            // only where RENCEME comes from; RENCEMEA is still read from the earlier calculation.
            RENCEME = ficha.DatosIrpf.RendimientosCeutaMelilla;
        }

        /// <summary>
        /// Must run after SetANYO, because the descendant and ascendant ages and the fixed-amount
        /// lookup use ANYO. It also writes into datosParaCalculoIRPF when the ficha's fixed annual
        /// figures are higher, so the caller's object changes too.
        /// </summary>
        public virtual void CargaTrabajador(
            TrabajadorDto trabajador,
            FichaDto ficha,
            DatosParaCalculoIRPF datosParaCalculoIRPF,
            PorcentajeIRPF porcentajeForal,
            DatosCalculoIRPFDto calculoAnterior,
            ObservableCollection<CausaRegularizacionImporteIrpfCalculadoDto> causasRegularizacion = null)
        {
            IdFicha = ficha.Id;
            // Takes the local clock time and, through the property setter, notifies listeners.
            FechaCreacion = DateTime.Now;
            PorcentajeIRPFForal = porcentajeForal;
            // With no earlier calculation this instance stands in as its own predecessor, so every
            // "datosCalculoAnterior != this" rule in Validacion is skipped and the A-suffixed
            // fields read this object's own values.
            datosCalculoAnterior = calculoAnterior == null ? this : calculoAnterior;
            // Explicitly passed causes take precedence over the ones stored on the ficha; the loop
            // that sets CAUSA1..CAUSA11 reads whichever collection is chosen here.
            CausasRegularizacion = causasRegularizacion != null ? causasRegularizacion : ficha.DatosIrpf.CausasAAplicar;
            // Perceptor
            NIF = trabajador.NifCif;

            // A missing birth date falls back to the current year, which makes the perceptor's age
            // zero and so never triggers the 65/75 age increments in MinimoPersonalYFamiliar.
            ANOPER = trabajador.FechaNacimiento.HasValue ? trabajador.FechaNacimiento.Value.Year : DateTime.Now.Year;

            // If the situation is null or matches no case below, SITUFAM keeps its previous value,
            // which on a new instance is the enum's default.
            if (ficha.DatosIrpf.SituacionFamiliar.HasValue)
            {
                if (ficha.DatosIrpf.SituacionFamiliar.Value == Domain.Entities.Trabajadores.Irpf.SituacionFamiliar.SolteroViudoDivorciadoSeparado)
                {
                    SITUFAM = SITUACION_FAMILIAR.SolteroViudoDivorciadoSeparado; // Situación 0
                }
                else if (ficha.DatosIrpf.SituacionFamiliar.Value == Domain.Entities.Trabajadores.Irpf.SituacionFamiliar.CasadoConyugeCargo)
                {
                    SITUFAM = SITUACION_FAMILIAR.CasadoConyugeCargo; // Situación 1
                }
                else if (ficha.DatosIrpf.SituacionFamiliar.Value == Domain.Entities.Trabajadores.Irpf.SituacionFamiliar.CasadoSinConyugeCargo)
                {
                    SITUFAM = SITUACION_FAMILIAR.CasadoSinConyugeCargo; // Situación 2
                }
            }

            NIFCON = ficha.DatosIrpf.NifConyuge;
            // A null disability counts as disabled here, so DISCAPACITADO is false only when
            // SinDiscapacidad is explicitly recorded.
            DISCAPACITADO = !ficha.DatosIrpf.Discapacidad.HasValue || ficha.DatosIrpf.Discapacidad.Value != DiscapacidadEnum.SinDiscapacidad;
            // When the disability is null, no branch below matches, so DISCAPER keeps its previous
            // value.
            if (DISCAPACITADO)
            {
                if (ficha.DatosIrpf.Discapacidad.HasValue && ficha.DatosIrpf.Discapacidad.Value == DiscapacidadEnum.SinDiscapacidad)
                {
                    DISCAPER = DISCAPACIDAD.SinDiscapacidad;
                }
                else if (ficha.DatosIrpf.Discapacidad.HasValue && ficha.DatosIrpf.Discapacidad.Value == DiscapacidadEnum.Superior33Inferior65)
                {
                    DISCAPER = DISCAPACIDAD.Superior33Inferior65;
                }
                else if (ficha.DatosIrpf.Discapacidad.HasValue && ficha.DatosIrpf.Discapacidad.Value == DiscapacidadEnum.SuperiorIgual65)
                {
                    DISCAPER = DISCAPACIDAD.SuperiorIgual65;
                }
            }

            MOVILPER = ficha.DatosIrpf.NecesidadAyudaMovilidadReducida;
            RESICEME = ficha.DatosIrpf.ResidenciaHabitualCeutaMelilla;

            // A null situation leaves SITUPER unchanged. Only the four listed values are mapped.
            if (ficha.DatosIrpf.SituacionLaboral.HasValue && ficha.DatosIrpf.SituacionLaboral.Value == SituacionLaboral.Pensionista) SITUPER = SITUACION_LABORAL.Pensionista;
            else if (ficha.DatosIrpf.SituacionLaboral.HasValue && ficha.DatosIrpf.SituacionLaboral.Value == SituacionLaboral.Desempleado) SITUPER = SITUACION_LABORAL.Desempleado;
            else if (ficha.DatosIrpf.SituacionLaboral.HasValue && ficha.DatosIrpf.SituacionLaboral.Value == SituacionLaboral.TrabajadorActivo) SITUPER = SITUACION_LABORAL.TrabajadorActivo;
            else if (ficha.DatosIrpf.SituacionLaboral.HasValue && ficha.DatosIrpf.SituacionLaboral.Value == SituacionLaboral.OtrasSituaciones) SITUPER = SITUACION_LABORAL.OtrasSituaciones;

            // The flags are checked in this order and the first true one wins. When none is set,
            // CONTRATO is not assigned at all.
            if (ficha.DatosIrpf.SituacionLaboralGeneral)
                CONTRATO = TIPO_CONTRATO.General;
            else if (ficha.DatosIrpf.SituacionLaboralDuracionInferiorAnyo)
                CONTRATO = TIPO_CONTRATO.INFERIORANO;
            else if (ficha.DatosIrpf.SituacionLaboralEspecialCaracterDependiente)
                CONTRATO = TIPO_CONTRATO.ESPECIAL;
            else if (ficha.DatosIrpf.SituacionLaboralEsporadicaPeonadasJornales)
                CONTRATO = TIPO_CONTRATO.MANUALES;

            MOVIL = ficha.DatosIrpf.MovilidadGeografica;

            // Descendientes
            DESCENDIENTES = new List<DatosCalculoDescendienteDto>();
            // Descendants are processed from the earliest birth year to the latest;
            // ComputoDescendientes re-sorts the same way because the 2400/2700/4000/4500 steps
            // depend on position.
            foreach (var descendienteDto in ficha.DatosIrpf.Descendientes.OrderBy(x => x.AnyoNacimiento).ToList())
            {
                // ANOADOP and ANODES stay null when the ficha has no year. Later comparisons
                // against null give false.
                var datosCalculoDescendienteDto = new DatosCalculoDescendienteDto();
                if (descendienteDto.AnyoAdopcion.HasValue)
                    datosCalculoDescendienteDto.ANOADOP = descendienteDto.AnyoAdopcion.Value;
                if (descendienteDto.AnyoNacimiento.HasValue)
                    datosCalculoDescendienteDto.ANODES = descendienteDto.AnyoNacimiento.Value;
                // Any other value leaves DISCADES at its default.
                if (descendienteDto.SituacionMinusvalia == DiscapacidadEnum.SinDiscapacidad)
                    datosCalculoDescendienteDto.DISCADES = DISCAPACIDAD.SinDiscapacidad;
                else if (descendienteDto.SituacionMinusvalia == DiscapacidadEnum.Superior33Inferior65)
                    datosCalculoDescendienteDto.DISCADES = DISCAPACIDAD.Superior33Inferior65;
                else if (descendienteDto.SituacionMinusvalia == DiscapacidadEnum.SuperiorIgual65)
                    datosCalculoDescendienteDto.DISCADES = DISCAPACIDAD.SuperiorIgual65;

                datosCalculoDescendienteDto.MOVILDES = descendienteDto.MovilidadReducida;
                // POR_ENTERO only feeds ENTERO below. ComputoDescendientes and
                // MinimoPersonalYFamiliar read ENTERO alone.
                datosCalculoDescendienteDto.POR_ENTERO = descendienteDto.DescendientePorEntero;
                // With no birth year the subtraction uses 0, so EDADES equals ANYO and the child
                // is kept only if a disability is recorded.
                datosCalculoDescendienteDto.EDADES = ANYO -
                                                     (datosCalculoDescendienteDto.ANODES.HasValue
                                                         ? datosCalculoDescendienteDto.ANODES.Value
                                                         : 0);
                // A child counted "por entero" weighs 1; otherwise the weight is 0.5 and every
                // per-child amount is halved, e.g. 2400 becomes 1200.
                datosCalculoDescendienteDto.ENTERO = datosCalculoDescendienteDto.POR_ENTERO ? 1 : (decimal)0.5;

                // Only children under 25, or disabled children of any age, are carried into the
                // calculation.
                if (datosCalculoDescendienteDto.EDADES < 25 || datosCalculoDescendienteDto.DISCADES != DISCAPACIDAD.SinDiscapacidad)
                    DESCENDIENTES.Add(datosCalculoDescendienteDto);
            }

            // Ascendientes
            ASCENDIENTES = new List<DatosCalculoAscendienteDto>();
            // Ascendants keep the ficha's order, since nothing sorts them. The caps of 7 in later
            // steps therefore apply to the first ones listed.
            foreach (AscendienteDto ascendienteDto in ficha.DatosIrpf.Ascendientes)
            {
                DatosCalculoAscendienteDto datosCalculoAscendienteDto = new DatosCalculoAscendienteDto();
                // CONVIVENCIA is later used as the divisor of each ascendant amount and compared
                // with 1 for the "entero" counters. A value of 0 leaves the ascendant out of the
                // minimum amounts.
                datosCalculoAscendienteDto.CONVIVENCIA = ascendienteDto.PorcentajeConvivencia;
                datosCalculoAscendienteDto.ANOAS = ascendienteDto.AnyoNacimiento;
                if (ascendienteDto.GradoMinusvalia == DiscapacidadEnum.SinDiscapacidad)
                    datosCalculoAscendienteDto.DISCAS = DISCAPACIDAD.SinDiscapacidad;
                else if (ascendienteDto.GradoMinusvalia == DiscapacidadEnum.Superior33Inferior65)
                    datosCalculoAscendienteDto.DISCAS = DISCAPACIDAD.Superior33Inferior65;
                else if (ascendienteDto.GradoMinusvalia == DiscapacidadEnum.SuperiorIgual65)
                    datosCalculoAscendienteDto.DISCAS = DISCAPACIDAD.SuperiorIgual65;

                datosCalculoAscendienteDto.MOVILAS = ascendienteDto.MovilidadReducida;
                // For example, an ascendant born 70 years before ANYO gets EDADAS 70 and is kept
                // even without a disability.
                datosCalculoAscendienteDto.EDADAS = ANYO - datosCalculoAscendienteDto.ANOAS;

                // Only ascendants aged 65 or more in ANYO, or disabled ones, are carried into the
                // calculation.
                if (datosCalculoAscendienteDto.EDADAS >= 65 || datosCalculoAscendienteDto.DISCAS != DISCAPACIDAD.SinDiscapacidad)
                    ASCENDIENTES.Add(datosCalculoAscendienteDto);
            }

            // Causas de regularización
            foreach (var causa in CausasRegularizacion)
            {
                // Only causes marked as applied set a flag. Any cause value outside Causa1 to
                // Causa11 is ignored.
                if (causa.IsApplied)
                {
                    if (causa.CausaRegularizacion == Domain.Entities.Trabajadores.Irpf.CausaRegularizacion.Causa1)
                    {
                        CAUSA1 = true;
                    }
                    else if (causa.CausaRegularizacion == Domain.Entities.Trabajadores.Irpf.CausaRegularizacion.Causa2)
                    {
                        CAUSA2 = true;
                    }
                    else if (causa.CausaRegularizacion == Domain.Entities.Trabajadores.Irpf.CausaRegularizacion.Causa3)
                    {
                        CAUSA3 = true;
                    }
                    else if (causa.CausaRegularizacion == Domain.Entities.Trabajadores.Irpf.CausaRegularizacion.Causa4)
                    {
                        CAUSA4 = true;
                    }
                    else if (causa.CausaRegularizacion == Domain.Entities.Trabajadores.Irpf.CausaRegularizacion.Causa5)
                    {
                        CAUSA5 = true;
                    }
                    else if (causa.CausaRegularizacion == Domain.Entities.Trabajadores.Irpf.CausaRegularizacion.Causa6)
                    {
                        CAUSA6 = true;
                    }
                    else if (causa.CausaRegularizacion == Domain.Entities.Trabajadores.Irpf.CausaRegularizacion.Causa7)
                    {
                        CAUSA7 = true;
                    }
                    else if (causa.CausaRegularizacion == Domain.Entities.Trabajadores.Irpf.CausaRegularizacion.Causa8)
                    {
                        CAUSA8 = true;
                    }
                    else if (causa.CausaRegularizacion == Domain.Entities.Trabajadores.Irpf.CausaRegularizacion.Causa9)
                    {
                        CAUSA9 = true;
                    }
                    else if (causa.CausaRegularizacion == Domain.Entities.Trabajadores.Irpf.CausaRegularizacion.Causa10)
                    {
                        CAUSA10 = true;
                    }
                    else if (causa.CausaRegularizacion == Domain.Entities.Trabajadores.Irpf.CausaRegularizacion.Causa11)
                    {
                        CAUSA11 = true;
                    }
                }
            }

            // Resto de datos
            var importeFijoIrpfDto =
                ficha.DatosIrpf.ImportesFijosIrpf.Where(c => c.Ejercicio == ANYO).FirstOrDefault();
            // Annual figures fixed on the ficha for this year can only raise the retributions and
            // contributions, never lower them. For example, computed 20000 against a fixed 24000
            // gives 24000.
            if (importeFijoIrpfDto != null)
            {
                // Only the first entry whose Ejercicio equals ANYO is used; entries for other
                // years have no effect.
                if (importeFijoIrpfDto.RetribucionBrutaAnual > datosParaCalculoIRPF.Retribuciones)
                    datosParaCalculoIRPF.Retribuciones = importeFijoIrpfDto.RetribucionBrutaAnual;
                if (importeFijoIrpfDto.GastosDeduciblesArticulo192 > datosParaCalculoIRPF.Cotizaciones)
                    datosParaCalculoIRPF.Cotizaciones = importeFijoIrpfDto.GastosDeduciblesArticulo192;
            }
            // These copies are taken after the fixed-amount adjustment above, so they already
            // include any raise it made.
            RETRIB = datosParaCalculoIRPF.Retribuciones;
            COTIZACIONES = datosParaCalculoIRPF.Cotizaciones;
            PRESVIV = datosParaCalculoIRPF.PrestamoViviendaHabitual;
            SetRENCEME(ficha);

            // Regularización
            REGULARIZACION = datosParaCalculoIRPF.RetribucionesAnteriores > 0 && CausasRegularizacion != null && CausasRegularizacion.Where(c => c.IsApplied).Count() > 0;
            // PERCIBIDO and RETENIDO are copied even without a regularisation. This lets
            // Validacion reject earlier pay or withholding when REGULARIZACION is false.
            PERCIBIDO = datosParaCalculoIRPF.RetribucionesAnteriores;
            RETENIDO = datosParaCalculoIRPF.RetencionesAnteriores;
            // When REGULARIZACION is false, every "before" value below is 0 or false, except
            // MINOPAGOA, which is computed in all cases.
            RETRIBA = !REGULARIZACION ? 0 : datosCalculoAnterior.RETRIB;
            IMPORTEA = !REGULARIZACION ? 0 : datosCalculoAnterior.IMPORTE;
            RENCEMEA = REGULARIZACION && datosCalculoAnterior.RENCEME == true;
            BASEA = !REGULARIZACION ? 0 : datosCalculoAnterior.BASE;
            MINPERFAA = !REGULARIZACION ? 0 : datosCalculoAnterior.MINPERFA;
            // When the previous calculation was itself a regularisation, its regularised rate is
            // the one actually applied, so that rate becomes the "before" rate.
            TIPOA = !REGULARIZACION ? 0 : (datosCalculoAnterior.REGULARIZACION ? datosCalculoAnterior.TIPOREG : datosCalculoAnterior.TIPO);
            // If the previous calculation had home-loan payments with earlier pay but no reduction
            // was computed, a 2% reduction on the current pay is assumed. For example, RETRIB
            // 30000 gives 600.
            MINOPAGOA = datosCalculoAnterior.PRESVIV && datosCalculoAnterior.RETRIBA > 0 && datosCalculoAnterior.MINOPAGO <= 0
                ? RETRIB * (decimal)0.02
                : datosCalculoAnterior.MINOPAGO;
            // This reads the earlier calculation's own MINOPAGOA, not the value just assigned
            // above. When there is no earlier calculation, datosCalculoAnterior is this object, so
            // the two are the same value.
            MINORADO = REGULARIZACION && datosCalculoAnterior.MINOPAGOA > 0 && datosCalculoAnterior.PRESVIV;
            // The current reduction is always recomputed later, either in
            // AplicacionDeLaReduccion... or in Regularizacion.
            MINOPAGO = 0;

            // Without a fixed entry for ANYO, these four amounts are 0. Causes 3 and 4 then fail
            // validation, and no annuity split happens.
            IRREGULAR1 = importeFijoIrpfDto != null ? importeFijoIrpfDto.ReduccionesArticulo182 : 0;
            IRREGULAR2 = importeFijoIrpfDto != null ? importeFijoIrpfDto.ReduccionesArticulo183 : 0;
            CONYUGE = importeFijoIrpfDto != null ? importeFijoIrpfDto.PensionCompensatoriaConyuge : 0;
            ANUALIDADES = importeFijoIrpfDto != null ? importeFijoIrpfDto.AnualidadesAlimentosHijos : 0;




            // Cause 9 without an earlier reduction clears the "before" base, minimum and rate;
            // Validacion rejects any of them being positive together with CAUSA9.
            if (datosCalculoAnterior != null && REGULARIZACION && CAUSA9 && !MINORADO)
            {
                BASEA = 0;
                MINPERFAA = 0;
                TIPOA = 0;
            }
        }

        /// <summary>
        /// Returns the first rule broken as a user-facing message, or an empty string when every
        /// check passes. The order of the checks decides which single message is shown.
        /// </summary>
        public string Validacion()
        {
            // The rules run from the perceptor's personal data, through the amounts, to
            // regularisation consistency. The first failure ends the method.
            if (string.IsNullOrEmpty(NIF))
            {
                return "NIF del perceptor obligatorio de persona física";
            }

            // After CargaTrabajador, ANOPER always holds a year, because it falls back to the
            // current year. This check mainly catches instances that were never loaded.
            if (!(ANOPER > 0))
            {
                return "Año de nacimiento del perceptor obligatorio";
            }

            // NIFCON must be filled exactly when the situation is CasadoConyugeCargo, and must be
            // empty for every other situation.
            if (SITUFAM == SITUACION_FAMILIAR.CasadoConyugeCargo)
            {
                if (string.IsNullOrEmpty(NIFCON))
                {
                    return "NIF del cónyuge obligatorio";
                }
            }
            if (SITUFAM != SITUACION_FAMILIAR.CasadoConyugeCargo)
            {
                if (!string.IsNullOrEmpty(NIFCON))
                {
                    return "NIF del cónyuge no debe tener contenido";
                }
            }

            // CargaTrabajador treats a null disability as disabled, so this branch runs only when
            // SinDiscapacidad was recorded.
            if (!this.DISCAPACITADO)
            {
                if (this.DISCAPER != DISCAPACIDAD.SinDiscapacidad)
                {
                    return "Si el perceptor no es discapacitado no puede tener contenido Discapacidad";
                }
                if (this.MOVILPER)
                {
                    return "Si el perceptor no es discapacitado no puede tener contenido Movilidad reducida";
                }
            }
            // Reduced mobility is accepted only with the 33-to-65 disability band. The same rule
            // is checked below for each descendant and each ascendant.
            if (this.MOVILPER && this.DISCAPER != DISCAPACIDAD.Superior33Inferior65)
            {
                return "Movilidad reducida incorrecta para Discapacidad del perceptor";
            }

            // Active workers need a contract type. Every other situation rejects both a contract
            // type and geographic mobility.
            if (SITUPER == SITUACION_LABORAL.TrabajadorActivo)
            {
                if (!CONTRATO.HasValue)
                {
                    return "Tipo de contrato obligatorio";
                }
            }
            if (SITUPER != SITUACION_LABORAL.TrabajadorActivo)
            {
                if (CONTRATO.HasValue)
                {
                    return "Tipo de contrato incorrecto para Situación laboral del perceptor";
                }
                if (MOVIL)
                {
                    return "Movilidad geográfica incorrecta para Situación laboral del perceptor";
                }
            }

            foreach (DatosCalculoDescendienteDto descendiente in this.DESCENDIENTES)
            {
                int? aux = descendiente.ANODES;
                if (aux - DateTime.Now.Year > 24 && descendiente.DISCADES == Domain.Entities.Trabajadores.Irpf.DISCAPACIDAD.SinDiscapacidad)
                {
                    return "Descendientes mayores de 25 años sin discapacidad no dan derecho a mínimo";
                }
            }

            if (DESCENDIENTES.Count == 0 && SITUFAM == Domain.Entities.Trabajadores.Irpf.SITUACION_FAMILIAR.SolteroViudoDivorciadoSeparado)
            {
                return "La situación familiar “1” exige que el contribuyente tenga al menos un descendiente que dé derecho a la reducción de la tributación conjunta para familias monoparentales (menores de edad y por entero)";
            }

            foreach (DatosCalculoDescendienteDto descendiente in DESCENDIENTES)
            {
                if (descendiente.DISCADES != Domain.Entities.Trabajadores.Irpf.DISCAPACIDAD.Superior33Inferior65 && descendiente.MOVILDES)
                {
                    return "Movilidad reducida incorrecta para Discapacidad del descendiente";
                }
            }

            foreach (DatosCalculoAscendienteDto ascendiente in ASCENDIENTES)
            {
                if (DateTime.Now.Year - ascendiente.ANOAS < 65 && ascendiente.DISCAS == Domain.Entities.Trabajadores.Irpf.DISCAPACIDAD.SinDiscapacidad)
                {
                    return "Ascendientes menores de 65 años sin discapacidad no dan derecho a mínimo";
                }
            }

            foreach (DatosCalculoAscendienteDto ascendiente in ASCENDIENTES)
            {
                if (ascendiente.DISCAS != Domain.Entities.Trabajadores.Irpf.DISCAPACIDAD.Superior33Inferior65 && ascendiente.MOVILAS)
                {
                    return "Movilidad reducida incorrecta para Discapacidad del ascendiente";
                }
            }

            // Zero pay is rejected here. TipoRetencionAplicable relies on this when it divides by
            // RETRIB.
            if (RETRIB == 0)
            {
                return "Las retribuciones totales son obligatorias";
            }

            if (IRREGULAR1 > 90000)
            {
                return "La cuantía máxima de la reducción (art.º 18.2 LIRPF) no puede superar el importe de 90.000 euros";
            }
            // For example, RETRIB 50000 allows at most 15000. An IRREGULAR1 of 20000 passes the
            // 90000 check above but fails here.
            if (IRREGULAR1 > RETRIB * (decimal)0.30)
            {
                return "La cuantía máxima de la reducción (art.18.2 LIRPF) no puede superar, con carácter general, el 30% de las retribuciones totales";
            }
            // The same 33007.20 limit decides, in
            // AplicacionDeLaReduccionPorPagoDePrestamosParaViviendaHabutual, whether the home-loan
            // reduction applies.
            if (RETRIB >= 33007.20M && PRESVIV == true)
            {
                return
                    "Las retribuciones totales anuales consignadas no son inferiores a 33.007,20 €, por lo que en la pantalla de datos económicos deberá desactivarse la casilla relativa a los pagos por préstamos destinados a la adquisición o rehabilitación de la vivienda habitual del perceptor";
            }

            // The checks from here on apply only when there is a real earlier calculation (see
            // CargaTrabajador). Without regularisation, none of the "before" fields may hold data.
            if (this.datosCalculoAnterior != this && REGULARIZACION == false && PERCIBIDO > 0)
            {
                return "Retribuciones ya satisfechas con anterioridad a la regularización incompatible con Regularización no cumplimentada";
            }
            
            if (this.datosCalculoAnterior != this && REGULARIZACION == false && RETENIDO > 0)
            {
                return "Retenciones e ingresos a cuenta ya practicados incompatible con Regularización no cumplimentada";
            }
            
            if (this.datosCalculoAnterior != this && REGULARIZACION == false && RETRIBA > 0)
            {
                return "Retribuciones anuales consideradas con anterioridad a la regularización incompatible con Regularización no cumplimentada";
            }
            
            if (this.datosCalculoAnterior != this && REGULARIZACION == false && IMPORTEA > 0)
            {
                return "Retenciones totales anuales determinadas antes de la regularización incompatible con Regularización no cumplimentada";
            }
            
            if (this.datosCalculoAnterior != this && REGULARIZACION == false && RENCEMEA == true)
            {
                return "Los rendimientos anteriores a la regularización fueron obtenidos en Ceuta o Melilla incompatible con Regularización no cumplimentada";
            }
            
            if (this.datosCalculoAnterior != this && REGULARIZACION == false && BASEA > 0)
            {
                return "Base para calcular el tipo de retención determinada antes de la regularización incompatible con Regularización no cumplimentada";
            }
            
            if (this.datosCalculoAnterior != this && REGULARIZACION == false && MINPERFAA > 0)
            {
                return "Mínimo personal y familiar determinado antes de la regularización incompatible con Regularización no cumplimentada";
            }
            
            if (this.datosCalculoAnterior != this && REGULARIZACION == false && TIPOA > 0)
            {
                return "Tipo de retención aplicado con anterioridad a la regularización incompatible con Regularización no cumplimentada";
            }
            
            if (this.datosCalculoAnterior != this && REGULARIZACION == false && MINORADO == true)
            {
                return "Minoración por pagos de préstamos para vivienda antes de la regularización incompatible con Regularización no cumplimentada";
            }
            
            if (this.datosCalculoAnterior != this && REGULARIZACION == false && MINOPAGOA != 0)
            {
                return "Importe de la minoración por pagos de préstamos para vivienda antes de la regularización incompatible con Regularización no cumplimentada";
            }
            
            // Applied causes with no earlier pay leave REGULARIZACION false while the flags are
            // true, and this check rejects that combination.
            if (this.datosCalculoAnterior != this && REGULARIZACION == false && (CAUSA1 == true || CAUSA2 == true || CAUSA3 == true || CAUSA4 == true || CAUSA5 == true || CAUSA6 == true || CAUSA7 == true || CAUSA8 == true || CAUSA9 == true || CAUSA10 == true || CAUSA11 == true))
            {
                return "Si no hay Regularización no puede seleccionar ninguna Causa de regularización";
            }

            // Cause 11 is exempt from this check and the RETRIBA == 0 check below, so it can be
            // used without earlier annual pay figures.
            if (this.datosCalculoAnterior != this && REGULARIZACION && !CAUSA11 && RETRIBA < PERCIBIDO)
            {
                return
                    "Las Retribuciones ya satisfechas con anterioridad a la regularización no pueden ser superiores a las Retribuciones anuales consideradas con anterioridad";
            }

            // Pay received so far must be strictly less than the earlier annual figure. For
            // example, RETRIBA 30000 with PERCIBIDO 30000 fails here.
            if (this.datosCalculoAnterior != this && REGULARIZACION && RETRIBA <= PERCIBIDO)
            {
                return
                    "Las Retribuciones totales consignadas en Datos económicos (importes anuales) no pueden ser inferiores o iguales a las Retribuciones ya satisfechas con anterioridad a la regularización";
            }

            if (this.datosCalculoAnterior != this && REGULARIZACION && !CAUSA11 && RETRIBA == 0)
            {
                return "Las Retribuciones anuales consideradas con anterioridad a la regularización son obligatorias";
            }

            // A regularisation needs a non-zero amount of pay already received, because the
            // regularised rate divides by the pay still to come.
            if (this.datosCalculoAnterior != this && REGULARIZACION && PERCIBIDO == 0)
            {
                return "Las Retribuciones ya satisfechas con anterioridad a la regularización son obligatorias";
            }

            // Causes 9, 10 and 11 may have an earlier minimum of 0. Every other cause requires
            // one.
            if (this.datosCalculoAnterior != this && REGULARIZACION && !CAUSA9 && !CAUSA10 && !CAUSA11 && MINPERFAA == 0)
            {
                return "Mínimo personal y familiar determinado antes de la regularización es obligatorio";
            }

            if (this.datosCalculoAnterior != this && REGULARIZACION && !CAUSA1 && !CAUSA2 && !CAUSA3 && !CAUSA4 && !CAUSA5 && !CAUSA6 && !CAUSA7 && !CAUSA8 && !CAUSA9 && !CAUSA10 && !CAUSA11)
            {
                return "No ha seleccionado ninguna causa de regularización";
            }

            // Cause 1 requires the withholding base to have changed. This compares BASE, so it
            // gives a meaningful answer only after GenerarCalculos has run.
            if (this.datosCalculoAnterior != this && REGULARIZACION && CAUSA1 && BASEA == BASE)
            {
                return
                    "De los datos introducidos no se desprende que se hayan producido variaciones en la base para determinar el tipo de retención, lo cual es incompatible con la causa de regularización consignada";
            }

            // Cause 2 requires the personal and family minimum to differ. This likewise compares
            // computed values.
            if (this.datosCalculoAnterior != this && REGULARIZACION && CAUSA2 && MINPERFA == MINPERFAA)
            {
                return
                    "De los datos introducidos no se desprende que se hayan producido variaciones en el mínimo personal y familiar para determinar el tipo de retención, lo cual es incompatible con la causa de regularización consignada";
            }

            // Causes 3 and 4 need their amounts from the ficha's fixed annual entry for ANYO,
            // since CargaTrabajador takes CONYUGE and ANUALIDADES only from there.
            if (this.datosCalculoAnterior != this && REGULARIZACION && CAUSA3 && CONYUGE == 0)
            {
                return "No ha consignado el importe de la Pensión compensatoria a favor del cónyuge";
            }

            if (this.datosCalculoAnterior != this && REGULARIZACION && CAUSA4 && ANUALIDADES == 0)
            {
                return "No ha consignado el importe de las Anualidades por alimentos a favor de hijos";
            }

            // Cause 5 is accepted only when the current situation is CasadoSinConyugeCargo.
            if (this.datosCalculoAnterior != this && REGULARIZACION && CAUSA5 && SITUFAM != SITUACION_FAMILIAR.CasadoSinConyugeCargo)
            {
                return
                    "Si selecciona como causa de regularización el cambio de la situación familiar “2” a la situación familiar “3”, sólo puede seleccionar situación familiar “3”";
            }

            // Causes 6, 7 and 8 exclude one another, and so do causes 9 and 10.
            if (this.datosCalculoAnterior != this && REGULARIZACION && CAUSA6 && CAUSA7)
            {
                return "Ha seleccionado dos causas incompatibles entre si";
            }

            if (this.datosCalculoAnterior != this && REGULARIZACION && CAUSA6 && CAUSA8)
            {
                return "Ha seleccionado dos causas incompatibles entre si";
            }

            if (this.datosCalculoAnterior != this && REGULARIZACION && CAUSA7 && CAUSA8)
            {
                return "Ha seleccionado dos causas incompatibles entre si";
            }

            if (this.datosCalculoAnterior != this && REGULARIZACION && CAUSA9 && CAUSA10)
            {
                return "Ha seleccionado dos causas incompatibles entre si";
            }

            if (this.datosCalculoAnterior != this && REGULARIZACION && CAUSA9 && CAUSA1 && CAUSA2 && CAUSA3 && CAUSA4 &&
                CAUSA5 && CAUSA6 && CAUSA7 && CAUSA8 && CAUSA11)
            {
                return "Ha seleccionado causas de regularización incompatibles entre sí";
            }

            if (this.datosCalculoAnterior != this && REGULARIZACION && CAUSA10 && CAUSA1 && CAUSA2 && CAUSA3 && CAUSA4 &&
                CAUSA5 && CAUSA6 && CAUSA7 && CAUSA8 && CAUSA11)
            {
                return "Ha seleccionado causas de regularización incompatibles entre sí";
            }

            // Cause 9 requires the home-loan flag to be set on the current data.
            if (this.datosCalculoAnterior != this && REGULARIZACION && CAUSA9 && PRESVIV == false)
            {
                return
                    "Si el perceptor no comunica que efectúa pagos por préstamos, la causa de regularización no puede ser la realización de pagos por préstamos destinados para la adquisición de la vivienda habitual";
            }

            // An earlier reduction flagged as applied must also have its amount filled in.
            if (this.datosCalculoAnterior != this && REGULARIZACION && MINORADO && MINOPAGOA == 0)
            {
                return "Debe consignar el importe de la minoración por pagos de préstamos para vivienda antes de la regularización";
            }

            // 660.14 is 2% of 33007.20, so both limits match at that pay. For example, RETRIBA
            // 20000 caps the earlier reduction at 400.
            if (this.datosCalculoAnterior != this && REGULARIZACION && MINORADO &&
                (MINOPAGOA > (decimal)660.14 || MINOPAGOA > 0.02M * RETRIBA))
            {
                return "El importe de la minoración por pagos de préstamos para vivienda determinado antes de la regularización no puede superar el 2 por 100 de las retribuciones totales anuales determinadas antes de la regularización ni tampoco ser mayor de 660,14€";
            }

            // When loan payments are now reported and no reduction was applied before, cause 9 is
            // the only accepted cause.
            if (this.datosCalculoAnterior != this && REGULARIZACION && CAUSA9 == false && PRESVIV == true && MINORADO == false)
            {
                return "Si el perceptor ha comunicado que realiza pagos para el préstamo de su vivienda y antes de la regularización no se aplicó minoración por dicho concepto por pagos, la causa de regularización debe ser “El perceptor ha comunicado que realiza pagos por préstamos destinados a la adquisición o rehabilitación de su vivienda habitual”";
            }

            // The rules that follow tie causes 6, 7 and 8 to the Ceuta/Melilla flags for residence
            // and income now (RESICEME, RENCEME) and before (RENCEMEA).
            if (this.datosCalculoAnterior != this && REGULARIZACION && RESICEME == true && CAUSA6 == true)
            {
                return
                    "Si el contribuyente es residente en Ceuta o Melilla, la causa de regularización no puede ser la pérdida de la condición de residente en Ceuta o Melilla";
            }

            if (this.datosCalculoAnterior != this && REGULARIZACION && RESICEME == false && CAUSA7 == true)
            {
                return
                    "Si el contribuyente no es residente en Ceuta o Melilla, la causa de regularización no puede ser la adquisición de la condición de residente en Ceuta o Melilla";
            }

            if (this.datosCalculoAnterior != this && REGULARIZACION && RESICEME == false && CAUSA8 == true)
            {
                return
                    "Si el contribuyente no es residente en Ceuta o Melilla, la causa de regularización no puede ser Comenzar a realizar trabajos fuera de Ceuta o Melilla por residentes en Ceuta o Melilla";
            }

            if (this.datosCalculoAnterior != this && REGULARIZACION && RENCEME == true && CAUSA8 == true)
            {
                return
                    "Si el contribuyente obtiene rendimientos en Ceuta o Melilla, la causa de Regularización no puede ser comenzar a realizar trabajos fuera de Ceuta o Melilla";
            }

            if (this.datosCalculoAnterior != this && REGULARIZACION && RENCEMEA == false && CAUSA6 == true)
            {
                return
                    "Si el contribuyente no obtenía rendimientos en Ceuta o Melilla con anterioridad a la regularización, no podrá seleccionar como causa de regularización la pérdida de la condición de residente en Ceuta o Melilla";
            }

            if (this.datosCalculoAnterior != this && REGULARIZACION && RENCEMEA == false && CAUSA8 == true)
            {
                return
                    "Si el contribuyente no obtenía rendimientos en Ceuta o Melilla con anterioridad a la regularización, la causa de ésta no puede ser comenzar a realizar trabajos fuera de Ceuta o Melilla";
            }

            // For causes 9 and 10, no earlier base, minimum or rate may be positive. For cause 9
            // without MINORADO, CargaTrabajador has already cleared them.
            if (this.datosCalculoAnterior != this && REGULARIZACION && CAUSA9 && BASEA > 0)
            {
                return
                    "Base para calcular el tipo de retención determinada antes de la regularización incompatible con la causa de regularización consignada";
            }

            if (this.datosCalculoAnterior != this && REGULARIZACION && CAUSA9 && MINPERFAA > 0)
            {
                return
                    "Mínimo personal y familiar determinado antes de la regularización incompatible con la causa de regularización consignada";
            }

            if (this.datosCalculoAnterior != this && REGULARIZACION && CAUSA9 && TIPOA > 0)
            {
                return
                    "Tipo de retención aplicado con anterioridad a la regularización incompatible con la causa de regularización consignada";
            }

            if (this.datosCalculoAnterior != this && REGULARIZACION && CAUSA10 && BASEA > 0)
            {
                return
                    "Base para calcular el tipo de retención determinada antes de la regularización incompatible con la causa de regularización consignada";
            }

            if (this.datosCalculoAnterior != this && REGULARIZACION && CAUSA10 && MINPERFAA > 0)
            {
                return
                    "Mínimo personal y familiar determinado antes de la regularización incompatible con la causa de regularización consignada";
            }

            if (this.datosCalculoAnterior != this && REGULARIZACION && CAUSA10 && TIPOA > 0)
            {
                return
                    "Tipo de retención aplicado con anterioridad a la regularización incompatible con la causa de regularización consignada";
            }
            // Loan causes 9 and 10 require annual pay to be unchanged. Any rise or fall must be
            // handled by a separate, sequential regularisation.
            if (this.datosCalculoAnterior != this && REGULARIZACION && RETRIB > RETRIBA && (CAUSA9 || CAUSA10))
            {
                return "La causa de regularización consignada es incompatible con el aumento del importe de las retribuciones totales anuales. En consecuencia, deberán efectuarse dos regularizaciones sucesivas: la primera por la causa consignada, sin considerar el aumento de retribuciones, y la segunda, por la causa de regularización correspondiente a dicho aumento";
            }

            if (this.datosCalculoAnterior != this && REGULARIZACION && RETRIB < RETRIBA && (CAUSA9 || CAUSA10))
            {
                return "La causa de regularización consignada es incompatible con la disminución del importe de las retribuciones totales anuales. En consecuencia, deberán efectuarse dos regularizaciones sucesivas: la primera por la causa de regularización correspondiente a la disminución de retribuciones, y la segunda, por la causa de regularización consignada";
            }

            // Cause 10 requires the loan flag to be off, and also needs an earlier reduction,
            // checked next.
            if (this.datosCalculoAnterior != this && REGULARIZACION && PRESVIV == true && CAUSA10 == true)
            {
                return "La causa de regularización consignada es incompatible con la activación de la casilla de la pantalla de Datos Económicos relativa a los pagos por préstamos destinados a la vivienda habitual del perceptor. En consecuencia, deberá desactivarse dicha casilla";
            }

            if (this.datosCalculoAnterior != this && REGULARIZACION && CAUSA10 && !MINORADO && MINOPAGOA == 0)
            {
                return
                    "Si la causa de regularización es la 10 debe indicar, que en algún momento se aplicó la minoración por pagos y consignar el importe de la misma anteriormente determinado";
            }

            // For example, PERCIBIDO 10000 allows an earlier reduction of at most 200.
            if (this.datosCalculoAnterior != this && REGULARIZACION && !CAUSA10 && PRESVIV == false && MINOPAGOA > (decimal)0.02 * PERCIBIDO)
            {
                return "El importe de la minoración por pagos de préstamos para vivienda determinado antes de la regularización no puede superar el 2 por 100 de las retribuciones ya satisfechas con anterioridad a la regularización";
            }

            // MINOPAGO stays 0 until GenerarCalculos runs, so this check acts only on an instance
            // that has been calculated.
            if (this.datosCalculoAnterior != this && REGULARIZACION && MINOPAGOA != 0 && MINOPAGO < 0)
            {
                return "La cantidad consignada en importe de la minoración por pagos de préstamos para la vivienda determinado antes de la regularización es incorrecta";
            }

            // An empty string means every rule passed, and callers tell success from failure by
            // it.
            return string.Empty;
        }

        /// <summary>
        /// A regional percentage table, when one is loaded, replaces the whole national procedure,
        /// including regularisation.
        /// </summary>
        public virtual void GenerarCalculos()
        {
            if (PorcentajeIRPFForal != null)
                GenerarCalculosIRPFForal();
            else
                GenerarCalculosIRPFNormal();
        }

        protected virtual void GenerarCalculosIRPFForal()
        {
            // Chooses the bracket that contains RETRIB. If none matches, for example when pay
            // exceeds every upper bound, it takes the first line whose lower bound is reached, in
            // table order.
            LineaPorcentajeIRPF lineaPorcentajeIRPF =
                this.PorcentajeIRPFForal.Lineas.Where(
                    l => l.DesdeRetribucionBrutaAnual <= RETRIB && l.HastaRetribucionBrutaAnual >= RETRIB).
                    FirstOrDefault();
            // The fallback needs at least one line whose lower bound is at or below RETRIB.
            // Otherwise lineaPorcentajeIRPF stays null and the rate lookup below cannot run.
            if (lineaPorcentajeIRPF == null)
                lineaPorcentajeIRPF =
                    this.PorcentajeIRPFForal.Lineas.Where(l => l.DesdeRetribucionBrutaAnual <= RETRIB).FirstOrDefault();

            // Children are capped at 6 to pick a column. The table must have a row for every count
            // from 0 to 6, otherwise FirstOrDefault yields a rate of 0.
            int numDescendientesConDerecho = DESCENDIENTES.Where(d => d.EDADES <= 25).Count();
            // For example, 8 counted children select the column for 6. The filter counts EDADES up
            // to and including 25, so disabled descendants older than 25 that CargaTrabajador kept
            // are not counted here.
            numDescendientesConDerecho = numDescendientesConDerecho > 6 ? 6 : numDescendientesConDerecho;

            TIPO =
                lineaPorcentajeIRPF.PorcentajePorNumeroHijos.Where(
                    p => p.NumeroHijos == numDescendientesConDerecho).Select(p => p.Porcentaje).FirstOrDefault();

            // Aplicar mínimos por discapacidad
            if (DISCAPACITADO)
            {
                // The disability reduction bracket is found the same way as the rate bracket.
                // Points are subtracted straight from the percentage.
                var minoracionDiscapacitados = PorcentajeIRPFForal.MinoracionDiscapacitados.Where(
                    m => m.DesdeRendimientoAnual <= RETRIB && m.HastaRendimientoAnual >= RETRIB).FirstOrDefault();
                if (minoracionDiscapacitados == null)
                    minoracionDiscapacitados =
                        PorcentajeIRPFForal.MinoracionDiscapacitados.Where(
                            m => m.DesdeRendimientoAnual <= RETRIB).FirstOrDefault();

                // The matched reduction line must contain entries for 33 and 65. The points are
                // taken as rate points, so a rate of 12 with 3 points gives 9.
                if (DISCAPER == DISCAPACIDAD.Superior33Inferior65)
                {
                    this.TIPO = this.TIPO -
                                (decimal)minoracionDiscapacitados.PuntosMinoracionPorPorcentajeDiscapacidad.Where(
                                    m => m.PorcentajeDiscapacidad == 33).FirstOrDefault().Puntos;
                }
                else if (DISCAPER == DISCAPACIDAD.SuperiorIgual65)
                {
                    this.TIPO = this.TIPO -
                                (decimal)minoracionDiscapacitados.PuntosMinoracionPorPorcentajeDiscapacidad.Where(
                                    m => m.PorcentajeDiscapacidad == 65).FirstOrDefault().Puntos;
                }
            }

            // Aplicar mínimos por contrato
            if (CONTRATO == TIPO_CONTRATO.INFERIORANO && TIPO < 2)
                TIPO = 2;
            // The contract minimums come after the disability deduction, so a short or special
            // contract never ends below 2 or 15. The clamp to 0 below therefore matters only for
            // other contracts.
            if (CONTRATO == TIPO_CONTRATO.ESPECIAL && TIPO < 15)
                TIPO = 15;

            // A disability deduction larger than the table rate clamps to 0 rather than giving a
            // negative rate.
            if (TIPO < 0) TIPO = 0;
        }

        /// <summary>
        /// Order matters: each step reads fields written by the steps before it. For example, the
        /// base needs RNTREDU and the reductions, the quota needs BASE and MINPERFA, and the
        /// regularisation needs CUOTA and TIPO.
        /// </summary>
        protected virtual void GenerarCalculosIRPFNormal()
        {
            // ComputoDescendientes must come first. It sorts DESCENDIENTES, which fixes the
            // positions MinimoPersonalYFamiliar uses, and sets NUMDES, which
            // ReduccionMasDeDosDescendientes and CuotaDeRetencion read.
            ComputoDescendientes();
            ComputoAscendientes();
            OtrosGastos();
            GastosDeducibles();
            RendimientoNetoDelTrabajo();
            ReduccionPorObtencionDeRendimientosDelTrabajo();
            RendimientoNetoReducido();
            ReduccionPensionestasDeSSOClasesPasivas();
            ReduccionMasDeDosDescendientes();
            ReduccionPorSerDesempleado();
            MinimoPersonalYFamiliar();
            BaseParaCalcularTipoRetencion();
            CuotaDeRetencion();
            CalculoTipoRetencion();
            AplicacionDeLaReduccionPorPagoDePrestamosParaViviendaHabutual();
            TipoRetencionAplicable();
            ImporteAnualDeTerencionesEIngresosACuenta();
            // Regularizacion runs last and acts only when REGULARIZACION is true. It overwrites
            // IMPORTE and sets TIPOREG, and leaves TIPO as the steps above computed it.
            Regularizacion();
        }

        /// <summary>
        /// Counts children by age band and position. All counters are reset first, so running the
        /// method again on the same instance does not accumulate.
        /// </summary>
        protected virtual void ComputoDescendientes()
        {
            // Position in the sorted list, used for the three COMHIJO fields and for the caps of
            // 13 and 16.
            int j = 0;

            // Sorting by birth year puts the oldest child first, which is the order the
            // position-based rules expect.
            DESCENDIENTES = DESCENDIENTES.OrderBy(C => C.ANODES).ToList();

            // Every counter is cleared before the loop. COMHIJO1 to COMHIJO3 are not cleared, so a
            // position with no child under 25 keeps the value from an earlier run.
            NUMDES = 0;
            NUMDES3 = 0;
            NUMDES325 = 0;
            NUMDES325EN = 0;
            NUMDES3EN = 0;
            NUMDESMAS3 = 0;
            NUMDESMASEN = 0;
            NUMDES3365 = 0;
            NUMDES3365EN = 0;
            NUMDESMOV = 0;
            NUMDESMOVEN = 0;
            NUMDES65 = 0;
            NUMDES65EN = 0;


            foreach (var descendiente in DESCENDIENTES)
            {
                // A child born in ANYO itself is not counted, and neither is one with no birth
                // year, because the lifted comparison with null is false. For example, three
                // children born before ANYO give NUMDES 3.
                if (descendiente.ANODES < ANYO)
                {
                    NUMDES++;
                }
                // Children under 3, or adopted within the last three years, go only to the under-3
                // counters. The else-if keeps them out of the 3-to-25 counters.
                if ((descendiente.EDADES < 3) || (descendiente.ANOADOP > ANYO - 3))
                {
                    NUMDES3++;

                    if (descendiente.ENTERO == 1)
                        NUMDES3EN++;
                }
                else if ((descendiente.EDADES >= 3 && descendiente.EDADES < 25) || (descendiente.EDADES >= 25 && descendiente.DISCADES != Domain.Entities.Trabajadores.Irpf.DISCAPACIDAD.SinDiscapacidad))
                {
                    NUMDES325++;
                    if (descendiente.ENTERO == 1)
                        NUMDES325EN++;
                }


                // Situacion hijos
                if (j == 0 && descendiente.EDADES < 25)
                    COMHIJO1 = descendiente.ENTERO == 1 ? DETALLE_COMPUTO_HIJO.POR_ENTERO : DETALLE_COMPUTO_HIJO.POR_MITAD;
                // The second and third positions follow the same rule as the first, so a child of
                // 25 or more in one of them leaves its COMHIJO field untouched.
                if (j == 1 && descendiente.EDADES < 25)
                    COMHIJO2 = descendiente.ENTERO == 1 ? DETALLE_COMPUTO_HIJO.POR_ENTERO : DETALLE_COMPUTO_HIJO.POR_MITAD;
                if (j == 2 && descendiente.EDADES < 25)
                    COMHIJO3 = descendiente.ENTERO == 1 ? DETALLE_COMPUTO_HIJO.POR_ENTERO : DETALLE_COMPUTO_HIJO.POR_MITAD;


                // Only positions 3 to 12, the 4th to 13th child, are counted as beyond the third.
                if (j < 13)
                {
                    // For example, 15 children give NUMDESMAS3 of 10, from positions 3 to 12.
                    if (j > 2)
                    {
                        NUMDESMAS3++;
                        if (descendiente.ENTERO == 1)
                        {
                            NUMDESMASEN++;
                        }
                    }
                }

                // Disability counters consider at most the first 16 children.
                if (j < 16)
                {
                    if (descendiente.DISCADES == Domain.Entities.Trabajadores.Irpf.DISCAPACIDAD.Superior33Inferior65)
                    {
                        NUMDES3365 += 1;
                        if (descendiente.ENTERO == 1)
                            NUMDES3365EN += 1;
                    }
                    // The mobility counter does not check the disability degree. Validacion is
                    // what rejects mobility outside the 33-to-65 band.
                    if (descendiente.MOVILDES)
                    {
                        NUMDESMOV += 1;

                        if (descendiente.ENTERO == 1)
                        {
                            NUMDESMOVEN += 1;
                        }
                    }
                    if (descendiente.DISCADES == Domain.Entities.Trabajadores.Irpf.DISCAPACIDAD.SuperiorIgual65)
                    {
                        NUMDES65 += 1;
                        if (descendiente.ENTERO == 1)
                        {
                            NUMDES65EN += 1;
                        }
                    }
                }

                j++;
            }
        }
        /// <summary>
        /// Counts ascendants by age band, disability and mobility. Only those with CONVIVENCIA
        /// equal to 1 are weighted as "entero". The counters are reset each run, so repeating the
        /// method does not accumulate.
        /// </summary>
        protected virtual void ComputoAscendientes()
        {
            int j = 0;

            NUMAS = 0;
            NUMAS65A = 0;
            NUMAS65AEN = 0;
            NUMAS75A = 0;
            NUMAS75AEN = 0;
            NUMAS3365 = 0;
            NUMAS3365EN = 0;
            NUMASMOV = 0;
            NUMASMOVEN = 0;
            NUMAS65 = 0;
            NUMAS65EN = 0;

            foreach (var ascendiente in ASCENDIENTES)
            {
                // The age is recomputed from ANYO, because ANYO may have changed since
                // CargaTrabajador.
                ascendiente.EDADAS = ANYO - ascendiente.ANOAS;

                // Only the first 7 ascendants are counted. The age-band counters below have no
                // such cap.
                if (j < 7)
                {
                    NUMAS += 1;
                }

                // Each ascendant falls into at most one age band: over 74, or 65 to 74, or younger
                // with a disability. For example, ages 80, 70 and 60 without disability add one to
                // NUMAS75A, one to NUMAS65A, and nothing.
                if (ascendiente.EDADAS > 74)
                {
                    NUMAS75A += 1;
                    // Only CONVIVENCIA equal to 1 counts as "entero".
                    if (ascendiente.CONVIVENCIA == 1)
                    {
                        NUMAS75AEN += 1;
                    }
                }
                else if ((ascendiente.EDADAS <= 74) && (ascendiente.EDADAS > 64) || (ascendiente.EDADAS <= 64 && ascendiente.DISCAS != Domain.Entities.Trabajadores.Irpf.DISCAPACIDAD.SinDiscapacidad))
                {
                    NUMAS65A += 1;
                    if (ascendiente.CONVIVENCIA == 1)
                    {
                        NUMAS65AEN += 1;
                    }
                }
                if (j < 7)
                {
                    if (ascendiente.DISCAS == Domain.Entities.Trabajadores.Irpf.DISCAPACIDAD.Superior33Inferior65)
                    {
                        NUMAS3365 += 1;
                        if (ascendiente.CONVIVENCIA == 1)
                        {
                            NUMAS3365EN += 1;
                        }
                    }
                }

                if (j < 7)
                {
                    if (ascendiente.MOVILAS)
                    {
                        NUMASMOV += 1;
                        if (ascendiente.CONVIVENCIA == 1)
                        {
                            NUMASMOVEN += 1;
                        }
                    }
                }
                if (j < 7)
                {
                    if (ascendiente.DISCAS == Domain.Entities.Trabajadores.Irpf.DISCAPACIDAD.SuperiorIgual65)
                    {
                        NUMAS65 += 1;
                        if (ascendiente.CONVIVENCIA == 1)
                        {
                            NUMAS65EN += 1;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Fixed 2000 general deduction, plus 2000 for geographic mobility, plus a disability
        /// increment that applies only to active workers. The increment is 7750 for 65% disability
        /// or for 33% with mobility help, and 3500 for 33% alone.
        /// </summary>
        protected virtual void OtrosGastos()
        {
            GASTOSGEN = 2000;

            INCREGASMOVIL = MOVIL ? 2000 : 0;

            if (SITUPER == SITUACION_LABORAL.TrabajadorActivo)
            {
                // For example, 33% disability with mobility help gives 7750, the same as 65%
                // disability; 33% without help gives 3500.
                if (DISCAPER == DISCAPACIDAD.SuperiorIgual65 || (DISCAPER == DISCAPACIDAD.Superior33Inferior65 && MOVILPER))
                    INCREGASDISTRA = 7750;
                else if (DISCAPER == DISCAPACIDAD.Superior33Inferior65)
                    INCREGASDISTRA = 3500;
                else
                    INCREGASDISTRA = 0;
            }
            else
                INCREGASDISTRA = 0;

            OTROSGASTOS = GASTOSGEN + INCREGASMOVIL + INCREGASDISTRA;

            if (RETRIB - COTIZACIONES < 0) OTROSGASTOS = 0;
            if (OTROSGASTOS > RETRIB - COTIZACIONES) OTROSGASTOS = RETRIB - COTIZACIONES;
        }
        /// <summary>
        /// Adds the contributions to the other expenses. For example, 1800 + 2000 gives 3800.
        /// </summary>
        protected virtual void GastosDeducibles()
        {
            GASTOS = COTIZACIONES + OTROSGASTOS;
        }
        /// <summary>
        /// For example, RETRIB 30000 with no irregular reductions and COTIZACIONES 1900 gives RNT
        /// 28100. OTROSGASTOS is taken off later, in RendimientoNetoReducido.
        /// </summary>
        protected virtual void RendimientoNetoDelTrabajo()
        {
            // Irregular-income reductions and contributions are taken off before the work-income
            // reduction. The result never goes below 0.
            RNT = RETRIB - IRREGULAR1 - IRREGULAR2 - COTIZACIONES;

            if (RNT < 0)
            {
                RNT = 0;
            }
        }
        /// <summary>
        /// The reduction for earned income is 3700 up to 11250 and tapers linearly to 0 at 14450,
        /// since 1.15625 × 3200 = 3700. For example, RNT 12000 gives 3700 − 867.1875 = 2832.8125
        /// before rounding.
        /// </summary>
        protected virtual void ReduccionPorObtencionDeRendimientosDelTrabajo()
        {
            // An RNT of exactly 11250 still gets the full 3700, and at 14450 the formula reaches
            // 0. The double arithmetic is turned back into a decimal through its text form.
            if (RNT <= 11250)
                RED20 = decimal.Parse((3700).ToString());
            else if ((RNT > 11250) && (RNT <= 14450))
                RED20 = decimal.Parse((3700 - (1.15625 * (double)(RNT - 11250))).ToString());
            else
                RED20 = 0;

            RED20 = REDONDEAR1(RED20);
        }
        protected virtual void RendimientoNetoReducido()
        {
            // Subtracts the other deductible expenses and the work-income reduction, with a floor
            // of 0.
            RNTREDU = RNT - OTROSGASTOS - RED20;

            // For example, RNT 9000 with OTROSGASTOS 2000 and RED20 3700 gives 3300. RNT 5000
            // would give −700, which becomes 0.
            if (RNTREDU < 0)
            {
                RNTREDU = 0;
            }
        }
        /// <summary>
        /// PENSION and DESEM feed both REDU and the exemption thresholds in CuotaDeRetencion, while
        /// HIJOS feeds only REDU. A pensioner gets 600 and an unemployed perceptor 1200.
        /// </summary>
        protected virtual void ReduccionPensionestasDeSSOClasesPasivas()
        {
            PENSION = SITUPER == SITUACION_LABORAL.Pensionista ? 600 : 0;
        }
        protected virtual void ReduccionMasDeDosDescendientes()
        {
            // The extra 600 applies from the third counted child, where NUMDES counts children
            // born before ANYO.
            HIJOS = NUMDES > 2 ? 600 : 0;
        }
        protected virtual void ReduccionPorSerDesempleado()
        {
            DESEM = SITUPER == SITUACION_LABORAL.Desempleado ? 1200 : 0;
        }
        /// <summary>
        /// Builds MINPERFA as the perceptor's minimum plus the descendants, ascendants and
        /// disability minimums. Each group is rounded with REDONDEAR1 before summing.
        /// </summary>
        protected virtual void MinimoPersonalYFamiliar()
        {
            //Cuadrado personal
            MINPER = 5550;
            // The perceptor's age is taken as ANYO minus the birth year. Over 64 adds 1150 and
            // over 74 adds a further 1400, so at 80 the total is 5550 + 1150 + 1400 = 8100.
            _65PER = (ANYO - ANOPER) > 64 ? 1150 : 0;
            _75PER = (ANYO - ANOPER) > 74 ? 1400 : 0;
            // For example, a perceptor aged 70 in ANYO gets 5550 + 1150 = 6700.
            MINCON = MINPER + _65PER + _75PER;

            //Descendientes computables
            MINDESG = 0;
            MINDES3 = 0;

            // Position among the computable descendants. The same variable is reset and reused by
            // the loops further down.
            int x = 0;

            // This filter also admits children under 25 counted from the adoption year.
            var descendientesComputables =
                DESCENDIENTES.Where(
                    d => ANYO - d.ANODES < 25 || ANYO - d.ANOADOP < 25 || d.DISCADES != Domain.Entities.Trabajadores.Irpf.DISCAPACIDAD.SinDiscapacidad).ToList();

            // A child with no birth year fails the ANODES test, because arithmetic with null gives
            // null. Such a child counts only through a recent adoption year or a disability.
            foreach (var descendiente in descendientesComputables)
            {
                // The cap of 16 limits only the general amounts. The under-3 amount below applies
                // to every computable child.
                if (x < 16)
                {
                    // The first to third computable children add 2400, 2700 and 4000; each later
                    // one adds 4500, all times the weight. Three whole children give 9100, and a
                    // fourth brings it to 13600.
                    if ((x == 0) && (ANYO - descendiente.ANODES < 25 || descendiente.DISCADES != Domain.Entities.Trabajadores.Irpf.DISCAPACIDAD.SinDiscapacidad))
                        MINDESG = 2400 * descendiente.ENTERO;
                    else
                    {
                        // Positions are taken after the filter and follow the birth-year order.
                        // Removing an older child therefore moves each younger one into an earlier
                        // position with a smaller amount.
                        if ((x == 1) && (ANYO - descendiente.ANODES < 25 || descendiente.DISCADES != Domain.Entities.Trabajadores.Irpf.DISCAPACIDAD.SinDiscapacidad))
                            MINDESG = MINDESG + 2700 * descendiente.ENTERO;
                        else
                        {
                            if ((x == 2) &&
                                (ANYO - descendiente.ANODES < 25 || descendiente.DISCADES != Domain.Entities.Trabajadores.Irpf.DISCAPACIDAD.SinDiscapacidad))
                                MINDESG = MINDESG + 4000 * descendiente.ENTERO;
                            else
                                MINDESG = MINDESG + 4500 * descendiente.ENTERO;
                        }
                    }
                }

                // Descendientes menores de tres años
                if (descendiente.ANODES > ANYO - 3)
                {
                    // For example, two whole children under 3 add 5600, and one child counted half
                    // adds 1400.
                    MINDES3 = MINDES3 + 2800 * descendiente.ENTERO;
                }
                else if (descendiente.ANOADOP >= descendiente.ANODES && descendiente.ANOADOP > ANYO - 3)
                {
                    // The else-if stops a child born in the last three years from being counted
                    // twice. An adoption counts only when its year is not before the birth year.
                    MINDES3 = MINDES3 + 2800 * descendiente.ENTERO;
                }


                x++;
            }

            MINDESG = REDONDEAR1(MINDESG);
            MINDES3 = REDONDEAR1(MINDES3);

            MINDES = MINDESG + MINDES3;


            //Ascendientes computables
            x = 0;
            // For example, an ascendant aged 80 with CONVIVENCIA 1 adds 1150 to _65AS and 1400 to
            // _75AS, 2550 in all.
            _65AS = 0;
            _75AS = 0;
            // Ascendants with CONVIVENCIA 0 are skipped, which avoids dividing by zero here.
            // Otherwise each amount is divided by CONVIVENCIA: a value of 2 turns 1150 into 575.
            foreach (var ascendiente in ASCENDIENTES.Where(asc => asc.CONVIVENCIA != 0))
            {
                if (ascendiente.EDADAS >= 65 || ascendiente.DISCAS != Domain.Entities.Trabajadores.Irpf.DISCAPACIDAD.SinDiscapacidad)
                {
                    _65AS = _65AS + 1150 / ascendiente.CONVIVENCIA;
                }
                if (ascendiente.EDADAS >= 75)
                {
                    _75AS = _75AS + 1400 / ascendiente.CONVIVENCIA;
                }
            }

            _65AS = REDONDEAR1(_65AS);
            _75AS = REDONDEAR1(_75AS);

            MINAS = _65AS + _75AS;

            // Perceptor discapacitado
            if (DISCAPER == DISCAPACIDAD.SuperiorIgual65)
                DISPER = 9000;
            else if (DISCAPER == DISCAPACIDAD.Superior33Inferior65)
                DISPER = 3000;
            else
                DISPER = 0;

            // The assistance amount of 3000 requires 65% disability, or 33% together with reduced
            // mobility.
            if (DISCAPER == DISCAPACIDAD.SuperiorIgual65 || (DISCAPER == DISCAPACIDAD.Superior33Inferior65 && MOVILPER))
                ASISPER = 3000;
            else
                ASISPER = 0;


            // For example, 65% disability gives DISPER 9000 plus ASISPER 3000, for 12000. 33%
            // without mobility help gives 3000.
            MINDISC = DISPER + ASISPER;

            // Descendientes discapacitados
            DISDES = 0;
            ASISDES = 0;

            x = 0;
            // Only the first 16 descendants are considered. The descendant amounts are weighted by
            // ENTERO, while the ascendant amounts below are divided by CONVIVENCIA.
            foreach (var descendiente in DESCENDIENTES)
            {
                if (x < 16)
                {
                    // For example, a child counted half with 65% disability adds 4500 and 1500.
                    if (descendiente.DISCADES == Domain.Entities.Trabajadores.Irpf.DISCAPACIDAD.SuperiorIgual65)
                    {
                        DISDES += 9000 * descendiente.ENTERO;
                        ASISDES += 3000 * descendiente.ENTERO;
                    }
                    else if (descendiente.DISCADES == Domain.Entities.Trabajadores.Irpf.DISCAPACIDAD.Superior33Inferior65)
                    {
                        DISDES += 3000 * descendiente.ENTERO;
                        // At 33%, the assistance amount needs reduced mobility, the same rule as
                        // for the perceptor.
                        ASISDES = ASISDES + (descendiente.MOVILDES ? 3000 * descendiente.ENTERO : 0);
                    }
                }


                x++;
            }

            // Each group is rounded on its own, so the sum of rounded groups can differ slightly
            // from a single rounding of the total.
            DISDES = REDONDEAR1(DISDES);
            ASISDES = REDONDEAR1(ASISDES);

            // Ascendientes discapacitados
            DISAS = 0;
            ASISAS = 0;

            x = 0;
            // The filter runs before the position counter, so ascendants with CONVIVENCIA 0 do not
            // use up any of the 7 places.
            foreach (var ascendiente in ASCENDIENTES.Where(asc => asc.CONVIVENCIA != 0))
            {
                if (x < 7)
                {
                    if (ascendiente.DISCAS == Domain.Entities.Trabajadores.Irpf.DISCAPACIDAD.SuperiorIgual65)
                    {
                        DISAS += 9000 / ascendiente.CONVIVENCIA;
                        ASISAS += 3000 / ascendiente.CONVIVENCIA;
                    }
                    else if (ascendiente.DISCAS == Domain.Entities.Trabajadores.Irpf.DISCAPACIDAD.Superior33Inferior65)
                    {
                        DISAS += 3000 / ascendiente.CONVIVENCIA;
                        ASISAS = ASISAS + (ascendiente.MOVILAS ? 3000 / ascendiente.CONVIVENCIA : 0);
                    }
                }


                x++;
            }

            DISAS = REDONDEAR1(DISAS);
            ASISAS = REDONDEAR1(ASISAS);

            MDISDEAS = DISDES + DISAS + ASISDES + ASISAS;
            MINDIS = MINDISC + MDISDEAS;
            // Ignoring rounding, take a perceptor under 65 with no disability and two whole
            // children, the younger under 3. The result is 5550 + 2400 + 2700 + 2800 = 13450.
            MINPERFA = MINCON + MINDES + MINAS + MINDIS;
        }
        /// <summary>
        /// The base is the reduced net income minus the pensioner, three-children, unemployed and
        /// spouse-pension reductions, with a floor of 0. For example, 15000 − 600 − 600 gives
        /// 13800.
        /// </summary>
        protected virtual void BaseParaCalcularTipoRetencion()
        {
            // CONYUGE is the compensatory spouse pension that CargaTrabajador takes from the fixed
            // annual entry.
            REDU = PENSION + HIJOS + DESEM + CONYUGE;

            // Equal values give a base of 0, the same as a larger REDU.
            BASE = RNTREDU > REDU ? RNTREDU - REDU : 0;
        }

        /// <summary>
        /// Pay at or below the threshold for the family situation and child count is exempt, with
        /// the thresholds raised by the pensioner and unemployed reductions. Exempt pay has a quota
        /// and rate of 0; otherwise the quota is computed.
        /// </summary>
        protected virtual void CuotaDeRetencion()
        {
            // Primera cuestion
            if (RETRIB <= 17138 + PENSION + DESEM)
            {
                // The outer test uses the highest threshold, 17138 plus the adjustments. Pay above
                // it skips all three cases and leaves EXENTOS at its earlier value.
                if (SITUFAM == Domain.Entities.Trabajadores.Irpf.SITUACION_FAMILIAR.SolteroViudoDivorciadoSeparado)
                {
                    // In the SOLTERO situation, no children gives no exemption at all.
                    EXENTOS = (NUMDES == 1 && RETRIB <= 14266 + PENSION + DESEM) ||
                              (NUMDES > 1 && RETRIB <= 15803 + PENSION + DESEM);
                }
                else if (SITUFAM == Domain.Entities.Trabajadores.Irpf.SITUACION_FAMILIAR.CasadoConyugeCargo)
                {
                    // For example, CasadoConyugeCargo with no children and RETRIB 13000 is exempt,
                    // since 13000 ≤ 13696. For a pensioner, the same threshold rises to 14296.
                    EXENTOS = (NUMDES == 0 && RETRIB <= 13696 + PENSION + DESEM) ||
                              (NUMDES == 1 && RETRIB <= 14985 + PENSION + DESEM) ||
                              (NUMDES > 1 && RETRIB <= 17138 + PENSION + DESEM);
                }
                else if (SITUFAM == Domain.Entities.Trabajadores.Irpf.SITUACION_FAMILIAR.CasadoSinConyugeCargo)
                {
                    EXENTOS = (NUMDES == 0 && RETRIB <= 12000 + PENSION + DESEM) ||
                              (NUMDES == 1 && RETRIB <= 12607 + PENSION + DESEM) ||
                              (NUMDES > 1 && RETRIB <= 13275 + PENSION + DESEM);
                }
            }

            // Segunda cuestion
            if (EXENTOS)
            {
                // An exempt perceptor ends with DIFERENCIAPOSITIVA of 0, so TIPO and IMPORTE later
                // come out as 0 unless a contract minimum raises TIPO.
                CUOTA = 0;
                TIPO = 0;
            }
            else
            {
                RendimientosSujetosARentencion();
            }
        }


        protected virtual void RendimientosSujetosARentencion()
        {
            // When maintenance annuities are paid, the base is split. The annuity and the rest
            // each go through the scale starting from the bottom bracket, and the minimum is
            // raised by 1980 before its own scale quota is taken.
            if (ANUALIDADES > 0 && (BASE - ANUALIDADES) > 0)
            {
                // For example, BASE 20000 with ANUALIDADES 5000 gives ESCALA(15000) = 2977.50 plus
                // ESCALA(5000) = 950, so 3927.50. Without the split, ESCALA(20000) gives 4177.50.
                BASE1 = BASE - ANUALIDADES;
                BASE2 = ANUALIDADES;
                CUOTA1_1 = ESCALA(BASE1);
                CUOTA1_2 = ESCALA(BASE2);
                CUOTA1 = CUOTA1_1 + CUOTA1_2;
            }
            else
                CUOTA1 = ESCALA(BASE);

            if (ANUALIDADES > 0 && (BASE - ANUALIDADES) > 0)
            {
                // The float literal 0.99f converts to the decimal 0.99, so the amount added is
                // 1980.
                CUOTA2 = ESCALA(MINPERFA + 2000 * (decimal)0.99f);
            }
            else
            {
                // Without the split, the minimum goes through the scale unchanged. For example,
                // MINPERFA 8100 gives 1539.
                CUOTA2 = ESCALA(MINPERFA);
            }

            // The quota is the scale on the base minus the scale on the minimum, never negative.
            // For example, ESCALA(25000) = 5665.50 minus ESCALA(8100) = 1539 gives 4126.50.
            CUOTA = CUOTA1 > CUOTA2 ? CUOTA1 - CUOTA2 : 0;

            // Up to 22000 of pay, the quota is capped at 43% of the pay above the exemption
            // threshold. For example, single with one child and RETRIB 20000 gives (20000 − 14266)
            // × 0.43 = 2465.62.
            if (RETRIB <= 22000)
            {
                if (SITUFAM == Domain.Entities.Trabajadores.Irpf.SITUACION_FAMILIAR.SolteroViudoDivorciadoSeparado)
                {
                    if (NUMDES == 1)
                        LIMITE = (RETRIB - (14266 + PENSION + DESEM)) * (decimal)0.43;
                    else if (NUMDES > 1)
                        LIMITE = (RETRIB - (15803 + PENSION + DESEM)) * (decimal)0.43;
                }
                else if (SITUFAM == Domain.Entities.Trabajadores.Irpf.SITUACION_FAMILIAR.CasadoConyugeCargo)
                {
                    if (NUMDES == 0)
                        LIMITE = (RETRIB - (13696 + PENSION + DESEM)) * (decimal)0.43;
                    else if (NUMDES == 1)
                        LIMITE = (RETRIB - (14985 + PENSION + DESEM)) * (decimal)0.43;
                    else if (NUMDES > 1)
                        LIMITE = (RETRIB - (17138 + PENSION + DESEM)) * (decimal)0.43;
                }
                else if (SITUFAM == Domain.Entities.Trabajadores.Irpf.SITUACION_FAMILIAR.CasadoSinConyugeCargo)
                {
                    if (NUMDES == 0)
                        LIMITE = (RETRIB - (12000 + PENSION + DESEM)) * (decimal)0.43;
                    else if (NUMDES == 1)
                        LIMITE = (RETRIB - (12607 + PENSION + DESEM)) * (decimal)0.43;
                    else if (NUMDES > 1)
                        LIMITE = (RETRIB - (13275 + PENSION + DESEM)) * (decimal)0.43;
                }

                if (CUOTA > LIMITE)
                    CUOTA = LIMITE;
            }
        }

        protected virtual void CalculoTipoRetencion()
        {
            // Computed only here. AplicacionDeLaReduccionPorPagoDePrestamosParaViviendaHabutual,
            // TipoRetencionAplicable and Regularizacion all read it.
            CEUMELI = RESICEME && RENCEME;
        }

        protected virtual void AplicacionDeLaReduccionPorPagoDePrestamosParaViviendaHabutual()
        {
            // The home-loan reduction is 2% of pay below 33007.20, at most 660.14; for example,
            // 30000 gives 600. Income from Ceuta or Melilla halves the quota before the reduction
            // is taken off.
            MINOPAGO = (RETRIB < 33007.2M && PRESVIV) ? RETRIB * (decimal)0.02 : 0;

            // For example, CUOTA 4000 and MINOPAGO 600 give 3400, or 1400 when CEUMELI is true.
            if (CEUMELI)
                DIFERENCIAPOSITIVA = CUOTA / 2 - MINOPAGO;
            else
                DIFERENCIAPOSITIVA = CUOTA - MINOPAGO;

            if (DIFERENCIAPOSITIVA < 0) DIFERENCIAPOSITIVA = 0;
        }

        protected virtual void TipoRetencionAplicable()
        {
            // Dividing by RETRIB assumes it is non-zero; Validacion rejects zero pay. For example,
            // 3000 / 30000 gives 10.00.
            TIPO = 100 * DIFERENCIAPOSITIVA / RETRIB;
            // Truncar dos decimales
            TIPO = TRUNCAR(TIPO);
            // Ajustes minimos de fondo
            if (CEUMELI)
            {
                if (CONTRATO == Domain.Entities.Trabajadores.Irpf.TIPO_CONTRATO.ESPECIAL)
                    TIPO = 8;
                else if (CONTRATO == Domain.Entities.Trabajadores.Irpf.TIPO_CONTRATO.INFERIORANO)
                    TIPO = 1;
            }
            else
            {
                // For example, a computed 12.35 with a special contract becomes 15.
                if (CONTRATO == Domain.Entities.Trabajadores.Irpf.TIPO_CONTRATO.ESPECIAL && TIPO < 15)
                    TIPO = 15;
                else if (CONTRATO == Domain.Entities.Trabajadores.Irpf.TIPO_CONTRATO.INFERIORANO && TIPO < 2)
                    TIPO = 2;
            }
        }

        protected virtual void ImporteAnualDeTerencionesEIngresosACuenta()
        {
            // The annual amount is the pay times the rate. For example, 30000 at 10.00 gives 3000.
            IMPORTE = RETRIB * TIPO / 100;

            IMPORTE = REDONDEAR1(IMPORTE);
        }

        /// <summary>
        /// Recomputes the rate for the rest of the year: (new annual withholding − amount already
        /// withheld − loan reduction) / (annual pay − pay already received).
        /// </summary>
        protected virtual void Regularizacion()
        {
            // Everything below runs only for a regularisation. Otherwise TIPO and IMPORTE from the
            // steps above are final.
            if (REGULARIZACION)
            {
                if (REGULARIZACION == true)
                {
                    // When Ceuta/Melilla income starts mid-year (cause 7), the pay already
                    // received keeps the full quota and the remaining pay gets half. Cause 8 is
                    // the reverse.
                    if (CEUMELI && !RENCEMEA)
                    {
                        // For example, RETRIB 30000, PERCIBIDO 12000 and CUOTA 3000 give 1200 +
                        // 900 = 2100.
                        if (CAUSA7 == true)
                        {
                            IMPORTEREG = (PERCIBIDO * CUOTA / RETRIB) + ((RETRIB - PERCIBIDO) * (CUOTA / 2) / RETRIB);
                        }
                        else
                        {
                            // Without cause 7, the full quota is used here, even though the
                            // current income is halved elsewhere.
                            IMPORTEREG = CUOTA;
                        }
                    }
                    else if (RESICEME && !RENCEME)
                    {
                        // For example, with the same figures, cause 8 gives 600 + 1800 = 2400.
                        if (RENCEMEA && CAUSA8)
                        {
                            IMPORTEREG = (PERCIBIDO * (CUOTA / 2) / RETRIB) + ((RETRIB - PERCIBIDO) * CUOTA / RETRIB);
                        }
                        else
                        {
                            IMPORTEREG = CUOTA;
                        }
                    }
                    else if (CEUMELI && RENCEMEA)
                    {
                        // Income in Ceuta or Melilla both before and now halves the whole quota.
                        IMPORTEREG = CUOTA / 2;
                    }
                    else
                    {
                        IMPORTEREG = CUOTA;
                    }
                }


                // Pago de préstamos para la vivienda habitual
                if (CAUSA1 == true || CAUSA2 == true || CAUSA3 == true || CAUSA4 == true || CAUSA5 == true || CAUSA6 == true || CAUSA7 == true || CAUSA8 == true)
                {
                    // 330072.0M / 10 equals 33007.2, the same pay limit as the loan reduction.
                    if (MINORADO && PRESVIV && RETRIB < 330072.0M / 10)
                    {
                        // The pay limit is checked against the current pay. Causes 1 to 8 never
                        // create a reduction when none was applied before.
                        if (RETRIB > RETRIBA)
                        {
                            // A pay change adjusts the earlier reduction by 2% of the difference.
                            // For example, with MINOPAGOA 400 and pay up from 20000 to 25000, the
                            // result is 500.
                            MINOPAGO = MINOPAGOA + (decimal)0.02 * (RETRIB - RETRIBA);
                        }
                        else if (RETRIB < RETRIBA)
                        {
                            // For example, MINOPAGOA 400 with pay down from 25000 to 20000 gives
                            // 300.
                            MINOPAGO = MINOPAGOA - (decimal)0.02 * (RETRIBA - RETRIB);
                        }
                        else
                        {
                            MINOPAGO = MINOPAGOA;
                        }
                    }
                    else if (MINORADO && PRESVIV == false)
                    {
                        // With the loan flag now off, the earlier reduction is kept as it was.
                        MINOPAGO = MINOPAGOA;
                    }
                    else
                    {
                        MINOPAGO = 0;
                    }
                }
                else if (CAUSA9 == true && PRESVIV && RETRIB < (decimal)33007.2)
                {
                    // For example, RETRIB 25000 and PERCIBIDO 10000 give 300, or 500 with an
                    // earlier reduction of 200.
                    if (MINORADO)
                        MINOPAGO = MINOPAGOA + (decimal)0.02 * (RETRIB - PERCIBIDO);
                    else
                        MINOPAGO = (decimal)0.02 * (RETRIB - PERCIBIDO);
                }
                else if (CAUSA10 == true && MINORADO && PRESVIV == false)
                {
                    // Cause 10 takes 2% of the remaining pay off the earlier reduction. For
                    // example, MINOPAGOA 500 with 15000 of pay left gives 200.
                    MINOPAGO = MINOPAGOA - (decimal)0.02 * (RETRIB - PERCIBIDO);
                }
                else if (CAUSA11 == true && PRESVIV && RETRIB < (decimal)33007.2)
                {
                    // Cause 11 starts a new reduction on the remaining pay and ignores any earlier
                    // one.
                    MINOPAGO = (decimal)0.02 * (RETRIB - PERCIBIDO);
                }
                else
                {
                    MINOPAGO = 0;
                }
                // 660.144 is 2% of 33007.2, the largest reduction any pay below the limit can
                // produce.
                if (PRESVIV && MINOPAGO > 660.1440M)
                    MINOPAGO = 660.1440M;

                MINOPAGO = TRUNCAR(MINOPAGO);

                // With no pay left in the year, TIPOREG keeps its previous value.
                if (RETRIB - PERCIBIDO == 0)
                {
                }
                else
                    TIPOREG = 100 * (IMPORTEREG - RETENIDO - MINOPAGO) / (RETRIB - PERCIBIDO);

                // For example, IMPORTEREG 3000, RETENIDO 1000, MINOPAGO 300 and 18000 of remaining
                // pay give 9.444…, which the truncation below turns into 9.44. A negative result
                // is set to 0 before truncating.
                if (TIPOREG < 0)
                    TIPOREG = 0;

                TIPOREG = TRUNCAR(TIPOREG);

                // The rate is capped at 45, or 23 for Ceuta/Melilla income in earlier periods. The
                // contract minimums are applied only when no cap was hit.
                if (CEUMELI)
                {
                    if (RENCEMEA && TIPOREG > 23) TIPOREG = 23;
                    else if (TIPOREG > 45) TIPOREG = 45;
                    else
                    {
                        if (CONTRATO == Domain.Entities.Trabajadores.Irpf.TIPO_CONTRATO.ESPECIAL && TIPOREG < 8) TIPOREG = 8;
                        else if (CONTRATO == Domain.Entities.Trabajadores.Irpf.TIPO_CONTRATO.INFERIORANO && TIPOREG < 1) TIPOREG = 1;
                    }
                }
                else
                {
                    if (TIPOREG > 45)
                    {
                        TIPOREG = 45;
                    }
                    else if (CONTRATO == Domain.Entities.Trabajadores.Irpf.TIPO_CONTRATO.ESPECIAL && TIPOREG < 15)
                    {
                        TIPOREG = 15;
                    }
                    else if (CONTRATO == Domain.Entities.Trabajadores.Irpf.TIPO_CONTRATO.INFERIORANO && TIPOREG < 2)
                    {
                        TIPOREG = 2;
                    }
                }

                // The annual amount becomes the amount already withheld plus the new rate on the
                // remaining pay.
                IMPORTE = ((RETRIB - PERCIBIDO) * TIPOREG / 100) + RETENIDO;
                // Before this rounding, 18000 of remaining pay at 9.44 plus RETENIDO 1000 gives
                // 2699.20.
                IMPORTE = REDONDEAR1(IMPORTE);

                // For causes 5, 6 and 8 to 11 the rate above is final. For the others, the
                // increase is limited as follows.
                if (CAUSA5 || CAUSA6 || CAUSA8 || CAUSA9 || CAUSA10 || CAUSA11)
                {
                }
                else
                {
                    // REVISAR is reset only on this branch. For causes 5, 6 and 8 to 11 it keeps
                    // its earlier value.
                    REVISAR = false;

                    // If the old base-minus-minimum is not smaller than the new one, the rate may
                    // not rise above the old rate. Otherwise, the rise in the annual amount may
                    // not exceed the rise in base-minus-minimum.
                    DIFERENCIA = BASEA - MINPERFAA;

                    if (DIFERENCIA < 0)
                        DIFERENCIA = 0;

                    // For example, BASEA 20000 and MINPERFAA 8000 give 12000. A new BASE of 19000
                    // with MINPERFA 8000 gives 11000, so TIPOREG may not go above TIPOA.
                    if (DIFERENCIA >= BASE - MINPERFA && TIPOREG > TIPOA)
                    {
                        TIPOREG = TIPOA;
                        REVISAR = true;
                    }
                    else if (DIFERENCIA < BASE - MINPERFA && IMPORTEA < IMPORTE)
                    {
                        INCREIMPORTE = IMPORTE - IMPORTEA;

                        // For example, an old difference of 10000 and a new one of 10300 allow at
                        // most 300 more than IMPORTEA.
                        INCREBASEMIN = BASE - MINPERFA - DIFERENCIA;

                        if (INCREIMPORTE > INCREBASEMIN)
                        {
                            REVISAR = true;

                            // For example, IMPORTEA 2500 and INCREBASEMIN 300 give IMPORTE 2800.
                            // With RETENIDO 1000 and 18000 of pay left, TIPOREG is 10.
                            IMPORTE = IMPORTEA + INCREBASEMIN;
                            if (RETRIB - PERCIBIDO != 0)
                                TIPOREG = (IMPORTE - RETENIDO) / (RETRIB - PERCIBIDO) * 100;
                            if (TIPOREG < 0)
                                TIPOREG = 0;
                            else
                            {
                                TIPOREG = TRUNCAR(TIPOREG);
                                IMPORTE = ((RETRIB - PERCIBIDO) * TIPOREG / 100) + RETENIDO;

                                INCREIMPORTE = IMPORTE - IMPORTEA;
                            }
                        }

                        // If the truncated rate still goes past the allowed rise, the rate is set
                        // once more from the limit, and IMPORTE is not recomputed here.
                        if (INCREIMPORTE > INCREBASEMIN && TIPOREG > 0 && RETRIB - PERCIBIDO != 0)
                        {
                            TIPOREG = 100 * (IMPORTEA + INCREBASEMIN - RETENIDO) / (RETRIB - PERCIBIDO);
                        }

                        TIPOREG = TRUNCAR(TIPOREG);
                    }

                    // The contract minimums are reapplied after the limit, and the annual amount
                    // follows the final rate. That amount is not rounded again here.
                    if (REVISAR)
                    {
                        if (CEUMELI)
                        {
                            if (CONTRATO == Domain.Entities.Trabajadores.Irpf.TIPO_CONTRATO.ESPECIAL && TIPOREG < 8)
                            {
                                TIPOREG = 8;
                            }
                            else if (CONTRATO == Domain.Entities.Trabajadores.Irpf.TIPO_CONTRATO.INFERIORANO && TIPOREG < 1)
                            {
                                TIPOREG = 1;
                            }
                        }
                        else
                        {
                            if (CONTRATO == Domain.Entities.Trabajadores.Irpf.TIPO_CONTRATO.ESPECIAL && TIPOREG < 15)
                            {
                                TIPOREG = 15;
                            }
                            else if (CONTRATO == Domain.Entities.Trabajadores.Irpf.TIPO_CONTRATO.INFERIORANO && TIPOREG < 2)
                            {
                                TIPOREG = 2;
                            }
                        }
                        // Under REVISAR, the annual amount is rebuilt from the final rate. For
                        // example, 18000 of pay left at 15 with RETENIDO 1000 gives 3700.
                        IMPORTE = ((RETRIB - PERCIBIDO) * TIPOREG / 100) + RETENIDO;
                    }
                }
            }
        }

        /// <summary>
        /// The progressive scale: the fixed amount at the bracket start plus the marginal rate on
        /// the excess. The fixed amounts make the brackets continuous, since 12450 × 0.19 =
        /// 2365.50. For example, 25000 gives 4225.50 + 4800 × 0.30 = 5665.50.
        /// </summary>
        protected virtual decimal ESCALA(decimal myBASE)
        {
            decimal cuotaFinal = 0;
            decimal fijo = 0;
            decimal porcentaje = 0;
            decimal @base = 0;

            // Comprobamos el el rango que estamos
            if (myBASE < 12450)
            {
                fijo = 0;
                porcentaje = (decimal)0.19;
                @base = 0;
            }
            else if (myBASE < 20200)
            {
                // A base of exactly 12450 lands in this bracket with no excess and gives 2365.50,
                // the same amount the first bracket reaches at that point.
                fijo = (decimal)2365.50;
                porcentaje = (decimal)0.24;
                @base = (decimal)12450;
            }
            else if (myBASE < 35200)
            {
                fijo = (decimal)4225.50;
                porcentaje = (decimal)0.30;
                @base = (decimal)20200;
            }
            else if (myBASE < 60000)
            {
                fijo = (decimal)8725.50;
                porcentaje = (decimal)0.37;
                @base = (decimal)35200;
            }
            else
            {
                // At 60000, the previous bracket would give 8725.50 + 24800 × 0.37 = 17901.50,
                // which is the fixed amount used here, so the scale stays continuous.
                fijo = (decimal)17901.50;
                porcentaje = (decimal)0.45;
                @base = (decimal)60000;
            }

            decimal porcentajeaNotario = (myBASE - @base) * porcentaje;
            cuotaFinal = fijo + porcentajeaNotario;

            return cuotaFinal;
        }

        /// <summary>
        /// Cuts the value to two decimals without rounding, but only when the text form uses a
        /// comma as the decimal separator; otherwise the value comes back unchanged. 12,3456
        /// becomes 12,34.
        /// </summary>
        protected virtual decimal TRUNCAR(decimal d)
        {
            // ToString and decimal.Parse both use the current culture, so the comma test follows
            // the machine's settings.
            string cadena = d.ToString();

            if (cadena.IndexOf(',') > 0)
            {
                // Keeps everything up to the comma plus the two characters after it.
                cadena = cadena.Substring(0, cadena.IndexOf(',') + 3);
                d = decimal.Parse(cadena);
            }
            return d;
        }

        /// <summary>
        /// Every rounding of amounts in this class goes through this one method, so overriding it
        /// changes every rounded figure at once.
        /// </summary>
        protected virtual decimal REDONDEAR1(decimal d)
        {
           return DecimalExtensions.Redondear(d);
        }

        #region IDatosCalculoIRPFDto Implementacion

        /// <summary>
        /// Returns the same collection instance, so changes made through the returned object are
        /// seen by this one.
        /// </summary>
        public ObservableCollection<CausaRegularizacionImporteIrpfCalculadoDto> GetCausasRegularizacion()
        {
            return this.CausasRegularizacion;
        }

        /// <summary>
        /// The order of the list matches CAUSA1..CAUSA11.
        /// </summary>
        public IList<bool> GetValorCausas()
        {
            // A new list is built on each call, so changing the returned list does not touch the
            // flags.
            IList<bool> causas = new List<bool>();
            causas.Add(this.CAUSA1);
            causas.Add(this.CAUSA2);
            causas.Add(this.CAUSA3);
            causas.Add(this.CAUSA4);
            causas.Add(this.CAUSA5);
            causas.Add(this.CAUSA6);
            causas.Add(this.CAUSA7);
            causas.Add(this.CAUSA8);
            causas.Add(this.CAUSA9);
            causas.Add(this.CAUSA10);
            causas.Add(this.CAUSA11);
            return causas;
        }

        /// <summary>
        /// Setting ANYO after CargaTrabajador leaves the descendant ages as they were, while
        /// ComputoAscendientes recomputes the ascendant ages.
        /// </summary>
        public void SetANYO(int anyo)
        {
            this.ANYO = anyo;
        }

        public void SetMes(int mes)
        {
            this.Mes = mes;
        }

        public decimal GetTIPO
        {
            // After a regularisation the regularised rate is the one in force.
            get { return this.REGULARIZACION ? this.TIPOREG : this.TIPO; }
        }

        public void SetNotas(string notas)
        {
            this.Notas = notas;
        }

        public decimal? SalarioEnero { get; set; }

        public decimal? SalarioFebrero { get; set; }

        public decimal? SalarioMarzo { get; set; }

        public decimal? SalarioAbril { get; set; }

        public decimal? SalarioMayo { get; set; }

        public decimal? SalarioJunio { get; set; }

        public decimal? SalarioJulio { get; set; }

        public decimal? SalarioAgosto { get; set; }

        public decimal? SalarioSeptiembre { get; set; }

        public decimal? SalarioOctubre { get; set; }

        public decimal? SalarioNoviembre { get; set; }

        public decimal? SalarioDiciembre { get; set; }

        #endregion

        /// <summary>
        /// Shows the entry by its creation time, as "histórico: " followed by
        /// FechaCreacionFormateado.
        /// </summary>
        public override string ToString()
        {
            return "histórico: " + FechaCreacionFormateado;
        }
    }
}
