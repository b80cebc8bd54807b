/*
 * Adjusts 2023 salaries for the MEI contribution concepts. Update loads every Sueldo whose
 * FechaInicio falls in 2023 and processes each one that has a Trabajador and a Ficha and for which
 * EsFormacion returns false. For each such salary it first raises the rates of concepts 400, 410,
 * 601 and 609 where their paired MEI concept appears more than once. It then deletes the extra
 * copies of those MEI concepts and calls Actualizar. A single SaveChanges at the end persists
 * everything.
 */
using System;
using System.Data.Entity;
using System.Linq;
using Ralrolio.Core.Infraestructure.Data.Initializers.Populaters;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
    public class ConceptosMEIUpdater : IUpdater
	{
		#region IUpdater Members

		public DateTime UltimaActualizacion
		{
			get { return new DateTime(2023, 4, 18, 9, 11, 0); }
		}

		public void Update<TContext>(TContext context) where TContext : DbContext
		{
			// The filter uses only the start year, so salaries that start before 2023 are not
			// loaded.
			var toRecalcularSueldos = context.Set<Sueldo>().Where(x => x.FechaInicio.Year == 2023).ToList();

			foreach (var sueldo in toRecalcularSueldos)
			{
				// UpdateSueldoMEI must run before EliminarConceptosMEIRepetidos: it looks for more
				// than one 430, 431, 615 or 616, and after the removal each code appears at most
				// once, so no rate would be raised.
				if (sueldo.Trabajador != null && sueldo.Ficha != null && !sueldo.Trabajador.EsFormacion(sueldo.Ficha ))
				{
					// Aumenta las cantidades de imputación y el concepto de salario ss
					UpdateSueldoMEI(sueldo);

					// Puede ser que en algunos sueldos haya los dos conceptos MEI actualizados, borramos el sobrante
					EliminarConceptosMEIRepetidos(sueldo);
					
					// Recalcular las cotizaciones y actualizar el registro
					sueldo.Actualizar();
				}
			}

			// One SaveChanges persists the changed and removed concepts of every processed salary
			// together.
			context.SaveChanges();
		}

		/// <summary>
		/// Keeps the first occurrence of each code, in the order of sueldo.Conceptos, and removes
		/// the rest; with three 430 concepts, indices 1 and 2 are removed.
		/// </summary>
		private void EliminarConceptosMEIRepetidos(Sueldo sueldo)
		{
			// The matches are copied with ToList before any Remove, so removing from
			// sueldo.Conceptos does not disturb the lists being indexed.
			var mei_430 = sueldo.Conceptos.Where(x => x.Codigo == "430").ToList();
			var mei_431 = sueldo.Conceptos.Where(x => x.Codigo == "431").ToList();
			var apor_615 = sueldo.Conceptos.Where(x => x.Codigo == "615").ToList();
			var apor_616 = sueldo.Conceptos.Where(x => x.Codigo == "616").ToList();

			if (mei_430.Count() > 1)
			{
				for (int i = 1; i < mei_430.Count(); i++)
				{
					sueldo.Conceptos.Remove(mei_430[i]);
				}
			}
			if (mei_431.Count() > 1)
			{
				for (int i = 1; i < mei_431.Count(); i++)
				{
					sueldo.Conceptos.Remove(mei_431[i]);
				}
			}
			if (apor_615.Count() > 1)
			{
				for (int i = 1; i < apor_615.Count(); i++)
				{
					sueldo.Conceptos.Remove(apor_615[i]);
				}
			}
			if (apor_616.Count() > 1)
			{
				for (int i = 1; i < apor_616.Count(); i++)
				{
					sueldo.Conceptos.Remove(apor_616[i]);
				}
			}
		}

		/// <summary>
		/// Raises a base concept's rate by one step and recomputes its amount, but only when the
		/// paired MEI concept is duplicated: 400 with 430, 410 with 431, 601 with 615 and 609 with
		/// 616.
		/// </summary>
		private void UpdateSueldoMEI(Sueldo sueldo)
		{
			foreach (var conceptoExistente in sueldo.Conceptos)
			{
				// Concepts with a Cantidad below 0.1 fail this guard and keep their values.
				if (conceptoExistente.Codigo == "400"
					&& conceptoExistente is ConceptoSalarialNomina
					&& (conceptoExistente as ConceptoSalarialNomina).Cantidad >= 0.1m)
				{
					// Operaciones para actualizar el 400 si hay más de un 430
					if (sueldo.Conceptos.Count(x => x.Codigo == "430") > 1)
					{
						var conceptoCreado = conceptoExistente as ConceptoSalarialNomina;
						conceptoCreado.Cantidad += 0.1m;
						// Example: Importe 1234.56 with Cantidad 0.6 raised to 0.7 gives 1234.56 ×
						// 0.7 / 100 = 8.64192, rounded to 8.64.
						conceptoCreado.Deduccion = decimal.Round(conceptoCreado.Importe * conceptoCreado.Cantidad / 100, 2, MidpointRounding.AwayFromZero);
					}					
				}

				if (conceptoExistente.Codigo == "410"
					&& conceptoExistente is ConceptoSalarialNomina
					&& (conceptoExistente as ConceptoSalarialNomina).Cantidad >= 0.1m)
				{
					// Operaciones para actualizar el 410 si hay más de un 431
					if (sueldo.Conceptos.Count(x => x.Codigo == "431") > 1)
					{
						var conceptoCreado = conceptoExistente as ConceptoSalarialNomina;
						conceptoCreado.Cantidad += 0.1m;
						conceptoCreado.Deduccion = decimal.Round(conceptoCreado.Importe * conceptoCreado.Cantidad / 100, 2, MidpointRounding.AwayFromZero);
					}
				}

				// The employer-side concepts step by 0.05 instead of 0.1 and need a Porcentaje of
				// at least 0.05.
				if (conceptoExistente.Codigo == "601"
					&& conceptoExistente is ConceptoAportacionEmpresa
					&& (conceptoExistente as ConceptoAportacionEmpresa).Porcentaje >= 0.05m)
				{
					// Operaciones para actualizar el 601 si hay más de un 615
					if (sueldo.Conceptos.Count(x => x.Codigo == "615") > 1)
					{
						var conceptoCreado = conceptoExistente as ConceptoAportacionEmpresa;
						conceptoCreado.Porcentaje += 0.05m;
						// Example: Base 2000 with Porcentaje 23.6 raised to 23.65 gives 2000 ×
						// 23.65 / 100 = 473.00.
						conceptoCreado.Aportacion = decimal.Round(conceptoCreado.Base * conceptoCreado.Porcentaje / 100, 2, MidpointRounding.AwayFromZero);
					}					
					
				}

				if (conceptoExistente.Codigo == "609"
					&& conceptoExistente is ConceptoAportacionEmpresa
					&& (conceptoExistente as ConceptoAportacionEmpresa).Porcentaje >= 0.05m)
				{
					// Operaciones para actualizar el 609 si hay más de un 616
					if (sueldo.Conceptos.Count(x => x.Codigo == "616") > 1)
					{
						var conceptoCreado = conceptoExistente as ConceptoAportacionEmpresa;
						conceptoCreado.Porcentaje += 0.05m;
						conceptoCreado.Aportacion = decimal.Round(conceptoCreado.Base * conceptoCreado.Porcentaje / 100, 2, MidpointRounding.AwayFromZero);
					}
				}
			}
		}
		#endregion
	}
}
