/*
 * Groups CodigoCNO entries under a code, a description and a ClasificacionCNO. The constructor
 * starts with an empty list. WithCodigo, WithDescripcion and AddCodigoCno each return the same
 * instance, so calls chain, e.g. WithCodigo("1").WithDescripcion("X").AddCodigoCno(cno).
 */
using System;
using System.Collections.Generic;
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Maestros
{
    public class GrupoCNO : Entity
    {
        protected internal GrupoCNO()
        {
            CodigosCNO = new List<CodigoCNO>();
        }

        [DomainSignature]
        public string Codigo { get; set; }
        public string Descripcion { get; set; }

        public virtual IList<CodigoCNO> CodigosCNO { get; protected set; }

        public virtual ClasificacionCNO ClasificacionCNO { get; set; }

        public GrupoCNO WithCodigo(string codigo)
        {
            // Empty strings are rejected along with null, both with ArgumentNullException.
            if (string.IsNullOrEmpty(codigo))
            {
                throw new ArgumentNullException("codigo");
            }
            this.Codigo = codigo;
            return this;
        }

        public GrupoCNO WithDescripcion(string descripcion)
        {
            if (string.IsNullOrEmpty(descripcion))
            {
                throw new ArgumentNullException("descripcion");
            }
            this.Descripcion = descripcion;
            return this;
        }

        public GrupoCNO AddCodigoCno(CodigoCNO cno)
        {
            if (cno == null)
            {
                throw new ArgumentNullException("cno");
            }
            // The setter is protected, so a derived type may have left the list null; it is
            // recreated before adding.
            if (this.CodigosCNO == null)
            {
                this.CodigosCNO = new List<CodigoCNO>();
            }
            // No duplicate check: adding the same cno twice stores it twice.
            this.CodigosCNO.Add(cno);
            return this;
        }


    }
}
