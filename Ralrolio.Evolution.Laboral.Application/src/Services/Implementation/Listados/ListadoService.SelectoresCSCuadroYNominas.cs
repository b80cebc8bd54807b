/*
 * Static, stateless predicates and selectors for this part of ListadoService, each a one-line
 * function over a domain entity or DTO whose shape fits a LINQ delegate. They fall into four
 * regions: picking contribution-table rows by concept name, reading company, centre and worker
 * codes from payslips and arrears, reading domicile, extension and record data, and summing net
 * pay amounts. No field or shared state is touched, so call order does not matter; several
 * numbered variants, such as EsCosteDiario1 to EsCosteDiario6 or GetCodigoCentro1 to
 * GetCodigoCentro5, have identical bodies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Parametros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Domicilio = Ralrolio.Evolution.Domain.Entities.Empresas.Domicilio;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        #region cuadros de cotización

        /// <summary>
        /// Contribution-table rows are identified only by the exact text of NombreCS; string == is
        /// ordinal, so case, accents and spacing must match character for character or the row is
        /// not selected.
        /// </summary>
        private static bool EsBonificacionGarantiaJuvenil(ListadoCSCuadroDto x)
        {
            return x.NombreCS == "Bonif. Garantía Juvenil";
        }

        private static bool EsReduccionSea(ListadoCSCuadroDto x)
        {
            return x.NombreCS == "Reduccion SEA";
        }

        private static bool EsFormacionPresencial(ListadoCSCuadroDto x)
        {
            return x.NombreCS == "Formación Presencial";
        }

        private static bool EsFormacionDistancia(ListadoCSCuadroDto x)
        {
            return x.NombreCS == "Formación a Distancia";
        }

        private static bool EsFormacionTutoria(ListadoCSCuadroDto x)
        {
            return x.NombreCS == "Formación Tutoría";
        }

        private static bool EsFormacionContinua(ListadoCSCuadroDto x)
        {
            return x.NombreCS == "Formación Continua";
        }

        private static bool EsRecargo(ListadoCSCuadroDto x)
        {
            return x.NombreCS == "Recargo";
        }

        /// <summary>
        /// Every EsCosteDiario variant tests the same literal, so any of them selects the same
        /// rows; changing one does not change the others.
        /// </summary>
        private static bool EsCosteDiario1(ListadoCSCuadroDto x)
        {
            return x.NombreCS == "Coste Diario";
        }

        private static bool EsCosteDiario2(ListadoCSCuadroDto x)
        {
            return x.NombreCS == "Coste Diario";
        }

        private static bool EsCosteDiario3(ListadoCSCuadroDto x)
        {
            return x.NombreCS == "Coste Diario";
        }

        private static bool EsCosteDiario4(ListadoCSCuadroDto x)
        {
            return x.NombreCS == "Coste Diario";
        }

        private static bool EsCosteDiario5(ListadoCSCuadroDto x)
        {
            return x.NombreCS == "Coste Diario";
        }

        private static bool EsCosteDiario6(ListadoCSCuadroDto x)
        {
            return x.NombreCS == "Coste Diario";
        }

        /// <summary>
        /// "Coste Hora Devengada" is a separate literal, so rows for the hourly cost never satisfy
        /// the Coste Diario predicates.
        /// </summary>
        private static bool EsCosteHoraDevengada(ListadoCSCuadroDto x)
        {
            return x.NombreCS == "Coste Hora Devengada";
        }

        #endregion

        #region nóminas y atrasos

        /// <summary>
        /// Returns the salary start date as a non-nullable DateTime, which is usable directly as an
        /// ordering key.
        /// </summary>
        private static DateTime GetFechaInicioSueldo(Sueldo x)
        {
            return x.FechaInicio;
        }

        private static string GetCodigoCentro1(Centro x)
        {
            return x.Codigo;
        }

        /// <summary>
        /// Reads through the Empresa navigation property, so an Atraso whose Empresa is not loaded
        /// or is null throws NullReferenceException rather than returning an empty code.
        /// </summary>
        private static string GetCodigoEmpresaAtraso1(Atraso x)
        {
            return x.Empresa.Codigo;
        }

        /// <summary>
        /// The centre code comes from a scalar column on Atraso itself, unlike company and worker
        /// codes, which go through navigation properties.
        /// </summary>
        private static string GetCodigoCentroAtraso1(Atraso x)
        {
            return x.CodigoCentro;
        }

        private static string GetCodigoTrabajadorAtraso1(Atraso x)
        {
            return x.Trabajador.CodigoTrabajador;
        }

        /// <summary>
        /// Mutates the DTO in place and returns nothing, so it only has an effect when applied to
        /// each element, for example in a loop or ForEach, not as a projection.
        /// </summary>
        private static void MarcarRefundirNominas1(NominaDto x)
        {
            x.RefundirNominas = true;
        }

        /// <summary>
        /// Company, centre and worker code selectors over NominaDto read already-flattened string
        /// fields, so no navigation is involved and null codes pass through unchanged.
        /// </summary>
        private static string GetCodigoEmpresaNominaDto(NominaDto x)
        {
            return x.CodigoEmpresa;
        }

        private static string GetCodigoCentroTrabajoNominaDto(NominaDto x)
        {
            return x.CodigoCentroTrabajo;
        }

        private static string GetCodigoTrabajadorNominaDto(NominaDto x)
        {
            return x.CodigoTrabajador;
        }

        private static DateTime GetFechaInicioNominaDto1(NominaDto x)
        {
            return x.FechaInicio;
        }

        private static string GetCodigoCentro2(Centro x)
        {
            return x.Codigo;
        }

        private static string GetCodigoEmpresaAtraso2(Atraso x)
        {
            return x.Empresa.Codigo;
        }

        private static string GetCodigoCentroAtraso2(Atraso x)
        {
            return x.CodigoCentro;
        }

        private static string GetCodigoTrabajadorAtraso2(Atraso x)
        {
            return x.Trabajador.CodigoTrabajador;
        }

        private static void MarcarRefundirNominas2(NominaDto x)
        {
            x.RefundirNominas = true;
        }

        private static DateTime GetFechaInicioNominaDto2(NominaDto x)
        {
            return x.FechaInicio;
        }

        /// <summary>
        /// Same key as the Atraso selectors but read from a Nomina, so payslips and arrears can be
        /// matched on the same company, centre and worker codes.
        /// </summary>
        private static string GetCodigoEmpresaNomina1(Nomina x)
        {
            return x.Empresa.Codigo;
        }

        private static string GetCodigoCentroNomina1(Nomina x)
        {
            return x.CodigoCentro;
        }

        private static string GetCodigoTrabajadorNomina1(Nomina x)
        {
            return x.Trabajador.CodigoTrabajador;
        }

        private static string GetCodigoEmpresaNomina2(Nomina x)
        {
            return x.Empresa.Codigo;
        }

        private static string GetCodigoCentroNomina2(Nomina x)
        {
            return x.CodigoCentro;
        }

        /// <summary>
        /// Second surname, surname and first name selectors read through Trabajador; ordering by
        /// them in sequence gives an alphabetical listing by full name.
        /// </summary>
        private static string GetSegundoApellidoNomina(Nomina x)
        {
            return x.Trabajador.SegundoApellido;
        }

        private static string GetApellidoNomina(Nomina x)
        {
            return x.Trabajador.Apellido;
        }

        private static string GetNombreNomina(Nomina x)
        {
            return x.Trabajador.Nombre;
        }

        private static string GetCodigoEmpresaNomina3(Nomina x)
        {
            return x.Empresa.Codigo;
        }

        private static string GetCodigoCentroNomina3(Nomina x)
        {
            return x.CodigoCentro;
        }

        /// <summary>
        /// Gives the worker record's department code, or "" when there is none, so callers can sort
        /// or group without null checks.
        /// </summary>
        private static string GetCodigoDepartamentoNomina(Nomina x)
        {
            // Both a null collection and an empty one yield "", which keeps the FirstOrDefault
            // below from running on an empty sequence.
            if (x.Ficha.Departamentos == null || x.Ficha.Departamentos.Count <= 0)
                return "";

            // Only the first entry in the collection's enumeration order is used; with several
            // departments the others are ignored.
            var departamento = x.Ficha.Departamentos.FirstOrDefault().Departamento;
            // An entry with no linked Departamento also yields "" rather than null.
            return departamento != null ? departamento.Codigo : "";
        }

        private static string GetCodigoTrabajadorNomina2(Nomina x)
        {
            return x.Trabajador.CodigoTrabajador;
        }

        private static string GetCodigoCentro3(Centro x)
        {
            return x.Codigo;
        }

        #endregion

        #region fichas

        /// <summary>
        /// StartsWith(string) compares by the current culture and accepts any longer description,
        /// for example "Social" followed by more text; both domicile predicates throw if
        /// DomicilioSocial or its Descripcion is null.
        /// </summary>
        private static bool EmpiezaPorDomicilioSocial(Domicilio d)
        {
            return d.DomicilioSocial.Descripcion.StartsWith("Social");
        }

        /// <summary>
        /// Equals(string) is an ordinal exact match, so unlike the predicate above it accepts only
        /// the bare word "Social".
        /// </summary>
        private static bool EsDomicilioSocial(Domicilio d)
        {
            return d.DomicilioSocial.Descripcion.Equals("Social");
        }

        /// <summary>
        /// Vencimiento is nullable; ordering by it in LINQ to Objects puts extensions with no
        /// expiry date first.
        /// </summary>
        private static DateTime? GetVencimientoProrroga1(ProrrogaContrato h)
        {
            return h.Vencimiento;
        }

        private static DateTime? GetVencimientoProrroga2(ProrrogaContrato h)
        {
            return h.Vencimiento;
        }

        private static string GetCodigoCentro4(Centro x)
        {
            return x.Codigo;
        }

        /// <summary>
        /// Returns the owning company id of a centre DTO, suitable as a grouping key that splits
        /// centres per company.
        /// </summary>
        private static int GetIdEmpresaCentroListado(CentroListadoDto x)
        {
            return x.IdEmpresa;
        }

        /// <summary>
        /// Returns the record's variation collection as is, typically flattened with SelectMany
        /// across several records.
        /// </summary>
        private static IEnumerable<VariacionBase> GetVariacionesFicha(Ficha x)
        {
            return x.Variaciones;
        }

        /// <summary>
        /// True only for extra-pay receipts flagged to be issued separately.
        /// </summary>
        private static bool EsReciboSeparado(ReciboPagaExtra x)
        {
            return x.ReciboSeparado;
        }

        private static DateTime GetFechaInicioNominaDto3(NominaDto x)
        {
            return x.FechaInicio;
        }

        /// <summary>
        /// Builds a year-month key by plain concatenation without zero padding: year 2000, month 3
        /// gives "20003", and month 11 gives "200011".
        /// </summary>
        private static string GetClaveMesNominaDto(NominaDto x)
        {
            return x.FechaInicio.Year.ToString() + x.FechaInicio.Month.ToString();
        }

        /// <summary>
        /// Together with GetListaGrupoNominas it turns a grouping into its key and a materialised
        /// list, for example as the two selectors of ToDictionary.
        /// </summary>
        private static string GetClaveGrupoNominas(IGrouping<string, NominaDto> x)
        {
            return x.Key;
        }

        private static List<NominaDto> GetListaGrupoNominas(IGrouping<string, NominaDto> x)
        {
            return x.ToList();
        }

        private static string GetCodigoCentro5(Centro x)
        {
            return x.Codigo;
        }

        /// <summary>
        /// System.Tuple compares by value, so records with equal Id and Numero produce equal keys
        /// in dictionaries, Distinct or GroupBy.
        /// </summary>
        private static Tuple<int, int> GetIdNumeroFicha(Ficha item)
        {
            return new Tuple<int, int>(item.Id, item.Numero);
        }

        private static int GetIdCentroListado1(CentroListadoDto c)
        {
            return c.Id;
        }

        private static int GetIdCentroListado2(CentroListadoDto c)
        {
            return c.Id;
        }

        private static int GetIdCentroListado3(CentroListadoDto c)
        {
            return c.Id;
        }

        #endregion

        #region importes

        /// <summary>
        /// Exposes the settlements of a DatosLiquidacion so they can be flattened before filtering
        /// and summing net pay.
        /// </summary>
        private static IEnumerable<Liquidacion> GetLiquidaciones1(DatosLiquidacion x)
        {
            return x.Liquidaciones;
        }

        /// <summary>
        /// Strictly greater than zero: settlements with zero or negative net pay are excluded, so
        /// they neither count nor add to totals.
        /// </summary>
        private static bool TieneLiquidoPercibirLiquidacion1(Liquidacion x)
        {
            return x.LiquidoPercibir > 0m;
        }

        private static decimal GetLiquidoPercibirLiquidacion1(Liquidacion x)
        {
            return x.LiquidoPercibir;
        }

        /// <summary>
        /// Arrears are reached both from DatosAtraso and from Bonus, so net pay can be summed from
        /// either source with the matching LiquidoPercibir selector.
        /// </summary>
        private static IEnumerable<Atraso> GetAtrasosDatosAtraso1(DatosAtraso x)
        {
            return x.Atrasos;
        }

        private static decimal GetLiquidoPercibirAtraso1(Atraso x)
        {
            return x.LiquidoPercibir;
        }

        private static IEnumerable<Atraso> GetAtrasosBonus1(Bonus x)
        {
            return x.Atrasos;
        }

        private static decimal GetLiquidoPercibirAtraso2(Atraso x)
        {
            return x.LiquidoPercibir;
        }

        /// <summary>
        /// A payment account counts as having an amount if any one of the three conditions holds;
        /// if Importe is a nullable decimal, a null value compares false, so only ImporteFijo or
        /// Excesos can qualify it.
        /// </summary>
        private static bool TieneImporteCCCPago1(DatosCCCPago d)
        {
            return d.Importe > 0m || d.ImporteFijo > 0m || d.Excesos;
        }

        /// <summary>
        /// Returns the variable amount as decimal?, so Sum over these values skips nulls, and a
        /// fixed amount or an excess flag alone adds nothing to it.
        /// </summary>
        private static decimal? GetImporteCCCPago1(DatosCCCPago d)
        {
            return d.Importe;
        }

        private static bool TieneImporteCCCPago2(DatosCCCPago d)
        {
            return d.Importe > 0m || d.ImporteFijo > 0m || d.Excesos;
        }

        private static decimal? GetImporteCCCPago2(DatosCCCPago d)
        {
            return d.Importe;
        }

        private static IEnumerable<Liquidacion> GetLiquidaciones2(DatosLiquidacion x)
        {
            return x.Liquidaciones;
        }

        private static bool TieneLiquidoPercibirLiquidacion2(Liquidacion x)
        {
            return x.LiquidoPercibir > 0m;
        }

        private static decimal GetLiquidoPercibirLiquidacion2(Liquidacion x)
        {
            return x.LiquidoPercibir;
        }

        private static IEnumerable<Atraso> GetAtrasosDatosAtraso2(DatosAtraso x)
        {
            return x.Atrasos;
        }

        private static decimal GetLiquidoPercibirAtraso3(Atraso x)
        {
            return x.LiquidoPercibir;
        }

        /// <summary>
        /// Extra-pay receipts contribute net pay with no positive-amount filter in this selector,
        /// unlike the settlement predicate.
        /// </summary>
        private static decimal GetLiquidoPercibirReciboPagaExtra(ReciboPagaExtra x)
        {
            return x.LiquidoPercibir;
        }

        private static IEnumerable<Atraso> GetAtrasosBonus2(Bonus x)
        {
            return x.Atrasos;
        }

        private static decimal GetLiquidoPercibirAtraso4(Atraso x)
        {
            return x.LiquidoPercibir;
        }

        private static bool TieneImporteCCCPago3(DatosCCCPago x)
        {
            return x.Importe > 0m || x.ImporteFijo > 0m || x.Excesos;
        }

        private static decimal? GetImporteCCCPago3(DatosCCCPago d)
        {
            return d.Importe;
        }

        /// <summary>
        /// Projects the department id from a worker-department row, for example to collect the ids
        /// of the departments shown in a listing.
        /// </summary>
        private static int GetIdDepartamentoTrabajador(DepartamentoTrabajadorListDto r)
        {
            return r.IdDepartamento;
        }

        #endregion
    }
}
