/*
 * Declares the contract for FacturaProfesionalDto records on top of
 * IBaseService<FacturaProfesionalDto>, adding lists of ClavePercepcionIrpfDto and
 * SubClavePercepcionIrpfDto, invoice queries filtered by company, centre, ejercicio, period or
 * NIF/CIF, and a bulk import. The values from GetAllClaves and GetAllSubclaves have the types
 * GetFacturas takes as its selected clave and subclave.
 */
using System;
using System.Collections.Generic;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Profesionales;
using Ralrolio.Evolution.Laboral.Domain.Entities.Profesionales;

namespace Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Profesionales
{
	public interface IFacturaProfesionalService : IBaseService<FacturaProfesionalDto>
	{
		IList<ClavePercepcionIrpfDto> GetAllClaves();
		IList<SubClavePercepcionIrpfDto> GetAllSubclaves();
		/// <summary>
		/// ejercicio, empresaId and centroId are nullable, while residente is required here and in
		/// both NIF lookups.
		/// </summary>
		IList<FacturaProfesionalDto> GetFacturasProfesional(int? ejercicio, int? empresaId, int? centroId, bool residente);
		FacturaProfesionalDto GetLastFacturaProfesionalByNifCif(string nifCif, EmpresaListDto empresa, bool residente);
		FacturaProfesionalDto GetLastFacturaProfesional(ProfesionalDto profesionalDto, EmpresaListDto empres, CentroListDto centro);
		IList<FacturaProfesionalDto> GetListadoFacturasProfesionales(EmpresaListDto empresa, NaturalezaEnum? tipoFactura, string nifCif, DateTime fechaDesde, DateTime fechaHasta);
		ProfesionalDto GetProfesionalByNif(string nif, bool residente);
		IList<FacturaProfesionalDto> GetFacturas(int empresaId, int SelectedEjercicio, ClavePercepcionIrpfDto SelectedClave, SubClavePercepcionIrpfDto SelectedSubClave);
		/// <summary>
		/// Takes the input as a list of strings; ficheroExcel defaults to false, and a bool is
		/// returned.
		/// </summary>
		bool ImportarFacturas(List<string> lineas, bool ficheroExcel = false);
	}
}
