/*
 * Data transfer object mapped from the FicheroAdjunto entity that pairs a FileDto with the
 * category it is filed under; both references are stored as given and may be null.
 */
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Application.Dto.Clientes;
using Ralrolio.Evolution.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Application.Dto.Maestros
{
    [MapFrom(typeof(FicheroAdjunto))]
    public class FicheroAdjuntoDto : Ralrolio.Core.Application.Dto.Base.BaseDto
    {
        private FileDto fichero;
        public FileDto Fichero
        {
            get { return fichero; }
            set { fichero = value; }
        }

        private CategoriaFicheroAdjuntoDto categoria;
        public CategoriaFicheroAdjuntoDto Categoria
        {
            get { return categoria; }
            set { categoria = value; }
        }

        /// <summary>
        /// There is no ToString override, so display text comes from the base class.
        /// </summary>
        public FicheroAdjuntoDto()
            : base() {
        }
    }
}
