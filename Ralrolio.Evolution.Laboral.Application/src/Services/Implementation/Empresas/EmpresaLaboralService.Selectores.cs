/*
 * Static one-line helpers that give the partial service class ready-made selector and predicate
 * delegates. Most of them read an integer Id by casting a DTO to BaseDtoWithTypeId<int> or an
 * entity to EntityWithTypedId<int>, or test whether that Id is zero. The rest pick out fields used
 * elsewhere in the class: bank account IBANs, contribution account dates and types, CNAE lines,
 * category lists, affiliation numbers and training bonus amounts.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Application.Services.Implementation.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using System;
using System.Collections.Generic;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Empresas
{
    public partial class EmpresaLaboralService : ConcreteEmpresaService<EmpresaLaboral, EmpresaLaboralDto, EmpresaLaboralListDto>,
                                         IEmpresaLaboralService
    {
        /// <summary>
        /// The explicit cast reads Id through the base DTO type, so the helper depends only on that
        /// base contract and not on members of the derived DTO.
        /// </summary>
        private static int GetClausulaDtoId(ClausulaContratoCentroDto x) => ((BaseDtoWithTypeId<int>)x).Id;
        /// <summary>
        /// Zero is the Id of a record that has not been saved yet, so this keeps only ids of stored
        /// rows.
        /// </summary>
        private static bool IsNotZero(int x) => !(x == 0);
        private static int GetPagaExtraId(Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios.PagaExtra c) => ((EntityWithTypedId<int>)c).Id;
        /// <summary>
        /// An Id of 0 marks a DTO for a paga extra that has not been saved yet;
        /// IsExistingPagaExtraDto below is its exact negation, so together they split any
        /// collection into two disjoint parts.
        /// </summary>
        private static bool IsNewPagaExtraDto(PagaExtraDto c) => ((BaseDtoWithTypeId<int>)c).Id == 0;
        private static bool IsExistingPagaExtraDto(PagaExtraDto c) => !(((BaseDtoWithTypeId<int>)c).Id == 0);
        private static int GetCategoriaId(Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios.Categoria c) => ((EntityWithTypedId<int>)c).Id;
        /// <summary>
        /// Same zero-Id rule as the paga extra pair; IsExistingCategoriaDto is the exact
        /// complement.
        /// </summary>
        private static bool IsNewCategoriaDto(CategoriaDto c) => ((BaseDtoWithTypeId<int>)c).Id == 0;
        private static bool IsExistingCategoriaDto(CategoriaDto c) => !(((BaseDtoWithTypeId<int>)c).Id == 0);
        private static int GetLineaGarantiaItId(LineaGarantiaIt x) => ((EntityWithTypedId<int>)x).Id;
        private static int GetLineaGarantiaItDtoId(LineaGarantiaItDto x) => ((BaseDtoWithTypeId<int>)x).Id;
        /// <summary>
        /// The categories are read through the Convenio type rather than directly from
        /// ConvenioEmpresa.
        /// </summary>
        private static IEnumerable<Categoria> GetCategorias(ConvenioEmpresa c) => ((Convenio)c).Categorias;
        private static Ralrolio.Evolution.Application.Dto.Maestros.LineaCodigoCNAEDto GetLineaCodigoCnae(Ralrolio.Evolution.Laboral.Application.Dto.Empresas.ConfiguracionSeguridadSocialCnaeDto x) => x.LineaCodigoCnae;
        private static bool IsExistingTrabajadorBonificacionDto(TrabajadorBonificacionFormacionContinuaDto t) => !(((BaseDtoWithTypeId<int>)t).Id == 0);
        private static int GetTrabajadorBonificacionDtoId(TrabajadorBonificacionFormacionContinuaDto t) => ((BaseDtoWithTypeId<int>)t).Id;
        private static int GetTrabajadorBonificacionId(Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Variaciones.TrabajadorBonificacionFormacionContinua v) => ((EntityWithTypedId<int>)v).Id;
        private static int GetZonaMaritimaCodigo(ZonaMaritima x) => x.Codigo;
        private static DateTime GetFechaDesde(Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.CuentaCotizacion x) => x.FechaDesde;
        /// <summary>
        /// Only cuentas of type Definitiva pass this filter.
        /// </summary>
        private static bool IsDefinitiva(Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.CuentaCotizacion x) => x.Tipo == TipoCuentaCotizacionEnum.Definitiva;
        /// <summary>
        /// Because x is dynamic, empresaId is looked up at runtime; an object without that member
        /// throws a RuntimeBinderException instead of failing at compile time.
        /// </summary>
        private static int GetEmpresaIdConParametrizacion(dynamic x) => x.empresaId;
        private static int GetEmpresaId(dynamic x) => x.empresaId;
        /// <summary>
        /// Both conditions must hold: an account marked Principal whose type is neither Cccc nor Cc
        /// is rejected.
        /// </summary>
        private static bool IsCuentaPrincipal(Ralrolio.Evolution.Domain.Entities.Bancos.CuentaBanco c) => c.Principal && (c.TipoCuenta == Ralrolio.Evolution.Domain.Entities.Bancos.TipoCuentaBanco.Cccc || c.TipoCuenta == Ralrolio.Evolution.Domain.Entities.Bancos.TipoCuentaBanco.Cc);
        private static string GetIban(Ralrolio.Evolution.Domain.Entities.Bancos.CuentaBanco c) => c.IBAN;
        /// <summary>
        /// Applies the same test as IsCuentaPrincipal.
        /// </summary>
        private static bool EsCuentaPrincipal(Ralrolio.Evolution.Domain.Entities.Bancos.CuentaBanco c) => c.Principal && (c.TipoCuenta == Ralrolio.Evolution.Domain.Entities.Bancos.TipoCuentaBanco.Cccc || c.TipoCuenta == Ralrolio.Evolution.Domain.Entities.Bancos.TipoCuentaBanco.Cc);
        private static string ObtenerIban(Ralrolio.Evolution.Domain.Entities.Bancos.CuentaBanco c) => c.IBAN;
        /// <summary>
        /// An end date exactly equal to DateTime.UtcNow fails the strict comparison, so the
        /// representative already counts as no longer in force; a null Hasta means no end date.
        /// </summary>
        private static bool IsFirmanteIrpfVigente(Representante x) => x.FirmaIrpf && (!x.Hasta.HasValue || x.Hasta.Value > DateTime.UtcNow);
        private static int GetContratoCentroId(ContratoCentro x) => ((EntityWithTypedId<int>)x).Id;
        private static int GetClausulaId(ClausulaContratoCentro x) => ((EntityWithTypedId<int>)x).Id;
        /// <summary>
        /// A Hasta holding default(DateTime), which is DateTime.MinValue, is treated the same as
        /// null, so it does not count as an end date.
        /// </summary>
        private static bool HasFechaHasta(RepresentanteDto x) => x.Hasta.HasValue && x.Hasta.Value != default(DateTime);
        private static DateTime? GetFechaHasta(RepresentanteDto x) => x.Hasta;
        /// <summary>
        /// All three of these helpers return the same affiliation number, read through the Sueldo
        /// type.
        /// </summary>
        private static string GetNumeroAfiliacion(Nomina x) => ((Sueldo)x).NumeroAfiliacionSeguridadSocialTrabajador;
        private static string GetNumeroAfiliacionTrabajador(Nomina x) => ((Sueldo)x).NumeroAfiliacionSeguridadSocialTrabajador;
        private static string GetNaf(Nomina x) => ((Sueldo)x).NumeroAfiliacionSeguridadSocialTrabajador;
        /// <summary>
        /// The nullable value is passed through unchanged, so a null amount stays null instead of
        /// becoming zero.
        /// </summary>
        private static decimal? GetBonificacionVariacion(Variacion x) => x.BonificacionFormacionContinua;
        private static decimal? GetBonificacionVariacionDto(VariacionDto x) => x.BonificacionFormacionContinua;
    }
}
