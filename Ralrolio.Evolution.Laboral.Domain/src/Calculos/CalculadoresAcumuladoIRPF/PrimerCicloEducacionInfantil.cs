/*
 * Sums the Devengo of the payroll concepts whose collective-agreement concept carries key "25",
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
	public class PrimerCicloEducacionInfantil : BaseCalculoAcumuladoIRPFValor
	{
		public PrimerCicloEducacionInfantil(IRepositoryFactory repositoryFactory)
		{
			RepositoryFactory = repositoryFactory;
		}

		private IRepositoryFactory RepositoryFactory { get; set; }

		public override decimal? Calcular(Nomina nomina, decimal? porcentajeIRPF = null)
		{
			decimal? importe = 0;

			#region

			IList<int> conceptos25 = nomina.Ficha.DatosIdentificacion.ConvenioColectivo.ConceptosSalariales
				.Where(c => c.OtrasRetribucionesClaveL != null && c.OtrasRetribucionesClaveL.Codigo.Equals("25"))
				.Select(c => c.Codigo)
				.ToList();

			#endregion

			// Example: two key "25" concepts of 60 and 40 give 100, returned unrounded. With no
			// match, Sum yields 0, so the result is 0 rather than null.
			importe = nomina.ConceptosSalariales
				.Where(c => conceptos25.Contains(int.Parse(c.Codigo)))
				.Sum(c => c.Devengo);

			if (!importe.HasValue)
			{
				return null;
			}

			return importe;
		}
	}
}
