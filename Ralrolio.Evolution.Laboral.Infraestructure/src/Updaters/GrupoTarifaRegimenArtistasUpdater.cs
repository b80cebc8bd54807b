/*
 * Imports yearly rate-group rows for the artists regime through the unchanged base CSV update. The
 * single custom column Regimen_Id is translated from a numeric code into a Regimen master row,
 * looked up in the same context.
 */
namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
	using System;
	using System.Data.Entity;
	using System.Linq;
	using System.Linq.Expressions;
	using Ralrolio.Core.Infraestructure.Data.Populaters;
	using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
	using EntityFramework.Utilities.Seeder;
	
	internal class GrupoTarifaRegimenArtistasUpdater : CsvUpdater<GrupoTarifaRegimenArtistas>
	{
	   public DateTime UltimaActualizacion => new DateTime(2025,12,18,14,0,0);

       public override void Update<TContext>(TContext context) 
       {
            // Adds no behaviour of its own, so the import rules are those of the base CsvUpdater.
            base.Update (context);
       }

		public override CsvColumnMapping<GrupoTarifaRegimenArtistas>[] CustomMappings<TContext>(TContext context) 
        {
            // The delegate takes the item by ref. Because the helper returns that same instance,
            // writing it back to item leaves the reference unchanged.
            return new CsvColumnMapping<GrupoTarifaRegimenArtistas>[] 
            {
                new CsvColumnMapping<GrupoTarifaRegimenArtistas>("Regimen_Id", 
                    (ref GrupoTarifaRegimenArtistas item, object o) => { item = AssignGrupoTarifaRegimen (ref item, o, context); }),
            };
        }

        private static GrupoTarifaRegimenArtistas AssignGrupoTarifaRegimen<TContext>(ref GrupoTarifaRegimenArtistas grupoTarifa, object o, TContext context) where TContext : DbContext
        {
            // Codes are compared as exact strings, so "01" or " 1" match no case. Unlisted codes
            // such as "4" leave Regimen as it was. A listed code with no stored master row sets
            // Regimen to null.
            switch (o.ToString())
            {
                case "1":
                    grupoTarifa.Regimen = context.Set<Regimen>().FirstOrDefault(x => (int)x.Value == (int)RegimenEnum.General);
                    break;
                case "2":
                    grupoTarifa.Regimen = context.Set<Regimen>().FirstOrDefault(x => (int)x.Value == (int)RegimenEnum.Artistas);
                    break;
                case "3":
                    grupoTarifa.Regimen = context.Set<Regimen>().FirstOrDefault(x => (int)x.Value == (int)RegimenEnum.Taurinos);
                    break;
                case "9":
                    grupoTarifa.Regimen = context.Set<Regimen>().FirstOrDefault(x => (int)x.Value == (int)RegimenEnum.EmpleadosHogar);
                    break;
                case "11":
                    grupoTarifa.Regimen = context.Set<Regimen>().FirstOrDefault(x => (int)x.Value == (int)RegimenEnum.Agrario);
                    break;
                case "13":
                    // Code 13 takes the first Regimen whose value is Mar, whatever its
                    // GrupoCotizacion.
                    grupoTarifa.Regimen = context.Set<Regimen>().FirstOrDefault(x => (int)x.Value == (int)RegimenEnum.Mar);
                    break;
            }
            return grupoTarifa;
        }
		
		protected override Expression<Func<GrupoTarifaRegimenArtistas, object>> Identifier
		{
			// Rows are identified by Anyo.
			get { return x => x.Anyo; }
		}
	}
}
