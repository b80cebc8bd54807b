/*
 * Reads the embedded seed CSV through the CsvUpdater base into a map from salary concept code to
 * CRA code. For each pair it looks up the ConceptoCRA by that code and assigns it only to concepts
 * with that Codigo whose ConceptoCRA is still null, so links already set are kept. One SaveChanges
 * at the end commits every change.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.IO;
using System.Linq;
using Ralrolio.Core.Infraestructure.Data.Populaters;
using EntityFramework.Utilities.Seeder;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
    /// <summary>
    /// Gives the salary concepts that have no CRA code the one the ConceptoCRA column of
    /// ConceptosSalariales.csv names for their Codigo.
    /// </summary>
    public class ConceptosCRAEnConceptosSalarialesUpdater : CsvUpdater<ConceptoSalarial>
    {
        public DateTime UltimaActualizacion => new DateTime(2025, 2, 13, 10, 0, 0);

        protected override string ResourceName => "Ralrolio.Evolution.Laboral.Infraestructure.Data.CSV.ConceptosSalariales.csv";

        /// <summary>
        /// Salary concept code -> CRA code, as the seed file pairs them.
        /// </summary>
        public Dictionary<int, string> GetCRAVsConceptoSalarial()
        {
            var cras = new List<KeyValuePair<ConceptoSalarial, string>>();
            using (Stream stream = GetStream())
            {
                CsvEntityReader.Read(stream, new CsvColumnMapping<ConceptoSalarial>("ConceptoCRA", (concepto, o) =>
                {
                    // Null or empty cells are skipped, so a row without a CRA code never enters
                    // the map.
                    if (o != null && !string.IsNullOrEmpty(o.ToString()))
                        cras.Add(new KeyValuePair<ConceptoSalarial, string>(concepto, o.ToString()));
                }));
            }
            // Duplicate concept codes keep the first CRA value in file order; e.g. two rows for
            // Codigo 5 with CRA "A" then "B" give 5 -> "A".
            return cras.GroupBy(x => x.Key.Codigo).ToDictionary(g => g.Key, g => g.First().Value);
        }

        public override void Update<TContext>(TContext context)
        {
            foreach (var cra in GetCRAVsConceptoSalarial())
            {
                var conceptoCRA = context.Set<ConceptoCRA>().FirstOrDefault(x => x.Codigo == cra.Value);
                // A CRA code with no matching ConceptoCRA in the database is skipped, leaving
                // those concepts unlinked.
                if (conceptoCRA == null) continue;

                // ToList materializes the concepts before they are changed inside the loop.
                foreach (var concepto in context.Set<ConceptoSalarial>().Where(x => x.Codigo == cra.Key && x.ConceptoCRA == null).ToList())
                {
                    concepto.ConceptoCRA = conceptoCRA;
                }
            }

            context.SaveChanges();
        }
    }
}
