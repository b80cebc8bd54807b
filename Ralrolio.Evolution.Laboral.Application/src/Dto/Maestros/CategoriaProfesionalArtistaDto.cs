/*
 * Holds a professional category for artists, mapped from the domain entity of the same name,
 * together with the code and description of its group for display. Setters raise property-change
 * notifications through BaseDto, and Grupo and ToString compose display text from the stored
 * values.
 */
using System.Globalization;
using System.Runtime.Serialization;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Maestros
{
    [MapFrom(typeof(Ralrolio.Evolution.Laboral.Domain.Entities.Maestros.CategoriaProfesionalArtista))]
    public class CategoriaProfesionalArtistaDto : BaseDto
    {
        [DataMember]
        private string codigo;

        [DataMember]
        private string descripcion;

        [DataMember]
        private string codigoGrupo;

        [DataMember]
        private string descripcionGrupo;

        [IsRequired]
        public string Codigo
        {
            get { return this.codigo; }
            // Notifies on every assignment, even when the value is unchanged, unlike CodigoGrupo
            // and DescripcionGrupo below, which return early on equal values.
            set
            {
                this.codigo = value;
                this.NotifyOfPropertyChange("Codigo");
            }
        }

        public string Descripcion
        {
            get { return this.descripcion; }
            set
            {
                this.descripcion = value;
                this.NotifyOfPropertyChange("Descripcion");
            }
        }

        /// <summary>
        /// Serialized directly as an auto-property; it raises no notification, and no code here
        /// ties it to CodigoGrupo.
        /// </summary>
        [DataMember]
        public int GrupoId { get; set; }

        public string CodigoGrupo
        {
            get { return this.codigoGrupo; }
            set
            {
                if (value == this.codigoGrupo)
                {
                    return;
                }

                this.codigoGrupo = value;
                this.NotifyOfPropertyChange("CodigoGrupo");
            }
        }

        public string DescripcionGrupo
        {
            get { return this.descripcionGrupo; }
            set
            {
                if (value == this.descripcionGrupo)
                {
                    return;
                }

                this.descripcionGrupo = value;
                this.NotifyOfPropertyChange("DescripcionGrupo");
            }
        }

        public string Grupo
        {
            get
            {
                // Built on every read, e.g. CodigoGrupo "A1" and DescripcionGrupo "Actores" give
                // "A1 - Actores"; a null part formats as empty, giving " - Actores".
                return string.Format("{0} - {1}", CodigoGrupo, DescripcionGrupo);
            }
        }


        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "{0} - {1}", Codigo, Descripcion);
        }
    }
}
