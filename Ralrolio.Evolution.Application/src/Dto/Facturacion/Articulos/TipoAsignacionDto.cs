using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Domain.Entities.Facturacion.Articulos;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Application.Dto.Facturacion.Articulos
{
    #region Referencias

    #endregion Referencias

    /// <summary>
    /// <para type="synopsis">TipoAsignacionDto: Obtiene o establece el tipo de Asignacion.</para>
    /// </summary>
    /// 

    [MapFrom(typeof(TipoAsignacion))]
    [DataContract(IsReference = true)]
    public class TipoAsignacionDto : BaseDto
    {
        #region constructor

        /// <summary>
        /// <para type="description">Constructor del DTO TipoAsignacion</para>
        /// </summary>
        public TipoAsignacionDto() { }

        #endregion constructor

        #region Atributos

        /// <summary>
        /// Both values travel as data members; Codigo is meant to carry a management keyword such
        /// as DEFINICION, RESERVA or CONSUMO.
        /// </summary>
        private string m_Codigo;
        private string m_Nombre;

        #endregion Atributos

        #region Propiedades

        /// <summary>
        /// Codigo de asignación de artículos
        /// STRING 10 Obligatorio
        /// Recomendamos nomenclatura: DEFINICION, RESERVA, CONSUMO,.. u otro tipo para activar un tipo de gestión.
        /// </summary>
        /// 
        [Display(ResourceType = typeof(Resources.Dto.Facturacion.TipoAsignacionDto), Name = "Codigo")]
        [DataMember]
        public string Codigo
        {
            get { return m_Codigo; }
            set { m_Codigo = value; }
        }

        /// <summary>
        /// Nombre de tipo de asignación
        /// STRING 50 Obligatorio
        /// </summary>
        [Display(ResourceType = typeof(Resources.Dto.Facturacion.TipoAsignacionDto), Name = "Nombre")]
        [DataMember]
        public string Nombre
        {
            get { return m_Nombre; }
            set { m_Nombre = value; }
        }

        #endregion Propiedades

        /// <summary>
        /// Only the name is shown, so two types with the same name look identical in a list even
        /// when their codes differ.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}", this.Nombre);
        }
    }
}
