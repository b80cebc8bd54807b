/*
 * Recomputes the prorated amount of extra-pay entries on stored payrolls. The query selects Nomina
 * rows from a fixed year onward whose ImporteProrrata is not negative and that have at least one
 * extra-pay entry with a non-negative ImporteProrrateado and a distribution value of 0. The query
 * is built as an expression tree so that the query provider can translate it. For each loaded
 * payroll, ImporteProrrata is split evenly across its AbonarEnSuPeriodo entries, and the share is
 * written only to entries whose code matches a fixed-amount extra pay in the employee's collective
 * agreement. All changes are saved once at the end.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using Ralrolio.Core.Infraestructure.Data.Initializers.Populaters;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
    /// <summary>
    /// Used to Update Convenios.
    /// </summary>
    public class ImporteProrrataUpdater : IUpdater
    {
        #region Properties

        public DateTime UltimaActualizacion => new DateTime(2020, 11, 18, 11, 0, 0);

        #endregion Properties

        #region Methods

        public void Update<TContext>(TContext context)
            where TContext : DbContext
        {
            this.CorreccionImporteProrrataUpdater<TContext>(context);
        }

        private void CorreccionImporteProrrataUpdater<TContext>(TContext context)
            where TContext : DbContext
        {
            var nominas = context.Set<Nomina>();

            // This is the base filter. Its parameter is reused below so that the combined lambda
            // binds a single Nomina parameter.
            Expression<Func<Nomina, bool>> predicado =
                x => x.FechaInicio.Year >= 2021 &&
                x.ImporteProrrata >= 0;

            var parametroPaga = Expression.Parameter(typeof(DatosCalculoPagaExtra), "y");

            // Picks the two-argument Enumerable.Any overload by matching its signature, because
            // Any has other overloads, and closes it over DatosCalculoPagaExtra. The source is
            // x.DatosCalculoNomina.ImportesPagaExtra, read through getters fetched by reflection
            // including non-public ones. The predicate is y.ImporteProrrateado >= 0 and
            // (int)y.TipoDistribucion == 0. The enum is converted to int so that it can be
            // compared with the int constant.
            var exprCall = Expression.Call(
                typeof(Enumerable).GetMethods().Single(m1 =>
                    m1.Name == "Any" &&
                    m1.IsGenericMethodDefinition &&
                    m1.IsStatic == true &&
                    m1.GetGenericArguments().Length == 1 &&
                    m1.GetParameters().Length == 2 &&
                    m1.ReturnType == typeof(bool) &&
                    m1.GetParameters().Select(p => p.ParameterType).SequenceEqual(
                        new Type[]
                        {
                            typeof(System.Collections.Generic.IEnumerable<>).MakeGenericType(
                                m1.GetGenericArguments()[0]),
                            typeof(Func<,>).MakeGenericType(m1.GetGenericArguments()[0],
                                typeof(bool))
                        })).MakeGenericMethod(typeof(DatosCalculoPagaExtra)),
                new Expression[]
                {
                    Expression.Property(Expression.Property(predicado.Parameters[0],
                        typeof(Sueldo).GetMethod("get_DatosCalculoNomina",
                            System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public |
                            System.Reflection.BindingFlags.NonPublic, null,
                            Type.EmptyTypes, null)),
                        typeof(DatosCalculoNomina).GetMethod("get_ImportesPagaExtra",
                            System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public |
                            System.Reflection.BindingFlags.NonPublic, null,
                            Type.EmptyTypes, null)),
                    Expression.Lambda<Func<DatosCalculoPagaExtra, bool>>(
                        Expression.AndAlso(Expression.GreaterThanOrEqual(Expression.Property(parametroPaga,
                                typeof(DatosCalculoPagaExtra).GetMethod("get_ImporteProrrateado",
                                    System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public |
                                    System.Reflection.BindingFlags.NonPublic, null,
                                    Type.EmptyTypes, null)), Expression.Constant(0m, typeof(decimal))),
                            Expression.Equal(Expression.Convert(
                                        Expression.Property(parametroPaga,
                                            typeof(DatosCalculoPagaExtra).GetMethod("get_TipoDistribucion",
                                                System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public |
                                                System.Reflection.BindingFlags.NonPublic, null,
                                                Type.EmptyTypes, null)), typeof(int)),
                                Expression.Constant(0, typeof(int))
                            )
                        ),
                        parametroPaga)
                });
            
            // Both parts share predicado's parameter. A different parameter instance would leave
            // the Any call's reference unbound and the lambda could not be used.
            var nominasResult = nominas.Where(
                Expression.Lambda<Func<Nomina, bool>>(Expression.AndAlso(predicado.Body, exprCall),
                    predicado.Parameters[0]));

            // ToList runs the query before the loop, so changes made to tracked entities inside it
            // do not overlap an open reader.
            foreach (var nomina in nominasResult.ToList())
            {
                // Guards against a missing calculation record or an empty list before counting
                // entries.
                if (nomina.DatosCalculoNomina != null && nomina.DatosCalculoNomina.ImportesPagaExtra != null && nomina.DatosCalculoNomina.ImportesPagaExtra.Count > 0)
                {
                    // The divisor is the count of these entries, taken before the convenio check
                    // below filters which entries are written.
                    var ImportesPagaExtraPagasNormales = nomina.DatosCalculoNomina.ImportesPagaExtra.Where(x => x.TipoDistribucion == DistribucionPagasExtra.AbonarEnSuPeriodo).ToList();
                    if (ImportesPagaExtraPagasNormales.Count > 0)
                    {
                        foreach (var datosPaga in ImportesPagaExtraPagasNormales)
                        {
                            if (nomina.Ficha.DatosIdentificacion.ConvenioColectivo.PagasExtra.Any(x => x.Codigo == datosPaga.Codigo && x.FormaCalculoPagaExtra == FormaCalculoPagaExtra.ImporteFijo))
                            {
                                // Example: an ImporteProrrata of 300 with three AbonarEnSuPeriodo
                                // entries gives 100 each. If only two of those codes match
                                // fixed-amount pays in the convenio, the third keeps its previous
                                // value and the updated entries total 200.
                                datosPaga.ImporteProrrateado = nomina.ImporteProrrata / ImportesPagaExtraPagasNormales.Count;
                            }
                        }
                    }
                }
            }

            // A single save persists every entry changed across all loaded payrolls. If no payroll
            // matched, nothing is modified.
            context.SaveChanges();
        }

        #endregion Methods
    }
}
