/*
 * Gathers as a data contract what one accounting entries file is built from. It holds string-keyed
 * dictionaries of entries, retention records, worker strings and decimal amounts, along with the
 * history record, the link type and a list of company ids. The constructor creates all four
 * dictionaries empty, so they are non-null after construction, while HistoricoAsientoContable and
 * EmpresasConError start as null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Ralrolio.Evolution.Domain.Entities.Asientos;

namespace Ralrolio.Evolution.Application.Dto.Asientos
{
    [DataContract]
    public class DatosFicheroAsientoContableDto
    {
        public DatosFicheroAsientoContableDto()
        {
            // DictionaryAsientos and DictionaryCentroCoste are keyed twice by string. Their inner
            // dictionaries map to ApunteContableDto and decimal values respectively.
            this.DictionaryAsientos = new Dictionary<string, Dictionary<string, ApunteContableDto>>();
            this.DictionaryRetenciones = new Dictionary<string, RegistroRetencionDto>();
            this.DictionaryTrabajadores = new Dictionary<string, string>();
            this.DictionaryCentroCoste = new Dictionary<string, Dictionary<string, decimal>>();
        }

        [DataMember]
        public Dictionary<string, Dictionary<string, ApunteContableDto>> DictionaryAsientos { get; set; }

        [DataMember]
        public Dictionary<string, RegistroRetencionDto> DictionaryRetenciones { get; set; }

        [DataMember]
        public Dictionary<string, string> DictionaryTrabajadores { get; set; }

        [DataMember]
        public Dictionary<string, Dictionary<string, decimal>> DictionaryCentroCoste { get; set; }

        [DataMember]
        public HistoricoAsientoContableDto HistoricoAsientoContable { get; set; }

        [DataMember]
        public TipoEnlaceContableEnum TipoEnlaceContable { get; set; }

        /// <summary>
        /// Lista de empresas que han dado error
        /// </summary>
        [DataMember]
        public IList<int> EmpresasConError { get; set; }
    }
}
