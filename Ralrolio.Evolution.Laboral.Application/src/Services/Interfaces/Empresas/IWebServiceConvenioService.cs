using System.Collections.Generic;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;

namespace Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas {
	/// <summary>
	/// Service with CRUD operations over the ConvenioMaestro Entity to WebService calls
	/// </summary>
	public interface IWebServiceConvenioService : ITransientDependency, ILifetimeDependency, IDbContextScoped
	{
		/// <summary>
		/// Gets a collection of all convenios
		/// </summary>
		IList<ConvenioMaestro> GetListConvenios();

		/// <summary>
		/// Obtiene un objeto ConvenioMaestro de un codigo
		/// </summary>
		/// <param name="codigo">Codigo del convenio</param>
		/// <returns>Entity ConvenioMaestro del codigo que se pasa de entrada</returns>
		ConvenioMaestro GetConvenioByCodigo(string codigo);

		/// <summary>
		/// Obtiene el último convenio maestro de un codigo
		/// </summary>
		/// <param name="codigo">Codigo del convenio</param>
		/// <returns>Dto ConvenioMaestro del codigo que se pasa de entrada</returns>
		ConvenioMaestroDto GetLastConvenioByCodigo(string codigo);

		/// <summary>
		/// Obtiene el concepto pagas garantia con id proporcionado
		/// </summary>
		/// <param name="id">Id del concepto pagas garantia</param>
		/// <returns>Concepto pagas garantia obtenido</returns>
		ConceptosPagasGarantias GetConceptosPagasGarantiasById(int id);

		/// <summary>
		/// Obtiene el máximo código de los conceptos pagas garantia de la última definición
		/// </summary>
		int GetMaxCodigoConceptosPagasGarantias();

		/// <summary>
		/// Obtener el concepto salarial con id proporcionado
		/// </summary>
		/// <param name="id">Id del concepto salarial a obtener</param>
		/// <returns>Concepto salarial obtenido</returns>
		ConceptoSalarial GetConceptoSalarialById(int id);

		/// <summary>
		/// Dado el id del concepto cra obtiene su codigo
		/// </summary>
		string GetCodigoConceptoCRAById(int id);

		/// <summary>
		/// Obtiene un concepto cra a partir de su codigo
		/// </summary>
		/// <param name="codigo">Código</param>
		/// <returns>Concepto cra</returns>
		ConceptoCRA GetCodigoConceptoCRAByCodigo(string codigo);

		/// <summary>
		/// Dada la clave f obtiene su subclave en la tabla retenciones IRPF
		/// </summary>
		SubClavePercepcionIrpf GetSubclaveRetencionBySubclaveL(string subclave);

		/// <summary>
		/// Obtiene un objeto ConvenioSeguridadSocial de un codigo
		/// </summary>
		/// <param name="codigo">Codigo del convenio</param>
		/// <returns>Entity ConvenioSeguridadSocial del codigo que se pasa de entrada</returns>
		ConvenioSeguridadSocial GetConvenioSeguridadSocialByCodigo(string codigo);

		/// <summary>
		/// Guarda un convenio maestro
		/// </summary>
		/// <param name="convenioMaestro">Convenio Maestro a guardar</param>
		bool SaveConvenioMaestro(ConvenioMaestro convenioMaestro);
	}
}
