/*
 * Seeds PorcentajeIRPFPorNumeroHijos rows from a CSV resource and links each row to a line of a
 * PorcentajeIRPF that is already stored. The mappings build a temporary line and parent, and fill
 * the parent's year and diputacion from the CSV. They then replace that parent with the stored one
 * and pick its line by number, so each mapping relies on what the earlier ones set.
 */
namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Populaters
{
    using System;
    using System.Linq;
    using Ralrolio.Core.Infraestructure.Data.Populaters;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
    using Ralrolio.Evolution.Laboral.Domain.Factories.Maestros;
    using EntityFramework.Utilities.Seeder;

    public class PorcentajeIRPFPorNumeroHijosPopulater : CsvPopulater<Domain.Entities.Maestros.PorcentajeIRPFPorNumeroHijos>
    {
        public override void Populate<TContext>(TContext context)
        {
            context.SeedFromResource(
                ResourceName,
                x => x.Id,
                CustomMappings(context)
                );
            // The seeded rows are written to the database only when SaveChanges runs.
            context.SaveChanges();
        }

        public override CsvColumnMapping<PorcentajeIRPFPorNumeroHijos>[] CustomMappings<TContext>(TContext context)
        {
            return new[] {
                new CsvColumnMapping<Domain.Entities.Maestros.PorcentajeIRPFPorNumeroHijos>("",
                    (hijos, o) => hijos.LineaPorcentajeIrpf = PorcentajeIRPFFactory.CreateLineaPorcentajeIRPF()),
                new CsvColumnMapping<Domain.Entities.Maestros.PorcentajeIRPFPorNumeroHijos>("",
                    (hijos, o) => hijos.LineaPorcentajeIrpf.PorcentajeIrpf = PorcentajeIRPFFactory.CreatePorcentajeIRPF(DateTime.Now.Year, 1)),
                new CsvColumnMapping<Domain.Entities.Maestros.PorcentajeIRPFPorNumeroHijos>("Anyo",
                    (hijos, o) => hijos.LineaPorcentajeIrpf.PorcentajeIrpf.Anyo = int.Parse(o.ToString())),
                new CsvColumnMapping<Domain.Entities.Maestros.PorcentajeIRPFPorNumeroHijos>("Diputacion",
                    (hijos, o) => hijos.LineaPorcentajeIrpf.PorcentajeIrpf.SetDiputacion((DiputacionEnum) Enum.Parse(typeof (DiputacionEnum), o.ToString()))),
                new CsvColumnMapping<Domain.Entities.Maestros.PorcentajeIRPFPorNumeroHijos>("",
                    (hijos, o) => {
                        // When no stored record matches both values, FirstOrDefault makes the
                        // parent null.
                        hijos.LineaPorcentajeIrpf.PorcentajeIrpf = context.Set<PorcentajeIRPF>()
                            .FirstOrDefault(x => x.Anyo == hijos.LineaPorcentajeIrpf.PorcentajeIrpf.Anyo
                                                     && (int)x.Diputacion == (int)hijos.LineaPorcentajeIrpf.PorcentajeIrpf.Diputacion);
                    }),
                new CsvColumnMapping<Domain.Entities.Maestros.PorcentajeIRPFPorNumeroHijos>("NumeroLinea",
                    (hijos, o) => hijos.LineaPorcentajeIrpf = hijos.LineaPorcentajeIrpf.PorcentajeIrpf.Lineas
                    .ElementAtOrDefault(int.Parse(o.ToString()) - 1))
            };
        }
    }
}
