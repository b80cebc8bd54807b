/*
 * Sums the Devengo of the payroll concepts whose collective-agreement concept carries key "26",
 * matching them after parsing each payroll code as an integer.
 */
#region

using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Domain;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;

#endregion

namespace Ralrolio.Evolution.Laboral.Domain.Calculos.CalculadoresAcumuladoIRPF
{
	public class EducacionCentrosAutorizados : BaseCalculoAcumuladoIRPFValor
	{
		public EducacionCentrosAutorizados(IRepositoryFactory repositoryFactory)
		{
			RepositoryFactory = repositoryFactory;
		}

		private IRepositoryFactory RepositoryFactory { get; set; }

		public override decimal? Calcular(Nomina nomina, decimal? porcentajeIRPF = null)
		{
			decimal? importe = 0;

			#region

			IList<int> conceptos26 = nomina.Ficha.DatosIdentificacion.ConvenioColectivo.ConceptosSalariales
				.Where(c => c.OtrasRetribucionesClaveL != null && c.OtrasRetribucionesClaveL.Codigo.Equals("26"))
				.Select(c => c.Codigo)
				.ToList();

			#endregion

			// Sum gives 0 when nothing matches, so the method returns 0 rather than null,
			// unrounded. A non-numeric payroll code makes int.Parse throw FormatException.
			importe = nomina.ConceptosSalariales
				.Where(c => conceptos26.Contains(int.Parse(c.Codigo)))
				.Sum(c => c.Devengo);

			if (!importe.HasValue)
			{
				return null;
			}

			return importe;
		}
	}
}
