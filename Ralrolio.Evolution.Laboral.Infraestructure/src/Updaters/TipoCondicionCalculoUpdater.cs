/*
 * Adds new payroll calculation options to the company and worker catalogues, then attaches them to
 * every work centre and every worker record (Ficha) as a data update behind the IUpdater contract.
 * Update runs five stages in a fixed order, and each stage ends with its own SaveChanges. The
 * stages are: link older worker options to company options, insert missing company options, insert
 * missing worker options, attach company options to centres, and attach worker options to Ficha
 * records. The last two stages look up catalogue rows by code, so they depend on the inserts being
 * saved first. Every stage checks for an existing code before it adds a row or an entry, and the
 * only state shared between stages is the DbContext passed in.
 */
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Factories.Empresas;
using Ralrolio.Core.Infraestructure.Data.Initializers.Populaters;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
    /// <summary>
    /// Update is the only public entry point. The four helpers are private and are called only from
    /// Update, in the order it sets. The class has no fields, so each call works only through the
    /// context it receives.
    /// </summary>
    public class TipoCondicionCalculoUpdater : IUpdater
    {
        /// <summary>
        /// Returns the same fixed timestamp on every read. Changing it changes the value this
        /// updater reports through IUpdater; nothing else in this class reads it.
        /// </summary>
        public DateTime UltimaActualizacion
        {
            // A new DateTime is built on each read. No DateTimeKind is passed, so its Kind is
            // Unspecified.
            get { return new DateTime(2025, 9, 22, 11, 0, 0); }
        }

        /// <summary>
        /// Order matters: the catalogue rows must be saved before the last two stages look them up
        /// by code. Only rows that already existed are linked in the first step; rows added later
        /// carry their link from the constructor.
        /// </summary>
        public void Update<TContext>(TContext context) where TContext : DbContext
        {
            // Runs before AddCondicionesTrabajador, so it only touches worker options that were
            // already in the database without a company-level link.
            this.UpdateCondicionesTrabajador(context);
            // Static and called without this. It has to finish before AddIndicadorCalculoEmpresa,
            // because that stage expects saved rows for codes 13 and 27 to 45 when it looks them
            // up.
            AddCondicionesEmpresa(context);
            // Saves the worker options before AddIndicadorCalculoTrabajador looks them up by their
            // string codes. Swapping this call with the one below would leave that stage without
            // the new rows on a first run.
            AddCondicionesTrabajador(context);
            // Each stage saves on its own. If this stage throws, the catalogue inserts from the
            // earlier stages are already stored, and a later run skips them because their codes
            // are found.
            this.AddIndicadorCalculoEmpresa(context);
            // Worker records are handled last. This stage reads only the worker catalogue and the
            // Ficha set, not the centres changed above.
            this.AddIndicadorCalculoTrabajador(context);
        }
        /// <summary>
        /// Links older worker options to company options: worker 21 to 23, 34 to 24, 35 to 25, and
        /// 28 to 31. Rows that already have a link are filtered out by the query and left
        /// unchanged.
        /// </summary>
        private void UpdateCondicionesTrabajador<TContext>(TContext context) where TContext : DbContext
        {
            // Worker codes are strings, while the company codes they point to are integers. Only
            // rows with an empty CodigoCondicionCalculoCentro are loaded.
            IList<TipoCondicionCalculoTrabajador> condicionesTrabajador = context.Set<TipoCondicionCalculoTrabajador>().Where(x => (x.Codigo == "21" ||
                        x.Codigo == "34" || x.Codigo == "35" || x.Codigo == "28") && !x.CodigoCondicionCalculoCentro.HasValue).ToList();
            // If nothing matches, the method returns without calling SaveChanges, so running it
            // again makes no change.
            if (condicionesTrabajador != null && condicionesTrabajador.Count > 0)
            {
                // The four codes differ, so each loaded row matches exactly one block, even though
                // the blocks are separate ifs and not else-ifs. Example: a row with Codigo "34"
                // fails the "21" test, gets 24 in the second block, and skips the last two.
                foreach (TipoCondicionCalculoTrabajador condicion in condicionesTrabajador)
                {
                    // Codigo is compared as a string. "21" matches, but a value with extra spaces
                    // or leading zeros, such as "021", matches none of the four blocks and keeps
                    // no link.
                    if (condicion.Codigo == "21")
                    {
                        // The query already excludes rows with a value, so this check always
                        // passes here. It keeps an existing link from being overwritten if the
                        // filter is widened.
                        if (!condicion.CodigoCondicionCalculoCentro.HasValue)
                        {
                            // Example: a row "21" loaded without a link ends the loop with
                            // CodigoCondicionCalculoCentro set to 23, and the save after the loop
                            // stores it.
                            condicion.CodigoCondicionCalculoCentro = 23;
                        }
                    }
                    if (condicion.Codigo == "34")
                    {
                        if (!condicion.CodigoCondicionCalculoCentro.HasValue)
                        {
                            condicion.CodigoCondicionCalculoCentro = 24;
                        }
                    }
                    if (condicion.Codigo == "35")
                    {
                        if (!condicion.CodigoCondicionCalculoCentro.HasValue)
                        {
                            condicion.CodigoCondicionCalculoCentro = 25;
                        }
                    }
                    if (condicion.Codigo == "28")
                    {
                        if (!condicion.CodigoCondicionCalculoCentro.HasValue)
                        {
                            // Code 28 maps to 31, not to 28. The pairs do not follow numeric
                            // order, so a new mapping needs its own block here and its code added
                            // to the query filter above, or the row is never loaded.
                            condicion.CodigoCondicionCalculoCentro = 31;
                        }
                    }
                }
                // A single save covers every link set in the loop.
                context.SaveChanges();
            }
        }

        /// <summary>
        /// Adds each company-level option that is missing from the catalogue, looked up by its
        /// integer code. This can be run again safely: existing codes are skipped, so no duplicates
        /// are created.
        /// </summary>
        private static void AddCondicionesEmpresa<TContext>(TContext context) where TContext : DbContext
        {
            // Despite its name, this is the company options catalogue.
            var dbSolicitudes = context.Set<TipoCondicionCalculoEmpresa>();

            // The twenty options built below cover code 13 and codes 27 to 45. They match the
            // twenty lookups in AddIndicadorCalculoEmpresa, so a new option needs an entry in both
            // places.
            TipoCondicionCalculoEmpresa condicion;

            // The same variable is reused for every option. Each Any runs its query right away,
            // before the variable is given its next value, so every check compares against the
            // option just built.
            condicion = new TipoCondicionCalculoEmpresa(27, "Cálculo importe mensual según distribución de la jornada.");
            // Any queries the database, not the entities added in this method that are still
            // unsaved. Duplicates are avoided only because every code in this list is different.
            if (!dbSolicitudes.Any(x => x.Codigo == condicion.Codigo))
            {
                // Add only marks the entity as added in the context. Nothing reaches the database
                // until the SaveChanges at the end of this method.
                dbSolicitudes.Add(condicion);
            }

            // If code 28 already exists, the new object is dropped, and the stored description is
            // not updated to this text. The same holds for every block in this method.
            condicion = new TipoCondicionCalculoEmpresa(28, "Abonar proporción dias de descanso semanal.");
            if (!dbSolicitudes.Any(x => x.Codigo == condicion.Codigo))
            {
                dbSolicitudes.Add(condicion);
            }

            condicion = new TipoCondicionCalculoEmpresa(29, "No mostrar domicilio fiscal de la empresa en el pie de página de los recibos salariales.");
            if (!dbSolicitudes.Any(x => x.Codigo == condicion.Codigo))
            {
                dbSolicitudes.Add(condicion);
            }

            // Code 13 sits below the others, but it follows the same rule: it is added only if it
            // is missing.
            condicion = new TipoCondicionCalculoEmpresa(13, "Recibo de nómina. Imprimir puesto de trabajo en lugar de categoría de convenio");
            if (!dbSolicitudes.Any(x => x.Codigo == condicion.Codigo))
            {
                dbSolicitudes.Add(condicion);
            }

            // Example: if only 27, 28, 29 and 13 are already stored, the first four checks find a
            // row and skip. Codes 30 to 45 are then added, sixteen new rows in one save.
            condicion = new TipoCondicionCalculoEmpresa(30, "Regularización de pagas extras por cambio de distribución");
            if (!dbSolicitudes.Any(x => x.Codigo == condicion.Codigo))
            {
                dbSolicitudes.Add(condicion);
            }

            condicion = new TipoCondicionCalculoEmpresa(31, "Trabajadores excluidos de cotización. (Sin bases de cotización)");
            if (!dbSolicitudes.Any(x => x.Codigo == condicion.Codigo))
            {
                dbSolicitudes.Add(condicion);
            }

            condicion = new TipoCondicionCalculoEmpresa(32, "Recibo de Nóminas. No mostrar número de horas cotizadas");
            if (!dbSolicitudes.Any(x => x.Codigo == condicion.Codigo))
            {
                dbSolicitudes.Add(condicion);
            }

            condicion = new TipoCondicionCalculoEmpresa(33, "Trabajador mensual. Calculo devengo (30 días - días de E.R.E. ajustado)");
            if (!dbSolicitudes.Any(x => x.Codigo == condicion.Codigo))
            {
                dbSolicitudes.Add(condicion);
            }

            condicion = new TipoCondicionCalculoEmpresa(34, "Cálculo de pagas extras / vacaciones no disfrutadas por coeficiente de parcialidad");
            if (!dbSolicitudes.Any(x => x.Codigo == condicion.Codigo))
            {
                dbSolicitudes.Add(condicion);
            }

            condicion = new TipoCondicionCalculoEmpresa(35, "Cotización trabajadores agrarios. Jornadas reales por defecto (para contratos no indefinidos o discontinuos)");
            if (!dbSolicitudes.Any(x => x.Codigo == condicion.Codigo))
            {
                dbSolicitudes.Add(condicion);
            }

            condicion = new TipoCondicionCalculoEmpresa(36, "Plan de igualdad no registrado");
            if (!dbSolicitudes.Any(x => x.Codigo == condicion.Codigo))
            {
                dbSolicitudes.Add(condicion);
            }

            condicion = new TipoCondicionCalculoEmpresa(37, "Mantener código del trabajador en la duplicación");
            if (!dbSolicitudes.Any(x => x.Codigo == condicion.Codigo))
            {
                dbSolicitudes.Add(condicion);
            }

            condicion = new TipoCondicionCalculoEmpresa(38, "Los trabajadores no se informarán en plataformas web");
            if (!dbSolicitudes.Any(x => x.Codigo == condicion.Codigo))
            {
                dbSolicitudes.Add(condicion);
            }

            condicion = new TipoCondicionCalculoEmpresa(39, "Calcular % IRPF considerando la fecha de vencimiento");
            if (!dbSolicitudes.Any(x => x.Codigo == condicion.Codigo))
            {
                dbSolicitudes.Add(condicion);
            }

            condicion = new TipoCondicionCalculoEmpresa(40, "Recibo de Nóminas. Imprimir concepto de vacaciones disfrutadas de forma desglosada");
            if (!dbSolicitudes.Any(x => x.Codigo == condicion.Codigo))
            {
                dbSolicitudes.Add(condicion);
            }

            condicion = new TipoCondicionCalculoEmpresa(41, "Aplicar coeficiente de tiempo parcial a las bases de cotización (Jubilados parciales)");
            if (!dbSolicitudes.Any(x => x.Codigo == condicion.Codigo))
            {
                dbSolicitudes.Add(condicion);
            }

            condicion = new TipoCondicionCalculoEmpresa(42, "Mostrar todos los dígitos del codigo IBAN en los recibos de nómina");
            if (!dbSolicitudes.Any(x => x.Codigo == condicion.Codigo))
            {
                dbSolicitudes.Add(condicion);
            }

            condicion = new TipoCondicionCalculoEmpresa(43, "Recibo de nómina. Imprimir puesto de trabajo en lugar de puesto de trabajo registro retributivo");
            if (!dbSolicitudes.Any(x => x.Codigo == condicion.Codigo))
            {
                dbSolicitudes.Add(condicion);
            }

            condicion = new TipoCondicionCalculoEmpresa(44, "Régimen Especial Agrario. No generar automáticamente las jornadas reales");
            if (!dbSolicitudes.Any(x => x.Codigo == condicion.Codigo))
            {
                dbSolicitudes.Add(condicion);
            }

            // To add a company option, follow this pattern here and add a matching lookup and
            // per-centre block in AddIndicadorCalculoEmpresa. Without those, centres do not
            // receive it.
            condicion = new TipoCondicionCalculoEmpresa(45, "Asignación de código de trabajador único por base de datos");
            if (!dbSolicitudes.Any(x => x.Codigo == condicion.Codigo))
            {
                dbSolicitudes.Add(condicion);
            }

            
            // Saving here lets AddIndicadorCalculoEmpresa find these options with FirstOrDefault.
            context.SaveChanges();

        }

        /// <summary>
        /// Adds each missing worker-level option. The third argument is the company option code it
        /// is linked to. Codes are strings, and each one is checked separately.
        /// </summary>
        private static void AddCondicionesTrabajador<TContext>(TContext context) where TContext : DbContext
        {
            // Same build-and-check pattern as the company stage, but against the worker catalogue,
            // whose Codigo is a string. The check compares against the Codigo of the object just
            // built, so each code is written only once.
            var dbSolicitudes = context.Set<TipoCondicionCalculoTrabajador>();

            // Reused for the nine worker options below, with codes 38, 39, 17, 40, 20, 41, 42, 43
            // and 44. AddIndicadorCalculoTrabajador looks up the same nine codes.
            TipoCondicionCalculoTrabajador condicion;

            // Worker 38 is linked to company 27 and worker 39 to company 28. Entries created here
            // get their link directly and do not need UpdateCondicionesTrabajador.
            condicion = new TipoCondicionCalculoTrabajador("38", "Cálculo importe mensual según distribución de la jornada.", 27);
            if (!dbSolicitudes.Any(x => x.Codigo == condicion.Codigo))
            {
                dbSolicitudes.Add(condicion);
            }

            // The descriptions of worker options 38 and 39 are the same texts used for company
            // options 27 and 28, which they are linked to.
            condicion = new TipoCondicionCalculoTrabajador("39", "Abonar proporción dias de descanso semanal.", 28);
            if (!dbSolicitudes.Any(x => x.Codigo == condicion.Codigo))
            {
                dbSolicitudes.Add(condicion);
            }

            // Worker codes neither follow numeric order nor equal the company codes they point to.
            // Here worker "17" points to company 30.
            condicion = new TipoCondicionCalculoTrabajador("17", "Regularización de pagas extras por cambio de distribución", 30);
            if (!dbSolicitudes.Any(x => x.Codigo == condicion.Codigo))
            {
                dbSolicitudes.Add(condicion);
            }

            // Worker "40" points to company 33 and reuses that option's description.
            condicion = new TipoCondicionCalculoTrabajador("40", "Trabajador mensual. Calculo devengo (30 días - días de E.R.E. ajustado)", 33);
            if (!dbSolicitudes.Any(x => x.Codigo == condicion.Codigo))
            {
                dbSolicitudes.Add(condicion);
            }

            // This option is created without a company-level code, so it stays unlinked.
            condicion = new TipoCondicionCalculoTrabajador("20", "Aplicar importe de descuento en ajuste a neto", null);
            if (!dbSolicitudes.Any(x => x.Codigo == condicion.Codigo))
            {
                dbSolicitudes.Add(condicion);
            }

            // Worker "41" points to company 34 and reuses that option's description.
            condicion = new TipoCondicionCalculoTrabajador("41", "Cálculo de pagas extras / vacaciones no disfrutadas por coeficiente de parcialidad", 34);
            if (!dbSolicitudes.Any(x => x.Codigo == condicion.Codigo))
            {
                dbSolicitudes.Add(condicion);
            }

            condicion = new TipoCondicionCalculoTrabajador("42", "Trabajador participante en programa de Formación. Prácticas remuneradas", 42);
            if (!dbSolicitudes.Any(x => x.Codigo == condicion.Codigo))
            {
                dbSolicitudes.Add(condicion);
            }

            condicion = new TipoCondicionCalculoTrabajador("43", "Trabajador participante en programa de Formación. Prácticas no remuneradas", 43);
            if (!dbSolicitudes.Any(x => x.Codigo == condicion.Codigo))
            {
                dbSolicitudes.Add(condicion);
            }

            // Worker "44" points to company 38. Its text is the per-worker wording of that company
            // option.
            condicion = new TipoCondicionCalculoTrabajador("44", "El trabajador no se informará en plataformas web", 38);
            if (!dbSolicitudes.Any(x => x.Codigo == condicion.Codigo))
            {
                dbSolicitudes.Add(condicion);
            }


            // Saving here lets AddIndicadorCalculoTrabajador find these options by code.
            context.SaveChanges();

        }

        /// <summary>
        /// Gives every work centre one CondicionCalculoEmpresa for each company option with codes
        /// 13 and 27 to 45 that it does not have yet. Options a centre already has are left as they
        /// are.
        /// </summary>
        private void AddIndicadorCalculoEmpresa<TContext>(TContext context) where TContext : DbContext
        {

            // Reads the company catalogue that AddCondicionesEmpresa has just saved, through the
            // same context, so the new rows are found by these queries.
            var dbSolCondCalculo = context.Set<TipoCondicionCalculoEmpresa>();
            // This set holds Centro entities, even though the variable is named dbPaises.
            var dbPaises = context.Set<Centro>();

            // Each option is looked up once, before the loop, and the same catalogue instance is
            // shared by every centre. If a code is missing from the catalogue, FirstOrDefault
            // returns null.
            TipoCondicionCalculoEmpresa solicitudAutomaticaImporteMenusSemana = dbSolCondCalculo.Where(x => x.Codigo == 27).FirstOrDefault();
            // Each of the twenty lookups is its own database query. They run once per call, not
            // once per centre, before the loop starts.
            TipoCondicionCalculoEmpresa condicionCalculoEmpresaProporcionDiasDescansoSemanal = dbSolCondCalculo.Where(x => x.Codigo == 28).FirstOrDefault();
            TipoCondicionCalculoEmpresa noMostrarDomicilioFiscalEmpresa = dbSolCondCalculo.Where(x => x.Codigo == 29).FirstOrDefault();
            // The Where clause decides which catalogue row a variable holds, whatever its name
            // says. This variable holds code 13, and only the block for code 13 below uses it.
            TipoCondicionCalculoEmpresa solicitudAutomaticaModelo145ComunicacionRetenciones = dbSolCondCalculo.Where(x => x.Codigo == 13).FirstOrDefault();
            TipoCondicionCalculoEmpresa solicitudCargaAltaDownload = dbSolCondCalculo.Where(x => x.Codigo == 30).FirstOrDefault();
            TipoCondicionCalculoEmpresa condicionCalculoEmpesaExcluidoCotizacion = dbSolCondCalculo.Where(x => x.Codigo == 31).FirstOrDefault();
            TipoCondicionCalculoEmpresa indicadorNoImprimirNumeroHorasCotizadas = dbSolCondCalculo.Where(x => x.Codigo == 32).FirstOrDefault();
            TipoCondicionCalculoEmpresa condicionCalculoEmpresaCalculoDevengoTrabajadorMensual = dbSolCondCalculo.Where(x => x.Codigo == 33).FirstOrDefault();
            TipoCondicionCalculoEmpresa condicionCalculoEmpresaCalculoPagasExtrasporcentajeParicial = dbSolCondCalculo.Where(x => x.Codigo == 34).FirstOrDefault();
            TipoCondicionCalculoEmpresa condicionCalculoEmpresaJornadasRealesdefecto = dbSolCondCalculo.Where(x => x.Codigo == 35).FirstOrDefault();
            TipoCondicionCalculoEmpresa indicadorPlanIgualdadNoRegistrado = dbSolCondCalculo.Where(x => x.Codigo == 36).FirstOrDefault();
            TipoCondicionCalculoEmpresa mantenerCodigoDuplicacion = dbSolCondCalculo.Where(x => x.Codigo == 37).FirstOrDefault();
            TipoCondicionCalculoEmpresa trabajadoresNoInformanPlataformasWeb = dbSolCondCalculo.Where(x => x.Codigo == 38).FirstOrDefault();
            TipoCondicionCalculoEmpresa calcularPorcentajeIRPF = dbSolCondCalculo.Where(x => x.Codigo == 39).FirstOrDefault();
            TipoCondicionCalculoEmpresa empresaValidarCCC = dbSolCondCalculo.Where(x => x.Codigo == 40).FirstOrDefault();
            TipoCondicionCalculoEmpresa empresaAplicarCoheficienteTiempoPareciales= dbSolCondCalculo.Where(x => x.Codigo == 41).FirstOrDefault();
            TipoCondicionCalculoEmpresa empresaMostrarCodigoIBAN = dbSolCondCalculo.Where(x => x.Codigo == 42).FirstOrDefault();
            TipoCondicionCalculoEmpresa indicadorReciboNominaPuestoRetributivo = dbSolCondCalculo.Where(x => x.Codigo == 43).FirstOrDefault();
            TipoCondicionCalculoEmpresa indicadorCalculoJRENoGenerarAutomaticamente = dbSolCondCalculo.Where(x => x.Codigo == 44).FirstOrDefault();
            // Code 45 is the last lookup. Each block below pairs one of these variables with the
            // code it was loaded by, one to one.
            TipoCondicionCalculoEmpresa trabajadoresCodigoCentral = dbSolCondCalculo.Where(x => x.Codigo == 45).FirstOrDefault();

            // The whole Centro set is enumerated. Changes are only tracked during the loop and are
            // written in a single save at the end.
            foreach (Centro centro in dbPaises)
            {
                // Centres whose collection is null are skipped completely, so they get none of
                // these options.
                if (centro.CondicionesCalculo != null)
                {
                    // Entries with no CondicionCalculo are ignored when checking, so they do not
                    // count as already having the option.
                    if (!centro.CondicionesCalculo.Any(x => x.CondicionCalculo != null && x.CondicionCalculo.Codigo == 27))
                    {
                        // The factory is called once for each centre that lacks code 27. Every
                        // such centre gets its own entry that wraps the same shared catalogue row.
                        CondicionCalculoEmpresa condicionCalculoEmpresa = CentroFactory.CreateCondicionCalculoEmpresa(solicitudAutomaticaImporteMenusSemana);
                        centro.AddCondicionCalculo(condicionCalculoEmpresa);
                    }

                    // Example: a centre that holds only code 27 skips the first block and gets
                    // entries for 28, 29, 13 and 30 to 45, nineteen in all.
                    if (!centro.CondicionesCalculo.Any(x => x.CondicionCalculo != null && x.CondicionCalculo.Codigo == 28))
                    {
                        CondicionCalculoEmpresa condicionDDSem = CentroFactory.CreateCondicionCalculoEmpresa(condicionCalculoEmpresaProporcionDiasDescansoSemanal);
                        centro.AddCondicionCalculo(condicionDDSem);
                    }
                    if (!centro.CondicionesCalculo.Any(x => x.CondicionCalculo != null && x.CondicionCalculo.Codigo == 29))
                    {
                        CondicionCalculoEmpresa condicionPieNoImprimirDomicilioFiscal = CentroFactory.CreateCondicionCalculoEmpresa(noMostrarDomicilioFiscalEmpresa);
                        centro.AddCondicionCalculo(condicionPieNoImprimirDomicilioFiscal);
                    }
                    // Code 13 is checked in the same pass as the newer codes. A centre that
                    // already had it gets nothing new for it.
                    if (!centro.CondicionesCalculo.Any(x => x.CondicionCalculo != null && x.CondicionCalculo.Codigo == 13))
                    {
                        CondicionCalculoEmpresa condicionImprimirPuesto = CentroFactory.CreateCondicionCalculoEmpresa(solicitudAutomaticaModelo145ComunicacionRetenciones);
                        centro.AddCondicionCalculo(condicionImprimirPuesto);
                    }
                    if (!centro.CondicionesCalculo.Any(x => x.CondicionCalculo != null && x.CondicionCalculo.Codigo == 30))
                    {
                        CondicionCalculoEmpresa condicionCalRegPagExtrasporDistribucionDias = CentroFactory.CreateCondicionCalculoEmpresa(solicitudCargaAltaDownload);
                        centro.AddCondicionCalculo(condicionCalRegPagExtrasporDistribucionDias);
                    }
                    if (!centro.CondicionesCalculo.Any(x => x.CondicionCalculo != null && x.CondicionCalculo.Codigo == 31))
                    {
                        CondicionCalculoEmpresa condicionMostrarTrabajadorExcluidoCotizacion = CentroFactory.CreateCondicionCalculoEmpresa(condicionCalculoEmpesaExcluidoCotizacion);
                        centro.AddCondicionCalculo(condicionMostrarTrabajadorExcluidoCotizacion);
                    }
                    if (!centro.CondicionesCalculo.Any(x => x.CondicionCalculo != null && x.CondicionCalculo.Codigo == 32))
                    {
                        CondicionCalculoEmpresa condicionIndicadorNoImprmirNumeroHorasCotizadas = CentroFactory.CreateCondicionCalculoEmpresa(indicadorNoImprimirNumeroHorasCotizadas);
                        centro.AddCondicionCalculo(condicionIndicadorNoImprmirNumeroHorasCotizadas);
                    }
                    if (!centro.CondicionesCalculo.Any(x => x.CondicionCalculo != null && x.CondicionCalculo.Codigo == 33))
                    {
                        CondicionCalculoEmpresa CondicionCalculoEmpresaCalculoDevengoTrabajadorMensual = CentroFactory.CreateCondicionCalculoEmpresa(condicionCalculoEmpresaCalculoDevengoTrabajadorMensual);
                        centro.AddCondicionCalculo(CondicionCalculoEmpresaCalculoDevengoTrabajadorMensual);
                    }
                    if (!centro.CondicionesCalculo.Any(x => x.CondicionCalculo != null && x.CondicionCalculo.Codigo == 34))
                    {
                        CondicionCalculoEmpresa condicionCalculoEmpresaCalculoPagasExtrasporcentajeParicialCentro = CentroFactory.CreateCondicionCalculoEmpresa(condicionCalculoEmpresaCalculoPagasExtrasporcentajeParicial);
                        centro.AddCondicionCalculo(condicionCalculoEmpresaCalculoPagasExtrasporcentajeParicialCentro);
                    }
                    if (!centro.CondicionesCalculo.Any(x => x.CondicionCalculo != null && x.CondicionCalculo.Codigo == 35))
                    {
                        CondicionCalculoEmpresa condicionCalculoEmpresaJornadasRealesdefectoCentro = CentroFactory.CreateCondicionCalculoEmpresa(condicionCalculoEmpresaJornadasRealesdefecto);
                        centro.AddCondicionCalculo(condicionCalculoEmpresaJornadasRealesdefectoCentro);
                    }
                    if (!centro.CondicionesCalculo.Any(x => x.CondicionCalculo != null && x.CondicionCalculo.Codigo == 36))
                    {
                        CondicionCalculoEmpresa IndicadorPlanIgualdadNoRegistrado = CentroFactory.CreateCondicionCalculoEmpresa(indicadorPlanIgualdadNoRegistrado);
                        centro.AddCondicionCalculo(IndicadorPlanIgualdadNoRegistrado);
                    }
                    if (!centro.CondicionesCalculo.Any(x => x.CondicionCalculo != null && x.CondicionCalculo.Codigo == 37))
                    {
                        CondicionCalculoEmpresa condicionMantenerCodigoDuplicacion = CentroFactory.CreateCondicionCalculoEmpresa(mantenerCodigoDuplicacion);
                        centro.AddCondicionCalculo(condicionMantenerCodigoDuplicacion);
                    }
                    if (!centro.CondicionesCalculo.Any(x => x.CondicionCalculo != null && x.CondicionCalculo.Codigo == 38))
                    {
                        CondicionCalculoEmpresa condicionTrabajadoresNoInformanPlataformasWeb = CentroFactory.CreateCondicionCalculoEmpresa(trabajadoresNoInformanPlataformasWeb);
                        centro.AddCondicionCalculo(condicionTrabajadoresNoInformanPlataformasWeb);
                    }
                    if (!centro.CondicionesCalculo.Any(x => x.CondicionCalculo != null && x.CondicionCalculo.Codigo == 39))
                    {
                        CondicionCalculoEmpresa condicionCalcularporcentajeIRPF = CentroFactory.CreateCondicionCalculoEmpresa(calcularPorcentajeIRPF);
                        centro.AddCondicionCalculo(condicionCalcularporcentajeIRPF);
                    }

                    if (!centro.CondicionesCalculo.Any(x => x.CondicionCalculo != null && x.CondicionCalculo.Codigo == 40))
                    {
                        CondicionCalculoEmpresa condicionEmpresaValidarCCC = CentroFactory.CreateCondicionCalculoEmpresa(empresaValidarCCC);
                        centro.AddCondicionCalculo(condicionEmpresaValidarCCC);
                    }
                    if (!centro.CondicionesCalculo.Any(x => x.CondicionCalculo != null && x.CondicionCalculo.Codigo == 41))
                    {
                        CondicionCalculoEmpresa condicionEmpresaCoheficiente = CentroFactory.CreateCondicionCalculoEmpresa(empresaAplicarCoheficienteTiempoPareciales);
                        centro.AddCondicionCalculo(condicionEmpresaCoheficiente);
                    }
                    if (!centro.CondicionesCalculo.Any(x => x.CondicionCalculo != null && x.CondicionCalculo.Codigo == 42))
                    {
                        CondicionCalculoEmpresa condicionEmpresaIBAN = CentroFactory.CreateCondicionCalculoEmpresa(empresaMostrarCodigoIBAN);
                        centro.AddCondicionCalculo(condicionEmpresaIBAN);
                    }

                    if (!centro.CondicionesCalculo.Any(x => x.CondicionCalculo != null && x.CondicionCalculo.Codigo == 43))
                    {
                        CondicionCalculoEmpresa condicionIndicadorPuestoRetributivo = CentroFactory.CreateCondicionCalculoEmpresa(indicadorReciboNominaPuestoRetributivo);
                        centro.AddCondicionCalculo(condicionIndicadorPuestoRetributivo);
                    }
                    if (!centro.CondicionesCalculo.Any(x => x.CondicionCalculo != null && x.CondicionCalculo.Codigo == 44))
                    {
                        CondicionCalculoEmpresa condicionIndicadorJREAutomatica = CentroFactory.CreateCondicionCalculoEmpresa(indicadorCalculoJRENoGenerarAutomaticamente);
                        centro.AddCondicionCalculo(condicionIndicadorJREAutomatica);
                    }
                    // A new code needs a lookup above and a block here in the same form. The Any
                    // check and the variable passed to the factory must use the same code, or the
                    // check never finds the added entry and another one is added on each run.
                    if (!centro.CondicionesCalculo.Any(x => x.CondicionCalculo != null && x.CondicionCalculo.Codigo == 45))
                    {
                        CondicionCalculoEmpresa condicionTrabajadoresCodigoCentral = CentroFactory.CreateCondicionCalculoEmpresa(trabajadoresCodigoCentral);
                        centro.AddCondicionCalculo(condicionTrabajadoresCodigoCentral);
                    }
                   
                }
            }
            // One save for all centres. If it fails, none of the centres in this stage are
            // updated.
            context.SaveChanges();
        }

        /// <summary>
        /// Gives each worker record (Ficha) one CondicionCalculoTrabajador for each worker option
        /// it is missing: codes 17, 20, and 38 to 44.
        /// </summary>
        private void AddIndicadorCalculoTrabajador<TContext>(TContext context) where TContext : DbContext
        {
            // Reads the worker catalogue rows that AddCondicionesTrabajador saved just before this
            // stage.
            var dbSolCondCalculo = context.Set<TipoCondicionCalculoTrabajador>();
            // A Ficha is handled only when DatosParametros, IndicadoresCalculo and
            // CondicionesCalculoTrabajador are all present. Otherwise it is left unchanged.
            var dbParam = context.Set<Ficha>();

            // Lookups use string codes. Each catalogue row is shared by every Ficha. If a code is
            // absent, FirstOrDefault returns null.
            TipoCondicionCalculoTrabajador condicionCalculoTrabajadorImporteSemana = dbSolCondCalculo.Where(x => x.Codigo == "38").FirstOrDefault();
            // Nine lookups, each run once per call, matching the nine worker options created in
            // AddCondicionesTrabajador.
            TipoCondicionCalculoTrabajador condicionCalculoTrabajadorDiasDescansoSemanal = dbSolCondCalculo.Where(x => x.Codigo == "39").FirstOrDefault();
            // Despite its name, this variable holds worker option "17", as the Where clause sets,
            // and it is used only in the "17" block below.
            TipoCondicionCalculoTrabajador solicitudCargaAltaDownload = dbSolCondCalculo.Where(x => x.Codigo == "17").FirstOrDefault();
            TipoCondicionCalculoTrabajador condicionCalculoImprimirENT= dbSolCondCalculo.Where(x => x.Codigo == "40").FirstOrDefault();
            // Worker option "20" has no company link. That makes no difference here: it is
            // attached to each qualifying Ficha like the others.
            TipoCondicionCalculoTrabajador condicionAjusteNetoSinDescuentosGarnishment = dbSolCondCalculo.Where(x => x.Codigo == "20").FirstOrDefault();
            TipoCondicionCalculoTrabajador condicionCalculoPagasyVacionesCoeficientePareciales = dbSolCondCalculo.Where(x => x.Codigo == "41").FirstOrDefault();
            TipoCondicionCalculoTrabajador condicionCalculoTrabajadorPracticasRemuneradas = dbSolCondCalculo.Where(x => x.Codigo == "42").FirstOrDefault();
            TipoCondicionCalculoTrabajador condicionCalculoTrabajadorPracticasNoRemuneradas= dbSolCondCalculo.Where(x => x.Codigo == "43").FirstOrDefault();
            TipoCondicionCalculoTrabajador trabajadorNoInformanPlataformasWeb = dbSolCondCalculo.Where(x => x.Codigo == "44").FirstOrDefault();

            // Enumerating the Ficha set loads every worker record. Each record is changed in place
            // and tracked by the context until the save at the end.
            foreach (Ficha parametros in dbParam)
            {
                // && stops at the first false test, so IndicadoresCalculo is read only when
                // DatosParametros is present.
                if (parametros.DatosParametros != null && parametros.DatosParametros.IndicadoresCalculo != null)
                {
                    // A Ficha whose collection is null is skipped. No new collection is created
                    // for it.
                    if (parametros.DatosParametros.IndicadoresCalculo.CondicionesCalculoTrabajador != null)
                    {
                        // Null entries in the collection are ignored. A matching code counts as
                        // already present, and no new entry is added for it.
                        if (!parametros.DatosParametros.IndicadoresCalculo.CondicionesCalculoTrabajador.Any(x => x != null && x.CondicionCalculo.Codigo == "38"))
                        {
                            // Same per-record pattern as the centre stage, but entries come from
                            // TrabajadorFactory and are added through IndicadoresCalculo, not
                            // through the Ficha itself.
                            CondicionCalculoTrabajador condicionCalculoTrabajador = TrabajadorFactory.CreateCondicionCalculoTrabajador(condicionCalculoTrabajadorImporteSemana);
                            parametros.DatosParametros.IndicadoresCalculo.AddCondicionCalculo(condicionCalculoTrabajador);
                        }

                        // Example: a Ficha that already holds "38" and "20" skips those two blocks
                        // and gets seven new entries: 39, 17, 40, 41, 42, 43 and 44.
                        if (!parametros.DatosParametros.IndicadoresCalculo.CondicionesCalculoTrabajador.Any(x => x != null && x.CondicionCalculo.Codigo == "39"))
                        {

                            CondicionCalculoTrabajador condicionCalculoTrabDDSem = TrabajadorFactory.CreateCondicionCalculoTrabajador(condicionCalculoTrabajadorDiasDescansoSemanal);
                            parametros.DatosParametros.IndicadoresCalculo.AddCondicionCalculo(condicionCalculoTrabDDSem);
                        }
                        // The checks are not in numeric order, but each tests a different code and
                        // stands alone. Their order does not change which entries a Ficha
                        // receives.
                        if (!parametros.DatosParametros.IndicadoresCalculo.CondicionesCalculoTrabajador.Any(x => x != null && x.CondicionCalculo.Codigo == "17"))
                        {

                            CondicionCalculoTrabajador condicionCalculoTrabajadorPagExtrasyVacionesPorCambioDistribucion = TrabajadorFactory.CreateCondicionCalculoTrabajador(solicitudCargaAltaDownload);
                            parametros.DatosParametros.IndicadoresCalculo.AddCondicionCalculo(condicionCalculoTrabajadorPagExtrasyVacionesPorCambioDistribucion);
                        }
                        if (!parametros.DatosParametros.IndicadoresCalculo.CondicionesCalculoTrabajador.Any(x => x != null && x.CondicionCalculo.Codigo == "40"))
                        {

                            CondicionCalculoTrabajador condicionCalculoTrabajadorImprimirENT = TrabajadorFactory.CreateCondicionCalculoTrabajador(condicionCalculoImprimirENT);
                            parametros.DatosParametros.IndicadoresCalculo.AddCondicionCalculo(condicionCalculoTrabajadorImprimirENT);
                        }
                        if (!parametros.DatosParametros.IndicadoresCalculo.CondicionesCalculoTrabajador.Any(x => x != null && x.CondicionCalculo.Codigo == "20"))
                        {

                            CondicionCalculoTrabajador condicionCalculoTrabajadorAjusteNetoSinDescuentosGarnishment = TrabajadorFactory.CreateCondicionCalculoTrabajador(condicionAjusteNetoSinDescuentosGarnishment);
                            parametros.DatosParametros.IndicadoresCalculo.AddCondicionCalculo(condicionCalculoTrabajadorAjusteNetoSinDescuentosGarnishment);
                        }
                        if (!parametros.DatosParametros.IndicadoresCalculo.CondicionesCalculoTrabajador.Any(x => x != null && x.CondicionCalculo.Codigo == "41"))
                        {

                            CondicionCalculoTrabajador condicionCalculoTrabajadorPagasVacionesPorCoeficienteParciales= TrabajadorFactory.CreateCondicionCalculoTrabajador(condicionCalculoPagasyVacionesCoeficientePareciales);
                            parametros.DatosParametros.IndicadoresCalculo.AddCondicionCalculo(condicionCalculoTrabajadorPagasVacionesPorCoeficienteParciales);
                        }
                            
                        if (!parametros.DatosParametros.IndicadoresCalculo.CondicionesCalculoTrabajador.Any(x => x != null && x.CondicionCalculo.Codigo == "42"))
                        {

                            CondicionCalculoTrabajador condicionCalculoTrabajadorPFPracticasRemuneradas = TrabajadorFactory.CreateCondicionCalculoTrabajador(condicionCalculoTrabajadorPracticasRemuneradas);
                            parametros.DatosParametros.IndicadoresCalculo.AddCondicionCalculo(condicionCalculoTrabajadorPFPracticasRemuneradas);
                        }
                        if (!parametros.DatosParametros.IndicadoresCalculo.CondicionesCalculoTrabajador.Any(x => x != null && x.CondicionCalculo.Codigo == "43"))
                        {

                            CondicionCalculoTrabajador condicionCalculoTrabajadorPFPracticasNoRemuneradas = TrabajadorFactory.CreateCondicionCalculoTrabajador(condicionCalculoTrabajadorPracticasNoRemuneradas);
                            parametros.DatosParametros.IndicadoresCalculo.AddCondicionCalculo(condicionCalculoTrabajadorPFPracticasNoRemuneradas);
                        }
                        // Code "44" is the last worker option. A new one needs a lookup above and
                        // a block here with the same string code.
                        if (!parametros.DatosParametros.IndicadoresCalculo.CondicionesCalculoTrabajador.Any(x => x != null && x.CondicionCalculo.Codigo == "44"))
                        {

                            CondicionCalculoTrabajador condicionCalculoTrabajadorNoInformanPlataformasWeb = TrabajadorFactory.CreateCondicionCalculoTrabajador(trabajadorNoInformanPlataformasWeb);
                            parametros.DatosParametros.IndicadoresCalculo.AddCondicionCalculo(condicionCalculoTrabajadorNoInformanPlataformasWeb);
                        }
                      
                    }
                }
            }
            // One save for every worker record changed in this stage.
            context.SaveChanges();
        }
    }
}
