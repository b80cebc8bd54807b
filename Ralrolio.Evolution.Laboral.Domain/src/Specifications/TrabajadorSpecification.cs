using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;


using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Core.Domain.Specification;

namespace Ralrolio.Evolution.Laboral.Domain.Specifications
{
	/// <summary>
	/// Specifications related to Person entities.
	/// </summary>
	public class TrabajadorSpecification
	{
		#region Public Methods

		/// <summary>
		/// Gets a <see cref="ISpecification{Trabajador}"/> of a Empresa
		/// </summary>
		/// <param name="empresaId">
		/// The id of empresa whose specification will be able to be created.
		/// </param>
		/// <returns>
		/// The specification created.
		/// </returns>
		public static ISpecification<Trabajador> GetTrabajadoresByEmpresa(int empresaId) {
			// Zero is rejected so the filter never runs against an empty company id; the message
			// comes from the "EmpresaNoNueva" resource label.
			if (empresaId == 0) {
				// Obtiene el mensaje del recurso.
				 string errorMessage = ResourceProviderFactory.TranslateLabel("EmpresaNoNueva");

				throw new ArgumentException(errorMessage);
			}
			return new DirectSpecification<Trabajador>(x =>
			                                           x.Empresa.Id == empresaId);
		}
		/// <summary>
		/// Gets a <see cref="ISpecification{Trabajador}"/> of a NifCif
		/// </summary>
		/// <param name="nifCif">
		/// The nif or cif of trabajador whose specification will be able to be created.
		/// </param>
		/// <param name="idToExclude">
		/// The id of the trabajador to exclude. Use when modifying trabajador
		/// </param>
		/// <returns>
		/// The specification created.
		/// </returns>
		public static ISpecification<Trabajador> GetTrabajadoresByNifCif(string nifCif, int? idToExclude = null) {
			// Both null and empty are rejected here, and both raise ArgumentNullException.
			if (string.IsNullOrEmpty(nifCif)) {
				throw new ArgumentNullException("nifCif");
			}
			// With idToExclude null, x.Id != null is true for every row, so no trabajador is
			// excluded; passing an id lets a trabajador being modified skip matching its own tax
			// ID.
			return new DirectSpecification<Trabajador>(x =>
				x.Id != idToExclude
				&& x.NifCif == nifCif);
		}
		/// <summary>
		/// Gets a <see cref="ISpecification{Bonificacion}"/> of a ModalidadContrato
		/// </summary>
		/// <param name="modalidad">
		/// Modalidad de Contrato.
		/// </param>
		/// <returns>
		/// The specification created.
		/// </returns>
		public static ISpecification<Bonificacion> GetBonificacionesByModalidadContrato(ModalidadContratoEnum? modalidad) {
			// The modalidad argument is not used; every Bonificacion whose Id is not zero is
			// selected, whatever the value passed.
			return new DirectSpecification<Bonificacion>(x =>  x.Id != 0);
		}
		/// <summary>
		/// Gets a <see cref="ISpecification{Bonificacion}"/> of a codigo
		/// </summary>
		/// <param name="codigo">
		/// El codigo de la bonificacion a filtrar.
		/// </param>
		/// <returns>
		/// The specification created.
		/// </returns>
		public static ISpecification<Bonificacion> GetBonificacionesByCodigo(int codigo) {
			return new DirectSpecification<Bonificacion>(x =>  x.Codigo == codigo);
		}
		
		/// <summary>
		/// Gets a <see cref="ISpecification{ClavePercepcionIrpf}"/> of a trabajadorNoResidente value
		/// </summary>
		/// <param name="trabajadorNoResidente">
		/// Select only claves whose trabajadorNoResidente matches this value.
		/// </param>
		/// <returns>
		/// The specification created.
		/// </returns>
		public static ISpecification<ClavePercepcionIrpf> GetClavesPercepcionIrpf(bool trabajadorNoResidente) {
			return new DirectSpecification<ClavePercepcionIrpf>(x =>  x.TrabajadorNoResidente == trabajadorNoResidente);
		}
		/// <summary>
		/// Gets a <see cref="ISpecification{SubClavePercepcionIrpf}"/> of a ClavePercepcionIrpf
		/// </summary>
		/// <param name="clavePercepcionIrpf">
		/// The clave whose subclaves will be selected.
		/// </param>
		/// <returns>
		/// The specification created.
		/// </returns>
		public static ISpecification<SubClavePercepcionIrpf> GetSubClavesPercepcionIrpf(ClavePercepcionIrpf clavePercepcionIrpf) {
			// A null clave selects the subclaves that have no parent clave, not every subclave.
			if (clavePercepcionIrpf == null) {
				return new DirectSpecification<SubClavePercepcionIrpf>(x =>  x.ClavePercepcionIrpf == null);
			}
			// For a non-resident clave, subclaves are chosen by their own TrabajadorNoResidente
			// flag rather than by parent id, so they may belong to any clave.
			if (clavePercepcionIrpf.TrabajadorNoResidente) {
				return new DirectSpecification<SubClavePercepcionIrpf>(x =>  x.TrabajadorNoResidente);
			} else {
				return new DirectSpecification<SubClavePercepcionIrpf>(x =>  x.ClavePercepcionIrpf.Id == clavePercepcionIrpf.Id);
			}
		}
		/// <summary>
		/// Gets a <see cref="ISpecification{Trabajador}"/> of a CodigoConvenio
		/// </summary>
		/// <param name="codigoConvenio">
		/// El código del convenio a buscar.
		/// </param>
		/// <returns>
		/// The specification created.
		/// </returns>
		public static ISpecification<Trabajador> GetTrabajadorByConvenio(string codigoConvenio) {
			// A trabajador matches when at least one of its Fichas carries the agreement code; one
			// with no Fichas never matches.
			return new DirectSpecification<Trabajador>(x =>
             	x.Fichas.Any(y => y.DatosIdentificacion.ConvenioColectivo.Codigo == codigoConvenio));
		}
		/// <summary>
		/// Gets a <see cref="ISpecification{Ficha}"/> of a CodigoConvenio
		/// </summary>
		/// <param name="codigoConvenio">
		/// El código del convenio a buscar.
		/// </param>
		/// <returns>
		/// The specification created.
		/// </returns>
		public static ISpecification<Ficha> GetFichaByConvenio(string codigoConvenio) {
			return new DirectSpecification<Ficha>(x =>
             	x.DatosIdentificacion.ConvenioColectivo.Codigo == codigoConvenio);
		}
		/// <summary>
		/// Gets a <see cref="ISpecification{Ocupacion}"/> of a Codigo
		/// </summary>
		/// <param name="codigo">
		/// El codigo de la ocupacion.
		/// </param>
		/// <returns>
		/// The specification created.
		/// </returns>
		public static ISpecification<Ocupacion> GetOcupacionByCodigo(string codigo) {
			// Only the argument is lowercased, so the stored Codigo must already be lowercase to
			// match; for example, "ABC" looks for "abc". A null codigo throws
			// NullReferenceException when the specification is built.
			return new DirectSpecification<Ocupacion>(x =>  x.Codigo == codigo.ToLower());
		}
		/// <summary>
		/// Gets a <see cref="ISpecification{TipoRelacionLaboralCaracterEspecial}"/> of a Codigo
		/// </summary>
		/// <param name="codigo">
		/// El codigo de la relacion laboral de caracter especial.
		/// </param>
		/// <returns>
		/// The specification created.
		/// </returns>
		public static ISpecification<TipoRelacionLaboralCaracterEspecial> GetRelacionLaboralCaracterEspecialByCodigo(string codigo) {
            return new DirectSpecification<TipoRelacionLaboralCaracterEspecial>(x => x.Codigo == codigo);
		}
		/// <summary>
		/// Gets a <see cref="ISpecification{Trabajador}"/> of a Empresa
		/// </summary>
		/// <param name="empresaId">
		/// The id of empresa whose specification will be able to be created.
		/// </param>
		/// <param name="trabajadorToExcludeId">
		/// El Id del trabajador  excluir del resultado
		/// </param>
		/// <returns>
		/// The specification created.
		/// </returns>
		public static ISpecification<Trabajador> GetTrabajadoresSustitutos(int empresaId, int trabajadorToExcludeId) {
			// Applies the company filter first, so an empresaId of zero throws ArgumentException
			// before the exclusion is added.
			return new AndSpecification<Trabajador>(GetTrabajadoresByEmpresa(empresaId),
				new DirectSpecification<Trabajador>(x => x.Id != trabajadorToExcludeId));
		}
		/// <summary>
		/// Gets a <see cref="ISpecification{Trabajador}"/> of a list of Empresas
		/// </summary>
		/// <param name="empresasId">
		/// List of empresas whose trabajadores will be obtained.
		/// </param>
		/// <returns>
		/// The specification created.
		/// </returns>
		public static ISpecification<Trabajador> GetTrabajadoresInEmpresas(IEnumerable<int> empresasId) {
			// Rows with no Empresa are rejected before the Contains test. The caller's collection
			// is captured by reference, so later changes to it affect the query; an empty
			// collection matches nothing.
			return new DirectSpecification<Trabajador>(x =>
				x.Empresa != null &&
				empresasId.Contains(x.Empresa.Id));
		}
		/// <summary>
		/// Gets a <see cref="ISpecification{Trabajador}"/> of a list of Ids de Trabajadores
		/// </summary>
		/// <param name="trabajadoresId">
		/// List of Trabajadores to retrieve.
		/// </param>
		/// <returns>
		/// The specification created.
		/// </returns>
		public static ISpecification<Trabajador> GetTrabajadoresInList(IEnumerable<int> trabajadoresId) {
			// An empty id list selects no trabajadores; duplicate ids do not produce duplicate
			// rows.
			return new DirectSpecification<Trabajador>(x =>
			                                           trabajadoresId.Contains(x.Id));
		}
		/// <summary>
		/// Gets a <see cref="ISpecification{Trabajador}"/> of a Naf
		/// </summary>
		/// <param name="naf">
		/// The naf of trabajador whose specification will be able to be created.
		/// </param>
		/// <returns>
		/// The specification created.
		/// </returns>
		public static ISpecification<Trabajador> GetTrabajadoresByNaf(string naf) {
			// Null and empty NAF values are both rejected up front with ArgumentNullException.
			if (string.IsNullOrEmpty(naf)) {
				throw new ArgumentNullException("naf");
			}
			// The null check excludes trabajadores without a NAF; naf is already known to be
			// non-empty here.
			return new DirectSpecification<Trabajador>(x =>
				 x.NAF != null && x.NAF == naf
			);
		}
		/// <summary>
		/// Select the default ClavePercepcionIrpf.
		/// </summary>
		/// <returns>
		/// The specification created.
		/// </returns>
		public static ISpecification<ClavePercepcionIrpf> GetDefaultClavePercepcionIrpf() {
			// The default clave is identified only by the fixed code "A"; changing that code in
			// the data breaks this lookup.
			return new DirectSpecification<ClavePercepcionIrpf>(x => x.Codigo == "A");
		}
		#endregion Specification factory methods
	}
}
