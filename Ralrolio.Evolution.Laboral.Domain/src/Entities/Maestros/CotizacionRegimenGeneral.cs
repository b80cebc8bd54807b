/*
 * Master table of General Regime contribution parameters. It extends CommonCotizacion with decimal
 * rates, coefficients, daily quotas and contribution limits, and it only holds values and computes
 * nothing. Many items come as Empresa, Trabajador and Total triples, and Total is a separate
 * stored field rather than a derived sum. Code that reads these values must pick the field it
 * intends and must not assume consistency between them.
 */
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Maestros
{
    public class CotizacionRegimenGeneral : CommonCotizacion
    {
        /// <summary>
        /// The protected internal constructor limits creation to this assembly and subclasses.
        /// </summary>
        protected internal CotizacionRegimenGeneral() { }
        /// <summary>
        /// Empresa, Trabajador and Total are stored separately: storing 2.00 and 0.50 does not make
        /// Total read 2.50 unless that value is also stored.
        /// </summary>
        public decimal CotizacionAdicionalJubilacionBomberosEmpresa { get; set; }
        public decimal CotizacionAdicionalJubilacionBomberosTrabajador { get; set; }
        public decimal CotizacionAdicionalJubilacionBomberosTotal { get; set; }
        /// <summary>
        /// These two worker percentages differ only in what their names exclude, so callers must
        /// choose one explicitly.
        /// </summary>
        public decimal PorcentajeRegimenGeneralTrabajadorExceptoITSanitariaFarmaceutica { get; set; }
        public decimal PorcentajeRegimenGeneralTrabajadorExceptoIT { get; set; }
        public decimal CoeficienteEmpresasExcluidasContingenciaITEmpresa { get; set; }
        public decimal CoeficienteEmpresasExcluidasContingenciaITTrabajador { get; set; }
        public decimal CoeficienteFuncionariosAdministracionLocalIntegradosRegimenGeneralEmpresa { get; set; }
        public decimal CoeficienteFuncionariosAdministracionLocalIntegradosRegimenGeneralTrabajador { get; set; }
        public decimal CompensacionAsistenciaSanitariaEmpresa { get; set; }
        public decimal PorcentajeCotizacionEmpresaModeloFLC { get; set; }
        /// <summary>
        /// Four independent daily quotas, split by general or special fund and by full or reduced
        /// working day.
        /// </summary>
        public decimal CuotaDiariaFondoGeneralJornadaCompleta { get; set; }
        public decimal CuotaDiariaFondoEspecialJornadaCompleta { get; set; }
        public decimal CuotaDiariaFondoGeneralJornadaReducida { get; set; }
        public decimal CuotaDiariaFondoEspecialJornadaReducida { get; set; }
        public decimal PorcentajeCotizacionEmpresaModeloFPHIB { get; set; }
        public decimal PorcentajeCotizacionEmpresaModeloFPHIBEspecial { get; set; }
        /// <summary>
        /// The three reducing coefficients are independent values and are not combined here.
        /// </summary>
        public decimal CoeficienteReductorEnfermedadComunaccidenteNoLaboral { get; set; }
        public decimal CoeficienteReductorHonorariosMedicosSeguridadSocial { get; set; }
        public decimal CoeficienteReductorHonorariosMedicosEmpresa { get; set; }
        public decimal RepresentantesComercioContingenciasComunesEmpresa { get; set; }
        public decimal RepresentantesComercioContingenciasComunesTrabajador { get; set; }
        public decimal RepresentantesComercioContingenciasComunesTotal { get; set; }
        public decimal RepresentantesComercioDesempleoContratosIndefinidosEmpresa { get; set; }
        public decimal RepresentantesComercioDesempleoContratosIndefinidosTrabajador { get; set; }
        public decimal RepresentantesComercioDesempleoContratosIndefinidosTotal { get; set; }
        public decimal ComercioDesempleoContratosDuracionDeterminadaTiempoCompletoEmpresa { get; set; }
        public decimal ComercioDesempleoContratosDuracionDeterminadaTiempoCompletoTrabajador { get; set; }
        public decimal ComercioDesempleoContratosDuracionDeterminadaTiempoCompletoTotal { get; set; }
        public decimal ComercioDesempleoContratosDuracionDeterminadaTiempoParcialEmpresa { get; set; }
        public decimal ComercioDesempleoContratosDuracionDeterminadaTiempoParcialTrabajador { get; set; }
        public decimal ComercioDesempleoContratosDuracionDeterminadaTiempoParcialTotal { get; set; }
        public decimal RepresentantesComercioFormacionProfesionalEmpresa { get; set; }
        public decimal RepresentantesComercioFormacionProfesionalTrabajador { get; set; }
        public decimal RepresentantesComercioFormacionProfesionalTotal { get; set; }
        public decimal RepresentantesComercioFondoGarantiaSalarialEmpresa { get; set; }
        public decimal RepresentantesComercioFondoGarantiaSalarialTrabajador { get; set; }
        public decimal RepresentantesComercioFondoGarantiaSalarialTotal { get; set; }
        public decimal RepresentantesComercioHorasExtraNormalesEmpresa { get; set; }
        public decimal RepresentantesComercioHorasExtraNormalesTrabajador { get; set; }
        public decimal RepresentantesComercioHorasExtraNormalesTotal { get; set; }
        public decimal RepresentantesComercioHorasExtraEstructuralesEmpresa { get; set; }
        public decimal RepresentantesComercioHorasExtraEstructuralesTrabajador { get; set; }
        public decimal RepresentantesComercioHorasExtraEstructuralesTotal { get; set; }
        /// <summary>
        /// Minimum and maximum limits are separate fields, and nothing here checks that a Minimo
        /// stays at or below its Maximo.
        /// </summary>
        public decimal LimiteCotizacionContingenciasComunesMinimo { get; set; }
        public decimal LimiteCotizacionContingenciasComunesMaximo { get; set; }
        public decimal LimiteCotizacionAccidentesTrabajoMinimo { get; set; }
        public decimal LimiteCotizacionAccidentesTrabajoMaximo { get; set; }
        public decimal IndustriasTextilesSectorLanero { get; set; }
        public decimal IndustriasTextilesSectorSedero { get; set; }
        /// <summary>
        /// Generic company and worker percentages, a base and reducing coefficients, kept apart
        /// from the specialised values above.
        /// </summary>
        public decimal PorcentajeCotizacionEmpresa { get; set; }
        public decimal PorcentajeCotizacionTrabajador { get; set; }
        public decimal BaseCotizacionTrabajador { get; set; }
        public decimal CoeficienteReductorEmpresa { get; set; }
        public decimal CoeficienteReductorTrabajador { get; set; }
        /// <summary>
        /// These two are the only nullable values in the class, so null can mark a missing
        /// coefficient. Every other field defaults to zero on a new instance.
        /// </summary>
        public decimal? CoeficienteCotizacionLunesViernes { get; set; }
        public decimal? CoeficienteCotizacionLunesSabado { get; set; }
    }
}
