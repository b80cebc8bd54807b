/*
 * Holds one set of contribution figures as decimals. Each concept is split into a company part and
 * a worker part, and there are also deduction amounts, hourly training prices and credit
 * percentages grouped by workforce band. For the six split concepts, each part's setter stores the
 * value and then passes both its own name and the matching read-only Total to
 * NotifyOfPropertyChange, so a listener on a Total hears of it whenever either part is set. Totals
 * have no backing field and are summed on every read. The remaining figures are either stored
 * silently or notify only when the new value differs from the old one.
 */
using System.ComponentModel.DataAnnotations;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Maestros
{
    /// <summary>
    /// MapFrom ties this DTO to the CotizacionFormacion domain entity, and NotifyOfPropertyChange
    /// comes from BaseDto rather than from this class.
    /// </summary>
    [MapFrom(typeof (CotizacionFormacion))]
    public class CotizacionFormacionDto : BaseDto
    {
        #region CONTINGENCIAS COMUNES
        //ContingenciasComunesEmpresa
        private decimal contingenciasComunesEmpresa;

        /// <summary>
        /// The setter has no equality check, so assigning the same value again still calls
        /// NotifyOfPropertyChange for this property and for ContingenciasComunesTotal.
        /// </summary>
        public decimal ContingenciasComunesEmpresa
        {
            get { return contingenciasComunesEmpresa; }
            set
            {
                contingenciasComunesEmpresa = value;
                NotifyOfPropertyChange("ContingenciasComunesEmpresa");
                // The Total is derived and has no setter, so this call is the only place its name
                // is passed on when the company part changes. The string must match the property
                // name exactly, or listeners on the Total are not told.
                NotifyOfPropertyChange("ContingenciasComunesTotal");
            }
        }
        //ContingenciasComunesTrabajador
        private decimal contingenciasComunesTrabajador;
        
        public decimal ContingenciasComunesTrabajador
        {
            get { return contingenciasComunesTrabajador; }
            set
            {
                // The field is written before either notification, so anything that reads
                // ContingenciasComunesTotal in response already sees the new worker share.
                contingenciasComunesTrabajador = value;
                NotifyOfPropertyChange("ContingenciasComunesTrabajador");
                // Dropping this line would leave ContingenciasComunesTotal stale for anything
                // bound to it after only the worker share changes.
                NotifyOfPropertyChange("ContingenciasComunesTotal");
            }
        }

        /// <summary>
        /// Recomputed on every read from the two public getters, so it never holds a value of its
        /// own. For example, a company part of 3.5 plus a worker part of 1.25 reads as 4.75.
        /// Decimal addition throws OverflowException rather than wrapping if the sum exceeds the
        /// decimal range.
        /// </summary>
        public decimal ContingenciasComunesTotal
        {
            get { return (ContingenciasComunesEmpresa + ContingenciasComunesTrabajador); }
        }
        #endregion

        #region ITACCIDENTE TRABAJO Y ENFERMEDADES PROFESIONALES

        //ITAccidenteTrabajoEnfermedadesEmpresa
        private decimal accidenteTrabajoEnfermedadesProfesionalesItEmpresa;
        
        /// <summary>
        /// Follows the same company/worker/Total pattern as the common-contingency block. Each
        /// setter passes its own name and AccidenteTrabajoEnfermedadesProfesionalesITTotal, with no
        /// check for an unchanged value.
        /// </summary>
        public decimal AccidenteTrabajoEnfermedadesProfesionalesITEmpresa
        {
            get { return accidenteTrabajoEnfermedadesProfesionalesItEmpresa; }
            set
            {
                accidenteTrabajoEnfermedadesProfesionalesItEmpresa = value;
                NotifyOfPropertyChange("AccidenteTrabajoEnfermedadesProfesionalesITEmpresa");
                NotifyOfPropertyChange("AccidenteTrabajoEnfermedadesProfesionalesITTotal");
            }
        }
        //ITAccidenteTrabajoEnfermedadesTrabajador
        private decimal accidenteTrabajoEnfermedadesProfesionalesItTrabajador;
        
        public decimal AccidenteTrabajoEnfermedadesProfesionalesITTrabajador
        {
            get { return accidenteTrabajoEnfermedadesProfesionalesItTrabajador; }
            set
            {
                accidenteTrabajoEnfermedadesProfesionalesItTrabajador = value;
                NotifyOfPropertyChange("AccidenteTrabajoEnfermedadesProfesionalesITTrabajador");
                NotifyOfPropertyChange("AccidenteTrabajoEnfermedadesProfesionalesITTotal");
            }
        }

        /// <summary>
        /// Sum of the IT company and worker parts: 0.5 plus 0.25 reads as 0.75. It reads 0 when
        /// neither part has been set, since decimal fields start at zero.
        /// </summary>
        public decimal AccidenteTrabajoEnfermedadesProfesionalesITTotal
        {
            get { return (AccidenteTrabajoEnfermedadesProfesionalesITEmpresa + AccidenteTrabajoEnfermedadesProfesionalesITTrabajador); }
        }

        #endregion

        #region IMS ACCIDENTE TRABAJO Y ENFERMEDADES PROFESIONALES

        //IMSAccidenteTrabajoEnfermedadesEmpresa
        private decimal accidenteTrabajoEnfermedadesProfesionalesImsEmpresa;
        
        /// <summary>
        /// These setters notify AccidenteTrabajoEnfermedadesProfesionalesIMSTotal and not the IT
        /// total, so changing an IMS part never signals the IT block.
        /// </summary>
        public decimal AccidenteTrabajoEnfermedadesProfesionalesIMSEmpresa
        {
            get { return accidenteTrabajoEnfermedadesProfesionalesImsEmpresa; }
            set
            {
                accidenteTrabajoEnfermedadesProfesionalesImsEmpresa = value;
                NotifyOfPropertyChange("AccidenteTrabajoEnfermedadesProfesionalesIMSEmpresa");
                NotifyOfPropertyChange("AccidenteTrabajoEnfermedadesProfesionalesIMSTotal");
            }
        }
        //IMSAccidenteTrabajoEnfermedadesTrabajador
        private decimal accidenteTrabajoEnfermedadesProfesionalesImsTrabajador;
        
        public decimal AccidenteTrabajoEnfermedadesProfesionalesIMSTrabajador
        {
            get { return accidenteTrabajoEnfermedadesProfesionalesImsTrabajador; }
            set
            {
                accidenteTrabajoEnfermedadesProfesionalesImsTrabajador = value;
                NotifyOfPropertyChange("AccidenteTrabajoEnfermedadesProfesionalesIMSTrabajador");
                NotifyOfPropertyChange("AccidenteTrabajoEnfermedadesProfesionalesIMSTotal");
            }
        }

        /// <summary>
        /// Derived the same way as the IT total but from the IMS fields only. Both IMS parts must
        /// be set before it reflects a complete figure.
        /// </summary>
        public decimal AccidenteTrabajoEnfermedadesProfesionalesIMSTotal
        {
            get { return (AccidenteTrabajoEnfermedadesProfesionalesIMSEmpresa + AccidenteTrabajoEnfermedadesProfesionalesIMSTrabajador); }
        }
        #endregion

        #region DESEMPLEO

        //DesempleoEmpresa
        private decimal desempleoEmpresa;
        
        /// <summary>
        /// Unemployment pair: every assignment notifies DesempleoEmpresa or DesempleoTrabajador and
        /// then DesempleoTotal, even when the value is unchanged.
        /// </summary>
        public decimal DesempleoEmpresa
        {
            get { return desempleoEmpresa; }
            set
            {
                desempleoEmpresa = value;
                NotifyOfPropertyChange("DesempleoEmpresa");
                NotifyOfPropertyChange("DesempleoTotal");
            }
        }
        //DesempleoTrabajador
        private decimal desempleoTrabajador;
        
        public decimal DesempleoTrabajador
        {
            get { return desempleoTrabajador; }
            set
            {
                desempleoTrabajador = value;
                NotifyOfPropertyChange("DesempleoTrabajador");
                NotifyOfPropertyChange("DesempleoTotal");
            }
        }

        /// <summary>
        /// For example, 5.5 for the company plus 1.55 for the worker reads as 7.05.
        /// </summary>
        public decimal DesempleoTotal
        {
            get { return (DesempleoEmpresa + DesempleoTrabajador); }
        }
        #endregion

        #region FONDO GARANTIA SALARIAL

        //FondoGarantiaSalarialEmpresa
        private decimal fondoGarantiaSalarialEmpresa;
        
        /// <summary>
        /// Same split-and-total pattern. The notification strings here must stay in step with the
        /// names FondoGarantiaSalarialEmpresa, FondoGarantiaSalarialTrabajador and
        /// FondoGarantiaSalarialTotal.
        /// </summary>
        public decimal FondoGarantiaSalarialEmpresa
        {
            get { return fondoGarantiaSalarialEmpresa; }
            set
            {
                fondoGarantiaSalarialEmpresa = value;
                NotifyOfPropertyChange("FondoGarantiaSalarialEmpresa");
                NotifyOfPropertyChange("FondoGarantiaSalarialTotal");
            }
        }
        //FondoGarantiaSalarialTrabajador
        private decimal fondoGarantiaSalarialTrabajador;
        
        public decimal FondoGarantiaSalarialTrabajador
        {
            get { return fondoGarantiaSalarialTrabajador; }
            set
            {
                fondoGarantiaSalarialTrabajador = value;
                NotifyOfPropertyChange("FondoGarantiaSalarialTrabajador");
                NotifyOfPropertyChange("FondoGarantiaSalarialTotal");
            }
        }

        public decimal FondoGarantiaSalarialTotal
        {
            get { return (FondoGarantiaSalarialEmpresa + FondoGarantiaSalarialTrabajador); }
        }
        #endregion

        #region FORMACION PROFESIONAL

        //FormacionProfesionalEmpresa
        private decimal formacionProfesionalEmpresa;
        
        /// <summary>
        /// The last of the six split concepts. Its setters, like the five above, notify
        /// unconditionally.
        /// </summary>
        public decimal FormacionProfesionalEmpresa
        {
            get { return formacionProfesionalEmpresa; }
            set
            {
                formacionProfesionalEmpresa = value;
                NotifyOfPropertyChange("FormacionProfesionalEmpresa");
                NotifyOfPropertyChange("FormacionProfesionalTotal");
            }
        }
        //FormacionProfesionalTrabajador
        private decimal formacionProfesionalTrabajador;
        
        public decimal FormacionProfesionalTrabajador
        {
            get { return formacionProfesionalTrabajador; }
            set
            {
                formacionProfesionalTrabajador = value;
                NotifyOfPropertyChange("FormacionProfesionalTrabajador");
                NotifyOfPropertyChange("FormacionProfesionalTotal");
            }
        }

        /// <summary>
        /// Sum of the two parts, such as 0.6 plus 0.1 giving 0.7.
        /// </summary>
        public decimal FormacionProfesionalTotal
        {
            get { return (FormacionProfesionalEmpresa + FormacionProfesionalTrabajador); }
        }
        #endregion

        #region Cotización del resto de conceptos

        //Base CotizacionGeneral Accidentes
        private decimal baseCGAccidentes;

        /// <summary>
        /// Range(0, 100) is a DataAnnotations attribute and is checked only when something runs
        /// validation over the object. The setter itself accepts any decimal, including negatives
        /// or values above 100.
        /// </summary>
        [Range(0, 100)]
        public decimal BaseCGAccidentes
        {
            get => baseCGAccidentes;
            // Unlike the split concepts, this setter stores the value without calling
            // NotifyOfPropertyChange, so a change made in code is not announced to listeners.
            set => baseCGAccidentes = value;
        }

        //ImporteMensualDeduccionFormacion
        private decimal importeMensualDeduccionFormacionProfesional;

        /// <summary>
        /// Plain stored amount with no Range attribute and no change notification. The same holds
        /// for the distance-training deduction below.
        /// </summary>
        public decimal ImporteMensualDeduccionFormacionProfesional
        {
            get => importeMensualDeduccionFormacionProfesional;
            set => importeMensualDeduccionFormacionProfesional = value;
        }

        //ImporteMensualDeduccionformacionDistancia
        private decimal importeMensualDeduccionFormacionDistancia;

        public decimal ImporteMensualDeduccionformacionDistancia
        {
            get => importeMensualDeduccionFormacionDistancia;
            set => importeMensualDeduccionFormacionDistancia = value;
        }

        //PreciohoraFormacionPresencial
        private decimal precioHoraFormacionPresencial;

        /// <summary>
        /// Returns early when the new value equals the stored one, so reassigning the same price
        /// neither writes nor calls NotifyOfPropertyChange. Only a real change is announced.
        /// </summary>
        public decimal PrecioHoraFormacionPresencial
        {
            get { return precioHoraFormacionPresencial; }
            set
            {                
                // Decimal equality compares numeric value, so 10.0 and 10.00 count as equal here
                // and produce no notification.
                if (precioHoraFormacionPresencial == value) return;

                precioHoraFormacionPresencial = value;
                NotifyOfPropertyChange("PrecioHoraFormacionPresencial");
            }
        }

        //PreciohoraFormacionDistancia
        private decimal precioHoraFormacionDistancia;

        /// <summary>
        /// Same guard as the presential price: no derived property depends on it, so the setter
        /// names only itself.
        /// </summary>
        public decimal PrecioHoraFormacionDistancia
        {
            get { return precioHoraFormacionDistancia; }
            set
            {
                if (precioHoraFormacionDistancia == value) return;

                precioHoraFormacionDistancia = value;
                NotifyOfPropertyChange("PrecioHoraFormacionDistancia");
            }
        }

        #endregion

        #region Cotización de Formacion Continua

        //CreditoMinimoFormacionContinua
        private decimal creditoMinimoFormacionContinua;

        /// <summary>
        /// No derived totals depend on these continuing-training values, so each setter names only
        /// its own property, and only after the equality guard passes.
        /// </summary>
        public decimal CreditoMinimoFormacionContinua
        {
            get { return creditoMinimoFormacionContinua; }
            set
            {
                if (value == creditoMinimoFormacionContinua) return;

                creditoMinimoFormacionContinua = value;
                NotifyOfPropertyChange("CreditoMinimoFormacionContinua");
            }
        }

        //ImportePorTrabajadorNuevosCentrosFormacionContinua
        private decimal importePorTrabajadorNuevosCentrosFormacionContinua;

        public decimal ImportePorTrabajadorNuevosCentrosFormacionContinua
        {
            get { return importePorTrabajadorNuevosCentrosFormacionContinua; }
            set
            {
                if (value == importePorTrabajadorNuevosCentrosFormacionContinua) return;

                importePorTrabajadorNuevosCentrosFormacionContinua = value;
                NotifyOfPropertyChange("ImportePorTrabajadorNuevosCentrosFormacionContinua");
            }
        }

        //PorcentajeAdicionalFormacionIndividual
        private decimal porcentajeAdicionalFormacionIndividual;

        /// <summary>
        /// A percentage stored as given. Unlike BaseCGAccidentes it carries no Range attribute, so
        /// no validator bounds it.
        /// </summary>
        public decimal PorcentajeAdicionalFormacionIndividual
        {
            get { return porcentajeAdicionalFormacionIndividual; }
            set
            {
                if (value == porcentajeAdicionalFormacionIndividual) return;

                porcentajeAdicionalFormacionIndividual = value;
                NotifyOfPropertyChange("PorcentajeAdicionalFormacionIndividual");
            }
        }

        #endregion

        #region Credito

        //PorcentajeCredito1A9Trabajadores
        private decimal porcentajeCredito1A9Trabajadores;

        /// <summary>
        /// The four credit percentages are separate values, one per workforce band by name. This
        /// class does not pick a band from a headcount or check the bands against each other.
        /// </summary>
        public decimal PorcentajeCredito1A9Trabajadores
        {
            get { return porcentajeCredito1A9Trabajadores; }
            set
            {
                if (value == porcentajeCredito1A9Trabajadores) return;

                porcentajeCredito1A9Trabajadores = value;
                NotifyOfPropertyChange("PorcentajeCredito1A9Trabajadores");
            }
        }

        //PorcentajeCredito10A49Trabajadores
        private decimal porcentajeCredito10A49Trabajadores;

        public decimal PorcentajeCredito10A49Trabajadores
        {
            get { return porcentajeCredito10A49Trabajadores; }
            set
            {
                if (value == porcentajeCredito10A49Trabajadores) return;

                porcentajeCredito10A49Trabajadores = value;
                NotifyOfPropertyChange("PorcentajeCredito10A49Trabajadores");
            }
        }

        //PorcentajeCredito50A249Trabajadores
        private decimal porcentajeCredito50A249Trabajadores;

        public decimal PorcentajeCredito50A249Trabajadores
        {
            get { return porcentajeCredito50A249Trabajadores; }
            set
            {
                if (value == porcentajeCredito50A249Trabajadores) return;

                porcentajeCredito50A249Trabajadores = value;
                NotifyOfPropertyChange("PorcentajeCredito50A249Trabajadores");
            }
        }

        //PorcentajeCreditoMas250Trabajadores
        private decimal porcentajeCreditoMas250Trabajadores;

        /// <summary>
        /// The last band, guarded and notified like the other three. A value of 0 is stored and
        /// compared like any other.
        /// </summary>
        public decimal PorcentajeCreditoMas250Trabajadores
        {
            get { return porcentajeCreditoMas250Trabajadores; }
            set
            {
                if (value == porcentajeCreditoMas250Trabajadores) return;

                porcentajeCreditoMas250Trabajadores = value;
                NotifyOfPropertyChange("PorcentajeCreditoMas250Trabajadores");
            }
        }
        #endregion
    }
}
