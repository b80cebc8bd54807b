/*
 * Carries an advisory firm's tax code and its contracted and active counts as strings, plus a
 * display form of the contracted count.
 */
using Ralrolio.Core.Application.Dto.Base;
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Application.Dto.AsesorDesk
{
    [DataContract]
    public class DatosAsesoriaAsesorDeskDto: BaseDto
    {
        #region CONSTRUCTORS

        public DatosAsesoriaAsesorDeskDto() : base()
        {
        }

        #endregion

        [DataMember]
        public string CIFAsesoria { get; set; }
        [DataMember]
        public string Contratados { get; set; }
        [DataMember]
        public string Activos { get; set; }

        /// <summary>
        /// Without DataMember it is never serialized; it is computed on each read.
        /// </summary>
        public string ContratadosTranslate
        {
            get
            {
                // "-1" shows as "ILIMITADO"; any other value, e.g. "25", stays "25".
                return (Contratados == "-1") ? "ILIMITADO" : Contratados.ToString(); ;
            }
        }
    }
}
