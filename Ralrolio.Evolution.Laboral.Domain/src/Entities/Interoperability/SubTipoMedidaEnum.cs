/*
 * Sub-types of a measure, numbered 1 to 14; each is an EnumMember, so the data contract carries it
 * by name.
 */
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Interoperability
{
	/// <summary>
	/// No member is 0, so the default value of the type has no name here.
	/// </summary>
	[DataContract]
	public enum SubTipoMedidaEnum
	{
		[EnumMember]
		Convenio = 1,
		[EnumMember]
		Contrato = 2,
		[EnumMember]
		Categoria = 3,
		[EnumMember]
		Centro = 4,
		[EnumMember]
		PuestoTrabajoOCNOoDepartamento = 5,
		[EnumMember]
		DatosPersonales = 6,
		[EnumMember]
		CentroCoste = 7,
		[EnumMember]
		IncapacidadTemporal = 8,
		[EnumMember]
		Maternidad = 9,
		[EnumMember]
		Paternidad = 10,
		[EnumMember]
		RiesgoLactancia = 11,
		[EnumMember]
		RiesgoEmbarazo = 12,
		[EnumMember]
		ConciliacionFamiliar = 13,
		[EnumMember]
		OtrosPermisosAusencias = 14,
	}
}
