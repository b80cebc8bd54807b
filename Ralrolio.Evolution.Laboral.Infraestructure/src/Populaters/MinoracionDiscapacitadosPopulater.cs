/*
 * Seeds MinoracionDiscapacitados from CSV using three custom column mappings. One mapping resolves
 * the PorcentajeIRPF from a composite Anyo_Diputacion cell. The other two each append a
 * disability-points entry, built with the value 33 or 65 and the parsed cell, to the same
 * PuntosMinoracionPorPorcentajeDiscapacidad collection.
 */
using System;
using System.Data.Entity;
using System.Linq;
using Ralrolio.Core.Infraestructure.Data.Populaters;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Factories.Maestros;
using EntityFramework.Utilities.Seeder;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Populaters
{
    public class MinoracionDiscapacitadosPopulater : CsvPopulater<MinoracionDiscapacitados>
    {
        public override void PopulateWithAssociateObject<TContext>(TContext context)
        {
            base.PopulateWithAssociateObject<TContext>(context);
        }

        public override CsvColumnMapping<MinoracionDiscapacitados>[] CustomMappings<TContext>(TContext context)
        {
            // Each Puntos cell goes through int.Parse, so an empty or non-numeric cell throws
            // FormatException.
            return new []{
                new CsvColumnMapping<MinoracionDiscapacitados>
                (
                    "Anyo_Diputacion",
                    (minoracionDiscapacitados, o) => minoracionDiscapacitados.PorcentajeIrpf = AssignPorcentajeIrpf(o, context)
                ), 

                new CsvColumnMapping<MinoracionDiscapacitados>
                (
                    "Puntos_33",
                    (minoracionDiscapacitados, o) => minoracionDiscapacitados.PuntosMinoracionPorPorcentajeDiscapacidad.Add(PorcentajeIRPFFactory.CreatePuntosMinoracionPorDiscapacidad(33, int.Parse(o.ToString())))
                ), 

                new CsvColumnMapping<MinoracionDiscapacitados>
                (
                    "Puntos_65",
                    (minoracionDiscapacitados, o) => minoracionDiscapacitados.PuntosMinoracionPorPorcentajeDiscapacidad.Add(PorcentajeIRPFFactory.CreatePuntosMinoracionPorDiscapacidad(65, int.Parse(o.ToString())))
                )
             };
        }

        private static PorcentajeIRPF AssignPorcentajeIrpf<TContext>(object o, TContext context) where TContext : DbContext
        {
            // The cell packs three underscore-separated fields: year, month and a DiputacionEnum
            // member name. For example, "2016_7_" followed by a member name gives anyo 2016 and
            // mes 7.
            var values = o.ToString().Split('_');
            // A cell with fewer than three parts makes the indexing below throw
            // IndexOutOfRangeException.
            var anyo = Convert.ToInt32(values[0]);
            var mes = Convert.ToInt32(values[1]);
            // Enum.Parse is case-sensitive here and throws ArgumentException for a name that is
            // not a DiputacionEnum member.
            DiputacionEnum diputacion = (DiputacionEnum)Enum.Parse(typeof(DiputacionEnum), values[2]);

            // Returns null when no rate matches the year, the starting month and the diputacion.
            // The query hits the database, so unsaved rates are not found.
            return context.Set<PorcentajeIRPF>().FirstOrDefault(x => x.Anyo == anyo && x.MesInicioAplicacion == mes && x.Diputacion == diputacion);
        }
    }
}
