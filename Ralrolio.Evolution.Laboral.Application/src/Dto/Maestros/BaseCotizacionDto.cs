/*
 * Holds a set of percentage rates and amounts for one Regimen, keyed by Ejercicio and
 * MesInicioAplicacion, as an object that reports its own changes. Most rates come in pairs: a
 * nullable company share and a nullable worker share. For each pair, a read-only Total adds the
 * two shares and stores nothing of its own. Each setter stores its value and calls
 * NotifyOfPropertyChange for itself and for every derived property that reads it, so listeners see
 * a Total change as soon as either share changes. The limits come only from the Range and
 * IsRequired attributes, and no setter checks or rejects a value.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using FluentValidation;
using System;
using System.ComponentModel.DataAnnotations;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Maestros
{
    /// <summary>
    /// The MapFrom attribute ties this DTO to the BaseCotizacion entity. CommonCotizacionDto
    /// derives from it.
    /// </summary>
    [MapFrom(typeof(BaseCotizacion))]
    public class BaseCotizacionDto : BaseDto, ICotizacionDto
    {
        /// <summary>
        /// Ejercicio, MesInicioAplicacion and Regimen together identify the record, and ToString
        /// prints them in that order.
        /// </summary>
        private int ejercicio;
        private int mesInicioAplicacion;
        private RegimenDto regimen;
        /// <summary>
        /// Backing fields for the company and worker shares. Null means no value has been entered,
        /// and any Total built from a null share is null as well.
        /// </summary>
        private decimal? contingenciasComunesEmpresa,
            contingenciasComunesTrabajador,
            contingenciasComunesExceptoItEmpresa,
            contingenciasComunesExceptoItTrabajador,
            desempleoContratosIndefinidosEmpresa,
            desempleoContratosIndefinidosTrabajador,
            desempleoContratosDuracionDeterminadaTiempoCompletoEmpresa,
            desempleoContratosDuracionDeterminadaTiempoCompletoTrabajador,
            desempleoContratosDuracionDeterminadaTiempoParcialEmpresa,
            desempleoContratosDuracionDeterminadaTiempoParcialTrabajador,
            formacionProfesionalEmpresa,
            formacionProfesionalTrabajador,
            fondoGarantiaSalarialEmpresa,
            fondoGarantiaSalarialTrabajador,
            horasExtraNormalesEmpresa,
            horasExtraNormalesTrabajador,
            horasExtraEstructuralesEmpresa,
            horasExtraEstructuralesTrabajador,
            especialSolidaridadEmpresa,
            especialSolidaridadTrabajador;

        /// <summary>
        /// Amounts and extra percentages that have no company and worker split, so no Total depends
        /// on them.
        /// </summary>
        private decimal? limiteMaximoMensualBat;
        private decimal? importeIprem;
        private decimal? importeSmi;
        private decimal? excesoIprem;
        private decimal? incrementoCotizacionContingeciasComunesContratosMenosSieteDias;
        private CotizacionFormacionDto cotizacionFormacion;

        /// <summary>
        /// Ejercicio stays at 0, which fails Range(1, 9999) until a year is assigned.
        /// MesInicioAplicacion starts at 1, so it already passes Range(1, 12). CotizacionFormacion
        /// starts as a new instance, so it is not null unless a caller assigns null.
        /// </summary>
        public BaseCotizacionDto()
        {
            CotizacionFormacion = new CotizacionFormacionDto();
            MesInicioAplicacion = 1;
        }

        /// <summary>
        /// The lower bound of 1 is what rejects the 0 that the constructor leaves in place.
        /// </summary>
        [IsRequired]
        [Range(1, 9999)]
        public int Ejercicio
        {
            get { return ejercicio; }
            set
            {
                ejercicio = value;
                NotifyOfPropertyChange(() => Ejercicio);
            }
        }

        /// <summary>
        /// Starts at 1 from the constructor. Any value from 1 to 12 passes, and 0 or 13 fails the
        /// Range check.
        /// </summary>
        [IsRequired]
        [Range(1, 12)]
        public int MesInicioAplicacion
        {
            get { return mesInicioAplicacion; }
            set
            {
                mesInicioAplicacion = value;
                NotifyOfPropertyChange(() => MesInicioAplicacion);
            }
        }

        /// <summary>
        /// The setter also raises a notification for IsRegimenSistemaEspecialEmpleadosHogar. That
        /// property has no setter, so this is the only point where its change is announced.
        /// </summary>
        [IsRequired]
        public RegimenDto Regimen
        {
            get { return regimen; }
            set
            {
                regimen = value;
                NotifyOfPropertyChange(() => Regimen);
                NotifyOfPropertyChange(() => IsRegimenSistemaEspecialEmpleadosHogar);
            }
        }

        /// <summary>
        /// Only this setter and the ContingenciasComunesTrabajador setter compare the new value
        /// with the current one first. Assigning the same value to them raises nothing, while every
        /// other rate setter notifies on each assignment, even when the value is unchanged.
        /// </summary>
        [Range(0, 100)]
        public decimal? ContingenciasComunesEmpresa
        {
            get { return contingenciasComunesEmpresa; }
            set
            {
                if (contingenciasComunesEmpresa != value)
                {
                    contingenciasComunesEmpresa = value;
                    NotifyOfPropertyChange(() => ContingenciasComunesEmpresa);
                    NotifyOfPropertyChange(() => ContingenciasComunesTotal);
                }
            }
        }

        [Range(0, 100)]
        public decimal? ContingenciasComunesTrabajador
        {
            get { return contingenciasComunesTrabajador; }
            set
            {
                if (contingenciasComunesTrabajador != value)
                {
                    contingenciasComunesTrabajador = value;
                    NotifyOfPropertyChange(() => ContingenciasComunesTrabajador);
                    NotifyOfPropertyChange(() => ContingenciasComunesTotal);
                }
            }
        }

        /// <summary>
        /// Lifted nullable addition gives null when either share is null: 23.6 and 4.7 give 28.3,
        /// but 23.6 and null give null. This getter reads the backing fields directly, whereas the
        /// other Totals read through the properties, which return the same values.
        /// </summary>
        [Range(0, 100)]
        public decimal? ContingenciasComunesTotal
        {
            get { return contingenciasComunesEmpresa + contingenciasComunesTrabajador; }
        }

        /// <summary>
        /// From here on, setters store and notify without checking equality, so reassigning 2.5
        /// over 2.5 still raises two notifications.
        /// </summary>
        [Range(0, 100)]
        public decimal? ContingenciasComunesExceptoItEmpresa
        {
            get { return contingenciasComunesExceptoItEmpresa; }
            set
            {
                contingenciasComunesExceptoItEmpresa = value;
                NotifyOfPropertyChange(() => ContingenciasComunesExceptoItEmpresa);
                NotifyOfPropertyChange(() => ContingenciasComunesExceptoItTotal);
            }
        }

        [Range(0, 100)]
        public decimal? ContingenciasComunesExceptoItTrabajador
        {
            get { return contingenciasComunesExceptoItTrabajador; }
            set
            {
                contingenciasComunesExceptoItTrabajador = value;
                NotifyOfPropertyChange(() => ContingenciasComunesExceptoItTrabajador);
                NotifyOfPropertyChange(() => ContingenciasComunesExceptoItTotal);
            }
        }

        /// <summary>
        /// Has no Range attribute, so this sum is not bounded by the attribute checks, unlike most
        /// of the other Totals.
        /// </summary>
        public decimal? ContingenciasComunesExceptoItTotal
        {
            get { return ContingenciasComunesExceptoItEmpresa + ContingenciasComunesExceptoItTrabajador; }
        }

        /// <summary>
        /// Same pattern as the pairs that follow. Each share is a percentage limited to 0 to 100,
        /// and setting it also notifies the matching Total.
        /// </summary>
        [Range(0, 100)]
        public decimal? DesempleoContratosIndefinidosEmpresa
        {
            get { return desempleoContratosIndefinidosEmpresa; }
            set
            {
                desempleoContratosIndefinidosEmpresa = value;
                NotifyOfPropertyChange(() => DesempleoContratosIndefinidosEmpresa);
                NotifyOfPropertyChange(() => DesempleoContratosIndefinidosTotal);
            }
        }

        [Range(0, 100)]
        public decimal? DesempleoContratosIndefinidosTrabajador
        {
            get { return desempleoContratosIndefinidosTrabajador; }
            set
            {
                desempleoContratosIndefinidosTrabajador = value;
                NotifyOfPropertyChange(() => DesempleoContratosIndefinidosTrabajador);
                NotifyOfPropertyChange(() => DesempleoContratosIndefinidosTotal);
            }
        }

        /// <summary>
        /// RangeAttribute treats null as valid, so a Total made null by a missing share passes this
        /// check. Two shares of 60 and 50 each pass alone, but their Total of 110 is outside the
        /// range.
        /// </summary>
        [Range(0, 100)]
        public decimal? DesempleoContratosIndefinidosTotal
        {
            get { return DesempleoContratosIndefinidosEmpresa + DesempleoContratosIndefinidosTrabajador; }
        }

        [Range(0, 100)]
        public decimal? DesempleoContratosDuracionDeterminadaTiempoCompletoEmpresa
        {
            get { return desempleoContratosDuracionDeterminadaTiempoCompletoEmpresa; }
            set
            {
                desempleoContratosDuracionDeterminadaTiempoCompletoEmpresa = value;
                NotifyOfPropertyChange(() => DesempleoContratosDuracionDeterminadaTiempoCompletoEmpresa);
                NotifyOfPropertyChange(() => DesempleoContratosDuracionDeterminadaTiempoCompletoTotal);
            }
        }

        [Range(0, 100)]
        public decimal? DesempleoContratosDuracionDeterminadaTiempoCompletoTrabajador
        {
            get { return desempleoContratosDuracionDeterminadaTiempoCompletoTrabajador; }
            set
            {
                desempleoContratosDuracionDeterminadaTiempoCompletoTrabajador = value;
                NotifyOfPropertyChange(() => DesempleoContratosDuracionDeterminadaTiempoCompletoTrabajador);
                NotifyOfPropertyChange(() => DesempleoContratosDuracionDeterminadaTiempoCompletoTotal);
            }
        }

        /// <summary>
        /// Has no Range attribute, unlike the part-time Total below it.
        /// </summary>
        public decimal? DesempleoContratosDuracionDeterminadaTiempoCompletoTotal
        {
            get
            {
                return DesempleoContratosDuracionDeterminadaTiempoCompletoEmpresa +
                       DesempleoContratosDuracionDeterminadaTiempoCompletoTrabajador;
            }
        }

        [Range(0, 100)]
        public decimal? DesempleoContratosDuracionDeterminadaTiempoParcialEmpresa
        {
            get { return desempleoContratosDuracionDeterminadaTiempoParcialEmpresa; }
            set
            {
                desempleoContratosDuracionDeterminadaTiempoParcialEmpresa = value;
                NotifyOfPropertyChange(() => DesempleoContratosDuracionDeterminadaTiempoParcialEmpresa);
                NotifyOfPropertyChange(() => DesempleoContratosDuracionDeterminadaTiempoParcialTotal);
            }
        }

        [Range(0, 100)]
        public decimal? DesempleoContratosDuracionDeterminadaTiempoParcialTrabajador
        {
            get { return desempleoContratosDuracionDeterminadaTiempoParcialTrabajador; }
            set
            {
                desempleoContratosDuracionDeterminadaTiempoParcialTrabajador = value;
                NotifyOfPropertyChange(() => DesempleoContratosDuracionDeterminadaTiempoParcialTrabajador);
                NotifyOfPropertyChange(() => DesempleoContratosDuracionDeterminadaTiempoParcialTotal);
            }
        }

        /// <summary>
        /// The same null rule applies: if either the company or the worker share is unset, this
        /// Total is null.
        /// </summary>
        [Range(0, 100)]
        public decimal? DesempleoContratosDuracionDeterminadaTiempoParcialTotal
        {
            get
            {
                return DesempleoContratosDuracionDeterminadaTiempoParcialEmpresa +
                       DesempleoContratosDuracionDeterminadaTiempoParcialTrabajador;
            }
        }

        /// <summary>
        /// The remaining pairs repeat the shape above: two settable shares and a read-only Total,
        /// with each share's setter notifying the Total.
        /// </summary>
        [Range(0, 100)]
        public decimal? FormacionProfesionalEmpresa
        {
            get { return formacionProfesionalEmpresa; }
            set
            {
                formacionProfesionalEmpresa = value;
                NotifyOfPropertyChange(() => FormacionProfesionalEmpresa);
                NotifyOfPropertyChange(() => FormacionProfesionalTotal);
            }
        }

        [Range(0, 100)]
        public decimal? FormacionProfesionalTrabajador
        {
            get { return formacionProfesionalTrabajador; }
            set
            {
                formacionProfesionalTrabajador = value;
                NotifyOfPropertyChange(() => FormacionProfesionalTrabajador);
                NotifyOfPropertyChange(() => FormacionProfesionalTotal);
            }
        }

        [Range(0, 100)]
        public decimal? FormacionProfesionalTotal
        {
            get { return FormacionProfesionalEmpresa + FormacionProfesionalTrabajador; }
        }

        [Range(0, 100)]
        public decimal? FondoGarantiaSalarialEmpresa
        {
            get { return fondoGarantiaSalarialEmpresa; }
            set
            {
                fondoGarantiaSalarialEmpresa = value;
                NotifyOfPropertyChange(() => FondoGarantiaSalarialEmpresa);
                NotifyOfPropertyChange(() => FondoGarantiaSalarialTotal);
            }
        }

        [Range(0, 100)]
        public decimal? FondoGarantiaSalarialTrabajador
        {
            get { return fondoGarantiaSalarialTrabajador; }
            set
            {
                fondoGarantiaSalarialTrabajador = value;
                NotifyOfPropertyChange(() => FondoGarantiaSalarialTrabajador);
                NotifyOfPropertyChange(() => FondoGarantiaSalarialTotal);
            }
        }

        /// <summary>
        /// For example, 0.2 and 0 give 0.2. A share left at null, rather than 0, makes the Total
        /// null.
        /// </summary>
        [Range(0, 100)]
        public decimal? FondoGarantiaSalarialTotal
        {
            get { return FondoGarantiaSalarialEmpresa + FondoGarantiaSalarialTrabajador; }
        }

        [Range(0, 100)]
        public decimal? HorasExtraNormalesEmpresa
        {
            get { return horasExtraNormalesEmpresa; }
            set
            {
                horasExtraNormalesEmpresa = value;
                NotifyOfPropertyChange(() => HorasExtraNormalesEmpresa);
                NotifyOfPropertyChange(() => HorasExtraNormalesTotal);
            }
        }

        [Range(0, 100)]
        public decimal? HorasExtraNormalesTrabajador
        {
            get { return horasExtraNormalesTrabajador; }
            set
            {
                horasExtraNormalesTrabajador = value;
                NotifyOfPropertyChange(() => HorasExtraNormalesTrabajador);
                NotifyOfPropertyChange(() => HorasExtraNormalesTotal);
            }
        }

        [Range(0, 100)]
        public decimal? HorasExtraNormalesTotal
        {
            get { return HorasExtraNormalesEmpresa + HorasExtraNormalesTrabajador; }
        }

        [Range(0, 100)]
        public decimal? HorasExtraEstructuralesEmpresa
        {
            get { return horasExtraEstructuralesEmpresa; }
            set
            {
                horasExtraEstructuralesEmpresa = value;
                NotifyOfPropertyChange(() => HorasExtraEstructuralesEmpresa);
                NotifyOfPropertyChange(() => HorasExtraEstructuralesTotal);
            }
        }

        [Range(0, 100)]
        public decimal? HorasExtraEstructuralesTrabajador
        {
            get { return horasExtraEstructuralesTrabajador; }
            set
            {
                horasExtraEstructuralesTrabajador = value;
                NotifyOfPropertyChange(() => HorasExtraEstructuralesTrabajador);
                NotifyOfPropertyChange(() => HorasExtraEstructuralesTotal);
            }
        }

        [Range(0, 100)]
        public decimal? HorasExtraEstructuralesTotal
        {
            get { return HorasExtraEstructuralesEmpresa + HorasExtraEstructuralesTrabajador; }
        }

        /// <summary>
        /// Last of the paired rates. Its Total below follows the same lifted-addition rule.
        /// </summary>
        [Range(0, 100)]
        public decimal? EspecialSolidaridadEmpresa
        {
            get { return especialSolidaridadEmpresa; }
            set
            {
                especialSolidaridadEmpresa = value;
                NotifyOfPropertyChange(() => EspecialSolidaridadEmpresa);
                NotifyOfPropertyChange(() => EspecialSolidaridadTotal);
            }
        }

        [Range(0, 100)]
        public decimal? EspecialSolidaridadTrabajador
        {
            get { return especialSolidaridadTrabajador; }
            set
            {
                especialSolidaridadTrabajador = value;
                NotifyOfPropertyChange(() => EspecialSolidaridadTrabajador);
                NotifyOfPropertyChange(() => EspecialSolidaridadTotal);
            }
        }

        [Range(0, 100)]
        public decimal? EspecialSolidaridadTotal
        {
            get { return EspecialSolidaridadEmpresa + EspecialSolidaridadTrabajador; }
        }

        /// <summary>
        /// LimiteMaximoMensualBAT, ImporteIPREM and ImporteSMI carry no Range attribute, so any
        /// decimal, including a negative one, passes the attribute checks.
        /// </summary>
        public decimal? LimiteMaximoMensualBAT
        {
            get { return limiteMaximoMensualBat; }
            set
            {
                limiteMaximoMensualBat = value;
                NotifyOfPropertyChange(() => LimiteMaximoMensualBAT);
            }
        }

        public decimal? ImporteIPREM
        {
            get { return importeIprem; }
            set
            {
                importeIprem = value;
                NotifyOfPropertyChange(() => ImporteIPREM);
            }
        }

        public decimal? ImporteSMI
        {
            get { return importeSmi; }
            set
            {
                importeSmi = value;
                NotifyOfPropertyChange(() => ImporteSMI);
            }
        }

        /// <summary>
        /// Limited to 0 to 100 like the rate shares, but it has no company and worker split and no
        /// Total.
        /// </summary>
        [Range(0, 100)]
        public decimal? ExcesoIPREM
        {
            get { return excesoIprem; }
            set
            {
                excesoIprem = value;
                NotifyOfPropertyChange(() => ExcesoIPREM);
            }
        }

        /// <summary>
        /// The setter notifies only itself, because no derived property reads this value.
        /// </summary>
        [Range(0, 100)]
        public decimal? IncrementoCotizacionContingeciasComunesContratosMenosSieteDias
        {
            get { return incrementoCotizacionContingeciasComunesContratosMenosSieteDias; }
            set
            {
                incrementoCotizacionContingeciasComunesContratosMenosSieteDias = value;
                NotifyOfPropertyChange(() => IncrementoCotizacionContingeciasComunesContratosMenosSieteDias);
            }
        }

        /// <summary>
        /// Only assigning a new instance raises this notification. Changes made inside the current
        /// CotizacionFormacion instance are not announced through this property.
        /// </summary>
        public CotizacionFormacionDto CotizacionFormacion
        {
            get { return cotizacionFormacion; }
            set
            {
                cotizacionFormacion = value;
                NotifyOfPropertyChange(() => CotizacionFormacion);
            }
        }

        /// <summary>
        /// Regimen is checked for null first, so an unset regime gives false instead of throwing.
        /// It is true only when Regimen.Value equals RegimenEnum.EmpleadosHogar.
        /// </summary>
        public bool IsRegimenSistemaEspecialEmpleadosHogar
        {
            get { return Regimen != null && Regimen.Value == RegimenEnum.EmpleadosHogar; }
        }

        /// <summary>
        /// With Ejercicio 5 and MesInicioAplicacion 3, this gives "5/3 - " followed by
        /// Regimen.Descripcion. With a null Regimen, it gives "5/3 - " with the separator still at
        /// the end.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}/{1} - {2}", Ejercicio, MesInicioAplicacion,
                Regimen == null ? string.Empty : Regimen.Descripcion);
        }
    }
}
