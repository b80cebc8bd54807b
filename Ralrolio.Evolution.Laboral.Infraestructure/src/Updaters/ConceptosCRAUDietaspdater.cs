/*
 * Reassigns the CRA concept of agreement salary concepts that are paid as allowances. It loads
 * every Convenio and six ConceptoCRA rows by code, then walks each agreement's salary concepts.
 * Concepts marked as taxed under IRPF are skipped, and only those whose OtrasRetribucionesClaveL
 * code is "01" go on. For each of those it picks one CRA from the concept's allowance flags, and
 * AgregarCRA makes the assignment.
 */
using System;
using System.Data.Entity;
using System.Linq;
using Ralrolio.Core.Infraestructure.Data.Initializers.Populaters;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
	public class ConceptosCRAUDietaspdater : IUpdater
	{
		#region IUpdater Members

		/// <summary>
		/// Fixed timestamp, the same value on every read.
		/// </summary>
		public DateTime UltimaActualizacion
		{
			get { return new DateTime(2025, 4, 11, 10, 0, 0); }
		}

		public void Update<TContext>(TContext context) where TContext : DbContext
		{
			// Materializing the agreements with ToList means the loop runs over an in-memory list
			// rather than an open query.
			var convenios = context.Set<Convenio>().ToList();

			// FirstOrDefault yields null when a code is missing, and AgregarCRA then leaves the
			// concepts that would take that code unchanged.
			var cra_0042 = context.Set<ConceptoCRA>().FirstOrDefault(x => x.Codigo == "0042");
			var cra_0043 = context.Set<ConceptoCRA>().FirstOrDefault(x => x.Codigo == "0043");
			var cra_0044 = context.Set<ConceptoCRA>().FirstOrDefault(x => x.Codigo == "0044");
			var cra_0045 = context.Set<ConceptoCRA>().FirstOrDefault(x => x.Codigo == "0045");
			var cra_0046 = context.Set<ConceptoCRA>().FirstOrDefault(x => x.Codigo == "0046");
			var cra_0050 = context.Set<ConceptoCRA>().FirstOrDefault(x => x.Codigo == "0050");

			foreach (var convenio in convenios)
			{
				// Buscar conceptos NO sujetos a IRPF y de tipo dietas
				foreach (var conceptoConvenio in convenio.ConceptosSalariales)
				{
					// A null TributaIRPF counts as not taxed, so such concepts continue to the
					// checks below.
					if (conceptoConvenio.TributaIRPF.HasValue && conceptoConvenio.TributaIRPF.Value) continue; // Sujetos a IRPF no bonificables en CRA
					if (conceptoConvenio.OtrasRetribucionesClaveL != null && conceptoConvenio.OtrasRetribucionesClaveL.Codigo == "01")
					{
						// The flags are tested in this order and the first true one wins: a
						// concept flagged both for overnight stay in Spain and for kilometraje
						// gets 0043.
						if (conceptoConvenio.DietaPernoctacionEspaña.HasValue && conceptoConvenio.DietaPernoctacionEspaña.Value)
						{
							// CRA 0043: DIETA PERNOCTACION DENTRO DE ESPAÑA
							AgregarCRA(conceptoConvenio, cra_0043, context);
						}
						else if (conceptoConvenio.DietaSinPernoctacionEspaña.HasValue && conceptoConvenio.DietaSinPernoctacionEspaña.Value)
						{
							// CRA 0045: DIETA SIN PERNOCTACION
							AgregarCRA(conceptoConvenio, cra_0045, context);
							
						}
						else if (conceptoConvenio.DietaPernoctacionExtranjero.HasValue && conceptoConvenio.DietaPernoctacionExtranjero.Value)
						{
							// CRA 0044: DIETA PERNOCTACION DENTRO DE EXTRANJERO
							AgregarCRA(conceptoConvenio, cra_0044, context);
						}
						else if (conceptoConvenio.DietaSinPernoctacionExtranjero.HasValue && conceptoConvenio.DietaSinPernoctacionExtranjero.Value)
						{
							//CRA 0046: DIETA SIN PERNOCTACION
							AgregarCRA(conceptoConvenio, cra_0046, context);
						} 
						else if (conceptoConvenio.Kilometraje.HasValue && conceptoConvenio.Kilometraje.Value)
						{
							// CRA 0050: KILOMETRAJE -DIETAS LOCOMOCION USO VEHÍCULO PROPIO
							AgregarCRA(conceptoConvenio, cra_0050, context);
						}
						else
						{
							// Allowance concepts with none of the five flags set fall back to CRA
							// 0042.
							AgregarCRA(conceptoConvenio, cra_0042, context);
						}
					}
				}
			}
		}

		/// <summary>
		/// Replaces the concept's CRA only when the concept already has one and the target was
		/// found; a concept with no CRA yet, or a null target, is left as it is.
		/// </summary>
		private void AgregarCRA(ConceptoSalarialConvenio cs, ConceptoCRA codigoCRA, DbContext context)
		{
			// Actualizar la relación con el cra
			if (cs != null && cs.ConceptoCRA != null && codigoCRA != null)
			{
				cs.ConceptoCRA = codigoCRA;
			}
		}

		#endregion

		
	}
}
