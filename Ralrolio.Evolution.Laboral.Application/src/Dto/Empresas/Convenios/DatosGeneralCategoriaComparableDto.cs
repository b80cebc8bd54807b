/*
 * Places one category's general data from three Convenio sources side by side, in slots named
 * Maestro, Centro and Nuevo, each a DatosGeneralCategoriaComparableListDto.
 */
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios
{
    public class DatosGeneralCategoriaComparableDto : CategoriaComparableListDto
    {
        #region Propiedades

        public DatosGeneralCategoriaComparableListDto DatosGeneralConvenioMaestro { get; set; }
        public DatosGeneralCategoriaComparableListDto DatosGeneralConvenioCentro { get; set; }
        public DatosGeneralCategoriaComparableListDto DatosGeneralConvenioNuevo { get; set; }

        #endregion

        #region Constructor 
        /// <summary>
        /// Passes year, code and description to the base; the three slots start null.
        /// </summary>
        public DatosGeneralCategoriaComparableDto(int anyo, int codigo, string descripcion) : base(anyo, codigo, descripcion) { }
        #endregion
    }
}
