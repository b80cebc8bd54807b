/*
 * Declares a service that also implements ITransientDependency, ILifetimeDependency and
 * IDbContextScoped with two members: one builds a FicheroINSSEmpresaDto from a file name string,
 * the other lists FicheroRespuestaDto entries for an AutorizadoSistemaRedDto.
 */
using System;
using System.Collections.Generic;

using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Siltra.FIE;
using Ralrolio.Evolution.Laboral.Application.Dto.Siltra.LecturaFicheros;

namespace Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Siltra.LecturaFicheros
{
    public interface ILecturaFicheroINSSEmpresaService : ITransientDependency, ILifetimeDependency, IDbContextScoped
	{
		FicheroINSSEmpresaDto LeerDatosDeFichero(string fichero);

		/// <summary>
		/// periodo is nullable, so it can be omitted with null.
		/// </summary>
		IList<FicheroRespuestaDto> ObtenerFicheros(AutorizadoSistemaRedDto autorizado, DateTime? periodo);
    }
}
