using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Calculos.Particularidades;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.ConceptoCalculators
{
    /// <summary>
    /// Calculador de conceptos salariales del tipo complemento bruto mensual para un trabajador
    /// </summary>
    class ComplementoBrutoMensualConceptoCalculator : ConceptoSalarialTrabajadorCalculator
    {
        #region Construcción y destrucción de la clase 

        /// <summary>
        /// Contruye un calculador de un concepto salarial de un trabajador del tipo complemento bruto mensual a partir del concepto salarial
        /// </summary>
        /// <param name="concepto">Concepto salarial del trabajador del que el calculador calcula su importe</param>
        internal ComplementoBrutoMensualConceptoCalculator(ConceptoSalarialTrabajador concepto) : base(concepto)
        {
            // Concepts with calculation key H are excluded from salary reduction.
            this.ExcluidoReduccionSalarial = concepto.ClaveCalculo.HasValue && concepto.ClaveCalculo.Value == ClaveCalculoConceptoSalarial.H;
        }
        #endregion

        #region Implementación de los metodos del patron plantilla

        /// <summary>
        /// Calcula el importe del concepto salarial en función de los datos del calculo de la nómina
        /// </summary>
        /// <param name="calculo">Cálculo de la nómina del trabajador de la que se calcula el importe del concepto salarial</param>
        /// <returns>Importe del concepto salarial calculado</returns>
        public override decimal DoCalcularImporte(ICalculoNomina calculo)
        {
            // The guaranteed gross is worked out by the calculator of this concept's calculation
            // key, with the IT and holiday guarantee rule turned on.
            decimal bruto = ConceptoCalculatorFactory.ObtenerCalculadorPorClaveCalculo(this.concepto)
                                .WithParticularidad(ParticularidadesEnum.GarantizarBrutosLiquidosEnPeriodosITyVacaciones).CalcularImporte(calculo);

            decimal complementoBruto = 0;

            if (this.concepto.ConceptosAsociados != null && this.concepto.ConceptosAsociados.Count > 0)
            {
                foreach (ConceptoSalarialTrabajador conceptoConceptoSalarial in this.concepto.ConceptosAsociados)
                {
                    // Associated concepts are resolved against the concepts of this calculation;
                    // any not found there add nothing.
                    ConceptoSalarialTrabajador conceptoOriginal = conceptoConceptoSalarial.GetConceptoOriginal(calculo.ConceptosSalarialesEInformativos);
                    if (conceptoOriginal != null)
                    {
                        decimal importe = ConceptoCalculatorFactory.ObtenerCalculador(conceptoOriginal).CalcularImporte(calculo);
                        // Discount concepts lower the gross already earned, so they are subtracted
                        // from it.
                        if (conceptoConceptoSalarial.EsDescuentoTrabajadorOrCentro)
                        {
                            importe *= -1;
                        }

                        complementoBruto += importe;

                        // Liquid in-kind pay of a concept is added through concept 54 only when 54
                        // is not itself associated, so it is not counted twice.
                        if (conceptoOriginal.EspeciesLiquidasTrabajadorOrCentro)
                        {
                            if (!this.concepto.ConceptosAsociados.Any(x => x.ConceptoSalarialMaestro.Codigo == 54)) // Si ya se han sumado las especies liquidas del desglose en el concepto de Devengos en especie (54) no las sumamos otra vez.
                            {
                                ConceptoSalarial conceptoSalarialEspecie = calculo.ConceptosEspecialesPorEspecie.Where(x => x.Codigo == 54).FirstOrDefault();

                                if (conceptoSalarialEspecie != null)
                                {
                                    decimal importeEspecie = ConceptoCalculatorFactory.ObtenerCalculadorPorCodigo(conceptoSalarialEspecie).CalcularImporte(calculo);
                                    complementoBruto += importeEspecie;
                                }
                            }
                        }
                    }
                }
            }

            //Calculamos en caso de que se salga de los periodos asociados a la particularidad
            if (calculo.AplicaParticularidad(ParticularidadesEnum.GarantizarBrutosLiquidosEnPeriodosITyVacaciones))
            {
                complementoBruto = complementoBruto + calculo.ImporteIndeminizacionesPrestacionesYGarantias + calculo.ImporteDiasVacaciones;
            }

            decimal importePagasDistribuidas = calculo.ImportePagasDistribuidas;

            //Si el calculo es de una nómina, debemos comprobar si existen excepciones de exclusion del calculo de nomina.
            if (calculo is CalculoNominaBase && ((CalculoNominaBase)calculo).AplicaExclusionPagasExtrasDistribuidasBrutoLiquido())
            {
                importePagasDistribuidas = 0;
            }

            // The top-up is the guaranteed gross minus what is already earned, e.g. 1,500.00
            // guaranteed minus 1,200.00 earned and 100.00 distributed pay gives 200.00.
            decimal importeFinal = bruto - (complementoBruto + importePagasDistribuidas);

            // When earnings already reach the guaranteed gross, the top-up is 0 rather than
            // negative.
            return importeFinal > 0 ? importeFinal : 0;
        }

        /// <summary>
        /// Calcula el importe del concepto salarial en función de los datos del calculo de la nómina al generar una Paga Extra,
        /// En caso de finiquito, se calcula el importe correspondiente a los días de finiquito indicados en el calculo.
        /// </summary>
        /// <param name="calculo">Cálculo de la nómina del trabajador de la que se calcula el importe del concepto salarial</param>
        /// <param name="dias">Días factorizables para el calculo del complemento bruto, en caso de paga extra.</param>
        /// <param name="finiquito">Indica en caso de que se esté calculando en finiquito</param>
        /// <returns>Importe del concepto salarial calculado</returns>
        public override decimal DoCalcularImporteConceptoPagasFiniquitos(ICalculoNomina calculo, decimal? dias = null, bool finiquito = false, bool vacaciones = false, bool pagaExtra = false, bool garantia = false, DateTime? diaGarantia = null)
        {
            if (calculo == null)
            {
                throw new ArgumentNullException("calculo");
            }
            if (this.concepto == null)
            {
                throw new ArgumentNullException("concepto");
            }

            decimal importeFinal = 0;

            decimal bruto = ConceptoCalculatorFactory.ObtenerCalculadorPorClaveCalculo(this.concepto)
                                .CalcularImporteConceptoPagasFiniquitos(calculo, dias, finiquito, vacaciones, pagaExtra, garantia, diaGarantia);

            IList<ConceptoSalarialTrabajador> conceptosAsociados = this.concepto.ConceptosAsociados;

            // For holiday receipts, associated concepts not affected by holiday days are taken off
            // the guaranteed gross and dropped from the list of earned concepts.
            if (vacaciones)
            {
                IList<ConceptoSalarialTrabajador> conceptosAsociadosNoAfectadosPorVacaciones = this.ObtenerConceptosAsociadosNoAfectadosDiasVacaciones();

                if (conceptosAsociados != null)
                {
                    conceptosAsociados = conceptosAsociados.Except(conceptosAsociadosNoAfectadosPorVacaciones).ToList();
                }

                decimal importeConceptosAsociadosNoAfectados = this.ObtenerImporteConceptosAsociadosNoAfectadosDiasVacaciones(conceptosAsociadosNoAfectadosPorVacaciones, calculo, dias, finiquito, vacaciones, pagaExtra, garantia, diaGarantia);

                bruto = bruto - importeConceptosAsociadosNoAfectados;
            }

            decimal complementoBruto = 0;

            // The loop runs over the filtered list, but the check is on the full list, so an empty
            // filtered list simply adds nothing.
            if (this.concepto.ConceptosAsociados != null && this.concepto.ConceptosAsociados.Count > 0)
            {
                foreach (ConceptoSalarialTrabajador conceptoAsoc in conceptosAsociados)
                {
                    ConceptoSalarialTrabajador conceptoOriginal = conceptoAsoc.GetConceptoOriginal(calculo.ConceptosSalarialesEInformativos);
                    if (conceptoOriginal != null)
                    {
                        decimal importe = ConceptoCalculatorFactory.ObtenerCalculador(conceptoOriginal).CalcularImporteConceptoPagasFiniquitos(calculo, dias, finiquito, vacaciones, pagaExtra, garantia, diaGarantia);
                        if (conceptoAsoc.EsDescuentoTrabajadorOrCentro)
                        {
                            importe *= -1;
                        }
                        complementoBruto += importe;
                    }
                }
            }

            decimal importePagasDistribuidas = 0;

            CalculoNominaBase calculoConPP = calculo as CalculoNominaBase;

            // Se han de calcular las distribuidas si se le ha indicado que es un finiquito (se combina el finiquito y PE) o cuando recibimos el importe de pagas PP pasado desde el FE....
            if (finiquito || (calculo.ImportePagasDistribuidasFiniquito > 0))
            {
                importePagasDistribuidas = calculo.ImportePagasDistribuidasFiniquito;
            }

            //Si el calculo es para el cálculo de la nómina, debemos comprobar si existen excepciones de exclusion del calculo de nomina.
            if (calculoConPP != null && calculoConPP.AplicaExclusionPagasExtrasDistribuidasBrutoLiquido())
            {
                importePagasDistribuidas = 0;
            }

            // A settlement subtracts the whole settlement distributed amount and ignores the
            // exclusion above; otherwise it is spread over the days, e.g. 300.00 over 30 days
            // gives 10.00.
            if (finiquito)
            {
                importeFinal = bruto - (complementoBruto + calculo.ImportePagasDistribuidasFiniquito);
            }
            else
            {
                // Without days the distributed amount is divided by 1, so it counts in full.
                importeFinal = bruto - (complementoBruto + importePagasDistribuidas / (dias.HasValue ? dias.Value : 1));
            }

            return importeFinal > 0 ? importeFinal : 0;
        }


        /// <summary>
        /// Calcula el importe de los conceptos asociados que no se ven afectados por los días de vacaciones.
        /// </summary>
        /// <param name="conceptosAsociadosNoAfectadosVacaciones">Conceptos asociados no afectados por los días de vacaciones</param>
        /// <param name="calculo">Cálculo de la nómina del trabajador de la que se calcula el importe del concepto salarial</param>
        /// <param name="dias">Días factorizables para el calculo del complemento bruto, en caso de paga extra.</param>
        /// <param name="finiquito">Indica en caso de que se esté calculando en finiquito</param>
        /// <returns>Importe del concepto salarial calculado</returns>
        private decimal ObtenerImporteConceptosAsociadosNoAfectadosDiasVacaciones(IList<ConceptoSalarialTrabajador> conceptosAsociadosNoAfectadosVacaciones, ICalculoNomina calculo, decimal? dias, bool finiquito = false, bool vacaciones = false, bool pagaExtra = false, bool garantia = false, DateTime? diaGarantia = null)
        {
            decimal importeFinal = 0;

            foreach (var conceptoAsociado in conceptosAsociadosNoAfectadosVacaciones)
            {
                // Each concept's sign follows its own discount flag, the same rule as the main
                // loop.
                decimal importe = ConceptoCalculatorFactory.ObtenerCalculador(conceptoAsociado).CalcularImporteConceptoPagasFiniquitos(calculo, dias, finiquito, vacaciones, pagaExtra, garantia, diaGarantia);
                if (conceptoAsociado.EsDescuentoTrabajadorOrCentro)
                {
                    importe *= -1;
                }
                importeFinal += importe;
            }

            return importeFinal;
        }



        #endregion

        #region Implementación de los métodos de la interfaz IConceptoSalarialTrabajadorCalculator

        /// <summary>
        /// Crea un concepto salarial (entidad Concepto) calculado a partir del concepto salarial del trabajador y los
        /// datos del calculo de la nómina
        /// </summary>
        /// <param name="calculo">Cálculo de la nómina del trabajador del que se calculará el importe del concepto</param>
        /// <returns>Retorna un concepto salarial con los datos calculados a partir del concepto salarial del trabajador y el calculo de la nómina</returns>
        public override Concepto DoCrearConcepto(ICalculoNomina calculo)
        {
            // The one importe fills both amount fields, with quantity 1 and no deduction.
            decimal importe = this.CalcularImporte(calculo);
            return NominasFactory.CrearConceptoSalarialNomina(
                this.concepto.ConceptoSalarialMaestro.Codigo.ToString(),
                this.concepto.ConceptoSalarialMaestro.Descripcion,
                1,
                importe,
                importe,
                0,
                false,
                this.concepto.EsHoraExtra(),
                null,
                this.concepto.ClaveCalculo);
        }
        #endregion
    }
}
