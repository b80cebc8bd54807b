/*
 * Catalog entry for a CRA action type with a code and a description, mapped from TipoActuacion
 * through the MapFrom attribute.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Ficheros;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Ficheros
{
    /// <summary>
    /// Dto utilizado para catalogar los datos de Tipo de Actuacion de CRA
    /// </summary>
    [MapFrom(typeof(TipoActuacion))]
    public class TipoActuacionDto : BaseDto
    {
        private string codigo;
        public string Codigo
        {
            get { return codigo; }
            set { codigo = value; }
        }

        private string descripcion;
        public string Descripcion
        {
            get { return descripcion; }
            set { descripcion = value; }
        }

        public override string ToString()
        {
            // A null part formats as empty, so Codigo 01 with no Descripcion gives "01 - ".
            return string.Format("{0} - {1}", Codigo, Descripcion);
        }
    }
}
