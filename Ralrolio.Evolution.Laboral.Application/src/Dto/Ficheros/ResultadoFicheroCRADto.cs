/*
 * Pairs a file with its result lines. The constructor starts Lineas as an empty list so callers
 * can add lines at once. The setter still accepts null, which would replace that list.
 */
using System.Collections.Generic;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Application.Dto.Base;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Ficheros
{
    public class ResultadoFicheroCRADto : BaseDto
    {
        #region Atributos
        private FileDto fichero;
        private IList<LineaResultadoFicheroCRADto> lineas;
        #endregion

        public ResultadoFicheroCRADto()
        {
            Lineas = new List<LineaResultadoFicheroCRADto>();
        }

        #region Propiedades
        public FileDto Fichero
        {
            get { return fichero; }
            set { fichero = value; }
        }

        public IList<LineaResultadoFicheroCRADto> Lineas
        {
            get { return lineas; }
            set { lineas = value; }
        }
        #endregion
    }
}
