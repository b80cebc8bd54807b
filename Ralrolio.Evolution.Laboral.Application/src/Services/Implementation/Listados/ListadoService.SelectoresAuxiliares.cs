/*
 * Named selectors and predicates over listing DTOs, domain entities and groupings, with signatures
 * that fit LINQ key, value and filter delegates within the partial ListadoService. Every member
 * except the factura projection is static and holds no state; that projection is an instance
 * member because it reads the service's TypeAdapter.
 */
namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados {
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using Ralrolio.Core.Application.Dto;
    using Ralrolio.Core.Domain;
    using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
    using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
    using Ralrolio.Evolution.Application.Dto.Empresas;
    using Ralrolio.Evolution.Domain.Entities.Bancos;
    using Ralrolio.Evolution.Domain.Entities.Empresas;
    using Ralrolio.Evolution.Domain.Entities.Maestros;
    using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
    using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
    using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
    using Ralrolio.Evolution.Laboral.Application.Dto.Profesionales;
    using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
    using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Profesionales;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Deudas;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;

    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped {

        private static decimal GetPorcentajeParticipacion(DepartamentoTrabajadorListDto r) => r.PorcentajeParticipacion;
        private static int GetIdCentro(DepartamentoTrabajadorListDto r) => r.IdCentro;
        /// <summary>
        /// Reads through the Trabajador navigation, so a tramo whose Trabajador is null throws
        /// NullReferenceException instead of yielding a key.
        /// </summary>
        private static int GetIdTrabajadorTramo(Tramo x) => x.Trabajador.Id;
        /// <summary>
        /// Passes BCP through unchanged, so a null stays null for whatever consumes the selector.
        /// </summary>
        private static decimal? GetBcpTramo(Tramo x) => x.BCP;
        private static int GetIdTrabajador(TrabajadorListadoDto x) => x.Id;
        private static int GetClaveGrupoNomina(IGrouping<int, Nomina> x) => x.Key;
        /// <summary>
        /// Materializes the group into a new List on each call, so the result does not re-enumerate
        /// the grouping later.
        /// </summary>
        private static List<Nomina> GetNominasGrupo(IGrouping<int, Nomina> x) => x.ToList();        
        private static bool EsDistribucionPorDias(DatosCalculoPagaExtra x) => x.TipoDistribucion == DistribucionPagasExtra.Dias;
        /// <summary>
        /// A forecast counts if either amount is strictly positive: Importe 0 with CosteTC1 12.5
        /// gives true, while both at 0 or below gives false.
        /// </summary>
        private static bool TieneImportePrevision(TrabajadorPrevisionPagaExtraDto x) => x.Importe > 0 || x.CosteTC1 > 0;
        private static int GetIdTrabajadorListado(TrabajadorListadoDto x) => x.Id;
        private static int GetIdEmpresaOriginal(EmpresaLaboralListadoDto x) => x.IdEmpresaOriginal;
        private static int GetClaveGrupoFactura(IGrouping<int, FacturaProfesional> x) => x.Key;
        /// <summary>
        /// Maps every factura in the group to FacturaProfesionalDto through the service's
        /// TypeAdapter and materializes the result, keeping the group's order.
        /// </summary>
        private List<FacturaProfesionalDto> ProyectarFacturasGrupo(IGrouping<int, FacturaProfesional> x) => x.ProjectedAsCollection<FacturaProfesional, FacturaProfesionalDto>(this.TypeAdapter).ToList();
        private static DateTime GetFechaLiquidacion(FacturaProfesionalDto x) => x.FechaLiquidacion;
        private static string GetCodigoEmpresa(ListadoDetalleActividadesEconomicasDto x) => x.CodigoEmpresa;
        private static int GetIdTrabajadorDetalle(TrabajadorListadoDto x) => x.Id;
        /// <summary>
        /// Uses a strict comparison, so debts with zero or negative ImportePendiente are excluded.
        /// </summary>
        private static bool TieneImportePendiente(DeudaBase x) => x.ImportePendiente > 0;
    }
}
