/*
 * Holds a document type's code, description and four flags (Aceptado, Domiciliado, Remesable,
 * Borrable) as plain properties. MapFrom links it to the TipoDocumento entity, and it is built on
 * BaseDto. Setters store values without checks or notifications.
 */
using Ralrolio.Core.Domain.Entities;

using Ralrolio.Evolution.Domain.Entities.Clientes;

using Ralrolio.Core.Application.Dto.Base;

namespace Ralrolio.Evolution.Application.Dto.Clientes
{
    [MapFrom(typeof(TipoDocumento))]
    public class TipoDocumentoDto : BaseDto
    {
        private string _Codigo;
        private string _Descripcion;
        /// <summary>
        /// The bool fields default to false, so a newly built instance has every flag off until one
        /// is set.
        /// </summary>
        private bool _Aceptado;
        private bool _Domiciliado;
        private bool _Remesable;
        private bool _Borrable;        

        public TipoDocumentoDto() : base()
        { 
        }

        public string Codigo
        {
            get { return _Codigo; }
            set { _Codigo = value; }
        }

        public string Descripcion
        {
            get { return _Descripcion; }
            set { _Descripcion = value; }
        }

        public bool Aceptado
        {
            get { return _Aceptado; }
            set { _Aceptado = value; }
        }

        public bool Domiciliado
        {
            get { return _Domiciliado; }
            set { _Domiciliado = value; }
        }

        public bool Remesable
        {
            get { return _Remesable; }
            set { _Remesable = value; }
        }

        public bool Borrable
        {
            get { return _Borrable; }
            set { _Borrable = value; }
        }

        /// <summary>
        /// Joins code and description with a dash: Codigo "01" and Descripcion "Pagaré" give "01 -
        /// Pagaré". Null parts become empty, so an empty instance gives " - ".
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} - {1}", this.Codigo, this.Descripcion);
        }
    }
}
