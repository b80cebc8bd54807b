/*
 * Wraps the trabajador formación complementaria operations as a client of
 * IFormacionComplementariaTrabajadorService. Each method builds a lambda that calls the same-named
 * method on that interface with its own arguments. It passes the lambda to the inherited Invoke
 * and returns whatever Invoke yields. The class holds no fields, so its methods can be called in
 * any order.
 */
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
	/// The third type argument of the base is the very interface the class implements, which is why
	/// every Invoke call below names that interface as its target.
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

		/// <summary>
		/// Invoke is given only the interface type and no result type, because the assignment
		/// returns nothing. The list, date and formación reach the interface call unchanged.
		/// </summary>
		public void AsignarFormacionTrabajadores(List<TrabajadorListadoDto> trabajadores, DateTime fechaFormacion, FormacionComplementariaDto formacion)
		{
			Invoke<IFormacionComplementariaTrabajadorService>(p => p.AsignarFormacionTrabajadores(trabajadores, fechaFormacion, formacion));
		}

		public IList<FormacionComplementariaTrabajadorDto> GetFormacionesListado(List<TrabajadorListadoDto> list, DateTime? fechaInicio, DateTime? fechaFin, FormacionComplementariaDto formacionComplementariaDto, Boolean isPdf, Boolean isLongitud120)
		{
		    // isPdf and isLongitud120 are forwarded as given; this class does not interpret them.
		    return Invoke<IFormacionComplementariaTrabajadorService, IList<FormacionComplementariaTrabajadorDto>>(p => p.GetFormacionesListado(list, fechaInicio, fechaFin, formacionComplementariaDto, isPdf, isLongitud120));
		}

		public System.Collections.ObjectModel.ObservableCollection<Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.FormacionComplementariaTrabajadorDto> GetFormacionesTrabajador(int trabajadorId)
		{
			// The second type argument must match the ObservableCollection return type of the
			// interface method, or the lambda will not compile.
			return Invoke<IFormacionComplementariaTrabajadorService, System.Collections.ObjectModel.ObservableCollection<FormacionComplementariaTrabajadorDto>>(p => p.GetFormacionesTrabajador(trabajadorId));
		}
	}
}
