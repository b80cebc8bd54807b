/*
 * Concepto is the abstract base for payroll line items, such as salary concepts and employer
 * contributions. The three AnyadirBonificacion methods follow one pattern: a factory-made
 * LineaBonificacionNomina is pointed at this concept, a subclass hook fills in its amounts, and
 * the line is recorded in Bonificaciones before being returned. ConvertirEnOtrosDescuentos
 * relabels the concept from the master OtrosDescuentos1 concept. Value gives one representative
 * amount whatever the subtype.
 */
using System;
using System.Collections.Generic;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Nominas
{
    public abstract class Concepto : Entity
    {
        
        public string Codigo { get; set; }
        public string Descripcion{ get; set; }
        public bool ReciboSeparado{ get; set; }
        public virtual Sueldo Sueldo { get; set; }
        public bool IsPorcentaje { get; set; }
        public bool IsHoraExtra { get; set; }
        public TipoConceptoEnum Tipo { get; set; }

        public DistribucionPagasExtra? DistribucionPagaExtra { get; set; }

        /// <summary>
        /// Stays null until the first line is added through one of the AnyadirBonificacion methods,
        /// which creates the list.
        /// </summary>
        public IList<LineaBonificacionNomina> Bonificaciones { get; set; }

        public virtual IList<Concepto> ConceptosAsociados { get; set; }		//NO GUARDAR. Se usa temporalmente para guardar conceptos relacionados para sumar - Ej. Cuando se pinta 'Prorrata de Pagas Extra' en pantalla:
																			//'Primero se pagará nómina mensual' y luego 'se prorratean las pagas extras' pero el importe de los conceptos a prorratear
																			// no son sumados sino guardados aquí.

        internal LineaBonificacionNomina AnyadirBonificacion(decimal proporcion, decimal porcentaje,
                                        CalculoNominaBase calculoNominaBase, decimal cuotaBonificacion, decimal? cuota, 
                                        Bonificacion bonificacion, bool exoneracionCuotas = false)
        {
            LineaBonificacionNomina linea = NominasFactory.CrearLineaBonificacion();
            // The back-reference is set before the subclass hook runs. The line is recorded only
            // after the hook returns, so a hook that throws leaves Bonificaciones unchanged.
            linea.Concepto = this;
            AplicarBonificacion(proporcion, porcentaje, linea, calculoNominaBase, cuotaBonificacion, cuota, bonificacion, exoneracionCuotas);
            AnyadirLineaBonificacion(linea);
            return linea;
        }

        protected abstract void AplicarBonificacion(decimal proporcion, decimal porcentaje, LineaBonificacionNomina linea,
                                            CalculoNominaBase calculoNominaBase, decimal cuotaBonificacion, decimal? cuota, 
                                            Bonificacion bonificacion, bool exoneracionCuotas = false);

        /// <summary>
        /// Creates the list on first use and skips a line already present, so each line appears at
        /// most once.
        /// </summary>
        private void AnyadirLineaBonificacion(LineaBonificacionNomina linea)
        {
            if(Bonificaciones == null)
            {
                Bonificaciones = new List<LineaBonificacionNomina>();
            }
            if(!Bonificaciones.Contains(linea))
            {
                Bonificaciones.Add(linea);
            }
        }

        internal LineaBonificacionNomina AnyadirBonificacionTarifa(decimal totalBonificacion, CalculoNominaBase calculoNominaBase, 
                                                                 decimal proporcion, decimal cuotaBonificacion, decimal? cuota, Bonificacion bonificacion)
        {
            LineaBonificacionNomina linea = NominasFactory.CrearLineaBonificacion();
            linea.Concepto = this;
            // The total passed in reaches the subclass hook as its tarifa parameter.
            AplicarBonificacionTarifa(totalBonificacion, linea, calculoNominaBase, proporcion, cuotaBonificacion, cuota, bonificacion);
            AnyadirLineaBonificacion(linea);
            return linea;
        }

        protected abstract void AplicarBonificacionTarifa(decimal tarifa, LineaBonificacionNomina linea, 
                                     CalculoNominaBase calculoNominaBase, decimal proporcion, decimal cuotaBonificacion,
                                     decimal? cuota, Bonificacion bonificacion);

        internal LineaBonificacionNomina AnyadirBonificacionValorFijo(decimal totalBonificacion, CalculoNominaBase calculoNominaBase,
                                                                      decimal proporcion, decimal cuotaBonificacion, Bonificacion bonificacion)
        {
            // Note the argument order. proporcion is passed before cuotaBonificacion, as in the
            // abstract signature.
            LineaBonificacionNomina linea = NominasFactory.CrearLineaBonificacion();
            linea.Concepto = this;
            AplicarBonificacionValorFijo(totalBonificacion, linea, calculoNominaBase, proporcion, cuotaBonificacion, bonificacion);
            AnyadirLineaBonificacion(linea);
            return linea;
        }

        protected abstract void AplicarBonificacionValorFijo(decimal totalBonificacion, LineaBonificacionNomina linea, 
                                        CalculoNominaBase calculoNominaBase, decimal proporcion, decimal cuotaBonificacion, Bonificacion bonificacion);
        
        /// <summary>
        /// Runs the subclass conversion, then fetches the master concept for OtrosDescuentos1
        /// through CalculoNominaBase. The cast throws InvalidCastException if calculo is any other
        /// ICalculoNomina implementation. When the master exists, this concept's Codigo and
        /// Descripcion are overwritten with its values, with the code converted to text; otherwise
        /// they stay as they were.
        /// </summary>
        internal void ConvertirEnOtrosDescuentos(ICalculoNomina calculo)
        {
            var conceptoParaDescuento = ConvertirEnDescuento();
            var conceptoParaDescuentoMaestro = ((CalculoNominaBase)calculo).ObtenerConceptoSalarialPorCodigo((int)ConceptosNominaEnum.OtrosDescuentos1);

            if (conceptoParaDescuentoMaestro != null)
            {
                Codigo = conceptoParaDescuentoMaestro.Codigo.ToString();
                Descripcion = conceptoParaDescuentoMaestro.Descripcion;
            }
        }

        public abstract Concepto ConvertirEnDescuento();

        /// <summary>
        /// Protected, so instances come only from subclasses.
        /// </summary>
        protected Concepto() { }

        /// <summary>
        /// A salary concept reports Devengo unless it is zero, and then Deduccion: Devengo 0 with
        /// Deduccion 15 gives 15, while Devengo 40 with Deduccion 15 gives 40. An employer
        /// contribution reports Aportacion, and any other subtype reports 0.
        /// </summary>
        public decimal Value()
        {
            if (this is ConceptoSalarialNomina)
            {
                return ((ConceptoSalarialNomina)this).Devengo == 0 ? 
                    ((ConceptoSalarialNomina) this).Deduccion : 
                    ((ConceptoSalarialNomina) this).Devengo;
            }

            if (this is ConceptoAportacionEmpresa)
            {
                return ((ConceptoAportacionEmpresa) this).Aportacion;
            }

            return 0;
        }
    }
}
