/*
 * Carries a code record with its description and the code and description of its group, marked
 * with MapFrom naming CodigoCNO. Codigo and Descripcion notify on every set. CodigoGrupo and
 * DescripcionGrupo notify only when the new value differs, and GrupoId is a plain field-backed
 * property. Grupo and ToString build display text from these values on each call.
 */
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;


namespace Ralrolio.Evolution.Laboral.Application.Dto.Maestros
{
    [MapFrom(typeof(CodigoCNO))]
    public class CodigoCNODto : BaseDto
    {
        #region Propiedades

        private string codigo;
        /// <summary>
        /// Required, and exactly 4 characters long.
        /// </summary>
        [IsRequired]
        [StringLength(4, MinimumLength = 4)]
        public string Codigo
        {
            get
            {
                return codigo;
            }
            set
            {
                codigo = value;  
                NotifyOfPropertyChange("Codigo");
            }
        }

        private string descripcion;
        [StringLength(150)]
        public string Descripcion
        {
            get
            {
                return descripcion;
            }
            set
            {
                descripcion = value;  
                NotifyOfPropertyChange("Descripcion");
            }
        }

        public int GrupoId
        {
            get => grupoId;
            set => grupoId = value;
        }

        private int grupoId;

        private string codigoGrupo;
        public string CodigoGrupo
        {
          get
          {
            return codigoGrupo;
          }
          set
          {
            // Skips both the assignment and the notification when the value is unchanged; the same
            // check guards DescripcionGrupo.
            if (value == codigoGrupo)
              return;
            codigoGrupo = value;
            NotifyOfPropertyChange("CodigoGrupo");
          }
        }

        private string descripcionGrupo;
        public string DescripcionGrupo
        {
          get
          {
            return descripcionGrupo;
          }
          set
          {
            if (value == descripcionGrupo)
              return;
            descripcionGrupo = value;
            NotifyOfPropertyChange("DescripcionGrupo");
          }
        }

        /// <summary>
        /// Read-only and recomputed on every read, formatted without an explicit culture. With both
        /// group fields null it returns " - ".
        /// </summary>
        public string Grupo
        {
          get
          {
            return string.Format("{0} - {1}", CodigoGrupo, DescripcionGrupo);
          }
        }



        #endregion

        #region Operaciones

        /// <summary>
        /// Formats as "Codigo - Descripcion" in the current culture, the same pattern Grupo uses
        /// for the group fields.
        /// </summary>
        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "{0} - {1}", Codigo, Descripcion);
        }

        #endregion
    }
}
