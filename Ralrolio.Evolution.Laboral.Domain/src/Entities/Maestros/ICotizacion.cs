using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Maestros
{
    /// <summary>
    /// Contribution rates for one year, starting month and scheme, the three members that form the
    /// domain signature.
    /// </summary>
    public interface ICotizacion
    {
        #region Database fields

        /// <summary>
        /// Ejercicio, MesInicioAplicacion and Regimen together identify a rate set, so two sets
        /// must not share all three.
        /// </summary>
        [DomainSignature]
        int Ejercicio { get; set; }

        [DomainSignature]
        int MesInicioAplicacion { get; set; }

        [DomainSignature]
        Regimen Regimen { get; set; }

        /// <summary>
        /// Rates come in company, worker and total triples for each contingency.
        /// </summary>
        decimal ContingenciasComunesEmpresa { get; set; }

        decimal ContingenciasComunesTrabajador { get; set; }

        /// <summary>
        /// The only total with no setter, so it is read-only here while every other total can be
        /// assigned independently of its parts.
        /// </summary>
        decimal ContingenciasComunesTotal { get; }


        /// <summary>
        /// The total here is settable, so nothing in this interface keeps it equal to company plus
        /// worker.
        /// </summary>
        decimal ContingenciasComunesExceptoItEmpresa { get; set; }

        decimal ContingenciasComunesExceptoItTrabajador { get; set; }

        decimal ContingenciasComunesExceptoItTotal { get; set; }


        /// <summary>
        /// Unemployment rates are split three ways: permanent contracts, then fixed-term full-time
        /// and fixed-term part-time.
        /// </summary>
        decimal DesempleoContratosIndefinidosEmpresa { get; set; }

        decimal DesempleoContratosIndefinidosTrabajador { get; set; }

        decimal DesempleoContratosIndefinidosTotal { get; set; }


        decimal DesempleoContratosDuracionDeterminadaTiempoCompletoEmpresa { get; set; }

        decimal DesempleoContratosDuracionDeterminadaTiempoCompletoTrabajador { get; set; }

        decimal DesempleoContratosDuracionDeterminadaTiempoCompletoTotal { get; set; }


        decimal DesempleoContratosDuracionDeterminadaTiempoParcialEmpresa { get; set; }

        decimal DesempleoContratosDuracionDeterminadaTiempoParcialTrabajador { get; set; }

        decimal DesempleoContratosDuracionDeterminadaTiempoParcialTotal { get; set; }


        /// <summary>
        /// Professional training rates, kept separately from CotizacionFormacion.
        /// </summary>
        decimal FormacionProfesionalEmpresa { get; set; }

        decimal FormacionProfesionalTrabajador { get; set; }

        decimal FormacionProfesionalTotal { get; set; }


        /// <summary>
        /// Wage guarantee fund rates, in the same triple layout.
        /// </summary>
        decimal FondoGarantiaSalarialEmpresa { get; set; }

        decimal FondoGarantiaSalarialTrabajador { get; set; }

        decimal FondoGarantiaSalarialTotal { get; set; }


        /// <summary>
        /// Overtime rates are held apart for normal and structural hours.
        /// </summary>
        decimal HorasExtraNormalesEmpresa { get; set; }

        decimal HorasExtraNormalesTrabajador { get; set; }

        decimal HorasExtraNormalesTotal { get; set; }


        decimal HorasExtraEstructuralesEmpresa { get; set; }

        decimal HorasExtraEstructuralesTrabajador { get; set; }

        decimal HorasExtraEstructuralesTotal { get; set; }


        /// <summary>
        /// Special solidarity rates, in the same triple layout.
        /// </summary>
        decimal EspecialSolidaridadEmpresa { get; set; }

        decimal EspecialSolidaridadTrabajador { get; set; }

        decimal EspecialSolidaridadTotal { get; set; }


        /// <summary>
        /// Límite Máximo Mensual: Base Máxima sobre la que debe cotizarse por ninguna contingencia como consecuencia de retribuciones que superen este importe
        /// </summary>
        decimal LimiteMaximoMensualBAT { get; set; }

        /// <summary>
        /// Importe del Indicador Público de Rentas de Efectos Múltiples
        /// </summary>
        decimal ImporteIPREM { get; set; }

        /// <summary>
        /// Importe diario del Salario Mínimo Interprofesional
        /// </summary>
        decimal ImporteSMI { get; set; }
        
        /// <summary>
        /// Se cumplira cuando sea True y cuando el importe del SMI dividido entre 30 sea mayor que el IPREM 
        /// </summary>
        decimal ExcesoIPREM { get; set; }

        /// <summary>
        /// Extra common-contingency contribution for contracts shorter than seven days.
        /// </summary>
        decimal IncrementoCotizacionContingeciasComunesContratosMenosSieteDias { get; set; }

        /// <summary>
        /// Training contribution settings, held as their own object.
        /// </summary>
        CotizacionFormacion CotizacionFormacion { get; set; }

        #endregion

    }
}
