/*
 * Adds one pay document's salary concepts into a department listing's detail rows, for a single
 * department. The generic type argument selects one of five branches: Nomina, ReciboPagaExtra,
 * ReciboFiniquito, Atraso or Liquidacion. Each branch walks the worker record's department
 * associations, and for every association matching idDepartamento it adds values returned by
 * AplicarPorcentajeDepartamento into the ListaCSTrabajador entries of two Trabajadores rows: the
 * one flagged Devengos == true and the one flagged Devengos == false. Code 399 in those rows works
 * as a running total that is later replaced by a difference. The DTO is changed in place and
 * nothing is reset, so amounts add to whatever the entries already hold.
 */
using System;
using System.Linq;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Domain.Entities.Clientes;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{

    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        /// <summary>
        /// Expects sueldo to be an instance of TMyDto, because each branch converts it with as and
        /// then dereferences the result straight away. A TMyDto other than the five types tested
        /// below matches no branch and leaves the DTO untouched. The checks compare types exactly,
        /// so a subclass of one of those types also matches nothing. Both Trabajadores rows must
        /// already hold an entry for every concept code met and for code 399, since each
        /// FirstOrDefault result is dereferenced directly and a missing one throws
        /// NullReferenceException.
        /// </summary>
        private void CalcularDevengosDeduccionesDepartamentosDetalleTrabajador<TMyDto>(Sueldo sueldo, ListadoDetalleNominaDto listadoDetalleNominaDto, int idDepartamento)
            where TMyDto : Sueldo
        {
            // The five checks are separate ifs, but exact typeof comparison lets at most one of
            // them match for a given TMyDto.
            if (typeof(TMyDto) == typeof(Nomina))
            {
                var nomina = sueldo as Nomina;
                // Each association is handled on its own, so a worker linked twice to the same
                // department id gets every amount added twice. In this branch the department and
                // row checks sit inside each concept loop and are re-evaluated for every concept,
                // instead of guarding the whole association block.
                foreach (var departamentoAsociado in nomina.Ficha.Departamentos.ToList())
                {
                    // As for the other slip kinds, earnings go to the Devengos == true row and
                    // their total goes to the 399 entry of the Devengos == false row.
                    foreach (var concepto in nomina.ConceptosSalariales.Where(x => x.Devengo != null))
                    {
                        // Earnings gate: the association must point to a department with the
                        // requested id, and a Devengos == false row must exist. The next line also
                        // writes to the Devengos == true row, so that row is needed as well.
                        if (departamentoAsociado.Departamento != null && departamentoAsociado.Departamento.Id == idDepartamento && listadoDetalleNominaDto.Trabajadores.Any(x => x.Devengos == false))
                        {
                            // The target entry is found by comparing its Codigo string with
                            // Devengo.Codigo converted by ToString, so an earning coded 15 lands
                            // in the entry whose Codigo is "15". AplicarPorcentajeDepartamento
                            // receives the day count of FechaInicio's month (29 for a February in
                            // a leap year) and both dates.
                            listadoDetalleNominaDto.Trabajadores.Where(x => x.Devengos == true).FirstOrDefault().ListaCSTrabajador.Where(x => x.Codigo == concepto.Devengo.Codigo.ToString()).FirstOrDefault().Importe += AplicarPorcentajeDepartamento(departamentoAsociado, concepto.Devengo, (DateTime.DaysInMonth(nomina.FechaInicio.Year, nomina.FechaInicio.Month)), nomina.FechaInicio, nomina.FechaFin);
                            // AplicarPorcentajeDepartamento is called again with identical
                            // arguments, instead of reusing the value added on the previous line.
                            listadoDetalleNominaDto.Trabajadores.Where(x => x.Devengos == false).FirstOrDefault().ListaCSTrabajador.Where(x => x.Codigo == 399.ToString()).FirstOrDefault().Importe += AplicarPorcentajeDepartamento(departamentoAsociado, concepto.Devengo, (DateTime.DaysInMonth(nomina.FechaInicio.Year, nomina.FechaInicio.Month)), nomina.FechaInicio, nomina.FechaFin);
                        }
                    }

                    // Deductions follow the same route, and their amounts are added to the same
                    // Devengos == false 399 entry as earnings rather than subtracted from it.
                    foreach (var concepto in nomina.ConceptosSalariales.Where(x => x.Deduccion != null))
                    {
                        // This gate tests for a Devengos == true row, whereas the earnings gate
                        // above tests for a Devengos == false row.
                        if (departamentoAsociado.Departamento != null && departamentoAsociado.Departamento.Id == idDepartamento && listadoDetalleNominaDto.Trabajadores.Any(x => x.Devengos == true))
                        {
                            // Each deduction lands in the Devengos == true row's entry whose
                            // Codigo equals Deduccion.Codigo, the same row that holds the
                            // earnings.
                            listadoDetalleNominaDto.Trabajadores.Where(x => x.Devengos == true).FirstOrDefault().ListaCSTrabajador.Where(x => x.Codigo == concepto.Deduccion.Codigo.ToString()).FirstOrDefault().Importe += AplicarPorcentajeDepartamento(departamentoAsociado, concepto.Deduccion, (DateTime.DaysInMonth(nomina.FechaInicio.Year, nomina.FechaInicio.Month)), nomina.FechaInicio, nomina.FechaFin);
                            listadoDetalleNominaDto.Trabajadores.Where(x => x.Devengos == false).FirstOrDefault().ListaCSTrabajador.Where(x => x.Codigo == 399.ToString()).FirstOrDefault().Importe += AplicarPorcentajeDepartamento(departamentoAsociado, concepto.Deduccion, (DateTime.DaysInMonth(nomina.FechaInicio.Year, nomina.FechaInicio.Month)), nomina.FechaInicio, nomina.FechaFin);
                            // The test reads the concept's own Codigo, not Deduccion.Codigo. Only
                            // codes 400, 401 and 402 also feed the Devengos == true row's 399
                            // entry, which is the value subtracted in the step below.
                            if (concepto.Codigo == 400.ToString() || concepto.Codigo == 401.ToString() || concepto.Codigo == 402.ToString())
                                listadoDetalleNominaDto.Trabajadores.Where(x => x.Devengos == true).FirstOrDefault().ListaCSTrabajador.Where(x => x.Codigo == 399.ToString()).FirstOrDefault().Importe += AplicarPorcentajeDepartamento(departamentoAsociado, concepto.Deduccion, (DateTime.DaysInMonth(nomina.FechaInicio.Year, nomina.FechaInicio.Month)), nomina.FechaInicio, nomina.FechaFin);
                        }
                    }

                    // Runs once per matching association, after both concept loops. It turns the
                    // false row's 399 entry into that entry minus the true row's 399 entry.
                    // Example with both 399 entries at 0, one matching association and no concept
                    // coded 399: earnings of 1000, a deduction coded 400 of 150 and another
                    // deduction of 20 leave false 399 at 1170 and true 399 at 150, so false 399
                    // becomes 1020.
                    if (departamentoAsociado.Departamento != null && departamentoAsociado.Departamento.Id == idDepartamento && listadoDetalleNominaDto.Trabajadores.Any(x => x.Devengos == false))
                    {
                        // The old value is read first because the line below assigns a new value
                        // instead of adding to the existing one.
                        var importeT = listadoDetalleNominaDto.Trabajadores.Where(x => x.Devengos == false).FirstOrDefault().ListaCSTrabajador.Where(x => x.Codigo == 399.ToString()).FirstOrDefault().Importe;
                        // The subtracted amount is the true row's 399 entry as it stands now,
                        // which includes amounts from earlier associations and earlier calls. That
                        // entry is left unchanged.
                        listadoDetalleNominaDto.Trabajadores.Where(x => x.Devengos == false).FirstOrDefault().ListaCSTrabajador.Where(x => x.Codigo == 399.ToString()).FirstOrDefault().Importe = importeT - listadoDetalleNominaDto.Trabajadores.Where(x => x.Devengos == true).FirstOrDefault().ListaCSTrabajador.Where(x => x.Codigo == 399.ToString()).FirstOrDefault().Importe;
                    }
                }
            }
            // Extra-pay documents have no code list feeding the Devengos == true row's 399 entry.
            // The final subtraction in this block therefore removes only what that entry already
            // held, plus any concept whose own Deduccion or Devengo code is 399.
            if (typeof(TMyDto) == typeof(ReciboPagaExtra))
            {
                var pagaExtra = sueldo as ReciboPagaExtra;
                // This branch and the three after it share one shape: a single gate per
                // association, then earnings, then deductions, then the 399 replacement.
                foreach (var departamentoAsociado in pagaExtra.Ficha.Departamentos.ToList())
                {
                    // One gate covers the whole association block and only checks the Devengos ==
                    // true row. The loops below also write to the Devengos == false row, so that
                    // row must exist too.
                    if (departamentoAsociado.Departamento != null && departamentoAsociado.Departamento.Id == idDepartamento && listadoDetalleNominaDto.Trabajadores.Any(x => x.Devengos == true))
                    {
                        // Earnings go to the true row's entry with the matching code and also add
                        // to the false row's 399 entry, as in the Nomina branch.
                        foreach (var concepto in pagaExtra.ConceptosSalariales.Where(x => x.Devengo != null))
                        {
                            // The day count always comes from FechaInicio's month, even when
                            // FechaFin falls in a later month.
                            listadoDetalleNominaDto.Trabajadores.Where(x => x.Devengos == true).FirstOrDefault().ListaCSTrabajador.Where(x => x.Codigo == concepto.Devengo.Codigo.ToString()).FirstOrDefault().Importe += AplicarPorcentajeDepartamento(departamentoAsociado, concepto.Devengo, (DateTime.DaysInMonth(pagaExtra.FechaInicio.Year, pagaExtra.FechaInicio.Month)), pagaExtra.FechaInicio, pagaExtra.FechaFin);
                            listadoDetalleNominaDto.Trabajadores.Where(x => x.Devengos == false).FirstOrDefault().ListaCSTrabajador.Where(x => x.Codigo == 399.ToString()).FirstOrDefault().Importe += AplicarPorcentajeDepartamento(departamentoAsociado, concepto.Devengo, (DateTime.DaysInMonth(pagaExtra.FechaInicio.Year, pagaExtra.FechaInicio.Month)), pagaExtra.FechaInicio, pagaExtra.FechaFin);
                        }
                        // Deductions likewise add to the true row's own-code entry and to the
                        // false row's 399 entry, with no code list here.
                        foreach (var concepto in pagaExtra.ConceptosSalariales.Where(x => x.Deduccion != null))
                        {
                            listadoDetalleNominaDto.Trabajadores.Where(x => x.Devengos == true).FirstOrDefault().ListaCSTrabajador.Where(x => x.Codigo == concepto.Deduccion.Codigo.ToString()).FirstOrDefault().Importe += AplicarPorcentajeDepartamento(departamentoAsociado, concepto.Deduccion, (DateTime.DaysInMonth(pagaExtra.FechaInicio.Year, pagaExtra.FechaInicio.Month)), pagaExtra.FechaInicio, pagaExtra.FechaFin);
                            listadoDetalleNominaDto.Trabajadores.Where(x => x.Devengos == false).FirstOrDefault().ListaCSTrabajador.Where(x => x.Codigo == 399.ToString()).FirstOrDefault().Importe += AplicarPorcentajeDepartamento(departamentoAsociado, concepto.Deduccion, (DateTime.DaysInMonth(pagaExtra.FechaInicio.Year, pagaExtra.FechaInicio.Month)), pagaExtra.FechaInicio, pagaExtra.FechaFin);
                        }
                        // The department part repeats the outer gate and always holds at this
                        // point; only the Devengos == false test adds a condition.
                        if (departamentoAsociado.Departamento != null && departamentoAsociado.Departamento.Id == idDepartamento && listadoDetalleNominaDto.Trabajadores.Any(x => x.Devengos == false))
                        {
                            var importeT = listadoDetalleNominaDto.Trabajadores.Where(x => x.Devengos == false).FirstOrDefault().ListaCSTrabajador.Where(x => x.Codigo == 399.ToString()).FirstOrDefault().Importe;
                            // Replaces the false row's 399 entry with its difference from the true
                            // row's 399 entry, as in the Nomina branch.
                            listadoDetalleNominaDto.Trabajadores.Where(x => x.Devengos == false).FirstOrDefault().ListaCSTrabajador.Where(x => x.Codigo == 399.ToString()).FirstOrDefault().Importe = importeT - listadoDetalleNominaDto.Trabajadores.Where(x => x.Devengos == true).FirstOrDefault().ListaCSTrabajador.Where(x => x.Codigo == 399.ToString()).FirstOrDefault().Importe;
                        }
                    }
                }
            }
            // Settlement documents follow the shared shape, with their own code list for the true
            // row's 399 entry.
            if (typeof(TMyDto) == typeof(ReciboFiniquito))
            {
                var finiquito = sueldo as ReciboFiniquito;
                foreach (var departamentoAsociado in finiquito.Ficha.Departamentos.ToList())
                {
                    // Same single gate as the extra-pay branch: department id match plus a
                    // Devengos == true row.
                    if (departamentoAsociado.Departamento != null && departamentoAsociado.Departamento.Id == idDepartamento && listadoDetalleNominaDto.Trabajadores.Any(x => x.Devengos == true))
                    {
                        foreach (var concepto in finiquito.ConceptosSalariales.Where(x => x.Devengo != null))
                        {
                            // Day count and dates come from the settlement document itself, so a
                            // settlement that starts mid-month still passes the full month's day
                            // count.
                            listadoDetalleNominaDto.Trabajadores.Where(x => x.Devengos == true).FirstOrDefault().ListaCSTrabajador.Where(x => x.Codigo == concepto.Devengo.Codigo.ToString()).FirstOrDefault().Importe += AplicarPorcentajeDepartamento(departamentoAsociado, concepto.Devengo, (DateTime.DaysInMonth(finiquito.FechaInicio.Year, finiquito.FechaInicio.Month)), finiquito.FechaInicio, finiquito.FechaFin);
                            listadoDetalleNominaDto.Trabajadores.Where(x => x.Devengos == false).FirstOrDefault().ListaCSTrabajador.Where(x => x.Codigo == 399.ToString()).FirstOrDefault().Importe += AplicarPorcentajeDepartamento(departamentoAsociado, concepto.Devengo, (DateTime.DaysInMonth(finiquito.FechaInicio.Year, finiquito.FechaInicio.Month)), finiquito.FechaInicio, finiquito.FechaFin);
                        }
                        // Each deduction is added twice: to its own-code entry in the true row and
                        // to the false row's 399 entry.
                        foreach (var concepto in finiquito.ConceptosSalariales.Where(x => x.Deduccion != null))
                        {
                            listadoDetalleNominaDto.Trabajadores.Where(x => x.Devengos == true).FirstOrDefault().ListaCSTrabajador.Where(x => x.Codigo == concepto.Deduccion.Codigo.ToString()).FirstOrDefault().Importe += AplicarPorcentajeDepartamento(departamentoAsociado, concepto.Deduccion, (DateTime.DaysInMonth(finiquito.FechaInicio.Year, finiquito.FechaInicio.Month)), finiquito.FechaInicio, finiquito.FechaFin);
                            listadoDetalleNominaDto.Trabajadores.Where(x => x.Devengos == false).FirstOrDefault().ListaCSTrabajador.Where(x => x.Codigo == 399.ToString()).FirstOrDefault().Importe += AplicarPorcentajeDepartamento(departamentoAsociado, concepto.Deduccion, (DateTime.DaysInMonth(finiquito.FechaInicio.Year, finiquito.FechaInicio.Month)), finiquito.FechaInicio, finiquito.FechaFin);
                            // For settlements the codes tested are 400, 410, 411 and 412; 401 and
                            // 402 do not feed the true row's 399 entry here.
                            if (concepto.Codigo == 400.ToString() || concepto.Codigo == 410.ToString() || concepto.Codigo == 411.ToString() || concepto.Codigo == 412.ToString())
                                listadoDetalleNominaDto.Trabajadores.Where(x => x.Devengos == true).FirstOrDefault().ListaCSTrabajador.Where(x => x.Codigo == 399.ToString()).FirstOrDefault().Importe += AplicarPorcentajeDepartamento(departamentoAsociado, concepto.Deduccion, (DateTime.DaysInMonth(finiquito.FechaInicio.Year, finiquito.FechaInicio.Month)), finiquito.FechaInicio, finiquito.FechaFin);
                        }
                        // As in the previous branch, only the Devengos == false test can fail
                        // here, since the department check already passed above.
                        if (departamentoAsociado.Departamento != null && departamentoAsociado.Departamento.Id == idDepartamento && listadoDetalleNominaDto.Trabajadores.Any(x => x.Devengos == false))
                        {
                            var importeT = listadoDetalleNominaDto.Trabajadores.Where(x => x.Devengos == false).FirstOrDefault().ListaCSTrabajador.Where(x => x.Codigo == 399.ToString()).FirstOrDefault().Importe;
                            // The result is the false row's accumulated 399 value minus the true
                            // row's 399 value, both read after this association's concepts were
                            // added.
                            listadoDetalleNominaDto.Trabajadores.Where(x => x.Devengos == false).FirstOrDefault().ListaCSTrabajador.Where(x => x.Codigo == 399.ToString()).FirstOrDefault().Importe = importeT - listadoDetalleNominaDto.Trabajadores.Where(x => x.Devengos == true).FirstOrDefault().ListaCSTrabajador.Where(x => x.Codigo == 399.ToString()).FirstOrDefault().Importe;
                        }
                    }
                }
            }
            // Arrears documents follow the shared shape with the widest code list of all the
            // branches.
            if (typeof(TMyDto) == typeof(Atraso))
            {
                var atraso = sueldo as Atraso;
                foreach (var departamentoAsociado in atraso.Ficha.Departamentos.ToList())
                {
                    // The gate requires a department id match and a Devengos == true row;
                    // associations without a department are skipped.
                    if (departamentoAsociado.Departamento != null && departamentoAsociado.Departamento.Id == idDepartamento && listadoDetalleNominaDto.Trabajadores.Any(x => x.Devengos == true))
                    {
                        foreach (var concepto in atraso.ConceptosSalariales.Where(x => x.Devengo != null))
                        {
                            // Arrears are apportioned with their own FechaInicio and FechaFin, not
                            // with the dates of the period they are paid in.
                            listadoDetalleNominaDto.Trabajadores.Where(x => x.Devengos == true).FirstOrDefault().ListaCSTrabajador.Where(x => x.Codigo == concepto.Devengo.Codigo.ToString()).FirstOrDefault().Importe += AplicarPorcentajeDepartamento(departamentoAsociado, concepto.Devengo, (DateTime.DaysInMonth(atraso.FechaInicio.Year, atraso.FechaInicio.Month)), atraso.FechaInicio, atraso.FechaFin);
                            listadoDetalleNominaDto.Trabajadores.Where(x => x.Devengos == false).FirstOrDefault().ListaCSTrabajador.Where(x => x.Codigo == 399.ToString()).FirstOrDefault().Importe += AplicarPorcentajeDepartamento(departamentoAsociado, concepto.Devengo, (DateTime.DaysInMonth(atraso.FechaInicio.Year, atraso.FechaInicio.Month)), atraso.FechaInicio, atraso.FechaFin);
                        }
                        // Deductions again add to both the true row's own-code entry and the false
                        // row's 399 entry.
                        foreach (var concepto in atraso.ConceptosSalariales.Where(x => x.Deduccion != null))
                        {
                            listadoDetalleNominaDto.Trabajadores.Where(x => x.Devengos == true).FirstOrDefault().ListaCSTrabajador.Where(x => x.Codigo == concepto.Deduccion.Codigo.ToString()).FirstOrDefault().Importe += AplicarPorcentajeDepartamento(departamentoAsociado, concepto.Deduccion, (DateTime.DaysInMonth(atraso.FechaInicio.Year, atraso.FechaInicio.Month)), atraso.FechaInicio, atraso.FechaFin);
                            listadoDetalleNominaDto.Trabajadores.Where(x => x.Devengos == false).FirstOrDefault().ListaCSTrabajador.Where(x => x.Codigo == 399.ToString()).FirstOrDefault().Importe += AplicarPorcentajeDepartamento(departamentoAsociado, concepto.Deduccion, (DateTime.DaysInMonth(atraso.FechaInicio.Year, atraso.FechaInicio.Month)), atraso.FechaInicio, atraso.FechaFin);
                            // Arrears test both sets at once: 400, 401, 402, 410, 411 and 412. A
                            // deduction coded 410 thus feeds the true row's 399 entry here, but
                            // would not in the Nomina or Liquidacion branch.
                            if (concepto.Codigo == 400.ToString() || concepto.Codigo == 401.ToString() || concepto.Codigo == 402.ToString() || concepto.Codigo == 410.ToString() || concepto.Codigo == 411.ToString() || concepto.Codigo == 412.ToString())
                                listadoDetalleNominaDto.Trabajadores.Where(x => x.Devengos == true).FirstOrDefault().ListaCSTrabajador.Where(x => x.Codigo == 399.ToString()).FirstOrDefault().Importe += AplicarPorcentajeDepartamento(departamentoAsociado, concepto.Deduccion, (DateTime.DaysInMonth(atraso.FechaInicio.Year, atraso.FechaInicio.Month)), atraso.FechaInicio, atraso.FechaFin);
                        }
                        // The department part always holds here, so this block depends only on a
                        // Devengos == false row being present.
                        if (departamentoAsociado.Departamento != null && departamentoAsociado.Departamento.Id == idDepartamento && listadoDetalleNominaDto.Trabajadores.Any(x => x.Devengos == false))
                        {
                            var importeT = listadoDetalleNominaDto.Trabajadores.Where(x => x.Devengos == false).FirstOrDefault().ListaCSTrabajador.Where(x => x.Codigo == 399.ToString()).FirstOrDefault().Importe;
                            // Same replacement by difference, using the true row's 399 value
                            // accumulated so far.
                            listadoDetalleNominaDto.Trabajadores.Where(x => x.Devengos == false).FirstOrDefault().ListaCSTrabajador.Where(x => x.Codigo == 399.ToString()).FirstOrDefault().Importe = importeT - listadoDetalleNominaDto.Trabajadores.Where(x => x.Devengos == true).FirstOrDefault().ListaCSTrabajador.Where(x => x.Codigo == 399.ToString()).FirstOrDefault().Importe;
                        }
                    }
                }
            }
            // Liquidation documents follow the shared shape.
            if (typeof(TMyDto) == typeof(Liquidacion))
            {
                var liquidacion = sueldo as Liquidacion;
                foreach (var departamentoAsociado in liquidacion.Ficha.Departamentos.ToList())
                {
                    // A single gate per association, as in the three branches above.
                    if (departamentoAsociado.Departamento != null && departamentoAsociado.Departamento.Id == idDepartamento && listadoDetalleNominaDto.Trabajadores.Any(x => x.Devengos == true))
                    {
                        foreach (var concepto in liquidacion.ConceptosSalariales.Where(x => x.Devengo != null))
                        {
                            // Earnings are placed by Devengo.Codigo as text and counted again in
                            // the false row's 399 entry.
                            listadoDetalleNominaDto.Trabajadores.Where(x => x.Devengos == true).FirstOrDefault().ListaCSTrabajador.Where(x => x.Codigo == concepto.Devengo.Codigo.ToString()).FirstOrDefault().Importe += AplicarPorcentajeDepartamento(departamentoAsociado, concepto.Devengo, (DateTime.DaysInMonth(liquidacion.FechaInicio.Year, liquidacion.FechaInicio.Month)), liquidacion.FechaInicio, liquidacion.FechaFin);
                            listadoDetalleNominaDto.Trabajadores.Where(x => x.Devengos == false).FirstOrDefault().ListaCSTrabajador.Where(x => x.Codigo == 399.ToString()).FirstOrDefault().Importe += AplicarPorcentajeDepartamento(departamentoAsociado, concepto.Devengo, (DateTime.DaysInMonth(liquidacion.FechaInicio.Year, liquidacion.FechaInicio.Month)), liquidacion.FechaInicio, liquidacion.FechaFin);
                        }
                        // Deductions are placed by Deduccion.Codigo and also added to the false
                        // row's 399 entry.
                        foreach (var concepto in liquidacion.ConceptosSalariales.Where(x => x.Deduccion != null))
                        {
                            listadoDetalleNominaDto.Trabajadores.Where(x => x.Devengos == true).FirstOrDefault().ListaCSTrabajador.Where(x => x.Codigo == concepto.Deduccion.Codigo.ToString()).FirstOrDefault().Importe += AplicarPorcentajeDepartamento(departamentoAsociado, concepto.Deduccion, (DateTime.DaysInMonth(liquidacion.FechaInicio.Year, liquidacion.FechaInicio.Month)), liquidacion.FechaInicio, liquidacion.FechaFin);
                            listadoDetalleNominaDto.Trabajadores.Where(x => x.Devengos == false).FirstOrDefault().ListaCSTrabajador.Where(x => x.Codigo == 399.ToString()).FirstOrDefault().Importe += AplicarPorcentajeDepartamento(departamentoAsociado, concepto.Deduccion, (DateTime.DaysInMonth(liquidacion.FechaInicio.Year, liquidacion.FechaInicio.Month)), liquidacion.FechaInicio, liquidacion.FechaFin);
                            // Liquidations use the same three codes as the Nomina branch: 400, 401
                            // and 402.
                            if (concepto.Codigo == 400.ToString() || concepto.Codigo == 401.ToString() || concepto.Codigo == 402.ToString())
                                listadoDetalleNominaDto.Trabajadores.Where(x => x.Devengos == true).FirstOrDefault().ListaCSTrabajador.Where(x => x.Codigo == 399.ToString()).FirstOrDefault().Importe += AplicarPorcentajeDepartamento(departamentoAsociado, concepto.Deduccion, (DateTime.DaysInMonth(liquidacion.FechaInicio.Year, liquidacion.FechaInicio.Month)), liquidacion.FechaInicio, liquidacion.FechaFin);
                        }
                        // Last step of the method. Afterwards the DTO holds the updated entries,
                        // and the method returns nothing.
                        if (departamentoAsociado.Departamento != null && departamentoAsociado.Departamento.Id == idDepartamento && listadoDetalleNominaDto.Trabajadores.Any(x => x.Devengos == false))
                        {
                            var importeT = listadoDetalleNominaDto.Trabajadores.Where(x => x.Devengos == false).FirstOrDefault().ListaCSTrabajador.Where(x => x.Codigo == 399.ToString()).FirstOrDefault().Importe;
                            listadoDetalleNominaDto.Trabajadores.Where(x => x.Devengos == false).FirstOrDefault().ListaCSTrabajador.Where(x => x.Codigo == 399.ToString()).FirstOrDefault().Importe = importeT - listadoDetalleNominaDto.Trabajadores.Where(x => x.Devengos == true).FirstOrDefault().ListaCSTrabajador.Where(x => x.Codigo == 399.ToString()).FirstOrDefault().Importe;
                        }
                    }
                }
            }
        }
    }
}
