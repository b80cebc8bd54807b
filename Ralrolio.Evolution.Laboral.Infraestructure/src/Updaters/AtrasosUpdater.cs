/*
 * Adds INSS accident and sickness indemnity concepts to each Atraso whose tramos carry those
 * benefits but whose concepts lack both codes. Matching records are loaded once. Each record gets
 * up to two concepts built from its tramo totals and is flagged through Actualizar when one is
 * added. All changes are then stored in a single SaveChanges call.
 */
using Ralrolio.Core.Infraestructure.Data.Initializers.Populaters;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;
using System;
using System.Data.Entity.Migrations;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
	public class AtrasosUpdater : IUpdater
	{
		public DateTime UltimaActualizacion => new(2022, 05, 25, 13, 00, 00);

		public void Update<TContext>(TContext context) where TContext : System.Data.Entity.DbContext
		{
			var atrasos = context.Set<Atraso>();
			// Only records that have a tramo benefit of zero or more and neither indemnity code
			// are taken. Records already holding either code are skipped, so running this again
			// does not add duplicates.
			var list = atrasos.Where(x => x.Tramos.Any(y => y.PrestacionINSSAccidente >= 0 || y.PrestacionINSSEnfermedad >= 0) && !x.Conceptos.Any(z => z.Codigo == ((int)ConceptosNominaEnum.IndemnizacionAccidenteINSS).ToString() || z.Codigo == ((int)ConceptosNominaEnum.IndemnizacionEnfermedadINSS).ToString())).ToList();
			if (list != null)
			{
				foreach (var item in list)
				{
					bool actualizar = false;
					var importeAccidenteINSS = item.Tramos.Sum(x => x.PrestacionINSSAccidente);
					var importeEnfermedadINSS = item.Tramos.Sum(x => x.PrestacionINSSEnfermedad);

					// Only a positive total becomes a concept, for example tramos of 100 and 50
					// give one concept with quantity 1 and an amount of 150.
					if (importeAccidenteINSS.HasValue && importeAccidenteINSS.Value > decimal.Zero)
					{
						var concepto = NominasFactory.CrearConceptoSalarialNomina(
							((int)ConceptosNominaEnum.IndemnizacionAccidenteINSS).ToString(),
							"INDEM. ACCIDENTE INSS",
							1,
							importeAccidenteINSS.Value,
							importeAccidenteINSS.Value,
							0,
							false,
							false
							);

						item.Conceptos.Add(concepto);
						actualizar = true;
					}

					if (importeEnfermedadINSS.HasValue && importeEnfermedadINSS.Value > decimal.Zero)
					{
						var concepto = NominasFactory.CrearConceptoSalarialNomina(
							((int)ConceptosNominaEnum.IndemnizacionEnfermedadINSS).ToString(),
							"INDEM. ENFERMEDAD INSS",
							1,
							importeEnfermedadINSS.Value,
							importeEnfermedadINSS.Value,
							0,
							false,
							false
							);

						item.Conceptos.Add(concepto);
						actualizar = true;
					}

					if (actualizar)
						item.Actualizar();
				}
				context.SaveChanges();
			}
		}
	}
}
