/*
 * Adds subtotal rows to the salary-concept chart: input rows are grouped by Empresa_Id and then by
 * Centro_Id, and each group's concept lists are merged by NombreCS into a "TOTAL CENTRO" row and a
 * "TOTAL EMPRESA" row. Detail rows are copied into the result unless only totals are wanted, each
 * centre's subtotal follows that centre's rows, and the company total follows the company's last
 * centre. When incluirNomina is set, the "Formación Continua" base in both totals is rebuilt from
 * the centre's Variaciones, fetched through RepositoryFactory. A subtotal is left out for a
 * single-row centre unless only totals are printed, and a company total appears only for a company
 * with more than one centre.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Infraestructure.CrossCutting;
using Ralrolio.Core.Infraestructure.Data.Repositories;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Implementation.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Entities.Listados;
using Ralrolio.Evolution.Laboral.Domain.Enums.Listados;
using Ralrolio.Evolution.Application.Services.Implementation;
using Ralrolio.Evolution.Application.Services.Interfaces;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados {
	public partial class ListadoService {

		#region Listados

		#region Personalizado - Cuadro de Conceptos Salariales de la nómina

		/// <summary>
		/// Returns a new list and does not reorder listado, so rows of one centre only stay
		/// together if they came in that order. periodo is the year used both as the company row's
		/// Ejercicio and as the window for the Variaciones.
		/// </summary>
		private IList<ListadoCuadroConceptosSalarialesNominaDto> AnyadirTotalEmpresaCuadroConceptos(List<ListadoCuadroConceptosSalarialesNominaDto> listado, int periodo, TipoSecuencia1Enum tipoSecuencia, bool incluirNomina, bool imprimirSoloTotales)
		{
			// Filled in output order: detail rows, then that centre's subtotal, and after all the
			// company's centres, the company total.
			IList<ListadoCuadroConceptosSalarialesNominaDto> final = new List<ListadoCuadroConceptosSalarialesNominaDto>();

			// GroupBy keeps keys in order of first appearance and rows in input order, so the
			// output follows the input order.
			var centros =
				listado.GroupBy(x => x.Empresa_Id);

            // Each company group gets its own total row, so sums never carry over between
            // companies.
            foreach (var centro in centros)
            {
                var item = new ListadoCuadroConceptosSalarialesNominaDto();
                item.Ejercicio = periodo;
                item.NombreTrabajador = "TOTAL EMPRESA";
                item.NombreCentro = "TOTAL EMPRESA";
                // Overwritten below with the name on each detail row, so the company row ends up
                // with the last row's NombreEmpresa.
                item.NombreEmpresa = String.Empty;
                // A second grouping by Centro_Id inside the company; a centre id shared by two
                // companies is summed separately in each.
                var trabajadores = centro.GroupBy(x => x.Centro_Id);
                // Counts the centres of this company; checked at the end to decide whether the
                // company total is emitted.
                int count = 0;

                foreach (var trabajador in trabajadores)
                {
                    // Only Ejercicio is set on the company row, so the centre subtotal keeps
                    // whatever default the DTO gives it.
                    var totalTrabajador = new ListadoCuadroConceptosSalarialesNominaDto();
                    totalTrabajador.NombreTrabajador = "TOTAL CENTRO";
                    // Runs once per centre, so any company row that is emitted (which needs at
                    // least two centres) has an empty NombreCentro instead of "TOTAL EMPRESA".
                    item.NombreCentro = String.Empty;
                    item.NombreEmpresa = String.Empty;

                    count++;
                    // Counts this centre's rows; a subtotal for a single row would just repeat it.
                    int i = 0;
                    // The company-level "Formación Continua" base as it stood before this centre's
                    // rows, so that adjusting this centre replaces only its own share of the
                    // company row and keeps what the earlier centres left there.
                    var formacionContinuaEmpresa = item.CSBases.Where(x => x.NombreCS == "Formación Continua").FirstOrDefault()?.Clone();
                    // Declared inside the centre loop, so it is true again for every centre and
                    // the company reset below runs at most once per centre.
                    bool isFirst = true;

                    foreach (var t in trabajador)
                    {
                        // Detail rows go in before the subtotal that is appended after the loop,
                        // giving rows first and then their total.
                        if (!imprimirSoloTotales) final.Add(t);
                        i++;
                        totalTrabajador.NombreCentro = t.NombreCentro;
                        totalTrabajador.NombreEmpresa = t.NombreEmpresa;
                        item.NombreEmpresa = t.NombreEmpresa;

                        // Every group below is summed the same way. A concept is matched by NombreCS;
                        // the first time it appears it is cloned, and after that it is added with
                        // SumarConcepto. Cloning keeps the sums off the detail row's own concepts.
                        // The same concept is added to both the centre subtotal and the company
                        // total.
                        foreach (var concepto in t.ConceptosSalarialesNomina) {
                            if (totalTrabajador.ConceptosSalarialesNomina.Any(x => x.NombreCS == concepto.NombreCS)) {
                                totalTrabajador
                                    .ConceptosSalarialesNomina
                                    .Where(x => x.NombreCS == concepto.NombreCS)
                                    .FirstOrDefault()
                                    .SumarConcepto(concepto);
                            }
                            else totalTrabajador.ConceptosSalarialesNomina.Add(concepto.Clone());

                            // The company list is keyed only by NombreCS, so concepts with the
                            // same name from different centres merge into one entry.
                            if (item.ConceptosSalarialesNomina.Any(x => x.NombreCS == concepto.NombreCS)) {
                                item
                                    .ConceptosSalarialesNomina
                                    .Where(x => x.NombreCS == concepto.NombreCS)
                                    .FirstOrDefault()
                                    .SumarConcepto(concepto);
                            }
                            else item.ConceptosSalarialesNomina.Add(concepto.Clone());
                        }

                        foreach (var concepto in t.CSDescuentos) {
                            if (totalTrabajador.CSDescuentos.Any(x => x.NombreCS == concepto.NombreCS)) {
                                totalTrabajador
                                    .CSDescuentos
                                    .Where(x => x.NombreCS == concepto.NombreCS)
                                    .FirstOrDefault()
                                    .SumarConcepto(concepto);
                            }
                            else totalTrabajador.CSDescuentos.Add(concepto.Clone());

                            if (item.CSDescuentos.Any(x => x.NombreCS == concepto.NombreCS)) {
                                item.CSDescuentos
                                    .Where(x => x.NombreCS == concepto.NombreCS)
                                    .FirstOrDefault()
                                .SumarConcepto(concepto);
                            }
                            else item.CSDescuentos.Add(concepto.Clone());
                        }

                        // The net totals are merged by name just like the other groups.
                        foreach (var concepto in t.TotalNeto) {
                            if (totalTrabajador.TotalNeto.Any(x=>x.NombreCS==concepto.NombreCS)) {
                                totalTrabajador.TotalNeto.Where(x => x.NombreCS == concepto.NombreCS).FirstOrDefault()
                                    .SumarConcepto(concepto);
                            }
                            else totalTrabajador.TotalNeto.Add(concepto.Clone());

                            if (item.TotalNeto.Any(x => x.NombreCS == concepto.NombreCS)) {
                                item.TotalNeto.Where(x => x.NombreCS == concepto.NombreCS).FirstOrDefault()
                                    .SumarConcepto(concepto);
                            }
                            else item.TotalNeto.Add(concepto.Clone());
                        }

                        foreach (var concepto in t.CSBases) {
                            if (totalTrabajador.CSBases.Any(x => x.NombreCS == concepto.NombreCS)) {
                                totalTrabajador.CSBases.Where(x => x.NombreCS == concepto.NombreCS).FirstOrDefault()
                                    .SumarConcepto(concepto);
                            }
                            else totalTrabajador.CSBases.Add(concepto.Clone());

                            if (item.CSBases.Any(x => x.NombreCS == concepto.NombreCS)) {
                                item.CSBases.Where(x => x.NombreCS == concepto.NombreCS).FirstOrDefault()
                                    .SumarConcepto(concepto);
                            }
                            else item.CSBases.Add(concepto.Clone());
                        }

                        foreach (var concepto in t.TotalCosteEmpresa) {
                            if (totalTrabajador.TotalCosteEmpresa.Any(x => x.NombreCS == concepto.NombreCS)) {
                                totalTrabajador.TotalCosteEmpresa.Where(x => x.NombreCS == concepto.NombreCS).FirstOrDefault()
                                    .SumarConcepto(concepto);
                            }
                            else totalTrabajador.TotalCosteEmpresa.Add(concepto.Clone());

                            if (item.TotalCosteEmpresa.Any(x => x.NombreCS == concepto.NombreCS)) {
                                item.TotalCosteEmpresa.Where(x => x.NombreCS == concepto.NombreCS).FirstOrDefault()
                                    .SumarConcepto(concepto);
                            }
                            else item.TotalCosteEmpresa.Add(concepto.Clone());
                        }

                        foreach (var concepto in t.OtrosCS) {
                            if (totalTrabajador.OtrosCS.Any(x => x.NombreCS == concepto.NombreCS)) {
                                totalTrabajador.OtrosCS.Where(x => x.NombreCS == concepto.NombreCS).FirstOrDefault()
                                    .SumarConcepto(concepto);
                            }
                            else totalTrabajador.OtrosCS.Add(concepto.Clone());

                            if (item.OtrosCS.Any(x => x.NombreCS == concepto.NombreCS)) {
                                item.OtrosCS.Where(x => x.NombreCS == concepto.NombreCS).FirstOrDefault()
                                    .SumarConcepto(concepto);
                            }
                            else item.OtrosCS.Add(concepto.Clone());
                        }

                        // Days and hours are merged by name as well; what adding means for these
                        // entries depends on SumarConcepto.
                        foreach (var concepto in t.DiasYHoras) {
                            if (totalTrabajador.DiasYHoras.Any(x => x.NombreCS == concepto.NombreCS)) {
                                totalTrabajador.DiasYHoras.Where(x => x.NombreCS == concepto.NombreCS).FirstOrDefault()
                                    .SumarConcepto(concepto);
                            }
                            else totalTrabajador.DiasYHoras.Add(concepto.Clone());

                            if (item.DiasYHoras.Any(x => x.NombreCS == concepto.NombreCS)) {
                                item.DiasYHoras.Where(x => x.NombreCS == concepto.NombreCS).FirstOrDefault()
                                    .SumarConcepto(concepto);
                            }
                            else item.DiasYHoras.Add(concepto.Clone());
                        }
                    }

                    // Replaces the summed "Formación Continua" base with the yearly bonuses
                    // recorded in the centre's Variaciones. The concept is found by display name,
                    // so renaming it turns this adjustment off. A centre with no such
                    // base, or with no Centro found, keeps the plain sum.
                    if (incluirNomina) {
                        // Any exception inside this block is caught and ignored, and whatever was
                        // zeroed or added before the exception stays in both totals.
                        try {
                            if (totalTrabajador.CSBases.Any(x => x.NombreCS == "Formación Continua")) {
                                // trabajador.Key is the Centro_Id of this group; the Centro is
                                // fetched twice, once for the null test and once to read
                                // Variaciones.
                                var centroRetencionIrpf = RepositoryFactory.GetById<Centro>(trabajador.Key) != null ? RepositoryFactory.GetById<Centro>(trabajador.Key).Variaciones : null;
                                if (centroRetencionIrpf != null) {
                                    // Zeroing the centre's summed base leaves room for only the
                                    // variations added below to make up its value.
                                    if (totalTrabajador.CSBases.Where(x => x.NombreCS == "Formación Continua").FirstOrDefault() != null) totalTrabajador.CSBases.Where(x => x.NombreCS == "Formación Continua").FirstOrDefault().SetToCero();
                                    // Resets the company base to the snapshot taken before this
                                    // centre. Example with two centres A and B: for A the snapshot
                                    // is null, so the base becomes zero plus A's variations. For B
                                    // the base holds that adjusted value plus B's raw rows, and
                                    // the reset leaves the adjusted A value, to which B's
                                    // variations are then added.
                                    if (isFirst && item.CSBases.Any(x => x.NombreCS == "Formación Continua")) {
                                        isFirst = false;
                                        item.CSBases.Where(x => x.NombreCS == "Formación Continua").FirstOrDefault().SetToCero();
                                        if (formacionContinuaEmpresa != null) item.CSBases.Where(x => x.NombreCS == "Formación Continua").FirstOrDefault().SumarConcepto(formacionContinuaEmpresa);
                                    }

                                    foreach (Variacion variacion in centroRetencionIrpf) {
                                        // DateTime throws if Mes is outside 1 to 12, and the catch
                                        // above takes it, which stops the rest of this centre's
                                        // variations.
                                        var fechaVariacion = new DateTime(variacion.Anyo, variacion.Mes, 1).StartOfMonth();
                                        var fechaPeriodo = new DateTime(periodo, 1, 1);
                                        // Keeps only variations inside the calendar year given by
                                        // periodo. With periodo P, a variation of year P and month
                                        // 5 is added to month 5, while one from year P-1 is
                                        // skipped.
                                        if (fechaVariacion.Ticks >= fechaPeriodo.StartOfYear().Ticks && fechaVariacion.Ticks <= fechaPeriodo.EndOfYear().Ticks) {
                                            // The month is passed so SumarVariacion can place the
                                            // bonus in that month of the centre's base.
                                            totalTrabajador.CSBases.Where(x => x.NombreCS == "Formación Continua").FirstOrDefault().SumarVariacion(variacion.BonificacionFormacionContinua, fechaVariacion.Month);
                                            // Checked separately because the company list may lack
                                            // the concept when the reset above did not run for it.
                                            if (item.CSBases.Any(x => x.NombreCS == "Formación Continua")) {
                                                item.CSBases.Where(x => x.NombreCS == "Formación Continua").FirstOrDefault().SumarVariacion(variacion.BonificacionFormacionContinua, fechaVariacion.Month);
                                            }
                                        }
                                    }
                                }
                            }
                        } catch (Exception) { /*Empresas no transformadas con Formacion Continua*/ }
                    }

                    // With imprimirSoloTotales a single-row centre still gets its subtotal, since
                    // its detail row was not added.
                    if (i > 1 || imprimirSoloTotales) {
                        final.Add(totalTrabajador);
                    }
                }

                // A company with one centre gets no total row, even with imprimirSoloTotales,
                // because the centre subtotal already carries the same sums.
                if (count > 1) final.Add(item);
            }
            // Returns an empty list when listado is empty.
            return final;
		}

		#endregion

		#endregion

	}
}
