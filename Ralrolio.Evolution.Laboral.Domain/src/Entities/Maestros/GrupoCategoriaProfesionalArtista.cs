/*
 * Group of artist professional categories built fluently: each With or Add method checks its
 * input, sets or appends, and returns the same instance for chaining.
 */
using System;
using System.Collections.Generic;
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Maestros
{
    public class GrupoCategoriaProfesionalArtista : Entity
    {
        protected internal GrupoCategoriaProfesionalArtista()
        {
            this.CategoriasProfesionalArtista = new List<CategoriaProfesionalArtista>();
        }

        [DomainSignature]
        public string Codigo { get; set; }

        public string Descripcion { get; set; }

        /// <summary>
        /// Only this class and subclasses can replace the list; callers add to it through
        /// AddCodigoCno.
        /// </summary>
        public virtual IList<CategoriaProfesionalArtista> CategoriasProfesionalArtista { get; protected set; }

        public GrupoCategoriaProfesionalArtista WithCodigo(string codigo)
        {
            // An empty string is rejected with ArgumentNullException just like null.
            if (string.IsNullOrEmpty(codigo)) throw new ArgumentNullException("codigo");
            this.Codigo = codigo;
            return this;
        }

        public GrupoCategoriaProfesionalArtista WithDescripcion(string descripcion)
        {
            if (string.IsNullOrEmpty(descripcion)) throw new ArgumentNullException("descripcion");

            this.Descripcion = descripcion;
            return this;
        }

        public GrupoCategoriaProfesionalArtista AddCodigoCno(CategoriaProfesionalArtista categoria)
        {
            if (categoria == null) throw new ArgumentNullException("cno");
            // The list is recreated if it was left null; the category's own group reference is not
            // set here and no duplicate check is made.
            if (this.CategoriasProfesionalArtista == null) this.CategoriasProfesionalArtista = new List<CategoriaProfesionalArtista>();
            this.CategoriasProfesionalArtista.Add(categoria);
            return this;
        }
    }
}
