/*
 * Builds the annual withholding returns 190, 296 and 345 from a company's payroll IRPF
 * accumulations and its professionals' invoices, and finds and prints returns already stored.
 * GetAcumuladosIRPFNominaFacturas supplies the rows for one year, agency and residency, after
 * which the 190 and 296 builders merge rows into records in a dictionary keyed by perceptor NIF,
 * key and subkey, plus the accrual year or the nature. CalcularRegistroTipo1 fills the return from
 * the company before any record is built, and CalcularRegistroTipo2 fills each record from the
 * shared instance found under its key. Stored returns are found by building the entity type name
 * from the form name and comparing it with each row's real type.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Entity.Core.Objects;
using System.Linq;
using System.Reflection;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Application.Dto.Declaraciones;
using Ralrolio.Evolution.Domain.Entities.Declaraciones;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Profesionales;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores
{
    public partial class DeclaracionService : BaseService<Declaracion, DeclaracionDto>, IDeclaracionService
    {
        #region "Calculo de los Modelos 190, 296 y 345"

        /// <summary>
        /// The annual summary of the company's withholdings: one record a perceptor, key, subkey and
        /// accrual year, from the year's payroll IRPF accumulations (the worker's own key, the back
        /// pay of the two previous years, allowances L01, dismissal L05, other L, prizes K01 and
        /// image rights I01) and the resident professionals' invoices. Records with no amount are left out.
        /// </summary>
        public TDto GetModelo190Calculado<TDto, TEntity>(string nifCifEmpresa, int ejercicio, bool incluirEmpleadosHogar = false)
            where TDto : Modelo190Dto, new()
            where TEntity : Modelo190, new()
        {
            TDto modelo = new TDto();
            CalcularRegistroTipo1(ejercicio, modelo, EmpresaLaboralService.GetEmpresaLaboralWithoutCentros(nifCifEmpresa, ejercicio));

            IList<AcumuladoIRPF> acumulados;
            IList<FacturaProfesional> facturas;
            // Months 1 to 12 and false for noResidentes: the 190 takes only resident workers and
            // resident professionals of the agency tied to TDto.
            GetAcumuladosIRPFNominaFacturas(GetAgenciaTributaria<TDto>(), nifCifEmpresa, ejercicio, out acumulados, out facturas, 1, 12, false, incluirEmpleadosHogar);

            // Several rows with the same key, such as a worker's monthly accumulations, share one
            // record here instead of producing one record each.
            var registros = new Dictionary<string, RegistroModeloDto>();
            foreach (var acumulado in acumulados)
            {
                // The loading step keeps only accumulations whose record with this Id has
                // DatosIrpf, so ficha and its IRPF data are set here.
                var ficha = acumulado.Trabajador.Fichas.FirstOrDefault(f => f.Id == acumulado.IdFicha);
                // A missing key or subkey code becomes an empty segment in the dictionary key, so
                // a worker with key A and no subkey gets "NIF|A||".
                string clave = ficha.DatosIrpf.ClavePercepcionIrpf?.Codigo;
                string subclave = ficha.DatosIrpf.SubClavePercepcionIrpf?.Codigo;
                if (!acumulado.NoDeclarar190)
                {
                    // Each origin makes or reuses the record of its own key and subkey, so when a
                    // worker's own key is L with subkey 01, the Trabajador and ClaveL_01 origins
                    // fall into one record.
                    AddRegistro190(ejercicio, registros, acumulado, ficha, null, OrigenRegistro.Trabajador, clave, subclave);
                    AddRegistro190(ejercicio, registros, acumulado, ficha, null, OrigenRegistro.ClaveL_01, "L", "01");
                    AddRegistro190(ejercicio, registros, acumulado, ficha, null, OrigenRegistro.ClaveL_05, "L", "05");
                    // With no subkey set for other pay, the record is keyed "NIF|L||".
                    AddRegistro190(ejercicio, registros, acumulado, ficha, null, OrigenRegistro.ClaveL_OtrasRetribuciones, "L", acumulado.OtrasRetribucionesImporteSubclaveClaveL?.Codigo);
                    AddRegistro190(ejercicio, registros, acumulado, ficha, null, OrigenRegistro.ClaveK_01, "K", "01");
                    AddRegistro190(ejercicio, registros, acumulado, ficha, null, OrigenRegistro.ClaveI_01, "I", "01");
                }
                // Back pay keeps the worker's key and subkey but its key ends in the accrual year:
                // declaring 2023 gives "NIF|A||2022" for the first year back and "NIF|A||2021" for
                // the second, apart from the current "NIF|A||".
                if (!acumulado.NoDeclarar190Atraso_1)
                    AddRegistro190(ejercicio, registros, acumulado, ficha, null, OrigenRegistro.TrabajadorAtraso_1, clave, subclave);
                if (!acumulado.NoDeclarar190Atraso_2)
                    AddRegistro190(ejercicio, registros, acumulado, ficha, null, OrigenRegistro.TrabajadorAtraso_2, clave, subclave);
            }
            // Invoices pass no accumulation, so the key uses the professional's NIF and ends with
            // an empty accrual year.
            foreach (var factura in facturas)
                AddRegistro190(ejercicio, registros, null, null, factura, OrigenRegistro.Profesional, factura.ClavePercepcionIrpf?.Codigo, factura.SubClavePercepcionIrpf?.Codigo);

            // Origins are added for every worker whether or not they had any amount, so records
            // whose eight amounts all stay zero, such as a dismissal record for a worker with no
            // dismissal pay, are dropped here.
            modelo.Registros = new ObservableCollection<RegistroModeloDto>(registros.Values.Where(r =>
                r.Percepcion != 0 || r.Retenciones != 0 || r.Valoracion != 0 || r.IngresoACuenta != 0 || r.ILTPercepcion != 0 || r.ILTRetenciones != 0 || r.ILTValoracion != 0 || r.ILTIngresoACuenta != 0));
            return modelo;
        }

        /// <summary>
        /// Creates the record on the first call for a key and hands the same instance to
        /// CalcularRegistroTipo2 on every later call with that key.
        /// </summary>
        private void AddRegistro190(int ejercicio, Dictionary<string, RegistroModeloDto> registros, AcumuladoIRPF acumulado, Ficha ficha, FacturaProfesional factura, OrigenRegistro origen, string clave, string subclave)
        {
            // The NIF is the professional's when an invoice is given and the worker's otherwise;
            // the accrual year is empty except for back pay.
            string key = GetNIFPerceptor(acumulado, factura) + "|" + clave + "|" + subclave + "|" + GetEjercicioDevengo(ejercicio, acumulado, origen);
            if (!registros.ContainsKey(key))
                registros.Add(key, new RegistroModeloDto());
            CalcularRegistroTipo2(ejercicio, registros[key], acumulado, factura, ficha, origen, factura?.Profesional, clave, subclave);
        }

        /// <summary>
        /// The annual summary of the withholdings on non-residents: one record a perceptor, key,
        /// subkey and nature (cash and in kind apart), from the non-resident workers' accumulations
        /// and the non-resident professionals' invoices of the year.
        /// </summary>
        public TDto GetModelo296Calculado<TDto, TEntity>(string nifCifEmpresa, int ejercicio, bool incluirEmpleadosHogar = false)
            where TDto : Modelo296Dto, new()
            where TEntity : Modelo296, new()
        {
            TDto modelo = new TDto();
            CalcularRegistroTipo1(ejercicio, modelo, EmpresaLaboralService.GetEmpresaLaboralWithoutCentros(nifCifEmpresa, ejercicio));

            IList<AcumuladoIRPF> acumulados;
            IList<FacturaProfesional> facturas;
            // True for noResidentes: the 296 reads only non-resident workers and non-resident
            // professionals.
            GetAcumuladosIRPFNominaFacturas(GetAgenciaTributaria<TDto>(), nifCifEmpresa, ejercicio, out acumulados, out facturas, 1, 12, true, incluirEmpleadosHogar);

            var registros = new Dictionary<string, RegistroModeloDto>();
            // NoDeclarar296 drops the whole accumulation; there are no separate back-pay or L/K/I
            // records in this return.
            foreach (var acumulado in acumulados.Where(a => !a.NoDeclarar296))
            {
                var ficha = acumulado.Trabajador.Fichas.FirstOrDefault(f => f.Id == acumulado.IdFicha);
                string clave = ficha.DatosIrpf.ClavePercepcionIrpf?.Codigo;
                string subclave = ficha.DatosIrpf.SubClavePercepcionIrpf?.Codigo;
                // The nature ends the key, so a worker paid both in cash and in kind gets
                // "NIF|A||Dineraria" and "NIF|A||EnEspecie" as two records.
                foreach (var n in GetNaturalezas(GetNaturaleza(acumulado)))
                    CalcularRegistroTipo2(ejercicio, registros, acumulado.Trabajador.NifCif + "|" + clave + "|" + subclave + "|" + n, clave, subclave, acumulado, ficha, null, null, n, OrigenRegistro.Trabajador);
            }
            foreach (var factura in facturas)
            {
                string clave = factura.ClavePercepcionIrpf?.Codigo;
                string subclave = factura.SubClavePercepcionIrpf?.Codigo;
                foreach (var n in GetNaturalezas(factura.TipoFactura))
                    CalcularRegistroTipo2(ejercicio, registros, factura.Profesional.NifCif + "|" + clave + "|" + subclave + "|" + n, clave, subclave, null, null, factura, factura.Profesional, n, OrigenRegistro.Profesional);
            }

            // Unlike the 190, only the amount and the withholding decide whether a record is kept.
            modelo.Registros = new ObservableCollection<RegistroModeloDto>(registros.Values.Where(r => r.Percepcion != 0 || r.Retenciones != 0));
            return modelo;
        }

        /// <summary>
        /// Cash and in kind go to records of their own: both kinds stand for the two.
        /// </summary>
        private static IEnumerable<NaturalezaEnum> GetNaturalezas(NaturalezaEnum naturaleza)
        {
            // DinerariaEnEspecie yields Dineraria and EnEspecie; any other value yields itself
            // alone.
            return naturaleza == NaturalezaEnum.DinerariaEnEspecie ? new[] { NaturalezaEnum.Dineraria, NaturalezaEnum.EnEspecie } : new[] { naturaleza };
        }

        /// <summary>
        /// The company's contributions to its workers' pension plans in the year: one record a
        /// worker with the sum of AportacionEmpresaPlanesPensiones, and the plan named in the
        /// worker's work centre IRPF settings.
        /// </summary>
        public TDto GetModelo345Calculado<TDto>(string nifCifEmpresa, int ejercicio, bool incluirEmpleadosHogar = false) where TDto : Modelo345Dto, new()
        {
            TDto modelo = new TDto();
            EmpresaLaboralDto empresaLaboral = EmpresaLaboralService.GetEmpresaLaboralWithoutCentros(nifCifEmpresa, ejercicio);
            CalcularRegistroTipo1(ejercicio, modelo, empresaLaboral);
            // The representative NIF is filled only when the main centre has a representative who
            // signs IRPF returns; otherwise it is empty.
            modelo.NifCifRepresentante = empresaLaboral.Representante_MainCentro != null && empresaLaboral.Representante_MainCentro.FirmaIrpf ? empresaLaboral.Representante_MainCentro.NifCif.Safe().Trim() : string.Empty;

            IList<AcumuladoIRPF> acumulados;
            IList<FacturaProfesional> facturas;
            IList<AcumuladoIRPF> acumuladosNoResidentes;
            // The 345 gathers residents and non-residents alike, so it loads both sets of the same
            // agency and joins them below.
            GetAcumuladosIRPFNominaFacturas(GetAgenciaTributaria<TDto>(), nifCifEmpresa, ejercicio, out acumulados, out facturas, 1, 12, false, incluirEmpleadosHogar);
            GetAcumuladosIRPFNominaFacturas(GetAgenciaTributaria<TDto>(), nifCifEmpresa, ejercicio, out acumuladosNoResidentes, out facturas, 1, 12, true, incluirEmpleadosHogar);

            // Rows with a zero contribution are skipped and the rest are grouped by worker NIF:
            // 100 in March and 150 in June give one record with ImportePlan 250.
            foreach (var porTrabajador in acumulados.Concat(acumuladosNoResidentes).Where(a => a.AportacionEmpresaPlanesPensiones.Safe() != 0).GroupBy(a => a.Trabajador.NifCif))
            {
                // The name and the plan settings come from the first row of the group and its work
                // centre, even when later rows point at another record.
                var acumulado = porTrabajador.First();
                var ficha = acumulado.Trabajador.Fichas.FirstOrDefault(f => f.Id == acumulado.IdFicha);
                var configuracion = ficha?.DatosIdentificacion?.CentroTrabajo?.ConfiguracionIrpf;
                modelo.Registros.Add(new RegistroModeloDto
                {
                    NIF = acumulado.Trabajador.NifCif,
                    NombreCompleto = GetNombreCompletoPerceptor(acumulado, null),
                    ImportePlan = porTrabajador.Sum(a => a.AportacionEmpresaPlanesPensiones.Safe()),
                    DenominacionPlan = configuracion?.DenominacionPlanPensiones,
                    NumeroRegistroFondoPension = configuracion?.NumeroRegistroFondoPensiones,
                    NifFondoPension = configuracion?.NifEpsvFondoPensiones
                });
            }
            return modelo;
        }

        /// <summary>
        /// The 345 the company filed for the year, of the agency the DTO type stands for; null when none.
        /// </summary>
        public TDto GetModelo345Declarado<TDto>(string nifCifEmpresa, int ejercicio) where TDto : Modelo345Dto, new()
        {
            // The DTO's MapFrom attribute names the entity type, which selects the agency's
            // variant among the 345 rows of the company and year.
            Type tipoEntidad = typeof(TDto).GetCustomAttribute<MapFromAttribute>().SourceType;
            // The rows are loaded before the type test; GetObjectType removes the Entity Framework
            // proxy type, and IsAssignableFrom also accepts types derived from the mapped one.
            var entity = RepositoryFactory.GetAll<Modelo345>().Where(x => x.NifCif == nifCifEmpresa && x.Ejercicio == ejercicio).ToList()
                                          .FirstOrDefault(x => tipoEntidad.IsAssignableFrom(ObjectContext.GetObjectType(x.GetType())));
            return entity == null ? null : ((object)entity).ProjectedAs<TDto>(TypeAdapter);
        }

        #endregion

        #region Declaraciones guardadas

        /// <summary>
        /// The 111 of Bizkaia the company filed in the year of the given 190, one a period.
        /// </summary>
        public IList<Modelo111VizcayaDto> GetModelos111Vizcaya(Modelo190VizcayaDto modelo)
        {
            return RepositoryFactory.GetAll<Modelo111Vizcaya>().Where(x => x.NifCif == modelo.NifCif && x.Ejercicio == modelo.Ejercicio).ToList()
                                    .ProjectedAsCollection<Modelo111Vizcaya, Modelo111VizcayaDto>(TypeAdapter);
        }

        public Modelo111Dto GetModelo111Dto(string tipoModelo, string cifEmpresa, int ejercicio, string codigoPeriodo)
        {
            return GetDeclaracionGuardada(tipoModelo, cifEmpresa, ejercicio, codigoPeriodo) as Modelo111Dto;
        }

        public Modelo190Dto GetModelo190Dto(string tipoModelo, string cifEmpresa, int ejercicio, string codigoPeriodo)
        {
            // The 190 is annual, so the period code is not used and null lets a stored return of
            // any period match.
            return GetDeclaracionGuardada(tipoModelo, cifEmpresa, ejercicio, null) as Modelo190Dto;
        }

        public Modelo216Dto GetModelo216Dto(string tipoModelo, string cifEmpresa, int ejercicio, string codigoPeriodo)
        {
            return GetDeclaracionGuardada(tipoModelo, cifEmpresa, ejercicio, codigoPeriodo) as Modelo216Dto;
        }

        public Modelo296AEATDto GetModelo296Dto(string tipoModelo, string cifEmpresa, int ejercicio, string codigoPeriodo)
        {
            // The 296 is annual too, so the period is ignored here in the same way.
            return GetDeclaracionGuardada(tipoModelo, cifEmpresa, ejercicio, null) as Modelo296AEATDto;
        }

        /// <summary>
        /// The stored return of the kind the file extension names ("111", "216Navarra", "190Vizcaya"...:
        /// the form of the state agency when only the number is given) for the company, year and, for
        /// the periodic forms, period code; null when there is none.
        /// </summary>
        private DeclaracionDto GetDeclaracionGuardada(string tipoModelo, string cifEmpresa, int ejercicio, string codigoPeriodo)
        {
            // "111" becomes "Modelo111AEAT" and "111Vizcaya" becomes "Modelo111Vizcaya"; a name
            // with no such type in the Declaracion namespace returns null at once.
            Type tipoEntidad = typeof(Declaracion).Assembly.GetType(typeof(Declaracion).Namespace + ".Modelo" + tipoModelo + (tipoModelo.All(char.IsDigit) ? "AEAT" : string.Empty));
            if (tipoEntidad == null) return null;
            // Here the real type must match exactly, so a derived type is not accepted, unlike in
            // GetModelo345Declarado.
            var entity = RepositoryFactory.GetAll<Declaracion>().Where(x => x.NifCif == cifEmpresa && x.Ejercicio == ejercicio && (codigoPeriodo == null || x.Periodo.Codigo == codigoPeriodo)).ToList()
                                          .FirstOrDefault(x => ObjectContext.GetObjectType(x.GetType()) == tipoEntidad);
            return ProjectedAs(entity);
        }

        /// <summary>
        /// The PDF of the stored return a telematic file stands for, printed beside it, when the
        /// company uploads its returns to the advisor desk automatically; else empty.
        /// </summary>
        private string GetDeclaracionPdf(string tipoModelo, string cifEmpresa, int ejercicio, string codigoPeriodo, string pathDirectory)
        {
            EmpresaLaboralDto empresaLaboral = EmpresaLaboralService.GetEmpresaLaboralWithoutCentros(cifEmpresa, ejercicio);
            // A missing company, missing advisor desk settings or an upload that is not automatic
            // all return an empty string before any query.
            if (empresaLaboral == null || empresaLaboral.Empresa.ParametrizacionAsesorDesk == null || !empresaLaboral.Empresa.ParametrizacionAsesorDesk.UpModelosAutomatico)
                return string.Empty;

            // Only the 111 and 216 forms, including their regional variants such as "111Navarra",
            // are looked up by period.
            var declaracion = GetDeclaracionGuardada(tipoModelo, cifEmpresa, ejercicio, tipoModelo.StartsWith("111") || tipoModelo.StartsWith("216") ? codigoPeriodo : null);
            // The first matching type decides which printer runs; a stored return of another type
            // gives an empty string.
            if (declaracion is Modelo216Dto) return ImprimirModelo216((Modelo216Dto)declaracion, pathDirectory);
            if (declaracion is Modelo111Dto) return ImprimirModelo111((Modelo111Dto)declaracion, pathDirectory);
            if (declaracion is Modelo190Dto) return ImprimirModelo190((Modelo190Dto)declaracion, pathDirectory);
            if (declaracion is Modelo296AEATDto) return ImprimirModelo296((Modelo296Dto)declaracion, pathDirectory);
            return string.Empty;
        }

        #endregion

        #region Acumulados y facturas de un ejercicio

        /// <summary>
        /// The payroll IRPF accumulations (the visible ones, which point at their original) and the professionals' invoices of the company in the months
        /// mesDesde to mesHasta of the year (invoices by their settlement date) that the given agency
        /// receives (the work centre's IRPF agency; the state agency when none is set), of
        /// non-residents or of residents as noResidentes says. Household employees only with
        /// incluirEmpleadosHogar.
        /// </summary>
        private void GetAcumuladosIRPFNominaFacturas(EAgenciaTributariaPresentacionIrpf agencia, string nifCifEmpresa, int ejercicio,
                                                     out IList<AcumuladoIRPF> acumulados, out IList<FacturaProfesional> facturas,
                                                     int mesDesde, int mesHasta, bool noResidentes, bool incluirEmpleadosHogar)
        {
            // The first filter runs in the database; rows with a null IdOriginal are left out,
            // keeping only those that point at an original.
            acumulados = RepositoryFactory.GetAll<AcumuladoIRPF>()
                .Where(a => a.Trabajador.Empresa.Empresa.NifCif == nifCifEmpresa && a.Anyo == ejercicio && a.Mes >= mesDesde && a.Mes <= mesHasta && a.IdOriginal != null)
                .ToList()
                .Where(a =>
                {
                    var ficha = a.Trabajador.Fichas.FirstOrDefault(f => f.Id == a.IdFicha);
                    // Rows without a matching record or without IRPF data are dropped, as are rows
                    // of the other residency or of another agency.
                    return ficha != null && ficha.DatosIrpf != null && ficha.DatosIrpf.TrabajadorNoResidente == noResidentes
                           && GetAgenciaTributaria(ficha.DatosIdentificacion?.CentroTrabajo) == agencia
                           && (incluirEmpleadosHogar || a.Trabajador.RegimenEnumBases(ficha) != RegimenEnum.EmpleadosHogar);
                })
                .ToList();

            bool residente = !noResidentes;
            // Invoices are placed by settlement date, so an invoice settled in January counts in
            // January of that year, whatever its issue date.
            facturas = RepositoryFactory.GetAll<FacturaProfesional>()
                .Where(f => f.Empresa.NifCif == nifCifEmpresa && f.FechaLiquidacion.Year == ejercicio && f.FechaLiquidacion.Month >= mesDesde && f.FechaLiquidacion.Month <= mesHasta
                            && f.Profesional.Residente == residente)
                .ToList()
                .Where(f => GetAgenciaTributaria(f.Centro) == agencia)
                .ToList();
        }

        private static EAgenciaTributariaPresentacionIrpf GetAgenciaTributaria(Centro centro)
        {
            // No centre, no IRPF settings or no agency set all yield AEAT.
            var agencia = centro?.ConfiguracionIrpf?.AgenciaTributariaPresentacionIrpf;
            return agencia != null ? agencia.Value : EAgenciaTributariaPresentacionIrpf.AEAT;
        }

        #endregion
    }
}
