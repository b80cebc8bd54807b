/*
 * Declares the pension plan service: the base operations plus assigning a plan to workers over a
 * period, a pension listing, counts and plans per centre, and G1 Geroa data and file generation.
 */
using System;
using System.Collections.Generic;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Application.Interfaces; using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Domain.Specifications.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Domain.Enums.Listados;
using Ralrolio.Evolution.Laboral.Domain.Enums.Siltra;
using Ralrolio.Evolution.Laboral.Application.Dto.Ficheros;

namespace Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros
{
    public interface IPlanPensionService : Ralrolio.Core.Application.Interfaces.IBaseService<Ralrolio.Evolution.Laboral.Application.Dto.Maestros.PlanPensionDto>, Ralrolio.Core.Application.Interfaces.IBaseService<Ralrolio.Evolution.Laboral.Application.Dto.Maestros.PlanPensionDto,Ralrolio.Evolution.Laboral.Application.Dto.Maestros.PlanPensionDto>, Ralrolio.Core.Infraestructure.CrossCutting.Dependency.ITransientDependency, Ralrolio.Core.Infraestructure.CrossCutting.Dependency.ILifetimeDependency, Ralrolio.Core.Infraestructure.CrossCutting.Scope.IDbContextScoped
    {
        /// <summary>
        /// periodoFinal is nullable while periodoInicial is not, so an assignment can be left
        /// without an end.
        /// </summary>
        void AsignarPlanPension(PlanPensionEmpresaDto planSelected, List<TrabajadorListDto> trabajadorListDtos, DateTime periodoInicial, DateTime? periodoFinal);
        /// <summary>
        /// Of its fifteen arguments, nine are Booleans passed by position, so swapping two of them
        /// still compiles; entidadGestora is the only nullable one and may be null.
        /// </summary>
        IList<ListadoTrabajadorPlanPension> GetListadoPlanPension(DateTime periodoIni, DateTime periodoFin, IList<CentroListadoDto> centros, IList<TrabajadorListadoDto> trabajadors, TipoSecuencia1Enum selectedTipoSecuencia, Boolean imprimirSoloTotales, Boolean incluirNominas, Boolean incluirFiniquito, Boolean incluirAtrasosDevengados, Boolean incluirAtrasosCalculados, Boolean incluirbonusDevengados, Boolean incluirBonusCalculados, Boolean agruparEntidadGestora, Boolean agruparFichas, T100Enum? entidadGestora);
        /// <summary>
        /// Counts by centre id and plan id, both plain Int32.
        /// </summary>
        Int32 GetNumTrabajadoresAsignados(Int32 idCentro, Int32 idPlanPension);
        IList<PlanPensionEmpresaDto> GetPlanesCentro(Int32 id);
        /// <summary>
        /// Both G1 Geroa methods take the same company list; GenerarG1GeroaTXT replaces the single
        /// periodo with a contribution period and a separate payment date.
        /// </summary>
        IList<DatosG1GeroaDto> GetDatosG1Geroa(List<EmpresaLaboralListadoDto> empresaLaboralListadoDtos, DateTime periodo, Boolean incluirAportaciones);
        IList<GeroaDto> GenerarG1GeroaTXT(List<EmpresaLaboralListadoDto> empresaLaboralListadoDtos, DateTime periodoAportacion, DateTime fechaPago, Boolean incluirAportaciones);
    }
}
