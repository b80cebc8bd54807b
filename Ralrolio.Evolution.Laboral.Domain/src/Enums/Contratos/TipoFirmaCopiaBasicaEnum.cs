/*
 * Signature and copy options numbered 1 to 11 with no gaps. Zero, the enum default, names no
 * member, and each member is serialized by its name.
 */
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Enums.Contratos
{
	[DataContract]
	public enum TipoFirmaCopiaBasicaEnum
	{
		[EnumMember]
		TipoFirmaCopiaBasicaEnum_FirmadasRepresentante = 1,

		[EnumMember]
		TipoFirmaCopiaBasicaEnum_NoExisteRepresentante = 2,

		[EnumMember]
		TipoFirmaCopiaBasicaEnum_NoSeFacilitaCopia = 3,

		[EnumMember]
		TipoFirmaCopiaBasicaEnum_RehusanFirmar = 4,
		/// <summary>
		/// Members from here on drop the type-name prefix but continue the same numbering.
		/// </summary>
		[EnumMember]
		Empresa = 5,
		[EnumMember]
		Firma = 6,
		[EnumMember]
		Manuscrita = 7,
		[EnumMember]
		NoHasyAportaReferencia = 8,
		[EnumMember]
		Noiremos = 9,
		[EnumMember]
		ParaCopiaBasicaVersionCompletaNoExisteDocumentoFirmado = 10,
		[EnumMember]
		RepresentantePropioTrabajador = 11,
	}
}
