/*
 * Imports master holidays from the base CSV stream and resolves two columns through the context.
 * The column Codigo_Anyo is turned into a Calendario reference and flags the holiday as master,
 * and the column TipoFestivo is turned into a TipoFestivo reference. A row is added only when no
 * stored master holiday has the same date, type and calendar. All additions are then saved
 * together.
 */
namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
	using System;
	using System.Linq;
	using System.Data.Entity;
	using System.Data.Entity.Migrations;
	using System.Linq.Expressions;
	using Ralrolio.Core.Infraestructure.Data.Populaters;
	using Ralrolio.Evolution.Domain.Entities.Maestros;
	using EntityFramework.Utilities.Seeder;
	
	internal class FestivoUpdater : CsvUpdater<Festivo>
	{
	   public DateTime UltimaActualizacion => new DateTime(2024,11,14,10,0,0);

       public override void Update<TContext>(TContext context) 
       {
            foreach (var festivo in Seeder.GetEntitiesFromStream(GetStream(), CustomMappings(context))) 
            {
                // ToList loads every stored Festivo into memory once per CSV row, so the duplicate
                // test runs as LINQ to Objects. Only rows with EsMaestro set count as duplicates,
                // so a non-master holiday on the same date, type and calendar does not block the
                // insert.
                if (context.Set<Festivo>().ToList().Where(f => f.Fecha == festivo.Fecha && f.TipoFestivo !=  null && f.TipoFestivo.Id == festivo.TipoFestivo.Id && f.Calendario != null && f.Calendario.Id == festivo.Calendario.Id && f.EsMaestro == true).FirstOrDefault() == null) 
                {
                    context.Set<Festivo>().AddOrUpdate(festivo);
                }
            }
            try
            {
                context.SaveChanges();
            }
            catch(Exception ex)
            {}
       }
		
		/// <summary>
		/// Each mapping works on the Festivo instance it receives. The helpers set properties on
		/// that object, which is what the seeder keeps, so the reassignment inside the lambda
		/// changes nothing further.
		/// </summary>
		public override CsvColumnMapping<Festivo>[] CustomMappings<TContext>(TContext context) 
        {
            return new CsvColumnMapping<Festivo>[] 
            {
                new CsvColumnMapping<Festivo>("Codigo_Anyo", 
                    (Festivo festivo, object o) => { festivo = AssignCalendario (festivo, o, context); }),
                new CsvColumnMapping<Festivo>("TipoFestivo", 
                    (Festivo festivo, object o) => { festivo = AssignTipoFestivo (festivo, o, context); }),
            };
        }
		
		/// <summary>
		/// Splits the cell on underscores and takes the first part as code and the second as year,
		/// so "X_2025" gives code "X" and year 2025. A cell without an underscore throws
		/// IndexOutOfRangeException, and a non-numeric second part throws FormatException. When no
		/// calendar matches, Calendario becomes null, yet EsMaestro is still set to true.
		/// </summary>
		private Festivo AssignCalendario<TContext>(Festivo festivo, object o, TContext context) where TContext : DbContext
        {
            string valor = o.ToString();
            string[] valores = valor.Split(new[] { '_' });
            string codigo = valores[0];
            int anyo = Convert.ToInt32(valores[1]);
            festivo.Calendario = context.Set<Calendario>().FirstOrDefault(x => x.Codigo == codigo && x.Anyo == anyo);
            festivo.EsMaestro = true;
            return festivo;
        }
		
		/// <summary>
		/// Maps the string codes "0" to "5" to Estatal, Comunitaria, Provincial, Local, Convenio
		/// and Centro. Any other value skips SetTipoFestivo entirely. A known code whose master row
		/// is missing passes null to SetTipoFestivo.
		/// </summary>
		private Festivo AssignTipoFestivo<TContext>(Festivo festivo, object o, TContext context) where TContext : DbContext
        {
            string valor = o.ToString();
            TipoFestivo tipoFestivo = null;
            switch (valor)
            {
                case "0":
                    tipoFestivo = context.Set<TipoFestivo>().FirstOrDefault(x => (int)x.Value == (int)TipoFestivoEnum.Estatal);
                    festivo.SetTipoFestivo(tipoFestivo);
                    break;
                case "1":
                    tipoFestivo = context.Set<TipoFestivo>().FirstOrDefault(x => (int)x.Value == (int)TipoFestivoEnum.Comunitaria);
                    festivo.SetTipoFestivo(tipoFestivo);
                    break;
                case "2":
                    tipoFestivo = context.Set<TipoFestivo>().FirstOrDefault(x => (int)x.Value == (int)TipoFestivoEnum.Provincial);
                    festivo.SetTipoFestivo(tipoFestivo);
                    break;
                case "3":
                    tipoFestivo = context.Set<TipoFestivo>().FirstOrDefault(x => (int)x.Value == (int)TipoFestivoEnum.Local);
                    festivo.SetTipoFestivo(tipoFestivo);
                    break;
                case "4":
                    tipoFestivo = context.Set<TipoFestivo>().FirstOrDefault(x => (int)x.Value == (int)TipoFestivoEnum.Convenio);
                    festivo.SetTipoFestivo(tipoFestivo);
                    break;
                case "5":
                    tipoFestivo = context.Set<TipoFestivo>().FirstOrDefault(x => (int)x.Value == (int)TipoFestivoEnum.Centro);
                    festivo.SetTipoFestivo(tipoFestivo);
                    break;
            }

            return festivo;
        }
		
		/// <summary>
		/// Holidays are keyed on Fecha alone, although the Update override matches on date, type
		/// and calendar itself.
		/// </summary>
		protected override Expression<Func<Festivo, object>> Identifier
		{
			get { return x => x.Fecha; }
		}
	}
}
