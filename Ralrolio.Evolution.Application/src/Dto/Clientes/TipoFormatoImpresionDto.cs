/*
 * Carries a print format type's code and description, linked by MapFrom to the
 * TipoFormatoImpresion entity and inheriting BaseDto. Both properties store values as given, with
 * no checks or notifications.
 */
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Domain.Entities.Clientes;
using Ralrolio.Core.Application.Dto.Base;

namespace Ralrolio.Evolution.Application.Dto.Clientes
{
    [MapFrom(typeof(TipoFormatoImpresion))]
    public class TipoFormatoImpresionDto : BaseDto
    {
        private string _Codigo;
        private string _Descripcion;        

        #region Getters y Setters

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

        #endregion Getters y Setters

        #region Constructores

        public TipoFormatoImpresionDto() : base()
        { 
            
        }
        
        #endregion Constructores

        #region Override de Métodos Base

        /// <summary>
        /// Returns only Descripcion, so the code is left out of the text. A null description yields
        /// an empty string.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}", this.Descripcion);
        }
        #endregion Override de Métodos Base
    }
}
