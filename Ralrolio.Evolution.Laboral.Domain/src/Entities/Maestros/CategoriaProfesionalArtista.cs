/*
 * Master entry for an artist professional category: a string Codigo marked as domain signature, a
 * description and its owning group, creatable only within this assembly or by subclasses.
 */
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Maestros
{
    public class CategoriaProfesionalArtista : Entity
    {
        protected internal CategoriaProfesionalArtista()
        {
               
        }

        [DomainSignature]
        public string Codigo { get; set; }

        public string Descripcion { get; set; }

        public virtual GrupoCategoriaProfesionalArtista GrupoCategoriaProfesionalArtista { get; set; }
    }
}
