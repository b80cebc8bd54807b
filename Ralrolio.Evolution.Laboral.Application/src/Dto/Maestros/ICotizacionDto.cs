namespace Ralrolio.Evolution.Laboral.Application.Dto.Maestros
{
    using Core.Domain.Entities;

    /// <summary>
    /// Define el contrato básico para las cotizaciones.
    /// </summary>
    public interface ICotizacionDto
    {
        /// <summary>
        /// Gets or sets Año de la cotización.
        /// </summary>
        [DomainSignature]
        int Ejercicio { get; set; }

        /// <summary>
        /// Gets or sets Mes en el que la aplicación de este convenio entra en vigor
        /// </summary>
        [DomainSignature]
        int MesInicioAplicacion { get; set; }

        /// <summary>
        /// Gets or sets Régimen para esta cotización.
        /// </summary>
        [DomainSignature]
        RegimenDto Regimen { get; set; }

        /// <summary>
        /// Gets or sets Cotización Empresa por Contingencias Comunes.
        /// </summary>
        decimal? ContingenciasComunesEmpresa { get; set; }

        /// <summary>
        /// Gets or sets Cotización Trabajador por Contingencias Comunes.
        /// </summary>
        decimal? ContingenciasComunesTrabajador { get; set; }

        /// <summary>
        /// Gets Establece el total de cotización de la empresa y el trabajador por Contingencias Comunes.
        /// </summary>
        decimal? ContingenciasComunesTotal { get; }

        /// <summary>
        /// Gets or sets Cotización Empresa por Incapacidad Temporal Enfermedad + Accidente.
        /// </summary>
        decimal? ContingenciasComunesExceptoItEmpresa { get; set; }

        /// <summary>
        /// Gets or sets Cotización Trabajador por Incapacidad Temporal Enfermedad + Accidente.
        /// </summary>
        decimal? ContingenciasComunesExceptoItTrabajador { get; set; }

        /// <summary>
        /// Gets Establece el total de cotización de la empresa y el trabajador por Incapacidad Temporal.
        /// </summary>
        decimal? ContingenciasComunesExceptoItTotal { get; }

        /// <summary>
        /// Gets or sets Cotización Empresa por Desempleo Doptrato Indefinido Ordinario.
        /// </summary>
        decimal? DesempleoContratosIndefinidosEmpresa { get; set; }

        /// <summary>
        /// Gets or sets Cotización Trabajador por Desempleo Doptrato Indefinido Ordinario.
        /// </summary>
        decimal? DesempleoContratosIndefinidosTrabajador { get; set; }

        /// <summary>
        /// Gets Establece el total de cotización de la empresa y el trabajador por Desempleo Doptrato Indefinido Ordinario.
        /// </summary>
        decimal? DesempleoContratosIndefinidosTotal { get; }

        /// <summary>
        /// Gets or sets Cotización Empresa por Desempleo Contrato Duración Determinada Tiempo Completo.
        /// </summary>
        decimal? DesempleoContratosDuracionDeterminadaTiempoCompletoEmpresa { get; set; }

        /// <summary>
        /// Gets or sets Cotización Trabajador por Desempleo Contrato Duración Determinada Tiempo Completo.
        /// </summary>
        decimal? DesempleoContratosDuracionDeterminadaTiempoCompletoTrabajador { get; set; }

        /// <summary>
        /// Gets Establece el total de cotización de la empresa y el trabajador por Desempleo Contrato Duración Determinada Tiempo Completo.
        /// </summary>
        decimal? DesempleoContratosDuracionDeterminadaTiempoCompletoTotal { get; }

        /// <summary>
        /// Gets or sets Cotización Empresa por Desempleo Contrato Duración Determinada Tiempo Parcial.
        /// </summary>
        decimal? DesempleoContratosDuracionDeterminadaTiempoParcialEmpresa { get; set; }

        /// <summary>
        /// Gets or sets Cotización Trabajador por Desempleo Contrato Duración Determinada Tiempo Parcial.
        /// </summary>
        decimal? DesempleoContratosDuracionDeterminadaTiempoParcialTrabajador { get; set; }

        /// <summary>
        /// Gets Establece el total de cotización de la empresa y el trabajador por Desempleo Contrato Duración Determinada Tiempo Parcial.
        /// </summary>
        decimal? DesempleoContratosDuracionDeterminadaTiempoParcialTotal { get; }

        /// <summary>
        /// Gets or sets Cotización Empresa por Formación Profesional.
        /// </summary>
        decimal? FormacionProfesionalEmpresa { get; set; }

        /// <summary>
        /// Gets or sets Cotización Trabajador por Formación Profesional.
        /// </summary>
        decimal? FormacionProfesionalTrabajador { get; set; }

        /// <summary>
        /// Gets Establece el total de cotización de la empresa y el trabajador por Formación Profesional.
        /// </summary>
        decimal? FormacionProfesionalTotal { get; }

        /// <summary>
        /// Gets or sets Cotización Empresa por Fondo de Garantía Salarial.
        /// </summary>
        decimal? FondoGarantiaSalarialEmpresa { get; set; }

        /// <summary>
        /// Gets or sets Cotización Trabajador por Fondo de Garantía Salarial.
        /// </summary>
        decimal? FondoGarantiaSalarialTrabajador { get; set; }

        /// <summary>
        /// Gets Establece el total de cotización de la empresa y el trabajador por Fondo de Garantía Salarial.
        /// </summary>
        decimal? FondoGarantiaSalarialTotal { get; }

        /// <summary>
        /// Gets or sets Cotización Empresa por Horas Extraordinarias Normales.
        /// </summary>
        decimal? HorasExtraNormalesEmpresa { get; set; }

        /// <summary>
        /// Gets or sets Cotización Trabajador por Horas Extraordinarias Normales.
        /// </summary>
        decimal? HorasExtraNormalesTrabajador { get; set; }

        /// <summary>
        /// Gets Establece el total de cotización de la empresa y el trabajador por Horas Extraordinarias Normales.
        /// </summary>
        decimal? HorasExtraNormalesTotal { get; }

        /// <summary>
        /// Gets or sets Cotización Empresa por Horas Extraordinarias Estructurales.
        /// </summary>
        decimal? HorasExtraEstructuralesEmpresa { get; set; }

        /// <summary>
        /// Gets or sets Cotización Trabajador por Horas Extraordinarias Estructurales.
        /// </summary>
        decimal? HorasExtraEstructuralesTrabajador { get; set; }

        /// <summary>
        /// Gets Establece el total de cotización de la empresa y el trabajador por Horas Extraordinarias Estructurales.
        /// </summary>
        decimal? HorasExtraEstructuralesTotal { get; }

        /// <summary>
        /// Gets or sets Cotización Empresa del recargo para cubrir la cotización adicional por horas extraordinarias estructurales.
        /// </summary>
        decimal? EspecialSolidaridadEmpresa { get; set; }

        /// <summary>
        /// Gets or sets Cotización Trabajador del recargo para cubrir la cotización adicional por horas extraordinarias estructurales.
        /// </summary>
        decimal? EspecialSolidaridadTrabajador { get; set; }

        /// <summary>
        /// Gets Establece el total de cotización de la empresa y el trabajador del recargo para cubrir la cotización adicional por horas extraordinarias estructurales.
        /// </summary>
        decimal? EspecialSolidaridadTotal { get; }

        /// <summary>
        /// Gets or sets El límite máximo mensual Base Máxima de Contingencias Comunes.
        /// </summary>
        decimal? LimiteMaximoMensualBAT { get; set; }

        /// <summary>
        /// Gets or sets Establece el importe del Indicador Público de Renta de Efectos Múltiples.
        /// </summary>
        decimal? ImporteIPREM { get; set; }

        /// <summary>
        /// Gets or sets Establece el importe del Salario Mínimo Interprofesional.
        /// </summary>
        decimal? ImporteSMI { get; set; }

        /// <summary>
        /// Gets or sets Exceso del Indicador Público de Renta de Efectos Múltiples.
        /// </summary>
        decimal? ExcesoIPREM { get; set; }

        /// <summary>
        /// Gets or sets Establece el coeficiente de aplicar a los contratos de duración inferior a 7 días
        /// </summary>
        decimal? IncrementoCotizacionContingeciasComunesContratosMenosSieteDias { get; set; }

        /// <summary>
        /// Gets or sets datos de cotizaciones derivadas de la formación
        /// </summary>
        CotizacionFormacionDto CotizacionFormacion { get; set; }
    }
}
