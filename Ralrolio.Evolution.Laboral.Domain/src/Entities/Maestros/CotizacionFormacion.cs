/*
 * Stores, per exercise, starting month and regime, the contribution rates, daily amounts, monthly
 * limits and training-credit figures for training. It also turns a company headcount into the
 * credit percentage for its size band. In BaseCotizacion, ContingenciasComunesTotal is computed
 * from its two parts. Here every total is a stored value, and nothing in this class keeps it in
 * step with its employer and worker parts.
 */
namespace Ralrolio.Evolution.Laboral.Domain.Entities.Maestros {
    using Ralrolio.Core.Domain.Entities;

    public class CotizacionFormacion: Entity {
        /// <summary>
        /// Construction is limited to this assembly and derived types.
        /// </summary>
        protected internal CotizacionFormacion() { }

        public int MesInicioAplicacion { get; set; }

        // Valores generales
        public decimal ContingenciasComunesEmpresa { get; set; }
        public decimal ContingenciasComunesTrabajador { get; set; }
        public decimal ContingenciasComunesTotal { get; set; }

        public decimal AccidenteTrabajoEnfermedadesProfesionalesITEmpresa { get; set; }
        public decimal AccidenteTrabajoEnfermedadesProfesionalesITTrabajador { get; set; }
        public decimal AccidenteTrabajoEnfermedadesProfesionalesITTotal { get; set; }

        public decimal AccidenteTrabajoEnfermedadesProfesionalesIMSEmpresa { get; set; }
        public decimal AccidenteTrabajoEnfermedadesProfesionalesIMSTrabajador { get; set; }
        public decimal AccidenteTrabajoEnfermedadesProfesionalesIMSTotal { get; set; }

        public decimal DesempleoEmpresa { get; set; }
        public decimal DesempleoTrabajador { get; set; }
        public decimal DesempleoTotal { get; set; }

        public decimal FondoGarantiaSalarialEmpresa { get; set; }
        public decimal FondoGarantiaSalarialTrabajador { get; set; }
        public decimal FondoGarantiaSalarialTotal { get; set; }

        public decimal FormacionProfesionalEmpresa { get; set; }
        public decimal FormacionProfesionalTrabajador { get; set; }
        public decimal FormacionProfesionalTotal { get; set; }


        public decimal EquidadIntergeneracionalMEIEmpresa { get; set; }
        public decimal EquidadIntergeneracionalMEITrabajador { get; set; }
        public decimal EquidadIntergeneracionalMEITotal{ get; set; }

        public decimal BaseCGAccidentes { get; set; }

        /// <summary>
        /// Importe máximo mensual que puede aplicarse en las cotizaciones de formacion presencial
        /// </summary>
        /// <value>
        /// The cotizacionformacionpresencial.
        /// </value>
        public decimal ImporteMensualDeduccionFormacionProfesional { get; set; }

        /// <summary>
        /// Importe máximo mensual que puede aplicarse en las cotizaciones de formacion a distancia
        /// </summary>
        /// <value>
        /// The valor hora formacion a distancia.
        /// </value>
        public decimal ImporteMensualDeduccionformacionDistancia { get; set; }

        public decimal PrecioHoraFormacionPresencial { get; set; }

        public decimal PrecioHoraFormacionDistancia { get; set; }

        public int Ejercicio { get; set; }

        /// <summary>
        /// Together with Ejercicio and MesInicioAplicacion, this mirrors the fields BaseCotizacion
        /// marks as DomainSignature, though none of them is marked here.
        /// </summary>
        public virtual Regimen Regimen { get; set; }



        public decimal CreditoMinimoFormacionContinua { get; set; }
        public decimal ImportePorTrabajadorNuevosCentrosFormacionContinua { get; set; }
        public decimal PorcentajeAdicionalFormacionIndividual { get; set; }

        /// <summary>
        /// The four percentages below form consecutive headcount bands read by
        /// ObtenerPorcentajeCreditoFormacionContinua. Their names give the band edges: 1-9, 10-49,
        /// 50-249, and 250 or more.
        /// </summary>
        public decimal PorcentajeCredito1A9Trabajadores { get; set; }
        public decimal PorcentajeCredito10A49Trabajadores { get; set; }
        public decimal PorcentajeCredito50A249Trabajadores { get; set; }
        public decimal PorcentajeCreditoMas250Trabajadores { get; set; }

        /// <summary>
        /// Daily amounts and their monthly limits are held per contingency. This class only stores
        /// them and applies no cap itself.
        /// </summary>
        public decimal ImporteDiarioContingenciasComunesEmpresa { get; set; }
        public decimal LimiteMensualContingenciasComunesEmpresa { get; set; }

        public decimal ImporteDiarioAccidenteTrabajoEnfermedadesProfesionalesITEmpresa { get; set; }
        public decimal ImporteDiarioAccidenteTrabajoEnfermedadesProfesionalesIMSEmpresa { get; set; }
        public decimal LimiteMensualAccidenteTrabajoEnfermedadesProfesionalesITEmpresa { get; set; }
        public decimal LimiteMensualAccidenteTrabajoEnfermedadesProfesionalesIMSEmpresa { get; set; }
        public decimal PorcentajeReduccionContingenciasComunes { get; set; }

        /// <summary>
        /// The bands do not overlap, so at most one branch assigns. For example, 35 workers yields
        /// PorcentajeCredito10A49Trabajadores, and exactly 250 yields
        /// PorcentajeCreditoMas250Trabajadores. A headcount of zero or below matches no band and
        /// returns 0.
        /// </summary>
        public decimal ObtenerPorcentajeCreditoFormacionContinua(int trabajadores) {
            decimal porcentaje = default(decimal);

            if (trabajadores > 0 && trabajadores < 10) {
                porcentaje = this.PorcentajeCredito1A9Trabajadores;
            }

            if (trabajadores >= 10 && trabajadores < 50) {
                porcentaje = this.PorcentajeCredito10A49Trabajadores;
            }

            if (trabajadores >= 50 && trabajadores < 250) {
                porcentaje = this.PorcentajeCredito50A249Trabajadores;
            }

            if (trabajadores >= 250) {
                porcentaje = this.PorcentajeCreditoMas250Trabajadores;
            }

            return porcentaje;
        }

    }
}
