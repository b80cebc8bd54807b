/*
 * Builds the day, hour and week rows of a payroll detail listing for one worker, and registers the
 * same row names in the work-centre listing. It first collects the time records of every payslip's
 * Ficha that fall in the requested period, then narrows them to day-and-hour records. It then
 * works through a fixed sequence of concepts. Payslip-based concepts sum a field of each Nomina or
 * its DatosCalculoNomina, and record-based concepts sum TotalDias over the records of one Tipo.
 * Each concept is matched by NombreCS in both lists, so the two lists passed in are shared state
 * that earlier calls have filled and later calls extend.
 */
namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
    using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
    using Ralrolio.Core.Infraestructure.Utils;
    using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
    using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;

    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped {
        /// <summary>
        /// Adds one row per day, hour and week concept to the centre list and to this worker's
        /// list, in the fixed order below. It can run several times for the same worker (for
        /// example once per batch of payslips), so worker rows add to what is already there instead
        /// of replacing it. With an empty payslip list every row is still created, with a total of
        /// zero.
        /// </summary>
        private void CalcularDiasHorasDetalleNomina(ListadoDetalleNominaDto listadoDetalleNominaCentro,ListadoTrabajadoresDetalleNominaDto detalleTrabajador, TrabajadorListadoDto trabajador, List<Nomina> nominas, DateTime PeriodoInicial, DateTime PeriodoFinal, bool TrabajadoresPorFichas) {
            // These are the worker's time records from the files linked to the given payslips,
            // kept only when they fall inside the period from PeriodoInicial to PeriodoFinal.
            IList<VariacionBase> variaciones;
            // This list is narrowed from variaciones once, before any row is built, so every
            // record-based row below sees the same filtered set. Because ToList copies the
            // selection into a new list, a record added to a Ficha after this point is not counted
            // in this call.
            IList<VariacionDiaYHora> variacionesDiaYHora;
            // Both branches build the same lists from each payslip's Ficha. A change to the
            // selection logic must go into both.
            if (TrabajadoresPorFichas)
            {
                // A Ficha shared by several payslips is visited once per payslip, so its time
                // records appear that many times in the totals.
                variaciones = nominas.Select(n => n.Ficha).SelectMany(m => m.Variaciones).Where(m => m.FechaPeriodo <= PeriodoFinal && m.FechaPeriodo.EndOfMonth() >= PeriodoInicial).ToList();
                // Only day-and-hour records are used below. The other record types are kept in
                // variaciones but not summed here.
                variacionesDiaYHora = variaciones.OfType<VariacionDiaYHora>().ToList();
            }
            else
            {
                // Both ends of the filter are inclusive. A record whose FechaPeriodo equals
                // PeriodoFinal is kept, and a record dated before PeriodoInicial is still kept
                // when its EndOfMonth value is on or after PeriodoInicial. A null nominas, a
                // payslip with a null Ficha, or a Ficha with null Variaciones throws here, before
                // any row is written to either list.
                variaciones = nominas.Select(n => n.Ficha).SelectMany(m => m.Variaciones).Where(m => m.FechaPeriodo <= PeriodoFinal && m.FechaPeriodo.EndOfMonth() >= PeriodoInicial).ToList();
                // OfType keeps only entries whose runtime type is VariacionDiaYHora or derives
                // from it, and it skips null entries. A null record in Variaciones therefore never
                // reaches the Tipo filters below.
                variacionesDiaYHora = variaciones.OfType<VariacionDiaYHora>().ToList();
            }
            
            //Dias
                ConceptoDetalleNomina diasCotizados = new ConceptoDetalleNomina("Días cotizados", 0, "diasYHoras");
                // The centre list holds each concept once, keyed by NombreCS, and only marks
                // the row as present. Its Importe stays at the zero it was created with. The first
                // worker processed sets the order of the centre rows.
                if (!listadoDetalleNominaCentro.ListaCSEmpresa.Any(w => w.NombreCS == diasCotizados.NombreCS))
                    listadoDetalleNominaCentro.ListaCSEmpresa.Add(diasCotizados);

                // Rows are matched on the exact NombreCS text. The literal in the else branch
                // must stay identical to the one above, or every call adds a new row instead of
                // adding to the existing one.
                if (detalleTrabajador.ListaCSTrabajador.Any(w => w.NombreCS == diasCotizados.NombreCS))
                {

                    // Any has just confirmed a match, so FirstOrDefault cannot return null here.
                    // If the list somehow held duplicates, only the first one would be increased.
                    var detalleNominaEmpresa = detalleTrabajador.ListaCSTrabajador.Where(w => w.NombreCS == diasCotizados.NombreCS).FirstOrDefault();
                    // Adds the contributed days of every payslip to the running total. For
                    // example, an existing 30 plus payslips with 31 and 28 days gives 89.
                    detalleNominaEmpresa.Importe = detalleNominaEmpresa.Importe + nominas.Select(n => n.DiasCotizados).ToList().Sum();
                }
                else
                {
                    // This is a separate instance from the centre row created above. The sum
                    // written into this worker row never reaches the centre list, whose copy keeps
                    // its Importe of 0.
                    ConceptoDetalleNomina detalleNomina = new ConceptoDetalleNomina("Días cotizados", 0, "diasYHoras");
                    // Sum over an empty payslip list is 0, so the new row starts at zero, not
                    // null.
                    detalleNomina.Importe = nominas.Select(n => n.DiasCotizados).ToList().Sum();
                    // Appending keeps the worker rows in the order they were first created. On the
                    // next call for the same worker this row is found by the Any check and
                    // increased instead of added again.
                    detalleTrabajador.ListaCSTrabajador.Add(detalleNomina);
                }


                // Uses the same keying and accumulation pattern as contributed days, with the
                // payslip's DiasCotizadosIT total.
                ConceptoDetalleNomina diasCotizadosIT = new ConceptoDetalleNomina("Días cotizados IT", 0, "diasYHoras");
                // After the first call, every name in this method is already in the centre list.
                // From then on these centre checks append nothing, and only the worker rows
                // change.
                if (!listadoDetalleNominaCentro.ListaCSEmpresa.Any(w => w.NombreCS == diasCotizadosIT.NombreCS))
                    listadoDetalleNominaCentro.ListaCSEmpresa.Add(diasCotizadosIT);

                // The == comparison on strings is ordinal, so it is case-sensitive and
                // accent-sensitive. A name that differs only in capitals or in an accent would be
                // treated as a different row.
                if (detalleTrabajador.ListaCSTrabajador.Any(w => w.NombreCS == diasCotizadosIT.NombreCS))
                {
                    var detalleNominaEmpresa = detalleTrabajador.ListaCSTrabajador.Where(w => w.NombreCS == diasCotizadosIT.NombreCS).FirstOrDefault();
                    // For example, an existing 2 plus payslips with 5 and 0 IT days gives 7. A
                    // payslip without IT days adds nothing, but it is still read.
                    detalleNominaEmpresa.Importe = detalleNominaEmpresa.Importe + nominas.Select(n => n.DiasCotizadosIT).ToList().Sum();
                }
                else
                {
                    ConceptoDetalleNomina detalleNomina = new ConceptoDetalleNomina("Días cotizados IT", 0, "diasYHoras");
                    // A worker with no IT days on any payslip still gets this row with 0. This way
                    // every worker carries the same set of rows after the first call.
                    detalleNomina.Importe = nominas.Select(n => n.DiasCotizadosIT).ToList().Sum();
                    detalleTrabajador.ListaCSTrabajador.Add(detalleNomina);
                }

                // Accrued days come straight from the payslips, not from the time records, so they
                // do not depend on the period filter.
                ConceptoDetalleNomina diasDevengados = new ConceptoDetalleNomina("Días devengados", 0, "diasYHoras");
                // When the centre list already holds this name, the object built on the previous
                // line is not stored anywhere. The worker branch below builds its own instance
                // rather than reusing that object.
                if (!listadoDetalleNominaCentro.ListaCSEmpresa.Any(w => w.NombreCS == diasDevengados.NombreCS))
                    listadoDetalleNominaCentro.ListaCSEmpresa.Add(diasDevengados);

                if (detalleTrabajador.ListaCSTrabajador.Any(w => w.NombreCS == diasDevengados.NombreCS))
                {
                    var detalleNominaEmpresa = detalleTrabajador.ListaCSTrabajador.Where(w => w.NombreCS == diasDevengados.NombreCS).FirstOrDefault();
                    // For example, an existing 60 plus payslips with 31 and 30 accrued days gives
                    // 121.
                    detalleNominaEmpresa.Importe = detalleNominaEmpresa.Importe + nominas.Select(n => n.DiasDevengados).ToList().Sum();
                }
                else
                {
                    ConceptoDetalleNomina detalleNomina = new ConceptoDetalleNomina("Días devengados", 0, "diasYHoras");
                    // When nominas is empty, this row is created at 0 even if time records exist
                    // for the period, because this sum never reads variaciones.
                    detalleNomina.Importe = nominas.Select(n => n.DiasDevengados).ToList().Sum();
                    detalleTrabajador.ListaCSTrabajador.Add(detalleNomina);
                }

                // Monday-to-Friday and Monday-to-Saturday working days are separate payslip
                // fields, and each is kept in its own row.
                ConceptoDetalleNomina diasLV = new ConceptoDetalleNomina("Días trabajados L-V", 0, "diasYHoras");
                if (!listadoDetalleNominaCentro.ListaCSEmpresa.Any(w => w.NombreCS == diasLV.NombreCS))
                    listadoDetalleNominaCentro.ListaCSEmpresa.Add(diasLV);

                if (detalleTrabajador.ListaCSTrabajador.Any(w => w.NombreCS == diasLV.NombreCS))
                {
                    var detalleNominaEmpresa = detalleTrabajador.ListaCSTrabajador.Where(w => w.NombreCS == diasLV.NombreCS).FirstOrDefault();
                    // The value is read through DatosCalculoNomina. A payslip whose
                    // DatosCalculoNomina is null throws a NullReferenceException inside the
                    // lambda, and the rows added before this point stay in both lists.
                    detalleNominaEmpresa.Importe = detalleNominaEmpresa.Importe + nominas.Select(n => n.DatosCalculoNomina.DiasLunesAViernes).ToList().Sum();
                }
                else
                {
                    ConceptoDetalleNomina detalleNomina = new ConceptoDetalleNomina("Días trabajados L-V", 0, "diasYHoras");
                    // For a worker seen for the first time, payslips with 22 and 20
                    // Monday-to-Friday days give a new row of 42.
                    detalleNomina.Importe = nominas.Select(n => n.DatosCalculoNomina.DiasLunesAViernes).ToList().Sum();
                    detalleTrabajador.ListaCSTrabajador.Add(detalleNomina);
                }

                ConceptoDetalleNomina diasLS = new ConceptoDetalleNomina("Días trabajados L-S", 0, "diasYHoras");
                if (!listadoDetalleNominaCentro.ListaCSEmpresa.Any(w => w.NombreCS == diasLS.NombreCS))
                    listadoDetalleNominaCentro.ListaCSEmpresa.Add(diasLS);

                if (detalleTrabajador.ListaCSTrabajador.Any(w => w.NombreCS == diasLS.NombreCS))
                {
                    var detalleNominaEmpresa = detalleTrabajador.ListaCSTrabajador.Where(w => w.NombreCS == diasLS.NombreCS).FirstOrDefault();
                    // For example, an existing 26 plus payslips with 26 and 24 Monday-to-Saturday
                    // days gives 76. This total is independent of the L-V row, even though both
                    // read DatosCalculoNomina.
                    detalleNominaEmpresa.Importe = detalleNominaEmpresa.Importe + nominas.Select(n => n.DatosCalculoNomina.DiasLunesASabado).ToList().Sum();
                }
                else
                {
                    ConceptoDetalleNomina detalleNomina = new ConceptoDetalleNomina("Días trabajados L-S", 0, "diasYHoras");
                    // As with L-V, every payslip must have a non-null DatosCalculoNomina, or this
                    // line throws and the row is not added.
                    detalleNomina.Importe = nominas.Select(n => n.DatosCalculoNomina.DiasLunesASabado).ToList().Sum();
                    detalleTrabajador.ListaCSTrabajador.Add(detalleNomina);
                }

                // Sanction days are the records of type DiasSancion.
                ConceptoDetalleNomina diasSancion = new ConceptoDetalleNomina("Días sanción", 0, "diasYHoras");
                if (!listadoDetalleNominaCentro.ListaCSEmpresa.Any(w => w.NombreCS == diasSancion.NombreCS))
                    listadoDetalleNominaCentro.ListaCSEmpresa.Add(diasSancion);

                if (detalleTrabajador.ListaCSTrabajador.Any(w => w.NombreCS == diasSancion.NombreCS))
                {
                    var detalleNominaEmpresa = detalleTrabajador.ListaCSTrabajador.Where(w => w.NombreCS == diasSancion.NombreCS).FirstOrDefault();
                    // Only records that passed the period filter contribute. Records outside the
                    // period leave the total unchanged.
                    detalleNominaEmpresa.Importe = detalleNominaEmpresa.Importe + variacionesDiaYHora.Where(w => w.Tipo == TipoDiaYHoraEnum.DiasSancion).Select(m => m.TotalDias).ToList().Sum();
                }
                else
                {
                    ConceptoDetalleNomina detalleNomina = new ConceptoDetalleNomina("Días sanción", 0, "diasYHoras");
                    // The Tipo filter runs over the list that is already limited to the period.
                    // Two sanction records inside the period with TotalDias 3 and 2 give a new row
                    // of 5.
                    detalleNomina.Importe = variacionesDiaYHora.Where(w => w.Tipo == TipoDiaYHoraEnum.DiasSancion).Select(m => m.TotalDias).ToList().Sum();
                    detalleTrabajador.ListaCSTrabajador.Add(detalleNomina);
                }

                // From here on, the day rows sum the TotalDias of the time records of the matching
                // type. A record counts in exactly one of these rows, because it has one type.
                ConceptoDetalleNomina diasAbstencion = new ConceptoDetalleNomina("Días abstención", 0, "diasYHoras");
                if (!listadoDetalleNominaCentro.ListaCSEmpresa.Any(w => w.NombreCS == diasAbstencion.NombreCS))
                    listadoDetalleNominaCentro.ListaCSEmpresa.Add(diasAbstencion);

                if (detalleTrabajador.ListaCSTrabajador.Any(w => w.NombreCS == diasAbstencion.NombreCS))
                {
                    var detalleNominaEmpresa = detalleTrabajador.ListaCSTrabajador.Where(w => w.NombreCS == diasAbstencion.NombreCS).FirstOrDefault();
                    // For example, an existing 1 plus abstention records of 2 and 1 gives 4.
                    // Records of any other Tipo are ignored by this filter.
                    detalleNominaEmpresa.Importe = detalleNominaEmpresa.Importe + variacionesDiaYHora.Where(w => w.Tipo == TipoDiaYHoraEnum.DiasAbstencion).Select(m => m.TotalDias).ToList().Sum();
                }
                else
                {
                    ConceptoDetalleNomina detalleNomina = new ConceptoDetalleNomina("Días abstención", 0, "diasYHoras");
                    detalleNomina.Importe = variacionesDiaYHora.Where(w => w.Tipo == TipoDiaYHoraEnum.DiasAbstencion).Select(m => m.TotalDias).ToList().Sum();
                    detalleTrabajador.ListaCSTrabajador.Add(detalleNomina);
                }

                // Partial and total strike are different types and are reported in
                // separate rows. They are never combined.
                ConceptoDetalleNomina diasHuelgaParcial = new ConceptoDetalleNomina("Días huelga parcial", 0, "diasYHoras");
                if (!listadoDetalleNominaCentro.ListaCSEmpresa.Any(w => w.NombreCS == diasHuelgaParcial.NombreCS))
                    listadoDetalleNominaCentro.ListaCSEmpresa.Add(diasHuelgaParcial);

                if (detalleTrabajador.ListaCSTrabajador.Any(w => w.NombreCS == diasHuelgaParcial.NombreCS))
                {
                    var detalleNominaEmpresa = detalleTrabajador.ListaCSTrabajador.Where(w => w.NombreCS == diasHuelgaParcial.NombreCS).FirstOrDefault();
                    // For example, an existing 1 plus partial-strike records of 2 and 1 gives 4.
                    // None of these records is added to the total-strike row that follows.
                    detalleNominaEmpresa.Importe = detalleNominaEmpresa.Importe + variacionesDiaYHora.Where(w => w.Tipo == TipoDiaYHoraEnum.DiasHuelgaParcial).Select(m => m.TotalDias).ToList().Sum();
                }
                else
                {
                    ConceptoDetalleNomina detalleNomina = new ConceptoDetalleNomina("Días huelga parcial", 0, "diasYHoras");
                    detalleNomina.Importe = variacionesDiaYHora.Where(w => w.Tipo == TipoDiaYHoraEnum.DiasHuelgaParcial).Select(m => m.TotalDias).ToList().Sum();
                    detalleTrabajador.ListaCSTrabajador.Add(detalleNomina);
                }

                ConceptoDetalleNomina diasHuelgaTotal = new ConceptoDetalleNomina("Días huelga total", 0, "diasYHoras");
                if (!listadoDetalleNominaCentro.ListaCSEmpresa.Any(w => w.NombreCS == diasHuelgaTotal.NombreCS))
                    listadoDetalleNominaCentro.ListaCSEmpresa.Add(diasHuelgaTotal);

                if (detalleTrabajador.ListaCSTrabajador.Any(w => w.NombreCS == diasHuelgaTotal.NombreCS))
                {
                    var detalleNominaEmpresa = detalleTrabajador.ListaCSTrabajador.Where(w => w.NombreCS == diasHuelgaTotal.NombreCS).FirstOrDefault();
                    // Only records whose Tipo is DiasHuelgaTotal are added here. A partial-strike
                    // record, even in the same period, leaves this total unchanged.
                    detalleNominaEmpresa.Importe = detalleNominaEmpresa.Importe + variacionesDiaYHora.Where(w => w.Tipo == TipoDiaYHoraEnum.DiasHuelgaTotal).Select(m => m.TotalDias).ToList().Sum();
                }
                else
                {
                    ConceptoDetalleNomina detalleNomina = new ConceptoDetalleNomina("Días huelga total", 0, "diasYHoras");
                    detalleNomina.Importe = variacionesDiaYHora.Where(w => w.Tipo == TipoDiaYHoraEnum.DiasHuelgaTotal).Select(m => m.TotalDias).ToList().Sum();
                    detalleTrabajador.ListaCSTrabajador.Add(detalleNomina);
                }

                // Holiday days taken in the period and holidays not taken are separate
                // types, and each has its own row.
                ConceptoDetalleNomina diasVacDisfrutadasPeriodo = new ConceptoDetalleNomina("Días vacaciones disfrutadas periodo", 0, "diasYHoras");
                if (!listadoDetalleNominaCentro.ListaCSEmpresa.Any(w => w.NombreCS == diasVacDisfrutadasPeriodo.NombreCS))
                    listadoDetalleNominaCentro.ListaCSEmpresa.Add(diasVacDisfrutadasPeriodo);

                if (detalleTrabajador.ListaCSTrabajador.Any(w => w.NombreCS == diasVacDisfrutadasPeriodo.NombreCS))
                {
                    var detalleNominaEmpresa = detalleTrabajador.ListaCSTrabajador.Where(w => w.NombreCS == diasVacDisfrutadasPeriodo.NombreCS).FirstOrDefault();
					// For example, an existing 5 plus holiday records of 10 and 3 days taken in
					// the period gives 18.
					detalleNominaEmpresa.Importe = detalleNominaEmpresa.Importe + variacionesDiaYHora.Where(w => w.Tipo == TipoDiaYHoraEnum.DiasVacacionesDisfrutadasPeriodo).Select(m => m.TotalDias).ToList().Sum();
                }
                else
                {
                    ConceptoDetalleNomina detalleNomina = new ConceptoDetalleNomina("Días vacaciones disfrutadas periodo", 0, "diasYHoras");
					// A record of another type, such as DiasVacacionesNoDisfrutadas, leaves this
					// new row at 0. That record is counted only in the next row.
					detalleNomina.Importe = variacionesDiaYHora.Where(w => w.Tipo == TipoDiaYHoraEnum.DiasVacacionesDisfrutadasPeriodo).Select(m => m.TotalDias).ToList().Sum();
                    detalleTrabajador.ListaCSTrabajador.Add(detalleNomina);
                }
			
				ConceptoDetalleNomina diasVacNoDisfrutadas = new ConceptoDetalleNomina("Días vacaciones no disfrutadas", 0, "diasYHoras");
                if (!listadoDetalleNominaCentro.ListaCSEmpresa.Any(w => w.NombreCS == diasVacNoDisfrutadas.NombreCS))
                    listadoDetalleNominaCentro.ListaCSEmpresa.Add(diasVacNoDisfrutadas);
				
                if (detalleTrabajador.ListaCSTrabajador.Any(w => w.NombreCS == diasVacNoDisfrutadas.NombreCS))
                {
                    var detalleNominaEmpresa = detalleTrabajador.ListaCSTrabajador.Where(w => w.NombreCS == diasVacNoDisfrutadas.NombreCS).FirstOrDefault();
                    // For example, an existing 2 plus not-taken holiday records of 4 and 1 gives
                    // 7.
                    detalleNominaEmpresa.Importe = detalleNominaEmpresa.Importe + variacionesDiaYHora.Where(w => w.Tipo == TipoDiaYHoraEnum.DiasVacacionesNoDisfrutadas).Select(m => m.TotalDias).ToList().Sum();
                }
                else
                {
                    ConceptoDetalleNomina detalleNomina = new ConceptoDetalleNomina("Días vacaciones no disfrutadas", 0, "diasYHoras");
                    // The new row starts from the period's not-taken holiday records alone. With
                    // no such record it is added at 0.
                    detalleNomina.Importe = variacionesDiaYHora.Where(w => w.Tipo == TipoDiaYHoraEnum.DiasVacacionesNoDisfrutadas).Select(m => m.TotalDias).ToList().Sum();
                    detalleTrabajador.ListaCSTrabajador.Add(detalleNomina);
                }
				
				// Follows the same pattern: an existing row gets the period's matching records
				// added, and a missing row is created with that sum.
				ConceptoDetalleNomina diasAsuntosPropios = new ConceptoDetalleNomina("Días asuntos propios", 0, "diasYHoras");
                 if (!listadoDetalleNominaCentro.ListaCSEmpresa.Any(w => w.NombreCS == diasAsuntosPropios.NombreCS))
                     listadoDetalleNominaCentro.ListaCSEmpresa.Add(diasAsuntosPropios);
				
                 if (detalleTrabajador.ListaCSTrabajador.Any(w => w.NombreCS == diasAsuntosPropios.NombreCS))
                 {
                     var detalleNominaEmpresa = detalleTrabajador.ListaCSTrabajador.Where(w => w.NombreCS == diasAsuntosPropios.NombreCS).FirstOrDefault();
                     // For example, an existing 1 plus personal-matter records of 1 and 2 gives 4.
                     detalleNominaEmpresa.Importe = detalleNominaEmpresa.Importe + variacionesDiaYHora.Where(w => w.Tipo == TipoDiaYHoraEnum.DiasAsuntosPropios).Select(m => m.TotalDias).ToList().Sum();
                 }
                 else
                 {
                     ConceptoDetalleNomina detalleNomina = new ConceptoDetalleNomina("Días asuntos propios", 0, "diasYHoras");
                     detalleNomina.Importe = variacionesDiaYHora.Where(w => w.Tipo == TipoDiaYHoraEnum.DiasAsuntosPropios).Select(m => m.TotalDias).ToList().Sum();
                     detalleTrabajador.ListaCSTrabajador.Add(detalleNomina);
                 }
				
				// Days of a workforce adjustment procedure (expediente de regulación de empleo)
				// are taken from records whose type is DiasExpediente.
				ConceptoDetalleNomina diasExpediente = new ConceptoDetalleNomina("Días expediente regulación empleo", 0, "diasYHoras");
                if (!listadoDetalleNominaCentro.ListaCSEmpresa.Any(w => w.NombreCS == diasExpediente.NombreCS))
                    listadoDetalleNominaCentro.ListaCSEmpresa.Add(diasExpediente);

                if (detalleTrabajador.ListaCSTrabajador.Any(w => w.NombreCS == diasExpediente.NombreCS))
                {
                    var detalleNominaEmpresa = detalleTrabajador.ListaCSTrabajador.Where(w => w.NombreCS == diasExpediente.NombreCS).FirstOrDefault();
                    // This filters on DiasExpedienteRegulacionEmpleo. The key is the full text
                    // "Días expediente regulación empleo", not the shorter local variable name.
                    detalleNominaEmpresa.Importe = detalleNominaEmpresa.Importe + variacionesDiaYHora.Where(w => w.Tipo == TipoDiaYHoraEnum.DiasExpedienteRegulacionEmpleo).Select(m => m.TotalDias).ToList().Sum();
                }
                else
                {
                    ConceptoDetalleNomina detalleNomina = new ConceptoDetalleNomina("Días expediente regulación empleo", 0, "diasYHoras");
                    // A worker with no workforce-adjustment records in the period gets this row at
                    // 0, which keeps the set of rows the same for every worker.
                    detalleNomina.Importe = variacionesDiaYHora.Where(w => w.Tipo == TipoDiaYHoraEnum.DiasExpedienteRegulacionEmpleo).Select(m => m.TotalDias).ToList().Sum();
                    detalleTrabajador.ListaCSTrabajador.Add(detalleNomina);
                }
				
				// Unpaid and paid leave come from different types and are kept in
				// separate rows.
				ConceptoDetalleNomina diasPermisoNoRetribuido = new ConceptoDetalleNomina("Días permiso no retribuido", 0, "diasYHoras");
                if (!listadoDetalleNominaCentro.ListaCSEmpresa.Any(w => w.NombreCS == diasPermisoNoRetribuido.NombreCS))
                    listadoDetalleNominaCentro.ListaCSEmpresa.Add(diasPermisoNoRetribuido);

                if (detalleTrabajador.ListaCSTrabajador.Any(w => w.NombreCS == diasPermisoNoRetribuido.NombreCS))
                {
                    var detalleNominaEmpresa = detalleTrabajador.ListaCSTrabajador.Where(w => w.NombreCS == diasPermisoNoRetribuido.NombreCS).FirstOrDefault();
                    // For example, an existing 3 plus unpaid-leave records of 2 and 2 gives 7.
                    // Paid-leave records are not added here.
                    detalleNominaEmpresa.Importe = detalleNominaEmpresa.Importe + variacionesDiaYHora.Where(w => w.Tipo == TipoDiaYHoraEnum.DiasPermisoNoRetribuido).Select(m => m.TotalDias).ToList().Sum();
                }
                else
                {
                    ConceptoDetalleNomina detalleNomina = new ConceptoDetalleNomina("Días permiso no retribuido", 0, "diasYHoras");
                    detalleNomina.Importe = variacionesDiaYHora.Where(w => w.Tipo == TipoDiaYHoraEnum.DiasPermisoNoRetribuido).Select(m => m.TotalDias).ToList().Sum();
                    detalleTrabajador.ListaCSTrabajador.Add(detalleNomina);
                }

                ConceptoDetalleNomina diasPermisoRetribuido = new ConceptoDetalleNomina("Días permiso retribuido", 0, "diasYHoras");
                if (!listadoDetalleNominaCentro.ListaCSEmpresa.Any(w => w.NombreCS == diasPermisoRetribuido.NombreCS))
                    listadoDetalleNominaCentro.ListaCSEmpresa.Add(diasPermisoRetribuido);

                if (detalleTrabajador.ListaCSTrabajador.Any(w => w.NombreCS == diasPermisoRetribuido.NombreCS))
                {
                    var detalleNominaEmpresa = detalleTrabajador.ListaCSTrabajador.Where(w => w.NombreCS == diasPermisoRetribuido.NombreCS).FirstOrDefault();
                    // Only DiasPermisoRetribuido records are added here. An existing 0 plus
                    // paid-leave records of 1 and 1 gives 2.
                    detalleNominaEmpresa.Importe = detalleNominaEmpresa.Importe + variacionesDiaYHora.Where(w => w.Tipo == TipoDiaYHoraEnum.DiasPermisoRetribuido).Select(m => m.TotalDias).ToList().Sum();
                }
                else
                {
                    ConceptoDetalleNomina detalleNomina = new ConceptoDetalleNomina("Días permiso retribuido", 0, "diasYHoras");
                    detalleNomina.Importe = variacionesDiaYHora.Where(w => w.Tipo == TipoDiaYHoraEnum.DiasPermisoRetribuido).Select(m => m.TotalDias).ToList().Sum();
                    detalleTrabajador.ListaCSTrabajador.Add(detalleNomina);
                }

                // The filter used here is the one written below. Keep the literal in both branches
                // identical so the row continues to accumulate.
                ConceptoDetalleNomina diasJornadasReales = new ConceptoDetalleNomina("Días jornadas reales", 0, "diasYHoras");
                if (!listadoDetalleNominaCentro.ListaCSEmpresa.Any(w => w.NombreCS == diasJornadasReales.NombreCS))
                    listadoDetalleNominaCentro.ListaCSEmpresa.Add(diasJornadasReales);

                if (detalleTrabajador.ListaCSTrabajador.Any(w => w.NombreCS == diasJornadasReales.NombreCS))
                {
                    var detalleNominaEmpresa = detalleTrabajador.ListaCSTrabajador.Where(w => w.NombreCS == diasJornadasReales.NombreCS).FirstOrDefault();
                    detalleNominaEmpresa.Importe = detalleNominaEmpresa.Importe + (diasVacNoDisfrutadas.Importe = variacionesDiaYHora.Where(w => w.Tipo == TipoDiaYHoraEnum.DiasVacacionesNoDisfrutadas).Select(m => m.TotalDias).ToList().Sum());
                }
                else
                {
                    ConceptoDetalleNomina detalleNomina = new ConceptoDetalleNomina("Días jornadas reales", 0, "diasYHoras");
                    detalleNomina.Importe = variacionesDiaYHora.Where(w => w.Tipo == TipoDiaYHoraEnum.DiasVacacionesNoDisfrutadas).Select(m => m.TotalDias).ToList().Sum();
                    detalleTrabajador.ListaCSTrabajador.Add(detalleNomina);
                }

                // This is the last day row. The hour rows that follow reuse the same pattern.
                ConceptoDetalleNomina diasInactividad = new ConceptoDetalleNomina("Días inactividad", 0, "diasYHoras");
                if (!listadoDetalleNominaCentro.ListaCSEmpresa.Any(w => w.NombreCS == diasInactividad.NombreCS))
                    listadoDetalleNominaCentro.ListaCSEmpresa.Add(diasInactividad);

                if (detalleTrabajador.ListaCSTrabajador.Any(w => w.NombreCS == diasInactividad.NombreCS))
                {
                    var detalleNominaEmpresa = detalleTrabajador.ListaCSTrabajador.Where(w => w.NombreCS == diasInactividad.NombreCS).FirstOrDefault();
                    // For example, an existing 10 plus inactivity records of 5 and 5 gives 20.
                    detalleNominaEmpresa.Importe = detalleNominaEmpresa.Importe + variacionesDiaYHora.Where(w => w.Tipo == TipoDiaYHoraEnum.DiasInactividad).Select(m => m.TotalDias).ToList().Sum();
                }
                else
                {
                    ConceptoDetalleNomina detalleNomina = new ConceptoDetalleNomina("Días inactividad", 0, "diasYHoras");
                    // This is the last row built from day records before the hour rows. A failure
                    // in any earlier block means this row is never added in that call.
                    detalleNomina.Importe = variacionesDiaYHora.Where(w => w.Tipo == TipoDiaYHoraEnum.DiasInactividad).Select(m => m.TotalDias).ToList().Sum();
                    detalleTrabajador.ListaCSTrabajador.Add(detalleNomina);
                }


                //HOras
                ConceptoDetalleNomina horasCotizadas = new ConceptoDetalleNomina("Horas cotizadas", 0, "diasYHoras");
                // Like the day rows, the centre list keeps one zero-valued row per NombreCS.
                if (!listadoDetalleNominaCentro.ListaCSEmpresa.Any(w => w.NombreCS == horasCotizadas.NombreCS))
                    listadoDetalleNominaCentro.ListaCSEmpresa.Add(horasCotizadas);

                // Hour rows get the same third constructor argument, "diasYHoras", as the day
                // rows. Only NombreCS tells rows apart when they are matched.
                if (detalleTrabajador.ListaCSTrabajador.Any(w => w.NombreCS == horasCotizadas.NombreCS))
                {
                    var detalleNominaEmpresa = detalleTrabajador.ListaCSTrabajador.Where(w => w.NombreCS == horasCotizadas.NombreCS).FirstOrDefault();
                    // Adds the hours of every payslip to the running total. For example, an
                    // existing 160 plus payslips with 168 and 152 hours gives 480.
                    detalleNominaEmpresa.Importe = detalleNominaEmpresa.Importe + nominas.Select(n => n.DatosCalculoNomina.HorasCotizadas).ToList().Sum();
                }
                else
                {
                    ConceptoDetalleNomina detalleNomina = new ConceptoDetalleNomina("Horas cotizadas", 0, "diasYHoras");
                    // For a worker seen for the first time, payslips with 168 and 152 contributed
                    // hours give a new row of 320.
                    detalleNomina.Importe = nominas.Select(n => n.DatosCalculoNomina.HorasCotizadas).ToList().Sum();
                    detalleTrabajador.ListaCSTrabajador.Add(detalleNomina);
                }

                ConceptoDetalleNomina horasDevengadas = new ConceptoDetalleNomina("Horas devengadas", 0, "diasYHoras");
                if (!listadoDetalleNominaCentro.ListaCSEmpresa.Any(w => w.NombreCS == horasDevengadas.NombreCS))
                    listadoDetalleNominaCentro.ListaCSEmpresa.Add(horasDevengadas);

                if (detalleTrabajador.ListaCSTrabajador.Any(w => w.NombreCS == horasDevengadas.NombreCS))
                {
                    var detalleNominaEmpresa = detalleTrabajador.ListaCSTrabajador.Where(w => w.NombreCS == horasDevengadas.NombreCS).FirstOrDefault();
                    // For example, an existing 160 plus payslips with 168 and 160 accrued hours
                    // gives 488. Like the other payslip-based rows, this needs a non-null
                    // DatosCalculoNomina on every payslip.
                    detalleNominaEmpresa.Importe = detalleNominaEmpresa.Importe + nominas.Select(n => n.DatosCalculoNomina.HorasDevengadas).ToList().Sum();
                }
                else
                {
                    ConceptoDetalleNomina detalleNomina = new ConceptoDetalleNomina("Horas devengadas", 0, "diasYHoras");
                    // With an empty payslip list the row is added at 0, whatever time records the
                    // Fichas hold.
                    detalleNomina.Importe = nominas.Select(n => n.DatosCalculoNomina.HorasDevengadas).ToList().Sum();
                    detalleTrabajador.ListaCSTrabajador.Add(detalleNomina);
                }

                // Overtime rows each take records of a single type. Normal and structural
                // overtime, and type 1 and type 2, are never merged.
                ConceptoDetalleNomina horasExtraNormaleTipo1 = new ConceptoDetalleNomina("Horas extra normales tipo 1", 0, "diasYHoras");
                if (!listadoDetalleNominaCentro.ListaCSEmpresa.Any(w => w.NombreCS == horasExtraNormaleTipo1.NombreCS))
                    listadoDetalleNominaCentro.ListaCSEmpresa.Add(horasExtraNormaleTipo1);

                if (detalleTrabajador.ListaCSTrabajador.Any(w => w.NombreCS == horasExtraNormaleTipo1.NombreCS))
                {
                    var detalleNominaEmpresa = detalleTrabajador.ListaCSTrabajador.Where(w => w.NombreCS == horasExtraNormaleTipo1.NombreCS).FirstOrDefault();
                    // Only time records inside the period count. With no matching record the
                    // existing total stays the same, because the sum is 0.
                    detalleNominaEmpresa.Importe = detalleNominaEmpresa.Importe + variacionesDiaYHora.Where(w => w.Tipo == TipoDiaYHoraEnum.HorasExtraNormalesTipo1).Select(m => m.TotalDias).ToList().Sum();
                }
                else
                {
                    ConceptoDetalleNomina detalleNomina = new ConceptoDetalleNomina("Horas extra normales tipo 1", 0, "diasYHoras");
					// The new row holds only this call's matching records. For example, records of
					// 2 and 1.5 give 3.5.
					detalleNomina.Importe = variacionesDiaYHora.Where(w => w.Tipo == TipoDiaYHoraEnum.HorasExtraNormalesTipo1).Select(m => m.TotalDias).ToList().Sum();
                    detalleTrabajador.ListaCSTrabajador.Add(detalleNomina);
                }

                ConceptoDetalleNomina horasExtraNormaleTipo2 = new ConceptoDetalleNomina("Horas extra normales tipo 2", 0, "diasYHoras");
                if (!listadoDetalleNominaCentro.ListaCSEmpresa.Any(w => w.NombreCS == horasExtraNormaleTipo2.NombreCS))
                    listadoDetalleNominaCentro.ListaCSEmpresa.Add(horasExtraNormaleTipo2);

                if (detalleTrabajador.ListaCSTrabajador.Any(w => w.NombreCS == horasExtraNormaleTipo2.NombreCS))
                {
                    var detalleNominaEmpresa = detalleTrabajador.ListaCSTrabajador.Where(w => w.NombreCS == horasExtraNormaleTipo2.NombreCS).FirstOrDefault();
                    // For example, an existing 4 plus type 2 records of 2 and 3 gives 9. Type 1
                    // records are not counted here.
                    detalleNominaEmpresa.Importe = detalleNominaEmpresa.Importe + variacionesDiaYHora.Where(w => w.Tipo == TipoDiaYHoraEnum.HorasExtraNormalesTipo2).Select(m => m.TotalDias).ToList().Sum();
                }
                else
                {
                    ConceptoDetalleNomina detalleNomina = new ConceptoDetalleNomina("Horas extra normales tipo 2", 0, "diasYHoras");
                    detalleNomina.Importe = variacionesDiaYHora.Where(w => w.Tipo == TipoDiaYHoraEnum.HorasExtraNormalesTipo2).Select(m => m.TotalDias).ToList().Sum();
                    detalleTrabajador.ListaCSTrabajador.Add(detalleNomina);
                }

                ConceptoDetalleNomina horasExtraEstructuralesTipo1 = new ConceptoDetalleNomina("Horas extra estructurales tipo 1", 0, "diasYHoras");
                if (!listadoDetalleNominaCentro.ListaCSEmpresa.Any(w => w.NombreCS == horasExtraEstructuralesTipo1.NombreCS))
                    listadoDetalleNominaCentro.ListaCSEmpresa.Add(horasExtraEstructuralesTipo1);

                if (detalleTrabajador.ListaCSTrabajador.Any(w => w.NombreCS == horasExtraEstructuralesTipo1.NombreCS))
                {
                    var detalleNominaEmpresa = detalleTrabajador.ListaCSTrabajador.Where(w => w.NombreCS == horasExtraEstructuralesTipo1.NombreCS).FirstOrDefault();
                    // Only HorasExtraEstructuralesTipo1 records are added here. An existing 0 plus
                    // records of 1 and 2 gives 3.
                    detalleNominaEmpresa.Importe = detalleNominaEmpresa.Importe + variacionesDiaYHora.Where(w => w.Tipo == TipoDiaYHoraEnum.HorasExtraEstructuralesTipo1).Select(m => m.TotalDias).ToList().Sum();
                }
                else
                {
                    ConceptoDetalleNomina detalleNomina = new ConceptoDetalleNomina("Horas extra estructurales tipo 1", 0, "diasYHoras");
                    detalleNomina.Importe = variacionesDiaYHora.Where(w => w.Tipo == TipoDiaYHoraEnum.HorasExtraEstructuralesTipo1).Select(m => m.TotalDias).ToList().Sum();
                    detalleTrabajador.ListaCSTrabajador.Add(detalleNomina);
                }

                ConceptoDetalleNomina horasExtraEstructuralesTipo2 = new ConceptoDetalleNomina("Horas extra estructurales tipo 2", 0, "diasYHoras");
                if (!listadoDetalleNominaCentro.ListaCSEmpresa.Any(w => w.NombreCS == horasExtraEstructuralesTipo2.NombreCS))
                    listadoDetalleNominaCentro.ListaCSEmpresa.Add(horasExtraEstructuralesTipo2);

                if (detalleTrabajador.ListaCSTrabajador.Any(w => w.NombreCS == horasExtraEstructuralesTipo2.NombreCS))
                {
                    var detalleNominaEmpresa = detalleTrabajador.ListaCSTrabajador.Where(w => w.NombreCS == horasExtraEstructuralesTipo2.NombreCS).FirstOrDefault();
                    // For example, an existing 3 plus type 2 structural records of 1 and 1 gives
                    // 5.
                    detalleNominaEmpresa.Importe = detalleNominaEmpresa.Importe + variacionesDiaYHora.Where(w => w.Tipo == TipoDiaYHoraEnum.HorasExtraEstructuralesTipo2).Select(m => m.TotalDias).ToList().Sum();
                }
                else
                {
                    ConceptoDetalleNomina detalleNomina = new ConceptoDetalleNomina("Horas extra estructurales tipo 2", 0, "diasYHoras");
                    detalleNomina.Importe = variacionesDiaYHora.Where(w => w.Tipo == TipoDiaYHoraEnum.HorasExtraEstructuralesTipo2).Select(m => m.TotalDias).ToList().Sum();
                    detalleTrabajador.ListaCSTrabajador.Add(detalleNomina);
                }

                // The NombreCS text here is the match key for later calls, so it must not be
                // corrected in only one of the two places.
                ConceptoDetalleNomina horasNocturasFestivas = new ConceptoDetalleNomina("Horas noturnas festivas", 0, "diasYHoras");
                if (!listadoDetalleNominaCentro.ListaCSEmpresa.Any(w => w.NombreCS == horasNocturasFestivas.NombreCS))
                    listadoDetalleNominaCentro.ListaCSEmpresa.Add(horasNocturasFestivas);


                if (detalleTrabajador.ListaCSTrabajador.Any(w => w.NombreCS == horasNocturasFestivas.NombreCS))
                {
                    var detalleNominaEmpresa = detalleTrabajador.ListaCSTrabajador.Where(w => w.NombreCS == horasNocturasFestivas.NombreCS).FirstOrDefault();
                    // The enum value is HorasFestivasNocturnas, with the words in the opposite
                    // order to the row text. Searching for either name alone finds only one side
                    // of this block.
                    detalleNominaEmpresa.Importe = detalleNominaEmpresa.Importe + variacionesDiaYHora.Where(w => w.Tipo == TipoDiaYHoraEnum.HorasFestivasNocturnas).Select(m => m.TotalDias).ToList().Sum();
                }
                else
                {
                    ConceptoDetalleNomina detalleNomina = new ConceptoDetalleNomina("Horas noturnas festivas", 0, "diasYHoras");
                    // With no night or holiday records in the period, the new row is added at 0.
                    detalleNomina.Importe = variacionesDiaYHora.Where(w => w.Tipo == TipoDiaYHoraEnum.HorasFestivasNocturnas).Select(m => m.TotalDias).ToList().Sum();
                    detalleTrabajador.ListaCSTrabajador.Add(detalleNomina);
                }

                // Training is split into in-person and distance rows, according to the type.
                ConceptoDetalleNomina horasFormacionPresencial = new ConceptoDetalleNomina("Horas formación presencial", 0, "diasYHoras");
                if (!listadoDetalleNominaCentro.ListaCSEmpresa.Any(w => w.NombreCS == horasFormacionPresencial.NombreCS))
                    listadoDetalleNominaCentro.ListaCSEmpresa.Add(horasFormacionPresencial);
				
                if (detalleTrabajador.ListaCSTrabajador.Any(w => w.NombreCS == horasFormacionPresencial.NombreCS))
                {
                    var detalleNominaEmpresa = detalleTrabajador.ListaCSTrabajador.Where(w => w.NombreCS == horasFormacionPresencial.NombreCS).FirstOrDefault();
                    // For example, an existing 6 plus in-person training records of 4 and 2 gives
                    // 12. Distance training records go to the next row.
                    detalleNominaEmpresa.Importe = detalleNominaEmpresa.Importe + variacionesDiaYHora.Where(w => w.Tipo == TipoDiaYHoraEnum.HorasFormacionPresencial).Select(m => m.TotalDias).ToList().Sum();
                }
                else
                {
                    ConceptoDetalleNomina detalleNomina = new ConceptoDetalleNomina("Horas formación presencial", 0, "diasYHoras");
                    detalleNomina.Importe = variacionesDiaYHora.Where(w => w.Tipo == TipoDiaYHoraEnum.HorasFormacionPresencial).Select(m => m.TotalDias).ToList().Sum();
                    detalleTrabajador.ListaCSTrabajador.Add(detalleNomina);
                }
                
                ConceptoDetalleNomina horasFormacionADistancia = new ConceptoDetalleNomina("Horas formación a distancia", 0, "diasYHoras");
                if (!listadoDetalleNominaCentro.ListaCSEmpresa.Any(w => w.NombreCS == horasFormacionADistancia.NombreCS))
                    listadoDetalleNominaCentro.ListaCSEmpresa.Add(horasFormacionADistancia);

                if (detalleTrabajador.ListaCSTrabajador.Any(w => w.NombreCS == horasFormacionADistancia.NombreCS))
                {
                    var detalleNominaEmpresa = detalleTrabajador.ListaCSTrabajador.Where(w => w.NombreCS == horasFormacionADistancia.NombreCS).FirstOrDefault();
                    // For example, an existing 0 plus distance training records of 3 and 5 gives
                    // 8.
                    detalleNominaEmpresa.Importe = detalleNominaEmpresa.Importe + variacionesDiaYHora.Where(w => w.Tipo == TipoDiaYHoraEnum.HorasFormacionADistancia).Select(m => m.TotalDias).ToList().Sum();
                }
                else
                {
                    ConceptoDetalleNomina detalleNomina = new ConceptoDetalleNomina("Horas formación a distancia", 0, "diasYHoras");
                    detalleNomina.Importe = variacionesDiaYHora.Where(w => w.Tipo == TipoDiaYHoraEnum.HorasFormacionADistancia).Select(m => m.TotalDias).ToList().Sum();
                    detalleTrabajador.ListaCSTrabajador.Add(detalleNomina);
                }

                // These rows follow the same pattern as the rows above.
                ConceptoDetalleNomina horasComplementarias = new ConceptoDetalleNomina("Horas complementarias", 0, "diasYHoras");
                if (!listadoDetalleNominaCentro.ListaCSEmpresa.Any(w => w.NombreCS == horasComplementarias.NombreCS))
                    listadoDetalleNominaCentro.ListaCSEmpresa.Add(horasComplementarias);

                if (detalleTrabajador.ListaCSTrabajador.Any(w => w.NombreCS == horasComplementarias.NombreCS))
                {
                    var detalleNominaEmpresa = detalleTrabajador.ListaCSTrabajador.Where(w => w.NombreCS == horasComplementarias.NombreCS).FirstOrDefault();
                    // For example, an existing 2 plus complementary-hour records of 1 and 3 gives
                    // 6.
                    detalleNominaEmpresa.Importe = detalleNominaEmpresa.Importe + variacionesDiaYHora.Where(w => w.Tipo == TipoDiaYHoraEnum.HorasComplementarias).Select(m => m.TotalDias).ToList().Sum();
                }
                else
                {
                    ConceptoDetalleNomina detalleNomina = new ConceptoDetalleNomina("Horas complementarias", 0, "diasYHoras");
                    // Only HorasComplementarias records count towards the new row. Records of
                    // other hour types leave it at 0.
                    detalleNomina.Importe = variacionesDiaYHora.Where(w => w.Tipo == TipoDiaYHoraEnum.HorasComplementarias).Select(m => m.TotalDias).ToList().Sum();
                    detalleTrabajador.ListaCSTrabajador.Add(detalleNomina);
                }

                // Tutoring hours form the last hour row before the week count.
                ConceptoDetalleNomina horasDeTutoria = new ConceptoDetalleNomina("Horas de tutoria", 0, "diasYHoras");
                if (!listadoDetalleNominaCentro.ListaCSEmpresa.Any(w => w.NombreCS == horasDeTutoria.NombreCS))
                    listadoDetalleNominaCentro.ListaCSEmpresa.Add(horasDeTutoria);

                if (detalleTrabajador.ListaCSTrabajador.Any(w => w.NombreCS == horasDeTutoria.NombreCS))
                {
                    var detalleNominaEmpresa = detalleTrabajador.ListaCSTrabajador.Where(w => w.NombreCS == horasDeTutoria.NombreCS).FirstOrDefault();
                    // The key is spelled "Horas de tutoria" in both places. Matching on any other
                    // spelling of that text would create a second row for the same worker.
                    detalleNominaEmpresa.Importe = detalleNominaEmpresa.Importe + variacionesDiaYHora.Where(w => w.Tipo == TipoDiaYHoraEnum.HorasDeTutoria).Select(m => m.TotalDias).ToList().Sum();
                }
                else
                {
                    ConceptoDetalleNomina detalleNomina = new ConceptoDetalleNomina("Horas de tutoria", 0, "diasYHoras");
                    detalleNomina.Importe = variacionesDiaYHora.Where(w => w.Tipo == TipoDiaYHoraEnum.HorasDeTutoria).Select(m => m.TotalDias).ToList().Sum();
                    detalleTrabajador.ListaCSTrabajador.Add(detalleNomina);
                }
                
                //Numero semanas
                ConceptoDetalleNomina numeroSemanas = new ConceptoDetalleNomina("Número semanas", 0, "diasYHoras");
                // This is the last centre row, so after the first call the centre list ends with
                // this name.
                if (!listadoDetalleNominaCentro.ListaCSEmpresa.Any(w => w.NombreCS == numeroSemanas.NombreCS))
                    listadoDetalleNominaCentro.ListaCSEmpresa.Add(numeroSemanas);

                if (detalleTrabajador.ListaCSTrabajador.Any(w => w.NombreCS == numeroSemanas.NombreCS))
                {
                    var detalleNominaEmpresa = detalleTrabajador.ListaCSTrabajador.Where(w => w.NombreCS == numeroSemanas.NombreCS).FirstOrDefault();
                    // Adds the weeks of every payslip to the running total. For example, an
                    // existing 4 plus payslips with 5 and 4 weeks gives 13.
                    detalleNominaEmpresa.Importe = detalleNominaEmpresa.Importe + nominas.Select(n => n.DatosCalculoNomina.NumSemanas).ToList().Sum();
                }
                else
                {
                    ConceptoDetalleNomina detalleNomina = new ConceptoDetalleNomina("Número semanas", 0, "diasYHoras");
                    // As with the other rows, an empty payslip list gives 0 weeks, and the row is
                    // still added.
                    detalleNomina.Importe = nominas.Select(n => n.DatosCalculoNomina.NumSemanas).ToList().Sum();
                    // After the first call for a worker, the worker list holds every concept of
                    // this method in the order above. Later calls only change the Importe values
                    // of those rows.
                    detalleTrabajador.ListaCSTrabajador.Add(detalleNomina);
                }
            
        }
    }
}
