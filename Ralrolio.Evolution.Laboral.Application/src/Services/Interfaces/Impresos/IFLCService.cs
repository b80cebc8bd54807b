using System.Collections.Generic;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Laboral.Application.Dto.Impresos;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Implementation.Impresos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Impresos;

namespace Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Impresos {
	/// <summary>
	/// Service with FLC operations
	/// </summary>
	public interface IFLCService : ITransientDependency, ILifetimeDependency, IDbContextScoped {

		/// <summary>
		/// Obtiene las empresas que tienen los centros con el estado ALTA y el tipo de cuenta de cotizacion requerido
		/// </summary>
		/// <param name="formaPago">Forma de pago requerida</param>
		/// <returns>Lista de empresas</returns>
		IList<EmpresaLaboralListadoDto> GetEmpresas(FormaPagoFLCEnum? formaPago);

		/// <summary>
		/// Obtiene los FLC creados de la empresa y del ejercicio pasado
		/// </summary>
		/// <param name="idEmpresa">Id de la empresa</param>
		/// <param name="ejercicio">Ejercicio</param>
		/// <returns>FLC creado</returns>
		IList<FLCCreadoDto> GetFLCCreadosOfEmpresa(int idEmpresa, int ejercicio);

		/// <summary>
		/// Crea un FLC
		/// </summary>
		/// <param name="idEmpresa">Id de la empres</param>
		/// <returns>FLC creado</returns>
		FLCCreadoDto CreateFLC(int idEmpresa);

		/// <summary>
		/// Genera un FLC
		/// </summary>
		/// <param name="empresaLaboral">Empresa que ha de tener el FLC</param>
		/// <param name="periodoLiquidacionDesde">Periodo liquidación</param>
		/// <param name="periodoLiquidacionHasta">Periodo liquidación</param>
		/// <param name="tipoFueraDePlazo">Tipo extempóraneo</param>
		/// <param name="incluirNominas">Si ha de incluir las nóminas</param>
		/// <param name="incluirAtrasos">Si ha de incluir los atrasos</param>
		/// <param name="incluirBonus">Si ha de incluir los bonus</param>
		/// <param name="incluirComplementarias">Si ha de incluir las complementarias</param>
		/// <returns>FLCs generados</returns>
		IList<FLCCreadoDto> CreateFLC(EmpresaLaboralListadoDto empresaLaboral, System.DateTime periodoLiquidacionDesde, System.DateTime periodoLiquidacionHasta, decimal tipoFueraDePlazo, bool incluirNominas, bool incluirAtrasos, bool incluirBonus, bool incluirComplementarias);

		/// <summary>
		/// Obtiene todos los codigos cuentas de cotización de los centros no cerrados
		/// </summary>
		/// <param name="idEmpresa">Id de la empresa laboral</param>
		/// <returns>Lista de codigo cuentas de cotización</returns>
		IList<InfoCCCDeCentrosDto> GetAllCCC(int idEmpresa);

		/// <summary>
		/// Guarda el FLC creado
		/// </summary>
		/// <param name="dto">Dto del FLC a guardar</param>
		/// <returns>FLC guardado</returns>
		FLCCreadoDto SaveFLCCreado(FLCCreadoDto dto);
	}
}
