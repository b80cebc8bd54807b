/*
 * Pairs an origin category with a related category. Each side raises a change notification when a
 * different object is assigned.
 */
using Ralrolio.Core.Application.Dto.Base;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios
{
    public class CategoriaConvenioRelacionDto : BaseDto
    {
        private CategoriaListDto categoriaOrigen;

        public CategoriaListDto CategoriaOrigen
        {
            get { return categoriaOrigen; }
            set
            {
                // Assigning the same instance again is a no-op and raises no notification.
                if(value != categoriaOrigen)
                {
                    categoriaOrigen = value;
                    NotifyOfPropertyChange(() => CategoriaOrigen);
                }
            }
        }

        private CategoriaListDto categoriaRelacion;

        public CategoriaListDto CategoriaRelacion
        {
            get { return categoriaRelacion; }
            set
            {
                if (value != categoriaRelacion)
                {
                    categoriaRelacion = value;
                    NotifyOfPropertyChange(() => CategoriaRelacion);
                }
            }
        }


    }
}
