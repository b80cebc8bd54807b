namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
    using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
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
            IList<VariacionDiaYHora> variacionesDiaYHora;
            // Both branches build the same lists from each payslip's Ficha. A change to the
            // selection logic must go into both.
            if (TrabajadoresPorFichas)
            {
                // A Ficha shared by several payslips is visited once per payslip, so its time
                // records appear that many times in the totals.
                variaciones = nominas.Select(n => n.Ficha).SelectMany(m => m.Variaciones).Where(m => m.PeriodoIncluido(PeriodoInicial, PeriodoFinal)).ToList();
                // Only day-and-hour records are used below. The other record types are kept in
                // variaciones but not summed here.
                variacionesDiaYHora = variaciones.OfType<VariacionDiaYHora>().ToList();
            }
            else
            {
                variaciones = nominas.Select(n => n.Ficha).SelectMany(m => m.Variaciones).Where(m => m.PeriodoIncluido(PeriodoInicial, PeriodoFinal)).ToList();
                variacionesDiaYHora = variaciones.OfType<VariacionDiaYHora>().ToList();
            }
            
            //Dias
                ConceptoDetalleNomina diasCotizados = new ConceptoDetalleNomina("Días cotizados", 0, "diasYHoras");
                // The centre list holds each concept once, keyed by Descripcion, and only marks
                // the row as present. Its Importe stays at the zero it was created with. The first
                // worker processed sets the order of the centre rows.
                if (!listadoDetalleNominaCentro.ListaCSEmpresa.Any(w => w.Descripcion == diasCotizados.Descripcion))
                    listadoDetalleNominaCentro.ListaCSEmpresa.Add(diasCotizados);

                // Rows are matched on the exact Descripcion text. The literal in the else branch
                // must stay identical to the one above, or every call adds a new row instead of
                // adding to the existing one.
                if (detalleTrabajador.ListaCSTrabajador.Any(w => w.Descripcion == diasCotizados.Descripcion))
                {

                    // Any has just confirmed a match, so FirstOrDefault cannot return null here.
                    // If the list somehow held duplicates, only the first one would be increased.
                    var detalleNominaEmpresa = detalleTrabajador.ListaCSTrabajador.Where(w => w.Descripcion == diasCotizados.Descripcion).FirstOrDefault();
                    // Adds the contributed days of every payslip to the running total. For
                    // example, an existing 30 plus payslips with 31 and 28 days gives 89.
                    detalleNominaEmpresa.Importe = detalleNominaEmpresa.Importe + nominas.Select(n => n.DiasCotizados).ToList().Sum();
                }
                else
                {
                    ConceptoDetalleNomina detalleNomina = new ConceptoDetalleNomina("Días cotizados", 0, "diasYHoras");
                    // Sum over an empty payslip list is 0, so the new row starts at zero, not
                    // null.
                    detalleNomina.Importe = nominas.Select(n => n.DiasCotizados).ToList().Sum();
                    detalleTrabajador.ListaCSTrabajador.Add(detalleNomina);
                }


                // Uses the same keying and accumulation pattern as contributed days, with the
                // payslip's DiasCotizadosIT total.
                ConceptoDetalleNomina diasCotizadosIT = new ConceptoDetalleNomina("Días cotizados IT", 0, "diasYHoras");
                if (!listadoDetalleNominaCentro.ListaCSEmpresa.Any(w => w.Descripcion == diasCotizadosIT.Descripcion))
                    listadoDetalleNominaCentro.ListaCSEmpresa.Add(diasCotizadosIT);

                if (detalleTrabajador.ListaCSTrabajador.Any(w => w.Descripcion == diasCotizadosIT.Descripcion))
                {
                    var detalleNominaEmpresa = detalleTrabajador.ListaCSTrabajador.Where(w => w.Descripcion == diasCotizadosIT.Descripcion).FirstOrDefault();
                    detalleNominaEmpresa.Importe = detalleNominaEmpresa.Importe + nominas.Select(n => n.DiasCotizadosIT).ToList().Sum();
                }
                else
                {
                    ConceptoDetalleNomina detalleNomina = new ConceptoDetalleNomina("Días cotizados IT", 0, "diasYHoras");
                    detalleNomina.Importe = nominas.Select(n => n.DiasCotizadosIT).ToList().Sum();
                    detalleTrabajador.ListaCSTrabajador.Add(detalleNomina);
                }

                // Accrued days come straight from the payslips, not from the time records, so they
                // do not depend on the period filter.
                ConceptoDetalleNomina diasDevengados = new ConceptoDetalleNomina("Días devengados", 0, "diasYHoras");
                if (!listadoDetalleNominaCentro.ListaCSEmpresa.Any(w => w.Descripcion == diasDevengados.Descripcion))
                    listadoDetalleNominaCentro.ListaCSEmpresa.Add(diasDevengados);

                if (detalleTrabajador.ListaCSTrabajador.Any(w => w.Descripcion == diasDevengados.Descripcion))
                {
                    var detalleNominaEmpresa = detalleTrabajador.ListaCSTrabajador.Where(w => w.Descripcion == diasDevengados.Descripcion).FirstOrDefault();
                    detalleNominaEmpresa.Importe = detalleNominaEmpresa.Importe + nominas.Select(n => n.DiasDevengados).ToList().Sum();
                }
                else
                {
                    ConceptoDetalleNomina detalleNomina = new ConceptoDetalleNomina("Días devengados", 0, "diasYHoras");
                    detalleNomina.Importe = nominas.Select(n => n.DiasDevengados).ToList().Sum();
                    detalleTrabajador.ListaCSTrabajador.Add(detalleNomina);
                }

                // Monday-to-Friday and Monday-to-Saturday working days are separate payslip
                // fields, and each is kept in its own row.
                ConceptoDetalleNomina diasLV = new ConceptoDetalleNomina("Días trabajados L-V", 0, "diasYHoras");
                if (!listadoDetalleNominaCentro.ListaCSEmpresa.Any(w => w.Descripcion == diasLV.Descripcion))
                    listadoDetalleNominaCentro.ListaCSEmpresa.Add(diasLV);

                if (detalleTrabajador.ListaCSTrabajador.Any(w => w.Descripcion == diasLV.Descripcion))
                {
                    var detalleNominaEmpresa = detalleTrabajador.ListaCSTrabajador.Where(w => w.Descripcion == diasLV.Descripcion).FirstOrDefault();
                    detalleNominaEmpresa.Importe = detalleNominaEmpresa.Importe + nominas.Select(n => n.DiasLaborablesL_V).ToList().Sum();
                }
                else
                {
                    ConceptoDetalleNomina detalleNomina = new ConceptoDetalleNomina("Días trabajados L-V", 0, "diasYHoras");
                    detalleNomina.Importe = nominas.Select(n => n.DiasLaborablesL_V).ToList().Sum();
                    detalleTrabajador.ListaCSTrabajador.Add(detalleNomina);
                }

                ConceptoDetalleNomina diasLS = new ConceptoDetalleNomina("Días trabajados L-S", 0, "diasYHoras");
                if (!listadoDetalleNominaCentro.ListaCSEmpresa.Any(w => w.Descripcion == diasLS.Descripcion))
                    listadoDetalleNominaCentro.ListaCSEmpresa.Add(diasLS);

                if (detalleTrabajador.ListaCSTrabajador.Any(w => w.Descripcion == diasLS.Descripcion))
                {
                    var detalleNominaEmpresa = detalleTrabajador.ListaCSTrabajador.Where(w => w.Descripcion == diasLS.Descripcion).FirstOrDefault();
                    detalleNominaEmpresa.Importe = detalleNominaEmpresa.Importe + nominas.Select(n => n.DiasLaborablesL_S).ToList().Sum();
                }
                else
                {
                    ConceptoDetalleNomina detalleNomina = new ConceptoDetalleNomina("Días trabajados L-S", 0, "diasYHoras");
                    detalleNomina.Importe = nominas.Select(n => n.DiasLaborablesL_S).ToList().Sum();
                    detalleTrabajador.ListaCSTrabajador.Add(detalleNomina);
                }

                // This is the only concept chosen by the type's sign and sanction flag rather than
                // by ConceptoType. A record type counts only when it is both Negativo and marked
                // DiasYHorasSancion.
                ConceptoDetalleNomina diasSancion = new ConceptoDetalleNomina("Días sanción", 0, "diasYHoras");
                if (!listadoDetalleNominaCentro.ListaCSEmpresa.Any(w => w.Descripcion == diasSancion.Descripcion))
                    listadoDetalleNominaCentro.ListaCSEmpresa.Add(diasSancion);

                if (detalleTrabajador.ListaCSTrabajador.Any(w => w.Descripcion == diasSancion.Descripcion))
                {
                    var detalleNominaEmpresa = detalleTrabajador.ListaCSTrabajador.Where(w => w.Descripcion == diasSancion.Descripcion).FirstOrDefault();
                    // Only records that passed the period filter contribute. Records outside the
                    // period leave the total unchanged.
                    detalleNominaEmpresa.Importe = detalleNominaEmpresa.Importe + variacionesDiaYHora.Where(w => w.Tipo.Signo == Negativo && w.Tipo.DiasYHorasSancion).Select(m => m.Dias).ToList().Sum();
                }
                else
                {
                    ConceptoDetalleNomina detalleNomina = new ConceptoDetalleNomina("Días sanción", 0, "diasYHoras");
                    detalleNomina.Importe = variacionesDiaYHora.Where(w => w.Tipo.Signo == Negativo && w.Tipo.DiasYHorasSancion).Select(m => m.Dias).ToList().Sum();
                    detalleTrabajador.ListaCSTrabajador.Add(detalleNomina);
                }

                // From here on, the day rows sum the Dias of the time records whose type has the
                // matching ConceptoType. A record counts in exactly one of these rows, because
                // each type has one ConceptoType.
                ConceptoDetalleNomina diasAbstencion = new ConceptoDetalleNomina("Días abstención", 0, "diasYHoras");
                if (!listadoDetalleNominaCentro.ListaCSEmpresa.Any(w => w.Descripcion == diasAbstencion.Descripcion))
                    listadoDetalleNominaCentro.ListaCSEmpresa.Add(diasAbstencion);

                if (detalleTrabajador.ListaCSTrabajador.Any(w => w.Descripcion == diasAbstencion.Descripcion))
                {
                    var detalleNominaEmpresa = detalleTrabajador.ListaCSTrabajador.Where(w => w.Descripcion == diasAbstencion.Descripcion).FirstOrDefault();
                    detalleNominaEmpresa.Importe = detalleNominaEmpresa.Importe + variacionesDiaYHora.Where(w => w.Tipo.ConceptoType == ConceptoType.DiasAbstencion).Select(m => m.Dias).ToList().Sum();
                }
                else
                {
                    ConceptoDetalleNomina detalleNomina = new ConceptoDetalleNomina("Días abstención", 0, "diasYHoras");
                    detalleNomina.Importe = variacionesDiaYHora.Where(w => w.Tipo.ConceptoType == ConceptoType.DiasAbstencion).Select(m => m.Dias).ToList().Sum();
                    detalleTrabajador.ListaCSTrabajador.Add(detalleNomina);
                }

                // Partial and total strike are different ConceptoType values and are reported in
                // separate rows. They are never combined.
                ConceptoDetalleNomina diasHuelgaParcial = new ConceptoDetalleNomina("Días huelga parcial", 0, "diasYHoras");
                if (!listadoDetalleNominaCentro.ListaCSEmpresa.Any(w => w.Descripcion == diasHuelgaParcial.Descripcion))
                    listadoDetalleNominaCentro.ListaCSEmpresa.Add(diasHuelgaParcial);

                if (detalleTrabajador.ListaCSTrabajador.Any(w => w.Descripcion == diasHuelgaParcial.Descripcion))
                {
                    var detalleNominaEmpresa = detalleTrabajador.ListaCSTrabajador.Where(w => w.Descripcion == diasHuelgaParcial.Descripcion).FirstOrDefault();
                    detalleNominaEmpresa.Importe = detalleNominaEmpresa.Importe + variacionesDiaYHora.Where(w => w.Tipo.ConceptoType == ConceptoType.DiasHuelgaParcial).Select(m => m.Dias).ToList().Sum();
                }
                else
                {
                    ConceptoDetalleNomina detalleNomina = new ConceptoDetalleNomina("Días huelga parcial", 0, "diasYHoras");
                    detalleNomina.Importe = variacionesDiaYHora.Where(w => w.Tipo.ConceptoType == ConceptoType.DiasHuelgaParcial).Select(m => m.Dias).ToList().Sum();
                    detalleTrabajador.ListaCSTrabajador.Add(detalleNomina);
                }

                ConceptoDetalleNomina diasHuelgaTotal = new ConceptoDetalleNomina("Días huelga total", 0, "diasYHoras");
                if (!listadoDetalleNominaCentro.ListaCSEmpresa.Any(w => w.Descripcion == diasHuelgaTotal.Descripcion))
                    listadoDetalleNominaCentro.ListaCSEmpresa.Add(diasHuelgaTotal);

                if (detalleTrabajador.ListaCSTrabajador.Any(w => w.Descripcion == diasHuelgaTotal.Descripcion))
                {
                    var detalleNominaEmpresa = detalleTrabajador.ListaCSTrabajador.Where(w => w.Descripcion == diasHuelgaTotal.Descripcion).FirstOrDefault();
                    detalleNominaEmpresa.Importe = detalleNominaEmpresa.Importe + variacionesDiaYHora.Where(w => w.Tipo.ConceptoType == ConceptoType.DiasHuelgaTotal).Select(m => m.Dias).ToList().Sum();
                }
                else
                {
                    ConceptoDetalleNomina detalleNomina = new ConceptoDetalleNomina("Días huelga total", 0, "diasYHoras");
                    detalleNomina.Importe = variacionesDiaYHora.Where(w => w.Tipo.ConceptoType == ConceptoType.DiasHuelgaTotal).Select(m => m.Dias).ToList().Sum();
                    detalleTrabajador.ListaCSTrabajador.Add(detalleNomina);
                }

                // Holiday days taken in the period and holidays not taken are separate
                // ConceptoType values, and each has its own row.
                ConceptoDetalleNomina diasVacDisfrutadasPeriodo = new ConceptoDetalleNomina("Días vacaciones disfrutadas periodo", 0, "diasYHoras");
                if (!listadoDetalleNominaCentro.ListaCSEmpresa.Any(w => w.Descripcion == diasVacDisfrutadasPeriodo.Descripcion))
                    listadoDetalleNominaCentro.ListaCSEmpresa.Add(diasVacDisfrutadasPeriodo);

                if (detalleTrabajador.ListaCSTrabajador.Any(w => w.Descripcion == diasVacDisfrutadasPeriodo.Descripcion))
                {
                    var detalleNominaEmpresa = detalleTrabajador.ListaCSTrabajador.Where(w => w.Descripcion == diasVacDisfrutadasPeriodo.Descripcion).FirstOrDefault();
					detalleNominaEmpresa.Importe = detalleNominaEmpresa.Importe + variacionesDiaYHora.Where(w => w.Tipo.ConceptoType == ConceptoType.DiasVacacionesDisfrutadasEnPeriodo).Select(m => m.Dias).ToList().Sum();
                }
                else
                {
                    ConceptoDetalleNomina detalleNomina = new ConceptoDetalleNomina("Días vacaciones disfrutadas periodo", 0, "diasYHoras");
					detalleNomina.Importe = variacionesDiaYHora.Where(w => w.Tipo.ConceptoType == ConceptoType.DiasVacacionesDisfrutadasEnPeriodo).Select(m => m.Dias).ToList().Sum();
                    detalleTrabajador.ListaCSTrabajador.Add(detalleNomina);
                }
			
				ConceptoDetalleNomina diasVacNoDisfrutadas = new ConceptoDetalleNomina("Días vacaciones no disfrutadas", 0, "diasYHoras");
                if (!listadoDetalleNominaCentro.ListaCSEmpresa.Any(w => w.Descripcion == diasVacNoDisfrutadas.Descripcion))
                    listadoDetalleNominaCentro.ListaCSEmpresa.Add(diasVacNoDisfrutadas);
				
                if (detalleTrabajador.ListaCSTrabajador.Any(w => w.Descripcion == diasVacNoDisfrutadas.Descripcion))
                {
                    var detalleNominaEmpresa = detalleTrabajador.ListaCSTrabajador.Where(w => w.Descripcion == diasVacNoDisfrutadas.Descripcion).FirstOrDefault();
                    detalleNominaEmpresa.Importe = detalleNominaEmpresa.Importe + variacionesDiaYHora.Where(w => w.Tipo.ConceptoType == ConceptoType.DiasVacacionesNoDisfrutadas).Select(m => m.Dias).ToList().Sum();
                }
                else
                {
                    ConceptoDetalleNomina detalleNomina = new ConceptoDetalleNomina("Días vacaciones no disfrutadas", 0, "diasYHoras");
                    detalleNomina.Importe = variacionesDiaYHora.Where(w => w.Tipo.ConceptoType == ConceptoType.DiasVacacionesNoDisfrutadas).Select(m => m.Dias).ToList().Sum();
                    detalleTrabajador.ListaCSTrabajador.Add(detalleNomina);
                }
				
				// Follows the same pattern: an existing row gets the period's matching records
				// added, and a missing row is created with that sum.
				ConceptoDetalleNomina diasAsuntosPropios = new ConceptoDetalleNomina("Días asuntos propios", 0, "diasYHoras");
                 if (!listadoDetalleNominaCentro.ListaCSEmpresa.Any(w => w.Descripcion == diasAsuntosPropios.Descripcion))
                     listadoDetalleNominaCentro.ListaCSEmpresa.Add(diasAsuntosPropios);
				
                 if (detalleTrabajador.ListaCSTrabajador.Any(w => w.Descripcion == diasAsuntosPropios.Descripcion))
                 {
                     var detalleNominaEmpresa = detalleTrabajador.ListaCSTrabajador.Where(w => w.Descripcion == diasAsuntosPropios.Descripcion).FirstOrDefault();
                     detalleNominaEmpresa.Importe = detalleNominaEmpresa.Importe + variacionesDiaYHora.Where(w => w.Tipo.ConceptoType == ConceptoType.DiasAsuntosPropios).Select(m => m.Dias).ToList().Sum();
                 }
                 else
                 {
                     ConceptoDetalleNomina detalleNomina = new ConceptoDetalleNomina("Días asuntos propios", 0, "diasYHoras");
                     detalleNomina.Importe = variacionesDiaYHora.Where(w => w.Tipo.ConceptoType == ConceptoType.DiasAsuntosPropios).Select(m => m.Dias).ToList().Sum();
                     detalleTrabajador.ListaCSTrabajador.Add(detalleNomina);
                 }
				
				// Days of a workforce adjustment procedure (expediente de regulación de empleo)
				// are taken from records whose type is DiasExpediente.
				ConceptoDetalleNomina diasExpediente = new ConceptoDetalleNomina("Días expediente regulación empleo", 0, "diasYHoras");
                if (!listadoDetalleNominaCentro.ListaCSEmpresa.Any(w => w.Descripcion == diasExpediente.Descripcion))
                    listadoDetalleNominaCentro.ListaCSEmpresa.Add(diasExpediente);

                if (detalleTrabajador.ListaCSTrabajador.Any(w => w.Descripcion == diasExpediente.Descripcion))
                {
                    var detalleNominaEmpresa = detalleTrabajador.ListaCSTrabajador.Where(w => w.Descripcion == diasExpediente.Descripcion).FirstOrDefault();
                    detalleNominaEmpresa.Importe = detalleNominaEmpresa.Importe + variacionesDiaYHora.Where(w => w.Tipo.ConceptoType == ConceptoType.DiasExpediente).Select(m => m.Dias).ToList().Sum();
                }
                else
                {
                    ConceptoDetalleNomina detalleNomina = new ConceptoDetalleNomina("Días expediente regulación empleo", 0, "diasYHoras");
                    detalleNomina.Importe = variacionesDiaYHora.Where(w => w.Tipo.ConceptoType == ConceptoType.DiasExpediente).Select(m => m.Dias).ToList().Sum();
                    detalleTrabajador.ListaCSTrabajador.Add(detalleNomina);
                }
				
				// Unpaid and paid leave come from different ConceptoType values and are kept in
				// separate rows.
				ConceptoDetalleNomina diasPermisoNoRetribuido = new ConceptoDetalleNomina("Días permiso no retribuido", 0, "diasYHoras");
                if (!listadoDetalleNominaCentro.ListaCSEmpresa.Any(w => w.Descripcion == diasPermisoNoRetribuido.Descripcion))
                    listadoDetalleNominaCentro.ListaCSEmpresa.Add(diasPermisoNoRetribuido);

                if (detalleTrabajador.ListaCSTrabajador.Any(w => w.Descripcion == diasPermisoNoRetribuido.Descripcion))
                {
                    var detalleNominaEmpresa = detalleTrabajador.ListaCSTrabajador.Where(w => w.Descripcion == diasPermisoNoRetribuido.Descripcion).FirstOrDefault();
                    detalleNominaEmpresa.Importe = detalleNominaEmpresa.Importe + variacionesDiaYHora.Where(w => w.Tipo.ConceptoType == ConceptoType.DiasPermisoNoRetribuido).Select(m => m.Dias).ToList().Sum();
                }
                else
                {
                    ConceptoDetalleNomina detalleNomina = new ConceptoDetalleNomina("Días permiso no retribuido", 0, "diasYHoras");
                    detalleNomina.Importe = variacionesDiaYHora.Where(w => w.Tipo.ConceptoType == ConceptoType.DiasPermisoNoRetribuido).Select(m => m.Dias).ToList().Sum();
                    detalleTrabajador.ListaCSTrabajador.Add(detalleNomina);
                }

                ConceptoDetalleNomina diasPermisoRetribuido = new ConceptoDetalleNomina("Días permiso retribuido", 0, "diasYHoras");
                if (!listadoDetalleNominaCentro.ListaCSEmpresa.Any(w => w.Descripcion == diasPermisoRetribuido.Descripcion))
                    listadoDetalleNominaCentro.ListaCSEmpresa.Add(diasPermisoRetribuido);

                if (detalleTrabajador.ListaCSTrabajador.Any(w => w.Descripcion == diasPermisoRetribuido.Descripcion))
                {
                    var detalleNominaEmpresa = detalleTrabajador.ListaCSTrabajador.Where(w => w.Descripcion == diasPermisoRetribuido.Descripcion).FirstOrDefault();
                    detalleNominaEmpresa.Importe = detalleNominaEmpresa.Importe + variacionesDiaYHora.Where(w => w.Tipo.ConceptoType == ConceptoType.DiasPermisoRetribuido).Select(m => m.Dias).ToList().Sum();
                }
                else
                {
                    ConceptoDetalleNomina detalleNomina = new ConceptoDetalleNomina("Días permiso retribuido", 0, "diasYHoras");
                    detalleNomina.Importe = variacionesDiaYHora.Where(w => w.Tipo.ConceptoType == ConceptoType.DiasPermisoRetribuido).Select(m => m.Dias).ToList().Sum();
                    detalleTrabajador.ListaCSTrabajador.Add(detalleNomina);
                }

                // The filter used here is the one written below. Keep the literal in both branches
                // identical so the row continues to accumulate.
                ConceptoDetalleNomina diasJornadasReales = new ConceptoDetalleNomina("Días jornadas reales", 0, "diasYHoras");
                if (!listadoDetalleNominaCentro.ListaCSEmpresa.Any(w => w.Descripcion == diasJornadasReales.Descripcion))
                    listadoDetalleNominaCentro.ListaCSEmpresa.Add(diasJornadasReales);

                if (detalleTrabajador.ListaCSTrabajador.Any(w => w.Descripcion == diasJornadasReales.Descripcion))
                {
                    var detalleNominaEmpresa = detalleTrabajador.ListaCSTrabajador.Where(w => w.Descripcion == diasJornadasReales.Descripcion).FirstOrDefault();
                    detalleNominaEmpresa.Importe = detalleNominaEmpresa.Importe + (diasVacNoDisfrutadas.Importe = variacionesDiaYHora.Where(w => w.Tipo.ConceptoType == ConceptoType.DiasVacacionesNoDisfrutadas).Select(m => m.Dias).ToList().Sum());
                }
                else
                {
                    ConceptoDetalleNomina detalleNomina = new ConceptoDetalleNomina("Días jornadas reales", 0, "diasYHoras");
                    detalleNomina.Importe = variacionesDiaYHora.Where(w => w.Tipo.ConceptoType == ConceptoType.DiasVacacionesNoDisfrutadas).Select(m => m.Dias).ToList().Sum();
                    detalleTrabajador.ListaCSTrabajador.Add(detalleNomina);
                }

                // This is the last day row. The hour rows that follow reuse the same pattern.
                ConceptoDetalleNomina diasInactividad = new ConceptoDetalleNomina("Días inactividad", 0, "diasYHoras");
                if (!listadoDetalleNominaCentro.ListaCSEmpresa.Any(w => w.Descripcion == diasInactividad.Descripcion))
                    listadoDetalleNominaCentro.ListaCSEmpresa.Add(diasInactividad);

                if (detalleTrabajador.ListaCSTrabajador.Any(w => w.Descripcion == diasInactividad.Descripcion))
                {
                    var detalleNominaEmpresa = detalleTrabajador.ListaCSTrabajador.Where(w => w.Descripcion == diasInactividad.Descripcion).FirstOrDefault();
                    detalleNominaEmpresa.Importe = detalleNominaEmpresa.Importe + variacionesDiaYHora.Where(w => w.Tipo.ConceptoType == ConceptoType.DiasInactividad).Select(m => m.Dias).ToList().Sum();
                }
                else
                {
                    ConceptoDetalleNomina detalleNomina = new ConceptoDetalleNomina("Días inactividad", 0, "diasYHoras");
                    detalleNomina.Importe = variacionesDiaYHora.Where(w => w.Tipo.ConceptoType == ConceptoType.DiasInactividad).Select(m => m.Dias).ToList().Sum();
                    detalleTrabajador.ListaCSTrabajador.Add(detalleNomina);
                }


                //HOras
                ConceptoDetalleNomina horasCotizadas = new ConceptoDetalleNomina("Horas cotizadas", 0, "diasYHoras");
                // Like the day rows, the centre list keeps one zero-valued row per Descripcion.
                if (!listadoDetalleNominaCentro.ListaCSEmpresa.Any(w => w.Descripcion == horasCotizadas.Descripcion))
                    listadoDetalleNominaCentro.ListaCSEmpresa.Add(horasCotizadas);

                if (detalleTrabajador.ListaCSTrabajador.Any(w => w.Descripcion == horasCotizadas.Descripcion))
                {
                    var detalleNominaEmpresa = detalleTrabajador.ListaCSTrabajador.Where(w => w.Descripcion == horasCotizadas.Descripcion).FirstOrDefault();
                    // Adds the hours of every payslip to the running total. For example, an
                    // existing 160 plus payslips with 168 and 152 hours gives 480.
                    detalleNominaEmpresa.Importe = detalleNominaEmpresa.Importe + nominas.Select(n => n.HorasCotizadas).ToList().Sum();
                }
                else
                {
                    ConceptoDetalleNomina detalleNomina = new ConceptoDetalleNomina("Horas cotizadas", 0, "diasYHoras");
                    detalleNomina.Importe = nominas.Select(n => n.HorasCotizadas).ToList().Sum();
                    detalleTrabajador.ListaCSTrabajador.Add(detalleNomina);
                }

                ConceptoDetalleNomina horasDevengadas = new ConceptoDetalleNomina("Horas devengadas", 0, "diasYHoras");
                if (!listadoDetalleNominaCentro.ListaCSEmpresa.Any(w => w.Descripcion == horasDevengadas.Descripcion))
                    listadoDetalleNominaCentro.ListaCSEmpresa.Add(horasDevengadas);

                if (detalleTrabajador.ListaCSTrabajador.Any(w => w.Descripcion == horasDevengadas.Descripcion))
                {
                    var detalleNominaEmpresa = detalleTrabajador.ListaCSTrabajador.Where(w => w.Descripcion == horasDevengadas.Descripcion).FirstOrDefault();
                    detalleNominaEmpresa.Importe = detalleNominaEmpresa.Importe + nominas.Select(n => n.HorasDevengadas).ToList().Sum();
                }
                else
                {
                    ConceptoDetalleNomina detalleNomina = new ConceptoDetalleNomina("Horas devengadas", 0, "diasYHoras");
                    detalleNomina.Importe = nominas.Select(n => n.HorasDevengadas).ToList().Sum();
                    detalleTrabajador.ListaCSTrabajador.Add(detalleNomina);
                }

                // Overtime rows each take records of a single ConceptoType. Normal and structural
                // overtime, and type 1 and type 2, are never merged.
                ConceptoDetalleNomina horasExtraNormaleTipo1 = new ConceptoDetalleNomina("Horas extra normales tipo 1", 0, "diasYHoras");
                if (!listadoDetalleNominaCentro.ListaCSEmpresa.Any(w => w.Descripcion == horasExtraNormaleTipo1.Descripcion))
                    listadoDetalleNominaCentro.ListaCSEmpresa.Add(horasExtraNormaleTipo1);

                if (detalleTrabajador.ListaCSTrabajador.Any(w => w.Descripcion == horasExtraNormaleTipo1.Descripcion))
                {
                    var detalleNominaEmpresa = detalleTrabajador.ListaCSTrabajador.Where(w => w.Descripcion == horasExtraNormaleTipo1.Descripcion).FirstOrDefault();
                    // Only time records inside the period count. With no matching record the
                    // existing total stays the same, because the sum is 0.
                    detalleNominaEmpresa.Importe = detalleNominaEmpresa.Importe + variacionesDiaYHora.Where(w => w.Tipo.ConceptoType == ConceptoType.HorasExtraNormalesTipo1).Select(m => m.Dias).ToList().Sum();
                }
                else
                {
                    ConceptoDetalleNomina detalleNomina = new ConceptoDetalleNomina("Horas extra normales tipo 1", 0, "diasYHoras");
					detalleNomina.Importe = variacionesDiaYHora.Where(w => w.Tipo.ConceptoType == ConceptoType.HorasExtraNormalesTipo1).Select(m => m.Dias).ToList().Sum();
                    detalleTrabajador.ListaCSTrabajador.Add(detalleNomina);
                }

                ConceptoDetalleNomina horasExtraNormaleTipo2 = new ConceptoDetalleNomina("Horas extra normales tipo 2", 0, "diasYHoras");
                if (!listadoDetalleNominaCentro.ListaCSEmpresa.Any(w => w.Descripcion == horasExtraNormaleTipo2.Descripcion))
                    listadoDetalleNominaCentro.ListaCSEmpresa.Add(horasExtraNormaleTipo2);

                if (detalleTrabajador.ListaCSTrabajador.Any(w => w.Descripcion == horasExtraNormaleTipo2.Descripcion))
                {
                    var detalleNominaEmpresa = detalleTrabajador.ListaCSTrabajador.Where(w => w.Descripcion == horasExtraNormaleTipo2.Descripcion).FirstOrDefault();
                    detalleNominaEmpresa.Importe = detalleNominaEmpresa.Importe + variacionesDiaYHora.Where(w => w.Tipo.ConceptoType == ConceptoType.HorasExtraNormalesTipo2).Select(m => m.Dias).ToList().Sum();
                }
                else
                {
                    ConceptoDetalleNomina detalleNomina = new ConceptoDetalleNomina("Horas extra normales tipo 2", 0, "diasYHoras");
                    detalleNomina.Importe = variacionesDiaYHora.Where(w => w.Tipo.ConceptoType == ConceptoType.HorasExtraNormalesTipo2).Select(m => m.Dias).ToList().Sum();
                    detalleTrabajador.ListaCSTrabajador.Add(detalleNomina);
                }

                ConceptoDetalleNomina horasExtraEstructuralesTipo1 = new ConceptoDetalleNomina("Horas extra estructurales tipo 1", 0, "diasYHoras");
                if (!listadoDetalleNominaCentro.ListaCSEmpresa.Any(w => w.Descripcion == horasExtraEstructuralesTipo1.Descripcion))
                    listadoDetalleNominaCentro.ListaCSEmpresa.Add(horasExtraEstructuralesTipo1);

                if (detalleTrabajador.ListaCSTrabajador.Any(w => w.Descripcion == horasExtraEstructuralesTipo1.Descripcion))
                {
                    var detalleNominaEmpresa = detalleTrabajador.ListaCSTrabajador.Where(w => w.Descripcion == horasExtraEstructuralesTipo1.Descripcion).FirstOrDefault();
                    detalleNominaEmpresa.Importe = detalleNominaEmpresa.Importe + variacionesDiaYHora.Where(w => w.Tipo.ConceptoType == ConceptoType.HorasExtraEstructuralTipo1).Select(m => m.Dias).ToList().Sum();
                }
                else
                {
                    ConceptoDetalleNomina detalleNomina = new ConceptoDetalleNomina("Horas extra estructurales tipo 1", 0, "diasYHoras");
                    detalleNomina.Importe = variacionesDiaYHora.Where(w => w.Tipo.ConceptoType == ConceptoType.HorasExtraEstructuralTipo1).Select(m => m.Dias).ToList().Sum();
                    detalleTrabajador.ListaCSTrabajador.Add(detalleNomina);
                }

                ConceptoDetalleNomina horasExtraEstructuralesTipo2 = new ConceptoDetalleNomina("Horas extra estructurales tipo 2", 0, "diasYHoras");
                if (!listadoDetalleNominaCentro.ListaCSEmpresa.Any(w => w.Descripcion == horasExtraEstructuralesTipo2.Descripcion))
                    listadoDetalleNominaCentro.ListaCSEmpresa.Add(horasExtraEstructuralesTipo2);

                if (detalleTrabajador.ListaCSTrabajador.Any(w => w.Descripcion == horasExtraEstructuralesTipo2.Descripcion))
                {
                    var detalleNominaEmpresa = detalleTrabajador.ListaCSTrabajador.Where(w => w.Descripcion == horasExtraEstructuralesTipo2.Descripcion).FirstOrDefault();
                    detalleNominaEmpresa.Importe = detalleNominaEmpresa.Importe + variacionesDiaYHora.Where(w => w.Tipo.ConceptoType == ConceptoType.HorasExtraEstructuralTipo2).Select(m => m.Dias).ToList().Sum();
                }
                else
                {
                    ConceptoDetalleNomina detalleNomina = new ConceptoDetalleNomina("Horas extra estructurales tipo 2", 0, "diasYHoras");
                    detalleNomina.Importe = variacionesDiaYHora.Where(w => w.Tipo.ConceptoType == ConceptoType.HorasExtraEstructuralTipo2).Select(m => m.Dias).ToList().Sum();
                    detalleTrabajador.ListaCSTrabajador.Add(detalleNomina);
                }

                // The Descripcion text here is the match key for later calls, so it must not be
                // corrected in only one of the two places.
                ConceptoDetalleNomina horasNocturasFestivas = new ConceptoDetalleNomina("Horas noturnas festivas", 0, "diasYHoras");
                if (!listadoDetalleNominaCentro.ListaCSEmpresa.Any(w => w.Descripcion == horasNocturasFestivas.Descripcion))
                    listadoDetalleNominaCentro.ListaCSEmpresa.Add(horasNocturasFestivas);


                if (detalleTrabajador.ListaCSTrabajador.Any(w => w.Descripcion == horasNocturasFestivas.Descripcion))
                {
                    var detalleNominaEmpresa = detalleTrabajador.ListaCSTrabajador.Where(w => w.Descripcion == horasNocturasFestivas.Descripcion).FirstOrDefault();
                    detalleNominaEmpresa.Importe = detalleNominaEmpresa.Importe + variacionesDiaYHora.Where(w => w.Tipo.ConceptoType == ConceptoType.HorasNocturnaFestivaNoRecuperable).Select(m => m.Dias).ToList().Sum();
                }
                else
                {
                    ConceptoDetalleNomina detalleNomina = new ConceptoDetalleNomina("Horas noturnas festivas", 0, "diasYHoras");
                    detalleNomina.Importe = variacionesDiaYHora.Where(w => w.Tipo.ConceptoType == ConceptoType.HorasNocturnaFestivaNoRecuperable).Select(m => m.Dias).ToList().Sum();
                    detalleTrabajador.ListaCSTrabajador.Add(detalleNomina);
                }

                // Training is split into in-person and distance rows, according to ConceptoType.
                ConceptoDetalleNomina horasFormacionPresencial = new ConceptoDetalleNomina("Horas formación presencial", 0, "diasYHoras");
                if (!listadoDetalleNominaCentro.ListaCSEmpresa.Any(w => w.Descripcion == horasFormacionPresencial.Descripcion))
                    listadoDetalleNominaCentro.ListaCSEmpresa.Add(horasFormacionPresencial);
				
                if (detalleTrabajador.ListaCSTrabajador.Any(w => w.Descripcion == horasFormacionPresencial.Descripcion))
                {
                    var detalleNominaEmpresa = detalleTrabajador.ListaCSTrabajador.Where(w => w.Descripcion == horasFormacionPresencial.Descripcion).FirstOrDefault();
                    detalleNominaEmpresa.Importe = detalleNominaEmpresa.Importe + variacionesDiaYHora.Where(w => w.Tipo.ConceptoType == ConceptoType.HorasFormacionPresencial).Select(m => m.Dias).ToList().Sum();
                }
                else
                {
                    ConceptoDetalleNomina detalleNomina = new ConceptoDetalleNomina("Horas formación presencial", 0, "diasYHoras");
                    detalleNomina.Importe = variacionesDiaYHora.Where(w => w.Tipo.ConceptoType == ConceptoType.HorasFormacionPresencial).Select(m => m.Dias).ToList().Sum();
                    detalleTrabajador.ListaCSTrabajador.Add(detalleNomina);
                }
                
                ConceptoDetalleNomina horasFormacionADistancia = new ConceptoDetalleNomina("Horas formación a distancia", 0, "diasYHoras");
                if (!listadoDetalleNominaCentro.ListaCSEmpresa.Any(w => w.Descripcion == horasFormacionADistancia.Descripcion))
                    listadoDetalleNominaCentro.ListaCSEmpresa.Add(horasFormacionADistancia);

                if (detalleTrabajador.ListaCSTrabajador.Any(w => w.Descripcion == horasFormacionADistancia.Descripcion))
                {
                    var detalleNominaEmpresa = detalleTrabajador.ListaCSTrabajador.Where(w => w.Descripcion == horasFormacionADistancia.Descripcion).FirstOrDefault();
                    detalleNominaEmpresa.Importe = detalleNominaEmpresa.Importe + variacionesDiaYHora.Where(w => w.Tipo.ConceptoType == ConceptoType.HorasFormacionADistancia).Select(m => m.Dias).ToList().Sum();
                }
                else
                {
                    ConceptoDetalleNomina detalleNomina = new ConceptoDetalleNomina("Horas formación a distancia", 0, "diasYHoras");
                    detalleNomina.Importe = variacionesDiaYHora.Where(w => w.Tipo.ConceptoType == ConceptoType.HorasFormacionADistancia).Select(m => m.Dias).ToList().Sum();
                    detalleTrabajador.ListaCSTrabajador.Add(detalleNomina);
                }

                // These rows follow the same pattern as the rows above.
                ConceptoDetalleNomina horasComplementarias = new ConceptoDetalleNomina("Horas complementarias", 0, "diasYHoras");
                if (!listadoDetalleNominaCentro.ListaCSEmpresa.Any(w => w.Descripcion == horasComplementarias.Descripcion))
                    listadoDetalleNominaCentro.ListaCSEmpresa.Add(horasComplementarias);

                if (detalleTrabajador.ListaCSTrabajador.Any(w => w.Descripcion == horasComplementarias.Descripcion))
                {
                    var detalleNominaEmpresa = detalleTrabajador.ListaCSTrabajador.Where(w => w.Descripcion == horasComplementarias.Descripcion).FirstOrDefault();
                    detalleNominaEmpresa.Importe = detalleNominaEmpresa.Importe + variacionesDiaYHora.Where(w => w.Tipo.ConceptoType == ConceptoType.HorasComplementarias).Select(m => m.Dias).ToList().Sum();
                }
                else
                {
                    ConceptoDetalleNomina detalleNomina = new ConceptoDetalleNomina("Horas complementarias", 0, "diasYHoras");
                    detalleNomina.Importe = variacionesDiaYHora.Where(w => w.Tipo.ConceptoType == ConceptoType.HorasComplementarias).Select(m => m.Dias).ToList().Sum();
                    detalleTrabajador.ListaCSTrabajador.Add(detalleNomina);
                }

                // Tutoring hours form the last hour row before the week count.
                ConceptoDetalleNomina horasDeTutoria = new ConceptoDetalleNomina("Horas de tutoria", 0, "diasYHoras");
                if (!listadoDetalleNominaCentro.ListaCSEmpresa.Any(w => w.Descripcion == horasDeTutoria.Descripcion))
                    listadoDetalleNominaCentro.ListaCSEmpresa.Add(horasDeTutoria);

                if (detalleTrabajador.ListaCSTrabajador.Any(w => w.Descripcion == horasDeTutoria.Descripcion))
                {
                    var detalleNominaEmpresa = detalleTrabajador.ListaCSTrabajador.Where(w => w.Descripcion == horasDeTutoria.Descripcion).FirstOrDefault();
                    detalleNominaEmpresa.Importe = detalleNominaEmpresa.Importe + variacionesDiaYHora.Where(w => w.Tipo.ConceptoType == ConceptoType.HorasDeTutoria).Select(m => m.Dias).ToList().Sum();
                }
                else
                {
                    ConceptoDetalleNomina detalleNomina = new ConceptoDetalleNomina("Horas de tutoria", 0, "diasYHoras");
                    detalleNomina.Importe = variacionesDiaYHora.Where(w => w.Tipo.ConceptoType == ConceptoType.HorasDeTutoria).Select(m => m.Dias).ToList().Sum();
                    detalleTrabajador.ListaCSTrabajador.Add(detalleNomina);
                }
                
                //Numero semanas
                ConceptoDetalleNomina numeroSemanas = new ConceptoDetalleNomina("Número semanas", 0, "diasYHoras");
                if (!listadoDetalleNominaCentro.ListaCSEmpresa.Any(w => w.Descripcion == numeroSemanas.Descripcion))
                    listadoDetalleNominaCentro.ListaCSEmpresa.Add(numeroSemanas);

                if (detalleTrabajador.ListaCSTrabajador.Any(w => w.Descripcion == numeroSemanas.Descripcion))
                {
                    var detalleNominaEmpresa = detalleTrabajador.ListaCSTrabajador.Where(w => w.Descripcion == numeroSemanas.Descripcion).FirstOrDefault();
                    // Adds the weeks of every payslip to the running total. For example, an
                    // existing 4 plus payslips with 5 and 4 weeks gives 13.
                    detalleNominaEmpresa.Importe = detalleNominaEmpresa.Importe + nominas.Select(n => n.NumeroSemanas).ToList().Sum();
                }
                else
                {
                    ConceptoDetalleNomina detalleNomina = new ConceptoDetalleNomina("Número semanas", 0, "diasYHoras");
                    // As with the other rows, an empty payslip list gives 0 weeks, and the row is
                    // still added.
                    detalleNomina.Importe = nominas.Select(n => n.NumeroSemanas).ToList().Sum();
                    detalleTrabajador.ListaCSTrabajador.Add(detalleNomina);
                }
            
        }
    }
}
