/*
 * Implements IRemesaService on the client side by running each call, with the caller's arguments,
 * on the IRemesaService instance that the inherited Invoke supplies. The class holds no state
 * between calls, so every step gets its data again through its parameters. Results can be chained
 * by type: worker lists from GetTrabajadoresRemesa or GetTrabajadoresNoPagados fit the inputs of
 * RefundirTransferenciasByIBAN, GetXMLTransferenciasNorma34SEPA and SaveRemesa. CuentaBancoDto
 * values from GetCuentasBancoEmpresaPagoNominas fit their account parameters. No call order is
 * enforced here.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Collections;

using System.Linq.Expressions;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Entities;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Evolution.Laboral.Application.Dto;
using Ralrolio.Evolution.Application.Dto;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Application.Services.Interfaces;
using Ralrolio.Evolution.WCF.Client;
using Ralrolio.Evolution.Laboral.Domain.Entities.Remesas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Remesas;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Remesas;
using Ralrolio.Evolution.Application.Dto.Bancos;

namespace Ralrolio.Evolution.Laboral.Application.Services.Remotes.Remesas
{
    public class RemoteRemesaService : RemoteBaseService<Remesa, RemesaDto, IRemesaService>, IRemesaService
    {

        //constructor
        public RemoteRemesaService(IConfigurationProvider configurationProvider)
            : base(configurationProvider)
        {
        }

        #region MIGRADOS A TRABAJADOR

        /// <summary>
        /// This is the first of three GetRemesas overloads and the only one that takes a period
        /// with a company list. It returns workers grouped first by DateTime and then by
        /// CuentaBancoDto; empresa, centro and isXML default to null, null and false.
        /// </summary>
        public Dictionary<DateTime, Dictionary<CuentaBancoDto, List<TrabajadorListadoDto>>> GetRemesas(DateTime periodo, IList<EmpresaLaboralListadoDto> empresas, EmpresaLaboralListadoDto empresa = null,
CentroListadoDto centro = null, bool isXML = false)
        {
            // The fully qualified CuentaBancoDto in the type argument names the same type as the
            // imported CuentaBancoDto in the signature, or the return would not compile.
            return Invoke<IRemesaService, Dictionary<DateTime, Dictionary<Evolution.Application.Dto.Bancos.CuentaBancoDto, List<TrabajadorListadoDto>>>>(p => p.GetRemesas(periodo, empresas, empresa, centro, isXML));
        }
        /// <summary>
        /// Takes a list of centres instead of one company and account. Here
        /// utilizarCuentaBancoCentroTrabajador comes before bonus, while the other worker methods
        /// put it after anticipos. All ten flags are bool, so a positional argument in the wrong
        /// slot compiles silently.
        /// </summary>
        public IList<TrabajadorListadoDto> GetTrabajadoresConNominasSEPA(IList<CentroListadoDto> centros, DateTime periodo, bool nominasDelPeriodo, bool pagasExtra, bool embargosJudiciales, bool finiquitosImportesNominas, bool finiquitosImportesLiquidacion, bool atrasos, bool utilizarCuentaBancoCentroTrabajador, bool bonus, bool anticipos, bool visualizarTrabajadoresConFechaDeBaja, MetodoPagoEnum metodoPago)
        {

            return Invoke<IRemesaService, IList<TrabajadorListadoDto>>(p => p.GetTrabajadoresConNominasSEPA(centros, periodo, nominasDelPeriodo, pagasExtra, embargosJudiciales, finiquitosImportesNominas, finiquitosImportesLiquidacion, atrasos, utilizarCuentaBancoCentroTrabajador, bonus, anticipos, visualizarTrabajadoresConFechaDeBaja, metodoPago));



        }

        /// <summary>
        /// Unlike GetTrabajadoresRemesa, this takes an explicit trabajadores list and has no
        /// visualizarTrabajadoresConFechaDeBaja or metodoPago. The list is handed over as given.
        /// </summary>
        public IList<TrabajadorListadoDto> GetTrabajadoresNoPagados(DateTime periodo, EmpresaLaboralListadoDto empresa, CuentaBancoDto cuenta, bool nominasDelPeriodo,
        bool pagasExtra, bool embargosJudiciales, bool finiquitosImportesNominas, bool finiquitosImportesLiquidacion, bool atrasos, bool bonus, bool anticipos, bool utilizarCuentaBancoCentroTrabajador, List<TrabajadorListadoDto> trabajadores)
        {
            return Invoke<IRemesaService, IList<TrabajadorListadoDto>>(p => p.GetTrabajadoresNoPagados(periodo, empresa, cuenta, nominasDelPeriodo, pagasExtra, embargosJudiciales, finiquitosImportesNominas, finiquitosImportesLiquidacion, atrasos, bonus, anticipos, utilizarCuentaBancoCentroTrabajador, trabajadores));
        }
        public IList<TrabajadorListadoDto> GetTrabajadoresRemesa(DateTime periodo, EmpresaLaboralListadoDto empresa, CuentaBancoDto cuenta, bool nominasDelPeriodo, bool pagasExtra, bool embargosJudiciales, bool finiquitosImportesNominas, bool finiquitosImportesLiquidacion, bool atrasos, bool bonus, bool anticipos, bool utilizarCuentaBancoCentroTrabajador, bool visualizarTrabajadoresConFechaDeBaja, MetodoPagoEnum metodoPago)
        {
            return Invoke<IRemesaService, IList<TrabajadorListadoDto>>(p => p.GetTrabajadoresRemesa(periodo, empresa, cuenta, nominasDelPeriodo, pagasExtra, embargosJudiciales, finiquitosImportesNominas, finiquitosImportesLiquidacion, atrasos, bonus, anticipos, utilizarCuentaBancoCentroTrabajador, visualizarTrabajadoresConFechaDeBaja, metodoPago));
        }

        /// <summary>
        /// The XML comes back as a string built by the invoked implementation; the transfer list,
        /// source account, payment method and concept are not checked here.
        /// </summary>
        public string GetXMLTransferenciasNorma34SEPA(DateTime fechaPago, IList<TrabajadorListadoDto> transferencias, CuentaBancoDto bancoOrigen, MetodoPagoEnum selectedMetodoPago, string conceptoTransferencia)
        {
            return Invoke<IRemesaService, string>(p => p.GetXMLTransferenciasNorma34SEPA(fechaPago, transferencias, bancoOrigen, selectedMetodoPago, conceptoTransferencia));
        }

        /// <summary>
        /// refundirTransferencias travels as a plain flag, so whether any merging by IBAN happens
        /// is decided on the invoked side from that value.
        /// </summary>
        public List<TrabajadorListadoDto> RefundirTransferenciasByIBAN(List<TrabajadorListadoDto> trabajadores, bool refundirTransferencias)
        {
            return Invoke<IRemesaService, List<TrabajadorListadoDto>>(p => p.RefundirTransferenciasByIBAN(trabajadores, refundirTransferencias));
        }

        /// <summary>
        /// SaveRemesa adds refundirTransferencias to the flag set, between anticipos and
        /// utilizarCuentaBancoCentroTrabajador, and passes the int result back unchanged.
        /// </summary>
        public int SaveRemesa(DateTime fechaPago, DateTime periodo, string concepto, IList<TrabajadorListadoDto> trabajadores, CuentaBancoDto bancoOrigen, bool nominasDelPeriodo, bool pagasExtra, bool embargosJudiciales, bool finiquitosImportesNominas, bool finiquitosImportesLiquidacion, bool atrasos, bool bonus, bool anticipos, bool refundirTransferencias, bool utilizarCuentaBancoCentroTrabajador, MetodoPagoEnum metodoPago)
        {
            return Invoke<IRemesaService, int>(p => p.SaveRemesa(fechaPago, periodo, concepto, trabajadores, bancoOrigen, nominasDelPeriodo, pagasExtra, embargosJudiciales, finiquitosImportesNominas, finiquitosImportesLiquidacion, atrasos, bonus, anticipos, refundirTransferencias, utilizarCuentaBancoCentroTrabajador, metodoPago));
        }

        #endregion

        #region MIGRADOS A REMESAS
           public string GetBICFromCodigoEntidad(string codigoEntidad)
        {
            return Invoke<IRemesaService, string>(p => p.GetBICFromCodigoEntidad(codigoEntidad));
        }
        /// <summary>
        /// The defaults differ from the rest: refundirTransferencias is true unless the caller says
        /// otherwise, while utilizarCuentaBancoCentroTrabajador defaults to false.
        /// </summary>
        public List<TrabajadorListadoDto> GetTrabajadoresByCuentaEmpresa(IList<EmpresaLaboralListadoDto> empresas, IList<TrabajadorListadoDto> trabajadores, EmpresaLaboralListadoDto empresa = null, CentroListadoDto centroSelected = null, bool utilizarCuentaBancoCentroTrabajador = false, bool refundirTransferencias = true)
        {
            return Invoke<IRemesaService, List<TrabajadorListadoDto>>(p => p.GetTrabajadoresByCuentaEmpresa(empresas, trabajadores, empresa, centroSelected,utilizarCuentaBancoCentroTrabajador, refundirTransferencias));
        }

        public IList<CuentaBancoDto> GetCuentasBancoEmpresaPagoNominas(EmpresaLaboralListadoDto empresa)
        {
            return Invoke<IRemesaService, IList<CuentaBancoDto>>(p => p.GetCuentasBancoEmpresaPagoNominas(empresa));

        }
        public IList<EmpresaLaboralListadoDto> GetEmpresasRemesa()
        {
            return Invoke<IRemesaService, IList<EmpresaLaboralListadoDto>>(p => p.GetEmpresasRemesa());
        }

        /// <summary>
        /// GetRemesas(periodo) with one argument resolves to this overload, because the
        /// company-list overload has a required second parameter. A literal null as the second
        /// argument matches both this int? and that IList, so the call is ambiguous and needs a
        /// cast or a named argument.
        /// </summary>
        public IList<RemesaDto> GetRemesas(DateTime periodo, int? empresaLaboralId = null)
        {
            return Invoke<IRemesaService, IList<RemesaDto>>(p => p.GetRemesas(periodo, empresaLaboralId));

        }

        /// <summary>
        /// The third overload starts from RemesaDto records, such as those returned by the other
        /// GetRemesas overload or GetRemesasFiltradasPorUsuario. It groups workers by DateTime
        /// only, with no bank-account level.
        /// </summary>
        public Dictionary<DateTime, List<TrabajadorListadoDto>> GetRemesas(
    IList<RemesaDto> remesas, EmpresaLaboralListadoDto empresaLaboral = null,
    CentroListadoDto centro = null, bool isXML = false
    )
        {
            return Invoke<IRemesaService, Dictionary<DateTime, List<TrabajadorListadoDto>>>(p => p.GetRemesas(remesas, empresaLaboral, centro, isXML));

        }
    
        /// <summary>
        /// With no arguments, the returned path depends only on what the invoked implementation
        /// holds or reads.
        /// </summary>
        public string GetRutaNorma34SEPA()
        {

            return Invoke<IRemesaService, string>(p => p.GetRutaNorma34SEPA());
        }

        /// <summary>
        /// Takes no user argument, so whatever narrows this list is resolved by the invoked
        /// implementation.
        /// </summary>
        public IList<RemesaDto> GetRemesasFiltradasPorUsuario()
        {
            return Invoke<IRemesaService, IList<RemesaDto>>(p => p.GetRemesasFiltradasPorUsuario());
        }


        #endregion
    }

}
