/*
 * Implements IDeclaracionService. Each method passes a lambda to the inherited Invoke, and that
 * lambda calls the same-named member on p with the caller's arguments unchanged. Where the
 * forwarded member returns a value, the method returns it unchanged. The class keeps no state of
 * its own and checks or transforms no argument. Any validation, defaulting beyond the optional
 * parameters, and error handling therefore come from Invoke and the forwarded call. No method
 * catches exceptions, so anything Invoke throws reaches the caller.
 */
using System;
using System.Collections.Generic;
using Ralrolio.Evolution.Domain.Entities.Declaraciones;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Dto.Bancos;
using Ralrolio.Evolution.Application.Dto.Declaraciones;
using Ralrolio.Evolution.WCF.Client;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Irpf;
using Ralrolio.Evolution.Laboral.Application.Dto.Certificados;

namespace Ralrolio.Evolution.Laboral.Application.Services.Remotes.Trabajadores
{
    /// <summary>
    /// The base type arguments bind this class to Declaracion, DeclaracionDto and
    /// IDeclaracionService, and the class adds no fields of its own.
    /// </summary>
    public class RemoteDeclaracionService : RemoteBaseService<Declaracion, DeclaracionDto, IDeclaracionService>, IDeclaracionService
    {
        /// <summary>
        /// All connection setup comes from the configuration provider handed to the base class.
        /// </summary>
        public RemoteDeclaracionService(IConfigurationProvider configurationProvider)
            : base(configurationProvider)
        {
        }

        /// <summary>
        /// The lambda captures nifCif and reads it only when Invoke runs the lambda. A null or
        /// empty value goes through without a check here.
        /// </summary>
        public IList<EAgenciaTributariaPresentacionIrpf> GetAgenciasTributariaParaCalcular(string nifCif)
        {
            return Invoke(p => p.GetAgenciasTributariaParaCalcular(nifCif));
        }

        /// <summary>
        /// The lambda captures nothing. The list is whatever the forwarded call returns.
        /// </summary>
        public IList<TipoPeriodoDto> GetAllTiposPeriodo()
        {
            return Invoke(p => p.GetAllTiposPeriodo());
        }

        /// <summary>
        /// It has the same shape as GetAgenciasTributariaParaCalcular: one string goes in and the
        /// list comes back as is.
        /// </summary>
        public IList<CuentaBancoDto> GetCuentasIRPF(string nifCif)
        {
            return Invoke(p => p.GetCuentasIRPF(nifCif));
        }


        /// <summary>
        /// All three arguments pass through in declaration order. This method does not copy
        /// tipoPeriodo; the lambda captures the caller's reference.
        /// </summary>
        public IList<string> GetEmpresasNifCifConFicheroGeneradoModelo111_216(int ejercicio, TipoPeriodoDto tipoPeriodo, TipoDeclaracionEnum tipoDeclaracion)
        {
            return Invoke(p => p.GetEmpresasNifCifConFicheroGeneradoModelo111_216(ejercicio, tipoPeriodo, tipoDeclaracion));            
        }

        /// <summary>
        /// The empresas list is passed as given, so an empty or null list reaches the forwarded
        /// call unchanged.
        /// </summary>
        public IList<ListadoEstadoLiquidacionesFiscalesDto> GetEstadoLiquidacionesFiscales(IList<EmpresaLaboralListadoDto> empresas, int ejercicio, TipoPeriodoDto periodo)
        {
            return Invoke(p => p.GetEstadoLiquidacionesFiscales(empresas, ejercicio, periodo));
        }

        /// <summary>
        /// One overload identifies the declaration by id and the other passes the whole DTO. Both
        /// return whatever string the forwarded call returns.
        /// </summary>
        public string GetFicheroTelematico(int declaracionId)
        {
            return Invoke(p => p.GetFicheroTelematico(declaracionId));
        }

        public string GetFicheroTelematico(DeclaracionDto declaracionDto)
        {
            // For a literal null argument, overload resolution picks this overload, because int is
            // not nullable.
            return Invoke(p => p.GetFicheroTelematico(declaracionDto));
        }

        /// <summary>
        /// Five arguments go through in order. nifCifEmpresa and modulo are both strings, so
        /// swapping them would still compile but would change the request without warning.
        /// </summary>
        public IList<RegistroModeloDto> GetListadoModelo111(string nifCifEmpresa, int ejercicio, TipoPeriodoDto tipoPeriodo, string modulo, EAgenciaTributariaPresentacionIrpf agencia)
        {
            return Invoke(p => p.GetListadoModelo111(nifCifEmpresa, ejercicio, tipoPeriodo, modulo, agencia));
        }

        /// <summary>
        /// It mirrors GetListadoModelo111 with the same parameter list and differs only in the
        /// forwarded member.
        /// </summary>
        public IList<RegistroModeloDto> GetListadoModelo216(string nifCifEmpresa, int ejercicio, TipoPeriodoDto tipoPeriodo, string modulo, EAgenciaTributariaPresentacionIrpf agencia)
        {
            return Invoke(p => p.GetListadoModelo216(nifCifEmpresa, ejercicio, tipoPeriodo, modulo, agencia));
        }

        /// <summary>
        /// TDto is passed on as the type argument of the forwarded call, so results come back as
        /// the caller's own Modelo111Dto subtype. The other generic Modelo methods below follow the
        /// same pattern.
        /// </summary>
        public IList<TDto> GetModelo111Calculado<TDto, TEntity>(string nifCifEmpresa, int ejercicio, Type tipoPeriodo) where TDto : Modelo111Dto, new() where TEntity : Modelo111, new()
        {
            // These where clauses must match the interface method this implicitly implements,
            // because C# rejects an implementation whose constraints differ.
            return Invoke<IDeclaracionService, IList<TDto>>(p => p.GetModelo111Calculado<TDto, TEntity>(nifCifEmpresa, ejercicio, tipoPeriodo));
        }

        /// <summary>
        /// Default values of optional parameters are fixed at the call site from the declared type
        /// of the reference. This null applies only when calling through RemoteDeclaracionService.
        /// A call through IDeclaracionService uses that interface's default instead.
        /// </summary>
        public IList<TDto> GetModelo111Declarado<TDto, TEntity>(EmpresaLaboralDto empresaLaboral, int ejercicio, Type tipoPeriodo, IList<TDto> modelosCalculadosDto, TipoPeriodoDto periodo = null) where TDto : Modelo111Dto, new() where TEntity : Modelo111, new()
        {
            // Both Invoke type arguments are written out: the interface whose members the lambda
            // calls on p, and the lambda's IList<TDto> return type. The lambda captures the
            // caller's own list reference.
            return Invoke<IDeclaracionService, IList<TDto>>(p => p.GetModelo111Declarado<TDto, TEntity>(empresaLaboral, ejercicio, tipoPeriodo, modelosCalculadosDto, periodo));
        }

        /// <summary>
        /// The false default for incluirEmpleadosHogar follows the same call-site rule.
        /// </summary>
        public TDto GetModelo190Calculado<TDto, TEntity>(string nifCifEmpresa, int ejercicio, bool incluirEmpleadosHogar = false) where TDto : Modelo190Dto, new() where TEntity : Modelo190, new()
        {
            // It returns a single TDto, not a list, and forwards the incluirEmpleadosHogar value
            // the caller gave or the default.
            return Invoke<IDeclaracionService, TDto>(p => p.GetModelo190Calculado<TDto, TEntity>(nifCifEmpresa, ejercicio, incluirEmpleadosHogar));
        }

        public TDto GetModelo190Declarado<TDto, TEntity>(string nifCifEmpresa, int ejercicio) where TDto : Modelo190Dto, new() where TEntity : Modelo190, new()
        {
            // With no flag parameter, only nifCifEmpresa and ejercicio reach the forwarded call.
            return Invoke<IDeclaracionService, TDto>(p => p.GetModelo190Declarado<TDto, TEntity>(nifCifEmpresa, ejercicio));
        }

        public IList<TDto> GetModelo216Calculado<TDto, TEntity>(string nifCifEmpresa, int ejercicio, Type tipoPeriodo) where TDto : Modelo216Dto, new() where TEntity : Modelo216, new()
        {
            // It has the same shape as GetModelo111Calculado, with constraints tied to
            // Modelo216Dto and Modelo216, which must also match the interface.
            return Invoke<IDeclaracionService, IList<TDto>>(p => p.GetModelo216Calculado<TDto, TEntity>(nifCifEmpresa, ejercicio, tipoPeriodo));
        }

        public IList<TDto> GetModelo216Declarado<TDto, TEntity>(EmpresaLaboralDto empresaLaboral, int ejercicio, Type tipoPeriodo, IList<TDto> modelos216Calculados, TipoPeriodoDto periodo = null) where TDto : Modelo216Dto, new() where TEntity : Modelo216, new()
        {
            // It parallels GetModelo111Declarado. Neither modelos216Calculados nor periodo is read
            // here; both are only captured and forwarded.
            return Invoke<IDeclaracionService, IList<TDto>>(p => p.GetModelo216Declarado<TDto, TEntity>(empresaLaboral, ejercicio, tipoPeriodo, modelos216Calculados, periodo));
        }

        public TDto GetModelo296Calculado<TDto, TEntity>(string nifCifEmpresa, int ejercicio, bool incluirEmpleadosHogar = false) where TDto : Modelo296Dto, new() where TEntity : Modelo296, new()
        {
            // It follows GetModelo190Calculado with Modelo296 types in the constraints.
            return Invoke<IDeclaracionService, TDto>(p => p.GetModelo296Calculado<TDto, TEntity>(nifCifEmpresa, ejercicio, incluirEmpleadosHogar));
        }

        public TDto GetModelo296Declarado<TDto, TEntity>(string nifCifEmpresa, int ejercicio) where TDto : Modelo296Dto, new() where TEntity : Modelo296, new()
        {
            // Like GetModelo190Declarado, it forwards only the two identifying arguments.
            return Invoke<IDeclaracionService, TDto>(p => p.GetModelo296Declarado<TDto, TEntity>(nifCifEmpresa, ejercicio));
        }

        public TDto GetModelo345Calculado<TDto>(string nifCifEmpresa, int ejercicio, bool incluirEmpleadosHogar = false) where TDto : Modelo345Dto, new()
        {
            // Only one type argument exists here, and Invoke's type arguments are inferred from
            // the lambda, unlike the two-parameter Modelo methods above.
            return Invoke(p => p.GetModelo345Calculado<TDto>(nifCifEmpresa, ejercicio, incluirEmpleadosHogar));
        }

        public TDto GetModelo345Declarado<TDto>(string nifCifEmpresa, int ejercicio) where TDto : Modelo345Dto, new()
        {
            return Invoke(p => p.GetModelo345Declarado<TDto>(nifCifEmpresa, ejercicio));
        }

        /// <summary>
        /// The error default follows the same call-site rule. Callers holding the interface get the
        /// interface's value.
        /// </summary>
        public DeclaracionResumenDto GetResumen(TipoDeclaracionEnum tipo, string modelo, string modeloStr, string nif, string nombre, string periodoStr, IList<DeclaracionDto> declaracionesDelEjercicio, Type tipoPeriodo, bool editable, int ejercicio, string error = "")
        {
            // All eleven arguments go through in declaration order. Six are strings, so a swapped
            // pair compiles but sends wrong values, and the order is worth checking on any change.
            return Invoke(p => p.GetResumen(tipo, modelo, modeloStr, nif, nombre, periodoStr, declaracionesDelEjercicio, tipoPeriodo, editable, ejercicio, error));
        }

        public IList<TipoPeriodoDto> GetTiposPeriodoMensuales()
        {
            // It takes no parameters, like GetAllTiposPeriodo, and the forwarded call alone
            // decides which periods the list holds.
            return Invoke(p => p.GetTiposPeriodoMensuales());
        }

        public IList<TipoPeriodoDto> GetTiposPeriodoTrimestrales()
        {
            return Invoke(p => p.GetTiposPeriodoTrimestrales());
        }

        public Modelo111Dto GetModelo111Dto(string tipoModelo, string cifEmpresa, int ejercicio, string codigoPeriodo)
        {
            // The four arguments go in the order tipoModelo, cifEmpresa, ejercicio, codigoPeriodo,
            // and three of them are strings.
            return Invoke(p => p.GetModelo111Dto(tipoModelo, cifEmpresa, ejercicio, codigoPeriodo));
        }

        public Modelo216Dto GetModelo216Dto(string tipoModelo, string cifEmpresa, int ejercicio, string codigoPeriodo)
        {
            // It has the same four-argument shape as GetModelo111Dto and differs only in the
            // forwarded member and the return type.
            return Invoke(p => p.GetModelo216Dto(tipoModelo, cifEmpresa, ejercicio, codigoPeriodo));
        }

        public Modelo190Dto GetModelo190Dto(string tipoModelo, string cifEmpresa, int ejercicio, string codigoPeriodo)
        {
            return Invoke(p => p.GetModelo190Dto(tipoModelo, cifEmpresa, ejercicio, codigoPeriodo));
        }

        public Modelo296AEATDto GetModelo296Dto(string tipoModelo, string cifEmpresa, int ejercicio, string codigoPeriodo)
        {
            // The declared return type is Modelo296AEATDto, not Modelo296Dto, and it must match
            // the interface member.
            return Invoke(p => p.GetModelo296Dto(tipoModelo, cifEmpresa, ejercicio, codigoPeriodo));
        }

        public IList<Modelo111VizcayaDto> GetModelos111Vizcaya(Modelo190VizcayaDto modelo)
        {
            // The single DTO argument goes through as given, and the list result comes back
            // unchanged.
            return Invoke(p => p.GetModelos111Vizcaya(modelo));
        }

        /// <summary>
        /// The selected workers are not enumerated here. A deferred query is handed over
        /// unevaluated and runs wherever the forwarded call consumes it, once per enumeration.
        /// </summary>
        public Dictionary<string, CertificadoRetencionesNoResidentesDto> DictionaryCertificadosNoResidentes(IEnumerable<TrabajadorListadoDto> trabajadoresSeleccionados, int ejercicio)
        {
            return Invoke(p => p.DictionaryCertificadosNoResidentes(trabajadoresSeleccionados, ejercicio));
        }

        public Dictionary<string, CertificadoRetencionesDto> DictionaryCertificadosRetenciones(IEnumerable<TrabajadorListadoDto> trabajadoresSeleccionados, int ejercicio)
        {
            // The selected workers are handed over as a deferred sequence, as in
            // DictionaryCertificadosNoResidentes. A caller that wants a single evaluation can
            // materialise the sequence first.
            return Invoke(p => p.DictionaryCertificadosRetenciones(trabajadoresSeleccionados, ejercicio));
        }

        public string ImprimirModelo111(Modelo111Dto modeloDeclarado, string directorio)
        {
            // The string result is returned without inspection, and directorio is not checked
            // here.
            return Invoke<IDeclaracionService, string>(p => p.ImprimirModelo111(modeloDeclarado, directorio));
        }

        public string ImprimirModelo216(Modelo216Dto ModeloDeclarado, string directorio)
        {
            return Invoke<IDeclaracionService, string>(p => p.ImprimirModelo216(ModeloDeclarado, directorio));
        }

        public string ImprimirModelo190(Modelo190Dto Modelo, string directorio)
        {
            return Invoke<IDeclaracionService, string>(p => p.ImprimirModelo190(Modelo, directorio));
        }

        public string ImprimirModelo296(Modelo296Dto Modelo, string directorio)
        {
            return Invoke<IDeclaracionService, string>(p => p.ImprimirModelo296(Modelo, directorio));
        }

        public string ImprimirCertificadoRetenciones(IEnumerable<TrabajadorListadoDto> trabajadoresSeleccionados, string rutaFichero, int ejercicio)
        {
            // trabajadoresSeleccionados is again handed over as an unevaluated sequence, like in
            // the certificate dictionary methods.
            return Invoke<IDeclaracionService, string>(p => p.ImprimirCertificadoRetenciones(trabajadoresSeleccionados, rutaFichero, ejercicio));
        }

        public string ImprimirCertificadoRetencionesNoResidentes(IEnumerable<TrabajadorListadoDto> trabajadoresSeleccionados, string rutaFichero, int ejercicio)
        {
            return Invoke<IDeclaracionService, string>(p => p.ImprimirCertificadoRetencionesNoResidentes(trabajadoresSeleccionados, rutaFichero, ejercicio));
        }

        public string ImprimirModelo145(IList<TrabajadorListadoDto> trabajadoresSelected, string directorio, string rutaFicheroAsesorDesk=null)
        {
            // The null default of rutaFicheroAsesorDesk is bound at the call site, like the other
            // optional parameters in this class.
            return Invoke<IDeclaracionService, string>(p => p.ImprimirModelo145(trabajadoresSelected, directorio, rutaFicheroAsesorDesk));
        }

        public void UpDocumentoLaboralDeclaracionAsesorDesk(string filePath)
        {
            // The forwarded member returns nothing, so this call uses the Invoke form with one
            // type argument.
            Invoke<IDeclaracionService>(p => p.UpDocumentoLaboralDeclaracionAsesorDesk(filePath));
        }

        public string ValidateFicheroTelematico(string path, DeclaracionDto declarado)
        {
            // path and declarado are captured and forwarded unchanged, and the resulting string is
            // returned as is.
            return Invoke<IDeclaracionService, string>(p => p.ValidateFicheroTelematico(path, declarado));
        }

        public void PresentationFicheroTelematico(string path, DeclaracionDto declarado)
        {
            // It is void, like UpDocumentoLaboralDeclaracionAsesorDesk, so a normal return only
            // means that Invoke completed without throwing.
            Invoke<IDeclaracionService>(p => p.PresentationFicheroTelematico(path, declarado));
        }
    }
}
