/*
 * Builds the model 111 withholding returns of a company for one year, in two passes over the same
 * DTO type. GetModelo111Calculado turns payroll IRPF accumulators and professional invoices from
 * the Agencia Tributaria source into one entity per period key. It counts perceptors in shared
 * dictionaries that are applied only after every record has been processed. GetModelo111Declarado
 * takes those calculated DTOs and loads the returns already stored for the company's NIF/CIF and
 * year. It creates a return for each period that has a calculated model but no stored one and,
 * with RegularizacionRetencion set, carries differences forward into the next return marked CD.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Application.Dto.Declaraciones;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Domain;
using Ralrolio.Evolution.Domain.Entities.Declaraciones;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Factories.Declaraciones;
using Ralrolio.Evolution.Domain.Validation;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Profesionales;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;



#endregion

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores
{
    /// <summary>
    /// Default Application Service Tag Implementation for default entity and dto.
    /// </summary>
    public partial class DeclaracionService : BaseService<Declaracion, DeclaracionDto>, IDeclaracionService
    {
        #region "Creacion de modelo 111"

        /// <summary>
        /// Returns one DTO per stored or newly created return, sorted by Periodo.Id. Stored returns
        /// are loaded by company and year only, so one whose period is outside the visited periods
        /// still appears in the result. The carry accumulator depends on the order in which
        /// GetTiposPeriodos lists the periods, because each difference is written into the next CD
        /// return that follows it in that order.
        /// </summary>
        public IList<TDto> GetModelo111Declarado<TDto, TEntity>(EmpresaLaboralDto empresaLaboral, int ejercicio, Type tipoPeriodo,
            IList<TDto> modelosCalculadosDto, TipoPeriodoDto periodo = null)
            where TDto : Modelo111Dto, new()
            where TEntity : Modelo111, new()
        {
            TDto acumulaRegularizacion = new TDto();

            // The list returned here fixes which periods the loop visits and in what order;
            // periodo, when given, is passed along with tipoPeriodo.
            IList<TipoPeriodoDto> periodos = GetTiposPeriodos(tipoPeriodo, periodo);

            #region Obtenemos las declaraciones presentadas

            IList<TDto> declaraciones;
            // The query filters only on the company's NifCif and ejercicio; matching to a period
            // happens per iteration inside the loop.
            IList<TEntity> declaracionesDeclaradas = RepositoryFactory.GetAll<TEntity>().Where(m => m.NifCif == empresaLaboral.Empresa.NifCif && m.Ejercicio == ejercicio).ToList();
            // With no stored returns the result starts as an empty list, and the loop below can
            // still add newly created returns to it.
            if (declaracionesDeclaradas == null || declaracionesDeclaradas.Count() == 0)
                declaraciones = new List<TDto>();
            else
                declaraciones = declaracionesDeclaradas.ProjectedAsCollection<TEntity, TDto>(TypeAdapter);

            #endregion

            #region Crear Modelo 111 para periodos sin declaraciones presentadas

            // With a null calculated list nothing is created or regularised, and the stored
            // returns come back as loaded, just sorted.
            if (modelosCalculadosDto != null)
            {
                // Running carry of per-cell differences from C_01 to C_30. It starts as a fresh
                // TDto and lives across all periods visited in this call.
                TDto acumuladoRegularizacion = new TDto();

                foreach (TipoPeriodoDto per in periodos)
                {
                    // If several stored or calculated models share a period id, only the first of
                    // each is used.
                    TDto modeloDeclarado = declaraciones.Where(m => m.Periodo.Id == per.Id).FirstOrDefault();
                    TDto modeloCalculado = modelosCalculadosDto.Where(m => m.Periodo.Id == per.Id).FirstOrDefault();

                    // Only a period that lacks a stored return but has a calculated model gets a
                    // new return; a period with neither is skipped entirely.
                    if (modeloDeclarado == null && modeloCalculado != null)
                    {
                        // The TipoPeriodo entity is loaded so the factory can build an entity for
                        // this period. That entity is projected to TDto and then filled from the
                        // calculated model.
                        TipoPeriodo tipoPeriodoPeriodo = RepositoryFactory.GetById<TipoPeriodo>(per.Id);
                        modeloDeclarado = DeclaracionFactory.CreateModelo<TEntity>(tipoPeriodoPeriodo).ProjectedAs<TDto>(TypeAdapter);

                        // The copy runs after projection, so the fields CopyPropertiesValuesModelo
                        // transfers replace whatever the factory set initially.
                        modeloDeclarado = CopyPropertiesValuesModelo<TDto>(modeloCalculado, modeloDeclarado);

                        // A new return is marked CD and stamped with the current time when any of
                        // the nine cells C_01, C_04 … C_25 is positive and its Estado exists and
                        // is not yet CD. Example: C_07 = 50 with the other eight at 0 marks it CD,
                        // and if C_30 is then 0 or less it is also flagged Negativa. With all nine
                        // at 0 or below it stays unmarked.
                        if ((modeloDeclarado.C_01 > 0 || modeloDeclarado.C_04 > 0 || modeloDeclarado.C_07 > 0
                            || modeloDeclarado.C_10 > 0 || modeloDeclarado.C_13 > 0 || modeloDeclarado.C_16 > 0
                            || modeloDeclarado.C_19 > 0 || modeloDeclarado.C_22 > 0 || modeloDeclarado.C_25 > 0)
                            && modeloDeclarado.Estado != null && !modeloDeclarado.Estado.CD)
                        {
                            modeloDeclarado.Estado.CD = true;
                            modeloDeclarado.Estado.CD_Fecha = DateTime.Now;
                            if (modeloDeclarado.C_30 <= 0)
                                modeloDeclarado.Negativa = true;
                        }

                        // The new return joins the result list and is the modeloDeclarado that the
                        // regularisation step below works on in this same iteration.
                        declaraciones.Add(modeloDeclarado);
                    }

                    // Regularisation needs the company flag, both models and an Estado. Returns
                    // created just above take part too, so a return freshly marked CD absorbs any
                    // pending carry in the same iteration.
                    if (empresaLaboral.RegularizacionRetencion && modeloDeclarado != null && modeloDeclarado.Estado!=null && modeloCalculado != null)
                    {
                        if (modeloDeclarado.Estado.CD)
                        {
                            // With regularisation on, a return marked CD is overwritten with this
                            // period's calculated amounts plus every difference carried from
                            // earlier unfiled periods; the carry is then cleared so it lands in
                            // exactly one return. A period with no calculated model is skipped.
                            modeloDeclarado.C_01 = modeloCalculado.C_01 + acumuladoRegularizacion.C_01;
                            modeloDeclarado.C_02 = modeloCalculado.C_02 + acumuladoRegularizacion.C_02;
                            modeloDeclarado.C_03 = modeloCalculado.C_03 + acumuladoRegularizacion.C_03;

                            modeloDeclarado.C_04 = modeloCalculado.C_04 + acumuladoRegularizacion.C_04;
                            modeloDeclarado.C_05 = modeloCalculado.C_05 + acumuladoRegularizacion.C_05;
                            modeloDeclarado.C_06 = modeloCalculado.C_06 + acumuladoRegularizacion.C_06;

                            modeloDeclarado.C_07 = modeloCalculado.C_07 + acumuladoRegularizacion.C_07;
                            modeloDeclarado.C_08 = modeloCalculado.C_08 + acumuladoRegularizacion.C_08;
                            modeloDeclarado.C_09 = modeloCalculado.C_09 + acumuladoRegularizacion.C_09;


                            modeloDeclarado.C_10 = modeloCalculado.C_10 + acumuladoRegularizacion.C_10;
                            modeloDeclarado.C_11 = modeloCalculado.C_11 + acumuladoRegularizacion.C_11;
                            modeloDeclarado.C_12 = modeloCalculado.C_12 + acumuladoRegularizacion.C_12;


                            modeloDeclarado.C_13 = modeloCalculado.C_13 + acumuladoRegularizacion.C_13;
                            modeloDeclarado.C_14 = modeloCalculado.C_14 + acumuladoRegularizacion.C_14;
                            modeloDeclarado.C_15 = modeloCalculado.C_15 + acumuladoRegularizacion.C_15;

                            modeloDeclarado.C_16 = modeloCalculado.C_16 + acumuladoRegularizacion.C_16;
                            modeloDeclarado.C_17 = modeloCalculado.C_17 + acumuladoRegularizacion.C_17;
                            modeloDeclarado.C_18 = modeloCalculado.C_18 + acumuladoRegularizacion.C_18;

                            modeloDeclarado.C_19 = modeloCalculado.C_19 + acumuladoRegularizacion.C_19;
                            modeloDeclarado.C_20 = modeloCalculado.C_20 + acumuladoRegularizacion.C_20;
                            modeloDeclarado.C_21 = modeloCalculado.C_21 + acumuladoRegularizacion.C_21;

                            modeloDeclarado.C_22 = modeloCalculado.C_22 + acumuladoRegularizacion.C_22;
                            modeloDeclarado.C_23 = modeloCalculado.C_23 + acumuladoRegularizacion.C_23;
                            modeloDeclarado.C_24 = modeloCalculado.C_24 + acumuladoRegularizacion.C_24;

                            modeloDeclarado.C_25 = modeloCalculado.C_25 + acumuladoRegularizacion.C_25;
                            modeloDeclarado.C_26 = modeloCalculado.C_26 + acumuladoRegularizacion.C_26;
                            modeloDeclarado.C_27 = modeloCalculado.C_27 + acumuladoRegularizacion.C_27;

                            // C_28 and C_30 take the calculated totals plus the carried totals.
                            modeloDeclarado.C_28 = modeloCalculado.C_28 + acumuladoRegularizacion.C_28;
                            modeloDeclarado.C_29 = modeloCalculado.C_29 + acumuladoRegularizacion.C_29;
                            modeloDeclarado.C_30 = modeloCalculado.C_30 + acumuladoRegularizacion.C_30;

                            acumuladoRegularizacion = new TDto();
                        }

                        // The CD branch runs first, so a return it has just overwritten is not
                        // also accumulated. Only a return with none of CD, SD or NP set
                        // contributes, as calculated minus stored per cell. Example: stored C_30 =
                        // 100 and calculated 130 give a carry of C_30 = 30. If the next visited
                        // period is CD with calculated C_30 = 200, it is written as 230 and the
                        // carry starts over as a fresh TDto.
                        if (!modeloDeclarado.Estado.CD && !modeloDeclarado.Estado.SD && !modeloDeclarado.Estado.NP)
                        {
                            acumuladoRegularizacion.C_01 = acumuladoRegularizacion.C_01 + (modeloCalculado.C_01 - modeloDeclarado.C_01);
                            acumuladoRegularizacion.C_02 = acumuladoRegularizacion.C_02 + (modeloCalculado.C_02 - modeloDeclarado.C_02);
                            acumuladoRegularizacion.C_03 = acumuladoRegularizacion.C_03 + (modeloCalculado.C_03 - modeloDeclarado.C_03);

                            acumuladoRegularizacion.C_04 = acumuladoRegularizacion.C_04 + (modeloCalculado.C_04 - modeloDeclarado.C_04);
                            acumuladoRegularizacion.C_05 = acumuladoRegularizacion.C_05 + (modeloCalculado.C_05 - modeloDeclarado.C_05);
                            acumuladoRegularizacion.C_06 = acumuladoRegularizacion.C_06 + (modeloCalculado.C_06 - modeloDeclarado.C_06);

                            acumuladoRegularizacion.C_07 = acumuladoRegularizacion.C_07 + (modeloCalculado.C_07 - modeloDeclarado.C_07);
                            acumuladoRegularizacion.C_08 = acumuladoRegularizacion.C_08 + (modeloCalculado.C_08 - modeloDeclarado.C_08);
                            acumuladoRegularizacion.C_09 = acumuladoRegularizacion.C_09 + (modeloCalculado.C_09 - modeloDeclarado.C_09);

                            acumuladoRegularizacion.C_10 = acumuladoRegularizacion.C_10 + (modeloCalculado.C_10 - modeloDeclarado.C_10);
                            acumuladoRegularizacion.C_11 = acumuladoRegularizacion.C_11 + (modeloCalculado.C_11 - modeloDeclarado.C_11);
                            acumuladoRegularizacion.C_12 = acumuladoRegularizacion.C_12 + (modeloCalculado.C_12 - modeloDeclarado.C_12);

                            acumuladoRegularizacion.C_13 = acumuladoRegularizacion.C_13 + (modeloCalculado.C_13 - modeloDeclarado.C_13);
                            acumuladoRegularizacion.C_14 = acumuladoRegularizacion.C_14 + (modeloCalculado.C_14 - modeloDeclarado.C_14);
                            acumuladoRegularizacion.C_15 = acumuladoRegularizacion.C_15 + (modeloCalculado.C_15 - modeloDeclarado.C_15);

                            acumuladoRegularizacion.C_16 = acumuladoRegularizacion.C_16 + (modeloCalculado.C_16 - modeloDeclarado.C_16);
                            acumuladoRegularizacion.C_17 = acumuladoRegularizacion.C_17 + (modeloCalculado.C_17 - modeloDeclarado.C_17);
                            acumuladoRegularizacion.C_18 = acumuladoRegularizacion.C_18 + (modeloCalculado.C_18 - modeloDeclarado.C_18);

                            acumuladoRegularizacion.C_19 = acumuladoRegularizacion.C_19 + (modeloCalculado.C_19 - modeloDeclarado.C_19);
                            acumuladoRegularizacion.C_20 = acumuladoRegularizacion.C_20 + (modeloCalculado.C_20 - modeloDeclarado.C_20);
                            acumuladoRegularizacion.C_21 = acumuladoRegularizacion.C_21 + (modeloCalculado.C_21 - modeloDeclarado.C_21);

                            acumuladoRegularizacion.C_22 = acumuladoRegularizacion.C_22 + (modeloCalculado.C_22 - modeloDeclarado.C_22);
                            acumuladoRegularizacion.C_23 = acumuladoRegularizacion.C_23 + (modeloCalculado.C_23 - modeloDeclarado.C_23);
                            acumuladoRegularizacion.C_24 = acumuladoRegularizacion.C_24 + (modeloCalculado.C_24 - modeloDeclarado.C_24);

                            acumuladoRegularizacion.C_25 = acumuladoRegularizacion.C_25 + (modeloCalculado.C_25 - modeloDeclarado.C_25);
                            acumuladoRegularizacion.C_26 = acumuladoRegularizacion.C_26 + (modeloCalculado.C_26 - modeloDeclarado.C_26);
                            acumuladoRegularizacion.C_27 = acumuladoRegularizacion.C_27 + (modeloCalculado.C_27 - modeloDeclarado.C_27);

                            acumuladoRegularizacion.C_28 = acumuladoRegularizacion.C_28 + (modeloCalculado.C_28 - modeloDeclarado.C_28);
                            acumuladoRegularizacion.C_29 = acumuladoRegularizacion.C_29 + (modeloCalculado.C_29 - modeloDeclarado.C_29);
                            acumuladoRegularizacion.C_30 = acumuladoRegularizacion.C_30 + (modeloCalculado.C_30 - modeloDeclarado.C_30);
                        }
                    }
                }
            }
            #endregion

            // Carry left over after the last visited period, with no later CD return, is not
            // written into any return. The result is ordered by Periodo.Id whatever order returns
            // were loaded or created in.
            IList<TDto> lista = declaraciones.OrderBy(m => m.Periodo.Id).ToList();
            return lista;
        }

        #endregion
        #region "Calculo del Modelo 111"

        /// <summary>
        /// Builds calculated model 111 entities for every period key initialised for ejercicio and
        /// tipoPeriodo, fills them from payroll accumulators and professional invoices, and returns
        /// them projected to TDto. Entities that receive no records are returned too, with their
        /// initial values.
        /// </summary>
        public IList<TDto> GetModelo111Calculado<TDto, TEntity>(string nifCifEmpresa, int ejercicio, Type tipoPeriodo)
            where TDto : Modelo111Dto, new()
            where TEntity : Modelo111, new()
        {
            IList<TEntity> modelos111 = new List<TEntity>();

            IList<AcumuladoIRPF> acumuladoIrpf;
            IList<FacturaProfesional> facturaProfesionals;

            // The company is loaded without its centres. Its main-centre IBAN and the
            // representative data derived from it seed every initialised model.
            EmpresaLaboralDto empresaLaboral = this.EmpresaLaboralService.GetEmpresaLaboralWithoutCentros(nifCifEmpresa, ejercicio);

            string nombreRepresentante = string.Empty;
            string apellidoRepresentante = string.Empty;

            // The representative's first name and surname are resolved once and reused for every
            // model in the dictionary.
            GetNombreApellidosParaModelos(nifCifEmpresa, empresaLaboral, out nombreRepresentante, out apellidoRepresentante);

            #region Creamos modelos para los momentos posibles: 1T, 2T, 3T, 4T, 01, 02, ... 12

            // Keyed by period string. Records reach a model through keys from ObtenerClavePeriodo
            // and GetModeloDictionary, so those keys have to follow the same format
            // InicializarModelosDictionary uses.
            Dictionary<string, TEntity> modelos111Dictionary = new Dictionary<string, TEntity>();
            InicializarModelosDictionary<TEntity>(modelos111Dictionary, ejercicio, nifCifEmpresa, nombreRepresentante, apellidoRepresentante,
                empresaLaboral.IBAN_MainCentro, tipoPeriodo);

            #endregion

            #region Declaramos Dictionaries de propiedades a actualizar

            //Clave: Periodo --> (i = 1, 2) Hipótesis o no: Número de Trabajadores a los que se practica retenciones o ingresos a cuenta
            Dictionary<string, IList<string>> numeroTrabajadoresRetencionesIngresosACuenta = new Dictionary<string, IList<string>>();
            //Clave: Periodo --> (i = 1, 2, ... 12) Hipótesis o no: Número de Preceptores a los que se practican retenciones o ingresos a cuenta de:...
            Dictionary<string, IList<string>> hipotesis01NumeroTrabajadoresRetencionesRendimientosTrabajo = new Dictionary<string, IList<string>>();
            // Each hipotesis dictionary is handed to CalcularDatosModelo111 for every record of
            // both sources and read only afterwards by AsignarNumeroPerceptores, so their contents
            // accumulate across the payroll and invoice loops.
            Dictionary<string, IList<string>> hipotesis02NumeroTrabajadoresRetencionesRendimientosEspecífico = new Dictionary<string, IList<string>>();
            Dictionary<string, IList<string>> hipotesis03NumeroTrabajadoresRetencionesRendimientosAdmin = new Dictionary<string, IList<string>>();
            Dictionary<string, IList<string>> hipotesis04NumeroTrabajadoresRetencionesPremiosMUVT = new Dictionary<string, IList<string>>();
            Dictionary<string, IList<string>> hipotesis05NumeroTrabajadoresRetencionesOtrosEstIRPF = new Dictionary<string, IList<string>>();
            Dictionary<string, IList<string>> hipotesis06NumeroTrabajadoresRetencionesActividadesEconomica = new Dictionary<string, IList<string>>();
            Dictionary<string, IList<string>> hipotesis07NumeroTrabajadoresRetencionesRendimientosEstimacion = new Dictionary<string, IList<string>>();
            Dictionary<string, IList<string>> hipotesis08NumeroTrabajadoresRetencionesPremiosMUVTP80 = new Dictionary<string, IList<string>>();
            Dictionary<string, IList<string>> hipotesis09NumeroTrabajadoresRetencionesActividadesEconomicaFee2014 = new Dictionary<string, IList<string>>();
            #endregion

            // Starts as null and is reassigned for each month group below.
            TEntity modelo111 = default(TEntity);

            #region Cargamos datos de Agencia Tributaria (si existen)
            // Recuperación de información de la Agencia Tributaria
            GetAcumuladosIRPFNominaFacturas(this.GetAgenciaTributaria<TDto>(), nifCifEmpresa, ejercicio,
                                            out acumuladoIrpf, out facturaProfesionals, 1, 12, false, false);

            // Accumulators are ordered and then grouped by Mes, so each group holds one month's
            // records and groups come in ascending month order. Months that ObtenerClavePeriodo
            // maps to the same key feed the same model.
            if (acumuladoIrpf != null && acumuladoIrpf.Count() > 0)
            {
                var groupByTrabajadoresMes = acumuladoIrpf.OrderBy(x => x.Mes).GroupBy(x => x.Mes).ToList();

                foreach (var acumulados in groupByTrabajadoresMes)
                {
                    // The same periodoKey is passed on to CalcularDatosModelo111 together with the
                    // model it selects.
                    string periodoKey = ObtenerClavePeriodo(acumulados.Key, tipoPeriodo);

                    modelo111 = GetModeloDictionary(modelos111Dictionary, periodoKey);

                    foreach (AcumuladoIRPF acumulado in acumulados.ToList())
                    {
                        // For payroll records the accumulator is passed and the invoice argument
                        // is null; the invoice loop below does the reverse. The cast is an upcast,
                        // since TEntity is constrained to Modelo111.
                        CalcularDatosModelo111(hipotesis01NumeroTrabajadoresRetencionesRendimientosTrabajo,
                            hipotesis02NumeroTrabajadoresRetencionesRendimientosEspecífico, hipotesis03NumeroTrabajadoresRetencionesRendimientosAdmin,
                            hipotesis04NumeroTrabajadoresRetencionesPremiosMUVT, hipotesis05NumeroTrabajadoresRetencionesOtrosEstIRPF, hipotesis06NumeroTrabajadoresRetencionesActividadesEconomica,
                            hipotesis07NumeroTrabajadoresRetencionesRendimientosEstimacion, hipotesis08NumeroTrabajadoresRetencionesPremiosMUVTP80,
                            hipotesis09NumeroTrabajadoresRetencionesActividadesEconomicaFee2014,
                            (Modelo111)modelo111, periodoKey, acumulado, null);

                    }
                }
            }

            if (facturaProfesionals != null && facturaProfesionals.Count() > 0)
            {
                // Invoices are grouped by the month of FechaLiquidacion alone, so that date's year
                // plays no part in choosing the period.
                var groupByFacturasProfesionalesMes = facturaProfesionals.OrderBy(x => x.FechaLiquidacion.Month).GroupBy(x => x.FechaLiquidacion.Month).ToList();

                foreach (var profesionalesMes in groupByFacturasProfesionalesMes)
                {
                    string periodoKey = ObtenerClavePeriodo(profesionalesMes.Key, tipoPeriodo);

                    modelo111 = GetModeloDictionary(modelos111Dictionary, periodoKey);

                    foreach (FacturaProfesional factura in profesionalesMes.ToList())
                    {
                        // Same call with the last two arguments swapped: a null accumulator and
                        // the invoice, writing into the same perceptor dictionaries and models.
                        CalcularDatosModelo111(hipotesis01NumeroTrabajadoresRetencionesRendimientosTrabajo,
                            hipotesis02NumeroTrabajadoresRetencionesRendimientosEspecífico, hipotesis03NumeroTrabajadoresRetencionesRendimientosAdmin,
                            hipotesis04NumeroTrabajadoresRetencionesPremiosMUVT, hipotesis05NumeroTrabajadoresRetencionesOtrosEstIRPF, hipotesis06NumeroTrabajadoresRetencionesActividadesEconomica,
                            hipotesis07NumeroTrabajadoresRetencionesRendimientosEstimacion, hipotesis08NumeroTrabajadoresRetencionesPremiosMUVTP80,
                            hipotesis09NumeroTrabajadoresRetencionesActividadesEconomicaFee2014,
                            (Modelo111)modelo111, periodoKey, null, factura);
                    }
                }
            }

            #endregion

            #region Actualmente actualizamos el NºPerceptores que ha sido usado por todos los Modelos 111 --> Luego cambiaremos la forma para hacerlo modelo+modelo

            // Perceptor counts are set only here, after both loops, because the dictionaries must
            // hold every payroll and invoice contribution before any model's count is assigned
            // from them.
            AsignarNumeroPerceptores<TEntity>(modelos111Dictionary,
                hipotesis01NumeroTrabajadoresRetencionesRendimientosTrabajo,
                hipotesis02NumeroTrabajadoresRetencionesRendimientosEspecífico, hipotesis03NumeroTrabajadoresRetencionesRendimientosAdmin,
                hipotesis04NumeroTrabajadoresRetencionesPremiosMUVT, hipotesis05NumeroTrabajadoresRetencionesOtrosEstIRPF, hipotesis06NumeroTrabajadoresRetencionesActividadesEconomica,
                hipotesis07NumeroTrabajadoresRetencionesRendimientosEstimacion, hipotesis08NumeroTrabajadoresRetencionesPremiosMUVTP80,
                hipotesis09NumeroTrabajadoresRetencionesActividadesEconomicaFee2014);

            #endregion

            // Every entity in the dictionary is returned in its enumeration order; unlike the
            // declared pass, no sort by period is applied here.
            foreach (KeyValuePair<string, TEntity> kvp in modelos111Dictionary)
            {
                modelos111.Add(kvp.Value);
            }

            IList<TDto> dtos = modelos111.ProjectedAsCollection<TEntity, TDto>(TypeAdapter);

            return dtos;

        }

        #endregion
    }
}
