/*
 * Fills the report sections of a pay register DTO and computes an annualizing factor for a payroll
 * or extra-pay receipt. RellenarRegistroRetributivo reads only from the DTO it receives and writes
 * each aggregate back into that DTO's properties, using two DTO methods that take a grouping type,
 * a selector and, in some calls, a filter on the concept type. GetFactorAnualizado stands apart:
 * it returns a decimal multiplier from a receipt and its accrual period, with 1 as the fallback.
 */
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Application;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Domain;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using System;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        /// <summary>
        /// Static, so it uses no service state; all inputs come from the DTO. Each property is
        /// assigned from a fresh call, and the four groupings (GrupoTarifa, PuestoTrabajo,
        /// CategoriaProfesional, Valor) are handled the same way in every block.
        /// </summary>
        private static void RellenarRegistroRetributivo(RegistroRetributivoDto registroRetributivo)
        {
            // General information is derived by the DTO from its own data before any grouped
            // section is filled.
            registroRetributivo.InformacionGeneral = registroRetributivo.GetInformacionGeneral();

            // Totals per grouping: the selector is the grouping field alone and no concept filter
            // is passed, so every concept type counts toward its group.
            registroRetributivo.RetribucionesTotalesGrupoTarifa = registroRetributivo.GetRetribucionGroup(TipoAgrupacionEnum.GrupoTarifa, x => x.GrupoTarifa);
            registroRetributivo.RetribucionesTotalesPuestoTrabajo = registroRetributivo.GetRetribucionGroup(TipoAgrupacionEnum.PuestoTrabajo, x => x.PuestoTrabajo);
            registroRetributivo.RetribucionesTotalesCategoriaProfesional = registroRetributivo.GetRetribucionGroup(TipoAgrupacionEnum.CategoriaProfesional, x => x.CategoriaProfesional);
            registroRetributivo.RetribucionesTotalesValor = registroRetributivo.GetRetribucionGroup(TipoAgrupacionEnum.Valor, x => x.Valor);

            // Detail tables: the selector appends Descripcion to the grouping field, so one group
            // is split into separate rows per description.
            registroRetributivo.RetribucionesGrupoTarifa = registroRetributivo.GetRetribucionGroup(TipoAgrupacionEnum.GrupoTarifa, x => x.GrupoTarifa + x.Descripcion);
            registroRetributivo.RetribucionesPuestoTrabajo = registroRetributivo.GetRetribucionGroup(TipoAgrupacionEnum.PuestoTrabajo, x => x.PuestoTrabajo + x.Descripcion);
            registroRetributivo.RetribucionesCategoriaProfesional = registroRetributivo.GetRetribucionGroup(TipoAgrupacionEnum.CategoriaProfesional, x => x.CategoriaProfesional + x.Descripcion);
            registroRetributivo.RetribucionesValor = registroRetributivo.GetRetribucionGroup(TipoAgrupacionEnum.Valor, x => x.Valor + x.Descripcion);

            // The average chart selector adds TipoConcepto to the grouping field, which keeps
            // salary, salary complements and other concept types apart within each group.
            registroRetributivo.GraficaMediaGrupoTarifa = registroRetributivo.GetGraficaRetribucionMediaGroup(TipoAgrupacionEnum.GrupoTarifa, x => x.GrupoTarifa + x.TipoConcepto);
            // The selector here is only the grouping field, and the filter keeps Salario and
            // ComplementoSalarial. Both types therefore land in the same entry per group, and
            // non-salary complements are left out.
            registroRetributivo.GraficaMediaGrupoTarifaSalarioComplementoSal = registroRetributivo.GetGraficaRetribucionMediaGroup(TipoAgrupacionEnum.GrupoTarifa, x => x.GrupoTarifa, x => x.TipoConcepto == TipoConceptoRegistroRetributivoEnum.Salario || x.TipoConcepto == TipoConceptoRegistroRetributivoEnum.ComplementoSalarial);


            // The same split-by-concept and combined-salary pair as for GrupoTarifa, keyed on
            // PuestoTrabajo.
            registroRetributivo.GraficaMediaPuestoTrabajo = registroRetributivo.GetGraficaRetribucionMediaGroup(TipoAgrupacionEnum.PuestoTrabajo, x => x.PuestoTrabajo + x.TipoConcepto);
            registroRetributivo.GraficaMediaPuestoTrabajoSalarioComplementoSal = registroRetributivo.GetGraficaRetribucionMediaGroup(TipoAgrupacionEnum.PuestoTrabajo, x => x.PuestoTrabajo, x => x.TipoConcepto == TipoConceptoRegistroRetributivoEnum.Salario || x.TipoConcepto == TipoConceptoRegistroRetributivoEnum.ComplementoSalarial);

            // The same pattern keyed on CategoriaProfesional.
            registroRetributivo.GraficaMediaCategoriaProfesional = registroRetributivo.GetGraficaRetribucionMediaGroup(TipoAgrupacionEnum.CategoriaProfesional, x => x.CategoriaProfesional + x.TipoConcepto);
            registroRetributivo.GraficaMediaCategoriaProfesionalSalarioComplementoSal = registroRetributivo.GetGraficaRetribucionMediaGroup(TipoAgrupacionEnum.CategoriaProfesional, x => x.CategoriaProfesional, x => x.TipoConcepto == TipoConceptoRegistroRetributivoEnum.Salario || x.TipoConcepto == TipoConceptoRegistroRetributivoEnum.ComplementoSalarial);

            // The same pattern keyed on Valor. The concept split uses Valor plus TipoConcepto, and
            // the combined variant filters to the two salary concept types.
            registroRetributivo.GraficaMediaValor = registroRetributivo.GetGraficaRetribucionMediaGroup(TipoAgrupacionEnum.Valor, x => x.Valor + x.TipoConcepto);
            registroRetributivo.GraficaMediaValorSalarioComplementoSal = registroRetributivo.GetGraficaRetribucionMediaGroup(TipoAgrupacionEnum.Valor, x => x.Valor, x => x.TipoConcepto == TipoConceptoRegistroRetributivoEnum.Salario || x.TipoConcepto == TipoConceptoRegistroRetributivoEnum.ComplementoSalarial);

            // Overall average charts: the selector is the grouping field alone and there is no
            // filter, so all concept types are merged into one value per group.
            registroRetributivo.GraficaMediaGrupoTarifaTotal = registroRetributivo.GetGraficaRetribucionMediaGroup(TipoAgrupacionEnum.GrupoTarifa, x => x.GrupoTarifa);
            registroRetributivo.GraficaMediaPuestoTrabajoTotal = registroRetributivo.GetGraficaRetribucionMediaGroup(TipoAgrupacionEnum.PuestoTrabajo, x => x.PuestoTrabajo);
            registroRetributivo.GraficaMediaCategoriaProfesionalTotal = registroRetributivo.GetGraficaRetribucionMediaGroup(TipoAgrupacionEnum.CategoriaProfesional, x => x.CategoriaProfesional);
            registroRetributivo.GraficaMediaValorTotal = registroRetributivo.GetGraficaRetribucionMediaGroup(TipoAgrupacionEnum.Valor, x => x.Valor);

            // Four filtered tables per grouping: salary only, salary complement only, both
            // together, and non-salary complement only. The selector is the bare grouping field,
            // so each table has one entry per group within the chosen concept types.
            registroRetributivo.RetribucionesSalarioGrupoTarifa = registroRetributivo.GetRetribucionGroup(TipoAgrupacionEnum.GrupoTarifa, x => x.GrupoTarifa, x => x.TipoConcepto == TipoConceptoRegistroRetributivoEnum.Salario);
            registroRetributivo.RetribucionesCompSalarialGrupoTarifa = registroRetributivo.GetRetribucionGroup(TipoAgrupacionEnum.GrupoTarifa, x => x.GrupoTarifa, x => x.TipoConcepto == TipoConceptoRegistroRetributivoEnum.ComplementoSalarial);
            registroRetributivo.RetribucionesSalarioCompSalarialGrupoTarifa = registroRetributivo.GetRetribucionGroup(TipoAgrupacionEnum.GrupoTarifa, x => x.GrupoTarifa, x => x.TipoConcepto == TipoConceptoRegistroRetributivoEnum.Salario || x.TipoConcepto == TipoConceptoRegistroRetributivoEnum.ComplementoSalarial);
            registroRetributivo.RetribucionesCompNoSalarialGrupoTarifa = registroRetributivo.GetRetribucionGroup(TipoAgrupacionEnum.GrupoTarifa, x => x.GrupoTarifa, x => x.TipoConcepto == TipoConceptoRegistroRetributivoEnum.ComplementoNoSalarial);

            // The same four filtered tables keyed on PuestoTrabajo.
            registroRetributivo.RetribucionesSalarioPuestoTrabajo = registroRetributivo.GetRetribucionGroup(TipoAgrupacionEnum.PuestoTrabajo, x => x.PuestoTrabajo, x => x.TipoConcepto == TipoConceptoRegistroRetributivoEnum.Salario);
            registroRetributivo.RetribucionesCompSalarialPuestoTrabajo = registroRetributivo.GetRetribucionGroup(TipoAgrupacionEnum.PuestoTrabajo, x => x.PuestoTrabajo, x => x.TipoConcepto == TipoConceptoRegistroRetributivoEnum.ComplementoSalarial);
            registroRetributivo.RetribucionesSalarioCompSalarialPuestoTrabajo = registroRetributivo.GetRetribucionGroup(TipoAgrupacionEnum.PuestoTrabajo, x => x.PuestoTrabajo, x => x.TipoConcepto == TipoConceptoRegistroRetributivoEnum.Salario || x.TipoConcepto == TipoConceptoRegistroRetributivoEnum.ComplementoSalarial);
            registroRetributivo.RetribucionesCompNoSalarialPuestoTrabajo = registroRetributivo.GetRetribucionGroup(TipoAgrupacionEnum.PuestoTrabajo, x => x.PuestoTrabajo, x => x.TipoConcepto == TipoConceptoRegistroRetributivoEnum.ComplementoNoSalarial);

            // The same four filtered tables keyed on CategoriaProfesional.
            registroRetributivo.RetribucionesSalarioCategoriaProfesional = registroRetributivo.GetRetribucionGroup(TipoAgrupacionEnum.CategoriaProfesional, x => x.CategoriaProfesional, x => x.TipoConcepto == TipoConceptoRegistroRetributivoEnum.Salario);
            registroRetributivo.RetribucionesCompSalarialCategoriaProfesional = registroRetributivo.GetRetribucionGroup(TipoAgrupacionEnum.CategoriaProfesional, x => x.CategoriaProfesional, x => x.TipoConcepto == TipoConceptoRegistroRetributivoEnum.ComplementoSalarial);
            registroRetributivo.RetribucionesSalarioCompSalarialCategoriaProfesional = registroRetributivo.GetRetribucionGroup(TipoAgrupacionEnum.CategoriaProfesional, x => x.CategoriaProfesional, x => x.TipoConcepto == TipoConceptoRegistroRetributivoEnum.Salario || x.TipoConcepto == TipoConceptoRegistroRetributivoEnum.ComplementoSalarial);
            registroRetributivo.RetribucionesCompNoSalarialCategoriaProfesional = registroRetributivo.GetRetribucionGroup(TipoAgrupacionEnum.CategoriaProfesional, x => x.CategoriaProfesional, x => x.TipoConcepto == TipoConceptoRegistroRetributivoEnum.ComplementoNoSalarial);

            // The same four filtered tables keyed on Valor, which completes the set of sixteen
            // filtered tables.
            registroRetributivo.RetribucionesSalarioValor = registroRetributivo.GetRetribucionGroup(TipoAgrupacionEnum.Valor, x => x.Valor, x => x.TipoConcepto == TipoConceptoRegistroRetributivoEnum.Salario);
            registroRetributivo.RetribucionesCompSalarialValor = registroRetributivo.GetRetribucionGroup(TipoAgrupacionEnum.Valor, x => x.Valor, x => x.TipoConcepto == TipoConceptoRegistroRetributivoEnum.ComplementoSalarial);
            registroRetributivo.RetribucionesSalarioCompSalarialValor = registroRetributivo.GetRetribucionGroup(TipoAgrupacionEnum.Valor, x => x.Valor, x => x.TipoConcepto == TipoConceptoRegistroRetributivoEnum.Salario || x.TipoConcepto == TipoConceptoRegistroRetributivoEnum.ComplementoSalarial);
            registroRetributivo.RetribucionesCompNoSalarialValor = registroRetributivo.GetRetribucionGroup(TipoAgrupacionEnum.Valor, x => x.Valor, x => x.TipoConcepto == TipoConceptoRegistroRetributivoEnum.ComplementoNoSalarial);

        }

        /// <summary>
        /// Obtiene el factor anualizado de una nómina o paga extra.
        /// </summary>
        /// <param name="sueldo">Nómina o paga extra.</param>
        /// <param name="periodoInicial">Fecha inicio del periodo de devengo de la nómina.</param>
        /// <param name="periodoFinal">Fecha fin del periodo de devengo de la nómina.</param>
        /// <param name="diasDevengadosTotal">Número de días devengados computables de las nómina.</param>
        /// <returns>Factor anualizado que ha de aplicarse a la nómina o paga extra.</returns>
        private static decimal GetFactorAnualizado(Sueldo sueldo, DateTime periodoInicial, DateTime periodoFinal, decimal diasDevengadosTotal)
        {
            // This is the fallback result. It is returned unchanged for receipts that are neither
            // Nomina nor ReciboPagaExtra, for a payroll with zero accrued days, and for an
            // extra-pay receipt with no positive days or no matching extra-pay entry.
            decimal factorAnualizado = 1;

            // Payroll branch: the factor compares the length of the accrual period with the days
            // actually accrued.
            if (sueldo is Nomina)
            {
                //Se evita división por cero.
                if (diasDevengadosTotal != 0)
                {
                    // For monthly calculation the period's months are counted at 30 days each and
                    // divided by the accrued days. For example, a 3-month period with 60 accrued
                    // days gives 90 / 60 = 1.5. Otherwise the span runs from the start of the
                    // initial month to the end of the final month and is divided by the accrued
                    // days. For example, a 30-day span with 15 accrued days gives 2.
                    factorAnualizado = sueldo.Ficha.GetTipoCalculo() == Domain.Entities.Nominas.TipoCalculoNominaEnum.Mensual
                        ? (periodoInicial.TotalMonths(periodoFinal) * 30) / diasDevengadosTotal //30 días * Meses de nómina / Total de días devengados
                        : periodoInicial.StartOfMonth().TotalDays(periodoFinal.EndOfMonth().EndOfMonth()) / diasDevengadosTotal; //Días del periodo de nómina / Total de días devengados
                }
            }
            else if (sueldo is ReciboPagaExtra)
            {
                // The cast cannot produce null here because the branch has already confirmed the
                // type.
                var reciboPagaExtra = sueldo as ReciboPagaExtra;
                // These are the days the extra-pay receipt covers; they become the divisor below.
                var diasDevengados = reciboPagaExtra.NumeroDias.Safe();
                // The extra pay is looked up by code in the agreement tied to the receipt's record.
                // If no entry matches, the result is null and that case is handled below.
                var pagaExtra = reciboPagaExtra.Ficha.DatosIdentificacion.ConvenioColectivo.PagasExtra.Where(x => x.Codigo == reciboPagaExtra.CodigoPagaExtra).FirstOrDefault();

                // This check covers both division by zero and negative days, and it also covers
                // the case where no matching extra pay exists. In any of these cases the factor
                // stays 1.
                if (diasDevengados > 0 && pagaExtra != null)
                {
                    // The agreement's configured days for the extra pay are divided by the
                    // receipt's days. The monthly or daily tariff field is used to match the
                    // record's calculation type. For example, 30 configured days over 15 receipt
                    // days gives 2.
                    factorAnualizado = sueldo.Ficha.GetTipoCalculo() == Domain.Entities.Nominas.TipoCalculoNominaEnum.Mensual
                        ? pagaExtra.DiasPagaExtraTarifasMensuales / diasDevengados
                        : pagaExtra.DiasPagaExtraTarifasDiarias / diasDevengados;
                }

            }

            // The result is a multiplier and is not clamped, so values below 1 are possible when
            // more days are accrued than the period or the extra pay defines.
            return factorAnualizado;
        }
    }
}
