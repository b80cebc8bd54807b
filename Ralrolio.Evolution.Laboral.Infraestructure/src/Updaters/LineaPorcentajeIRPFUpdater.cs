/*
 * Turns rows of a CSV file into LineaPorcentajeIRPF records and merges them into the database.
 * CustomMappings gives handlers for the columns: one links each line to a stored PorcentajeIRPF
 * table found by year, month and diputacion, and eleven add a percentage for 0 to 10 children.
 * Update walks the lines that ReadEntities yields and looks each one up by its table's id and
 * lower bound. It adds lines it does not find and saves everything with a single SaveChanges at
 * the end.
 */
using Ralrolio.Core.Infraestructure.Data.Populaters;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Factories.Maestros;
using EntityFramework.Utilities.Seeder;
using System;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
    public class LineaPorcentajeIRPFUpdater : CsvUpdater<LineaPorcentajeIRPF>
    {
        public DateTime UltimaActualizacion { get { return new DateTime(2025, 12, 18, 13, 0, 0); } }

        /// <summary>
        /// A line of the file is the stored line of its own table with the same lower bound, which
        /// takes the file's upper bound; a line its table lacks is added.
        /// </summary>
        public override void Update<TContext>(TContext context)
        {
            foreach (LineaPorcentajeIRPF linea in ReadEntities(context))
            {
                // The id is taken into a local first because a null-propagating operator cannot
                // appear inside the expression-tree lambda below. A line whose table was not found
                // gives null here.
                int? porcentajeIrpfId = linea.PorcentajeIrpf?.Id;
                LineaPorcentajeIRPF guardada = context.Set<LineaPorcentajeIRPF>().FirstOrDefault(x => x.PorcentajeIrpf.Id == porcentajeIrpfId && x.DesdeRetribucionBrutaAnual == linea.DesdeRetribucionBrutaAnual);
                if (guardada == null)
                    context.Set<LineaPorcentajeIRPF>().Add(linea);
                else
                    guardada.HastaRetribucionBrutaAnual = linea.HastaRetribucionBrutaAnual;
            }
            // The lookup above queries the database, so lines added earlier in this loop are not
            // yet visible to it. Two file lines with the same table and lower bound are therefore
            // both added.
            context.SaveChanges();
        }

        public override CsvColumnMapping<LineaPorcentajeIRPF>[] CustomMappings<TContext>(TContext context)
        {
            return new CsvColumnMapping<LineaPorcentajeIRPF>[] 
            {
                new CsvColumnMapping<LineaPorcentajeIRPF>("Anyo_Diputacion", (linea, o) => linea.PorcentajeIrpf = AssignPorcentajeIrpf(o, context)),
                new CsvColumnMapping<LineaPorcentajeIRPF>("Porcentaje0", (linea, o) => linea.PorcentajePorNumeroHijos.Add(PorcentajeIRPFFactory.CreatePorcentajePorNumeroHijos(0, decimal.Parse(o.ToString())))),
                new CsvColumnMapping<LineaPorcentajeIRPF>("Porcentaje1", (linea, o) => linea.PorcentajePorNumeroHijos.Add(PorcentajeIRPFFactory.CreatePorcentajePorNumeroHijos(1, decimal.Parse(o.ToString())))),
                new CsvColumnMapping<LineaPorcentajeIRPF>("Porcentaje2", (linea, o) => linea.PorcentajePorNumeroHijos.Add(PorcentajeIRPFFactory.CreatePorcentajePorNumeroHijos(2, decimal.Parse(o.ToString())))),
                new CsvColumnMapping<LineaPorcentajeIRPF>("Porcentaje3", (linea, o) => linea.PorcentajePorNumeroHijos.Add(PorcentajeIRPFFactory.CreatePorcentajePorNumeroHijos(3, decimal.Parse(o.ToString())))),
                new CsvColumnMapping<LineaPorcentajeIRPF>("Porcentaje4", (linea, o) => linea.PorcentajePorNumeroHijos.Add(PorcentajeIRPFFactory.CreatePorcentajePorNumeroHijos(4, decimal.Parse(o.ToString())))),
                new CsvColumnMapping<LineaPorcentajeIRPF>("Porcentaje5", (linea, o) => linea.PorcentajePorNumeroHijos.Add(PorcentajeIRPFFactory.CreatePorcentajePorNumeroHijos(5, decimal.Parse(o.ToString())))),
                new CsvColumnMapping<LineaPorcentajeIRPF>("Porcentaje6", (linea, o) => linea.PorcentajePorNumeroHijos.Add(PorcentajeIRPFFactory.CreatePorcentajePorNumeroHijos(6, decimal.Parse(o.ToString())))),
                new CsvColumnMapping<LineaPorcentajeIRPF>("Porcentaje7", (linea, o) => linea.PorcentajePorNumeroHijos.Add(PorcentajeIRPFFactory.CreatePorcentajePorNumeroHijos(7, decimal.Parse(o.ToString())))),
                new CsvColumnMapping<LineaPorcentajeIRPF>("Porcentaje8", (linea, o) => linea.PorcentajePorNumeroHijos.Add(PorcentajeIRPFFactory.CreatePorcentajePorNumeroHijos(8, decimal.Parse(o.ToString())))),
                new CsvColumnMapping<LineaPorcentajeIRPF>("Porcentaje9", (linea, o) => linea.PorcentajePorNumeroHijos.Add(PorcentajeIRPFFactory.CreatePorcentajePorNumeroHijos(9, decimal.Parse(o.ToString())))),
                new CsvColumnMapping<LineaPorcentajeIRPF>("Porcentaje10", (linea, o) => linea.PorcentajePorNumeroHijos.Add(PorcentajeIRPFFactory.CreatePorcentajePorNumeroHijos(10, decimal.Parse(o.ToString())))), 
            };
        }

        /// <summary>
        /// Reads the value as year_month_diputacion: "2024_7_2" gives anyo 2024, mes 7 and the
        /// DiputacionEnum member whose value is 2, since Enum.Parse accepts names and numbers.
        /// Fewer than three parts throws IndexOutOfRangeException, and no matching table gives
        /// null.
        /// </summary>
        private static PorcentajeIRPF AssignPorcentajeIrpf<TContext>(object o, TContext context) where TContext : DbContext
        {
            string[] ids = o.ToString().Split('_');
            int anyo = Convert.ToInt32(ids[0]);
            int mes = Convert.ToInt32(ids[1]);
            DiputacionEnum diputacion = (DiputacionEnum)Enum.Parse(typeof(DiputacionEnum), ids[2]);

            return context.Set<PorcentajeIRPF>().FirstOrDefault(x => x.Anyo == anyo && x.MesInicioAplicacion == mes && x.Diputacion == diputacion);
        }

        protected override Expression<Func<LineaPorcentajeIRPF, object>> Identifier
        {
            get
            {
                // Update does not match lines by this key: a lower bound alone would take a line
                // of another table or year for the file's line.
                return x => x.DesdeRetribucionBrutaAnual;
            }
        }
    }
}
