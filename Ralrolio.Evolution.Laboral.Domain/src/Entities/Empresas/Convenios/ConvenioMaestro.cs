/*
 * Agreement variant that adds an external web code and a reviewed flag to Convenio.
 */
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios
{
	[DataContract]
	public class ConvenioMaestro : Convenio
	{
		[DataMember]
		public string CodigoWebExterno { get; set; }

		[DataMember]
		public bool Revisado { get; set; }
	}
}
