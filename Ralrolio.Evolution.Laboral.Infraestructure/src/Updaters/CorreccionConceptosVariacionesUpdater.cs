using Ralrolio.Core.Infraestructure.Data.Initializers.Populaters;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
	/// <summary>
	/// Corrige los datos de Conceptos de las variaciones
	/// </summary>
	public class CorreccionConceptosVariacionesUpdater : IUpdater
	{
		public DateTime UltimaActualizacion
		{
			get
			{
				return new DateTime(2020, 10, 5, 11, 0, 0);
			}
		}

		#region Private Methods

		public void Update<TContext>(TContext context)
			where TContext : DbContext
		{
			CorreccionCoceptosSalarialesMaestrosDuplicados<TContext>(context);
		}

		/// <summary>
		/// Sustituye los dependencies de los coceptos salariales maestros duplicados
		/// </summary>
		/// <typeparam name="TContext"></typeparam>
		/// <param name="context"></param>
		private void CorreccionCoceptosSalarialesMaestrosDuplicados<TContext>(TContext context) where TContext : DbContext
		{
			// Conceptos de variaciones cuyo concepto coincide con alguno de los conceptos maestros duplicados
			var variacionesConceptoSalarialTrabajador = context.Set<VariacionConceptoSalarialTrabajador>()
				.Where(x => x.Concepto != null && (x.Concepto.Codigo == 36
				|| x.Concepto.Codigo == 41
				|| x.Concepto.Codigo == 42))
				.ToList();

			var variacionesCorregidas = new List<VariacionConceptoSalarialTrabajador>();
			var idsVariaciones = variacionesConceptoSalarialTrabajador.Select(x => x.Id).ToList();
			var conceptosSalariales = new List<ConceptoSalarial>();

			// Obtenemos las fichas desde la variación
			var fichas = context.Set<Ficha>().ToList().Where(x => x.Variaciones
				.Any(v => idsVariaciones.Contains(v.Id)))
				.ToList();

			foreach (var variacion in variacionesConceptoSalarialTrabajador)
			{
				// If several fichas hold this variation, only the first one found is used.
				var ficha = fichas.Where(x => x.Variaciones.Any(v => v.Id == variacion.Id)).FirstOrDefault();

				if (ficha != null && ficha.DatosIdentificacion != null && ficha.DatosIdentificacion.ConvenioColectivo != null)
				{
					var conceptoConvenio = ficha.DatosIdentificacion.ConvenioColectivo.ConceptosSalariales.Where(x => x.Codigo == variacion.Concepto.Codigo).FirstOrDefault();
					// A variation is repointed only when its agreement has an item with the same
					// code that is a different record. Otherwise neither the variation nor its
					// item is touched.
					if (conceptoConvenio != null && conceptoConvenio.Id != variacion.Concepto.Id)
					{
						conceptosSalariales.Add(variacion.Concepto);
						variacion.Concepto = conceptoConvenio;
					}
				}
				else if(ficha == null)
				{
					// A variation with no ficha keeps its current item; it is collected here but
					// left out of the removal below.
					conceptosSalariales.Add(variacion.Concepto);
					variacionesCorregidas.Add(variacion);
				}
			}

			// Actualizamos las variaciones
			context.SaveChanges();
			// Duplicates here are the same tracked instance added by several variations. Distinct
			// compares by reference, so each item is listed once.
			conceptosSalariales = conceptosSalariales.Distinct().ToList();
			// Of each code, the item with the lowest Id is kept. For example, with code 36 items
			// of Id 5, 9 and 12, Id 5 stays and 9 and 12 are removed. If a code has no collected
			// items, FirstOrDefault gives null and the matching Remove below does nothing.
			var salarioBase = conceptosSalariales.Where(x => x.Codigo == 36).OrderBy(x => x.Id).FirstOrDefault();
			var valorBruto = conceptosSalariales.Where(x => x.Codigo == 41).OrderBy(x => x.Id).FirstOrDefault();
			var valorNeto = conceptosSalariales.Where(x => x.Codigo == 42).OrderBy(x => x.Id).FirstOrDefault();

			conceptosSalariales.Remove(salarioBase);
			conceptosSalariales.Remove(valorBruto);
			conceptosSalariales.Remove(valorNeto);
			conceptosSalariales.RemoveAll(c => variacionesConceptoSalarialTrabajador.Any(v => v.Concepto == c));
			context.Set<ConceptoSalarial>().RemoveRange(conceptosSalariales);
			// Eliminamos los conceptos con id´s no válidos
			context.SaveChanges();
			
		}

		#endregion
	}
}
