/*
 * Carries an employment-office record, marked with MapFrom naming the AgenciaINEM entity and built
 * on BaseLocatedDto. Each string property keeps its value in a private field. Each setter except
 * Via calls NotifyOfPropertyChange with its own property name on every set, even when the value
 * does not change. Length limits are declared with StringLength attributes for validation
 * elsewhere; nothing in this class checks them.
 */
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Maestros
{
  [MapFrom(typeof(AgenciaINEM))]
  public class AgenciaINEMDto : BaseLocatedDto
  {
    #region Propiedades
        private string codigo;
        /// <summary>
        /// Required, and between 1 and 6 characters long.
        /// </summary>
        [IsRequired]
        [StringLength(6, MinimumLength = 1)]
        public string Codigo
        {
            get
            {
                return codigo;
            }
            set
            {
                codigo = value;
                this.NotifyOfPropertyChange("Codigo");
            }
        }

    private string oficinaEmpleo;

    [StringLength(25)]
    public string OficinaEmpleo
    {
      get
      {
        return oficinaEmpleo;
      }
      set
      {
        oficinaEmpleo = value;
        this.NotifyOfPropertyChange("OficinaEmpleo");
      }
    }

    /// <summary>
    /// Street type of the address.
    /// </summary>
    public TipoViaDto Via { get; set; }

    private string domicilio;

    [StringLength(25)]
    public string Domicilio
    {
      get
      {
        return domicilio;
      }

      set
      {
        domicilio = value;
        this.NotifyOfPropertyChange("Domicilio");
      }
    }

    private string telefono;

    [StringLength(10)]
    public string Telefono
    {
      get
      {
        return telefono;
      }

      set
      {
        telefono = value;
        this.NotifyOfPropertyChange("Telefono");
      }
    }

    private string fax;

    [StringLength(10)]
    public string Fax
    {
      get
      {
        return fax;
      }

      set
      {
        fax = value;
        this.NotifyOfPropertyChange("Fax");
      }
    }
    #endregion

    #region Operaciones

    /// <summary>
    /// Joins Codigo and OficinaEmpleo with " - " in the current culture. For example, "280001" and
    /// "Centro" give "280001 - Centro", and a null part shows as empty text.
    /// </summary>
    public override string ToString()
    {
        return string.Format(CultureInfo.CurrentCulture, "{0} - {1}", Codigo, OficinaEmpleo);
    }

    #endregion
  }
}
