/*
 * Reads disability-reduction rows from a CSV through the CsvUpdater base. Each row is either
 * inserted, or used to update the upper income bound of the stored row that shares its IRPF
 * percentage record and lower income bound. The custom mappings resolve the Anyo_Diputacion column
 * to an already stored PorcentajeIRPF, so those rates must be loaded first. They also turn the
 * Puntos_33 and Puntos_65 columns into child point entries. Update makes one SaveChanges call,
 * after the loop.
 */
using System;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using Ralrolio.Core.Infraestructure.Data.Populaters;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Factories.Maestros;
using EntityFramework.Utilities.Seeder;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
    /// <summary>
    /// Loads disability reduction points from CSV. Rows are matched to existing records of their
    /// own table by DesdeRendimientoAnual.
    /// </summary>
    public class MinoracionDiscapacitadosUpdater : CsvUpdater<MinoracionDiscapacitados>
    {
        public DateTime UltimaActualizacion
        {
            get { return new DateTime(2025, 12, 18, 13, 00, 00); }
        }

        public override void Update<TContext>(TContext context)
        {
            // A stored row of another table or year with the same lower bound is not the file's row.
            foreach (MinoracionDiscapacitados minoracion in ReadEntities(context))
            {
                // Capturing the id in a local lets the query compare against a plain value; a row
                // whose IRPF record was not found gives null here.
                int? porcentajeIrpfId = minoracion.PorcentajeIrpf?.Id;
                MinoracionDiscapacitados guardada = context.Set<MinoracionDiscapacitados>().FirstOrDefault(x => x.PorcentajeIrpf.Id == porcentajeIrpfId && x.DesdeRendimientoAnual == minoracion.DesdeRendimientoAnual);
                // Only HastaRendimientoAnual is copied onto a stored row; the points parsed from
                // the file for that row are not merged into it.
                if (guardada == null)
                    context.Set<MinoracionDiscapacitados>().Add(minoracion);
                else
                    guardada.HastaRendimientoAnual = minoracion.HastaRendimientoAnual;
            }
            context.SaveChanges();
        }

        public override CsvColumnMapping<MinoracionDiscapacitados>[] CustomMappings<TContext>(TContext context)
        {
            return new CsvColumnMapping<MinoracionDiscapacitados>[]
            {
                new CsvColumnMapping<MinoracionDiscapacitados>("Anyo_Diputacion", (minoracionDiscapacitados, o) => minoracionDiscapacitados.PorcentajeIrpf = AssignPorcentajeIrpf(o, context)),
                new CsvColumnMapping<MinoracionDiscapacitados>("Puntos_33", (minoracionDiscapacitados, o) => minoracionDiscapacitados.PuntosMinoracionPorPorcentajeDiscapacidad.Add(PorcentajeIRPFFactory.CreatePuntosMinoracionPorDiscapacidad(33, int.Parse(o.ToString())))),
                new CsvColumnMapping<MinoracionDiscapacitados>("Puntos_65", (minoracionDiscapacitados, o) => minoracionDiscapacitados.PuntosMinoracionPorPorcentajeDiscapacidad.Add(PorcentajeIRPFFactory.CreatePuntosMinoracionPorDiscapacidad(65, int.Parse(o.ToString())))),
            };
        }

        /// <summary>
        /// The cell is split on underscores into year, starting month and diputacion, so a value of
        /// the form 2024_1_Name gives year 2024, month 1 and the enum member Name. Fewer than three
        /// parts throws, and FirstOrDefault returns null when no stored rate matches.
        /// </summary>
        private static PorcentajeIRPF AssignPorcentajeIrpf<TContext>(object o, TContext context) where TContext : DbContext
        {
            var param = o.ToString().Split('_');
            var anyo = Convert.ToInt32(param[0]);
            var mes = Convert.ToInt32(param[1]);
            var diputacion = (DiputacionEnum)Enum.Parse(typeof(DiputacionEnum), param[2]);

            return context.Set<PorcentajeIRPF>().FirstOrDefault(x =>
                x.Anyo == anyo &&
                x.MesInicioAplicacion == mes &&
                x.Diputacion == diputacion);
        }

        /// <summary>
        /// Update above matches stored rows with its own query on the IRPF record and lower bound
        /// instead of this key.
        /// </summary>
        protected override Expression<Func<MinoracionDiscapacitados, object>> Identifier
        {
            get { return x => x.DesdeRendimientoAnual; }
        }
    }
}
