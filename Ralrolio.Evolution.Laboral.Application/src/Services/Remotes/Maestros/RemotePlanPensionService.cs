/*
 * Implements IPlanPensionService by forwarding every member declared here to another
 * IPlanPensionService reached through the inherited Invoke helper. Each method wraps the
 * same-named call in a lambda and passes its arguments unchanged. The void method uses Invoke with
 * one type argument. The others also pass the result type and return whatever Invoke gives back.
 * No state is kept here beyond what the base class holds from its constructor.
 */
using System;
using System.Collections.Generic;

using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Ficheros;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Enums.Listados;
using Ralrolio.Evolution.Laboral.Domain.Enums.Siltra;
using Ralrolio.Evolution.WCF.Client;

namespace Ralrolio.Evolution.Laboral.Application.Services.Remotes.Maestros
{
    /// <summary>
    /// The generic arguments tie the base to the PlanPension entity, its PlanPensionDto and the
    /// interface that Invoke hands to each lambda; because this class also implements that
    /// interface, callers can use it anywhere an IPlanPensionService is expected.
    /// </summary>
    public class RemotePlanPensionService : RemoteBaseService<PlanPension, PlanPensionDto, IPlanPensionService>, IPlanPensionService
    {
        /// <summary>
        /// The configuration provider is only passed on to the base constructor; nothing in this
        /// class reads it.
        /// </summary>
        public RemotePlanPensionService(IConfigurationProvider configurationProvider)
            : base(configurationProvider)
        {
        }

        public void AsignarPlanPension(PlanPensionEmpresaDto planSelected, List<TrabajadorListDto> trabajadorListDtos, DateTime periodoInicial, DateTime? periodoFinal)
        {
            // The period end may be null and is forwarded as null, so an open-ended assignment is
            // left for the invoked service to interpret.
            Invoke<IPlanPensionService>(p => p.AsignarPlanPension(planSelected, trabajadorListDtos, periodoInicial, periodoFinal));
        }

        public IList<DatosG1GeroaDto> GetDatosG1Geroa(List<EmpresaLaboralListadoDto> empresaLaboralListadoDtos, DateTime periodo, bool incluirAportaciones)
        {
            return Invoke<IPlanPensionService, IList<DatosG1GeroaDto>>(p => p.GetDatosG1Geroa(empresaLaboralListadoDtos, periodo, incluirAportaciones));
        }

		public IList<GeroaDto> GenerarG1GeroaTXT(List<EmpresaLaboralListadoDto> empresaLaboralListadoDtos, DateTime periodoAportacion, DateTime fechaPago, bool incluirAportaciones)
		{
			return Invoke<IPlanPensionService, IList<GeroaDto>>(p => p.GenerarG1GeroaTXT(empresaLaboralListadoDtos, periodoAportacion, fechaPago, incluirAportaciones));
		}

		public IList<ListadoTrabajadorPlanPension> GetListadoPlanPension(DateTime periodoIni, DateTime periodoFin, IList<CentroListadoDto> centros, IList<TrabajadorListadoDto> trabajadors,
            TipoSecuencia1Enum selectedTipoSecuencia, bool imprimirSoloTotales, bool incluirNominas, bool incluirFiniquito, bool incluirAtrasosDevengados,
            bool incluirAtrasosCalculados, bool incluirbonusDevengados, bool incluirBonusCalculados, bool agruparEntidadGestora, bool agruparFichas, T100Enum? entidadGestora)
		{
			// All fifteen filter and grouping arguments, including the nullable entidadGestora,
			// are forwarded in their declared order, so a parameter added to the interface must be
			// added to both this signature and this lambda.
			return Invoke<IPlanPensionService, IList<ListadoTrabajadorPlanPension>>(p => p.GetListadoPlanPension(periodoIni, periodoFin, centros, trabajadors, selectedTipoSecuencia,
				imprimirSoloTotales, incluirNominas, incluirFiniquito, incluirAtrasosDevengados, incluirAtrasosCalculados, incluirbonusDevengados, incluirBonusCalculados,
				agruparEntidadGestora, agruparFichas, entidadGestora));
		}

		public int GetNumTrabajadoresAsignados(int idCentro, int idPlanPension)
        {
            // The count comes straight from Invoke; no counting or filtering by centro or plan
            // happens here.
            return Invoke<IPlanPensionService, int>(p => p.GetNumTrabajadoresAsignados(idCentro, idPlanPension));
        }

        public IList<PlanPensionEmpresaDto> GetPlanesCentro(int id)
        {
            return Invoke<IPlanPensionService, IList<PlanPensionEmpresaDto>>(p => p.GetPlanesCentro(id));
        }
    }
}
