/*
 * Turns declaration data into two outputs: a fixed-width text record for an Álava Modelo 111, and
 * per-period Modelo 216 figures. GetModelo216Calculado reads a company's IRPF accumulations and
 * professional invoices for a year. It groups them by month, routes each month to a period-keyed
 * model, lets CalcularDatosModelo216 accumulate into it, and then sets C_01 and C_04 from the
 * per-period key lists. GetModelo216Declarado starts from the stored models and fills any missing
 * period from such a calculated list. It returns everything sorted by period Id.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.Data.Repositories;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Profesionales;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Application.Dto.Declaraciones;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Remesas;
using Ralrolio.Evolution.Domain.Entities.Declaraciones;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Factories.Declaraciones;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
#endregion

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores
{
    public partial class DeclaracionService : BaseService<Declaracion, DeclaracionDto>, IDeclaracionService
    {
        #region Modelo 111 FACE
        /// <summary>
        /// Returns an empty string when the declaration is not a Modelo111Alava, because the `as`
        /// cast yields null. Fields are concatenated with no separators, so the order and the pad
        /// widths alone define the record layout.
        /// </summary>
        private string GetFicheroTelematicoModelo111Alava(Declaracion declaracion)
        {
            string chars = string.Empty;

            Modelo111Alava modelo = declaracion as Modelo111Alava;

            if (modelo != null)
            {
                //Reg.0
                chars += StringExtensions.SubstringPadLeftSafe(declaracion.NifCif, 9, '0');
                // The NIF is written into two consecutive 9-character slots, each zero-padded on
                // the left.
                chars += StringExtensions.SubstringPadLeftSafe(declaracion.NifCif, 9, '0');
                chars += StringExtensions.SubstringPadLeftSafe(declaracion.Ejercicio.ToString(), 4, '0');
                // Quarterly periods write "110" and any other period writes "111".
                chars += (declaracion.Periodo.EsTrimestral ? "110" : "111");
                // For a quarterly period only the first character of the code is kept, so a code
                // starting with "1" becomes "01". Otherwise the whole code is left-padded, so "3"
                // becomes "03". PadLeft never truncates, so a code longer than two characters is
                // written in full.
                chars += (declaracion.Periodo.EsTrimestral ? StringExtensions.SubstringSafe(declaracion.Periodo.Codigo, 0, 1).PadLeft(2, '0') : declaracion.Periodo.Codigo.PadLeft(2, '0'));
                chars += "01";
                // For a 24-character IBAN, characters 5 to 24 are written first as a 20-wide
                // zero-padded field. The first four characters follow after them.
                chars += StringExtensions.SubstringPadLeftSafe(StringExtensions.SubstringSafe(declaracion.IBAN, 4, 20), 20, '0');
                chars += StringExtensions.SubstringSafe(declaracion.IBAN, 0, 4);

                //Reg 1
                chars += StringExtensions.SubstringPadLeftSafe(StringExtensions.ObtenerValorDeEntero(modelo.C_01), 7, '0');
                chars += StringExtensions.SubstringPadLeftSafe(StringExtensions.ObtenerValorDeDecimal(modelo.C_02), 13, '0');
                chars += StringExtensions.SubstringPadLeftSafe(StringExtensions.ObtenerValorDeDecimal(modelo.C_03), 13, '0');

                // Two source boxes share one slot here: C_07 with C_25, C_08 with C_26 and C_09
                // with C_27 are added before formatting.
                chars += StringExtensions.SubstringPadLeftSafe(StringExtensions.ObtenerValorDeEntero(modelo.C_07 + modelo.C_25), 7, '0');
                chars += StringExtensions.SubstringPadLeftSafe(StringExtensions.ObtenerValorDeDecimal(modelo.C_08 + modelo.C_26), 13, '0');
                chars += StringExtensions.SubstringPadLeftSafe(StringExtensions.ObtenerValorDeDecimal(modelo.C_09 + modelo.C_27), 13, '0');

                // This block (C_19..C_21) is written before the C_13..C_15 block, so the output
                // order does not follow the box numbers.
                chars += StringExtensions.SubstringPadLeftSafe(StringExtensions.ObtenerValorDeEntero(modelo.C_19), 7, '0');
                chars += StringExtensions.SubstringPadLeftSafe(StringExtensions.ObtenerValorDeDecimal(modelo.C_20), 13, '0');
                chars += StringExtensions.SubstringPadLeftSafe(StringExtensions.ObtenerValorDeDecimal(modelo.C_21), 13, '0');

                chars += StringExtensions.SubstringPadLeftSafe(StringExtensions.ObtenerValorDeEntero(modelo.C_13), 7, '0');
                chars += StringExtensions.SubstringPadLeftSafe(StringExtensions.ObtenerValorDeDecimal(modelo.C_14), 13, '0');
                chars += StringExtensions.SubstringPadLeftSafe(StringExtensions.ObtenerValorDeDecimal(modelo.C_15), 13, '0');
                // These two totals add up the first and second amount columns of the four blocks
                // written above, including the merged C_26 and C_27 values.
                chars += StringExtensions.SubstringPadLeftSafe(StringExtensions.ObtenerValorDeDecimal(modelo.C_02 + modelo.C_08 + modelo.C_26 + modelo.C_14 + modelo.C_20), 13, '0');
                chars += StringExtensions.SubstringPadLeftSafe(StringExtensions.ObtenerValorDeDecimal(modelo.C_03 + modelo.C_09 + modelo.C_27 + modelo.C_15 + modelo.C_21), 13, '0');
                // A second group of blocks starts here and is closed by its own pair of totals
                // further down.
                chars += StringExtensions.SubstringPadLeftSafe(StringExtensions.ObtenerValorDeEntero(modelo.C_04), 7, '0');
                chars += StringExtensions.SubstringPadLeftSafe(StringExtensions.ObtenerValorDeDecimal(modelo.C_05), 13, '0');
                chars += StringExtensions.SubstringPadLeftSafe(StringExtensions.ObtenerValorDeDecimal(modelo.C_06), 13, '0');
                chars += StringExtensions.SubstringPadLeftSafe(StringExtensions.ObtenerValorDeEntero(modelo.C_10), 7, '0');
                chars += StringExtensions.SubstringPadLeftSafe(StringExtensions.ObtenerValorDeDecimal(modelo.C_11), 13, '0');
                chars += StringExtensions.SubstringPadLeftSafe(StringExtensions.ObtenerValorDeDecimal(modelo.C_12), 13, '0');

                chars += StringExtensions.SubstringPadLeftSafe(StringExtensions.ObtenerValorDeEntero(modelo.C_22), 7, '0');
                chars += StringExtensions.SubstringPadLeftSafe(StringExtensions.ObtenerValorDeDecimal(modelo.C_23), 13, '0');
                chars += StringExtensions.SubstringPadLeftSafe(StringExtensions.ObtenerValorDeDecimal(modelo.C_24), 13, '0');

                chars += StringExtensions.SubstringPadLeftSafe(StringExtensions.ObtenerValorDeEntero(modelo.C_16), 7, '0');
                chars += StringExtensions.SubstringPadLeftSafe(StringExtensions.ObtenerValorDeDecimal(modelo.C_17), 13, '0');
                chars += StringExtensions.SubstringPadLeftSafe(StringExtensions.ObtenerValorDeDecimal(modelo.C_18), 13, '0');
                // These totals cover only the four blocks since C_04: C_05, C_11, C_23 and C_17,
                // then C_06, C_12, C_24 and C_18.
                chars += StringExtensions.SubstringPadLeftSafe(StringExtensions.ObtenerValorDeDecimal(modelo.C_05 + modelo.C_11 + modelo.C_23 + modelo.C_17), 13, '0');
                chars += StringExtensions.SubstringPadLeftSafe(StringExtensions.ObtenerValorDeDecimal(modelo.C_06 + modelo.C_12 + modelo.C_24 + modelo.C_18), 13, '0');

                // The record ends with the single 13-wide C_30 field.
                chars += StringExtensions.SubstringPadLeftSafe(StringExtensions.ObtenerValorDeDecimal(modelo.C_30), 13, '0');
            }

            return chars;
        }
        #endregion

        #region Calculo automatico modelo216
        /// <summary>
        /// Stored models for the company and year are always returned. Calculated ones are added
        /// only for periods in the selection that have no stored model, and only when
        /// modelosCalculadosDto is not null. Stored models for periods outside the selection are
        /// kept as well.
        /// </summary>
        public IList<TDto> GetModelo216Declarado<TDto, TEntity>(EmpresaLaboralDto empresaLaboral, int ejercicio, Type tipoPeriodo, IList<TDto> modelosCalculadosDto, TipoPeriodoDto periodo = null)
            where TDto : Modelo216Dto, new()
            where TEntity : Modelo216, new()
        {
            TDto m216Base = new TDto();

            IList<TipoPeriodoDto> periodos = GetTiposPeriodos(tipoPeriodo, periodo);
            // ToList never returns null, so the check below only has the empty case to handle.
            IList<TEntity> modelosEntity = RepositoryFactory.GetAll<TEntity>().Where(m => m.NifCif == empresaLaboral.Empresa.NifCif && m.Ejercicio == ejercicio).ToList();

            IList<TDto> modelosDto = (modelosEntity == null || modelosEntity.Count() == 0) ? new List<TDto>() : modelosEntity.ProjectedAsCollection<TEntity, TDto>(this.TypeAdapter);

            if (modelosCalculadosDto != null)
            {
                foreach (var per in periodos)
                {
                    TDto m216 = modelosDto.Where(m => m.Periodo.Id == per.Id).FirstOrDefault();

                    if (m216 == null)
                    {
                        // First throws if the calculated list has no model for this period, so
                        // callers must supply one for every selected period that lacks a stored
                        // model.
                        TDto m216Calculado = modelosCalculadosDto.Where(m => m.Periodo.Id == per.Id).First();

                        TipoPeriodo perEntity = RepositoryFactory.GetById<TipoPeriodo>(per.Id);
                        // A new entity is built from the factory for the period and projected to a
                        // DTO. The calculated values are then copied onto it.
                        m216 = DeclaracionFactory.CreateModelo<TEntity>(perEntity).ProjectedAs<TDto>(this.TypeAdapter);

                        m216 = CopyPropertiesValuesModelo<TDto>(m216Calculado, m216);

                        // Only models with a positive C_01 or C_04 that carry an Estado not yet
                        // flagged CD are marked. The flag is stamped with the current local time.
                        if ((m216.C_01 > 0 || m216.C_04 > 0))
                        {
                            if (m216.Estado != null && !m216.Estado.CD)
                            {
                                m216.Estado.CD = true;
                                m216.Estado.CD_Fecha = DateTime.Now;

                                // A C_07 of zero or less marks the newly flagged model as
                                // negative.
                                if (m216.C_07 <= 0)
                                    m216.Negativa = true;
                            }
                        }

                        modelosDto.Add(m216);
                    }
                }
            }

            // Sorting by period Id puts stored and newly added models into one ordered list.
            IList<TDto> modelosTotal = modelosDto.OrderBy(m => m.Periodo.Id).ToList();

            return modelosTotal;
        }

        /// <summary>
        /// Builds one model per period key from the year's data. The company's name and surnames,
        /// and the IBAN of its main centre, are applied when the models are created.
        /// </summary>
        public IList<TDto> GetModelo216Calculado<TDto, TEntity>(string nifCifEmpresa, int ejercicio, Type tipoPeriodo)
            where TDto : Modelo216Dto, new()
            where TEntity : Modelo216, new()
        {
            IList<TEntity> modelos = new List<TEntity>();

            EmpresaLaboralDto empresaLaboral = EmpresaLaboralService.GetEmpresaLaboralWithoutCentros(nifCifEmpresa, ejercicio);

            string nombreEmpresa = string.Empty;
            string apellidosEmpresa = string.Empty;
            GetNombreApellidosParaModelos(nifCifEmpresa, empresaLaboral, out nombreEmpresa, out apellidosEmpresa);

            Dictionary<string, TEntity> modelos216Dictionary = new Dictionary<string, TEntity>();

            //Dictionary para registros C_1 y C_4
            Dictionary<string, IList<string>> c01Dictionary = new Dictionary<string, IList<string>>();
            // Both maps are keyed by period. The size of each list later becomes C_01 or C_04 for
            // that period.
            Dictionary<string, IList<string>> c04Dictionary = new Dictionary<string, IList<string>>();


            // The model map is filled before any data is read. Every entry it holds ends up in the
            // result, whether or not any accumulation or invoice reached it.
            InicializarModelosDictionary<TEntity>(modelos216Dictionary, ejercicio, nifCifEmpresa, nombreEmpresa, apellidosEmpresa, empresaLaboral.IBAN_MainCentro, tipoPeriodo);

            TEntity modelo = null;

            IList<IGrouping<int, Domain.Entities.Trabajadores.AcumuladoIRPF>> acumulados = null;
            IList<IGrouping<int, Domain.Entities.Profesionales.FacturaProfesional>> facturas = null;

            //Acumulado IRPF y facturas
            IList<Domain.Entities.Trabajadores.AcumuladoIRPF> acumuladosIRPF = null;
            IList<Domain.Entities.Profesionales.FacturaProfesional> facturasProfesionales = null;

            // Months 1 to 12 are requested, covering the whole year.
            GetAcumuladosIRPFNominaFacturas(GetAgenciaTributaria<TDto>(), nifCifEmpresa, ejercicio, out acumuladosIRPF, out facturasProfesionales, 1, 12, true, false);

            if (acumuladosIRPF != null && acumuladosIRPF.Count() > 0)
            {
                // Each month is mapped to a period key. Several months that share a key accumulate
                // into the same model.
                acumulados = acumuladosIRPF.OrderBy(x => x.Mes).GroupBy(x => x.Mes).ToList();

                foreach (var grupo in acumulados)
                {
                    string keyPeriodo = ObtenerClavePeriodo(grupo.Key, tipoPeriodo);
                    modelo = GetModeloDictionary<TEntity>(modelos216Dictionary, keyPeriodo);

                    foreach (var acumuladoIRPF in grupo.ToList())
                    {
                        CalcularDatosModelo216(c01Dictionary, c04Dictionary, modelo, keyPeriodo, acumuladoIRPF, null);
                    }
                }
            }

            if (facturasProfesionales != null && facturasProfesionales.Count() > 0)
            {
                // Invoices are grouped by the month number of FechaLiquidacion only; the year of
                // that date plays no part in the grouping.
                facturas = facturasProfesionales.OrderBy(x => x.FechaLiquidacion.Month).GroupBy(x => x.FechaLiquidacion.Month).ToList();

                foreach (var grupo in facturas)
                {
                    string keyPeriodo = ObtenerClavePeriodo(grupo.Key, tipoPeriodo);
                    modelo = GetModeloDictionary<TEntity>(modelos216Dictionary, keyPeriodo);

                    foreach (var factura in grupo.ToList())
                    {
                        // Invoices use the same calculation as accumulations, with the
                        // accumulation argument set to null.
                        CalcularDatosModelo216(c01Dictionary, c04Dictionary, modelo, keyPeriodo, null, factura);
                    }
                }
            }

            // Counts are assigned only after both loops, because accumulations and invoices both
            // add to the same per-period lists.
            AsignarNumeroRentas<TEntity>(modelos216Dictionary, c01Dictionary, c04Dictionary);

            // The result follows the map's enumeration order; unlike GetModelo216Declarado, this
            // method does not sort.
            foreach (var item in modelos216Dictionary)
            {
                modelos.Add(item.Value);
            }

            IList<TDto> resultado = modelos.ProjectedAsCollection<TEntity, TDto>(this.TypeAdapter);

            return resultado;
        }

        /// <summary>
        /// Overwrites C_01 and C_04 on every model with the size of its key's list, or 0 when the
        /// key is absent. For example, a key with three entries in c01Dictionary and none in
        /// c04Dictionary gets C_01 = 3 and C_04 = 0. Entries are counted as they are, without
        /// removing duplicates.
        /// </summary>
        private void AsignarNumeroRentas<TEntity>(Dictionary<string, TEntity> modelos216Dictionary, Dictionary<string, IList<string>> c01Dictionary, Dictionary<string, IList<string>> c04Dictionary)
                where TEntity : Modelo216
        {
            foreach (var item in modelos216Dictionary)
            {
                TEntity modelo = item.Value;

                modelo.C_01 = (c01Dictionary.ContainsKey(item.Key)) ? c01Dictionary[item.Key].Count() : 0;

                modelo.C_04 = (c04Dictionary.ContainsKey(item.Key)) ? c04Dictionary[item.Key].Count() : 0;
            }
        }
        #endregion
    }
}
