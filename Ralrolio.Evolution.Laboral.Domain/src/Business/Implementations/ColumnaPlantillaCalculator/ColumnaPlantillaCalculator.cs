/*
 * Computes the numeric value of one listing-template column for a given Sueldo, and reads a text
 * value from a property path. The column's source is checked in a fixed priority: formula
 * expression, calculation variable, day/hour kind, salary concept, then column expression. The
 * first source that is set is handed to a dedicated calculator built with the same Sueldo and
 * repository factory. A column with no source yields zero. ValuePropertyPath resolves the path
 * against either the referenced Ficha or the Trabajador, looked up by id.
 */
using Ralrolio.Core.Domain;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Business.Compiler.CompilerFormula;
using Ralrolio.Evolution.Laboral.Domain.Business.Helpers;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;
using System;
using System.ComponentModel.DataAnnotations;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.ColumnaPlantillaCalculator
{
    public class ColumnaPlantillaCalculator : IColumnaPlantillaCalculator
    {
        private PlantillaListadoDeCalculos Plantilla { get; set; }
        private ColumnaPlantilla Columna { get; set; }
        private Sueldo Sueldo { get; set; }
        private IRepositoryFactory RepositoryFactory { get; set; }
        private CalculoImportesCostesNominaHelper CalculoImportesCostesNominaHelper { get; set; }

        /// <summary>
        /// Inputs are stored without null checks, so Columna must be set before either public
        /// method runs. ValuePropertyPath also needs Sueldo.Ficha or Sueldo.Trabajador, depending
        /// on the path.
        /// </summary>
        public ColumnaPlantillaCalculator(PlantillaListadoDeCalculos plantilla, ColumnaPlantilla columna,
           Sueldo sueldo, IRepositoryFactory irepositoryFactory)
        {
            Plantilla = plantilla;
            Columna = columna;
            Sueldo = sueldo;
            RepositoryFactory = irepositoryFactory;
            CalculoImportesCostesNominaHelper = new CalculoImportesCostesNominaHelper();
        }
        public decimal Calcular()
        {

            // Branch order decides precedence: a column with both a formula and a concept is
            // computed from the formula. A formula whose Expresion is null or empty falls through
            // to the later checks.
            if (Columna.Formula != null && !String.IsNullOrEmpty(Columna.Formula.Expresion))
            {
                var formulaExecutor = new CompilerFormula(Columna.Formula.Expresion, RepositoryFactory);
                // The formula is compiled from the column's expression text and run against this
                // Sueldo, with null and four false flags whose meaning belongs to CompilerFormula.
                return formulaExecutor.Execute(null, false, false, false, false, Sueldo);
            }
            else if (Columna.VariableCalculo != null)
            {
                // VariableCalculo is nullable here, and its underlying value selects what the
                // variable calculator computes.
                var variableCalculoColumnaPlantillaCalculator = new VariableCalculoColumnaPlantillaCalculator(
                    Columna.VariableCalculo.Value, Sueldo,  RepositoryFactory);
                return variableCalculoColumnaPlantillaCalculator.Calcular();
            }
            else if (Columna.DiaYHora != null)
            {
                var diaYHoraColumnaPlantillaCalculator = new DiaYHoraColumnaPlantillaCalculator(Columna.DiaYHora.Value, Sueldo);
                return diaYHoraColumnaPlantillaCalculator.Calcular();

            }
            else if (Columna.ConceptoSalarial != null)
            {
                var conceptoSalarialColumnaPlantillaCalculator = new ConceptoSalarialColumnaPlantillaCalculator(Columna.ConceptoSalarial.Codigo, Sueldo);
                return conceptoSalarialColumnaPlantillaCalculator.Calcular();
            }
            else if (!string.IsNullOrEmpty(Columna.ExpresionColumnas))
            {
                // This is the only branch that receives the template and the column themselves
                // rather than a single value taken from the column.
                var valorColumnasParaFormulaCalculator = new ExpresionColumnaPlantillaCalculator(Plantilla, Columna, Sueldo, RepositoryFactory);
                return valorColumnasParaFormulaCalculator.Calcular();

            }
            // An unconfigured column is not an error; it simply contributes zero.
            return decimal.Zero;
        }

        /// <summary>
        /// Returns an empty string when PropertyPath is null or empty, or when the sub-path taken
        /// after FichaReferida is empty.
        /// </summary>
        public string ValuePropertyPath()
        {
            string valueProperty = string.Empty;
            if (!string.IsNullOrEmpty(Columna.PropertyPath))
            {

                // Contains is a case-sensitive ordinal match, so a path naming FichaReferida
                // anywhere is resolved against the Ficha. Any other path is resolved against the
                // Trabajador.
                if (Columna.PropertyPath.Contains("FichaReferida"))
                {
                    // Only the part that GetSubRuta extracts is passed on, because the Ficha is
                    // loaded directly by its id.
                    string subRuta = Columna.PropertyPath.GetSubRuta("FichaReferida");
                    if (!string.IsNullOrEmpty(subRuta))
                    {
                        valueProperty = new PropertyPathColumnaPlantillaCalculator(subRuta,
                                 Sueldo.Ficha.Id, RepositoryFactory).GetValueProperty<Ficha>();
                    }
                }
                else
                {
                    valueProperty = new PropertyPathColumnaPlantillaCalculator(Columna.PropertyPath,
                        Sueldo.Trabajador.Id, RepositoryFactory).GetValueProperty<Trabajador>();
                }
            }
            return valueProperty;
        }
    }
}
