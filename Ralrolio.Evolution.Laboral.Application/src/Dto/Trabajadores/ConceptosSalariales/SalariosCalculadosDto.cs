/*
 * Plain holder for computed salary figures, with no base class and no notification. The two
 * monthly values are derived on each read by dividing the annual figure by 12.
 */
namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.ConceptosSalariales
{
    public class SalariosCalculadosDto
    {
        #region Properties

        public decimal SalarioBrutoAnualEstimado { get; set; }
        /// <summary>
        /// Plain decimal division with no rounding. For example 30000 gives 2500, while 10000 gives
        /// 833.333… with full decimal precision.
        /// </summary>
        public decimal SalarioBrutoMensualEstimado { get { return SalarioBrutoAnualEstimado / 12; } }

        public decimal SalarioBrutoAnualParaIRPF { get; set; }
        public decimal SalarioBrutoMensualParaIRPF { get { return SalarioBrutoAnualParaIRPF / 12; } }

        public decimal SalarioBrutoPercibido { get; set; }
        public decimal RetencionesSalarioPercibido { get; set; }
        public decimal DescuentosSegurosSocialesSalarioPercibido { get; set; }
        public decimal RetribucionesPercibidas { get; set; }
        #endregion
    }
}
