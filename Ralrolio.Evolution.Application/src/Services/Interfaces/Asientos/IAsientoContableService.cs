/*
 * Declares the accounting-entry service. It extends IBaseService, typed with AsientoContableDto
 * and AsientoContableListDto, with lookups per EmpresaDto (sub-accounts, journal types, cost
 * centres, references and concepts), searches over entries and postings, and factories for new
 * postings and accounts. Most members take the company as an argument, and the entry searches and
 * balance members also take an EjercicioFiscalDto, so callers need both before using them.
 */
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Domain;
using Ralrolio.Evolution.Application.Dto.Asientos;
using Ralrolio.Evolution.Application.Dto.Clientes;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Dto.Empresas.EjerciciosFiscales;
using Ralrolio.Evolution.Application.Dto.Listados;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Domain.Entities.Asientos;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using System.Collections.Generic;
using System.ComponentModel;
using System;

namespace Ralrolio.Evolution.Application.Services.Interfaces.Asientos
{
    /// <summary>
    /// Interfaz del servicio de la entidad AsientoContable
    /// </summary>
    [Description("Servicio de consulta de Asiento contable por número de asiento o código de cuenta")]
    public interface IAsientoContableService : IBaseService<AsientoContableDto, AsientoContableListDto>
    {
        IList<CuentaContableEmpresaDto> GetSubCuentas(EmpresaDto empresa);
        IList<EjercicioFiscalDto> GetEjerciciosFiscales();
        IList<TipoDiarioDto> GetTiposDiario(EmpresaDto empresa);
        IList<AsientoContableDto> GetAsientosContables(EmpresaDto empresa);
        IList<ApunteContableDto> GetApuntesContables(AsientoContableDto asiento);
        /// <summary>
        /// Overload keyed by company and account instead of by entry, returning the
        /// ApunteContableListadoDto listing shape; both date bounds are DateTime?, so either can be
        /// passed as null.
        /// </summary>
        IList<ApunteContableListadoDto> GetApuntesContables(EmpresaDto empresa, CuentaContableEmpresaDto cuentaContable, DateTime? fechaDesde, DateTime? fechaHasta);
        IList<CentroDeCosteDto> GetCentrosDeCoste(EmpresaDto empresa);
        IList<AsientoContableListDto> GetAllByEmpresa(EmpresaDto empresa);
        IList<AsientoContableListDto> GetAllByEmpresaAnidado(EmpresaDto empresa);
        IList<ReferenciaApunteContableDto> GetReferencias(EmpresaDto empresa);
        IList<ConceptoApunteContableDto> GetConceptos(EmpresaDto empresa);
        EjercicioFiscalDto GetEjercicioFiscal(DateTime Fecha);
        IList<CuentaContableEmpresaListDto> BuscarCuentaContable(string Codigo, EmpresaDto empresa);
        /// <summary>
        /// Here the entry-number and date bounds are non-nullable, so all four must be supplied;
        /// BuscarAsientosReducido takes the same arguments and returns the smaller
        /// AsientoContableReducidoListDto rows.
        /// </summary>
        IList<AsientoContableListDto> BuscarAsientos(EmpresaDto empresa, EjercicioFiscalDto ejercicio, int asientoDesde, int asientHasta, DateTime fechaDesde, DateTime fechaHasta);
        IList<AsientoContableReducidoListDto> BuscarAsientosReducido(EmpresaDto empresa, EjercicioFiscalDto ejercicio, int asientoDesde, int asientoHasta, DateTime fechaDesde, DateTime fechaHasta);
        /// <summary>
        /// The only member here that returns a domain type, AsientoContable, rather than a DTO.
        /// </summary>
        AsientoContable PublicEntityFromDto(AsientoContableDto asiento);
        ApunteContableDto NewApunteContable();
        CuentaContableEmpresaListDto NewCuentaContable(EmpresaDto empresa);
        CuentaContableEmpresaDto CuentaContableListToDto(EmpresaDto empresa, CuentaContableEmpresaListDto cuentaContable);
        double GetSaldoDeSubcuenta(CuentaContableEmpresaListDto subcuenta, EjercicioFiscalDto ejercicio);
        /// <summary>
        /// An entry number on its own does not pick an entry; the company and fiscal year are
        /// required as well.
        /// </summary>
        AsientoContableDto GetAsientoContableByNumeroAsiento(int numeroAsiento, EmpresaDto empresa, EjercicioFiscalDto ejercicio);
        AsientoContableDto GetAsientoContableOfApunte(ApunteContableDto apunte);
        int CalculaSiguienteNumeroAsiento(EmpresaDto empresa);
        CuentaContableEmpresaListDto GetCuentaContableByCodeSubcuenta(string Subcuenta, EmpresaDto empresa);
        CuentaContableEmpresaDto GetCuentaContableById(int id);
        TipoDiarioDto GetLastTipoDiario(EmpresaDto empresa);
        string FormatCuentaContable(string codigo, EmpresaDto empresa);
        AsientoContableDto CalcularSaldoDeSubcuentas(AsientoContableDto asiento, EjercicioFiscalDto ejercicio);
    }
}
