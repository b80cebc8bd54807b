/*
 * Builds and maintains AcumuladoIRPF records keyed by worker, ficha, year and month, which
 * accumulate payslip amounts for IRPF. CalcularAcumuladoIRPF fills a record from a Nomina through
 * per-field calculators. CalculateAcumuladoIRPF either folds that record into a caller's running
 * total or returns it with the month's stored arrears, liquidations and bonuses added. The
 * arrears, liquidation, bonus and deletion paths keep records in pairs: an original with a null
 * IdOriginal and a visible record whose IdOriginal holds the original's Id. Those paths apply
 * signed amounts to the visible record, then to its original, saving both, while
 * EliminarAcumuladosIRPF deletes a month's records and rebuilds the pair.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Domain.Exceptions;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Calculos.CalculadoresAcumuladoIRPF;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using ResourceProviders = Ralrolio.Core.Infraestructure.Utils.ResourceProviders;

namespace Ralrolio.Evolution.Laboral.Domain.Calculos
{
    /// <summary>
    /// Holds a payslip calculation context and a fallback repository factory. Every public method
    /// reads or writes records through the RepositoryFactory property, and the methods that fall
    /// back to CalculoNominaBase.Nomina need that context to be set.
    /// </summary>
    public class CalculoAcumuladoIRPF
    {
        /// <summary>
        /// Payslip calculation context. It supplies the default Nomina when a method gets none, its
        /// repository factory takes precedence over _RepositoryFactory, and several calculators
        /// receive it. When no nomina is passed and this is null, reading the fallback throws
        /// NullReferenceException.
        /// </summary>
        public CalculoNominaBase CalculoNominaBase { get; set; }
        /// <summary>
        /// Fallback factory given to the constructor. It is read only through RepositoryFactory,
        /// and only when the context or the context's own factory is null.
        /// </summary>
        public IRepositoryFactory _RepositoryFactory { get; set; }
        /// <summary>
        /// Resolves the factory on every access, so replacing CalculoNominaBase later changes which
        /// repository later calls use. A context with a factory wins even if a different one was
        /// passed to the constructor. A null context, or one whose factory is null, yields
        /// _RepositoryFactory, which may itself be null.
        /// </summary>
        public IRepositoryFactory RepositoryFactory
        {
            get
            {
                if(CalculoNominaBase == null || CalculoNominaBase.RepositoryFactory == null)
                {
                    return _RepositoryFactory;
                }
                else
                {
                    return CalculoNominaBase.RepositoryFactory;
                }
                 
            }
        
        }

        /// <summary>
        /// Both arguments may be null. The RepositoryFactory property decides which factory is
        /// used, and no repository call is made here.
        /// </summary>
        public CalculoAcumuladoIRPF(CalculoNominaBase calculoNominaBase, IRepositoryFactory repositoryFactory)
        {
            CalculoNominaBase = calculoNominaBase;
            _RepositoryFactory = repositoryFactory;
        }

        /// <summary>
        /// Computes the accumulator for nominaReferida, or for the context's payslip when it is
        /// null. With no acumulado, it returns a new, unsaved record that also holds the stored
        /// arrears, liquidations and bonuses of the accrual month. With an acumulado, it adds the
        /// new amounts to that object in place and returns it. In that case the object is neither
        /// saved nor topped up with stored arrears data.
        /// </summary>
        public AcumuladoIRPF CalculateAcumuladoIRPF(Nomina nominaReferida = null, AcumuladoIRPF acumulado = null)
        {
            Nomina nomina = nominaReferida != null ? nominaReferida : CalculoNominaBase.Nomina;
            AcumuladoIRPF newAcumuladoIRPF = null;
            // A fresh record is always built first, so the calculators never see the caller's
            // running totals.
            newAcumuladoIRPF = AcumuladoIRPFFactory.CreateAcumuladoIRPF();
            CalcularAcumuladoIRPF(nomina, newAcumuladoIRPF);
            if (acumulado != null)
            {
                // IRPF is replaced rather than summed, so a running total keeps the percentage of
                // the last payslip merged into it.
                acumulado.IRPF = newAcumuladoIRPF.IRPF;
                // Each amount below becomes the old total plus the new one, with each side passed
                // through Safe().
                acumulado.Retribuciones = acumulado.Retribuciones.Safe() + newAcumuladoIRPF.Retribuciones.Safe();
                acumulado.Retenciones = acumulado.Retenciones.Safe() + newAcumuladoIRPF.Retenciones.Safe();
                acumulado.ValoracionEnEspecie = acumulado.ValoracionEnEspecie.Safe() + newAcumuladoIRPF.ValoracionEnEspecie.Safe();
                acumulado.IngresoACuentaEnEspecie = acumulado.IngresoACuentaEnEspecie.Safe() + newAcumuladoIRPF.IngresoACuentaEnEspecie.Safe();
                acumulado.IngresoRepercutidoEnEspecie = acumulado.IngresoRepercutidoEnEspecie.Safe() + newAcumuladoIRPF.IngresoRepercutidoEnEspecie.Safe();
                acumulado.PagasExtraPercepcionesDinerarias = acumulado.PagasExtraPercepcionesDinerarias.Safe() + newAcumuladoIRPF.PagasExtraPercepcionesDinerarias.Safe();
                acumulado.PagasExtraRetencionesDinerarias = acumulado.PagasExtraRetencionesDinerarias.Safe() + newAcumuladoIRPF.PagasExtraRetencionesDinerarias.Safe();
                acumulado.ILTPercepcionesDinerarias = acumulado.ILTPercepcionesDinerarias.Safe() + newAcumuladoIRPF.ILTPercepcionesDinerarias.Safe();
                acumulado.ILTRetencionesDinerarias = acumulado.ILTRetencionesDinerarias.Safe() + newAcumuladoIRPF.ILTRetencionesDinerarias.Safe();
                acumulado.DescuentosSeguridadSocial = acumulado.DescuentosSeguridadSocial.Safe() + newAcumuladoIRPF.DescuentosSeguridadSocial.Safe();
                acumulado.ReduccionesIrregulares = acumulado.ReduccionesIrregulares.Safe() + newAcumuladoIRPF.ReduccionesIrregulares.Safe();
                acumulado.DietasGastosViajes = acumulado.DietasGastosViajes.Safe() + newAcumuladoIRPF.DietasGastosViajes.Safe();
                acumulado.IndemnizacionDespido = acumulado.IndemnizacionDespido.Safe() + newAcumuladoIRPF.IndemnizacionDespido.Safe();
                // AportacionEmpresaRD4392007 is not summed. It is set to the context's rounded
                // BaseExentaIRPFAportacionesFondoPensiones. Without a context, the running total
                // keeps its earlier value rather than taking the one just computed.
                if (CalculoNominaBase != null)
                {
                    acumulado.AportacionEmpresaRD4392007 = CalculoNominaBase.BaseExentaIRPFAportacionesFondoPensiones.Redondear();
                }
                acumulado.PrimerCicloEducacionInfantil = acumulado.PrimerCicloEducacionInfantil.Safe() + newAcumuladoIRPF.PrimerCicloEducacionInfantil.Safe();
                acumulado.EducacionCentrosAutorizados = acumulado.EducacionCentrosAutorizados.Safe() + newAcumuladoIRPF.EducacionCentrosAutorizados.Safe();
                acumulado.EnEspecie = acumulado.EnEspecie.Safe() + newAcumuladoIRPF.EnEspecie.Safe();
                acumulado.AportacionEmpresaPlanesPensiones = acumulado.AportacionEmpresaPlanesPensiones.Safe() + newAcumuladoIRPF.AportacionEmpresaPlanesPensiones.Safe();
                acumulado.AportaconEmpresaMutuaPreSoc = acumulado.AportaconEmpresaMutuaPreSoc.Safe() + newAcumuladoIRPF.AportaconEmpresaMutuaPreSoc.Safe();
                acumulado.DerechosPasivosMutualidad = acumulado.DerechosPasivosMutualidad.Safe() + newAcumuladoIRPF.DerechosPasivosMutualidad.Safe();
                acumulado.DescuentosPrestamos = acumulado.DescuentosPrestamos.Safe() + newAcumuladoIRPF.DescuentosPrestamos.Safe();
                acumulado.DescuentosEmbargos = acumulado.DescuentosEmbargos.Safe() + newAcumuladoIRPF.DescuentosEmbargos.Safe();
                acumulado.OtrasRetribucionesImporte = acumulado.OtrasRetribucionesImporte.Safe() + newAcumuladoIRPF.OtrasRetribucionesImporte.Safe();
                // Only a positive merged OtrasRetribucionesImporte sets the subclave on the
                // running total; zero, negative or null leaves whatever subclave it already had.
                // Unlike in CalcularAcumuladoIRPF, a positive EnEspecie does not trigger it here.
                if (acumulado.OtrasRetribucionesImporte.HasValue)
                {
                    if (acumulado.OtrasRetribucionesImporte.Value > 0)
                    {
                        SetSubclaveL(nomina, acumulado);
                    }
                }
                return acumulado;
            }
            else
            {
                // The accrual month is day 1 of FechaInicio's month, or of FechaEntrega's month
                // when Ficha.IsSalariosTramitacion is true. A payslip starting on the 17th of
                // month 3 maps to the 1st of month 3. In the second case, FechaEntrega.Value
                // throws InvalidOperationException if FechaEntrega is null.
                DateTime periodoDevengoCorrespondiente = !nomina.Ficha.IsSalariosTramitacion ? new DateTime(nomina.FechaInicio.Year, nomina.FechaInicio.Month, 1) : new DateTime(nomina.FechaEntrega.Value.Year, nomina.FechaEntrega.Value.Month, 1);
                // Adds the month's stored arrears, liquidations and bonuses to the new record in
                // memory. The bool result is ignored and nothing is saved here.
                ActualizarAcumuladoIRPF(nomina.Ficha.Id, newAcumuladoIRPF, periodoDevengoCorrespondiente);
                return newAcumuladoIRPF;
            }
        }

        /// <summary>
        /// Loads the DatosAtraso, DatosLiquidacion and Bonus rows of a ficha whose PeriodoDevengo
        /// has the same year and month as periodo; the day is ignored. It applies each row as an
        /// addition to acumuladoAActualizar in place and returns true when at least one row was
        /// found. The record is not saved here. The caller decides that, as EliminarAcumuladosIRPF
        /// does when this returns true.
        /// </summary>
        public bool ActualizarAcumuladoIRPF(int idFicha, AcumuladoIRPF acumuladoAActualizar, DateTime periodo)
        {
            bool isActualizada = false;
            var variables = new
            {
                datosAtrasos = RepositoryFactory.GetAll<Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.DatosAtraso>().Where(x => x.Ficha.Id == idFicha && x.PeriodoDevengo.Year == periodo.Year && x.PeriodoDevengo.Month == periodo.Month).ToList(),

                datosLiquidacion = RepositoryFactory.GetAll<Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.DatosLiquidacion>().Where(x => x.Ficha.Id == idFicha && x.PeriodoDevengo.Year == periodo.Year && x.PeriodoDevengo.Month == periodo.Month).ToList(),

                bonus = RepositoryFactory.GetAll<Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Bonus>().Where(x => x.Ficha.Id == idFicha && x.PeriodoDevengo.Year == periodo.Year && x.PeriodoDevengo.Month == periodo.Month).ToList(),
                
            };

            isActualizada = ((variables.datosAtrasos != null && variables.datosAtrasos.Count > 0) || (variables.datosLiquidacion != null && variables.datosLiquidacion.Count > 0) || (variables.bonus != null && variables.bonus.Count > 0));

            if (isActualizada)
            {
                
                // Passing the record as the acumulado argument makes each overload update this
                // object instead of looking up a stored visible record, so their return values are
                // not needed. A liquidation whose ficha has a FechaBaja before its accrual date
                // leaves the record untouched.
                if (variables.datosAtrasos != null)
                {
                    foreach (var datos in variables.datosAtrasos)
                    {          
                        ActualizarAcumuladoIRPF(datos, datos.Atrasos,acumuladoAActualizar);
                    }
                }

                if (variables.datosLiquidacion != null)
                {
                    foreach (var datos in variables.datosLiquidacion)
                    {
                        ActualizarAcumuladoIRPF(datos, datos.Liquidaciones, acumuladoAActualizar);
                    }
                }

                if (variables.bonus != null)
                {
                    foreach (var datos in variables.bonus)
                    {
                        // Bonus rows carry their amounts in Atrasos, the same list type as
                        // arrears. They go to the Bonus overload, which books them into the
                        // ordinary Retribuciones, Retenciones and DescuentosSeguridadSocial fields
                        // rather than into the arrears buckets.
                        ActualizarAcumuladoIRPF(datos, datos.Atrasos, acumuladoAActualizar);
                    }
                }
            }

            return isActualizada;
        }
        
        /// <summary>
        /// Recomputes the stored record for the payslip's worker, ficha and accrual year and
        /// month, or creates one, and saves it. It overwrites the payslip amounts. Any arrear
        /// totals already on the record stay.
        /// </summary>
        public void ActualizarAcumuladoIRPF(Nomina nominaReferida)
        {
               // Falls back to the context's payslip. With neither a payslip nor a context,
               // CalculoNominaBase is dereferenced while null and throws.
               Nomina nomina = nominaReferida != null ? nominaReferida : CalculoNominaBase.Nomina;

               // Uses the same accrual-month rule as CalculateAcumuladoIRPF, so the record found
               // here matches the Anyo and Mes that CalcularAcumuladoIRPF will write.
               DateTime periodoDevengoCorrespondiente = !nomina.Ficha.IsSalariosTramitacion ? new DateTime(nomina.FechaInicio.Year, nomina.FechaInicio.Month, 1) : new DateTime(nomina.FechaEntrega.Value.Year, nomina.FechaEntrega.Value.Month, 1);

               // The lookup does not filter on IdOriginal. When a month has both an original and a
               // visible record, the one the repository returns first is the one recomputed.
               var variables = new
               {
                   acumulado = RepositoryFactory.GetAll<Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.AcumuladoIRPF>().Where(ac => ac.IdTrabajador == nomina.Trabajador.Id && ac.IdFicha == nomina.Ficha.Id && ac.Anyo == periodoDevengoCorrespondiente.Year && ac.Mes == periodoDevengoCorrespondiente.Month).FirstOrDefault()

               };

               AcumuladoIRPF acumulado = variables.acumulado;

               if (acumulado == null)
               {
                   // A new record gets its keys from CalcularAcumuladoIRPF below, so nothing needs
                   // to be set on it here.
                   acumulado = AcumuladoIRPFFactory.CreateAcumuladoIRPF();
               }

               CalcularAcumuladoIRPF(nomina, acumulado);

               RepositoryFactory.SaveOrUpdate(acumulado);
        }

      
        /// <summary>
        /// Overwrites every payslip-derived field of acumulado, along with its worker, ficha, year,
        /// month and contract data. The arrears buckets and IdOriginal are not touched. Any
        /// exception from a calculator is rethrown as a ValidationException that names the company,
        /// worker code, ficha number and month.
        /// </summary>
        private void CalcularAcumuladoIRPF(Nomina nomina, AcumuladoIRPF acumulado)
        {
            try
            {
                // The accrual month is computed again here rather than passed in, using the same
                // rule as the callers.
                DateTime periodoDevengoCorrespondiente = !nomina.Ficha.IsSalariosTramitacion ? new DateTime(nomina.FechaInicio.Year, nomina.FechaInicio.Month, 1) : new DateTime(nomina.FechaEntrega.Value.Year, nomina.FechaEntrega.Value.Month, 1);
                acumulado.Trabajador = nomina.Trabajador;
                acumulado.IdTrabajador = nomina.Trabajador.Id;
                acumulado.IdFicha = nomina.Ficha.Id;

                acumulado.Mes = periodoDevengoCorrespondiente.Month;
                acumulado.Anyo = periodoDevengoCorrespondiente.Year;

                // IRPF must come first, because the Retenciones and ILT retention calculators
                // below receive it as an argument.
                acumulado.IRPF = new PorcentajeIRPF(CalculoNominaBase).Calcular(nomina);

                acumulado.Retribuciones = new RetribucionesOrdinariasPercepcionesDinerarias(RepositoryFactory).Calcular(nomina);

                acumulado.Retenciones = new RetencionesOrdinariasPercepcionesDinerarias(RepositoryFactory).Calcular(nomina, acumulado.IRPF.Safe());

                acumulado.ValoracionEnEspecie = new RetribucionesOrdinariasValoracionPercepcionesEnEspecie().Calcular(nomina);

                acumulado.IngresoACuentaEnEspecie = new RetencionesOrdinariasValoracionPercepcionesEnEspecie().Calcular(nomina);

                // This calculator is handed the record itself. At this point the record already
                // holds IRPF, Retribuciones, Retenciones and the two in-kind amounts, so moving
                // this line earlier changes what the record holds when the calculator gets it.
                acumulado.IngresoRepercutidoEnEspecie = new RetribucionesOrdinariasIngresosACuentaRepercutidos(acumulado).Calcular(nomina);

                acumulado.PagasExtraPercepcionesDinerarias = new PagasExtraPercepcionesDinerarias().Calcular(nomina);

                acumulado.PagasExtraRetencionesDinerarias = new PagasExtraRetencionesDinerarias().Calcular(nomina);

                acumulado.ILTPercepcionesDinerarias = new ILTPercepcionesDinerarias().Calcular(nomina);

                acumulado.ILTRetencionesDinerarias = new ILTRetencionesDinerarias().Calcular(nomina, acumulado.IRPF.Safe());

                acumulado.DescuentosSeguridadSocial = new DescuentosSeguridadSocial(RepositoryFactory).Calcular(nomina);

                acumulado.ReduccionesIrregulares = new ReduccionesIrregulares(CalculoNominaBase).Calcular(nomina);

                acumulado.DietasGastosViajes = new DietasGastosViajes(CalculoNominaBase).Calcular(nomina);

                acumulado.IndemnizacionDespido = new IndemnizacionDespido().Calcular(nomina);

                // Here the value comes from a calculator. The merge in CalculateAcumuladoIRPF
                // later replaces it with the context's rounded base instead of summing it.
                acumulado.AportacionEmpresaRD4392007 = new AportacionEmpresaRD4392007Calculador(RepositoryFactory, CalculoNominaBase).Calcular(nomina);

                acumulado.PrimerCicloEducacionInfantil = new PrimerCicloEducacionInfantil(RepositoryFactory).Calcular(nomina);

                acumulado.EducacionCentrosAutorizados = new EducacionCentrosAutorizados(RepositoryFactory).Calcular(nomina);

                // SetSubclaveL may run twice, once for a positive OtrasRetribucionesImporte and
                // once for a positive EnEspecie. Both runs read only the payslip and its convenio,
                // so the second sets the same subclave again. Neither runs when the amount is
                // zero, negative or null.
                acumulado.OtrasRetribucionesImporte = new OtrasRetribucionesImporte(RepositoryFactory).Calcular(nomina);
                if (acumulado.OtrasRetribucionesImporte.HasValue)
                {
                    if (acumulado.OtrasRetribucionesImporte.Value > 0)
                    {
                        SetSubclaveL(nomina, acumulado);
                    }
                }

                acumulado.EnEspecie = new EnEspecie().Calcular(nomina);
                if (acumulado.EnEspecie.HasValue)
                {
                    if (acumulado.EnEspecie.Value > 0)
                    {
                        SetSubclaveL(nomina, acumulado);
                    }
                }

                acumulado.AportacionEmpresaPlanesPensiones = new AportacionPlanPensionEmpresa().Calcular(nomina);
                var aux = new DescuentosPrestamos(RepositoryFactory);
                                acumulado.DescuentosPrestamos = aux.Calcular(nomina);
                var aux1 = new DescuentosEmbargos(RepositoryFactory);
                                acumulado.DescuentosEmbargos = aux1.Calcular(nomina);
                // Contract data is copied from the ficha at calculation time, so later changes to
                // the ficha reach a stored record only when it is recalculated.
                acumulado.Contrato = nomina.Ficha.DatosContrato.Contrato;
                acumulado.DuracionContratoMeses = nomina.Ficha.DatosContrato.DuracionContratoMeses;
                acumulado.DuracionContratoDias = nomina.Ficha.DatosContrato.DuracionContratoDias;
                acumulado.ContratoTiempoParcial = nomina.Ficha.DatosContrato.ContratoTiempoParcial;
            }
            catch (Exception e)
            {
                // The message uses FechaInicio's month even when the record's month came from
                // FechaEntrega. The caught exception is not included in the new one.
                throw new ValidationException(ResourceProviders.ResourceProviderFactory.TranslateLabelWithColon("ErrorGenerarAcumulado") + " " +
                    nomina.Empresa.Codigo + " " + ResourceProviders.ResourceProviderFactory.TranslateLabelWithColon("GuionTrabajador") + " " + nomina.Trabajador.CodigoTrabajador + " " +
                    ResourceProviders.ResourceProviderFactory.TranslateLabelWithColon("GuionFicha") + " " + nomina.Ficha.Numero.ToString() + " " + ResourceProviders.ResourceProviderFactory.TranslateLabelWithColon("GuionMes") + " " + nomina.FechaInicio.Month.ToString());
            } 
        }

        /// <summary>
        /// Sets OtrasRetribucionesImporteSubclaveClaveL from the first payslip concept whose
        /// convenio entry carries an OtrasRetribucionesClaveL outside five excluded codes. When no
        /// payslip concept qualifies, the field keeps its current value.
        /// </summary>
        private static void SetSubclaveL(Nomina nomina, AcumuladoIRPF acumulado)
        {
            // Convenio concept codes are integers. The list keeps those whose clave code is not
            // one of the five listed; a concept with no clave is filtered out before its clave's
            // Codigo is read.
            var conceptosL = nomina.Ficha.DatosIdentificacion.ConvenioColectivo.ConceptosSalariales.Where(c => c.OtrasRetribucionesClaveL != null && !c.OtrasRetribucionesClaveL.Codigo.Equals("01") && !c.OtrasRetribucionesClaveL.Codigo.Equals("05") && !c.OtrasRetribucionesClaveL.Codigo.Equals("24") && !c.OtrasRetribucionesClaveL.Codigo.Equals("25") && !c.OtrasRetribucionesClaveL.Codigo.Equals("26")).Select(c => c.Codigo).ToList();
            // Payslip concept codes are strings and are parsed with int.Parse, which throws
            // FormatException on any non-numeric code reached before a match. Only the first
            // qualifying concept counts, in the payslip's own order.
            var conceptoL = nomina.ConceptosSalariales.Where(c => conceptosL.Contains(int.Parse(c.Codigo))).FirstOrDefault();
            if (conceptoL != null)
            {
                // The convenio entry is matched by comparing its code as text with the payslip
                // code, whereas the filter above compared parsed integers. A match therefore needs
                // the payslip code in plain integer form, such as "420" rather than "0420"; with
                // no match, reading OtrasRetribucionesClaveL throws. With duplicate codes, the
                // first entry is used.
                acumulado.OtrasRetribucionesImporteSubclaveClaveL = nomina.Ficha.DatosIdentificacion.ConvenioColectivo.ConceptosSalariales.Where(x => x.Codigo.ToString() == conceptoL.Codigo).FirstOrDefault().OtrasRetribucionesClaveL;
            }
        }

        /// <summary>
        /// Removes every AcumuladoIRPF of a ficha for periodo's year and month, whether original or
        /// visible and whatever its worker. Unless deleteAll is set, it then rebuilds an original
        /// and a linked visible record from that month's stored arrears, liquidations and bonuses,
        /// keeping the first deleted record's IRPF. If no such data exists, nothing is recreated
        /// and the month is left without records.
        /// </summary>
        public void EliminarAcumuladosIRPF(int idFicha, DateTime periodo, bool deleteAll = false)
        {
            // ToList materializes the records before any delete, so the worker and IRPF of the
            // first one stay readable afterwards.
            IList<AcumuladoIRPF> acumuladosIRPF = RepositoryFactory.GetAll<Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.AcumuladoIRPF>().Where(ac => ac.IdFicha == idFicha && ac.Mes == periodo.Month && periodo.Year == ac.Anyo).ToList();
            if (acumuladosIRPF != null && acumuladosIRPF.Count > 0)
            {
                Trabajador trabajador = acumuladosIRPF.First().Trabajador;
                foreach (int id in acumuladosIRPF.Select(x => x.Id))
                {
                    // A failed delete is swallowed and the loop goes on. The records left
                    // afterwards are whatever the repository did not remove.
                    try
                    {
                        RepositoryFactory.Delete<Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.AcumuladoIRPF>(id);
                    }
                    catch (Exception e)
                    { }

                }

                if (!deleteAll)
                {

                    //Creamos primero el acumulado IRPF original
                    AcumuladoIRPF original = AcumuladoIRPFFactory.CreateAcumuladoIRPF(periodo.Year, periodo.Month, trabajador.Id, idFicha,
                        trabajador);
                    // The rebuilt original keeps the percentage of the first loaded record, which
                    // may be either an original or a visible one. No payslip amounts are
                    // recalculated here; only the stored arrears data is added.
                    original.IRPF = acumuladosIRPF.First().IRPF;
                    // The rebuilt original is saved only when some arrears, liquidation or bonus
                    // row exists for the month. Otherwise the in-memory record is dropped.
                    if (ActualizarAcumuladoIRPF(idFicha, original, periodo))
                    {
                        RepositoryFactory.SaveOrUpdate(original);

                        // Reads the original back for its generated Id. The query matches ficha,
                        // year, month and a null IdOriginal, not the worker, and takes the first
                        // match.
                        original = RepositoryFactory.GetAll<Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.AcumuladoIRPF>().Where(ac => ac.Anyo == periodo.Year && ac.Mes == periodo.Month && ac.IdFicha == idFicha && ac.IdOriginal == null).FirstOrDefault();

                        //Ya se ha creado el original. Creamos el paralelo visible.
                        AcumuladoIRPF acumuladoVisible = AcumuladoIRPFFactory.CreateAcumuladoIRPF(periodo.Year, periodo.Month, trabajador.Id, idFicha,
                        trabajador);

                        // The visible record's amounts come from a second pass over the same
                        // stored rows rather than from a copy of the original, so both start with
                        // equal totals.
                        ActualizarAcumuladoIRPF(idFicha, acumuladoVisible, periodo);

                        //Asignamos el IdOriginal y guardamos.
                        acumuladoVisible.IdOriginal = original.Id;

                        // IRPF is copied from the reloaded original, which holds the IRPF taken
                        // from the first deleted record.
                        acumuladoVisible.IRPF = original.IRPF;

                        RepositoryFactory.SaveOrUpdate(acumuladoVisible);
                         
                    }
                }
            }


        }

        /// <summary>
        /// Applies one arrears entry, or its removal when isEliminarAtraso is true, to the month's
        /// pair of records and saves them. With an existing visible record, the amounts go to it
        /// and then to its original, loaded by IdOriginal; a missing original is skipped. With
        /// none, two fresh records get the same amounts. The second is saved as the original and
        /// read back for its Id, and the first is linked to it as the visible record.
        /// </summary>
        public void ActualizarAcumuladoIRPFAtraso(DatosAtraso datosAtraso, IList<Atraso> atrasos, bool isEliminarAtraso = false)
        {
            AcumuladoIRPF myAcumulado = ActualizarAcumuladoIRPF(datosAtraso, atrasos, null, isEliminarAtraso);

            // The IdOriginal test tells a stored visible record from a new one. The lookup returns
            // only records with IdOriginal set, so a null here means the factory made the record.
            if (myAcumulado != null)
            {

                if (myAcumulado.IdOriginal != null)
                {
                    RepositoryFactory.SaveOrUpdate(myAcumulado);

                    AcumuladoIRPF acumuladoOriginal = RepositoryFactory.GetAll<Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.AcumuladoIRPF>().Where(a => a.Id == myAcumulado.IdOriginal.Value).FirstOrDefault();

                    if (acumuladoOriginal != null)
                    {

                        // The same entries are applied again with the same sign, so the original
                        // and visible totals move together.
                        acumuladoOriginal = ActualizarAcumuladoIRPF(datosAtraso, atrasos, acumuladoOriginal, isEliminarAtraso);

                        RepositoryFactory.SaveOrUpdate(acumuladoOriginal);
                    }
                }
                else
                {
                    // The lookup inside still finds no visible record, so this builds a second new
                    // record with the same amounts. Once saved, it becomes the original.
                    AcumuladoIRPF myNewAcumulado = ActualizarAcumuladoIRPF(datosAtraso, atrasos, null, isEliminarAtraso);

                    RepositoryFactory.SaveOrUpdate(myNewAcumulado);

                    // Reads the just-saved original back for its Id. If several originals match,
                    // the one with the highest Id, the latest saved, is taken. If none does, the
                    // next line throws on null.
                    myNewAcumulado = RepositoryFactory.GetAll<Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.AcumuladoIRPF>()
                    .Where(ac => ac.Anyo == datosAtraso.PeriodoDevengo.Year && ac.Mes == datosAtraso.PeriodoDevengo.Month && ac.IdFicha == datosAtraso.Ficha.Id && ac.Trabajador.Id == datosAtraso.Trabajador.Id && ac.IdOriginal == null).ToList().OrderByDescending(x => x.Id).FirstOrDefault();

                    int IdOriginal = myNewAcumulado.Id;
                    
                    // Linking happens only after the original is saved and reloaded, because its
                    // Id is needed. The visible record is saved here for the first time.
                    myAcumulado.IdOriginal = IdOriginal;
                    RepositoryFactory.SaveOrUpdate(myAcumulado);

                }
            }

        }

        /// <summary>
        /// Adds each arrears entry's amounts to a record, or subtracts them when isEliminarAtraso
        /// is true, and returns the record unsaved. The record is acumulado when given; otherwise a
        /// stored visible record for the arrears' year, month, ficha and worker; otherwise a new
        /// one from the factory. Each entry's amounts go to one bucket, chosen by how many years
        /// FechaInicio lies before FechaCreacion, and each field is clamped at zero after every
        /// entry.
        /// </summary>
        public AcumuladoIRPF ActualizarAcumuladoIRPF(DatosAtraso datosAtraso, IList<Atraso> atrasos, AcumuladoIRPF acumulado, bool isEliminarAtraso = false)
        {
            AcumuladoIRPF myNewAcumulado = null;
            if (acumulado != null)
            {
                myNewAcumulado = acumulado;
            }
            else
            {
                var variables = new
                {
                    acumulados = RepositoryFactory.GetAll<Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.AcumuladoIRPF>()
                    .Where(ac => ac.Anyo == datosAtraso.PeriodoDevengo.Year && ac.Mes == datosAtraso.PeriodoDevengo.Month && ac.IdFicha == datosAtraso.Ficha.Id && ac.Trabajador.Id == datosAtraso.Trabajador.Id && ac.IdOriginal != null).ToList()
                };

                // All candidates share the filtered IdFicha, so this ordering does not choose
                // among several matches; the list's own order decides.
                myNewAcumulado = variables.acumulados.OrderByDescending(x => x.IdFicha).FirstOrDefault();
            }

            if (myNewAcumulado == null)
            {
                // The new record carries the arrears' year, month, worker and ficha. Linking it to
                // an original is left to the callers.
                myNewAcumulado = AcumuladoIRPFFactory.CreateAcumuladoIRPF(datosAtraso.PeriodoDevengo.Year, datosAtraso.PeriodoDevengo.Month, datosAtraso.Trabajador.Id, datosAtraso.Ficha.Id,
                             datosAtraso.Trabajador);
            }

            foreach (Atraso atraso in atrasos)
            {
                // Null entries in the list are skipped.
                if (atraso != null)
                {
                    // Codes 420 and 428 each provide an amount (Importe) and a deduction
                    // (Deduccion). For codes 400, 401, 409, 402 and 430, only the first concept
                    // with that code counts. Every concept coded 432, 433 or 434 is summed.
                    var variables2 = new
                    {
                        conceptoRetribuciones = atraso.ConceptosSalariales.Where(x => x.Codigo == "420").FirstOrDefault(), 
                        conceptoValoracionEnEspecie = atraso.ConceptosSalariales.Where(x => x.Codigo == "428").FirstOrDefault(), 
                        conceptoDescuentoSS400 = atraso.ConceptosSalariales.Where(x => x.Codigo == "400").FirstOrDefault(), 
                        conceptoDescuentoSS401 = atraso.ConceptosSalariales.Where(x => x.Codigo == "401").FirstOrDefault(), 
                        conceptoDescuentoSS409 = atraso.ConceptosSalariales.Where(x => x.Codigo == "409").FirstOrDefault(), 
                        conceptoDescuentoSS402 = atraso.ConceptosSalariales.Where(x => x.Codigo == "402").FirstOrDefault(), 
                        conceptoDescuentoSS430 = atraso.ConceptosSalariales.Where(x => x.Codigo == "430").FirstOrDefault(), 
                        conceptosDescuentoSS432a434 = atraso.ConceptosSalariales.Where(x => x.Codigo == "432" || x.Codigo == "433" || x.Codigo == "434").ToList(), 
                        conceptosPlanPensionEmpresa = atraso.GetConceptosPlanPensionEmpresa()

                    };

                    // These totals are reset for each entry, so one entry's amounts never carry
                    // into the next.
                    decimal atrasosPercepcionesDinerarias = 0;
                    decimal atrasosRetencionesDinerarias = 0;
                    decimal atrasosValoracionesEnEspecie = 0;
                    decimal atrasosIngresosAcuenta = 0;
                    decimal atrasosDescuentosSS = 0;
                    decimal atrasosAportacionPlanPensionesEmpresa = 0;

                    if (variables2.conceptoRetribuciones != null)
                    {
                        // From code 420, Importe goes to the perceptions total and Deduccion to
                        // the retentions total.
                        atrasosPercepcionesDinerarias = variables2.conceptoRetribuciones.Importe;
                        atrasosRetencionesDinerarias = variables2.conceptoRetribuciones.Deduccion;
                    }

                    if (variables2.conceptoValoracionEnEspecie != null)
                    {
                        // From code 428, Importe is the in-kind valuation and Deduccion is the
                        // payment on account.
                        atrasosValoracionesEnEspecie = variables2.conceptoValoracionEnEspecie.Importe;
                        atrasosIngresosAcuenta = variables2.conceptoValoracionEnEspecie.Deduccion;
                    }

                    if (variables2.conceptoDescuentoSS400 != null)
                    {
                        // Plain assignment starts the social security total, and the later codes
                        // add to it. For example, deductions of 60 on 400, 15 on 401 and 5 on 432
                        // give 80.
                        atrasosDescuentosSS = variables2.conceptoDescuentoSS400.Deduccion;
                    }

                    if (variables2.conceptoDescuentoSS401 != null)
                    {
                        atrasosDescuentosSS += variables2.conceptoDescuentoSS401.Deduccion;
                    }

                    if (variables2.conceptoDescuentoSS409 != null)
                    {
                        atrasosDescuentosSS += variables2.conceptoDescuentoSS409.Deduccion;
                    }

                    if (variables2.conceptoDescuentoSS402 != null)
                    {
                        atrasosDescuentosSS += variables2.conceptoDescuentoSS402.Deduccion;
                    }

                    if (variables2.conceptoDescuentoSS430 != null)
                    {
                        atrasosDescuentosSS += variables2.conceptoDescuentoSS430.Deduccion;
                    }

                    if (variables2.conceptosDescuentoSS432a434 != null && variables2.conceptosDescuentoSS432a434.Count > 0)
                    {
                        atrasosDescuentosSS += variables2.conceptosDescuentoSS432a434.Sum(x => x.Deduccion);
                    }


                    if (variables2.conceptosPlanPensionEmpresa != null && variables2.conceptosPlanPensionEmpresa.Count > 0)
                    {
                        // Devengo, not Deduccion, is summed here. This total goes to
                        // AportacionEmpresaPlanesPensiones whatever the year bucket.
                        atrasosAportacionPlanPensionesEmpresa += variables2.conceptosPlanPensionEmpresa.Sum(x => x.Devengo);
                    }


                    // The sign lets the same code path reverse an entry: removing an entry
                    // subtracts exactly what adding it contributed, before clamping.
                    int multiplicador = isEliminarAtraso ? -1 : 1;

                    myNewAcumulado.AportacionEmpresaPlanesPensiones = myNewAcumulado.AportacionEmpresaPlanesPensiones.Safe() + multiplicador * atrasosAportacionPlanPensionesEmpresa;

                    // The value is clamped at zero. For example, a stored 300 minus a removed 500
                    // gives -200, which is saved as 0; adding the 500 back then gives 500, not
                    // 300.
                    myNewAcumulado.AportacionEmpresaPlanesPensiones = myNewAcumulado.AportacionEmpresaPlanesPensiones < 0 ? 0 : myNewAcumulado.AportacionEmpresaPlanesPensiones;

                    // The bucket is chosen by the entry's own dates. The same year as
                    // FechaCreacion, or a datosAtraso set to use the current year's percentage,
                    // goes to AtrasosActual. One, two or three years earlier go to Anterior_1, _2
                    // and _3. Anything else, including more than three years earlier or a
                    // FechaInicio year after FechaCreacion's, goes to Anterior_4. For example, a
                    // FechaInicio two years before FechaCreacion lands in Anterior_2.
                    if (atraso.FechaInicio.Year == atraso.FechaCreacion.Year ||  datosAtraso.PorcentajeIRPFAplicar == PorcentajeIRPFAtrasoEnum.PorcentajeIRPFEjercicioActual)
                    {
                        myNewAcumulado.AtrasosActualPercepcionesDinerarias = myNewAcumulado.AtrasosActualPercepcionesDinerarias.Safe() + multiplicador * atrasosPercepcionesDinerarias;
                        myNewAcumulado.AtrasosActualRetencionesDinerarias = myNewAcumulado.AtrasosActualRetencionesDinerarias.Safe() + multiplicador * atrasosRetencionesDinerarias;
                        myNewAcumulado.AtrasosActualValoracionEnEspecie = myNewAcumulado.AtrasosActualValoracionEnEspecie.Safe() + multiplicador * atrasosValoracionesEnEspecie;
                        myNewAcumulado.AtrasosActualIngresoACuenta = myNewAcumulado.AtrasosActualIngresoACuenta.Safe() + multiplicador * atrasosIngresosAcuenta;
                        myNewAcumulado.AtrasosActualDescuentoSegSocial = myNewAcumulado.AtrasosActualDescuentoSegSocial.Safe() + multiplicador * atrasosDescuentosSS;

                        // Each bucket field is clamped at zero on its own, so a removal larger
                        // than what is stored zeroes only that field.
                        myNewAcumulado.AtrasosActualPercepcionesDinerarias = myNewAcumulado.AtrasosActualPercepcionesDinerarias < 0 ? 0 : myNewAcumulado.AtrasosActualPercepcionesDinerarias;
                        myNewAcumulado.AtrasosActualRetencionesDinerarias = myNewAcumulado.AtrasosActualRetencionesDinerarias < 0 ? 0 : myNewAcumulado.AtrasosActualRetencionesDinerarias;
                        myNewAcumulado.AtrasosActualValoracionEnEspecie = myNewAcumulado.AtrasosActualValoracionEnEspecie < 0 ? 0 : myNewAcumulado.AtrasosActualValoracionEnEspecie;
                        myNewAcumulado.AtrasosActualIngresoACuenta = myNewAcumulado.AtrasosActualIngresoACuenta < 0 ? 0 : myNewAcumulado.AtrasosActualIngresoACuenta;
                        myNewAcumulado.AtrasosActualDescuentoSegSocial = myNewAcumulado.AtrasosActualDescuentoSegSocial < 0 ? 0 : myNewAcumulado.AtrasosActualDescuentoSegSocial;
                    }
                    else if (atraso.FechaInicio.Year == (atraso.FechaCreacion.Year - 1))
                    {
                        myNewAcumulado.AtrasosAnterior_1PercepcionesDinerarias = myNewAcumulado.AtrasosAnterior_1PercepcionesDinerarias.Safe() + multiplicador * atrasosPercepcionesDinerarias;
                        myNewAcumulado.AtrasosAnterior_1RetencionesDinerarias = myNewAcumulado.AtrasosAnterior_1RetencionesDinerarias.Safe() + multiplicador * atrasosRetencionesDinerarias;
                        myNewAcumulado.AtrasosAnterior_1DescuentoSegSocial = myNewAcumulado.AtrasosAnterior_1DescuentoSegSocial.Safe() + multiplicador * atrasosDescuentosSS;
                        myNewAcumulado.AtrasosAnterior_1ValoracionEnEspecie = myNewAcumulado.AtrasosAnterior_1ValoracionEnEspecie.Safe() + multiplicador * atrasosValoracionesEnEspecie;
                        myNewAcumulado.AtrasosAnterior_1IngresoACuenta = myNewAcumulado.AtrasosAnterior_1IngresoACuenta.Safe() + multiplicador * atrasosIngresosAcuenta;

                        myNewAcumulado.AtrasosAnterior_1PercepcionesDinerarias = myNewAcumulado.AtrasosAnterior_1PercepcionesDinerarias < 0 ? 0 : myNewAcumulado.AtrasosAnterior_1PercepcionesDinerarias;
                        myNewAcumulado.AtrasosAnterior_1RetencionesDinerarias = myNewAcumulado.AtrasosAnterior_1RetencionesDinerarias < 0 ? 0 : myNewAcumulado.AtrasosAnterior_1RetencionesDinerarias;
                        myNewAcumulado.AtrasosAnterior_1DescuentoSegSocial = myNewAcumulado.AtrasosAnterior_1DescuentoSegSocial < 0 ? 0 : myNewAcumulado.AtrasosAnterior_1DescuentoSegSocial;
                        myNewAcumulado.AtrasosAnterior_1ValoracionEnEspecie = myNewAcumulado.AtrasosAnterior_1ValoracionEnEspecie < 0 ? 0 : myNewAcumulado.AtrasosAnterior_1ValoracionEnEspecie;
                        myNewAcumulado.AtrasosAnterior_1IngresoACuenta = myNewAcumulado.AtrasosAnterior_1IngresoACuenta < 0 ? 0 : myNewAcumulado.AtrasosAnterior_1IngresoACuenta;
                    }
                    else if (atraso.FechaInicio.Year == (atraso.FechaCreacion.Year - 2))
                    {
                        myNewAcumulado.AtrasosAnterior_2PercepcionesDinerarias = myNewAcumulado.AtrasosAnterior_2PercepcionesDinerarias.Safe() + multiplicador * atrasosPercepcionesDinerarias;
                        myNewAcumulado.AtrasosAnterior_2RetencionesDinerarias = myNewAcumulado.AtrasosAnterior_2RetencionesDinerarias.Safe() + multiplicador * atrasosRetencionesDinerarias;
                        myNewAcumulado.AtrasosAnterior_2DescuentoSegSocial = myNewAcumulado.AtrasosAnterior_2DescuentoSegSocial.Safe() + multiplicador * atrasosDescuentosSS;
                        myNewAcumulado.AtrasosAnterior_2ValoracionEnEspecie = myNewAcumulado.AtrasosAnterior_2ValoracionEnEspecie.Safe() + multiplicador * atrasosValoracionesEnEspecie;
                        myNewAcumulado.AtrasosAnterior_2IngresoACuenta = myNewAcumulado.AtrasosAnterior_2IngresoACuenta.Safe() + multiplicador * atrasosIngresosAcuenta;

                        myNewAcumulado.AtrasosAnterior_2PercepcionesDinerarias = myNewAcumulado.AtrasosAnterior_2PercepcionesDinerarias < 0 ? 0 : myNewAcumulado.AtrasosAnterior_2PercepcionesDinerarias;
                        myNewAcumulado.AtrasosAnterior_2RetencionesDinerarias = myNewAcumulado.AtrasosAnterior_2RetencionesDinerarias < 0 ? 0 : myNewAcumulado.AtrasosAnterior_2RetencionesDinerarias;
                        myNewAcumulado.AtrasosAnterior_2DescuentoSegSocial = myNewAcumulado.AtrasosAnterior_2DescuentoSegSocial < 0 ? 0 : myNewAcumulado.AtrasosAnterior_2DescuentoSegSocial;
                        myNewAcumulado.AtrasosAnterior_2ValoracionEnEspecie = myNewAcumulado.AtrasosAnterior_2ValoracionEnEspecie < 0 ? 0 : myNewAcumulado.AtrasosAnterior_2ValoracionEnEspecie;
                        myNewAcumulado.AtrasosAnterior_2IngresoACuenta = myNewAcumulado.AtrasosAnterior_2IngresoACuenta < 0 ? 0 : myNewAcumulado.AtrasosAnterior_2IngresoACuenta;
                    }
                    else if (atraso.FechaInicio.Year == (atraso.FechaCreacion.Year - 3))
                    {
                        myNewAcumulado.AtrasosAnterior_3PercepcionesDinerarias = myNewAcumulado.AtrasosAnterior_3PercepcionesDinerarias.Safe() + multiplicador * atrasosPercepcionesDinerarias;
                        myNewAcumulado.AtrasosAnterior_3RetencionesDinerarias = myNewAcumulado.AtrasosAnterior_3RetencionesDinerarias.Safe() + multiplicador * atrasosRetencionesDinerarias;
                        myNewAcumulado.AtrasosAnterior_3DescuentoSegSocial = myNewAcumulado.AtrasosAnterior_3DescuentoSegSocial.Safe() + multiplicador * atrasosDescuentosSS;
                        myNewAcumulado.AtrasosAnterior_3ValoracionEnEspecie = myNewAcumulado.AtrasosAnterior_3ValoracionEnEspecie.Safe() + multiplicador * atrasosValoracionesEnEspecie;
                        myNewAcumulado.AtrasosAnterior_3IngresoACuenta = myNewAcumulado.AtrasosAnterior_3IngresoACuenta.Safe() + multiplicador * atrasosIngresosAcuenta;

                        myNewAcumulado.AtrasosAnterior_3PercepcionesDinerarias = myNewAcumulado.AtrasosAnterior_3PercepcionesDinerarias < 0 ? 0 : myNewAcumulado.AtrasosAnterior_3PercepcionesDinerarias;
                        myNewAcumulado.AtrasosAnterior_3RetencionesDinerarias = myNewAcumulado.AtrasosAnterior_3RetencionesDinerarias < 0 ? 0 : myNewAcumulado.AtrasosAnterior_3RetencionesDinerarias;
                        myNewAcumulado.AtrasosAnterior_3DescuentoSegSocial = myNewAcumulado.AtrasosAnterior_3DescuentoSegSocial < 0 ? 0 : myNewAcumulado.AtrasosAnterior_3DescuentoSegSocial;
                        myNewAcumulado.AtrasosAnterior_3ValoracionEnEspecie = myNewAcumulado.AtrasosAnterior_3ValoracionEnEspecie < 0 ? 0 : myNewAcumulado.AtrasosAnterior_3ValoracionEnEspecie;
                        myNewAcumulado.AtrasosAnterior_3IngresoACuenta = myNewAcumulado.AtrasosAnterior_3IngresoACuenta < 0 ? 0 : myNewAcumulado.AtrasosAnterior_3IngresoACuenta;
                    }
                    else
                    {
                        myNewAcumulado.AtrasosAnterior_4PercepcionesDinerarias = myNewAcumulado.AtrasosAnterior_4PercepcionesDinerarias.Safe() + multiplicador * atrasosPercepcionesDinerarias;
                        myNewAcumulado.AtrasosAnterior_4RetencionesDinerarias = myNewAcumulado.AtrasosAnterior_4RetencionesDinerarias.Safe() + multiplicador * atrasosRetencionesDinerarias;
                        myNewAcumulado.AtrasosAnterior_4DescuentoSegSocial = myNewAcumulado.AtrasosAnterior_4DescuentoSegSocial.Safe() + multiplicador * atrasosDescuentosSS;
                        myNewAcumulado.AtrasosAnterior_4ValoracionEnEspecie = myNewAcumulado.AtrasosAnterior_4ValoracionEnEspecie.Safe() + multiplicador * atrasosValoracionesEnEspecie;
                        myNewAcumulado.AtrasosAnterior_4IngresoACuenta = myNewAcumulado.AtrasosAnterior_4IngresoACuenta.Safe() + multiplicador * atrasosIngresosAcuenta;

                        myNewAcumulado.AtrasosAnterior_4PercepcionesDinerarias = myNewAcumulado.AtrasosAnterior_4PercepcionesDinerarias < 0 ? 0 : myNewAcumulado.AtrasosAnterior_4PercepcionesDinerarias;
                        myNewAcumulado.AtrasosAnterior_4RetencionesDinerarias = myNewAcumulado.AtrasosAnterior_4RetencionesDinerarias < 0 ? 0 : myNewAcumulado.AtrasosAnterior_4RetencionesDinerarias;
                        myNewAcumulado.AtrasosAnterior_4DescuentoSegSocial = myNewAcumulado.AtrasosAnterior_4DescuentoSegSocial < 0 ? 0 : myNewAcumulado.AtrasosAnterior_4DescuentoSegSocial;
                        myNewAcumulado.AtrasosAnterior_4ValoracionEnEspecie = myNewAcumulado.AtrasosAnterior_4ValoracionEnEspecie < 0 ? 0 : myNewAcumulado.AtrasosAnterior_4ValoracionEnEspecie;
                        myNewAcumulado.AtrasosAnterior_4IngresoACuenta = myNewAcumulado.AtrasosAnterior_4IngresoACuenta < 0 ? 0 : myNewAcumulado.AtrasosAnterior_4IngresoACuenta;
                    }
                }
            }

            // The record is returned unsaved, and the callers persist it.
            return myNewAcumulado;
        }


        /// <summary>
        /// Follows the same pairing flow as ActualizarAcumuladoIRPFAtraso, but for liquidations.
        /// When the ficha's FechaBaja precedes the accrual date, the overload returns null and
        /// nothing is saved.
        /// </summary>
        public void ActualizarAcumuladoIRPFLiquidacion(DatosLiquidacion datosLiquidacion, IList<Liquidacion> liquidaciones, bool isEliminarLiquidacion = false)
        {
            AcumuladoIRPF myAcumulado = ActualizarAcumuladoIRPF(datosLiquidacion, liquidaciones, null, isEliminarLiquidacion);
            if (myAcumulado != null)
            {

                if (myAcumulado.IdOriginal != null)
                {
                    RepositoryFactory.SaveOrUpdate(myAcumulado);

                    AcumuladoIRPF acumuladoOriginal = RepositoryFactory.GetAll<Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.AcumuladoIRPF>().Where(a => a.Id == myAcumulado.IdOriginal.Value).FirstOrDefault();

                    if (acumuladoOriginal != null)
                    {

                        acumuladoOriginal = ActualizarAcumuladoIRPF(datosLiquidacion, liquidaciones, acumuladoOriginal, isEliminarLiquidacion);

                        RepositoryFactory.SaveOrUpdate(acumuladoOriginal);

                    }
                }
                else
                {
                    // With no visible record, this builds a second record with the same deductions
                    // to serve as the original.
                    AcumuladoIRPF myNewAcumulado = ActualizarAcumuladoIRPF(datosLiquidacion, liquidaciones, null, isEliminarLiquidacion);

                    RepositoryFactory.SaveOrUpdate(myNewAcumulado);

                    // Reads the saved original back for its Id. All matches share the filtered
                    // ficha, so the ordering by IdFicha leaves several matches in the list's own
                    // order; the arrears path orders by Id instead. A null result throws on the
                    // next line.
                    myNewAcumulado = RepositoryFactory.GetAll<Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.AcumuladoIRPF>()
                    .Where(ac => ac.Anyo == datosLiquidacion.PeriodoDevengo.Year && ac.Mes == datosLiquidacion.PeriodoDevengo.Month && ac.IdFicha == datosLiquidacion.Ficha.Id && ac.Trabajador.Id == datosLiquidacion.Trabajador.Id && ac.IdOriginal == null).ToList().OrderByDescending(x =>x.IdFicha).FirstOrDefault();

                    int IdOriginal = myNewAcumulado.Id;

                    myAcumulado.IdOriginal = IdOriginal;
                    RepositoryFactory.SaveOrUpdate(myAcumulado);

                }
            }
        }

        /// <summary>
        /// Applies a liquidation's social security deductions, signed by isEliminarLiquidacion, to
        /// a record and returns it unsaved; no other field changes. The record is chosen as in the
        /// arrears overload. The method returns null and touches nothing when FechaBaja, compared
        /// via StartOfDay(), falls before PeriodoDevengo; equal values still allow the update.
        /// </summary>
        public AcumuladoIRPF ActualizarAcumuladoIRPF(DatosLiquidacion datosLiquidacion, IList<Liquidacion> liquidaciones, AcumuladoIRPF acumulado, bool isEliminarLiquidacion = false)
        {
            AcumuladoIRPF myNewAcumulado = null;

            bool isActualizable = true;
            if(datosLiquidacion.Ficha.DatosContrato.FechaBaja.HasValue)
            {
                if (datosLiquidacion.Ficha.DatosContrato.FechaBaja.Value.StartOfDay() < datosLiquidacion.PeriodoDevengo.StartOfDay())
                {
                    isActualizable = false;
                }
            }

            if (isActualizable)
            { 

                if (acumulado != null)
                {
                    myNewAcumulado = acumulado;
                }
                else
                {
                    var variables = new
                    {
                        acumulados = RepositoryFactory.GetAll<Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.AcumuladoIRPF>()
                              .Where(ac => ac.Anyo == datosLiquidacion.PeriodoDevengo.Year && ac.Mes == datosLiquidacion.PeriodoDevengo.Month && ac.IdFicha == datosLiquidacion.Ficha.Id && ac.Trabajador.Id == datosLiquidacion.Trabajador.Id && ac.IdOriginal != null).ToList()
                    };

                    myNewAcumulado = variables.acumulados.OrderByDescending(x => x.IdFicha).FirstOrDefault();
                }

                if (myNewAcumulado == null)
                {
                    myNewAcumulado = AcumuladoIRPFFactory.CreateAcumuladoIRPF(datosLiquidacion.PeriodoDevengo.Year, datosLiquidacion.PeriodoDevengo.Month, datosLiquidacion.Trabajador.Id, datosLiquidacion.Ficha.Id,
                                 datosLiquidacion.Trabajador);
                }

                foreach (Liquidacion liquidacion in liquidaciones)
                {
                    if (liquidacion != null)
                    {
                        // Every concept with a listed code is summed, unlike in the arrears
                        // overload, which takes only the first concept for several codes. Codes
                        // 492, 493, 494, 495, 403 and 404 count here but not in the arrears or
                        // bonus paths.
                        var variables2 = new
                        {
                            conceptosDescuentoSS400 = liquidacion.ConceptosSalariales.Where(x => x.Codigo == "400"
                                || x.Codigo == "492"
                                || x.Codigo == "430"
                                || x.Codigo == "432"
                                || x.Codigo == "433"
                                || x.Codigo == "434"
                                ).ToList(),

                            conceptosDescuentoSS401 = liquidacion.ConceptosSalariales.Where(x => x.Codigo == "401"
                               || x.Codigo == "493").ToList(),

                            conceptosDescuentoSS409 = liquidacion.ConceptosSalariales.Where(x => x.Codigo == "409").ToList(),

                            conceptosDescuentoSS402 = liquidacion.ConceptosSalariales.Where(x => x.Codigo == "402").ToList(),

                            conceptosDescuentoSS403 = liquidacion.ConceptosSalariales.Where(x => x.Codigo == "403"
                               || x.Codigo == "404"
                               || x.Codigo == "494"
                               || x.Codigo == "495"
                               ).ToList()
                        };

                        // For example, deductions of 50 on 400, 20 on 492 and 10 on 403 sum to 80,
                        // all added to DescuentosSeguridadSocial.
                        decimal descuentoSS = 0;

                        if (variables2.conceptosDescuentoSS400 != null && variables2.conceptosDescuentoSS400.Count > 0)
                        {
                            descuentoSS = variables2.conceptosDescuentoSS400.Sum(x => x.Deduccion);
                        }

                        if (variables2.conceptosDescuentoSS401 != null && variables2.conceptosDescuentoSS401.Count > 0)
                        {
                            descuentoSS += variables2.conceptosDescuentoSS401.Sum(x => x.Deduccion);
                        }

                        if (variables2.conceptosDescuentoSS409 != null && variables2.conceptosDescuentoSS409.Count > 0)
                        {
                            descuentoSS += variables2.conceptosDescuentoSS409.Sum(x => x.Deduccion);
                        }

                        if (variables2.conceptosDescuentoSS402 != null && variables2.conceptosDescuentoSS402.Count > 0)
                        {
                            descuentoSS += variables2.conceptosDescuentoSS402.Sum(x => x.Deduccion);
                        }

                        if (variables2.conceptosDescuentoSS403 != null && variables2.conceptosDescuentoSS403.Count > 0)
                        {
                            descuentoSS += variables2.conceptosDescuentoSS403.Sum(x => x.Deduccion);
                        }

                        int multiplicador = isEliminarLiquidacion ? -1 : 1; 

                        // Unlike arrears, liquidations change the ordinary
                        // DescuentosSeguridadSocial field, which is clamped at zero after each
                        // entry.
                        myNewAcumulado.DescuentosSeguridadSocial = myNewAcumulado.DescuentosSeguridadSocial.Safe() + multiplicador * descuentoSS;
                        myNewAcumulado.DescuentosSeguridadSocial = myNewAcumulado.DescuentosSeguridadSocial < 0 ? 0 : myNewAcumulado.DescuentosSeguridadSocial;
                    }
                }
            }

            return myNewAcumulado;
        }


        /// <summary>
        /// Follows the same pairing flow as the arrears and liquidation entry points, for bonuses
        /// whose amounts arrive as Atraso entries.
        /// </summary>
        public void ActualizarAcumuladoIRPFBonus(Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Bonus datosBonus, IList<Atraso> atrasos, bool isEliminarAtraso = false)
        {
            AcumuladoIRPF myAcumulado = ActualizarAcumuladoIRPF(datosBonus, atrasos, null, isEliminarAtraso);

            if (myAcumulado != null)
            {
                if (myAcumulado.IdOriginal != null)
                {
                    RepositoryFactory.SaveOrUpdate(myAcumulado);

                    AcumuladoIRPF acumuladoOriginal = RepositoryFactory.GetAll<Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.AcumuladoIRPF>().Where(a => a.Id == myAcumulado.IdOriginal.Value).FirstOrDefault();

                    if (acumuladoOriginal != null)
                    {

                        acumuladoOriginal = ActualizarAcumuladoIRPF(datosBonus, atrasos, acumuladoOriginal, isEliminarAtraso);

                        RepositoryFactory.SaveOrUpdate(acumuladoOriginal);

                    }
                }
                else
                {
                    // Builds a second record with the same amounts, to be saved as the original.
                    AcumuladoIRPF myNewAcumulado = ActualizarAcumuladoIRPF(datosBonus, atrasos, null, isEliminarAtraso);

                    RepositoryFactory.SaveOrUpdate(myNewAcumulado);

                   // Reads the saved original back by year, month, ficha, worker and a null
                   // IdOriginal. The ordering by IdFicha does not separate several matches, and a
                   // null result throws on the next line.
                   myNewAcumulado = RepositoryFactory.GetAll<Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.AcumuladoIRPF>()
                    .Where(ac => ac.Anyo == datosBonus.PeriodoDevengo.Year && ac.Mes == datosBonus.PeriodoDevengo.Month && ac.IdFicha == datosBonus.Ficha.Id && ac.Trabajador.Id == datosBonus.Trabajador.Id && ac.IdOriginal == null).ToList().OrderByDescending(x =>x.IdFicha).FirstOrDefault();

                    int IdOriginal = myNewAcumulado.Id;

                    myAcumulado.IdOriginal = IdOriginal;
                    RepositoryFactory.SaveOrUpdate(myAcumulado);

                }
            }
        }

        /// <summary>
        /// Adds a bonus's amounts to a record's ordinary fields, or subtracts them when
        /// isEliminarBonus is true. The fields are DescuentosSeguridadSocial, Retribuciones,
        /// Retenciones and, for concepts flagged ReduccionesIrregularidad, ReduccionesIrregulares.
        /// The record is found or created as in the arrears overload and returned unsaved. Unlike
        /// in the arrears overload, no year bucket applies.
        /// </summary>
        public AcumuladoIRPF ActualizarAcumuladoIRPF(Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Bonus datosBonus, IList<Atraso> atrasos, AcumuladoIRPF acumulado, bool isEliminarBonus = false)
        {
            AcumuladoIRPF myNewAcumulado = null;
            if (acumulado != null)
            {
                myNewAcumulado = acumulado;
            }
            else
            {
                var variables = new
                {
                    acumulados = RepositoryFactory.GetAll<Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.AcumuladoIRPF>()
                    .Where(ac => ac.Anyo == datosBonus.PeriodoDevengo.Year && ac.Mes == datosBonus.PeriodoDevengo.Month && ac.IdFicha == datosBonus.Ficha.Id && ac.Trabajador.Id == datosBonus.Trabajador.Id && ac.IdOriginal != null).ToList()
                };

                myNewAcumulado = variables.acumulados.OrderByDescending(x => x.IdFicha).FirstOrDefault();
            }

            if (myNewAcumulado == null)
            {
                myNewAcumulado = AcumuladoIRPFFactory.CreateAcumuladoIRPF(datosBonus.PeriodoDevengo.Year, datosBonus.PeriodoDevengo.Month, datosBonus.Trabajador.Id, datosBonus.Ficha.Id,
                             datosBonus.Trabajador);
            }

            foreach (Atraso atraso in atrasos)
            {
                if (atraso != null)
                {
                    int multiplicador = isEliminarBonus ? -1 : 1;

                    // Deductions are picked by code, but the bonus itself is every concept with a
                    // positive Devengo, whatever its code.
                    var variables2 = new
                    {
                        conceptoDescuentoSS400 = atraso.ConceptosSalariales.Where(x => x.Codigo == "400").ToList(),

                        conceptoDescuentoSS401 = atraso.ConceptosSalariales.Where(x => x.Codigo == "401").ToList(),

                        conceptoDescuentoSS409 = atraso.ConceptosSalariales.Where(x => x.Codigo == "409").ToList(),

                        conceptoDescuentoSS402 = atraso.ConceptosSalariales.Where(x => x.Codigo == "402").ToList(),

                        conceptoBonus = atraso.ConceptosSalariales.Where(x => x.Devengo > 0).ToList(),

                        conceptoRetencionBonus = atraso.ConceptosSalariales.Where(x => x.Codigo == "420").ToList(),

                        conceptoDescuentoSS430 = atraso.ConceptosSalariales.Where(x => x.Codigo == "430").ToList(),

                        conceptoDescuentoSS432a434 = atraso.ConceptosSalariales.Where(x => x.Codigo == "432"
                               || x.Codigo == "433"
                               || x.Codigo == "434").ToList()
                    };


                    // Only the first positive concept's convenio entry decides whether
                    // ReduccionesIrregulares changes. Other positive concepts in the same entry
                    // are not checked.
                    if (variables2.conceptoBonus.Count > 0)
                    {
                        // The convenio code is compared as text with the code on the entry's
                        // concept. No match leaves ReduccionesIrregulares unchanged.
                        ConceptoSalarialConvenio conceptoBonus = datosBonus.Ficha.DatosIdentificacion.ConvenioColectivo.ConceptosSalariales.Where(x => x.Codigo.ToString() == variables2.conceptoBonus.FirstOrDefault().Codigo.ToString()).FirstOrDefault();

                        if (conceptoBonus != null)
                        {
                            if (conceptoBonus.ReduccionesIrregularidad == true)
                            {
                                decimal? atrasoReduciesIrregulares = new ReduccionesIrregulares(CalculoNominaBase).CalcularAtraso(atraso, conceptoBonus);
                                if (atrasoReduciesIrregulares != null)
                                {
                                    // This field is not clamped, unlike the others. For example,
                                    // on an unset field, removing an entry whose CalcularAtraso
                                    // gives 400 stores -400.
                                    myNewAcumulado.ReduccionesIrregulares = myNewAcumulado.ReduccionesIrregulares == null ? ((decimal)atrasoReduciesIrregulares * multiplicador) : myNewAcumulado.ReduccionesIrregulares + (((decimal)atrasoReduciesIrregulares * multiplicador));
                                 
                                }

                            }
                        }
                    }

                    decimal descuentoSS = 0;
                    decimal retribuciones = 0;
                    decimal retenciones = 0;

                    // Assignment starts the total from the code 400 deductions, and every other
                    // code adds to it.
                    if (variables2.conceptoDescuentoSS400 != null && variables2.conceptoDescuentoSS400.Count > 0)
                    {
                        descuentoSS = variables2.conceptoDescuentoSS400.Sum(x => x.Deduccion);
                    }

                    if (variables2.conceptoDescuentoSS401 != null && variables2.conceptoDescuentoSS401.Count > 0)
                    {
                        descuentoSS += variables2.conceptoDescuentoSS401.Sum(x => x.Deduccion);
                    }

                    if (variables2.conceptoDescuentoSS409 != null && variables2.conceptoDescuentoSS409.Count > 0)
                    {
                        descuentoSS += variables2.conceptoDescuentoSS409.Sum(x => x.Deduccion);
                    }

                    if (variables2.conceptoDescuentoSS402 != null && variables2.conceptoDescuentoSS402.Count > 0)
                    {
                        descuentoSS += variables2.conceptoDescuentoSS402.Sum(x => x.Deduccion);
                    }

                    if (variables2.conceptoBonus != null && variables2.conceptoBonus.Count > 0)
                    {
                        // All positive Devengo amounts are summed into Retribuciones; for example,
                        // Devengo values of 1000 and 200 give 1200.
                        retribuciones += variables2.conceptoBonus.Sum(x => x.Devengo);
                    }

                    if (variables2.conceptoRetencionBonus != null && variables2.conceptoRetencionBonus.Count > 0)
                    {
                        // Retentions are the deductions on code 420 only.
                        retenciones += variables2.conceptoRetencionBonus.Sum(x => x.Deduccion);
                    }

                    if (variables2.conceptoDescuentoSS430 != null && variables2.conceptoDescuentoSS430.Count > 0)
                    {
                        descuentoSS += variables2.conceptoDescuentoSS430.Sum(x => x.Deduccion);
                    }

                    if (variables2.conceptoDescuentoSS432a434 != null && variables2.conceptoDescuentoSS432a434.Count > 0)
                    {
                        descuentoSS += variables2.conceptoDescuentoSS432a434.Sum(x => x.Deduccion);
                    }

                    // Each of the three fields is updated and then clamped at zero on its own,
                    // once per entry.
                    myNewAcumulado.DescuentosSeguridadSocial = myNewAcumulado.DescuentosSeguridadSocial.Safe() + multiplicador * descuentoSS;
                    myNewAcumulado.DescuentosSeguridadSocial = myNewAcumulado.DescuentosSeguridadSocial < 0 ? 0 : myNewAcumulado.DescuentosSeguridadSocial;

                    myNewAcumulado.Retribuciones = myNewAcumulado.Retribuciones.Safe() + multiplicador * retribuciones;
                    myNewAcumulado.Retribuciones = myNewAcumulado.Retribuciones < 0 ? 0 : myNewAcumulado.Retribuciones;

                    myNewAcumulado.Retenciones = myNewAcumulado.Retenciones.Safe() + multiplicador * retenciones;
                    myNewAcumulado.Retenciones = myNewAcumulado.Retenciones < 0 ? 0 : myNewAcumulado.Retenciones;
                }
            }

            // The record is returned unsaved, and the callers decide whether to persist it.
            return myNewAcumulado;
        }

    }
}
