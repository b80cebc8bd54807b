/*
 * Maps professional invoices between DTOs and entities, queries them for screens and listings, and
 * bulk-imports them from semicolon-separated lines. Reads go through RepositoryFactory and come
 * back as DTOs projected with TypeAdapter. Writes build an entity in EntityFromDto or in
 * ImportarFacturas, recomputing the withholding percentage after the amounts are set. Import first
 * loads the companies, resident professionals, IRPF keys, provinces and existing resident invoices
 * grouped by year. Each line then either updates a matching invoice or creates a new one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Authorization.Interfaces;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Domain.Entities.AplicacionesRalrolio;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Domain.Factories.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Profesionales;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Profesionales;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Profesionales;
using Ralrolio.Evolution.Laboral.Domain.Factories.Profesionales;
using Ralrolio.Evolution.Laboral.Domain.Validation.Profesionales;
using Ralrolio.Core.Application.Helpers;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Profesionales
{
	public class FacturaProfesionalService : BaseService<FacturaProfesional, FacturaProfesionalDto>, IFacturaProfesionalService
	{
		public FacturaProfesionalService(IRepositoryFactory repositoryFactory, ITypeAdapter typeAdapter, IAuthorizationManager authorizationManager, IEntityDuplicateChecker duplicateChecker) : base(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker)
		{
		}

		/// <summary>
		/// Loads the invoice for an existing DTO or creates one for a new DTO, then copies scalar
		/// values and the five references by property name. Profesional is resolved separately with
		/// the same new-or-load rule. CalcularPorcentajeRetencion runs last so the percentage
		/// reflects the amounts just copied.
		/// </summary>
		public override FacturaProfesional EntityFromDto(FacturaProfesionalDto dto)
		{
			FacturaProfesional facturaProfesional;
			if (dto.IsNew)
				facturaProfesional = FacturaProfesionalFactory.CreateFacturaProfesional();
			else
				facturaProfesional = RepositoryFactory.GetById<FacturaProfesional>(dto.Id);

			facturaProfesional = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto<FacturaProfesional, FacturaProfesionalDto>(facturaProfesional, dto);
			facturaProfesional.Provincia = CopyReference<FacturaProfesional, FacturaProfesionalDto, Provincia>(facturaProfesional, dto, "Provincia");
			facturaProfesional.Empresa = CopyReference<FacturaProfesional, FacturaProfesionalDto, Empresa>(facturaProfesional, dto, "Empresa");
			facturaProfesional.Centro = CopyReference<FacturaProfesional, FacturaProfesionalDto, Centro>(facturaProfesional, dto, "Centro");
			facturaProfesional.ClavePercepcionIrpf = CopyReference<FacturaProfesional, FacturaProfesionalDto, ClavePercepcionIrpf>(facturaProfesional, dto, "ClavePercepcionIrpf");
			facturaProfesional.SubClavePercepcionIrpf = CopyReference<FacturaProfesional, FacturaProfesionalDto, SubClavePercepcionIrpf>(facturaProfesional, dto, "SubClavePercepcionIrpf");

			// The professional follows its own IsNew flag, so a new invoice can point at an
			// existing professional and an existing invoice can get a brand-new one.
			if (dto.Profesional.IsNew)
				facturaProfesional.Profesional = ProfesionalFactory.CreateProfesional();
			else
				facturaProfesional.Profesional = RepositoryFactory.GetById<Profesional>(dto.Profesional.Id);

			facturaProfesional.Profesional = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto<Profesional, ProfesionalDto>(facturaProfesional.Profesional, dto.Profesional);
			facturaProfesional.CalcularPorcentajeRetencion();
			return facturaProfesional;
		}

		/// <summary>
		/// Returns null for id 0; otherwise copies the stored invoice's properties onto a fresh
		/// factory instance and projects it to a DTO without saving it.
		/// </summary>
		public override FacturaProfesionalDto Clone(int entityId)
		{
			if (entityId == 0)
				return null;
			var factura = RepositoryFactory.GetById<FacturaProfesional>(entityId);
			var clonFactura = FacturaProfesionalFactory.CreateFacturaProfesional();

			clonFactura = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto<FacturaProfesional, FacturaProfesional>(clonFactura, factura, true);
			// The clone shares these reference entities with the source invoice rather than
			// getting copies of them.
			clonFactura.Provincia = factura.Provincia;
			clonFactura.Empresa = factura.Empresa;
			clonFactura.Centro = factura.Centro;
			clonFactura.ClavePercepcionIrpf = factura.ClavePercepcionIrpf;
			clonFactura.SubClavePercepcionIrpf = factura.SubClavePercepcionIrpf;

			return clonFactura.ProjectedAs<FacturaProfesionalDto>(TypeAdapter);
		}

		public override FacturaProfesionalDto NewDto()
		{
			return FacturaProfesionalFactory.CreateFacturaProfesional().ProjectedAs<FacturaProfesionalDto>(TypeAdapter);
		}

		/// <summary>
		/// Fails both when the validator returns null and when it reports errors.
		/// </summary>
		protected override bool Validate(FacturaProfesional entity)
		{
			var validationResult = new FacturaProfesionalValidation().Validate(entity);
			return validationResult != null && validationResult.IsValid;
		}

		public IList<ClavePercepcionIrpfDto> GetAllClaves()
		{
			var clavesIrpf = RepositoryFactory.GetAll<ClavePercepcionIrpf>().ToList().ProjectedAsCollection<ClavePercepcionIrpf, ClavePercepcionIrpfDto>(TypeAdapter);
			return clavesIrpf;
		}

		public IList<SubClavePercepcionIrpfDto> GetAllSubclaves()
		{
			var subClavesIrpf = RepositoryFactory.GetAll<SubClavePercepcionIrpf>().ToList().ProjectedAsCollection<SubClavePercepcionIrpf, SubClavePercepcionIrpfDto>(TypeAdapter);
			return subClavesIrpf;
		}

		/// <summary>
		/// Returns an empty list when no company is given, whatever the other filters are.
		/// </summary>
		public IList<FacturaProfesionalDto> GetFacturasProfesional(int? ejercicio, int? empresaId, int? centroId, bool residente)
		{
			IList<FacturaProfesional> facturasProfesional = new List<FacturaProfesional>();
			if (empresaId.HasValue)
			{
				// Only one of these two branches runs; the year filter compares against
				// FechaLiquidacion, not FechaFactura. Results are newest settlement first, ties
				// broken by highest Id.
				if (ejercicio.HasValue)
					facturasProfesional =
						RepositoryFactory.GetAll<FacturaProfesional>()
							.Where(x => ejercicio.HasValue && x.FechaLiquidacion.Year == ejercicio.Value && x.Empresa.Id == empresaId && x.Profesional.Residente == residente)
							.OrderByDescending(f => f.FechaLiquidacion)
							.ThenByDescending(i => i.Id)
							.ToList();
				if (!ejercicio.HasValue)
					facturasProfesional =
						RepositoryFactory.GetAll<FacturaProfesional>()
							.Where(x => x.Empresa.Id == empresaId && x.Profesional.Residente == residente)
							.OrderByDescending(f => f.FechaLiquidacion)
							.ThenByDescending(i => i.Id)
							.ToList();
				// The centre filter runs in memory on the already loaded list and keeps the sort
				// order.
				if (centroId.HasValue)
					facturasProfesional = facturasProfesional.Where(x => x.Centro.Id == centroId).ToList();
			}

			return facturasProfesional.ProjectedAsCollection<FacturaProfesional, FacturaProfesionalDto>(TypeAdapter);
		}

		/// <summary>
		/// The result is the last match in whatever order the repository returns, since no ordering
		/// is applied; it is null when nothing matches.
		/// </summary>
		public FacturaProfesionalDto GetLastFacturaProfesionalByNifCif(String nifCif, EmpresaListDto empresa, bool residente)
		{
			FacturaProfesional factura = null;
			FacturaProfesionalDto result = null;
			var facturas = RepositoryFactory.GetAll<FacturaProfesional>().Where(x => x.Profesional.Residente == residente && x.Profesional.NifCif == nifCif && x.Empresa.Id == empresa.Id);

			factura = facturas.ToList().LastOrDefault();

			if (factura != null)
				result = factura.ProjectedAs<FacturaProfesionalDto>(TypeAdapter);

			return result;
		}

		/// <summary>
		/// Matches on professional, company and centre ids, ignoring residency, and again takes the
		/// last row of the unordered result.
		/// </summary>
		public FacturaProfesionalDto GetLastFacturaProfesional(ProfesionalDto profesionalDto, EmpresaListDto empresa, CentroListDto centro)
		{
			FacturaProfesional factura = null;
			FacturaProfesionalDto result = null;
			var facturas =
				RepositoryFactory.GetAll<FacturaProfesional>()
					.Where(x => x.Profesional.Id == profesionalDto.Id && x.Empresa.Id == empresa.Id && x.Centro.Id == centro.Id);

			factura = facturas.ToList().LastOrDefault();

			if (factura != null)
				result = factura.ProjectedAs<FacturaProfesionalDto>(TypeAdapter);

			return result;
		}

		/// <summary>
		/// Names of the write and read permissions this service works with, handed to the base
		/// class.
		/// </summary>
		protected override string CrudPermission
		{
			get { return "CrudFacturasYOtrosDeclarados"; }
		}

		protected override string ReadPermission
		{
			get { return "AccesoFacturasYOtrosDeclarados"; }
		}

		/// <summary>
		/// A null empresa searches all companies; a null tipoFactura or empty nifCif disables that
		/// filter. Both date bounds are inclusive on FechaLiquidacion.
		/// </summary>
		public IList<FacturaProfesionalDto> GetListadoFacturasProfesionales(EmpresaListDto empresa, NaturalezaEnum? tipoFactura, String nifCif, DateTime fechaDesde, DateTime fechaHasta)
		{
			var source = new List<FacturaProfesional>();

			// The upper date goes through EndOfDay, except DateTime.MaxValue, which is left
			// unchanged. For example, asking up to 31 January then still matches settlements later
			// on that day.
			if (fechaHasta != DateTime.MaxValue) fechaHasta = fechaHasta.EndOfDay();

			if (empresa == null)
				source = RepositoryFactory.GetAll<FacturaProfesional>()
					.Where(c => (tipoFactura.HasValue ? (int)c.TipoFactura == (int)tipoFactura.Value : true) &&
								(!String.IsNullOrEmpty(nifCif) ? c.Profesional.NifCif == nifCif : true) && (c.FechaLiquidacion >= fechaDesde && c.FechaLiquidacion <= fechaHasta))
					.OrderByDescending(f => f.FechaLiquidacion)
					.ThenByDescending(i => i.Id)
					.ToList();
			else
				source = RepositoryFactory.GetAll<FacturaProfesional>()
					.Where(c => c.Empresa.Id == empresa.Id &&
								(tipoFactura.HasValue ? (int)c.TipoFactura == (int)tipoFactura.Value : true) &&
								(!String.IsNullOrEmpty(nifCif) ? c.Profesional.NifCif == nifCif : true) && (c.FechaLiquidacion >= fechaDesde && c.FechaLiquidacion <= fechaHasta))
					.OrderByDescending(f => f.FechaLiquidacion)
					.ThenByDescending(i => i.Id)
					.ToList();

			return source.ProjectedAsCollection<FacturaProfesional, FacturaProfesionalDto>(TypeAdapter);
		}

		/// <summary>
		/// NIF matching is case-insensitive by upper-casing both sides; the first matching
		/// professional with the given residency is returned, or null.
		/// </summary>
		public ProfesionalDto GetProfesionalByNif(String nif, bool residente)
		{
			var profesional = RepositoryFactory.GetAll<Profesional>()
				.Where(p => p.NifCif.ToUpper().Equals(nif.ToUpper()) && p.Residente == residente)
				.FirstOrDefault();
			return profesional == null ? null : profesional.ProjectedAs<ProfesionalDto>(TypeAdapter);
		}

		/// <summary>
		/// Filters by company id and the selected key's id.
		/// </summary>
		public IList<FacturaProfesionalDto> GetFacturas(int empresaId, int SelectedEjercicio, ClavePercepcionIrpfDto SelectedClave, SubClavePercepcionIrpfDto SelectedSubClave)
		{
			var facturas =
				RepositoryFactory.GetAll<FacturaProfesional>()
					.Where(x => x.Empresa.Id == empresaId && x.ClavePercepcionIrpf.Id == SelectedClave.Id)
					.ToList();
			return facturas.ProjectedAsCollection<FacturaProfesional, FacturaProfesionalDto>();
		}

		/// <summary>
		/// Returns true if at least one line was saved; false for null, empty, or lines whose
		/// company NIF is unknown.
		/// </summary>
		public bool ImportarFacturas(List<string> lineas, bool ficheroExcel = false)
		{
			bool result = false;
			if (lineas != null && lineas.Count > 0)
			{
				// All lookups are loaded once before the loop. Only resident professionals and
				// keys and subkeys marked for residents are candidates for matching.
				var empresasLaborales = RepositoryFactory.GetAll<EmpresaLaboral>(x => x.Empresa, x => x.MainCentro);

				var profesionalsTrabajadores = RepositoryFactory.GetAll<Profesional>().Where(x => x.Residente == true);
				var clavesIrpf = RepositoryFactory.GetAll<ClavePercepcionIrpf>().Where(x => x.TrabajadorNoResidente == false);
				var subClavesIrpf = RepositoryFactory.GetAll<SubClavePercepcionIrpf>().Where(x => x.ClavePercepcionIrpf != null && x.TrabajadorNoResidente == false);
				var provincias = RepositoryFactory.GetAll<Provincia>();

				// A snapshot of existing resident invoices grouped by invoice year, used by
				// BuscarFacturaContabilidad. Invoices saved during this import are not added to
				// it.
				IList<IGrouping<int, FacturaProfesional>> facturasContabilidadGroupAnyo = RepositoryFactory.GetAll<FacturaProfesional>()
					.Where(x => x.Profesional.Residente == true)
					.OrderBy(x => x.FechaFactura.Year)
					.GroupBy(x => x.FechaFactura.Year)
					.ToList();
				IList<FacturaProfesional> facturasNuevas = new List<FacturaProfesional>();

				foreach (string linea in lineas)
				{
					if (!string.IsNullOrEmpty(linea))
					{
						var campos = linea.Split(';');
						if (campos != null && campos.Count() > 0)
						{
							// The origin is read from the second-to-last field, independent of the
							// column layout chosen below.
							var origen = campos[campos.Count() - 2].Safe().ToUpper();

							string nifEmpresa = string.Empty;
							string empresa = string.Empty;
							string nifTrabajador = string.Empty;
							string nombreTrabajador = string.Empty;
							string fechaFactura = string.Empty;
							string numeroFactura = string.Empty;
							string clave = string.Empty;
							string subclave = string.Empty;
							string baseRetencion = string.Empty;
							string importeRetencion = string.Empty;
							string valoracion = string.Empty;
							string tramite = string.Empty;
							string ingresoCuenta = string.Empty;
							string ingresoCuentaRepercutido = string.Empty;
							string codigoProvincia = string.Empty;
							int cont = 0;

							// Fields are read by a running index. Company NIF, company name,
							// worker NIF, worker name, invoice date and invoice number take
							// indexes 0 to 5.
							nifEmpresa = FileHelper.GetDatoLineaFichero(campos, cont++);
							empresa = FileHelper.GetDatoLineaFichero(campos, cont++);
							nifTrabajador = FileHelper.GetDatoLineaFichero(campos, cont++);
							nombreTrabajador = FileHelper.GetDatoLineaFichero(campos, cont++);
							fechaFactura = FileHelper.GetDatoLineaFichero(campos, cont++);
							numeroFactura = FileHelper.GetDatoLineaFichero(campos, cont++);
							// Non-Excel lines carry two extra columns after the invoice number.
							// Clave is therefore at index 8 and the province code at 16, against 6
							// and 14 for Excel lines.
							if (!ficheroExcel)
							{
								cont++;
								cont++;
							}
							clave = FileHelper.GetDatoLineaFichero(campos, cont++);
							subclave = FileHelper.GetDatoLineaFichero(campos, cont++);
							baseRetencion = FileHelper.GetDatoLineaFichero(campos, cont++);
							importeRetencion = FileHelper.GetDatoLineaFichero(campos, cont++);
							valoracion = FileHelper.GetDatoLineaFichero(campos, cont++);
							tramite = FileHelper.GetDatoLineaFichero(campos, cont++);
							ingresoCuenta = FileHelper.GetDatoLineaFichero(campos, cont++);
							ingresoCuentaRepercutido = FileHelper.GetDatoLineaFichero(campos, cont++);
							codigoProvincia = FileHelper.GetDatoLineaFichero(campos, cont++).Safe();

							Provincia provincia = null;
							if (!string.IsNullOrEmpty(codigoProvincia))
							{
								// The province code is padded to two characters with '0' before
								// lookup, so a value like 8 is compared as 08.
								codigoProvincia = codigoProvincia.Safe().SubstringPadLeftSafe(2, '0');
								provincia = provincias.Where(x => x.Codigo == codigoProvincia).FirstOrDefault();
							}

							FacturaProfesional factura = null;
							// An existing invoice with the same number and exact invoice date is
							// updated in place; otherwise a new one is created.
							FacturaProfesional facturaContabilidad = BuscarFacturaContabilidad(fechaFactura.ToDateTime(), numeroFactura, facturasContabilidadGroupAnyo);
							if (facturaContabilidad != null)
							{
								factura = facturaContabilidad;

								//si la factura no tiene provincia le ponemos la provincia indicada en la línea
								if (factura.Provincia == null && provincia != null)
									factura.Provincia = provincia;
							}
							else
								factura = FacturaProfesionalFactory.CreateFacturaProfesional();

							// Company matching by NIF is case-insensitive. If no company matches,
							// the whole line is skipped and nothing is saved for it.
							factura.Empresa = empresasLaborales.Where(x => x.Empresa.NifCif.ToUpper() == nifEmpresa.ToUpper()).Select(x => x.Empresa).FirstOrDefault();

							if (factura.Empresa != null)
							{
								// The invoice's centre is the company's main centre.
								factura.Centro = empresasLaborales.Where(x => x.Empresa.NifCif.ToUpper() == nifEmpresa.ToUpper()).Select(x => x.MainCentro).FirstOrDefault();
								// An unknown worker NIF produces a new professional with
								// upper-cased NIF and name.
								var profesional = profesionalsTrabajadores.Where(x => x.NifCif.ToUpper() == nifTrabajador.ToUpper()).FirstOrDefault();

								if (profesional != null)
									factura.Profesional = profesional;
								else
									factura.Profesional = ProfesionalFactory.CreateProfesional(nifTrabajador.ToUpper(), nombreTrabajador.ToUpper());

								//si el profesional no tiene domicilio le creamos uno, y si éste no tiene provincia le ponemos la provincia de la factura
								if (factura.Profesional.DomicilioResidente == null)
									factura.Profesional.DomicilioResidente = DomicilioFactory.CreateDomicilio();
								// Runs after the domicile is guaranteed to exist. If the line had
								// no province, WithProvincia receives null.
								if (factura.Profesional.DomicilioResidente.Provincia == null)
									factura.Profesional.DomicilioResidente.WithProvincia(provincia);

								factura.FechaFactura = fechaFactura.ToDateTime();
								factura.FechaLiquidacion = factura.FechaFactura;
								// The settlement date always follows the invoice date, so any
								// earlier settlement date on an existing invoice is overwritten.
								// The line gives no accrual year: it stays as the invoice has it while
								// earlier than the settlement's year, else it is cleared as on a new invoice.
								if (factura.EjercicioDevengo >= factura.FechaLiquidacion.Year)
									factura.EjercicioDevengo = null;
								factura.NumFacturaDocumento = numeroFactura;
								// A clave or subclave code that matches nothing leaves the
								// reference null.
								factura.ClavePercepcionIrpf = clavesIrpf.Where(x => x.Codigo == clave).FirstOrDefault();
								factura.SubClavePercepcionIrpf = subClavesIrpf.Where(x => x.Codigo == subclave).FirstOrDefault();

								factura.BaseRetencion = baseRetencion.ToDecimal();
								factura.ImporteRetencion = importeRetencion.ToDecimal();
								factura.Valoracion = valoracion.ToDecimal();
								factura.IngresoACuenta = ingresoCuenta.ToDecimal();
								factura.IngresoACuentaRepercutido = ingresoCuentaRepercutido.ToDecimal();
								// Called after all amounts are set, since the percentage is
								// derived from them.
								factura.CalcularPorcentajeRetencion();
								// Overwrites the province even on an existing invoice, including
								// with null when the line has none.
								factura.Provincia = provincia;
								// Any origin text other than the name of AplicacionEnum.CONT,
								// compared upper-cased, is stored as LAB.
								if (origen == AplicacionEnum.CONT.ToString())
									factura.Origen = AplicacionEnum.CONT;
								else
									factura.Origen = AplicacionEnum.LAB;

								// Each invoice is saved on its own as the loop goes, so lines
								// processed before a failure stay saved.
								InternalSaveOrUpdate(factura, true);
								result = true;
							}
						}
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Scans the year groups in order and stops at the first group whose key equals the invoice
		/// year. Within it, both the invoice number and the full FechaFactura must match, time
		/// included. It returns null when no group has that year or nothing in it matches.
		/// </summary>
		private FacturaProfesional BuscarFacturaContabilidad(DateTime fechaFactura, string numeroFactura, IList<IGrouping<int, FacturaProfesional>> facturasContabilidadGroupAnyo)
		{
			FacturaProfesional factura = null;
			bool encontrado = false;
			int cont = 0;

			if (facturasContabilidadGroupAnyo != null)
			{
				while (!encontrado && cont < facturasContabilidadGroupAnyo.Count())
				{
					if (facturasContabilidadGroupAnyo[cont].Key == fechaFactura.Year)
					{
						// Once the year's group is found the search ends, even when no invoice in
						// it matches.
						factura = facturasContabilidadGroupAnyo[cont].ToList().Where(x => x.NumFacturaDocumento == numeroFactura && x.FechaFactura == fechaFactura).FirstOrDefault();
						encontrado = true;
					}
					cont++;
				}
			}
			return factura;
		}
	}
}
