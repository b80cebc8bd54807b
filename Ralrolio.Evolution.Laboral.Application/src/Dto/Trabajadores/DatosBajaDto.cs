/*
 * Holds a worker's termination data as a bindable object in the same pattern: each setter compares
 * the new value with the stored one through Equals, stores it only on a change and raises a
 * notification for that property. The values are independent of each other. Notice flags and
 * amount, official cause codes, settlement options and severance settings are not checked against
 * one another. The nested DatosFiniquito is the one child object whose edits count as changes of
 * this DTO, reported through AggregatesHasChanges.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores
{
    /// <summary>
    /// Datos de la baja de un trabajador: preaviso, causas oficiales, opciones del finiquito e
    /// indemnización.
    /// </summary>
    [MapFrom(typeof(DatosBaja))]
    public class DatosBajaDto : BaseDto
    {
        /// <summary>
        /// Nullable fields hold null while unset; the bool options start at false, so an untouched
        /// option and one explicitly switched off look the same.
        /// </summary>
        private string causa;
        private bool esEmpresaFaltaPreaviso;
        private bool esTrabajadorFaltaPreaviso;
        /// <summary>
        /// Nullable amount that stays set even when both notice flags are false, since no setter
        /// clears it.
        /// </summary>
        private decimal? importeFaltaPreaviso;
        private TipoCausaBajaCendarDto codigoCENDAR;
        private TipoCausaBajaCertEmpresaDto codigoBajaCertificadoEmpresa;
        private bool noCalcularVacacionesNoDisfrutadas;
        private bool calcularVacacionesPtesEjercicioAnterior;
        private bool bloquearCalculoFiniquito;
        private bool calcularFiniquitoDeFechaBaja;
        private bool imprimirFiniquitosEnReciboSeparado;
        private bool imprimirCartaDeFiniquitos;
        private bool incluirNominaEnCartaFiniquito;
        private FechasCalculoParaIndemnizacion? fechaCalculoParaIndemnizacion;
        /// <summary>
        /// Whole-number cap held as int?, so a fractional limit cannot be stored and null is kept
        /// when no cap is set.
        /// </summary>
        private int? importeMaximoIndemnizacion;
        private FormasCalculoIndemnizacion? formaCalculoIndemnizacion;
        private decimal? porcentajePorAnyoTrabajado;
        private int? numDiasPorAnyo;
        private DiasPorAnyo? selDiasPorAnyo;
        private DatosFiniquitoDto datosFiniquito;

        /// <summary>
        /// Free-text cause kept apart from the two coded causes below; none of the three is derived
        /// from another.
        /// </summary>
        public string Causa
        {
            get { return this.causa; }
            set
            {
                if (Equals(value, this.causa)) return;
                this.causa = value;
                this.NotifyOfPropertyChange(() => this.Causa);
            }
        }

        /// <summary>
        /// The employer and worker notice flags are separate, so both can be true at once and
        /// neither clears ImporteFaltaPreaviso.
        /// </summary>
        public bool EsEmpresaFaltaPreaviso
        {
            get { return this.esEmpresaFaltaPreaviso; }
            set
            {
                if (Equals(value, this.esEmpresaFaltaPreaviso)) return;
                this.esEmpresaFaltaPreaviso = value;
                this.NotifyOfPropertyChange(() => this.EsEmpresaFaltaPreaviso);
            }
        }

        public bool EsTrabajadorFaltaPreaviso
        {
            get { return this.esTrabajadorFaltaPreaviso; }
            set
            {
                if (Equals(value, this.esTrabajadorFaltaPreaviso)) return;
                this.esTrabajadorFaltaPreaviso = value;
                this.NotifyOfPropertyChange(() => this.EsTrabajadorFaltaPreaviso);
            }
        }

        public decimal? ImporteFaltaPreaviso
        {
            get { return this.importeFaltaPreaviso; }
            set
            {
                if (Equals(value, this.importeFaltaPreaviso)) return;
                this.importeFaltaPreaviso = value;
                this.NotifyOfPropertyChange(() => this.ImporteFaltaPreaviso);
            }
        }

        /// <summary>
        /// Code DTOs compare through their own Equals, so a different instance with the same
        /// content notifies unless that type overrides it.
        /// </summary>
        public TipoCausaBajaCendarDto CodigoCENDAR
        {
            get { return this.codigoCENDAR; }
            set
            {
                if (Equals(value, this.codigoCENDAR)) return;
                this.codigoCENDAR = value;
                this.NotifyOfPropertyChange(() => this.CodigoCENDAR);
            }
        }

        public TipoCausaBajaCertEmpresaDto CodigoBajaCertificadoEmpresa
        {
            get { return this.codigoBajaCertificadoEmpresa; }
            set
            {
                if (Equals(value, this.codigoBajaCertificadoEmpresa)) return;
                this.codigoBajaCertificadoEmpresa = value;
                this.NotifyOfPropertyChange(() => this.CodigoBajaCertificadoEmpresa);
            }
        }

        /// <summary>
        /// This flag and CalcularVacacionesPtesEjercicioAnterior may both be true; nothing here
        /// orders or excludes them.
        /// </summary>
        public bool NoCalcularVacacionesNoDisfrutadas
        {
            get { return this.noCalcularVacacionesNoDisfrutadas; }
            set
            {
                if (Equals(value, this.noCalcularVacacionesNoDisfrutadas)) return;
                this.noCalcularVacacionesNoDisfrutadas = value;
                this.NotifyOfPropertyChange(() => this.NoCalcularVacacionesNoDisfrutadas);
            }
        }

        public bool CalcularVacacionesPtesEjercicioAnterior
        {
            get { return this.calcularVacacionesPtesEjercicioAnterior; }
            set
            {
                if (Equals(value, this.calcularVacacionesPtesEjercicioAnterior)) return;
                this.calcularVacacionesPtesEjercicioAnterior = value;
                this.NotifyOfPropertyChange(() => this.CalcularVacacionesPtesEjercicioAnterior);
            }
        }

        /// <summary>
        /// Settlement options from here to IncluirNominaEnCartaFiniquito are stored flags only; no
        /// setter turns another one on or off.
        /// </summary>
        public bool BloquearCalculoFiniquito
        {
            get { return this.bloquearCalculoFiniquito; }
            set
            {
                if (Equals(value, this.bloquearCalculoFiniquito)) return;
                this.bloquearCalculoFiniquito = value;
                this.NotifyOfPropertyChange(() => this.BloquearCalculoFiniquito);
            }
        }

        public bool CalcularFiniquitoDeFechaBaja
        {
            get { return this.calcularFiniquitoDeFechaBaja; }
            set
            {
                if (Equals(value, this.calcularFiniquitoDeFechaBaja)) return;
                this.calcularFiniquitoDeFechaBaja = value;
                this.NotifyOfPropertyChange(() => this.CalcularFiniquitoDeFechaBaja);
            }
        }

        public bool ImprimirFiniquitosEnReciboSeparado
        {
            get { return this.imprimirFiniquitosEnReciboSeparado; }
            set
            {
                if (Equals(value, this.imprimirFiniquitosEnReciboSeparado)) return;
                this.imprimirFiniquitosEnReciboSeparado = value;
                this.NotifyOfPropertyChange(() => this.ImprimirFiniquitosEnReciboSeparado);
            }
        }

        public bool ImprimirCartaDeFiniquitos
        {
            get { return this.imprimirCartaDeFiniquitos; }
            set
            {
                if (Equals(value, this.imprimirCartaDeFiniquitos)) return;
                this.imprimirCartaDeFiniquitos = value;
                this.NotifyOfPropertyChange(() => this.ImprimirCartaDeFiniquitos);
            }
        }

        public bool IncluirNominaEnCartaFiniquito
        {
            get { return this.incluirNominaEnCartaFiniquito; }
            set
            {
                if (Equals(value, this.incluirNominaEnCartaFiniquito)) return;
                this.incluirNominaEnCartaFiniquito = value;
                this.NotifyOfPropertyChange(() => this.IncluirNominaEnCartaFiniquito);
            }
        }

        public FechasCalculoParaIndemnizacion? FechaCalculoParaIndemnizacion
        {
            get { return this.fechaCalculoParaIndemnizacion; }
            set
            {
                if (Equals(value, this.fechaCalculoParaIndemnizacion)) return;
                this.fechaCalculoParaIndemnizacion = value;
                this.NotifyOfPropertyChange(() => this.FechaCalculoParaIndemnizacion);
            }
        }

        public int? ImporteMaximoIndemnizacion
        {
            get { return this.importeMaximoIndemnizacion; }
            set
            {
                if (Equals(value, this.importeMaximoIndemnizacion)) return;
                this.importeMaximoIndemnizacion = value;
                this.NotifyOfPropertyChange(() => this.ImporteMaximoIndemnizacion);
            }
        }

        /// <summary>
        /// The chosen calculation form does not clear PorcentajePorAnyoTrabajado, NumDiasPorAnyo or
        /// SelDiasPorAnyo, so values for other forms stay stored.
        /// </summary>
        public FormasCalculoIndemnizacion? FormaCalculoIndemnizacion
        {
            get { return this.formaCalculoIndemnizacion; }
            set
            {
                if (Equals(value, this.formaCalculoIndemnizacion)) return;
                this.formaCalculoIndemnizacion = value;
                this.NotifyOfPropertyChange(() => this.FormaCalculoIndemnizacion);
            }
        }

        public decimal? PorcentajePorAnyoTrabajado
        {
            get { return this.porcentajePorAnyoTrabajado; }
            set
            {
                if (Equals(value, this.porcentajePorAnyoTrabajado)) return;
                this.porcentajePorAnyoTrabajado = value;
                this.NotifyOfPropertyChange(() => this.PorcentajePorAnyoTrabajado);
            }
        }

        /// <summary>
        /// NumDiasPorAnyo and SelDiasPorAnyo are held side by side; neither one is computed from
        /// the other.
        /// </summary>
        public int? NumDiasPorAnyo
        {
            get { return this.numDiasPorAnyo; }
            set
            {
                if (Equals(value, this.numDiasPorAnyo)) return;
                this.numDiasPorAnyo = value;
                this.NotifyOfPropertyChange(() => this.NumDiasPorAnyo);
            }
        }

        public DiasPorAnyo? SelDiasPorAnyo
        {
            get { return this.selDiasPorAnyo; }
            set
            {
                if (Equals(value, this.selDiasPorAnyo)) return;
                this.selDiasPorAnyo = value;
                this.NotifyOfPropertyChange(() => this.SelDiasPorAnyo);
            }
        }

        /// <summary>
        /// Replacing the instance notifies only when Equals reports a difference; edits made inside
        /// the existing instance raise no notification for this property and surface only through
        /// AggregatesHasChanges.
        /// </summary>
        public DatosFiniquitoDto DatosFiniquito
        {
            get { return this.datosFiniquito; }
            set
            {
                if (Equals(value, this.datosFiniquito)) return;
                this.datosFiniquito = value;
                this.NotifyOfPropertyChange(() => this.DatosFiniquito);
            }
        }

        public override bool AggregatesHasChanges
        {
            // True when the base reports changes or the nested settlement reports changes with its
            // own aggregates. A null DatosFiniquito is skipped, so the result then equals the base
            // value: base false and child with changes gives true, base false and null child gives
            // false.
            get { return base.AggregatesHasChanges || (DatosFiniquito != null && DatosFiniquito.HasChangesWithAggregates); }
        }
    }
}
