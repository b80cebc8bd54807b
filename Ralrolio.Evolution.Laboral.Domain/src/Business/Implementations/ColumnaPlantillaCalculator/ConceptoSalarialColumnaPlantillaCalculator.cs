/*
 * Sums the payroll amounts in a Sueldo whose concept code equals an integer code, comparing
 * against that integer's decimal string form. Salary lines add their Devengo when it is positive,
 * and their Deduccion otherwise. Company contribution lines add their Aportacion, and other
 * concept types are ignored. The result is zero when the Sueldo or its concepts are null, or when
 * no line matches.
 */
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using System.Collections.Generic;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.ColumnaPlantillaCalculator
{
    public class ConceptoSalarialColumnaPlantillaCalculator : IColumnaPlantillaCalculator
    {
        public int CodigoConcepto { get; set; }
        public Sueldo Sueldo { get; set; }
        public ConceptoSalarialColumnaPlantillaCalculator(int c, Sueldo sueldo)
        {
            CodigoConcepto = c;
            Sueldo = sueldo;
        }

        public decimal Calcular()
        {
            decimal tasa = 0;
            if (Sueldo != null && Sueldo.Conceptos != null)
            {
                // Codigo is a string, so code 5 matches "5" but not "05".
                IList<Concepto> conceptos = Sueldo.Conceptos.ToList().Where(x => x.Codigo == CodigoConcepto.ToString()).ToList();
                if (conceptos != null)
                {

                    foreach (Concepto concepto in conceptos)
                    {
                        if (concepto != null)
                        {
                            if (concepto is ConceptoSalarialNomina)
                            {
                                var conceptoEnNumina = concepto as ConceptoSalarialNomina;
                                // For example, Devengo 0 and Deduccion 12.50 adds 12.50, while
                                // Devengo 100 adds 100 whatever the Deduccion holds. A negative
                                // Devengo also falls back to Deduccion.
                                tasa += conceptoEnNumina.Devengo > 0 ? conceptoEnNumina.Devengo : conceptoEnNumina.Deduccion;
                            }
                            else if (concepto is ConceptoAportacionEmpresa)
                            {
                                var conceptoEnNumina = concepto as ConceptoAportacionEmpresa;
                                tasa += conceptoEnNumina.Aportacion;
                            }
                        }
                    }
                }
            }
            return tasa;
        }


    }
}
