using Ralrolio.Core.Application.Dto.Base;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Listados
{
    /// <summary>
    /// DTO con una collección de trabajadores con días y horas
    /// </summary>
    [DataContract]
    public class NodoListadoDiasYHorasDto : BaseDto
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public NodoListadoDiasYHorasDto()
        {
            // Starts empty so rows can be added without a null check. A deserialized instance does
            // not run this constructor, so it holds whatever list was sent, possibly null.
            listado = new List<ListadoDiasYHorasDto>();
        }

        /// <summary>
        /// Collección con los datos a mostrar
        /// </summary>
        [DataMember]
        private IList<ListadoDiasYHorasDto> listado;



        /// <summary>
        /// Collección con los datos a mostrar
        /// </summary>
        public IList<ListadoDiasYHorasDto> Listado
        {
            get { return listado; }
            set
            {
                // Reference comparison: only a different list raises the notification; adding to
                // or clearing the current list notifies nothing.
                if (value != listado)
                {
                    listado = value;
                    NotifyOfPropertyChange(() => Listado);
                }
            }
        }


        /// <summary>
        /// Nombre de la empresa
        /// </summary>
        [DataMember]
        public string NombreEmpresa { get; set; }

        /// <summary>
        /// Nombre del centro
        /// </summary>
        [DataMember]
        public string NombreCentro { get; set; }

        /// <summary>
        /// Periodo
        /// </summary>
        [DataMember]
        public string Periodo { get; set; }

    }
}
