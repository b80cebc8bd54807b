/*
 * Represents a group of artist professional categories, mapped from its domain entity, with a
 * code, a description and the collection of category DTOs that belong to it. The constructor
 * creates the collection so callers can add categories straight away. The code and description
 * setters skip equal values and otherwise notify.
 */
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Maestros
{
    [MapFrom(typeof(Ralrolio.Evolution.Laboral.Domain.Entities.Maestros.GrupoCategoriaProfesionalArtista))]
    public class GrupoCategoriaProfesionalArtistaDto : BaseDto
    {
        #region Constructores

        [DataMember]
        private string codigo;

        [DataMember]
        private string descripcion;

        /// <summary>
        /// Serialized by field, and the serializer does not run the constructor, so a deserialized
        /// instance holds whatever collection was sent rather than the one created below.
        /// </summary>
        [DataMember]
        private ObservableCollection<CategoriaProfesionalArtistaDto> categoriasProfesionalArtista;
        /// <summary>
        /// Comportamiento de la clase con los valores por defecto
        /// </summary>
        public GrupoCategoriaProfesionalArtistaDto()
        {
            // Starting with an empty collection means CategoriasProfesionalArtista is non-null on
            // any instance built with new.
            this.categoriasProfesionalArtista = new ObservableCollection<CategoriaProfesionalArtistaDto>();
        }

        #endregion Constructores

        #region Propiedades

        /// <summary>
        /// Codigo 
        /// </summary>
        [IsRequired]
        public string Codigo
        {
            get { return this.codigo; }
            set
            {
                if (value == this.codigo)
                {
                    return;
                }

                this.codigo = value;
                this.NotifyOfPropertyChange("Codigo");
            }
        }

        /// <summary>
        /// Nombre de la categoria
        /// </summary>
        public string Descripcion
        {
            get { return this.descripcion; }
            set
            {
                if (value == this.descripcion)
                {
                    return;
                }

                this.descripcion = value;
                this.NotifyOfPropertyChange("Descripcion");
            }
        }
 
        /// <summary>
        /// Coleccion de categorias profesionales del grupo
        /// </summary>
        public ObservableCollection<CategoriaProfesionalArtistaDto> CategoriasProfesionalArtista
        {
            get
            {
                return this.categoriasProfesionalArtista;
            }
            // Only derived types can swap the collection; other code edits it in place, and such
            // edits raise the collection's own change events, not a notification for this
            // property.
            protected set
            {
                if (value == this.categoriasProfesionalArtista)
                {
                    return;
                }
                this.categoriasProfesionalArtista = value;
                this.NotifyOfPropertyChange("CategoriasProfesionalArtista");
            }
        }

        #endregion Propiedades

        /// <summary>
        /// Redefinición del método <see cref="object.ToString()"/>.
        /// </summary>
        /// <returns>
        /// La cadena que representa al objeto actual
        /// </returns>
        public override string ToString()
        {
            // E.g. Codigo "G1" and Descripcion "Danza" give "G1 - Danza".
            return string.Format("{0} - {1}", Codigo, Descripcion);
        }
    }
}
