/*
 * Holds the data of one Tramo, the type named in its MapFrom attribute: identifiers, a start and
 * end date, day and hour counts, nullable decimal bases and amounts, and enum classifiers. Most
 * decimal properties keep a private backing field whose setter calls NotifyOfPropertyChange only
 * when the value really changes. The two date setters notify on every assignment. Read-only
 * members such as Periodo, the Str forms, BCCTotal, BCPTotal, Prestacion and TieneTramoParcial
 * store nothing and are recomputed from the other members on each read.
 */
using System;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Nominas
{
    [MapFrom(typeof(Tramo))]
    public class TramoDto : BaseDto
    {
        public string NumeroAfiliacion { get; set; }

        public string NIF { get; set; }

        /// <summary>
        /// Builds "start - end" from FechaInicio and FechaFin, each formatted as dd/MM/yyyy. Any
        /// exception thrown while formatting is swallowed, and the property then yields an empty
        /// string. The date setters notify FechaInicio, FechaFin and their Str forms, but not
        /// Periodo.
        /// </summary>
        public string Periodo
        {
            get
            {
                try
                {
                    return string.Format("{0} - {1}", FechaInicio.ToString("dd/MM/yyyy"), FechaFin.ToString("dd/MM/yyyy"));
                }
                catch (Exception)
                {
                    return string.Empty;
                }
                
            }
        }

        private DateTime fechaInicio;
        /// <summary>
        /// Notifies on every set, even when the new date equals the old one: first the string form,
        /// through the lambda overload, then the date by name. FechaInicioStr reads the backing
        /// field, so it always matches this value.
        /// </summary>
        public DateTime FechaInicio { get { return fechaInicio; } set { fechaInicio = value; NotifyOfPropertyChange(() => FechaInicioStr); NotifyOfPropertyChange("FechaInicio"); } }
        /// <summary>
        /// In a custom .NET format the "/" stands for the current culture's date separator, so the
        /// text may show another character between day, month and year.
        /// </summary>
        public string FechaInicioStr { get { return fechaInicio.ToString("dd/MM/yyyy"); } }

        private DateTime fechaFin;
        public DateTime FechaFin { get { return fechaFin; } set { fechaFin = value; NotifyOfPropertyChange(() => FechaFinStr); NotifyOfPropertyChange("FechaFin"); } }
        public string FechaFinStr { get { return fechaFin.ToString("dd/MM/yyyy"); } }


        /// <summary>
        /// Plain auto-properties: assigning these stores the value without any call to
        /// NotifyOfPropertyChange.
        /// </summary>
        public decimal? Dias { get; set; }
        public decimal? DiasCotizados { get; set; }
        public decimal? Horas { get; set; }
        public decimal? HorasFormacion { get; set; }
        public decimal? HorasFormacionDistancia { get; set; }

        private decimal? baseDesempleoPluriempleo;
        /// <summary>
        /// Shared pattern for the notifying decimals: the getter returns the field passed through
        /// ValueOrNull. The setter uses the lifted != on decimal?, so null against null counts as
        /// equal and null against a number as different. For example, setting 100 when the field
        /// already holds 100 does nothing, while setting null over 100 stores null and notifies.
        /// </summary>
        public decimal? BaseDesempleoPluriempleo
        {
            get
            {
                return baseDesempleoPluriempleo.ValueOrNull();
            }
            set
            {
                if (value != baseDesempleoPluriempleo)
                {
                    baseDesempleoPluriempleo = value; NotifyOfPropertyChange("BaseDesempleoPluriempleo");
                }
            }
        }

        private decimal? baseFOGASAPluriempleo;
        public decimal? BaseFOGASAPluriempleo
        {
            get
            {
                return baseFOGASAPluriempleo.ValueOrNull();
            }
            set
            {
                if (value != baseFOGASAPluriempleo)
                {
                    baseFOGASAPluriempleo = value; NotifyOfPropertyChange("BaseFOGASAPluriempleo");
                }
            }
        }

        private decimal? baseFormacionProfesionalPluriempleo;
        public decimal? BaseFormacionProfesionalPluriempleo
        {
            get
            {
                return baseFormacionProfesionalPluriempleo.ValueOrNull();
            }
            set
            {
                if (value != baseFormacionProfesionalPluriempleo)
                {
                    baseFormacionProfesionalPluriempleo = value; NotifyOfPropertyChange("BaseFormacionProfesionalPluriempleo");
                }
            }
        }

        public decimal? HorasTutoria { get; set; }

        /// <summary>
        /// TipoTramo is the main input to TieneTramoParcial: three of its values make that property
        /// true on their own.
        /// </summary>
        public TipoTramoEnum TipoTramo { get; set; }

        /// <summary>
        /// Nullable. TieneTramoParcial only looks at it when it holds
        /// TRABAJADOR_INACTIVO_DE_FIJOS_DISCONTINUOS, and any other value leaves the result to
        /// TipoTramo.
        /// </summary>
        public TipoTramoEnum? TipoTramoParcial { get; set; }

        public TipoLiquidacionEnum TipoLiquidacion { get; set; }

        private decimal? bcc;
        public decimal? BCC
        {
            get
            {
                return bcc.ValueOrNull();
            }
            set
            {
                if (value != bcc)
                {
                    bcc = value; NotifyOfPropertyChange("BCC");
                }
            }
        }

        private decimal? bcp;
        public decimal? BCP
        {
            get
            {
                return bcp.ValueOrNull();
            }
            set
            {
                if (value != bcp)
                {
                    bcp = value; NotifyOfPropertyChange("BCP");
                }
            }
        }

        /// <summary>
        /// Adds the Safe() results of the full and partial amounts into a non-nullable decimal,
        /// e.g. BCC 1200 and BCCParcial 300 give 1500. Neither setter notifies BCCTotal or
        /// BCPTotal, so they are read again only when something else asks for them.
        /// </summary>
        public decimal BCCTotal { get { return BCC.Safe() + BCCParcial.Safe(); } }
        public decimal BCPTotal { get { return BCP.Safe() + BCPParcial.Safe(); } }

        /// <summary>
        /// Plain auto-properties with no change notification, unlike the BCCParcial and BCPParcial
        /// values next to them.
        /// </summary>
        public decimal? DiasCotizadosParcialTrabajado { get; set; }
        public decimal? DiasCotizadosParcial { get; set; }

        private decimal? bccParcial;
        public decimal? BCCParcial
        {
            get
            {
                return bccParcial.ValueOrNull();
            }
            set
            {
                if (value != bccParcial)
                {
                    bccParcial = value; NotifyOfPropertyChange("BCCParcial");
                }
            }
        }

        private decimal? bcpParcial;
        public decimal? BCPParcial
        {
            get
            {
                return bcpParcial.ValueOrNull();
            }
            set
            {
                if (value != bcpParcial)
                {
                    bcpParcial = value; NotifyOfPropertyChange("BCPParcial");
                }
            }
        }

        private decimal? baseDesempleoPluriempleoParcial;
        public decimal? BaseDesempleoPluriempleoParcial
        {
            get
            {
                return baseDesempleoPluriempleoParcial.ValueOrNull();
            }
            set
            {
                if (value != baseDesempleoPluriempleoParcial)
                {
                    baseDesempleoPluriempleoParcial = value; NotifyOfPropertyChange("BaseDesempleoPluriempleoParcial");
                }
            }
        }

        private decimal? baseFOGASAPluriempleoParcial;
        public decimal? BaseFOGASAPluriempleoParcial
        {
            get
            {
                return baseFOGASAPluriempleoParcial.ValueOrNull();
            }
            set
            {
                if (value != baseFOGASAPluriempleoParcial)
                {
                    baseFOGASAPluriempleoParcial = value; NotifyOfPropertyChange("BaseFOGASAPluriempleoParcial");
                }
            }
        }

        private decimal? baseFormacionProfesionalPluriempleoParcial;
        public decimal? BaseFormacionProfesionalPluriempleoParcial
        {
            get
            {
                return baseFormacionProfesionalPluriempleoParcial.ValueOrNull();
            }
            set
            {
                if (value != baseFormacionProfesionalPluriempleoParcial)
                {
                    baseFormacionProfesionalPluriempleoParcial = value; NotifyOfPropertyChange("BaseFormacionProfesionalPluriempleoParcial");
                }
            }
        }

        /// <summary>
        /// Plain auto-property: changing Estado raises no notification.
        /// </summary>
        public EstadoTramo Estado { get; set; }

        private decimal? horasTiempoParcial;
        public decimal? HorasTiempoParcial
        {
            get
            {
                return horasTiempoParcial.ValueOrNull();
            }
            set
            {
                if (value != horasTiempoParcial)
                {
                    horasTiempoParcial = value; NotifyOfPropertyChange("HorasTiempoParcial");
                }
            }
        }

        private decimal? coeficienteEREParcial;
        /// <summary>
        /// Unlike its neighbours, this property neither passes the field through ValueOrNull nor
        /// notifies. Every set stores the value as given.
        /// </summary>
        public decimal? CoeficienteEREParcial
        {
            get
            {
                return coeficienteEREParcial;
            }
            set
            {
                coeficienteEREParcial = value;
            }
        }

        private decimal? baseHorasExtra;
        public decimal? BaseHorasExtra
        {
            get
            {
                return baseHorasExtra.ValueOrNull();
            }
            set
            {
                if (value != baseHorasExtra)
                {
                    baseHorasExtra = value; NotifyOfPropertyChange("BaseHorasExtra");
                }
            }
        }

        private decimal? baseHorasExtraEstructurales;
        public decimal? BaseHorasExtraEstructurales
        {
            get
            {
                return baseHorasExtraEstructurales.ValueOrNull();
            }
            set
            {
                if (value != baseHorasExtraEstructurales)
                {
                    baseHorasExtraEstructurales = value; NotifyOfPropertyChange("BaseHorasExtraEstructurales");
                }
            }
        }

        private decimal? prestacionINSSEnfermedad;
        public decimal? PrestacionINSSEnfermedad
        {
            get
            {
                return prestacionINSSEnfermedad.ValueOrNull();
            }
            set
            {
                if (value != prestacionINSSEnfermedad)
                {
                    prestacionINSSEnfermedad = value; NotifyOfPropertyChange("PrestacionINSSEnfermedad");
                }
            }
        }

        private decimal? prestacionINSSAccidente;
        public decimal? PrestacionINSSAccidente
        {
            get
            {
                return prestacionINSSAccidente.ValueOrNull();
            }
            set
            {
                if (value != prestacionINSSAccidente)
                {
                    prestacionINSSAccidente = value; NotifyOfPropertyChange("PrestacionINSSAccidente");
                }
            }
        }

        /// <summary>
        /// Null-coalescing: it returns PrestacionINSSEnfermedad when that is non-null, otherwise
        /// PrestacionINSSAccidente. With 30 and 50 set, the result is 30 and the accident amount is
        /// ignored. With null and 50, the result is 50. With both null, it is null. The null test
        /// applies to what the ValueOrNull getters return.
        /// </summary>
        public decimal? Prestacion { get { return PrestacionINSSEnfermedad ?? PrestacionINSSAccidente; } }

        private decimal? horasComplementarias;
        public decimal? HorasComplementarias
        {
            get
            {
                return horasComplementarias.ValueOrNull();
            }
            set
            {
                if (value != horasComplementarias)
                {
                    horasComplementarias = value; NotifyOfPropertyChange("HorasComplementarias");
                }
            }
        }

        private decimal? baseHorasComplementarias;
        public decimal? BaseHorasComplementarias
        {
            get
            {
                return baseHorasComplementarias.ValueOrNull();
            }
            set
            {
                if (value != baseHorasComplementarias)
                {
                    baseHorasComplementarias = value; NotifyOfPropertyChange("BaseHorasComplementarias");
                }
            }
        }

        private decimal? bonificacion;
        /// <summary>
        /// Same as CoeficienteEREParcial: it stores the raw value, with no ValueOrNull and no
        /// notification.
        /// </summary>
        public decimal? Bonificacion
        {
            get
            {
                return bonificacion;
            }
            set
            {
                bonificacion = value;
            }
        }

        /// <summary>
        /// These accrual dates are separate from FechaInicio and FechaFin. Periodo, the Str forms
        /// and ToString read only the latter.
        /// </summary>
        public DateTime FinPeriodoDevengo { get; set; }
        public DateTime InicioPeriodoDevengo { get; set; }
        public string Empresa { get; set; }
        public string Trabajador { get; set; }
        public int Ficha { get; set; }

        /// <summary>
        /// True when TipoTramo is TIEMPO_PARCIAL, TRABAJADOR_INACTIVO_DE_FIJOS_DISCONTINUOS or
        /// TIEMPO_PARCIAL_CON_AGEM. Otherwise it is true only when TipoTramoParcial holds
        /// TRABAJADOR_INACTIVO_DE_FIJOS_DISCONTINUOS. For example, a TipoTramo outside those three
        /// with TipoTramoParcial set to TIEMPO_PARCIAL yields false.
        /// </summary>
        public bool TieneTramoParcial
        {
            get
            {
                return TipoTramo == TipoTramoEnum.TIEMPO_PARCIAL || TipoTramo == TipoTramoEnum.TRABAJADOR_INACTIVO_DE_FIJOS_DISCONTINUOS
                                || TipoTramo == TipoTramoEnum.TIEMPO_PARCIAL_CON_AGEM
                                ||
                                (TipoTramoParcial.HasValue && TipoTramoParcial.Value == TipoTramoEnum.TRABAJADOR_INACTIVO_DE_FIJOS_DISCONTINUOS);
            }
        }

        /// <summary>
        /// Prefixes the label returned by ResourceProviderFactory.TranslateLabel("Tramo") to the
        /// same dd/MM/yyyy date range that Periodo builds. There is no try/catch here, so an
        /// exception from translating or formatting reaches the caller.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} {1} - {2}", ResourceProviderFactory.TranslateLabel(
                "Tramo"), FechaInicio.ToString("dd/MM/yyyy"), FechaFin.ToString("dd/MM/yyyy"));
       
        }
    }
}
