/*
 * Declares the tax declaration contract on top of IBaseService<DeclaracionDto>. It covers period
 * catalogues, calculated and declared versions of Modelo111, Modelo216, Modelo190, Modelo296 and
 * Modelo345, printing, telematic file handling and withholding certificates. For Modelo111 and
 * Modelo216, the Declarado methods take the list produced by the matching Calculado method as
 * input. Generic methods pair a DTO type with an entity type, each constrained to its Modelo base
 * class and to new(), so implementations can instantiate both. Company-level methods are keyed by
 * a NIF/CIF string and an ejercicio.
 */
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Evolution.Application.Dto.Bancos;
using Ralrolio.Evolution.Application.Dto.Declaraciones;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Domain.Entities.Declaraciones;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Irpf;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Siltra;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using System;
using System.Collections;
using System.Collections.Generic;
using Ralrolio.Evolution.Laboral.Application.Dto.Certificados;

namespace Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores
{
    public interface IDeclaracionService : IBaseService<DeclaracionDto>, ITransientDependency
    {
        IList<TipoPeriodoDto> GetAllTiposPeriodo();

        /// <summary>
        /// Separate queries for the trimestral and mensual period types, alongside
        /// GetAllTiposPeriodo.
        /// </summary>
        IList<TipoPeriodoDto> GetTiposPeriodoTrimestrales();
        IList<TipoPeriodoDto> GetTiposPeriodoMensuales();

        /// <summary>
        /// Looks up bank accounts by the same NIF/CIF string that keys the Calculado methods.
        /// </summary>
        IList<CuentaBancoDto> GetCuentasIRPF(string nifCif);

        /// <summary>
        /// Takes the company, ejercicio, a period Type and the calculated list from
        /// GetModelo111Calculado. periodo is optional and defaults to null.
        /// </summary>
        IList<TDto> GetModelo111Declarado<TDto, TEntity>(EmpresaLaboralDto empresaLaboral, int ejercicio, Type tipoPeriodo, IList<TDto> modelosCalculadosDto,
                                                             TipoPeriodoDto periodo = null)
                                                      where TDto : Modelo111Dto, new()
                                                      where TEntity : Modelo111, new();
        /// <summary>
        /// Returns NIF/CIF strings for an ejercicio, period and TipoDeclaracionEnum. These strings
        /// can feed the string-keyed methods of this interface.
        /// </summary>
        IList<string> GetEmpresasNifCifConFicheroGeneradoModelo111_216(int ejercicio, TipoPeriodoDto tipoPeriodo, TipoDeclaracionEnum tipoDeclaracion);
        /// <summary>
        /// Unlike the Declarado variant, takes only a NIF/CIF string, an ejercicio and a period
        /// Type, with no EmpresaLaboralDto or TipoPeriodoDto.
        /// </summary>
        IList<TDto> GetModelo111Calculado<TDto, TEntity>(string nifCifEmpresa, int ejercicio, Type tipoPeriodo)
                                                                   where TDto : Modelo111Dto, new()
                                                                   where TEntity : Modelo111, new();

        /// <summary>
        /// Listing rows for one EAgenciaTributariaPresentacionIrpf value and a modulo string.
        /// GetListadoModelo216 further down has the same parameters.
        /// </summary>
        IList<RegistroModeloDto> GetListadoModelo111(string nifCifEmpresa, int ejercicio, TipoPeriodoDto tipoPeriodo, string modulo, EAgenciaTributariaPresentacionIrpf agencia);
        IList<TDto> GetModelo216Calculado<TDto, TEntity>(string nifCifEmpresa, int ejercicio, Type tipoPeriodo)
                                                                  where TDto : Modelo216Dto, new()
                                                                  where TEntity : Modelo216, new();

        /// <summary>
        /// Mirrors GetModelo111Declarado for Modelo216, taking the calculated Modelo216 list as
        /// input and an optional period that defaults to null.
        /// </summary>
        IList<TDto> GetModelo216Declarado<TDto, TEntity>(EmpresaLaboralDto empresaLaboral, int ejercicio, Type tipoPeriodo, IList<TDto> modelos216Calculados,
                                                            TipoPeriodoDto periodo = null)
                                                     where TDto : Modelo216Dto, new()
                                                     where TEntity : Modelo216, new();

        /// <summary>
        /// Returns agency values for a company. These match the agencia parameter of the listing
        /// methods.
        /// </summary>
        IList<EAgenciaTributariaPresentacionIrpf> GetAgenciasTributariaParaCalcular(string nifCif);

        /// <summary>
        /// Two overloads: one loads by declaration id, the other works from a DeclaracionDto the
        /// caller already holds. Both return a string.
        /// </summary>
        string GetFicheroTelematico(int declaracionId);

        string GetFicheroTelematico(DeclaracionDto declaracionDto);
        /// <summary>
        /// The caller passes in the list of declarations for the ejercicio and the editable flag.
        /// error defaults to an empty string.
        /// </summary>
        DeclaracionResumenDto GetResumen(TipoDeclaracionEnum tipo, string modelo, string modeloStr, string nif, string nombre, string periodoStr, IList<DeclaracionDto> declaracionesDelEjercicio, Type tipoPeriodo, bool editable, int ejercicio, string error = "");

        /// <summary>
        /// Annual models return a single TDto, not a list. incluirEmpleadosHogar defaults to false
        /// here and in the Modelo296 calculation.
        /// </summary>
        TDto GetModelo190Calculado<TDto, TEntity>(string nifCifEmpresa, int ejercicio, bool incluirEmpleadosHogar = false)
        where TDto : Modelo190Dto, new() where TEntity : Modelo190, new();

        /// <summary>
        /// Declared annual models take only NIF/CIF and ejercicio, with no calculated input, unlike
        /// Modelo111 and Modelo216.
        /// </summary>
        TDto GetModelo190Declarado<TDto, TEntity>(string nifCifEmpresa, int ejercicio)
        where TDto : Modelo190Dto, new() where TEntity : Modelo190, new();

        TDto GetModelo296Calculado<TDto, TEntity>(string nifCifEmpresa, int ejercicio, bool incluirEmpleadosHogar = false)
        where TDto : Modelo296Dto, new() where TEntity : Modelo296, new();

        TDto GetModelo296Declarado<TDto, TEntity>(string nifCifEmpresa, int ejercicio)
        where TDto : Modelo296Dto, new() where TEntity : Modelo296, new();

        /// <summary>
        /// Each Imprimir method takes the model or selection to print plus a target directory or
        /// path, and returns a string.
        /// </summary>
        string ImprimirModelo111(Modelo111Dto modeloDeclarado, string directorio);

        string ImprimirModelo216(Modelo216Dto ModeloDeclarado, string directorio);

        string ImprimirModelo190(Modelo190Dto Modelo, string directorio);

        string ImprimirModelo296(Modelo296Dto Modelo, string directorio);

        /// <summary>
        /// Both certificate methods take the selected workers, a file path and an ejercicio. The
        /// Dictionary methods below take the same workers and ejercicio without a path and return
        /// certificate DTOs keyed by string.
        /// </summary>
        string ImprimirCertificadoRetenciones(IEnumerable<TrabajadorListadoDto> trabajadoresSeleccionados, string rutaFichero, int ejercicio);
        string ImprimirCertificadoRetencionesNoResidentes(IEnumerable<TrabajadorListadoDto> trabajadoresSeleccionados, string rutaFichero, int ejercicio);
        IList<RegistroModeloDto> GetListadoModelo216(string nifCifEmpresa, int ejercicio, TipoPeriodoDto tipoPeriodo, string modulo, EAgenciaTributariaPresentacionIrpf agencia);
        /// <summary>
        /// Builds status rows for several companies at once, for one ejercicio and period.
        /// </summary>
        IList<ListadoEstadoLiquidacionesFiscalesDto> GetEstadoLiquidacionesFiscales(IList<EmpresaLaboralListadoDto> empresas, int ejercicio, TipoPeriodoDto periodo);
        /// <summary>
        /// rutaFicheroAsesorDesk is optional and defaults to null.
        /// </summary>
        string ImprimirModelo145(IList<TrabajadorListadoDto> trabajadoresSelected, string directorio, string rutaFicheroAsesorDesk=null);

        void UpDocumentoLaboralDeclaracionAsesorDesk(string filePath);
        /// <summary>
        /// Validation and presentation take the same path and declared DeclaracionDto. Validation
        /// returns a string, while presentation returns nothing.
        /// </summary>
        string ValidateFicheroTelematico(string path, DeclaracionDto declarado);
        void PresentationFicheroTelematico(string path, DeclaracionDto declarado);

        Dictionary<string, CertificadoRetencionesNoResidentesDto> DictionaryCertificadosNoResidentes(IEnumerable<TrabajadorListadoDto> trabajadoresSeleccionados, int ejercicio);

        Dictionary<string, CertificadoRetencionesDto> DictionaryCertificadosRetenciones(IEnumerable<TrabajadorListadoDto> trabajadoresSeleccionados, int ejercicio);

        /// <summary>
        /// These four methods take tipoModelo and codigoPeriodo as strings instead of a
        /// TipoPeriodoDto. The Modelo296 variant returns Modelo296AEATDto rather than Modelo296Dto.
        /// </summary>
        Modelo111Dto GetModelo111Dto(string tipoModelo, string cifEmpresa, int ejercicio, string codigoPeriodo);

        Modelo190Dto GetModelo190Dto(string tipoModelo, string cifEmpresa, int ejercicio, string codigoPeriodo);

        Modelo216Dto GetModelo216Dto(string tipoModelo, string cifEmpresa, int ejercicio, string codigoPeriodo);

        Modelo296AEATDto GetModelo296Dto(string tipoModelo, string cifEmpresa, int ejercicio, string codigoPeriodo);

        /// <summary>
        /// The Modelo345 methods are generic over the DTO only, with no entity type parameter,
        /// unlike Modelo190 and Modelo296. incluirEmpleadosHogar defaults to false.
        /// </summary>
        TDto GetModelo345Calculado<TDto>(string nifCifEmpresa, int ejercicio, bool incluirEmpleadosHogar = false) where TDto : Modelo345Dto, new();

        TDto GetModelo345Declarado<TDto>(string nifCifEmpresa, int ejercicio) where TDto : Modelo345Dto, new();

        /// <summary>
        /// Takes one Modelo190VizcayaDto and returns a list of Modelo111VizcayaDto.
        /// </summary>
        IList<Modelo111VizcayaDto> GetModelos111Vizcaya(Modelo190VizcayaDto modelo);
    }
}
