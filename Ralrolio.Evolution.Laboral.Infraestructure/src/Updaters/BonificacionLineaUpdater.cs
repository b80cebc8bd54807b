/*
 * Merges bonificación lines read from the CSV stream given by GetStream into the existing
 * Bonificacion records. Each parsed line is attached to the Bonificacion with the same Codigo
 * unless that record already has a line with the same Codigo and Linea. Lines with no matching
 * Bonificacion are dropped. A progress message is shown while this runs and cleared afterwards.
 */
using Ralrolio.Core.Infraestructure.CrossCuting.Messages;
using Ralrolio.Core.Infraestructure.Data.Populaters;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using EntityFramework.Utilities.Seeder;
using System;
using System.Data.Entity;
using System.Data.Entity.Migrations;
using System.Linq;
using System.Linq.Expressions;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
	internal class BonificacionLineaUpdater : CsvUpdater<BonificacionLinea>
	{
		public DateTime UltimaActualizacion => new(2025, 11, 15, 11, 00, 00);

		public override void Update<TContext>(TContext context)
		{
			Ralrolio.Core.Infraestructure.CrossCuting.Messages.PublisherInicioViewMessage.Send("Actualizando lineas de bonificaciones...");

			var bonificacionLineasSet = context.Set<BonificacionLinea>();
			var bonificacionesSet = context.Set<Bonificacion>();

			foreach (var item in EntityFramework.Utilities.Seeder.Seeder.GetEntitiesFromStream<BonificacionLinea>(GetStream(), CustomMappings(context)))
			{
				var bonificacion = bonificacionesSet.Where(x => x.Codigo == item.Codigo).FirstOrDefault();
				BonificacionLinea? bonificacionLinea = null;
				if (bonificacion != null)
				{
					if (bonificacion.LineasBonificacion != null)
						bonificacionLinea = bonificacion.LineasBonificacion.Where(c => c.Codigo == item.Codigo && c.Linea == item.Linea).FirstOrDefault();
					// Adding only the missing Codigo and Linea pairs keeps reruns from duplicating
					// lines.
					if (bonificacionLinea == null)
					{
						bonificacion.AddLineaBonificacion(item);
						bonificacionesSet.AddOrUpdate(bonificacion);
					}
				}
			}

			try
			{
				// Any save failure is passed on to the caller, so the update does not end quietly
				// when nothing was stored.
				context.SaveChanges();
			}
			catch (Exception)
			{
				throw;
			}
			finally
			{
				// This runs on success and on failure alike, so the progress message is cleared
				// either way.
				PublisherInicioViewMessage.Send(string.Empty);
			}
		}

		protected override Expression<Func<BonificacionLinea, object>> Identifier
		{
			get { return x => x.Codigo; }
		}
	}
}
