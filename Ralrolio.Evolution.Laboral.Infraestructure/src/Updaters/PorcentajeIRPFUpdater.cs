/*
 * Loads IRPF percentage rates from a CSV by delegating all of Update to the CsvUpdater base. It
 * adds only a mapping that parses the Diputacion column into the enum by member name and sets it
 * through SetDiputacion.
 */
using System;
using System.Data.Entity;
using System.Linq.Expressions;
using Ralrolio.Core.Infraestructure.Data.Populaters;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using EntityFramework.Utilities.Seeder;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
    public class PorcentajeIRPFUpdater : CsvUpdater<PorcentajeIRPF>
    {
        public DateTime UltimaActualizacion
        {
            get { return new DateTime(2025, 12, 18, 13, 00, 00); }
        }

        public override void Update<TContext>(TContext context)
        {
            base.Update<TContext>(context);
        }

        /// <summary>
        /// Enum.Parse here is case-sensitive and throws if the cell names no member of
        /// DiputacionEnum.
        /// </summary>
        public override CsvColumnMapping<PorcentajeIRPF>[] CustomMappings<TContext>(TContext context) => new CsvColumnMapping<PorcentajeIRPF>[]
        {
            new CsvColumnMapping<PorcentajeIRPF>("Diputacion", (irpf, o) => irpf.SetDiputacion((DiputacionEnum)Enum.Parse(typeof(DiputacionEnum), o.ToString())))
        };

        /// <summary>
        /// Existing rows are matched by Anyo and Diputacion, so each diputacion keeps its own
        /// rate per year.
        /// </summary>
        protected override Expression<Func<PorcentajeIRPF, object>> Identifier
        {
            get { return x => new { x.Anyo, x.Diputacion }; }
        }
    }
}
