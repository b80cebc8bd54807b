/*
 * Places one category's seniority-line data from three Convenio sources side by side, in slots
 * named Maestro, Centro and Nuevo, each a LineaAntiguedadCategoriaComparableListDto.
 */
namespace Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios
{
    public class LineaAntiguedadCategoriaComparableDto : CategoriaComparableListDto
    {
        #region Propiedades
        public LineaAntiguedadCategoriaComparableListDto LineaAntiguedadCategoriaConvenioMaestro { get; set; }
        public LineaAntiguedadCategoriaComparableListDto LineaAntiguedadCategoriaConvenioCentro { get; set; }
        public LineaAntiguedadCategoriaComparableListDto LineaAntiguedadCategoriaConvenioNuevo { get; set; }
        #endregion

        #region Constructor 
        /// <summary>
        /// Passes year, code and description to the base; the three slots start null.
        /// </summary>
        public LineaAntiguedadCategoriaComparableDto(int anyo, int codigo, string descripcion) : base(anyo, codigo, descripcion) { }
        #endregion
    }
}
