/*
 * Splits the salary concepts of one pay document across the departments on the worker's file,
 * accumulating each department's share into the matching worker row of a listing DTO. The branch
 * is picked by comparing the generic type argument with Nomina, ReciboPagaExtra, ReciboFiniquito,
 * Atraso and Liquidacion. For every associated department whose Descripcion matches a row's
 * DepartamentoTooltip, devengo shares are added to the concept's own line and to "DEVENGOS", and
 * deduction shares to the concept's line and to "DEDUCCIONES". Some deduction codes are also added
 * to "A CARGO EMPRESA", and "LIQUIDO" is then overwritten with DEVENGOS minus DEDUCCIONES. Because
 * every amount uses +=, repeated calls on the same DTO keep adding to the same totals.
 */
using System.Linq;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Domain.Entities.Clientes;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using System;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        /// <summary>
        /// Every amount passes through AplicarPorcentajeDepartamento with the department, the raw
        /// amount, the number of days in the month of the document's FechaInicio, and the
        /// document's FechaInicio and FechaFin; periodoInicial and periodoFinal are not passed on.
        /// The target row must already hold lines whose Descripcion equals each concept's
        /// Descripcion and the fixed labels used below, because each FirstOrDefault result is
        /// dereferenced directly and a missing line throws NullReferenceException.
        /// </summary>
        private void CalcularDevengosDeduccionesDepartamentos<TMyDto>(TMyDto sueldo, ListadoDetalleNominaDto listadoDetalleNominaDto, DateTime periodoInicial, DateTime periodoFinal) where TMyDto : Sueldo
        {
            // The comparison is on the exact type argument, not on the runtime object. If the
            // method is called with TMyDto = Sueldo while the object is a Nomina, no branch runs.
            // A subclass used as the type argument is also skipped.
            if (typeof (TMyDto) == typeof (Nomina))
            {
                // The as cast cannot yield null here, because TMyDto was just checked to be
                // exactly Nomina and sueldo is typed TMyDto. A null sueldo argument would still
                // give null and fail on nomina.Ficha.
                Nomina nomina = sueldo as Nomina;

                // ToList enumerates the department collection once into a new list, and the loops
                // below iterate over that list.
                foreach (DepartamentoAsociado departamentoAsociado1 in nomina.Ficha.Departamentos.ToList())
                {
                    // This local is the variable that the lambdas in the Where and Any calls below
                    // read.
                    var departamentoAsociado = departamentoAsociado1;

                    // Only concepts whose Sueldo is a Nomina are counted, so concepts linked to
                    // another document type in the same collection are left out. This first pass
                    // handles only the devengo side of each concept.
                    foreach (ConceptoSalarialNomina concepto in nomina.ConceptosSalariales.Where(x => x.Sueldo is Nomina))
                    {
                        // Unlike the other branches, this guard is evaluated once per concept
                        // rather than once per department. A department without Departamento, or
                        // whose Descripcion matches no worker row, contributes nothing. When
                        // several rows share the description, only the first one found receives
                        // amounts.
                        if (departamentoAsociado.Departamento != null && listadoDetalleNominaDto.Trabajadores.Any(cc => cc.DepartamentoTooltip == departamentoAsociado.Departamento.Descripcion))
                        {
                            // The share is added to the line named after the concept. The
                            // deduction pass below adds to this same line, so the line ends up
                            // holding the department's share of the devengo plus its share of the
                            // deduccion.
                            listadoDetalleNominaDto.Trabajadores.Where(cc => cc.DepartamentoTooltip == departamentoAsociado.Departamento.Descripcion)
                                .FirstOrDefault().ListaCSTrabajador.Where(cs => cs.Descripcion == concepto.Descripcion)
                                .FirstOrDefault().Importe += this.AplicarPorcentajeDepartamento(departamentoAsociado, concepto.Devengo, DateTime.DaysInMonth(nomina.FechaInicio.Year,nomina.FechaInicio.Month), nomina.FechaInicio, nomina.FechaFin);
                            // The same devengo share also goes into the "DEVENGOS" total. For
                            // example, if FechaInicio falls in February 2024, the days argument is
                            // 29 for every concept of this document.
                            listadoDetalleNominaDto.Trabajadores.Where(cc => cc.DepartamentoTooltip == departamentoAsociado.Departamento.Descripcion)
                                .FirstOrDefault().ListaCSTrabajador.Where(cs => cs.Descripcion == "DEVENGOS")
                                .FirstOrDefault().Importe += this.AplicarPorcentajeDepartamento(departamentoAsociado, concepto.Devengo, DateTime.DaysInMonth(nomina.FechaInicio.Year, nomina.FechaInicio.Month), nomina.FechaInicio, nomina.FechaFin);
                        }
                    }

                    // This second pass over the same filtered concepts accumulates the deduction
                    // side.
                    foreach (ConceptoSalarialNomina concepto in nomina.ConceptosSalariales.Where(x => x.Sueldo is Nomina))
                    {
                        // This is the same per-concept guard as in the devengo pass, so a
                        // department skipped there is skipped here too.
                        if (departamentoAsociado.Departamento != null && listadoDetalleNominaDto.Trabajadores.Any(cc => cc.DepartamentoTooltip == departamentoAsociado.Departamento.Descripcion))
                        {
                            // The deduction share is added to the concept's own line, on top of
                            // whatever devengo share the first pass already put there.
                            listadoDetalleNominaDto.Trabajadores.Where(cc => cc.DepartamentoTooltip == departamentoAsociado.Departamento.Descripcion)
                                .FirstOrDefault().ListaCSTrabajador.Where(cs => cs.Descripcion == concepto.Descripcion)
                                .FirstOrDefault().Importe += this.AplicarPorcentajeDepartamento(departamentoAsociado, concepto.Deduccion, DateTime.DaysInMonth(
                                    nomina.FechaInicio.Year,nomina.FechaInicio.Month), nomina.FechaInicio, nomina.FechaFin);
                            // Every concept's deduction share is summed into "DEDUCCIONES",
                            // including concepts whose Deduccion is zero.
                            listadoDetalleNominaDto.Trabajadores.Where(cc => cc.DepartamentoTooltip == departamentoAsociado.Departamento.Descripcion)
                                .FirstOrDefault().ListaCSTrabajador.Where(cs => cs.Descripcion == "DEDUCCIONES")
                                .FirstOrDefault().Importe += this.AplicarPorcentajeDepartamento(departamentoAsociado, concepto.Deduccion, DateTime.DaysInMonth(
                                    nomina.FechaInicio.Year, nomina.FechaInicio.Month), nomina.FechaInicio, nomina.FechaFin);
                            // For a Nomina, codes 400, 401 and 402 are also accumulated into "A
                            // CARGO EMPRESA". Those amounts are therefore counted both in
                            // DEDUCCIONES and in A CARGO EMPRESA. Codes are compared as exact
                            // strings.
                            if (concepto.Codigo == "400" ||
                                concepto.Codigo == "401" ||
                                concepto.Codigo == "402")
                            {
                                // This line is incremented, never reset, so it carries over
                                // amounts from earlier calls on the same DTO.
                                listadoDetalleNominaDto.Trabajadores.Where(cc => cc.DepartamentoTooltip == departamentoAsociado.Departamento.Descripcion)
                                    .FirstOrDefault().ListaCSTrabajador.Where(cs => cs.Descripcion == "A CARGO EMPRESA")
                                    .FirstOrDefault().Importe += this.AplicarPorcentajeDepartamento(departamentoAsociado, concepto.Deduccion, DateTime.DaysInMonth(
                                        nomina.FechaInicio.Year,nomina.FechaInicio.Month), nomina.FechaInicio, nomina.FechaFin);
                            }
                        }
                    }
                    // "LIQUIDO" is assigned rather than incremented, and it is derived from the
                    // running DEVENGOS and DEDUCCIONES totals, which may include earlier calls.
                    // For example, DEVENGOS 1500 and DEDUCCIONES 300 give a LIQUIDO of 1200,
                    // whatever LIQUIDO held before. The step must follow both passes so that it
                    // reads the updated totals.
                    if (departamentoAsociado.Departamento != null && listadoDetalleNominaDto.Trabajadores.Any(cc => cc.DepartamentoTooltip == departamentoAsociado.Departamento.Descripcion))
                    {
                        listadoDetalleNominaDto.Trabajadores.Where(cc => cc.DepartamentoTooltip == departamentoAsociado.Departamento.Descripcion)
                                .FirstOrDefault().ListaCSTrabajador.Where(cs => cs.Descripcion == "LIQUIDO")
                                .FirstOrDefault().Importe = listadoDetalleNominaDto.Trabajadores.Where(cc => cc.DepartamentoTooltip == departamentoAsociado.Departamento.Descripcion)
                                .FirstOrDefault().ListaCSTrabajador.Where(cs => cs.Descripcion == "DEVENGOS")
                                .FirstOrDefault().Importe - listadoDetalleNominaDto.Trabajadores.Where(cc => cc.DepartamentoTooltip == departamentoAsociado.Departamento.Descripcion)
                                .FirstOrDefault().ListaCSTrabajador.Where(cs => cs.Descripcion == "DEDUCCIONES")
                                .FirstOrDefault().Importe;
                    }
                }
            }

            // The five if blocks are not chained with else, but the exact-type tests mean at most
            // one of them can run.
            if (typeof (TMyDto) == typeof (ReciboPagaExtra))
            {
                // The as cast succeeds because of the exact type test above.
                ReciboPagaExtra recibo = sueldo as ReciboPagaExtra;

                // Departments are iterated directly here, without the extra local copy used in the
                // Nomina branch.
                foreach (DepartamentoAsociado departamentoAsociado in recibo.Ficha.Departamentos.ToList())
                {
                    // In this branch and the ones after it, the department guard is checked once
                    // before both concept passes, which gives the same skip rule as the
                    // per-concept guard in the Nomina branch.
                    if (departamentoAsociado.Departamento != null && listadoDetalleNominaDto.Trabajadores.Any(cc => cc.DepartamentoTooltip == departamentoAsociado.Departamento.Descripcion))
                    {
                        // Only concepts whose Sueldo is a ReciboPagaExtra are counted. Each one
                        // adds its devengo share to its own line and to "DEVENGOS".
                        foreach (ConceptoSalarialNomina concepto in recibo.ConceptosSalariales.Where(x => x.Sueldo is ReciboPagaExtra))
                        {
                            listadoDetalleNominaDto.Trabajadores.Where(cc => cc.DepartamentoTooltip == departamentoAsociado.Departamento.Descripcion)
                                .FirstOrDefault().ListaCSTrabajador.Where(cs => cs.Descripcion == concepto.Descripcion)
                                .FirstOrDefault().Importe += this.AplicarPorcentajeDepartamento(departamentoAsociado, concepto.Devengo, DateTime.DaysInMonth(
                                    recibo.FechaInicio.Year, recibo.FechaInicio.Month), recibo.FechaInicio, recibo.FechaFin);
                            // The DEVENGOS total gets the same share just added to the concept
                            // line, using the month length of recibo.FechaInicio.
                            listadoDetalleNominaDto.Trabajadores.Where(cc => cc.DepartamentoTooltip == departamentoAsociado.Departamento.Descripcion)
                                .FirstOrDefault().ListaCSTrabajador.Where(cs => cs.Descripcion == "DEVENGOS")
                                .FirstOrDefault().Importe += this.AplicarPorcentajeDepartamento(departamentoAsociado, concepto.Devengo, DateTime.DaysInMonth(
                                    recibo.FechaInicio.Year, recibo.FechaInicio.Month), recibo.FechaInicio, recibo.FechaFin);
                        }
                        // The deduction pass for this document type has no code test, so no amount
                        // goes to "A CARGO EMPRESA". That line is therefore not needed in the row
                        // for this type.
                        foreach (ConceptoSalarialNomina concepto in recibo.ConceptosSalariales.Where(x => x.Sueldo is ReciboPagaExtra))
                        {
                            listadoDetalleNominaDto.Trabajadores.Where(cc => cc.DepartamentoTooltip == departamentoAsociado.Departamento.Descripcion)
                                .FirstOrDefault().ListaCSTrabajador.Where(cs => cs.Descripcion == concepto.Descripcion)
                                .FirstOrDefault().Importe += this.AplicarPorcentajeDepartamento(departamentoAsociado, concepto.Deduccion, DateTime.DaysInMonth(
                                    recibo.FechaInicio.Year, recibo.FechaInicio.Month), recibo.FechaInicio, recibo.FechaFin);
                            // All deduction shares accumulate into "DEDUCCIONES" for the matched
                            // row.
                            listadoDetalleNominaDto.Trabajadores.Where(cc => cc.DepartamentoTooltip == departamentoAsociado.Departamento.Descripcion)
                                .FirstOrDefault().ListaCSTrabajador.Where(cs => cs.Descripcion == "DEDUCCIONES")
                                .FirstOrDefault().Importe += this.AplicarPorcentajeDepartamento(departamentoAsociado, concepto.Deduccion, DateTime.DaysInMonth(
                                    recibo.FechaInicio.Year, recibo.FechaInicio.Month), recibo.FechaInicio, recibo.FechaFin);
                        }

                        // LIQUIDO is recomputed after both passes from the running totals. It is
                        // overwritten for each matching department, so with two departments it
                        // reflects the totals after the last one.
                        listadoDetalleNominaDto.Trabajadores.Where(cc => cc.DepartamentoTooltip == departamentoAsociado.Departamento.Descripcion)
                            .FirstOrDefault().ListaCSTrabajador.Where(cs => cs.Descripcion == "LIQUIDO")
                            .FirstOrDefault().Importe = listadoDetalleNominaDto.Trabajadores.Where(cc => cc.DepartamentoTooltip == departamentoAsociado.Departamento.Descripcion)
                                .FirstOrDefault().ListaCSTrabajador.Where(cs => cs.Descripcion == "DEVENGOS")
                                .FirstOrDefault().Importe - listadoDetalleNominaDto.Trabajadores.Where(cc => cc.DepartamentoTooltip == departamentoAsociado.Departamento.Descripcion)
                                .FirstOrDefault().ListaCSTrabajador.Where(cs => cs.Descripcion == "DEDUCCIONES")
                                .FirstOrDefault().Importe;
                    }
                }
            }

            // This branch handles ReciboFiniquito in the same two-pass shape, with its own set of
            // codes that also count as A CARGO EMPRESA.
            if (typeof(TMyDto) == typeof(ReciboFiniquito))
            {
                // The as cast succeeds because of the exact type test above.
                ReciboFiniquito recibo = sueldo as ReciboFiniquito;

                foreach (DepartamentoAsociado departamentoAsociado in recibo.Ficha.Departamentos.ToList())
                {
                    // A department with no Departamento, or with no worker row of the same
                    // description, is skipped entirely.
                    if (departamentoAsociado.Departamento != null && listadoDetalleNominaDto.Trabajadores.Any(cc => cc.DepartamentoTooltip == departamentoAsociado.Departamento.Descripcion))
                    {
                        // Only concepts whose Sueldo is a ReciboFiniquito are counted. Each one
                        // adds its devengo share to its own line.
                        foreach (ConceptoSalarialNomina concepto in recibo.ConceptosSalariales.Where(x => x.Sueldo is ReciboFiniquito))
                        {
                            listadoDetalleNominaDto.Trabajadores.Where(cc => cc.DepartamentoTooltip == departamentoAsociado.Departamento.Descripcion)
                                .FirstOrDefault().ListaCSTrabajador.Where(cs => cs.Descripcion == concepto.Descripcion)
                                .FirstOrDefault().Importe += this.AplicarPorcentajeDepartamento(departamentoAsociado, concepto.Devengo, DateTime.DaysInMonth(
                                    recibo.FechaInicio.Year,recibo.FechaInicio.Month), recibo.FechaInicio, recibo.FechaFin);
                            // The same devengo share is added to "DEVENGOS".
                            listadoDetalleNominaDto.Trabajadores.Where(cc => cc.DepartamentoTooltip == departamentoAsociado.Departamento.Descripcion)
                                .FirstOrDefault().ListaCSTrabajador.Where(cs => cs.Descripcion == "DEVENGOS")
                                .FirstOrDefault().Importe += this.AplicarPorcentajeDepartamento(departamentoAsociado, concepto.Devengo, DateTime.DaysInMonth(
                                    recibo.FechaInicio.Year,recibo.FechaInicio.Month), recibo.FechaInicio, recibo.FechaFin);
                        }

                        // The deduction pass is run over the same filtered concepts.
                        foreach (ConceptoSalarialNomina concepto in recibo.ConceptosSalariales.Where(x => x.Sueldo is ReciboFiniquito))
                        {
                            listadoDetalleNominaDto.Trabajadores.Where(cc => cc.DepartamentoTooltip == departamentoAsociado.Departamento.Descripcion)
                                .FirstOrDefault().ListaCSTrabajador.Where(cs => cs.Descripcion == concepto.Descripcion)
                                .FirstOrDefault().Importe += this.AplicarPorcentajeDepartamento(departamentoAsociado, concepto.Deduccion, DateTime.DaysInMonth(
                                    recibo.FechaInicio.Year,recibo.FechaInicio.Month), recibo.FechaInicio, recibo.FechaFin);
                            // Every deduction share is summed into "DEDUCCIONES".
                            listadoDetalleNominaDto.Trabajadores.Where(cc => cc.DepartamentoTooltip == departamentoAsociado.Departamento.Descripcion)
                                .FirstOrDefault().ListaCSTrabajador.Where(cs => cs.Descripcion == "DEDUCCIONES")
                                .FirstOrDefault().Importe += this.AplicarPorcentajeDepartamento(departamentoAsociado, concepto.Deduccion, DateTime.DaysInMonth(
                                    recibo.FechaInicio.Year,recibo.FechaInicio.Month), recibo.FechaInicio, recibo.FechaFin);
                            // For a ReciboFiniquito, the codes are 400, 410, 411 and 412. Codes
                            // 401 and 402 are not included here, unlike in the Nomina branch.
                            if (concepto.Codigo == "400" ||
                                concepto.Codigo == "410" ||
                                concepto.Codigo == "411" ||
                                concepto.Codigo == "412")
                            {
                                // These shares are counted in DEDUCCIONES as well as in A CARGO
                                // EMPRESA.
                                listadoDetalleNominaDto.Trabajadores.Where(cc => cc.DepartamentoTooltip == departamentoAsociado.Departamento.Descripcion)
                                    .FirstOrDefault().ListaCSTrabajador.Where(cs => cs.Descripcion == "A CARGO EMPRESA")
                                    .FirstOrDefault().Importe += this.AplicarPorcentajeDepartamento(departamentoAsociado, concepto.Deduccion, DateTime.DaysInMonth(
                                        recibo.FechaInicio.Year,recibo.FechaInicio.Month), recibo.FechaInicio, recibo.FechaFin);
                            }
                        }
                        // LIQUIDO is set to the running DEVENGOS minus DEDUCCIONES for the matched
                        // row.
                        listadoDetalleNominaDto.Trabajadores.Where(cc => cc.DepartamentoTooltip == departamentoAsociado.Departamento.Descripcion)
                            .FirstOrDefault().ListaCSTrabajador.Where(cs => cs.Descripcion == "LIQUIDO")
                            .FirstOrDefault().Importe = listadoDetalleNominaDto.Trabajadores.Where(cc => cc.DepartamentoTooltip == departamentoAsociado.Departamento.Descripcion)
                                .FirstOrDefault().ListaCSTrabajador.Where(cs => cs.Descripcion == "DEVENGOS")
                                .FirstOrDefault().Importe - listadoDetalleNominaDto.Trabajadores.Where(cc => cc.DepartamentoTooltip == departamentoAsociado.Departamento.Descripcion)
                                .FirstOrDefault().ListaCSTrabajador.Where(cs => cs.Descripcion == "DEDUCCIONES")
                                .FirstOrDefault().Importe;
                    }
                }
            }

            // This branch handles Atraso and uses the widest code list of the five branches.
            if (typeof(TMyDto) == typeof(Atraso))
            {
                // The as cast succeeds because of the exact type test above.
                Atraso atraso = sueldo as Atraso;

                foreach (DepartamentoAsociado departamentoAsociado in atraso.Ficha.Departamentos.ToList())
                {
                    // The same department guard applies: a Departamento must be set and a matching
                    // worker row must exist.
                    if (departamentoAsociado.Departamento != null && listadoDetalleNominaDto.Trabajadores.Any(cc => cc.DepartamentoTooltip == departamentoAsociado.Departamento.Descripcion))
                    {
                        // Only concepts whose Sueldo is an Atraso are counted. Their devengo
                        // shares go to the concept line and to DEVENGOS.
                        foreach (ConceptoSalarialNomina concepto in atraso.ConceptosSalariales.Where(x => x.Sueldo is Atraso))
                        {
                            listadoDetalleNominaDto.Trabajadores.Where(cc => cc.DepartamentoTooltip == departamentoAsociado.Departamento.Descripcion)
                                .FirstOrDefault().ListaCSTrabajador.Where(cs => cs.Descripcion == concepto.Descripcion)
                                .FirstOrDefault().Importe += this.AplicarPorcentajeDepartamento(departamentoAsociado, concepto.Devengo, DateTime.DaysInMonth(
                                    atraso.FechaInicio.Year,atraso.FechaInicio.Month), atraso.FechaInicio, atraso.FechaFin);
                            // The DEVENGOS total gets the same share, using the month length of
                            // atraso.FechaInicio.
                            listadoDetalleNominaDto.Trabajadores.Where(cc => cc.DepartamentoTooltip == departamentoAsociado.Departamento.Descripcion)
                                .FirstOrDefault().ListaCSTrabajador.Where(cs => cs.Descripcion == "DEVENGOS")
                                .FirstOrDefault().Importe += this.AplicarPorcentajeDepartamento(departamentoAsociado, concepto.Devengo, DateTime.DaysInMonth(
                                    atraso.FechaInicio.Year, atraso.FechaInicio.Month), atraso.FechaInicio, atraso.FechaFin);
                        }

                        // The deduction pass covers the same concepts.
                        foreach (ConceptoSalarialNomina concepto in atraso.ConceptosSalariales.Where(x => x.Sueldo is Atraso))
                        {
                            listadoDetalleNominaDto.Trabajadores.Where(cc => cc.DepartamentoTooltip == departamentoAsociado.Departamento.Descripcion)
                                .FirstOrDefault().ListaCSTrabajador.Where(cs => cs.Descripcion == concepto.Descripcion)
                                .FirstOrDefault().Importe += this.AplicarPorcentajeDepartamento(departamentoAsociado, concepto.Deduccion, DateTime.DaysInMonth(
                                    atraso.FechaInicio.Year,atraso.FechaInicio.Month), atraso.FechaInicio, atraso.FechaFin);
                            // The deduction share is added to DEDUCCIONES.
                            listadoDetalleNominaDto.Trabajadores.Where(cc => cc.DepartamentoTooltip == departamentoAsociado.Departamento.Descripcion)
                                .FirstOrDefault().ListaCSTrabajador.Where(cs => cs.Descripcion == "DEDUCCIONES")
                                .FirstOrDefault().Importe += this.AplicarPorcentajeDepartamento(departamentoAsociado, concepto.Deduccion, DateTime.DaysInMonth(
                                    atraso.FechaInicio.Year, atraso.FechaInicio.Month), atraso.FechaInicio, atraso.FechaFin);
                            // For an Atraso, all six codes (400, 401, 402, 410, 411 and 412) are
                            // also added to "A CARGO EMPRESA", which covers both the Nomina and
                            // the ReciboFiniquito sets.
                            if (concepto.Codigo == "400" ||
                                concepto.Codigo == "401" ||
                                concepto.Codigo == "402" ||
                                concepto.Codigo == "410" ||
                                concepto.Codigo == "411" ||
                                concepto.Codigo == "412")
                            {
                                // The A CARGO EMPRESA line must exist in the row whenever one of
                                // these codes appears; otherwise the dereference throws.
                                listadoDetalleNominaDto.Trabajadores.Where(cc => cc.DepartamentoTooltip == departamentoAsociado.Departamento.Descripcion)
                                    .FirstOrDefault().ListaCSTrabajador.Where(cs => cs.Descripcion == "A CARGO EMPRESA")
                                    .FirstOrDefault().Importe += this.AplicarPorcentajeDepartamento(departamentoAsociado, concepto.Deduccion, DateTime.DaysInMonth(
                                        atraso.FechaInicio.Year,atraso.FechaInicio.Month), atraso.FechaInicio, atraso.FechaFin);
                            }
                        }
                        // LIQUIDO is overwritten from the running totals after both passes.
                        listadoDetalleNominaDto.Trabajadores.Where(cc => cc.DepartamentoTooltip == departamentoAsociado.Departamento.Descripcion)
                            .FirstOrDefault().ListaCSTrabajador.Where(cs => cs.Descripcion == "LIQUIDO")
                            .FirstOrDefault().Importe = listadoDetalleNominaDto.Trabajadores.Where(cc => cc.DepartamentoTooltip == departamentoAsociado.Departamento.Descripcion)
                                .FirstOrDefault().ListaCSTrabajador.Where(cs => cs.Descripcion == "DEVENGOS")
                                .FirstOrDefault().Importe - listadoDetalleNominaDto.Trabajadores.Where(cc => cc.DepartamentoTooltip == departamentoAsociado.Departamento.Descripcion)
                                .FirstOrDefault().ListaCSTrabajador.Where(cs => cs.Descripcion == "DEDUCCIONES")
                                .FirstOrDefault().Importe;
                    }
                }
            }

            // This branch handles Liquidacion and uses the same three codes as the Nomina branch.
            if (typeof(TMyDto) == typeof(Liquidacion))
            {
                // The as cast succeeds because of the exact type test above.
                Liquidacion liquidacion = sueldo as Liquidacion;

                foreach (DepartamentoAsociado departamentoAsociado in liquidacion.Ficha.Departamentos.ToList())
                {
                    // A department is skipped when it has no Departamento or when no worker row
                    // carries its description.
                    if (departamentoAsociado.Departamento != null && listadoDetalleNominaDto.Trabajadores.Any(cc => cc.DepartamentoTooltip == departamentoAsociado.Departamento.Descripcion))
                    {
                        // Only concepts whose Sueldo is a Liquidacion are counted. Devengo shares
                        // go to the concept line and to DEVENGOS.
                        foreach (ConceptoSalarialNomina concepto in liquidacion.ConceptosSalariales.Where(x => x.Sueldo is Liquidacion))
                        {
                            listadoDetalleNominaDto.Trabajadores.Where(cc => cc.DepartamentoTooltip == departamentoAsociado.Departamento.Descripcion)
                                .FirstOrDefault().ListaCSTrabajador.Where(cs => cs.Descripcion == concepto.Descripcion)
                                .FirstOrDefault().Importe += this.AplicarPorcentajeDepartamento(departamentoAsociado, concepto.Devengo, DateTime.DaysInMonth(
                                    liquidacion.FechaInicio.Year,liquidacion.FechaInicio.Month), liquidacion.FechaInicio, liquidacion.FechaFin);
                            // The same share is added to DEVENGOS, using the month length of
                            // liquidacion.FechaInicio.
                            listadoDetalleNominaDto.Trabajadores.Where(cc => cc.DepartamentoTooltip == departamentoAsociado.Departamento.Descripcion)
                                .FirstOrDefault().ListaCSTrabajador.Where(cs => cs.Descripcion == "DEVENGOS")
                                .FirstOrDefault().Importe += this.AplicarPorcentajeDepartamento(departamentoAsociado, concepto.Devengo, DateTime.DaysInMonth(
                                    liquidacion.FechaInicio.Year,liquidacion.FechaInicio.Month), liquidacion.FechaInicio, liquidacion.FechaFin);
                        }

                        // The deduction pass is run over the same filtered concepts.
                        foreach (ConceptoSalarialNomina concepto in liquidacion.ConceptosSalariales.Where(x => x.Sueldo is Liquidacion))
                        {
                            listadoDetalleNominaDto.Trabajadores.Where(cc => cc.DepartamentoTooltip == departamentoAsociado.Departamento.Descripcion)
                                .FirstOrDefault().ListaCSTrabajador.Where(cs => cs.Descripcion == concepto.Descripcion)
                                .FirstOrDefault().Importe += this.AplicarPorcentajeDepartamento(departamentoAsociado, concepto.Deduccion, DateTime.DaysInMonth(
                                    liquidacion.FechaInicio.Year,liquidacion.FechaInicio.Month), liquidacion.FechaInicio, liquidacion.FechaFin);
                            // Every deduction share accumulates into DEDUCCIONES.
                            listadoDetalleNominaDto.Trabajadores.Where(cc => cc.DepartamentoTooltip == departamentoAsociado.Departamento.Descripcion)
                                .FirstOrDefault().ListaCSTrabajador.Where(cs => cs.Descripcion == "DEDUCCIONES")
                                .FirstOrDefault().Importe += this.AplicarPorcentajeDepartamento(departamentoAsociado, concepto.Deduccion, DateTime.DaysInMonth(
                                    liquidacion.FechaInicio.Year,liquidacion.FechaInicio.Month), liquidacion.FechaInicio, liquidacion.FechaFin);
                            // Codes 400, 401 and 402 are also accumulated into "A CARGO EMPRESA"
                            // for a Liquidacion.
                            if (concepto.Codigo == "400" ||
                                concepto.Codigo == "401" ||
                                concepto.Codigo == "402")
                            {
                                // The amount added is the department's share of
                                // concepto.Deduccion, the same value that went into DEDUCCIONES.
                                listadoDetalleNominaDto.Trabajadores.Where(cc => cc.DepartamentoTooltip == departamentoAsociado.Departamento.Descripcion)
                                    .FirstOrDefault().ListaCSTrabajador.Where(cs => cs.Descripcion == "A CARGO EMPRESA")
                                    .FirstOrDefault().Importe += this.AplicarPorcentajeDepartamento(departamentoAsociado, concepto.Deduccion, DateTime.DaysInMonth(
                                        liquidacion.FechaInicio.Year,liquidacion.FechaInicio.Month), liquidacion.FechaInicio, liquidacion.FechaFin);
                            }
                        }
                        // This final assignment makes LIQUIDO equal to DEVENGOS minus DEDUCCIONES
                        // for the matched row. For example, 2000 minus 450 gives 1550.
                        listadoDetalleNominaDto.Trabajadores.Where(cc => cc.DepartamentoTooltip == departamentoAsociado.Departamento.Descripcion)
                            .FirstOrDefault().ListaCSTrabajador.Where(cs => cs.Descripcion == "LIQUIDO")
                            .FirstOrDefault().Importe = listadoDetalleNominaDto.Trabajadores.Where(cc => cc.DepartamentoTooltip == departamentoAsociado.Departamento.Descripcion)
                                .FirstOrDefault().ListaCSTrabajador.Where(cs => cs.Descripcion == "DEVENGOS")
                                .FirstOrDefault().Importe - listadoDetalleNominaDto.Trabajadores.Where(cc => cc.DepartamentoTooltip == departamentoAsociado.Departamento.Descripcion)
                                .FirstOrDefault().ListaCSTrabajador.Where(cs => cs.Descripcion == "DEDUCCIONES")
                                .FirstOrDefault().Importe;
                    }
                }
            }
        }
    }
}
