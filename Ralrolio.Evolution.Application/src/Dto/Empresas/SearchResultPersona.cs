/*
 * Groups the results of a person search into three lists: companies, representatives and workers.
 * Nothing initialises the lists, so each stays null until a caller assigns it.
 */
using System.Collections.Generic;

namespace Ralrolio.Evolution.Application.Dto.Empresas
{
	public class SearchResultPersona
	{
		private IList<EmpresaDto> _empresas;
		private IList<PersonaDto> _representantes;
		private IList<PersonaDto> _trabajadores;

		public IList<EmpresaDto> Empresas
		{
			get { return _empresas; }
			set { _empresas = value; }
		}

		public IList<PersonaDto> Representantes
		{
			get { return _representantes; }
			set { _representantes = value; }
		}

		public IList<PersonaDto> Trabajadores
		{
			get { return _trabajadores; }
			set { _trabajadores = value; }
		}


	}
}
