#region Usings

using System;
using System.Collections.Generic;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using AutoMapper;

#endregion

namespace Ralrolio.Evolution.Laboral.Application.Services.Remotes.Maestros
{
	/// <summary>
	/// Implements the same interface it hands to the base as its contract type, so it can be
	/// registered wherever IFormacionComplementariaTrabajadorService is expected. Each method wraps
	/// a single Invoke call.
	/// </summary>
	public class RemoteFormacionComplementariaTrabajadorService : Ralrolio.Evolution.WCF.Client.RemoteBaseService<FormacionComplementariaTrabajador, FormacionComplementariaTrabajadorDto, IFormacionComplementariaTrabajadorService>, IFormacionComplementariaTrabajadorService
	{
		/// <summary>
		/// Constructor de la clase <see cref="RemoteFormacionComplementariaTrabajadorService"/>.
		/// </summary>
		/// <param name="configurationProvider"></param>
		public RemoteFormacionComplementariaTrabajadorService(IConfigurationProvider configurationProvider)
			: base(configurationProvider)
		{
		}

		public void AsignarFormacionTrabajadores(List<TrabajadorListadoDto> trabajadores, DateTime fechaFormacion, FormacionComplementariaDto formacion)
		{
			// Returns nothing. The arguments reach Invoke without any checks here, so a null or
			// empty worker list is left to the service to handle.
			Invoke<IFormacionComplementariaTrabajadorService>(p => p.AsignarFormacionTrabajadores(trabajadores, fechaFormacion, formacion));
		}

		public System.Collections.Generic.IList<Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.FormacionComplementariaTrabajadorDto> GetFormacionesListado(System.Collections.Generic.List<Ralrolio.Evolution.Laboral.Application.Dto.Listados.TrabajadorListadoDto> list, System.Nullable<System.DateTime> nullable1, System.Nullable<System.DateTime> nullable2, Ralrolio.Evolution.Laboral.Application.Dto.Maestros.FormacionComplementariaDto formacionComplementariaDto, bool p1, bool p2)
		{
			// p1 and p2 are both bool and positional, so swapping them still compiles; keep the
			// contract's order. Null dates are passed through as they are.
			return Invoke<IFormacionComplementariaTrabajadorService, IList<FormacionComplementariaTrabajadorDto>>(p => p.GetFormacionesListado(list, nullable1, nullable2, formacionComplementariaDto, p1, p2));
		}

		public System.Collections.ObjectModel.ObservableCollection<Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.FormacionComplementariaTrabajadorDto> GetFormacionesTrabajador(int trabajadorId)
		{
			return Invoke<IFormacionComplementariaTrabajadorService, System.Collections.ObjectModel.ObservableCollection<FormacionComplementariaTrabajadorDto>>(p => p.GetFormacionesTrabajador(trabajadorId));
		}
	}
}
