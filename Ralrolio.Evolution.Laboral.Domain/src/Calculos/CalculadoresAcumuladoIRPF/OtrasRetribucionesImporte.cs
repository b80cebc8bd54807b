/*
 * Sums the Devengo of payroll concepts whose collective-agreement concept has a key other than
 * "01", "05", "24", "25" or "26" and is marked as not paid in kind. Keys "01", "25" and "26" are
 * the ones totalled by DietasGastosViajes, PrimerCicloEducacionInfantil and
 * EducacionCentrosAutorizados. Concepts are matched by parsing each payroll code as an integer, so
 * a non-numeric code throws FormatException.
 */
#region

using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Domain;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;

#endregion

namespace Ralrolio.Evolution.Laboral.Domain.Calculos.CalculadoresAcumuladoIRPF
{
    public class OtrasRetribucionesImporte : BaseCalculoAcumuladoIRPFValor
    {
        public OtrasRetribucionesImporte(IRepositoryFactory repositoryFactory)
        {
            RepositoryFactory = repositoryFactory;
        }

        private IRepositoryFactory RepositoryFactory { get; set; }

        public override decimal? Calcular(Nomina nomina, decimal? porcentajeIRPF = null)
        {
            decimal? importe = null;

            #region

            IList<int> conceptosL = nomina.Ficha.DatosIdentificacion.ConvenioColectivo.ConceptosSalariales
                .Where(c => c.OtrasRetribucionesClaveL != null &&
                            !c.OtrasRetribucionesClaveL.Codigo.Equals("01") &&
                            !c.OtrasRetribucionesClaveL.Codigo.Equals("05") &&
                            !c.OtrasRetribucionesClaveL.Codigo.Equals("24") &&
                            !c.OtrasRetribucionesClaveL.Codigo.Equals("25") &&
                            !c.OtrasRetribucionesClaveL.Codigo.Equals("26") &&
                            (c.PagoEnEspecie.HasValue && (!c.PagoEnEspecie.HasValue || !c.PagoEnEspecie.Value)))
                .Select(c => c.Codigo)
                .ToList();

            #endregion

            IList<ConceptoSalarialNomina> conceptosSalariales = nomina.ConceptosSalariales
                .Where(c => conceptosL.Contains(int.Parse(c.Codigo)))
                .ToList();

            // With no matching concept the result stays null rather than becoming 0, and a matched
            // total is returned unrounded.
            if (conceptosSalariales != null && conceptosSalariales.Count > 0)
            {
                importe = conceptosSalariales.Sum(x => x.Devengo);

                return importe;
            }

            return importe;
        }
    }
}
