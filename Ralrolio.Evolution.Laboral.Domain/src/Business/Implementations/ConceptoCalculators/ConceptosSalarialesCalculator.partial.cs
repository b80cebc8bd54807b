using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.ConceptoCalculators
{
    //<summary>
    // Calcula el importe de un concepto salarial relacionado con la vacaciones no disfrutadas.
    //</summary>
    internal class DiasVacacionesNoDisfrutadasConceptoCalculator : DiasVacacionesConceptoCalculator
    {
        #region Constructor

        //<summary>
        ///  Inicializa una nueva instancia de la clase <see cref = "DiasVacacionesNoDisfrutadasConceptoCalculator" />.
        //</summary>
        //<param name = "concepto" > <see cref = "Concepto" /> sobre el que se realizará el cálculo.</param>
        internal DiasVacacionesNoDisfrutadasConceptoCalculator(ConceptoSalarial concepto) : base(concepto)
        {
        }

        #endregion

        //<summary>
        // Devuelve el número de días de vacaciones no disfrutadas del cálculo
        //</summary>
        public override decimal NumDiasVariacion(ICalculoNomina calculo)
        {
            // Uses the unused-days count in place of days taken, so the inherited pricing works on
            // days owed.
            return calculo.DiasVacacionesNoDisfrutadas;
        }

        public override decimal CalcularImporte(ICalculoNomina calculo)
        {
            // With a calculo that is not a CalculoNominaBase, this cast yields null and the next
            // line throws NullReferenceException, not ArgumentNullException.
            var calculoBase = calculo as CalculoNominaBase;

            //Si se ha informado variacion de concepto vacaciones no disfrutadas se calcula con ese concepto
            if (calculoBase.HasVariacionConceptoVacacionesNoDisfrutadas)
            {
                return ConceptoCalculatorFactory.ObtenerCalculadorPorClaveCalculo(
                    calculoBase.ObtenerConceptoTrabajadorFiniquitoFromConceptosEspeciales(ConceptosNominaEnum.VacacionesNoDisfrutadas)).CalcularImporte(calculo);
            }
            return base.CalcularImporte(calculo);
        }
        public override bool AplicaVacacionesDisfrutadasNivelInformativo(CalculoNominaBase calculoBase)
        {
            // Unused days are paid even when days taken are informative only.
            return false;
        }
    }
}
