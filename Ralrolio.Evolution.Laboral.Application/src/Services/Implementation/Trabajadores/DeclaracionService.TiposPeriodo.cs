/*
 * Helpers for the partial declaration service. They translate period codes (quarters "1T" to "4T",
 * months "01" to "12") into start and end months and into the PeriodoMensual or PeriodoTrimestral
 * entity type. They also list the SEPA bank accounts and IRPF tax agencies of a company found by
 * NIF/CIF, and prepare dictionaries of declaration models keyed by period code.
 * InicializarModelosDictionary keys each model by the repository's Codigo, while
 * ObtenerClavePeriodo rebuilds a key from a month number. GetModeloDictionary finds a model only
 * when those two key formats agree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Evolution.Application.Dto.Bancos;
using Ralrolio.Evolution.Application.Dto.Declaraciones;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Domain.Entities.Bancos;
using Ralrolio.Evolution.Domain.Entities.Declaraciones;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Factories.Declaraciones;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores
{
    public partial class DeclaracionService : BaseService<Declaracion, DeclaracionDto>, IDeclaracionService
    {        
        #region Metodos privados

        /// <summary>
        /// Loads every PeriodoMensual entity and projects it to PeriodoMensualDto, then copies the
        /// items into a new List&lt;TipoPeriodoDto&gt;. The copy is needed because IList is
        /// invariant, so a list of the derived DTO cannot be returned directly as
        /// IList&lt;TipoPeriodoDto&gt;.
        /// </summary>
        public IList<TipoPeriodoDto> GetTiposPeriodoMensuales()
        {
            var tiposPeriodoMensual = RepositoryFactory.GetAll<PeriodoMensual>().ProjectedAsCollection<PeriodoMensualDto>(TypeAdapter);

            var result = new List<TipoPeriodoDto>();
            foreach (var item in tiposPeriodoMensual)
                result.Add(item);

            return result;
        }

        /// <summary>
        /// With no period given, returns the whole list for the type: the quarterly list only when
        /// tipoPeriodo is exactly typeof(PeriodoTrimestralDto), otherwise the monthly list. With a
        /// period given, returns a one-element list containing just that period.
        /// </summary>
        private IList<TipoPeriodoDto> GetTiposPeriodos(Type tipoPeriodo, TipoPeriodoDto periodo)
        {
            IList<TipoPeriodoDto> listado;

            if (periodo == null)
            {
                listado = tipoPeriodo == typeof(PeriodoTrimestralDto) ? GetTiposPeriodoTrimestrales() : GetTiposPeriodoMensuales();
            }
            else
            {
                listado = new List<TipoPeriodoDto>();
                listado.Add(periodo);
            }

            return listado;
        }

        /// <summary>
        /// Returns the first month of the period. For a quarter code it is the quarter's opening
        /// month, so "3T" gives 7; for a month code it is that month, so "05" gives 5. A null
        /// period or an unrecognised code gives 1, the start of the year.
        /// </summary>
        private int GetMesIniDeTipoPeriodo(TipoPeriodoDto periodo)
        {
            var mesIni = 1;
            if (periodo != null)
            {
                switch (periodo.Codigo)
                {
                    case "1T":
                        mesIni = 1;
                        break;
                    case "2T":
                        mesIni = 4;
                        break;
                    case "3T":
                        mesIni = 7;
                        break;
                    case "4T":
                        mesIni = 10;
                        break;

                    case "01":
                        mesIni = 01;
                        break;
                    case "02":
                        mesIni = 02;
                        break;
                    case "03":
                        mesIni = 03;
                        break;
                    case "04":
                        mesIni = 04;
                        break;
                    case "05":
                        mesIni = 05;
                        break;
                    case "06":
                        mesIni = 06;
                        break;
                    case "07":
                        mesIni = 07;
                        break;
                    case "08":
                        mesIni = 08;
                        break;
                    case "09":
                        mesIni = 09;
                        break;
                    case "10":
                        mesIni = 10;
                        break;
                    case "11":
                        mesIni = 11;
                        break;
                    case "12":
                        mesIni = 12;
                        break;
                }
            }
            return mesIni;
        }

        /// <summary>
        /// Mirror of GetMesIniDeTipoPeriodo that returns the last month of the period, so "3T"
        /// gives 9 and "05" gives 5. A null period or an unrecognised code gives 12. Used together,
        /// a null period therefore spans the whole year, months 1 to 12.
        /// </summary>
        private int GetMesFinDeTipoPeriodo(TipoPeriodoDto periodo)
        {
            var mesFin = 12;
            if (periodo != null)
            {
                switch (periodo.Codigo)
                {
                    case "1T":
                        mesFin = 3;
                        break;
                    case "2T":
                        mesFin = 6;
                        break;
                    case "3T":                
                        mesFin = 9;
                        break;
                    case "4T":
                        mesFin = 12;
                        break;

                    case "01":
                        mesFin = 1;
                        break;
                    case "02":
                        mesFin = 2;
                        break;
                    case "03":
                        mesFin = 3;
                        break;
                    case "04":
                        mesFin = 4;
                        break;
                    case "05":
                        mesFin = 5;
                        break;
                    case "06":
                        mesFin = 6;
                        break;
                    case "07":
                        mesFin = 7;
                        break;
                    case "08":
                        mesFin = 8;
                        break;
                    case "09":
                        mesFin = 9;
                        break;
                    case "10":
                        mesFin = 10;
                        break;
                    case "11":
                        mesFin = 11;
                        break;
                    case "12":
                        mesFin = 12;
                        break;
                }    
            }
            return mesFin;
        }


        /// <summary>
        /// Inverse of the month mapping: builds the period key that a given month falls into for
        /// the chosen entity type. Monthly pads the number to two digits, so 3 gives "03".
        /// Quarterly groups three months at a time, so 8 gives "3T".
        /// </summary>
        private string ObtenerClavePeriodo(int mes, Type tipoPeriodo)
        {
            if (typeof(PeriodoMensual) == tipoPeriodo)
            {
                return mes.ToString().PadLeft(2, '0');
            }
            else if (typeof(PeriodoTrimestral) == tipoPeriodo)
            {
                if (mes == 1 || mes == 2 || mes == 3)
                    return "1T";
                if (mes == 4 || mes == 5 || mes == 6)
                    return "2T";
                if (mes == 7 || mes == 8 || mes == 9)
                    return "3T";
                if (mes == 10 || mes == 11 || mes == 12)
                    return "4T";
            }
            // Reached for any type other than the two period entities, and for quarterly months
            // outside 1 to 12. Both fall back to the padded month number, so a month of 13 gives
            // "13".
            return mes.ToString().PadLeft(2, '0');                
        }

        /// <summary>
        /// Classifies a period code as monthly or quarterly entity type; any other code also
        /// defaults to PeriodoMensual. tipoPeriodo must not be null, since Codigo is read without a
        /// check and a null would throw NullReferenceException.
        /// </summary>
        private Type GetTipoPeriodo(TipoPeriodoDto tipoPeriodo)
        {
            Type periodo;
            switch (tipoPeriodo.Codigo)
            {
                case "01":
                case "02":
                case "03":
                case "04":
                case "05":
                case "06":
                case "07":
                case "08":
                case "09":
                case "10":
                case "11":
                case "12":
                    periodo = typeof(PeriodoMensual);
                    break;
                case "1T":
                case "2T":
                case "3T":
                case "4T":
                    periodo = typeof(PeriodoTrimestral);
                    break;
                default:
                    periodo = typeof(PeriodoMensual);
                    break;
            }
            return periodo;
        }        
        #endregion           

        #region Cuentas IRPF.

        /// <summary>
        /// Finds the companies whose Empresa.NifCif matches and takes the bank accounts of each
        /// one's main centre only. It keeps accounts of type Sepa or SepaHaber and returns them as
        /// DTOs. When nothing matches, the empty list created first is returned rather than null.
        /// </summary>
        public IList<CuentaBancoDto> GetCuentasIRPF(string nifCif)
        {
            IList<CuentaBancoDto> cuentasBanco = new List<CuentaBancoDto>();

            IList<CuentaBanco> cuentasIRPF = RepositoryFactory.GetAll<EmpresaLaboral>()
                                                              .Where(el => el.Empresa.NifCif == nifCif)
                                                              .Select(el => el.MainCentro)
                                                              .SelectMany(m => m.CuentasBanco)
                                                              .Select(c => c)
                                                              .Where(c => (c.TipoCuenta == TipoCuentaBanco.Sepa) || (c.TipoCuenta == TipoCuentaBanco.SepaHaber))
                                                              .ToList();
            if (cuentasIRPF != null && cuentasIRPF.Count > 0)
            {
                // Collapses accounts that CuentaBancoComparer treats as equal, which matters when
                // several matching companies share an account, before projecting to DTOs.
                cuentasIRPF = cuentasIRPF.Distinct(new CuentaBancoComparer()).ToList();
                cuentasBanco = cuentasIRPF.ProjectedAsCollection<CuentaBancoDto>(TypeAdapter);
            }
            return cuentasBanco;
        }
        #endregion

        #region Agencias Tributarias IRPF.

        /// <summary>
        /// Returns the distinct tax agencies configured for IRPF across all centres of the company,
        /// main centre first. The result never comes back empty: AEAT is returned alone when the
        /// NIF/CIF is null or empty or when no centres are found.
        /// </summary>
        public IList<EAgenciaTributariaPresentacionIrpf> GetAgenciasTributariaParaCalcular(string nifCif)
        {
            IList<EAgenciaTributariaPresentacionIrpf> result = new List<EAgenciaTributariaPresentacionIrpf>();
            EAgenciaTributariaPresentacionIrpf agenciaEstatal = EAgenciaTributariaPresentacionIrpf.AEAT; // Estatal
            if (string.IsNullOrEmpty(nifCif))
            {
                result.Add(agenciaEstatal);
                return result;
            }

            var agenciasTributariaIRPF = RepositoryFactory.GetAll<EmpresaLaboral>()
                                                          .Where(x => x.Empresa.NifCif == nifCif)                                                              
                                                          .Select(x => new List<Centro> { x.MainCentro }.Concat(x.Centros))
                                                          .SelectMany(x => x)
                                                          .Select(y => y.ConfiguracionIrpf.AgenciaTributariaPresentacionIrpf)
                                                          .ToList();
            if (agenciasTributariaIRPF == null || agenciasTributariaIRPF.Count == 0)
            {
                result.Add(agenciaEstatal);
                return result;
            }

            // The agency setting is nullable. Duplicates are removed, then centres with no agency
            // are dropped and the values unwrapped, so [Navarra, null, Navarra] becomes [Navarra].
            result = agenciasTributariaIRPF.Distinct()
                                           .Where(x => x != null)
                                           .Select(x => x.Value)
                                           .ToList();
            // Covers the case where every centre had no agency set, so the filtered list is empty
            // and AEAT is used instead.
            if (result == null || result.Count == 0)
                result.Add(agenciaEstatal);


            return result;
        }
        #endregion
                
        #region Helper

        /// <summary>
        /// Maps a model DTO type to the agency that receives it. The plain 111, 190, 216 and 296
        /// models go to AEAT, and their Navarra variants go to Navarra. For Gipuzkoa, Bizkaia and
        /// Alava only the 111 and 190 variants are listed. Any type not listed falls back to AEAT.
        /// </summary>
        private EAgenciaTributariaPresentacionIrpf GetAgenciaTributaria<TDto>()
        {
            if (typeof(TDto) == typeof(Modelo111Dto) || typeof(TDto) == typeof(Modelo190Dto) ||
                typeof(TDto) == typeof(Modelo216Dto) || typeof(TDto) == typeof(Modelo296Dto))
                return EAgenciaTributariaPresentacionIrpf.AEAT; // Estatal
            else if (typeof(TDto) == typeof(Modelo111NavarraDto) || typeof(TDto) == typeof(Modelo190NavarraDto) ||
                     typeof(TDto) == typeof(Modelo216NavarraDto) || typeof(TDto) == typeof(Modelo296NavarraDto))
                return EAgenciaTributariaPresentacionIrpf.Navarra; // Navarra
            else if (typeof(TDto) == typeof(Modelo111GuipuzcoaDto) || typeof(TDto) == typeof(Modelo190GuipuzcoaDto))
                return EAgenciaTributariaPresentacionIrpf.Gipuzkoa;
            else if (typeof(TDto) == typeof(Modelo111VizcayaDto) || typeof(TDto) == typeof(Modelo190VizcayaDto))
                return EAgenciaTributariaPresentacionIrpf.Bizkaia;
            else if (typeof(TDto) == typeof(Modelo111AlavaDto) || typeof(TDto) == typeof(Modelo190AlavaDto))
                return EAgenciaTributariaPresentacionIrpf.Alava;

            return EAgenciaTributariaPresentacionIrpf.AEAT; // Estatal
        }

        /// <summary>
        /// Fills modelosDictionary with one new declaration per period of the requested type,
        /// created by DeclaracionFactory and keyed by the period's Codigo. Dictionary.Add throws
        /// ArgumentException on a key that is already present, so the dictionary must not already
        /// hold those codes. A tipoPeriodo that is neither period entity leaves the dictionary
        /// unchanged.
        /// </summary>
        private void InicializarModelosDictionary<TEntity>(Dictionary<string, TEntity> modelosDictionary, int ejercicio, string nifCifEmpresa, string nombre, string apellidos, string iban, Type tipoPeriodo) where TEntity : Declaracion, new()
        {
            // Loads every TipoPeriodo once. The branches below then keep only the subclass they
            // need with OfType, filtering the already-loaded list in memory.
            IList<TipoPeriodo> tiposPeriodo = RepositoryFactory.GetAll<TipoPeriodo>().ToList();

            if (typeof(PeriodoMensual) == tipoPeriodo)
            {
                IList<PeriodoMensual> periodos = tiposPeriodo.OfType<PeriodoMensual>().ToList();
                foreach (var tipo in periodos)
                {
                    TEntity modelo = DeclaracionFactory.CreateModelo<TEntity>(ejercicio, nifCifEmpresa, nombre, apellidos, iban, tipo);
                    modelosDictionary.Add(tipo.Codigo, modelo);
                }
            }
            else if (typeof(PeriodoTrimestral) == tipoPeriodo)
            {
                IList<PeriodoTrimestral> periodos = tiposPeriodo.OfType<PeriodoTrimestral>().ToList();
                foreach (var tipo in periodos)
                {
                    TEntity modelo = DeclaracionFactory.CreateModelo<TEntity>(ejercicio, nifCifEmpresa, nombre, apellidos, iban, tipo);
                    modelosDictionary.Add(tipo.Codigo, modelo);
                }

            }
        }

        /// <summary>
        /// Looks up the model for a period key, such as one built by ObtenerClavePeriodo. It
        /// returns null, the default for the reference type TEntity, when the key is absent instead
        /// of throwing, so callers must check the result.
        /// </summary>
        private TEntity GetModeloDictionary<TEntity>(Dictionary<string, TEntity> modelosDictionary, string key) where TEntity : Declaracion
        {
            TEntity modelo = default(TEntity);
            if (modelosDictionary.ContainsKey(key))
            {
                modelo = modelosDictionary[key];
            }
            return modelo;
        }


        #endregion

    }
}
