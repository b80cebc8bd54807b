/*
 * Holds one configuration entry as a key, a label and a value, all strings. Unlike the plain DTOs,
 * each setter compares the new value with the stored one. Only when they differ does it store the
 * value and call the inherited NotifyOfPropertyChange with the property's name. No MapFrom
 * attribute is applied.
 */
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Application.Dto.Base;

namespace Ralrolio.Evolution.Application.Dto.Configuracion
{
    public class ConfiguracionDto : BaseDto
    {
        #region Propiedades

        private string clave;
        private string etiqueta;
        private string valor;

        #endregion

        #region Propiedades públicas

        public string Clave
        {
            get { return clave; }
            set
            {
                // String != compares contents, so assigning an equal string, or null over null,
                // raises no notification.
                if (value != clave)
                {
                    clave = value;
                    NotifyOfPropertyChange("Clave");
                }
            }
        }

        public string Etiqueta
        {
            get { return etiqueta; }
            set
            {
                if (etiqueta != value)
                {
                    etiqueta = value;
                    NotifyOfPropertyChange("Etiqueta");
                }
            }
        }

        public string Valor
        {
            get { return valor; }
            set
            {
                if (value != valor)
                {
                    valor = value;
                    NotifyOfPropertyChange("Valor");
                }
            }
        }

        #endregion

        #region Constructores
        
        public ConfiguracionDto() : base()
        { 
            
        }
        
        #endregion
    }
}
