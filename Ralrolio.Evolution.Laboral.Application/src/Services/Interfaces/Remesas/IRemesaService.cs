/*
 * Declares the payroll remittance contract: building the list of workers to pay by transfer,
 * grouping them by date and bank account, producing the transfer file text and saving a
 * remittance. The same set of payment-kind flags (nominasDelPeriodo, pagasExtra,
 * embargosJudiciales, the two finiquito flags, atrasos, bonus, anticipos) reappears in several
 * members and picks which amounts are included. Their positions differ between members, so a
 * positional argument list cannot be copied from one call to another.
 */
using System;
using System.Collections.Generic;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Evolution.Application.Dto.Bancos;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Remesas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Remesas
{
    /// <summary>
    /// Remesas de pago de nóminas: los trabajadores y los importes que se pagan por transferencia,
    /// el fichero SEPA (norma 34) y las remesas guardadas.
    /// </summary>
    public interface IRemesaService : IBaseService<RemesaDto>
    {
        /// <summary>
        /// Returns a two-level grouping, first by a date and then by CuentaBancoDto, with a worker
        /// list at each leaf. empresa and centro default to null, and isXML defaults to false.
        /// </summary>
        Dictionary<DateTime, Dictionary<CuentaBancoDto, List<TrabajadorListadoDto>>> GetRemesas(DateTime periodo, IList<EmpresaLaboralListadoDto> empresas, EmpresaLaboralListadoDto empresa = null, CentroListadoDto centro = null, bool isXML = false);

        IList<RemesaDto> GetRemesas(DateTime periodo, int? empresaLaboralId = null);

        /// <summary>
        /// Regroups already saved RemesaDto records by date only, with no bank-account level,
        /// unlike the first overload.
        /// </summary>
        Dictionary<DateTime, List<TrabajadorListadoDto>> GetRemesas(IList<RemesaDto> remesas, EmpresaLaboralListadoDto empresaLaboral = null, CentroListadoDto centro = null, bool isXML = false);

        IList<RemesaDto> GetRemesasFiltradasPorUsuario();

        /// <summary>
        /// In this member utilizarCuentaBancoCentroTrabajador comes before bonus and anticipos,
        /// while GetTrabajadoresRemesa puts it after them.
        /// </summary>
        IList<TrabajadorListadoDto> GetTrabajadoresConNominasSEPA(IList<CentroListadoDto> centros, DateTime periodo, bool nominasDelPeriodo, bool pagasExtra, bool embargosJudiciales, bool finiquitosImportesNominas, bool finiquitosImportesLiquidacion, bool atrasos, bool utilizarCuentaBancoCentroTrabajador, bool bonus, bool anticipos, bool visualizarTrabajadoresConFechaDeBaja, MetodoPagoEnum metodoPago);

        /// <summary>
        /// Takes the candidate workers as its last argument and has neither
        /// visualizarTrabajadoresConFechaDeBaja nor a payment method.
        /// </summary>
        IList<TrabajadorListadoDto> GetTrabajadoresNoPagados(DateTime periodo, EmpresaLaboralListadoDto empresa, CuentaBancoDto cuenta, bool nominasDelPeriodo, bool pagasExtra, bool embargosJudiciales, bool finiquitosImportesNominas, bool finiquitosImportesLiquidacion, bool atrasos, bool bonus, bool anticipos, bool utilizarCuentaBancoCentroTrabajador, List<TrabajadorListadoDto> trabajadores);

        IList<TrabajadorListadoDto> GetTrabajadoresRemesa(DateTime periodo, EmpresaLaboralListadoDto empresa, CuentaBancoDto cuenta, bool nominasDelPeriodo, bool pagasExtra, bool embargosJudiciales, bool finiquitosImportesNominas, bool finiquitosImportesLiquidacion, bool atrasos, bool bonus, bool anticipos, bool utilizarCuentaBancoCentroTrabajador, bool visualizarTrabajadoresConFechaDeBaja, MetodoPagoEnum metodoPago);

        List<TrabajadorListadoDto> GetTrabajadoresByCuentaEmpresa(IList<EmpresaLaboralListadoDto> empresas, IList<TrabajadorListadoDto> trabajadores, EmpresaLaboralListadoDto empresa = null, CentroListadoDto centroSelected = null, bool utilizarCuentaBancoCentroTrabajador = false, bool refundirTransferencias = true);

        /// <summary>
        /// The merge is controlled by the flag passed in, so callers decide per call whether
        /// transfers sharing an IBAN are combined.
        /// </summary>
        List<TrabajadorListadoDto> RefundirTransferenciasByIBAN(List<TrabajadorListadoDto> trabajadores, bool refundirTransferencias);

        IList<CuentaBancoDto> GetCuentasBancoEmpresaPagoNominas(EmpresaLaboralListadoDto empresa);

        IList<EmpresaLaboralListadoDto> GetEmpresasRemesa();

        string GetXMLTransferenciasNorma34SEPA(DateTime fechaPago, IList<TrabajadorListadoDto> transferencias, CuentaBancoDto bancoOrigen, MetodoPagoEnum selectedMetodoPago, string conceptoTransferencia);

        string GetRutaNorma34SEPA();

        string GetBICFromCodigoEntidad(string codigoEntidad);

        /// <summary>
        /// Takes the selection flags plus refundirTransferencias, in yet another order, followed by
        /// metodoPago, and returns an int.
        /// </summary>
        int SaveRemesa(DateTime fechaPago, DateTime periodo, string concepto, IList<TrabajadorListadoDto> trabajadores, CuentaBancoDto bancoOrigen, bool nominasDelPeriodo, bool pagasExtra, bool embargosJudiciales, bool finiquitosImportesNominas, bool finiquitosImportesLiquidacion, bool atrasos, bool bonus, bool anticipos, bool refundirTransferencias, bool utilizarCuentaBancoCentroTrabajador, MetodoPagoEnum metodoPago);
    }
}
