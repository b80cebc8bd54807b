/*
 * Loads PorcentajeCNAE rows from a CSV stream supplied by the base class and inserts those not yet
 * stored. CustomMappings turns the CNAE_CodigoLineaCNAE column into a reference to an existing
 * CNAE line, looked up through the same context. Update then checks each parsed row against the
 * stored CodigoCNAE data, queues the new ones and saves once at the end.
 */
using System;
using System.Data.Entity;
using System.Data.Entity.Migrations;
using System.Linq;
using System.Linq.Expressions;
using Ralrolio.Core.Infraestructure.Data.Populaters;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using EntityFramework.Utilities.Seeder;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
    /// <summary>
    ///     Import CSV data for PorcentajeCNAE.
    /// </summary>
    // Las lineas de los codigoCNAE ya estan cargadas en BD.
    internal class PorcentajeCNAEUpdater : CsvUpdater<PorcentajeCNAE>
    {
        public DateTime UltimaActualizacion => new DateTime(2025, 12, 19, 12, 0, 0);

        public override void Update<TContext>(TContext context)
        {
            var source = GetStream();
            var codigosCNAE = context.Set<CodigoCNAE>();

            // LEER CSV
            var porcentajes = source.GetEntitiesFromStream(CustomMappings(context));

            foreach (var porcentajeCNAE in porcentajes)
            {
                // A row counts as present when the CodigoCNAE of the same year has a line with the
                // same Codigo that already holds a percentage for the row's Anyo; a row whose line
                // was not resolved is treated as new.
                var exists = porcentajeCNAE.LineaCodigoCnae != null && codigosCNAE
                    .Where(c => c.Anyo == porcentajeCNAE.LineaCodigoCnae.CodigoCnae.Anyo)
                    .SelectMany(l => l.LineasCodigoCnae)
                    .Where(l => l.Codigo == porcentajeCNAE.LineaCodigoCnae.Codigo)
                    .SelectMany(p => p.PorcentajesCNAE)
                    .Any(p => p.Anyo == porcentajeCNAE.Anyo);

                if (!exists)
                {
                    // With no identifier expression passed, AddOrUpdate matches on the entity key.
                    context.Set<PorcentajeCNAE>().AddOrUpdate(porcentajeCNAE);
                }
            }

            // Any failure while saving is passed on to the caller, and none of the added rows are
            // kept.
            try
            {
                context.SaveChanges();
            }
            catch (Exception) { throw; }
        }

        public override CsvColumnMapping<PorcentajeCNAE>[] CustomMappings<TContext>(TContext context)
        {
            return new[]
            {
                new CsvColumnMapping<PorcentajeCNAE>("CNAE_CodigoLineaCNAE", (porcentaje, o) =>
                {
                    // The helper sets LineaCodigoCnae on the same object it receives, which is how
                    // the lookup reaches the parsed entity.
                    porcentaje = AssignCodigoLineaCNAE(porcentaje, o, context);
                })
            };
        }

        private PorcentajeCNAE AssignCodigoLineaCNAE<TContext>(PorcentajeCNAE porcentajeCNAE, object o, TContext context)
            where TContext : DbContext
        {
            var codigoCNAEAux = o.ToString();
            int anyoCnae = 0;
            string codigoLinea = string.Empty;

            // An empty value leaves LineaCodigoCnae untouched.
            if (!string.IsNullOrEmpty(codigoCNAEAux))
            {
                // The value needs at least three underscore-separated parts, e.g. A_2009_011 gives
                // year 2009 and line code 011; fewer parts throw IndexOutOfRangeException, and a
                // non-numeric second part throws FormatException.
                var result = codigoCNAEAux.Split('_');
                anyoCnae = Convert.ToInt32(result[1]);
                codigoLinea = result[2];

                var codigosCNAE = context.Set<CodigoCNAE>().Where(x => x.Anyo == anyoCnae).SelectMany(x => x.LineasCodigoCnae);
                var lineasCodigosCNAE = codigosCNAE.Where(x => x.CodigoCnae != null && x.CodigoCnae.Anyo == anyoCnae).ToList();
                // If no line of that year has the code, the reference is set to null.
                porcentajeCNAE.LineaCodigoCnae = lineasCodigosCNAE.Where(x => x.Codigo == codigoLinea).FirstOrDefault();
            }
            return porcentajeCNAE;
        }

        /// <summary>
        /// Rows are identified by their Id.
        /// </summary>
        protected override Expression<Func<PorcentajeCNAE, object>> Identifier
        {
            get { return x => x.Id; }
        }
    }
}
