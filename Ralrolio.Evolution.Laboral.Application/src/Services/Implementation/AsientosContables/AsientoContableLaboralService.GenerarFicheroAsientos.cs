/*
 * Builds an accounting-entry export file at ruta from the payroll records of the selected historic
 * periods. Entries are grouped by company CIF and taken in month order. For each one it loads the
 * company's accounting link, or a default one, and gathers that month's nóminas, extra pays,
 * settlements and arrears according to the four flags. Their concepts are summed into
 * ApunteContable lines, together with retention records, worker perceptor lines and cost-centre
 * amounts. History is saved after each entry, and the file is written only once all entries are
 * processed. The dictionaries are shared across every company and month, so matching keys, not
 * loop boundaries, decide what adds up together.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Application.Dto.Asientos;
using Ralrolio.Evolution.Domain.Entities.Asientos;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Domain.Factories.Asientos;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.AsientosContables;
using Ralrolio.Evolution.Laboral.Domain.Business.Helpers;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using ApunteContable = Ralrolio.Evolution.Domain.Entities.Asientos.ApunteContable;
using CuentaContableLaboral = Ralrolio.Evolution.Domain.Entities.Asientos.CuentaContableLaboral;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.AsientosContables
{
    public partial class AsientoContableLaboralService : IAsientoContableLaboralService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        // Por cada una de las nóminas seleccionadas, recuperar la info de cada uno de los conceptos
        // contenidos en la nómina y escribir una línea para cada concepto de las nóminas acumulando los importes de los conceptos con la misma clave.

        public IList<int> GenerarFicheroAsientos(string ruta, IList<HistoricoAsientoContableDto> historico, bool IncluirAtrasoCalculado, bool IncluirFiniquito, bool IncluirNomina, bool IncluirPagaExtra)
        {
            // Master salary concepts, used below only to turn a payroll concept's Codigo into the
            // Id that the template's concept mappings refer to.
            IList<ConceptoSalarial> conceptosSalariales = GetMaestros();
            // The list this method returns; in the code shown, only the CrearApunte calls receive
            // it, so it holds whatever they add.
            IList<int> res = new List<int>();
            
            // Two levels of accumulation: the outer key (movsKey) identifies one entry group, and
            // the inner key (movKey) identifies one account line within it. The dictionary lives
            // across all companies and periods and is only written out at the end, so a key built
            // again later adds to the existing ApunteContable rather than replacing it.
            Dictionary<string, Dictionary<string, ApunteContable>> movimientos = new Dictionary<string, Dictionary<string, ApunteContable>>();
            // Retention records keyed by the apunte's movKey, then '&', then ficha id, clave and
            // subclave. The part before '&' is what ties each record to the apunte line it is
            // printed after.
            IDictionary<string, RegistroRetencion> retenciones = new Dictionary<string, RegistroRetencion>();
            // One perceptor line per worker NIF, company NIF and activity, built the first time
            // that combination is seen and printed later under the matching company header.
            IDictionary<string, string> trabajadoresPerceptores = new Dictionary<string, string>();
            // Cost-centre amounts keyed by movKey; each inner dictionary becomes a single "O;"
            // line after the apunte with the same key.
            Dictionary<string, Dictionary<string, decimal>> centrosCoste = new Dictionary<string, Dictionary<string, decimal>>();
            // Perception keys and subkeys are loaded once here and handed to every retention
            // builder below, rather than being queried per sueldo.
            IList<Ralrolio.Evolution.Domain.Entities.Maestros.ClavePercepcionIrpf> claves = RepositoryFactory.GetAll<Ralrolio.Evolution.Domain.Entities.Maestros.ClavePercepcionIrpf>().ToList();
            IList<Ralrolio.Evolution.Domain.Entities.Maestros.SubClavePercepcionIrpf> subclaves = RepositoryFactory.GetAll<Ralrolio.Evolution.Domain.Entities.Maestros.SubClavePercepcionIrpf>().ToList();
            // LINQ GroupBy keeps the order of first appearance and the element order inside each
            // group, so within each CIF the entries are processed by ascending Mes.
            var groups = historico.OrderBy(x => x.Mes).GroupBy(x => x.CifEmpresa).ToList();
            
            foreach (var historicosPorEmpresa in groups)
            {
                foreach (var historicoACalcular in historicosPorEmpresa.ToList())
                {
                    // The company's accounting link decides the template, the subaccount length,
                    // the grouping mode and whether Modelo190 data is emitted.
                    var empresaEnlaceContable = RepositoryFactory.GetAll<EmpresaEnlaceContable>().Where(e => e.IdEmpresa == historicoACalcular.IdEmpresa).FirstOrDefault();

                    // With no stored link a default one is built, so the rest of the loop can
                    // always dereference empresaEnlaceContable and its PlantillaElegida.
                    if (empresaEnlaceContable == null)
                        empresaEnlaceContable = CrearEmpresaEnlaceContablePorDefecto(historicoACalcular.IdEmpresa);

                    // Flattens every concept mapping of every account in the chosen template; this
                    // is used to find the mapping for a concept Id.
                    var cuentasEmpresa = empresaEnlaceContable.PlantillaElegida.Cuentas.SelectMany(x => x.Conceptos).ToList();
                    // Collects only the group keys first created during this historic entry; they
                    // are passed to GuardarHistoricoAsientoContable.
                    IList<string> movimientosAsiento = new List<string>();

                    // Nos recorremos todas las nóminas de cada uno de los conceptos de esa nómina.
                    DateTime fechaIni = historicoACalcular.FechaPeriodo.StartOfDay();
                    // Both bounds are inclusive in the queries below: from the start of
                    // FechaPeriodo's day to the end of its month.
                    DateTime fechaFin = historicoACalcular.FechaPeriodo.EndOfMonth();

                    // Holds every kind of payroll record selected for this company and month;
                    // later code treats them uniformly and tells the kinds apart by type tests.
                    var sueldos = new List<Sueldo>();
                    if (IncluirNomina)
                    {
                        // Ordinary nóminas are matched by FechaInicio, and nóminas whose ficha is
                        // salarios de tramitación are left out. The Ficha test runs in memory
                        // after ToList.
                        var nominas = RepositoryFactory.GetAll<Domain.Entities.Nominas.Nomina>().Where(
                            x =>
                            x.FechaInicio >= fechaIni && x.FechaInicio <= fechaFin && x.Empresa.Id == historicoACalcular.IdEmpresa)
                            .ToList().Where(x => !x.Ficha.IsSalariosTramitacion).ToList();

                        // Salarios de tramitación nóminas are selected by FechaEntrega instead of
                        // FechaInicio, so they fall into the month in which they were delivered.
                        var salariosTramitacion = RepositoryFactory.GetAll<Domain.Entities.Nominas.Nomina>().Where(
                                                    x =>
                                                    x.FechaEntrega >= fechaIni && x.FechaEntrega <= fechaFin && x.Empresa.Id == historicoACalcular.IdEmpresa)
                                                    .ToList().Where(x => x.Ficha.IsSalariosTramitacion).ToList();
                        sueldos.AddRange(nominas);
                        sueldos.AddRange(salariosTramitacion);
                    }


                    // Extra pays, like settlements below, are matched by FechaInicio within the
                    // period.
                    if (IncluirPagaExtra)
                    {
                        //Pagas extra
                        var pagasextra = RepositoryFactory.GetAll<ReciboPagaExtra>().Where(
                            x =>
                            x.FechaInicio >= fechaIni && x.FechaInicio <= fechaFin && x.Empresa.Id == historicoACalcular.IdEmpresa).ToList();
                        sueldos.AddRange(pagasextra);
                    }


                    if (IncluirFiniquito)
                    {
                        //Finiquitos
                        var finiquitos = RepositoryFactory.GetAll<ReciboFiniquito>().Where(
                            x =>
                            x.FechaInicio >= fechaIni && x.FechaInicio <= fechaFin && x.Empresa.Id == historicoACalcular.IdEmpresa).ToList();
                        sueldos.AddRange(finiquitos);
                    }


                    // Arrears are matched by FechaCreacion, and that same date supplies their
                    // month in the group key.
                    if (IncluirAtrasoCalculado)
                    {
                        //Atrasos
                        var atrasos = RepositoryFactory.GetAll<Atraso>().Where(
                            x =>
                            x.FechaCreacion >= fechaIni && x.FechaCreacion <= fechaFin && x.Empresa.Id == historicoACalcular.IdEmpresa).ToList();
                        sueldos.AddRange(atrasos);
                    }


                    foreach (var sueldo in sueldos)
                    {
                        // Null records are skipped before any property access.
                        if (sueldo == null)
                            continue;

                        // If the company link has neither AsientoPorTrabajador nor
                        // AsientoPorEmpresa set, this stays empty, and all such sueldos then share
                        // a single group under the empty key.
                        string movsKey = string.Empty;

                        // Despite its name this is a date: FechaCreacion for arrears, FechaInicio
                        // otherwise. Only its Month goes into the group key.
                        var cif = (sueldo is Atraso) ? sueldo.FechaCreacion : sueldo.FechaInicio;
                        // Arrears use ficha id 0 in the per-worker key, so all arrears of one
                        // worker in one month fall into the same group.
                        var fichaId = (sueldo is Atraso) ? 0 : sueldo.Ficha.Id;

                        // A single space stands in when there is no CodigoEmpresaContable. The
                        // writer trims the last key segment, so in that case no "S;" line is
                        // emitted.
                        string cifEmpresa = !string.IsNullOrEmpty(empresaEnlaceContable.CodigoEmpresaContable) ? empresaEnlaceContable.CodigoEmpresaContable : " ";
                        // Builds the activity as "Seccion.Codigo", for example section 2 with code
                        // 123 gives "2.123". It falls back to "X" when the work centre has no IRPF
                        // configuration or economic activity.
                        string actividad = (sueldo.Ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionIrpf != null && sueldo.Ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionIrpf.ActividadEconomica != null)
                                               ? ((int)sueldo.Ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionIrpf.ActividadEconomica.Seccion).ToString() + "." + sueldo.Ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionIrpf.ActividadEconomica.Codigo
                                               : "X";

                        string modelo190 = empresaEnlaceContable.Modelo190 ? "S" : "N";

                        // Los apuntes también los vamos a calcular por trabajador (xq la aplicación de contabilidad importar el asiento por trabajador) y
                        // por centro de trabajo xq luego en la pantalla de ficha de regularizacion tb exportamos asi
                        if (empresaEnlaceContable.AsientoPorTrabajador)
                        {
                            // Per-worker key, upper-cased. For example CIF b123, company 7,
                            // activity X, Modelo190 S, NIF 12345678z, worker 15, ficha 42, March
                            // and code ce01 give "B123_7_X_S_12345678Z_15_42_3_CE01".
                            movsKey = (historicoACalcular.CifEmpresa + "_" + historicoACalcular.CodigoEmpresa + "_" + actividad + "_" + modelo190 + "_" + sueldo.Trabajador.NifCif + "_" + sueldo.Trabajador.CodigoTrabajador + "_" + fichaId + "_" + cif.Month + "_" + cifEmpresa).ToUpper();
                        }
                        else if (empresaEnlaceContable.AsientoPorEmpresa) // SIN_DETALLE
                        {
                            // Company-level key without worker or ficha segments, so every sueldo
                            // of the same company, activity and month accumulates into one group.
                            movsKey = (historicoACalcular.CifEmpresa + "_" + historicoACalcular.CodigoEmpresa + "_" + actividad + "_" + modelo190 + "_" + cif.Month + "_" + cifEmpresa).ToUpper();
                        }

                        // A group key is registered in movimientosAsiento only when it is first
                        // created. A key already created by an earlier historic entry is not
                        // listed again for this one.
                        if (!movimientos.ContainsKey(movsKey))
                        {
                            movimientos.Add(movsKey, new Dictionary<string, ApunteContable>());
                            movimientosAsiento.Add(movsKey);
                        }

                        var mov = movimientos[movsKey];

                        // Si IncluirNomina es false no calculamos los conceptos de las nominas
                        var nomina = sueldo as Domain.Entities.Nominas.Nomina;
                        // These four type checks mirror the flags used when loading sueldos; a
                        // record of a kind whose flag is off stops here before any apunte is made.
                        if (nomina != null && !IncluirNomina)
                            continue;

                        // Si IncluirPagaExtra es false no calculamos los conceptos de las pagas extra
                        var pagaextra = sueldo as Domain.Entities.Nominas.ReciboPagaExtra;
                        if (pagaextra != null && !IncluirPagaExtra)
                            continue;

                        // Si IncluirFiniquito es false no calculamos los conceptos de los finiquitos
                        var finiquito = sueldo as Domain.Entities.Nominas.ReciboFiniquito;
                        if (finiquito != null && !IncluirFiniquito)
                            continue;

                        // Si IncluirAtrasoCalculado es false no calculamos los conceptos de los atrasos
                        var atraso = sueldo as Atraso;
                        if (atraso != null && !IncluirAtrasoCalculado)
                            continue;


                        // The NIF is upper-cased, but the company NIF and activity are used as
                        // they are. The writer later matches on the "_company_activity" suffix of
                        // this key.
                        string trabajadorKey = sueldo.Trabajador.NifCif.ToUpper() + "_" + sueldo.Empresa.NifCif + "_" + actividad;
                        if (!trabajadoresPerceptores.ContainsKey(trabajadorKey))
                        {
                            // Buscamos la cuenta 640 para añadir la info del trabajador en el fichero de salida.
                            var cuenta640 = empresaEnlaceContable.PlantillaElegida.Cuentas.Where(c => c.Cuenta == "640").FirstOrDefault();
                            if (cuenta640 != null)
                            {
                                string codigoTrabajador = cuenta640.AnyadirCodigoTrabajador && empresaEnlaceContable.AsientoConDetallePorTrabajador ? sueldo.Trabajador.CodigoContable.ToString() : string.Empty;

                                // Pads the account out to LongitudSubcuentas digits with zeros
                                // before the worker code. For example length 10, "640" and code
                                // "25" give "6400000025". If the account and code together are
                                // longer than that length, the count is negative and PadLeft
                                // throws.
                                string subcuentaEntera = cuenta640.Cuenta + string.Empty.PadLeft((empresaEnlaceContable.LongitudSubcuentas - cuenta640.Cuenta.Length - codigoTrabajador.Length), '0') + codigoTrabajador;

                                string lineaPlanoTrabajador = GetLineaTrabajador(subcuentaEntera, sueldo, empresaEnlaceContable.Modelo190);

                                trabajadoresPerceptores.Add(trabajadorKey, lineaPlanoTrabajador);
                            }
                        }
                        // Computed once per sueldo and passed to every apunte this sueldo
                        // produces.
                        string conceptoAdicionalApunte = GetConceptoApunte(empresaEnlaceContable, sueldo, nomina, pagaextra, finiquito, atraso);
                        int idConceptoMaestro = 0;
                        ConceptoSalarialCuentaContable conceptoCuentaContable = null;


                        // Datos de IRPF
                        AcumuladoIRPF acumulado = RepositoryFactory.GetAll<AcumuladoIRPF>().Where(x => x.Anyo == fechaIni.Year && x.IdOriginal.HasValue && x.Mes == fechaIni.Month && x.IdFicha == sueldo.Ficha.Id).FirstOrDefault();


                        // Siempre metemos los 520 y 465
                        CrearApunteEspecial("520", "465", conceptosSalariales, empresaEnlaceContable, cuentasEmpresa, fechaFin, sueldo, movsKey, mov, conceptoAdicionalApunte, sueldo.LiquidoPercibir, centrosCoste);

                        // CASOS ESPECIALES FLC
                        if (sueldo.CuotaFLC > 0)
                        {
                            // The FLC quota is posted twice with the same amount, against 642 and
                            // against 476, and only when it is positive.
                            CrearApunteEspecial("647", "642", conceptosSalariales, empresaEnlaceContable, cuentasEmpresa, fechaFin, sueldo, movsKey, mov, conceptoAdicionalApunte, sueldo.CuotaFLC, centrosCoste);
                            CrearApunteEspecial("647", "476", conceptosSalariales, empresaEnlaceContable, cuentasEmpresa, fechaFin, sueldo, movsKey, mov, conceptoAdicionalApunte, sueldo.CuotaFLC, centrosCoste);
                        }

                        // CASOS ESPECIALES 642_476 y 653_476 que se insertan del importe de aportacion/devengo segun el caso
                        decimal porSign = -1;
                        decimal porGastos = new CalculoImportesCostesNominaHelper().GetTotalBonificaciones(sueldo) + new CalculoImportesCostesNominaHelper().GetFormacionContinua(sueldo, RepositoryFactory) + new CalculoImportesCostesNominaHelper().GetExoneracionERE(new List<Sueldo> { sueldo }, RepositoryFactory, true).Sum();
                        decimal basesSSNomoIndem = porSign * (porGastos - new CalculoImportesCostesNominaHelper().ReduccionSegSocialEmpresa(new List<Sueldo> { sueldo }, RepositoryFactory));
                        if (basesSSNomoIndem != 0)
                        {
                            CrearApunteEspecial("653", "642", conceptosSalariales, empresaEnlaceContable, cuentasEmpresa, fechaFin, sueldo, movsKey, mov, conceptoAdicionalApunte, basesSSNomoIndem, centrosCoste);
                            CrearApunteEspecial("653", "476", conceptosSalariales, empresaEnlaceContable, cuentasEmpresa, fechaFin, sueldo, movsKey, mov, conceptoAdicionalApunte, basesSSNomoIndem, centrosCoste);
                        }

                        
                        // Makes sure the retention block runs at most once per sueldo: only for
                        // the first concept whose apunte lands on a 4751 subaccount.
                        bool comprobarInformacionOtrasRetribuciones = true;
                        foreach (var concepto in sueldo.Conceptos)
                        {
                            // Por cada concepto de la nómina calcular las lineas de apunte asociadas en base a la tabla de conceptos contables.
                            // Se calculan tanto el debe cómo el haber para poder contar con la información necesaria antes de construir las lineas de 
                            // apunte.
                            idConceptoMaestro = conceptosSalariales.Where(c => c.Codigo == concepto.Codigo).Select(c => c.Id).FirstOrDefault();
                            conceptoCuentaContable = cuentasEmpresa.Where(c => c.IdConcepto == idConceptoMaestro).FirstOrDefault();

                            if (conceptoCuentaContable != null)
                            {
                                // Solo si el concepto actual de nómina nos llega mapeado.

                                CuentaContableLaboral cuentaActual = empresaEnlaceContable.PlantillaElegida.Cuentas.Where(c => c.Cuenta == conceptoCuentaContable.CodigoCuentaContableLaboral).FirstOrDefault();

                                if (cuentaActual != null)
                                {
                                    if (mov != null)
                                    {
                                        // The worker code becomes part of the line key only when
                                        // both the account and the company ask for worker detail,
                                        // which keeps each worker on a separate line.
                                        string subKey = cuentaActual.AnyadirCodigoTrabajador && empresaEnlaceContable.AsientoConDetallePorTrabajador ? "_" + sueldo.Trabajador.CodigoContable : string.Empty;

                                        // Concepts with the same group, account, terminación and
                                        // worker detail share this key, so their amounts add into
                                        // one apunte. Example: "…_640_01_15".
                                        string movKey = movsKey + "_" + (cuentaActual.Cuenta + "_" + conceptoCuentaContable.TerminacionCuentaContableLaboral + subKey).ToUpper();
                                        // A fresh apunte is created every time, but it is dropped
                                        // in favour of the stored one when the key already exists.
                                        ApunteContable apunte = ApunteContableFactory.CreateApunteContable();

                                        if (!mov.ContainsKey(movKey))
                                            mov.Add(movKey, apunte);
                                        else
                                            apunte = mov[movKey];

                                        // Stays 0 for concept types other than the two handled
                                        // below, and CrearApunte is still called with 0.
                                        decimal importeAApuntar = 0;
                                        if (concepto is ConceptoSalarialNomina)
                                        {
                                            var conceptoSal = (concepto as ConceptoSalarialNomina);
                                            // A positive Deduccion is used first, and its sign is
                                            // flipped on account 640 when the worker's ficha lists
                                            // this concept among its own salary concepts. For
                                            // example 50 becomes −50.
                                            if (conceptoSal.Deduccion > 0)
                                            {
                                                importeAApuntar = conceptoSal.Deduccion;

                                                // Caso especial. Si se trata de la cuenta 640 (disminuye) y el importe va en positivo hay que cambiar el signo.
                                                if (cuentaActual != null && cuentaActual.Cuenta == "640" && sueldo.Ficha != null && sueldo.Ficha.DatosConceptosSalariales != null && sueldo.Ficha.DatosConceptosSalariales != null &&
                                                     sueldo.Ficha.DatosConceptosSalariales.ConceptosSalarialesTrabajador.Any(x => x.ConceptoSalarial.Id == conceptoCuentaContable.IdConcepto))
                                                    importeAApuntar = -1 * importeAApuntar;
                                            }

                                            // A positive Devengo overrides any Deduccion set
                                            // above, sign flip included.
                                            if (conceptoSal.Devengo > 0)
                                                importeAApuntar = conceptoSal.Devengo;

                                        }
                                        else if (concepto is ConceptoAportacionEmpresa)
                                        {
                                            // Company contributions post their Aportacion as it
                                            // is.
                                            importeAApuntar = (concepto as ConceptoAportacionEmpresa).Aportacion;
                                        }

                                        // res, the list this method returns, is passed in here,
                                        // along with the worker's contable code and display name
                                        // for this line.
                                        CrearApunte(concepto.Codigo, conceptoCuentaContable, cuentaActual, apunte, importeAApuntar, sueldo.Trabajador.CodigoContable, empresaEnlaceContable, fechaFin, conceptoAdicionalApunte, res, sueldo.Trabajador.GetApellidosNombre().Safe());
                                        // Cost-centre figures are recorded under the same movKey
                                        // as the apunte, which is how the writer places the "O;"
                                        // line right after it.
                                        CrearDictionaryCentroCoste(sueldo, importeAApuntar, centrosCoste, cuentaActual, movKey);
                                        mov[movKey] = apunte;

                                        // Las cuentas 642 llevan su contrapartida en la 476
                                        if (apunte.SubcuentaLaboral.StartsWith("642"))
                                        {
                                            CrearApunteEspecial(concepto.Codigo, "476", conceptosSalariales, empresaEnlaceContable, cuentasEmpresa, fechaFin, sueldo, movsKey, mov, conceptoAdicionalApunte, importeAApuntar, centrosCoste);
                                        }

                                        // Trabajadores en formación: los conceptos 400, 401 y 402 de la 476 llevan apunte en la 642 si hay formación o reducciones
                                        if (apunte.SubcuentaLaboral.StartsWith("476") && sueldo.EsTrabajadorFormacion.HasValue && sueldo.EsTrabajadorFormacion.Value &&
                                            (concepto.Codigo == "400" || concepto.Codigo == "401" || concepto.Codigo == "402"))
                                        {
                                            decimal importeFormacion = 0;
                                            importeFormacion += new CalculoImportesCostesNominaHelper().GetFormacionContinua(sueldo, RepositoryFactory);
                                            importeFormacion += new CalculoImportesCostesNominaHelper().ReduccionSegSocialEmpresa(new List<Sueldo> { sueldo }, RepositoryFactory);
                                            // The sum of formación continua and the SS reduction
                                            // only decides whether the 642 entry is made. The
                                            // amount posted is importeAApuntar.
                                            if (importeFormacion > 0)
                                            {
                                                CrearApunteEspecial(concepto.Codigo, "642", conceptosSalariales, empresaEnlaceContable, cuentasEmpresa, fechaFin, sueldo, movsKey, mov, conceptoAdicionalApunte, importeAApuntar, centrosCoste);
                                            }
                                        }

                                        // Conceptos de IT en la 640: apuntes en 642 y 476 con el signo cambiado
                                        if (apunte.SubcuentaLaboral.StartsWith("640") &&
                                            (concepto.Codigo == "47" || concepto.Codigo == "48" || concepto.Codigo == "49" || concepto.Codigo == "55"))
                                        {
                                            CrearApunteEspecial(concepto.Codigo, "642", conceptosSalariales, empresaEnlaceContable, cuentasEmpresa, fechaFin, sueldo, movsKey, mov, conceptoAdicionalApunte, importeAApuntar * -1, centrosCoste);
                                            CrearApunteEspecial(concepto.Codigo, "476", conceptosSalariales, empresaEnlaceContable, cuentasEmpresa, fechaFin, sueldo, movsKey, mov, conceptoAdicionalApunte, importeAApuntar * -1, centrosCoste);
                                        }

                                        // Retenciones (modelo 190) asociadas a la cuenta 4751, una sola vez por sueldo
                                        if (empresaEnlaceContable.Modelo190 && apunte.SubcuentaLaboral.StartsWith("4751") && comprobarInformacionOtrasRetribuciones)
                                        {
                                            comprobarInformacionOtrasRetribuciones = false;
                                            string claveRetencion = sueldo.Ficha.DatosIrpf.ClavePercepcionIrpf != null ? sueldo.Ficha.DatosIrpf.ClavePercepcionIrpf.Codigo : string.Empty;
                                            string subclaveRetencion = sueldo.Ficha.DatosIrpf.SubClavePercepcionIrpf != null ? sueldo.Ficha.DatosIrpf.SubClavePercepcionIrpf.Codigo : string.Empty;
                                            // Ficha id, clave and subclave are concatenated
                                            // without separators; for example ficha 42, clave "A"
                                            // and an empty subclave give "…&42A". The movKey
                                            // before '&' is what the writer compares with each
                                            // apunte key.
                                            string retencionKey = movKey + "&" + sueldo.Ficha.Id + claveRetencion + subclaveRetencion;
                                            RegistroRetencion registroRetencion = new RegistroRetencion();

                                            // Since && binds tighter than ||, the first clause
                                            // reads: not a nómina, or a nómina with neither
                                            // positive DiasCotizadosAlta nor positive BaseIrpf. A
                                            // record counts as having no retention only if that
                                            // holds, it is not a settlement, arrear or extra pay,
                                            // and it has no IT concept.
                                            bool sinRetencion = (nomina == null || !(nomina.DiasCotizadosAlta > 0) && !(nomina.BaseIrpf > 0))
                                                                && finiquito == null && atraso == null && pagaextra == null
                                                                && !sueldo.Conceptos.Any(x => x.Codigo == "47" || x.Codigo == "48" || x.Codigo == "46" || x.Codigo == "49" || x.Codigo == "55");
                                            if (!sinRetencion)
                                            {
                                                // An existing record under the same key is reused,
                                                // so several sueldos with the same apunte, ficha and
                                                // keys feed one record.
                                                if (!retenciones.ContainsKey(retencionKey))
                                                    retenciones.Add(retencionKey, registroRetencion);
                                                else
                                                    registroRetencion = retenciones[retencionKey];

                                                CrearRegistroRetencion(claves, subclaves, fechaIni, sueldo, nomina, finiquito, atraso, registroRetencion, acumulado);
                                                retenciones[retencionKey] = registroRetencion;
                                            }

                                            // Retención de incapacidad temporal
                                            if (sueldo.Conceptos.Any(x => x.Codigo == "47" || x.Codigo == "48" || x.Codigo == "46" || x.Codigo == "49" || x.Codigo == "55"))
                                            {
                                                retencionKey = movKey + "&" + sueldo.Ficha.Id + claveRetencion + subclaveRetencion + "ILT";
                                                RegistroRetencion registroRetencionILT = new RegistroRetencion();
                                                if (!retenciones.ContainsKey(retencionKey))
                                                    retenciones.Add(retencionKey, registroRetencionILT);
                                                else
                                                    registroRetencionILT = retenciones[retencionKey];

                                                CrearRegistroRetencionILT(claves, subclaves, fechaIni, sueldo, nomina, finiquito, atraso, registroRetencionILT, acumulado);
                                                retenciones[retencionKey] = registroRetencionILT;
                                            }

                                            if (acumulado != null)
                                            {
                                                // Adds or reuses a record under movKey, ficha and
                                                // the given clave and subclave, then fills it
                                                // through CrearRegistroRetencionOtrasClaves.
                                                Action<string, string, decimal> anyadirRetencionOtraClave = (claveOtra, subclaveOtra, importeOtra) =>
                                                {
                                                    string keyOtra = movKey + "&" + sueldo.Ficha.Id + claveOtra + subclaveOtra;
                                                    RegistroRetencion registroOtra = new RegistroRetencion();
                                                    if (!retenciones.ContainsKey(keyOtra))
                                                        retenciones.Add(keyOtra, registroOtra);
                                                    else
                                                        registroOtra = retenciones[keyOtra];

                                                    CrearRegistroRetencionOtrasClaves(claves, subclaves, sueldo, registroOtra, claveOtra, subclaveOtra, importeOtra);
                                                    retenciones[keyOtra] = registroOtra;
                                                };

                                                // Each positive accumulator field maps to a fixed
                                                // clave/subclave: diets L01, dismissal L05, in-kind
                                                // plus RD 439/2007 contribution L24 (for example 100
                                                // + 50 = 150), L25, L26, other pay L28 or its stored
                                                // subclave, K01 and I01.
                                                if (DecimalExtensions.Safe(acumulado.DietasGastosViajes) > 0)
                                                    anyadirRetencionOtraClave("L", "01", DecimalExtensions.Safe(acumulado.DietasGastosViajes));

                                                if (DecimalExtensions.Safe(acumulado.IndemnizacionDespido) > 0)
                                                    anyadirRetencionOtraClave("L", "05", DecimalExtensions.Safe(acumulado.IndemnizacionDespido));

                                                if (DecimalExtensions.Safe(acumulado.EnEspecie) > 0 || DecimalExtensions.Safe(acumulado.AportacionEmpresaRD4392007) > 0)
                                                    anyadirRetencionOtraClave("L", "24", DecimalExtensions.Safe(acumulado.EnEspecie) + DecimalExtensions.Safe(acumulado.AportacionEmpresaRD4392007));

                                                if (DecimalExtensions.Safe(acumulado.PrimerCicloEducacionInfantil) > 0)
                                                    anyadirRetencionOtraClave("L", "25", DecimalExtensions.Safe(acumulado.PrimerCicloEducacionInfantil));

                                                if (DecimalExtensions.Safe(acumulado.EducacionCentrosAutorizados) > 0)
                                                    anyadirRetencionOtraClave("L", "26", DecimalExtensions.Safe(acumulado.EducacionCentrosAutorizados));

                                                if (DecimalExtensions.Safe(acumulado.OtrasRetribucionesImporte) > 0)
                                                    anyadirRetencionOtraClave("L", acumulado.OtrasRetribucionesImporteSubclaveClaveL != null ? acumulado.OtrasRetribucionesImporteSubclaveClaveL.Codigo : "28", DecimalExtensions.Safe(acumulado.OtrasRetribucionesImporte));

                                                if (DecimalExtensions.Safe(acumulado.PremiosEnEspecie) > 0)
                                                    anyadirRetencionOtraClave("K", "01", DecimalExtensions.Safe(acumulado.PremiosEnEspecie));

                                                if (DecimalExtensions.Safe(acumulado.CDImagenEnEspecie) > 0)
                                                    anyadirRetencionOtraClave("I", "01", DecimalExtensions.Safe(acumulado.CDImagenEnEspecie));
                                            }
                                        }

                                    }   
                                }
                            }
                        }
                        // Stores the group's inner dictionary back under its key once every
                        // concept of this sueldo has been processed.
                        movimientos[movsKey] = mov;
                    }

                    // Called after each historic entry with the whole shared dictionary, but only
                    // with the keys first created for this entry.
                    GuardarHistoricoAsientoContable(movimientos, historicoACalcular, movimientosAsiento);
                }
            }

            // The file is opened only after all accumulation and history saving have finished, so
            // a failure before this point leaves ruta untouched; StreamWriter(path) overwrites an
            // existing file.
            StreamWriter sw = new StreamWriter(ruta);

            try
            {
                if (movimientos != null)
                {
                    // Records CIF and activity pairs whose headers have already been written, so
                    // each pair gets its "S", "K" and perceptor lines only once even across
                    // several groups.
                    var emp_a_insertados = new List<string>();
                    int mes = 1;
                    foreach (KeyValuePair<string, Dictionary<string, ApunteContable>> movPorEmpresa in movimientos)
                    {
                        if (movPorEmpresa.Value != null)
                        {
                            // mes is reset for each group and counts the apunte lines written in
                            // it, starting at 1.
                            mes = 1;
                            // Relies on the key layout CIF_code_activity_Modelo190_…_companyCode:
                            // the third segment is the activity, the fourth the S/N flag and the
                            // last the company accounting code.
                            string[] split = movPorEmpresa.Key.Split('_');
                            var cifEmpresa = split.First();
                            var actividadClave = split.Count() >= 2 ? split[2] : string.Empty;
                            // "X" is written as an empty activity, but the raw actividadClave is
                            // still used below for matching, because perceptor keys end with the
                            // raw activity.
                            var actividadEmpresa = actividadClave == "X" ? string.Empty : actividadClave;
                            var modelo = split.Count() >= 3 ? split[3] : string.Empty;
                            var cifTrabajador = split.Last().Trim();
                            if (!emp_a_insertados.Contains(cifEmpresa + "_" + actividadEmpresa))
                            {
                                emp_a_insertados.Add(cifEmpresa + "_" + actividadEmpresa);
                                // The last key segment is the contable company code, or a single
                                // space that trims to empty, in which case no "S;" line is
                                // written.
                                if (!string.IsNullOrEmpty(cifTrabajador))
                                    sw.WriteLine(string.Format("S;{0}", cifTrabajador));
                                sw.WriteLine(string.Format("K;{0};{1};{2}", cifEmpresa, actividadEmpresa, modelo));
                                // Perceptor lines are printed only for Modelo190 groups, and only
                                // those whose key ends with this group's CIF and raw activity.
                                if (trabajadoresPerceptores != null && modelo == "S")
                                {
                                    foreach (var kvp in trabajadoresPerceptores)
                                    {
                                        if (kvp.Key.EndsWith("_" + cifEmpresa + "_" + actividadClave))
                                            if (!string.IsNullOrEmpty(kvp.Value))
                                            {
                                                sw.WriteLine(kvp.Value);
                                            }
                                    }
                                }
                            }

                            foreach (var lineaApunte in movPorEmpresa.Value)
                            {
                                if (lineaApunte.Value != null)
                                {

                                    // Each apunte is followed by its retention lines and then by
                                    // at most one cost-centre line.
                                    var linea = GetLineaApunte(mes, lineaApunte.Value);
                                    sw.WriteLine(linea);

                                    // retenciones
                                    if (retenciones != null)
                                    {
                                        foreach (var retencion in retenciones)
                                        {
                                            // The text before '&' is the movKey the record was
                                            // created under, so each retention prints right after
                                            // the apunte that triggered it.
                                            string key = retencion.Key.Split('&')[0];

                                            if (key == lineaApunte.Key)
                                            {
                                                var lineaRetencion = GetLineaRetencion(retenciones[retencion.Key]);
                                                sw.WriteLine(lineaRetencion);
                                            }
                                        }
                                    }
                                    if (centrosCoste != null)
                                    {
                                        if (centrosCoste.ContainsKey(lineaApunte.Key))
                                        {
                                            IDictionary<string, decimal> rows = centrosCoste[lineaApunte.Key];
                                            if (rows.Count > 0)
                                            {
                                                // Each cost centre adds "key;amount;;" with two
                                                // decimals in the current culture. For example
                                                // {"CC1": 1200.5} gives "O;CC1;1200.50;;".
                                                string line = "O;";
                                                foreach (KeyValuePair<string, decimal> row in rows)
                                                {
                                                    line += string.Format("{0};{1};{2};", row.Key, row.Value.ToString("0.00"), string.Empty);
                                                }
                                                sw.WriteLine(line);
                                            }
                                        }
                                    }                                        

                                    mes++;
                                }
                            }
                        }                            
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                // Close runs whether writing completes or throws, so the writer is flushed and the
                // file handle released in both cases.
                sw.Close();
            }

            // Returns only what the CrearApunte calls put into res; the file content is not
            // reflected in it.
            return res;
        }

        

    }
}
