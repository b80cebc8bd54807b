/*
 * Data transfer object mapped from the FormatoImpresion entity, combining a document type, a
 * format string and a copy count.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Application.Dto.Clientes;
using Ralrolio.Evolution.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Application.Dto.Maestros
{
    [MapFrom(typeof(FormatoImpresion))]
    public class FormatoImpresionDto : BaseDto
    {
        private TipoFormatoImpresionDto tipoDocumento;
        public TipoFormatoImpresionDto TipoDocumento
        {
            get { return tipoDocumento; }
            set { tipoDocumento = value; }
        }

        private string formato;
        public string Formato
        {
            get { return formato; }
            set { formato = value; }
        }

        private int copias;
        public int Copias
        {
            get { return copias; }
            // The value is stored as given, with no check that the count is positive.
            set { copias = value; }
        }
        public FormatoImpresionDto()
            : base() {
        }

        public override string ToString()
        {
            // TipoDocumento is rendered through its own ToString, and a null one prints as empty
            // text, giving " - " followed by Formato.
            return string.Format("{0} - {1}", TipoDocumento, Formato);
        }
                        
    }
}
